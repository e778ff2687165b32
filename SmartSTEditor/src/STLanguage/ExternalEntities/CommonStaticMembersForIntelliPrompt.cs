/*
 * Builds, once when the class is first used, the IntelliPrompt data that every ST editor shares:
 * member-list items for the standard functions and for all keywords, plus the block code snippets.
 * The function items come from a compact text table. CreateFunctions adds a generated X_TO_Y line
 * for every ordered pair of conversion types, splits each line on '|' into a FunctionDeclaration
 * with its parameters, and files the item under the function name. The three results are static
 * readonly fields, so all editors get the same instances.
 */
using System;
using System.Collections.Generic;
using ActiproSoftware.SyntaxEditor;

namespace SmartSTEditor.STLanguage.ExternalEntities
{
    /// <summary>
    /// What every editor offers alike: the IEC 61131-3 standard functions, the keywords and the code
    /// snippets of the block statements.
    /// </summary>
    public static class CommonStaticMembersForIntelliPrompt
    {
        /// <summary>
        /// The standard functions, one a line: name|return type|description|parameter|parameter...,
        /// each parameter written as "type name". The type conversions are added by CreateFunctions.
        /// </summary>
        private static readonly string[] functionTable = {
            "ABS|ANY_NUM|Absolute value of IN.|ANY_NUM IN",
            "SQRT|ANY_REAL|Square root of IN.|ANY_REAL IN",
            "LN|ANY_REAL|Natural logarithm of IN.|ANY_REAL IN",
            "LOG|ANY_REAL|Base-10 logarithm of IN.|ANY_REAL IN",
            "EXP|ANY_REAL|Natural exponential of IN.|ANY_REAL IN",
            "SIN|ANY_REAL|Sine of IN (radians).|ANY_REAL IN",
            "COS|ANY_REAL|Cosine of IN (radians).|ANY_REAL IN",
            "TAN|ANY_REAL|Tangent of IN (radians).|ANY_REAL IN",
            "ASIN|ANY_REAL|Arc sine of IN, in radians.|ANY_REAL IN",
            "ACOS|ANY_REAL|Arc cosine of IN, in radians.|ANY_REAL IN",
            "ATAN|ANY_REAL|Arc tangent of IN, in radians.|ANY_REAL IN",
            "ADD|ANY_NUM|Sum IN1 + IN2.|ANY_NUM IN1|ANY_NUM IN2",
            "SUB|ANY_NUM|Difference IN1 - IN2.|ANY_NUM IN1|ANY_NUM IN2",
            "MUL|ANY_NUM|Product IN1 * IN2.|ANY_NUM IN1|ANY_NUM IN2",
            "DIV|ANY_NUM|Quotient IN1 / IN2.|ANY_NUM IN1|ANY_NUM IN2",
            "EXPT|ANY_REAL|IN1 raised to the power IN2.|ANY_REAL IN1|ANY_NUM IN2",
            "MOVE|ANY|Copies IN to the result.|ANY IN",
            "TRUNC|ANY_INT|IN truncated toward zero.|ANY_REAL IN",
            "SHL|ANY_BIT|IN shifted left by N bits, filled with zeros.|ANY_BIT IN|ANY_INT N",
            "SHR|ANY_BIT|IN shifted right by N bits, filled with zeros.|ANY_BIT IN|ANY_INT N",
            "ROL|ANY_BIT|IN rotated left by N bits.|ANY_BIT IN|ANY_INT N",
            "ROR|ANY_BIT|IN rotated right by N bits.|ANY_BIT IN|ANY_INT N",
            "SEL|ANY|IN0 when G is FALSE, IN1 when G is TRUE.|BOOL G|ANY IN0|ANY IN1",
            "MAX|ANY_ELEMENTARY|The greater of IN1 and IN2.|ANY_ELEMENTARY IN1|ANY_ELEMENTARY IN2",
            "MIN|ANY_ELEMENTARY|The smaller of IN1 and IN2.|ANY_ELEMENTARY IN1|ANY_ELEMENTARY IN2",
            "LIMIT|ANY_ELEMENTARY|IN limited to the range MN to MX.|ANY_ELEMENTARY MN|ANY_ELEMENTARY IN|ANY_ELEMENTARY MX",
            "MUX|ANY|The input selected by K (0 selects IN0).|ANY_INT K|ANY IN0|ANY IN1",
            "GT|BOOL|TRUE if IN1 > IN2.|ANY_ELEMENTARY IN1|ANY_ELEMENTARY IN2",
            "GE|BOOL|TRUE if IN1 >= IN2.|ANY_ELEMENTARY IN1|ANY_ELEMENTARY IN2",
            "EQ|BOOL|TRUE if IN1 = IN2.|ANY_ELEMENTARY IN1|ANY_ELEMENTARY IN2",
            "LE|BOOL|TRUE if IN1 <= IN2.|ANY_ELEMENTARY IN1|ANY_ELEMENTARY IN2",
            "LT|BOOL|TRUE if IN1 < IN2.|ANY_ELEMENTARY IN1|ANY_ELEMENTARY IN2",
            "NE|BOOL|TRUE if IN1 <> IN2.|ANY_ELEMENTARY IN1|ANY_ELEMENTARY IN2",
            "LEN|INT|Number of characters of IN.|STRING IN",
            "LEFT|STRING|The first L characters of IN.|STRING IN|ANY_INT L",
            "RIGHT|STRING|The last L characters of IN.|STRING IN|ANY_INT L",
            "MID|STRING|L characters of IN from position P.|STRING IN|ANY_INT L|ANY_INT P",
            "CONCAT|STRING|IN1 followed by IN2.|STRING IN1|STRING IN2",
            "INSERT|STRING|IN2 inserted into IN1 after position P.|STRING IN1|STRING IN2|ANY_INT P",
            "DELETE|STRING|IN without the L characters from position P.|STRING IN|ANY_INT L|ANY_INT P",
            "REPLACE|STRING|IN1 with L characters from position P replaced by IN2.|STRING IN1|STRING IN2|ANY_INT L|ANY_INT P",
            "FIND|INT|Position of the first IN2 in IN1, 0 if none.|STRING IN1|STRING IN2"
        };

