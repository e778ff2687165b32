using Microsoft.Win32;

namespace SmartSTEditor.STLanguage
{
	#region OperatorType enumeration

	/// <summary>
	/// Specifies types of <see cref="Operator"/> instances.
	/// </summary>
	public enum OperatorType
	{
		/// <summary>
		/// Zero marks the absence of an operator, so a default-initialised value reads as None
		/// rather than as an operator.
		/// </summary>
		None = 0,
		/// <summary>
		/// Represents an addition operator.
		/// </summary>
		Addition=1,
		/// <summary>
		/// Represents a subtraction operator.
		/// </summary>
		Subtraction = 2,
        /// <summary>
        /// Represents an multiplication operator.
        /// </summary>
		Multiplication = 3,
		/// <summary>
		/// Represents a division operator.
		/// </summary>
		Division = 4,
		/// <summary>
		/// Represents an exponentiation operator.
		/// </summary>
		Exponentiation = 5,
        /// <summary>
        /// Represents a less than operator.
        /// </summary>
		LessThan = 6,
		/// <summary>
		/// Represents a less than or equal operator.
		/// </summary>
		LessThanOrEqual = 7,
		/// <summary>
		/// Represents a greater than operator.
		/// </summary>
		GreaterThan = 8,
		/// <summary>
		/// Represents a greater than or equal operator.
		/// </summary>
		GreaterThanOrEqual = 9,
		/// <summary>
		/// Represents an equality operator.
		/// </summary>
		Equality = 10,
		/// <summary>
		/// Represents an inequality operator.
		/// </summary>
		Inequality = 11,
		/// <summary>
		/// Represents a boolean And operator.
		/// </summary>
		AND = 12,
		/// <summary>
		/// Boolean exclusive-or, placed between AND and OR.
		/// </summary>
		XOR = 13,
		/// <summary>
		/// Represents a boolean Or operator.
		/// </summary>
		OR = 14,
		/// <summary>
		/// Represents a boolean Not operator.
		/// </summary>
		NOT = 15,
		/// <summary>
		/// Modulo operator; its value sits after the boolean operators, not next to Division.
		/// </summary>
		MOD = 16,
		/// <summary>
		/// Represents an assignment out operator.
		/// </summary>
		Out = 17,
		/// <summary>
		/// Assignment (18) is separate from Out (17); the two must not be merged, because the
		/// values are compared numerically.
		/// </summary>
		Assignment = 18
	}

	#endregion

	#region IdentifierTokenType enumeration

	/// <summary>
	/// Specifies types of language tokens that can be identified.
	/// </summary>
	public enum IdentifierTokenType
	{
		/// <summary>
		/// Represents a variable name in code (For fast replace "Identifier").
		/// </summary>
		VariableName = 0x00000001,
        /// <summary>
        /// Function name.
        /// </summary>
		FunctionName = 0x00000010,
        /// <summary>
        /// Structure's name.
        /// </summary>
        StructMember = 0x00000100,
        /// <summary>
        /// FB's modifier name (e.g. INPUT).
        /// </summary>
        FBModeArgument = 0x00001000,
		/// <summary>
		/// Represents an unknown identifier (Maybe variable name or constant).
		/// </summary>
		Unknown = 0x10000000
	}

	#endregion
}
