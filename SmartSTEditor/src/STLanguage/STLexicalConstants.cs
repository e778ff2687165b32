using System;
using System.Reflection;

namespace SmartSTEditor.STLanguage
{
	/// <summary>
	/// An enumeration of token IDs for the STLanguage.
	/// </summary>
	public class STTokenID
	{
		/// <summary>No match.</summary>
		public const int Invalid = 0;
		/// <summary>The end of the document stream.</summary>
		public const int DocumentEnd = 1;
		/// <summary>A whitespace block.</summary>
		public const int Whitespace = 2;
		/// <summary>A statement terminator (\n).</summary>
		public const int LineTerminator = 3;
		/// <summary>A multi-line comment (/* … */, ( * … *)) *</summary>
		public const int MultiLineComment = 4;
		/// <summary>String delimiters.</summary>
		public const int StringDelimiter = 5;
		/// <summary>Constant: any number.</summary>
		public const int Number = 6;
		/// <summary>An identifier.</summary>
		public const int Identifier = 7;
		/// <summary>An identifier for a built-in function.</summary>
		public const int OmronFunction = 8;

        /// <summary>Start of the STLanguage keyword block.</summary>
        public const int KeywordStart = 9;

		/// <summary>Keyword: if</summary>
		public const int IF = 10;
		/// <summary>Keyword: THEN</summary>
		public const int THEN = 11;
		/// <summary>Keyword: ELSE</summary>
		public const int ELSE = 12;
		/// <summary>Keyword: ELSIF</summary>
		public const int ELSIF = 13;
		/// <summary>Keyword: END_IF</summary>
		public const int END_IF = 14;
		/// <summary>Keyword: TRUE</summary>
		public const int TRUE = 15;
		/// <summary>Keyword: FALSE</summary>
		public const int FALSE = 16;

		/// <summary>Keyword: DO</summary>
		public const int DO = 17;
		/// <summary>Keyword: WHILE</summary>
		public const int WHILE = 18;
		/// <summary>Keyword: END_WHILE</summary>
		public const int END_WHILE = 19;
		
		/// <summary>Keyword: REPEAT</summary>
		public const int REPEAT = 20;
		/// <summary>Keyword: UNTIL</summary>
		public const int UNTIL = 21;
		/// <summary>Keyword: END_REPEAT</summary>
		public const int END_REPEAT = 22;

		/// <summary>Keyword: FOR</summary>
		public const int FOR = 23;
		/// <summary>Keyword: TO</summary>
		public const int TO = 24;
		/// <summary>Keyword: BY</summary>
		public const int BY = 25;
		/// <summary>Keyword: END_FOR</summary>
		public const int END_FOR = 26;
		
		/// <summary>Keyword: CASE</summary>
		public const int CASE = 27;
		/// <summary>Keyword: OF</summary>
		public const int OF = 28;
		/// <summary>Keyword: END_CASE</summary>
		public const int END_CASE = 29;		

		/// <summary>Keyword: EXIT</summary>
		public const int EXIT = 30;
		/// <summary>Keyword: RETURN</summary>
		public const int RETURN = 31;

		/// <summary>Keyword: AND</summary>
		public const int AND = 32;
		/// <summary>Keyword: XOR</summary>
		public const int XOR = 33;
		/// <summary>Keyword: OR</summary>
		public const int OR = 34;

