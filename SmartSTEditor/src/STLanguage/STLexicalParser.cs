using System;
using System.Collections.Generic;
using ActiproSoftware.SyntaxEditor;

namespace SmartSTEditor.STLanguage
{
    /// <summary>
    /// The ST lexer: reads one token at an offset of a text. It keeps no state between calls.
    /// </summary>
    public class STLexicalParser : IMergableLexicalParser
    {
        /// <summary>
        /// Keyword IDs by keyword text, matched case-insensitively: every keyword of the STTokenID
        /// keyword block, and BYTE.
        /// </summary>
        private static readonly Dictionary<string, int> keywords = CreateKeywords();

        private static Dictionary<string, int> CreateKeywords()
        {
            Dictionary<string, int> table = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
            for (int id = STTokenID.KeywordStart + 1; id < STTokenID.KeywordEnd; id++)
                table.Add(STTokenID.GetTokenKey(id), id);
            table.Add(STTokenID.GetTokenKey(STTokenID.BYTE), STTokenID.BYTE);
            return table;
        }

        /// <summary>
        /// Returns the keyword ID of a word, or 0 if it is no keyword.
        /// </summary>
        private static int GetKeywordID(string word)
        {
            int id;
            return keywords.TryGetValue(word, out id) ? id : 0;
        }

        public bool GetNextToken(string text, int offset, out int length, out byte tokenID)
        {
            int id;
            int end = ReadToken(text, offset, out id);
            length = end - offset;
            tokenID = (byte)id;
            return length > 0;
        }

        /// <summary>
        /// Reads the token starting at offset; returns its end, or offset when no token starts there.
        /// </summary>
        private static int ReadToken(string text, int offset, out int id)
        {
            int n = text.Length;
            char c = text[offset];
            char next = offset + 1 < n ? text[offset + 1] : '\0';
            int i = offset;

            if (c == '\r' || c == '\n') {
                id = STTokenID.LineTerminator;
                return (c == '\r' && next == '\n') ? offset + 2 : offset + 1;
            }
            if (Char.IsWhiteSpace(c)) {
                // Spaces, tabs and the full-width space U+3000, up to the next line end.
                while (i < n && Char.IsWhiteSpace(text[i]) && text[i] != '\r' && text[i] != '\n')
                    i++;
                id = STTokenID.Whitespace;
                return i;
            }
            if ((c == '(' && next == '*') || (c == '/' && next == '*')) {
                // (* ... *) or /* ... */, delimiters included; an unclosed comment runs to the end.
                string close = c == '(' ? "*)" : "*/";
                int j = text.IndexOf(close, offset + 2, StringComparison.Ordinal);
                id = STTokenID.MultiLineComment;
                return j < 0 ? n : j + 2;
            }
            if (c == '\'' || c == '"') {
                id = STTokenID.StringDelimiter;
                return ReadString(text, offset);
            }
            if (c >= '0' && c <= '9')
                return ReadNumber(text, offset, out id);
            if (ResourceTools.IsValidChar(c)) {
                while (i < n && ResourceTools.IsValidChar(text[i]))
                    i++;
                if (i < n && text[i] == '#') {
                    // A typed literal (T#5s, INT#3, DT#2020-01-01-12:00:00, STRING#'a', Color#Red).
                    id = STTokenID.Constant;
                    return ReadTypedValue(text, offset, i + 1);
                }
                id = GetKeywordID(text.Substring(offset, i - offset));
                if (id == 0)
                    id = STTokenID.Identifier;
                return i;
            }

            id = STTokenID.Invalid;
            switch (c) {
                case ':': id = next == '=' ? STTokenID.Assignment : STTokenID.Colon; break;
                case '=': id = next == '>' ? STTokenID.Out : STTokenID.Equality; break;
                case '<': id = next == '=' ? STTokenID.LessThanOrEqual : (next == '>' ? STTokenID.Inequality : STTokenID.LessThan); break;
                case '>': id = next == '=' ? STTokenID.GreaterThanOrEqual : STTokenID.GreaterThan; break;
                case '*': id = next == '*' ? STTokenID.Exponentiation : STTokenID.Multiplication; break;
                case '.': id = next == '.' ? STTokenID.DOTDOT : STTokenID.DOT; break;
                case '&': id = STTokenID.AndSign; break;
                case ',': id = STTokenID.Comma; break;
                case ';': id = STTokenID.SemiColon; break;
                case '+': id = STTokenID.Addition; break;
                case '-': id = STTokenID.Subtraction; break;
                case '/': id = STTokenID.Division; break;
                case '(': id = STTokenID.OpenParenthesis; break;
                case ')': id = STTokenID.CloseParenthesis; break;
                case '[': id = STTokenID.Lbrack; break;
                case ']': id = STTokenID.Rbrack; break;
                default: return offset;
            }
            switch (id) {
                case STTokenID.Assignment:
                case STTokenID.Out:
                case STTokenID.LessThanOrEqual:
                case STTokenID.Inequality:
                case STTokenID.GreaterThanOrEqual:
                case STTokenID.Exponentiation:
                case STTokenID.DOTDOT:
                    return offset + 2;
                default:
                    return offset + 1;
            }
        }

