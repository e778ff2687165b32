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

		/// <summary>End of the STLanguage keyword block.</summary>
		public const int KeywordEnd = 37;

		/// <summary>Start of the STLanguage operator and punctuator block.</summary>
		public const int OperatorOrPunctuatorStart = 38;
        
		/// <summary>An ampersand (&amp;).</summary>
		public const int AndSign = 39;
		/// <summary>A comma (,).</summary>
		public const int Comma = 40;
        /// <summary>A semi-colon (;).</summary>
        public const int SemiColon = 41;
		/// <summary>A colon (:).</summary>
		public const int Colon = 42;
		/// <summary>The addition operator (+).</summary>
		public const int Addition = 43;
		/// <summary>The subtraction operator (-).</summary>
		public const int Subtraction = 44;
		/// <summary>The multiplication operator (*).</summary>
		public const int Multiplication = 45;
        /// <summary>An divison operator (/).</summary>
        public const int Division = 46;
		/// <summary>The exponent power operator (**).</summary>
		public const int Exponentiation = 47;
		/// <summary>The start grouping operator (().</summary>
		public const int OpenParenthesis = 48;
		/// <summary>The end grouping operator ()).</summary>
		public const int CloseParenthesis = 49;
		/// <summary>The assignment operator (:=).</summary>
		public const int Assignment = 50;
		/// <summary>The lesser-than comparison operator (&lt;).</summary>
		public const int LessThan = 51;
		/// <summary>The lesser-than-or-equal comparison operator (&lt;=).</summary>
		public const int LessThanOrEqual = 52;
		/// <summary>The greater-than comparison operator (>).</summary>
		public const int GreaterThan = 53;
		/// <summary>The greater-than-or-equal comparison operator (>=).</summary>
		public const int GreaterThanOrEqual = 54;
		/// <summary>The equals operator (==).</summary>
		public const int Equality = 55;
		/// <summary>The not equals operator (!=).</summary>
		public const int Inequality = 56;
		/// <summary>The range operator (.. / $..,..$).</summary>
		public const int DOTDOT = 57;
		/// <summary>The dot access operator (.).</summary>
		public const int DOT = 58;
        /// <summary>The literal element access operator ([).</summary>
        public const int Lbrack = 59;
        /// <summary>The literal element access operator (]).</summary>
        public const int Rbrack = 60;
        /// <summary>Constant: hex, binary, single, double,</summary>
        /// <summary>Constant: time, char, wchar.</summary>
        public const int Constant = 61;
        /// <summary>Out operator (=>).</summary>
        public const int Out = 62;
        
        /// <summary>End of the STLanguage operator and punctuator block.</summary>
		public const int OperatorOrPunctuatorEnd = 63;
		
		/// <summary>Last valid id.</summary>
		public const int MaxTokenID = 64;
		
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
					// share the numbering with real tokens, every id from 0 to 64 has exactly one
					// name; giving a new constant an existing number would make the returned name
					// depend on reflection order, which is not guaranteed.
					return fi.Name;
				}
			}
			// Reached for any id with no matching constant, such as a negative number or anything
			// above 64, so callers that display the result must handle null.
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