        /// <summary>
        /// The elementary types between which a conversion function X_TO_Y exists.
        /// </summary>
        private static readonly string[] conversionTypes = {
            "BOOL", "BYTE", "WORD", "DWORD", "LWORD", "SINT", "INT", "DINT", "LINT",
            "USINT", "UINT", "UDINT", "ULINT", "REAL", "LREAL", "TIME", "STRING"
        };

        /// <summary>
        /// Static initializers run in textual order, so functionTable and conversionTypes must stay
        /// above this line: they are filled before CreateFunctions reads them, and moved below it
        /// they would still be null here.
        /// </summary>
        private static readonly Dictionary<string, IntelliPromptMemberListItem> allSTFunctions = CreateFunctions();
        private static readonly IntelliPromptMemberListItem[] allSTKeywords = CreateKeywords();
        private static readonly CodeSnippetCollection allSTCodeSnippets = CreateCodeSnippets();

        /// <summary>
        /// The standard functions by name (any case), tagged with their FunctionDeclaration.
        /// </summary>
        public static Dictionary<string, IntelliPromptMemberListItem> AllSTFunctions { get => allSTFunctions; }

        /// <summary>
        /// Every keyword, with the keyword image.
        /// </summary>
        public static IntelliPromptMemberListItem[] AllSTKeywords { get => allSTKeywords; }

        /// <summary>
        /// The IF, CASE, FOR, WHILE and REPEAT blocks, expanded from their keyword by Tab.
        /// </summary>
        public static CodeSnippetCollection AllSTCodeSnippets { get => allSTCodeSnippets; }

