/*
 * Gives the editor's token, keyword and punctuator IDs readable names for testing tokens, each as
 * an alias of a constant in the STTokenID numbering. Because each is a const, STTokenID's members
 * must themselves be compile-time integer constants, and the values are fixed into any code that
 * uses them when it is compiled. Renumbering STTokenID therefore shifts every alias here together.
 */
namespace SmartSTEditor.STLanguage
{
	/// <summary>
	/// Token kinds the language tests, named after the STTokenID numbering they alias.
	/// </summary>
	public class STTokenType
	{
		public const int Invalid = STTokenID.Invalid;
		public const int DocumentEnd = STTokenID.DocumentEnd;
		public const int Whitespace = STTokenID.Whitespace;
		public const int LineTerminator = STTokenID.LineTerminator;
		public const int MultiLineComment = STTokenID.MultiLineComment;
		public const int String = STTokenID.StringDelimiter;
		/// <summary>
		/// String aliases the delimiter ID, so a test against it matches the StringDelimiter token
		/// rather than a separate ID of its own.
		/// </summary>
		public const int Number = STTokenID.Number;
		public const int Identifier = STTokenID.Identifier;
		public const int Constant = STTokenID.Constant;
		/// <summary>
		/// The same name is declared again in STTokenPunctuatorID with the same STTokenID value, so
		/// a test through either class gives the same result.
		/// </summary>
		public const int Punctuator_SemiColon = STTokenID.SemiColon;
		public const int Punctuator_Colon = STTokenID.Colon;
		public const int Punctuator_OP = STTokenID.OpenParenthesis;
		public const int Punctuator_CP = STTokenID.CloseParenthesis;
		public const int Punctuator_Dot = STTokenID.DOT;
		/// <summary>
		/// The closing bracket is Rbrack, the same value as STTokenPunctuatorID.Punctuator_CB.
		/// </summary>
		public const int Punctuator_CB = STTokenID.Rbrack;
	}

	/// <summary>
	/// Keyword IDs the language tests. Keywords lie strictly between Keyword_S and Keyword_E;
	/// Keyword_BYTE lies outside that block.
	/// </summary>
	public class STTokenKeyID
	{
		/// <summary>
		/// Keyword_S and Keyword_E mark the ends of the keyword block rather than naming keywords
		/// of their own.
		/// </summary>
		public const int Keyword_S = STTokenID.KeywordStart;
		public const int Keyword_IF = STTokenID.IF;
		public const int Keyword_ELSE = STTokenID.ELSE;
		public const int Keyword_ELSIF = STTokenID.ELSIF;
		public const int Keyword_WHILE = STTokenID.WHILE;
		public const int Keyword_REPEAT = STTokenID.REPEAT;
		public const int Keyword_FOR = STTokenID.FOR;
		public const int Keyword_CASE = STTokenID.CASE;
		public const int Keyword_OF = STTokenID.OF;
		public const int Keyword_VAR = STTokenID.VAR;
		public const int Keyword_VAR_INPUT = STTokenID.VAR_INPUT;
		public const int Keyword_VAR_OUTPUT = STTokenID.VAR_OUTPUT;
		public const int Keyword_VAR_IN_OUT = STTokenID.VAR_IN_OUT;
		public const int Keyword_TRANSITION = STTokenID.TRANSITION;
		public const int Keyword_PROCEDURE = STTokenID.PROCEDURE;
		public const int Keyword_ACTION = STTokenID.ACTION;
		public const int Keyword_CONFIGURATION = STTokenID.CONFIGURATION;
		public const int Keyword_E = STTokenID.KeywordEnd;
		/// <summary>
		/// Because BYTE falls outside the bounds, a test against Keyword_S and Keyword_E alone
		/// never matches it, so it needs its own comparison.
		/// </summary>
		public const int Keyword_BYTE = STTokenID.BYTE;
	}

	/// <summary>
	/// Punctuator IDs, in the STTokenID numbering.
	/// </summary>
	public class STTokenPunctuatorID
	{
		/// <summary>
		/// Concatenation takes the ID of the ampersand sign.
		/// </summary>
		public const int Punctuator_Concat = STTokenID.AndSign;
		public const int Punctuator_Comma = STTokenID.Comma;
		public const int Punctuator_SemiColon = STTokenID.SemiColon;
		public const int Punctuator_Colon = STTokenID.Colon;
		public const int Punctuator_Plus = STTokenID.Addition;
		public const int Punctuator_Minus = STTokenID.Subtraction;
		public const int Punctuator_Mul = STTokenID.Multiplication;
		public const int Punctuator_Div = STTokenID.Division;
		public const int Punctuator_Power = STTokenID.Exponentiation;
		public const int Punctuator_OP = STTokenID.OpenParenthesis;
		public const int Punctuator_CP = STTokenID.CloseParenthesis;
		public const int Punctuator_Assignment = STTokenID.Assignment;
		public const int Punctuator_LT = STTokenID.LessThan;
		public const int Punctuator_LE = STTokenID.LessThanOrEqual;
		public const int Punctuator_GT = STTokenID.GreaterThan;
		public const int Punctuator_GE = STTokenID.GreaterThanOrEqual;
		public const int Punctuator_EQ = STTokenID.Equality;
		public const int Punctuator_NE = STTokenID.Inequality;
		/// <summary>
		/// The range punctuator aliases DOTDOT, not two DOT tokens.
		/// </summary>
		public const int Punctuator_Range = STTokenID.DOTDOT;
		public const int Punctuator_Dot = STTokenID.DOT;
		public const int Punctuator_OB = STTokenID.Lbrack;
		public const int Punctuator_CB = STTokenID.Rbrack;
		/// <summary>
		/// The right pointer takes the STTokenID.Out value.
		/// </summary>
		public const int Punctuator_RightPointer = STTokenID.Out;
	}

	/// <summary>
	/// The two token kinds the editor control tests: a comment, and an identifier.
	/// </summary>
	public class TokenID
	{
		/// <summary>
		/// These chain through STTokenType, so they resolve to the same STTokenID values, and
		/// Comment matches only the multi-line comment ID.
		/// </summary>
		public const int Comment = STTokenType.MultiLineComment;
		public const int Identifier = STTokenType.Identifier;
	}
}