		/// <summary>Keyword: NOT</summary>
		public const int NOT = 35;
		/// <summary>Keyword: MOD</summary>
		public const int MOD = 36;
		/// <summary>Keyword: VAR</summary>
		public const int VAR = 37;
		/// <summary>Keyword: VAR_INPUT</summary>
		public const int VAR_INPUT = 38;
		/// <summary>Keyword: VAR_OUTPUT</summary>
		public const int VAR_OUTPUT = 39;
		/// <summary>Keyword: VAR_IN_OUT</summary>
		public const int VAR_IN_OUT = 40;
		/// <summary>Keyword: VAR_GLOBAL</summary>
		public const int VAR_GLOBAL = 41;
		/// <summary>Keyword: VAR_EXTERNAL</summary>
		public const int VAR_EXTERNAL = 42;
		/// <summary>Keyword: VAR_TEMP</summary>
		public const int VAR_TEMP = 43;
		/// <summary>Keyword: END_VAR</summary>
		public const int END_VAR = 44;
		/// <summary>Keyword: CONSTANT</summary>
		public const int CONSTANT = 45;
		/// <summary>Keyword: RETAIN</summary>
		public const int RETAIN = 46;
		/// <summary>Keyword: NON_RETAIN</summary>
		public const int NON_RETAIN = 47;
		/// <summary>Keyword: FUNCTION</summary>
		public const int FUNCTION = 48;
		/// <summary>Keyword: END_FUNCTION</summary>
		public const int END_FUNCTION = 49;
		/// <summary>Keyword: FUNCTION_BLOCK</summary>
		public const int FUNCTION_BLOCK = 50;
		/// <summary>Keyword: END_FUNCTION_BLOCK</summary>
		public const int END_FUNCTION_BLOCK = 51;
		/// <summary>Keyword: PROGRAM</summary>
		public const int PROGRAM = 52;
		/// <summary>Keyword: END_PROGRAM</summary>
		public const int END_PROGRAM = 53;
		/// <summary>Keyword: TYPE</summary>
		public const int TYPE = 54;
		/// <summary>Keyword: END_TYPE</summary>
		public const int END_TYPE = 55;
		/// <summary>Keyword: STRUCT</summary>
		public const int STRUCT = 56;
		/// <summary>Keyword: END_STRUCT</summary>
		public const int END_STRUCT = 57;
		/// <summary>Keyword: ARRAY</summary>
		public const int ARRAY = 58;
		/// <summary>Keyword: TRANSITION</summary>
		public const int TRANSITION = 59;
		/// <summary>Keyword: END_TRANSITION</summary>
		public const int END_TRANSITION = 60;
		/// <summary>Keyword: PROCEDURE</summary>
		public const int PROCEDURE = 61;
		/// <summary>Keyword: END_PROCEDURE</summary>
		public const int END_PROCEDURE = 62;
		/// <summary>Keyword: ACTION</summary>
		public const int ACTION = 63;
		/// <summary>Keyword: END_ACTION</summary>
		public const int END_ACTION = 64;
		/// <summary>Keyword: CONFIGURATION</summary>
		public const int CONFIGURATION = 65;
		/// <summary>Keyword: END_CONFIGURATION</summary>
		public const int END_CONFIGURATION = 66;
		/// <summary>Keyword: BOOL</summary>
		public const int BOOL = 67;
		/// <summary>Keyword: SINT</summary>
		public const int SINT = 68;
		/// <summary>Keyword: INT</summary>
		public const int INT = 69;
		/// <summary>Keyword: DINT</summary>
		public const int DINT = 70;
		/// <summary>Keyword: LINT</summary>
		public const int LINT = 71;
		/// <summary>Keyword: USINT</summary>
		public const int USINT = 72;
		/// <summary>Keyword: UINT</summary>
		public const int UINT = 73;
		/// <summary>Keyword: UDINT</summary>
		public const int UDINT = 74;
		/// <summary>Keyword: ULINT</summary>
		public const int ULINT = 75;
		/// <summary>Keyword: REAL</summary>
		public const int REAL = 76;
		/// <summary>Keyword: LREAL</summary>
		public const int LREAL = 77;
		/// <summary>Keyword: TIME</summary>
		public const int TIME = 78;
		/// <summary>Keyword: DATE</summary>
		public const int DATE = 79;
		/// <summary>Keyword: TIME_OF_DAY</summary>
		public const int TIME_OF_DAY = 80;
		/// <summary>Keyword: DATE_AND_TIME</summary>
		public const int DATE_AND_TIME = 81;
		/// <summary>Keyword: STRING</summary>
		public const int STRING = 82;
		/// <summary>Keyword: WSTRING</summary>
		public const int WSTRING = 83;
		/// <summary>Keyword: WORD</summary>
		public const int WORD = 84;
		/// <summary>Keyword: DWORD</summary>
		public const int DWORD = 85;
		/// <summary>Keyword: LWORD</summary>
		public const int LWORD = 86;

		/// <summary>End of the STLanguage keyword block.</summary>
		public const int KeywordEnd = 87;

		/// <summary>Start of the STLanguage operator and punctuator block.</summary>
		public const int OperatorOrPunctuatorStart = 88;
        
