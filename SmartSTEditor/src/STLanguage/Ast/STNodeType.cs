using ActiproSoftware.SyntaxEditor;

namespace SmartSTEditor.STLanguage.Ast
{
	#region STNodeType enum

	/// <summary>
	/// Specifies the type for an <see cref="AstNode"/>.
	/// </summary>
	public enum STNodeType
	{
        /// <summary>
        /// <b>&lt;expression&gt; + &lt;expression&gt;, &lt;expression&gt; - &lt;expression&gt;, &lt;expression&gt; * &lt;expression&gt;,
        /// &lt;expression&gt; / &lt;expression&gt;, &lt;expression&gt; = &lt;expression&gt;, &lt;expression&gt; <> &lt;expression&gt;,
        /// &lt;expression&gt; < = &lt;expression&gt;, &lt;expression&gt; <= &lt;expression&gt;, &lt;expression&gt; > &lt;expression&gt;,
        /// &lt;expression&gt; >= &lt;expression&gt;,
        /// &lt;expression&gt; AND &lt;expression&gt;, &lt;expression&gt; OR &lt;expression&gt;, &lt;expression&gt; XOR &lt;expression&gt;,
        /// &lt;expression&gt; output=&lt;expression&gt;</b><para/>
        /// A binary operation executed on two values.</summary>
		BinaryExpression = 0,

        /// <summary>
        /// <b>- &lt;expression&gt;, NOT &lt;expression&gt;</b><para/>
        /// A unary operation executed on one value.</summary>
		UnaryExpression = 1,

        /// <summary>
        /// Root node that holds the whole parsed program.
        /// </summary>
        CompilationUnit = 2,
        /// <summary>
        /// <b>&lt;identifier&gt;, &lt;structure&gt;.&lt;structure member&gt; ' '&lt;actual parament&gt;</b><para/>
        /// A one or more data identifiers joined by the '.' character.</summary>
        FunctionAccessExpression = 3,
        /// <summary>
        /// A single name token, unlike SimpleName (11), which is the node-level identifier.
        /// </summary>
        Identifier = 4,
        /// <summary>
        /// Node type values are explicit and fixed; renumbering one breaks any code that stores or
        /// compares the numbers.
        /// </summary>
        NumberArea = 5,
        /// <summary>
        /// A TRUE/FALSE literal.
        /// </summary>
        BoolValue = 6,
        /// <summary>
        /// A sign token placed before a numeric value.
        /// </summary>
        SIGN = 7,
        /// <summary>
        /// A numeric literal made of digits.
        /// </summary>
        DIGITAL = 8,
        /// <summary>
        /// <b>'( &lt;expression&gt; )</b><para/>
        /// An expression contained within parentheses.</summary>
		ParenthesizedExpression = 9,       

        /// <summary>
        /// A parameter in a function data identifier; e.g.
        /// expressions to calculate.
        /// </summary>
        ArgumentExpression = 10,
        /// <summary>
        /// An identifier
        /// </summary>
        SimpleName = 11,
        /// <summary>
        /// An empty statement
        /// </summary>
        EmptyStatement = 12,
        /// <summary>
        /// A return statement
        /// </summary>
        ReturnStatement = 13,
        /// <summary>
        /// A comment statement
        /// </summary>
        CommentStatement = 14,
        /// <summary>
        /// A compound statements;e.g.
        /// FOR a := 1 TO 10 BY 1 DO
        ///     startPosition := startPosition + step;
        /// END_FOR
        /// </summary>
        CompoundStatement = 15,
        /// <summary>
        /// An assignment statement
        /// </summary>
        AssignmentStatement = 16,
        /// <summary>
        /// A for statement
        /// </summary>
        ForStatement = 17,
        /// <summary>
        /// A while statement
        /// </summary>
        WhileStatement = 18,
        /// <summary>
        /// An if statement;
        /// to run if condition is met
        /// </summary>
        IfStatement = 19,
        /// <summary>
        /// An else if statement;
        /// to run if a condition is met
        /// </summary>
        ElseIfStatement = 20,
        /// <summary>
        /// An else statement
        /// </summary>
        ElseStatement = 21,
        /// <summary>
        /// A repeat statement;
        /// run until condition is met
        /// </summary>
        RepeatStatement = 22,
        /// <summary>
        /// A until statement
        /// </summary>
        UntilStatement = 23,
        /// <summary>
        /// A case statement
        /// </summary>
        CaseStatement = 24,
        /// <summary>
        /// A case label statement;
        /// used in case statements
        /// </summary>
        CaseLabelStatement = 25
    }

	#endregion
}