        private static Dictionary<string, IntelliPromptMemberListItem> CreateFunctions()
        {
            // A copy of the table, so the generated lines are added without changing
            // functionTable.
            List<string> table = new List<string>(functionTable);
            foreach (string from in conversionTypes) {
                foreach (string to in conversionTypes) {
                    // Every ordered pair of distinct types is used: 17 types give 17 × 16 = 272
                    // conversions. For example, INT and REAL give the line
                    // INT_TO_REAL|REAL|Converts IN from INT to REAL.|INT IN, so the table yields
                    // 42 + 272 = 314 items in all.
                    if (from != to)
                        table.Add(string.Format("{0}_TO_{1}|{1}|Converts IN from {0} to {1}.|{0} IN", from, to));
                }
            }
            // Keys ignore case, so abs, Abs and ABS find the same item. Dictionary.Add throws on a
            // name already present, so a new table line must not repeat any name, generated X_TO_Y
            // names included.
            Dictionary<string, IntelliPromptMemberListItem> functions = new Dictionary<string, IntelliPromptMemberListItem>(StringComparer.OrdinalIgnoreCase);
            foreach (string line in table) {
                // Field 0 is the name, field 1 the return type, field 2 the description, and every
                // later field a parameter; a description must therefore contain no '|'.
                string[] fields = line.Split('|');
                FunctionDeclaration function = new FunctionDeclaration(fields[0], fields[1], fields[2]);
                for (int i = 3; i < fields.Length; i++) {
                    // Each parameter must be exactly "type name" with one space: part 0 goes in as
                    // the type and part 1 as the name. A parameter without a space makes
                    // parameter[1] throw.
                    string[] parameter = fields[i].Split(' ');
                    function.Parameters.Add(new Variable(parameter[1], parameter[0], "", true));
                }
                functions.Add(function.Name, new IntelliPromptMemberListItem(function.Name, STMemberListImage.Function, function));
            }
            return functions;
        }

        private static IntelliPromptMemberListItem[] CreateKeywords()
        {
            List<IntelliPromptMemberListItem> items = new List<IntelliPromptMemberListItem>();
            // Every token ID strictly between KeywordStart and KeywordEnd is listed, under the
            // text GetTokenKey gives for it.
            for (int id = STTokenID.KeywordStart + 1; id < STTokenID.KeywordEnd; id++)
                items.Add(new IntelliPromptMemberListItem(STTokenID.GetTokenKey(id), STMemberListImage.Keyword));
            // BYTE is appended after the range walk, as the last item.
            items.Add(new IntelliPromptMemberListItem(STTokenID.GetTokenKey(STTokenID.BYTE), STMemberListImage.Keyword));
            return items.ToArray();
        }

        private static CodeSnippetCollection CreateCodeSnippets()
        {
            CodeSnippetCollection snippets = new CodeSnippetCollection();
            // Each body uses \r\n line breaks and a tab to indent the empty line where the block's
            // statements go.
            snippets.Add(new CodeSnippet("IF", "IF statement", "IF condition THEN\r\n\t\r\nEND_IF;"));
            snippets.Add(new CodeSnippet("CASE", "CASE statement", "CASE selector OF\r\n1:\r\n\t\r\nELSE\r\n\t\r\nEND_CASE;"));
            snippets.Add(new CodeSnippet("FOR", "FOR loop", "FOR i := 1 TO 10 BY 1 DO\r\n\t\r\nEND_FOR;"));
            snippets.Add(new CodeSnippet("WHILE", "WHILE loop", "WHILE condition DO\r\n\t\r\nEND_WHILE;"));
            snippets.Add(new CodeSnippet("REPEAT", "REPEAT loop", "REPEAT\r\n\t\r\nUNTIL condition\r\nEND_REPEAT;"));
            return snippets;
        }
    }
}