        /// <summary>
        /// A string in single or double quotes; '$' escapes the next character. An unclosed string
        /// ends at the line end.
        /// </summary>
        private static int ReadString(string text, int offset)
        {
            char quote = text[offset];
            int i = offset + 1;
            while (i < text.Length && text[i] != '\r' && text[i] != '\n') {
                if (text[i] == '$' && i + 1 < text.Length && text[i + 1] != '\r' && text[i + 1] != '\n')
                    i += 2;
                else if (text[i++] == quote)
                    break;
            }
            return i;
        }

        /// <summary>
        /// Decimal integers and reals are numbers; based literals (16#FF) and reals with an exponent
        /// are constants. "1..5" is read as 1, "..", 5.
        /// </summary>
        private static int ReadNumber(string text, int offset, out int id)
        {
            int n = text.Length;
            int i = SkipDigits(text, offset);
            id = STTokenID.Number;
            if (i < n && text[i] == '#') {
                id = STTokenID.Constant;
                i++;
                while (i < n && (Uri.IsHexDigit(text[i]) || text[i] == '_'))
                    i++;
                return i;
            }
            if (i + 1 < n && text[i] == '.' && text[i + 1] >= '0' && text[i + 1] <= '9')
                i = SkipDigits(text, i + 1);
            if (i < n && (text[i] == 'E' || text[i] == 'e')) {
                int j = i + 1;
                if (j < n && (text[j] == '+' || text[j] == '-'))
                    j++;
                if (j < n && text[j] >= '0' && text[j] <= '9') {
                    id = STTokenID.Constant;
                    i = SkipDigits(text, j);
                }
            }
            return i;
        }

        private static int SkipDigits(string text, int i)
        {
            while (i < text.Length && ((text[i] >= '0' && text[i] <= '9') || text[i] == '_'))
                i++;
            return i;
        }

        /// <summary>
        /// The value of a typed literal, from just after its '#': a quoted string, or an optional
        /// sign followed by letters, digits, '_', '#', '.' before a digit, ':' in a time of day
        /// (TOD#, DT#), and '-' or '+' after an exponent 'E' or inside a date (D#, DT#).
        /// </summary>
        private static int ReadTypedValue(string text, int offset, int i)
        {
            int n = text.Length;
            if (i < n && (text[i] == '\'' || text[i] == '"'))
                return ReadString(text, i);
            string prefix = text.Substring(offset, i - 1 - offset).ToUpperInvariant();
            bool isDate = prefix == "D" || prefix == "DATE" || prefix == "DT" || prefix == "DATE_AND_TIME";
            bool isClock = prefix == "TOD" || prefix == "TIME_OF_DAY" || prefix == "DT" || prefix == "DATE_AND_TIME";
            if (i < n && (text[i] == '+' || text[i] == '-'))
                i++;
            while (i < n) {
                char c = text[i];
                if (ResourceTools.IsValidChar(c) || c == '#' || (c == ':' && isClock) || (c == '.' && i + 1 < n && Char.IsDigit(text[i + 1])))
                    i++;
                else if ((c == '-' || c == '+') && (isDate || text[i - 1] == 'E' || text[i - 1] == 'e') && i + 1 < n && Char.IsDigit(text[i + 1]))
                    i++;
                else
                    break;
            }
            return i;
        }
    }
}
