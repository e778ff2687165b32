// File: SFCEditor.cs
// Description: Shared SFC editor enumerations and callback delegate types.

using System;
using System.Windows.Forms;
using System.Xml;

namespace SFCEditor
{
    /// <summary>
    /// None of these enums sets explicit values, so each member's number is its position from zero,
    /// and the default of each type is its first member, such as SFCStepType.Normal or
    /// ResizingDirection.None.
    /// </summary>
    public enum SFCStepType { Normal, Initial, Subchart, Entry, Return };
    public enum FindDirection { Up, Down };
    public enum ResizingDirection { None, Up, Down, Left, Right, BottomRight, BottomLeft, TopRight, TopLeft, VSplitter };
    internal enum ConnectionPtType { Input, Output, NewInput, NewOutput, StretchyInput, StretchyOutput };
    /// <summary>
    /// This enum is not marked with Flags, so names such as ABNameAndIndicator are distinct values
    /// of their own, not combinations built by OR-ing ABName and ABIndicator.
    /// </summary>
    internal enum SFCSubElement
    {
        None, ABQualifier, ABQualifierTime, ABName, ABIndicator, ABBody, StepName, TransName,
        TransExpression, DivPrecedence, ABNameAndIndicator, ABQTAndName, SubchartName, ABBoolName
    };

    // Callbacks
    public delegate void MessageEventHandler(string window, int clear, string message);
    public delegate void SelElementEventHandler(string name, string elementtype, string elName);
    public delegate void SetStepTimerIntervalFlagEventHandler(String Step, bool MSTimerFlag);
    public delegate void UpdateSTEventHandler(string ST, int numErrors, string csErrors);
    public delegate void UpdateXMLEventHandler(string XML);
    // SDT Callbacks
    public delegate void GetSymbolsEventHandler(string type, string scope, string access, out string pou, out string Name);
    public delegate void ValidationEventHandler(ValidationType vType, string stringToValidate);
    public delegate void CreateBooleanSymbolEventHandler(ValidationType vType, string newSymName);
    /// <summary>
    /// Every handler must assign both out parameters before returning; when several handlers are
    /// attached to one delegate instance, the caller receives the values set by the last one
    /// invoked.
    /// </summary>
    public delegate void GetSymbolAttrEventHandler(string Name, out string Type, out string Access);
    // Local PLC callbacks
    public delegate void ForceEventHandler(string name, string elementtype, string state);
    public delegate void StepTimerEventHandler(string name, int time);
    public delegate void OpenActionDefEventHandler(string action);
    public delegate void OpenTransitionDefEventHandler(string transition);
    public delegate void OpenSubchartDefEventHandler(string subchart);

    /// <summary>
    /// Members are numbered by position from Undo at zero, and this type crosses COM through
    /// CanPerformOp and PerformOp as that integer, so inserting or reordering members changes the
    /// number an existing caller must send; for example Cut is currently 2.
    /// </summary>
    public enum OperationType
    {
        Undo, Redo, Cut, Copy, Paste, AddStep, AddTransition, AddConvergence, AddDivergence,
        AddSSConvergence, AddSSDivergence, AddConnector, AddStepAndTransition, AddTransitionAndStep,
        AddConvergentTransitionAbove, AddSSConvergentStepAbove, TidyElements,
        TidyDescendantElements, ValidateSFC, ExportXML, ImportXML, ActionEditor, Find, FindNext, FindReplace, DisplayXML, DisplayST,
        AddConnectionTo, AddConnectionFrom, DeleteConnectionTo, DeleteConnectionFrom, TidyBeforeClose,
        Edit, MonitorOn, MonitorOff, ExportST, ImportST, EditStepName, EditTransitionCondition,
        EditActionName, EditActionQualifier, EditActionQualifierTime,
        EditActionIndicatorVariable, ClearAllElements, BeginMultipleChanges, EndMultipleChanges, AddAction,
        AddStepAction, SelectElement, AddDivergenceTransition, AddSSDivergenceStep, AddSSConvergenceStep,
        MoveElement, MoveAllElements, DeleteElement, KeyMapping, InplaceEdit, SelectAll, AddSubchartStep,
        AddEntryStep, AddReturnStep, NoSelect, ZoomIn, ZoomOut, ZoomToFit, ResetZoom,
        EnableSTCallbackUpdates, DisableSTCallbackUpdates, EnableXMLCallbackUpdates, DisableXMLCallbackUpdates,
        DrawInitialSFCElements, InvokeRightButtonMenu,ForceOn,ForceOff,ForceCancel,
        SetStepTimerValue, EndInPlaceEdit
    }
    /// <summary>
    /// Carried by ValidationEventHandler and CreateBooleanSymbolEventHandler to tag the kind of
    /// string they pass along.
    /// </summary>
    public enum ValidationType { NewSymbolName, ExistingSymbolName, Expression, NewStepName, NewTransitionName, IndicatorVariable };
    /// <summary>
    /// Passed to SetElementPrefix to choose which element kind the given prefix name applies to.
    /// </summary>
    public enum PrefixType { Step, TranName, Action, Transition };
}
