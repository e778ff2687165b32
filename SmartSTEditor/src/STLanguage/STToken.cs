using ActiproSoftware.SyntaxEditor;

namespace SmartSTEditor.STLanguage
{
    /// <summary>
    /// A token of an ST document. Identifier tokens carry the class the parser gives them.
    /// </summary>
    public class STToken : MergableToken
    {
        /// <summary>
        /// Token names by ID (keywords by their upper-case text), read once from STTokenID.
        /// </summary>
        private static readonly string[] keys = CreateKeys();

        private IdentifierTokenType realIdType;

        public STToken(int startOffset, int length, LexicalParseFlags lexicalParseFlags, IToken parentToken, ITokenLexicalParseData lexicalParseData)
            : base(startOffset, length, lexicalParseFlags, parentToken, lexicalParseData)
        {
            // An identifier counts as a variable name until a parse says otherwise.
            if (ID == STTokenID.Identifier)
                realIdType = IdentifierTokenType.VariableName;
        }

        private static string[] CreateKeys()
        {
            string[] names = new string[STTokenID.MaxTokenID + 1];
            for (int id = 0; id < names.Length; id++)
                names[id] = STTokenID.GetTokenKey(id);
            return names;
        }

        /// <summary>
        /// The identifier class (flags) set by the parser; 0 for tokens that are not identifiers.
        /// </summary>
        public IdentifierTokenType RealIdType { get => realIdType; set => realIdType = value; }

        /// <summary>
        /// True for an identifier the user can select, one the parser has not marked as unknown.
        /// </summary>
        public bool IsValidIdentifierType {
            get {
                return ID == STTokenID.Identifier && (realIdType & IdentifierTokenType.Unknown) == 0;
            }
        }

        /// <summary>
        /// The token's name; for keywords the upper-case keyword text, so "END_" + Key names the closer.
        /// </summary>
        public override string Key {
            get {
                return (ID >= 0 && ID < keys.Length) ? keys[ID] : null;
            }
        }

        public override bool IsComment {
            get {
                return ID == STTokenID.MultiLineComment;
            }
        }

        /// <summary>
        /// The partner of a block keyword or bracket (both ways); the END_ partner of a VAR section,
        /// TRANSITION, PROCEDURE, ACTION or CONFIGURATION keyword; 0 for every other token.
        /// </summary>
        public override int MatchingTokenID {
            get {
                switch (ID) {
                    case STTokenID.IF: return STTokenID.END_IF;
                    case STTokenID.END_IF: return STTokenID.IF;
                    case STTokenID.CASE: return STTokenID.END_CASE;
                    case STTokenID.END_CASE: return STTokenID.CASE;
                    case STTokenID.FOR: return STTokenID.END_FOR;
                    case STTokenID.END_FOR: return STTokenID.FOR;
                    case STTokenID.WHILE: return STTokenID.END_WHILE;
                    case STTokenID.END_WHILE: return STTokenID.WHILE;
                    case STTokenID.REPEAT: return STTokenID.END_REPEAT;
                    case STTokenID.END_REPEAT: return STTokenID.REPEAT;
                    case STTokenID.OpenParenthesis: return STTokenID.CloseParenthesis;
                    case STTokenID.CloseParenthesis: return STTokenID.OpenParenthesis;
                    case STTokenID.Lbrack: return STTokenID.Rbrack;
                    case STTokenID.Rbrack: return STTokenID.Lbrack;
                    case STTokenID.VAR:
                    case STTokenID.VAR_INPUT:
                    case STTokenID.VAR_OUTPUT:
                    case STTokenID.VAR_IN_OUT: return STTokenID.END_VAR;
                    case STTokenID.TRANSITION: return STTokenID.END_TRANSITION;
                    case STTokenID.PROCEDURE: return STTokenID.END_PROCEDURE;
                    case STTokenID.ACTION: return STTokenID.END_ACTION;
                    case STTokenID.CONFIGURATION: return STTokenID.END_CONFIGURATION;
                    default: return 0;
                }
            }
        }
    }
}