		/// <summary>An ampersand (&amp;).</summary>
		public const int AndSign = 89;
		/// <summary>A comma (,).</summary>
		public const int Comma = 90;
        /// <summary>A semi-colon (;).</summary>
        public const int SemiColon = 91;
		/// <summary>A colon (:).</summary>
		public const int Colon = 92;
		/// <summary>The addition operator (+).</summary>
		public const int Addition = 93;
		/// <summary>The subtraction operator (-).</summary>
		public const int Subtraction = 94;
		/// <summary>The multiplication operator (*).</summary>
		public const int Multiplication = 95;
        /// <summary>An divison operator (/).</summary>
        public const int Division = 96;
		/// <summary>The exponent power operator (**).</summary>
		public const int Exponentiation = 97;
		/// <summary>The start grouping operator (().</summary>
		public const int OpenParenthesis = 98;
		/// <summary>The end grouping operator ()).</summary>
		public const int CloseParenthesis = 99;
		/// <summary>The assignment operator (:=).</summary>
		public const int Assignment = 100;
		/// <summary>The lesser-than comparison operator (&lt;).</summary>
		public const int LessThan = 101;
		/// <summary>The lesser-than-or-equal comparison operator (&lt;=).</summary>
		public const int LessThanOrEqual = 102;
		/// <summary>The greater-than comparison operator (>).</summary>
		public const int GreaterThan = 103;
		/// <summary>The greater-than-or-equal comparison operator (>=).</summary>
		public const int GreaterThanOrEqual = 104;
		/// <summary>The equals operator (==).</summary>
		public const int Equality = 105;
		/// <summary>The not equals operator (!=).</summary>
		public const int Inequality = 106;
		/// <summary>The range operator (.. / $..,..$).</summary>
		public const int DOTDOT = 107;
		/// <summary>The dot access operator (.).</summary>
		public const int DOT = 108;
        /// <summary>The literal element access operator ([).</summary>
        public const int Lbrack = 109;
        /// <summary>The literal element access operator (]).</summary>
        public const int Rbrack = 110;
        /// <summary>Constant: hex, binary, single, double,</summary>
        /// <summary>Constant: time, char, wchar.</summary>
        public const int Constant = 111;
        /// <summary>Out operator (=>).</summary>
        public const int Out = 112;
        
        /// <summary>End of the STLanguage operator and punctuator block.</summary>
		public const int OperatorOrPunctuatorEnd = 113;
		
		/// <summary>Keyword: BYTE, outside the keyword block.</summary>
		public const int BYTE = 114;

		/// <summary>Last valid id.</summary>
		public const int MaxTokenID = 115;
		
		/// <summary>
		/// Returns the string name of a STTokenID
		/// </summary>
		/// <param name="id">The STTokenID number</param>
		/// <returns>A textual representation of the value</returns>
		public static string GetTokenKey(int id)
		{
			// GetFields() with no binding flags returns only public fields, so a private or
			// internal constant added to this class can never be found by name. Every lookup
			// reflects over the whole class, so the cost grows with the number of constants.
			FieldInfo[] fis = typeof(STTokenID).GetFields();
			foreach (FieldInfo fi in fis) 
			{
				// id is boxed to an Int32 and compared with the boxed field value; Equals also
				// requires the same type, so a constant declared as long or short with the same
				// number never matches. IsLiteral limits the match to const fields, so a static
				// readonly field is skipped even when its value is equal.
				if ((fi.IsStatic) && (fi.IsLiteral) && (id.Equals(fi.GetValue(null)))) 
				{
					// The first field with a matching value wins. Because the marker constants
					// share the numbering with real tokens, every id from 0 to 115 has exactly one
					// name; giving a new constant an existing number would make the returned name
					// depend on reflection order, which is not guaranteed.
					return fi.Name;
				}
			}
			// Reached for any id with no matching constant, such as a negative number or anything
			// above 115, so callers that display the result must handle null.
			return null;
		}
	}

	/// <summary>
	/// An enumeration of lexical state IDs for the STLanguage.
	/// </summary>
	public class STLexicalStateID
	{
		/// <summary>Default lexical state.</summary>
		public const int Default = 0;
		
		/// <summary>
		/// Returns the string name of a STLexicalStateID
		/// </summary>
		/// <param name="id">The STLexicalStateID number</param>
		/// <returns>A textual representation of the value</returns>
		public static string GetLexicalStateKey(int id)
		{
			// Same reflection lookup as GetTokenKey, but over the lexical state constants only; a
			// token id passed here is looked up against the lexical states and usually yields null
			// or a state name.
			FieldInfo[] fis = typeof(STLexicalStateID).GetFields();
			foreach (FieldInfo fi in fis) 
			{
				// Only public const int fields match, so a new lexical state must be declared the
				// same way as Default to be named.
				if ((fi.IsStatic) && (fi.IsLiteral) && (id.Equals(fi.GetValue(null)))) 
				{
					return fi.Name;
				}
			}
			// Every id other than 0 returns null while Default is the only state declared.
			return null;
		}
	}
}
