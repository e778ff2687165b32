// ComClass.cs - Defines the ComClass1Interface interface used by the ActiveX control.
// This interface lists all public methods supported by the SFC editor for
// others to call. It must be public in order to be accessible
// to other programs.
//
// The purpose of this interface is to expose the editor control's entry points to the
// toplevel caller. i.e. by mapping to this public interface
// (ComClass1Interface) when building the ActiveX control, the entry points to the editor control
// from other programs can be seen.
//

using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SFCEditor
{
    /// <summary>
    /// COM treats an interface identified by this Guid as fixed, so changing member signatures or
    /// their order while keeping the Guid leaves existing callers bound to a layout that no longer
    /// matches.
    /// </summary>
    [Guid("00D874A5-30ED-4842-813B-A6BAA325BD90")]
    public interface ComClass1Interface
    {
        /// <summary>
        /// DispIds are the numbers late-bound callers use through IDispatch; they are not in
        /// declaration order here, and renumbering one breaks any caller that stored the old
        /// number, while the declaration order itself sets the early-bound dual interface layout.
        /// </summary>
        [DispId(1)]
        void ReplaceAll(string textToFind, string textToReplaceWith);
        [DispId(2)]
        void OnSetDataAsXml(string data);
        [DispId(3)]
        string OnGetDataAsXml();
        [DispId(5)]
        void UpdateSFC(string Symbol, int newValue, bool forced);
        [DispId(6)]
        void Monitor(bool bOn);
        [DispId(7)]
        void SelectAll();
        /// <summary>
        /// Enum parameters cross COM as their underlying integer, so a caller names an
        /// OperationType by its numeric position rather than by name.
        /// </summary>
        [DispId(8)]
        bool CanPerformOp(OperationType op);
        [DispId(9)]
        bool PerformOp(OperationType op);
        [DispId(16)]
        bool ValidationResult(int numErrors, string errorText);
        [DispId(30)]
        void RefreshSFC();
        [DispId(40)]
        bool SFCSymbolNames(string actionNames, string namedTransitionNames, string transitionElementNames, string stepNames, string subchartNames);
        /// <summary>
        /// COM has no overloading, so this PerformOp is reached separately from the OperationType
        /// form through DispId 41, and its operation arrives as a plain int.
        /// </summary>
        [DispId(41)]
        bool PerformOp(int op, string filename);
        [DispId(42)]
        void SFCEditorInitialised();
        [DispId(43)]
        void SetSFCChartType(int charttype);
        [DispId(44)]
        void SetSFCChartName(string name);
        [DispId(33)]
        void SetReadOnly(bool readOnly);
        /// <summary>
        /// numErrors and ValidationText are passed by reference, so the caller gets the error count
        /// and error text back through them alongside the returned string.
        /// </summary>
        [DispId(4)]
        string ToST(ref int numErrors, ref string ValidationText);
        [DispId(17)]
        void SetSTKeywords(short group, string keywords);
        [DispId(18)]
        void RemoveAllSTKeywords();
        [DispId(19)]
        int GetSTKeywordColour(short group);
        [DispId(20)]
        void SetSTKeywordColour(short group, int rgbColour);
        [DispId(21)]
        int GetSTDefaultColour();
        [DispId(22)]
        void SetSTDefaultColour(int rgbColour);
        [DispId(23)]
        int GetSTCommentColour();
        [DispId(24)]
        void SetSTCommentColour(int rgbColour);
        [DispId(27)]
        void STHighlightLine(ulong pos);
        [DispId(28)]
        void SetSTHighlightColour(int fgdRGBColour, int bgdRGBColour);
        /// <summary>
        /// Nothing is returned directly; both colours come back through the ref arguments, which
        /// the caller must supply as writable storage.
        /// </summary>
        [DispId(29)]
        void GetSTHighlightColour(ref int fgdRGBColour, ref int bgdRGBColour);
        [DispId(31)]
        void UnHighlightST();
        [DispId(25)]
        int GetBackgroundColour();
        [DispId(26)]
        void SetBackgroundColour(int rgbColour);
        [DispId(34)]
        int GetReadOnlyColour();
        [DispId(35)]
        void SetReadOnlyColour(int rgbColour);
        [DispId(36)]
        void SetMonitoringColour(int rgbColour);
        [DispId(37)]
        int GetMonitoringColour();
        [DispId(45)]
        void SetElementColour(int rgbColour);
        [DispId(46)]
        int GetElementColour();
        [DispId(47)]
        void SetTransitionExpressionColour(int rgbColour);
        [DispId(48)]
        int GetTransitionExpressionColour();
        [DispId(49)]
        void SetTransitionNameColour(int rgbColour);
        [DispId(50)]
        int GetTransitionNameColour();
        [DispId(51)]
        void SetActionColour(int rgbColour);
        [DispId(52)]
        int GetActionColour();
        [DispId(53)]
        void SetSubchartStepColour(int rgbColour);
        [DispId(54)]
        int GetSubChartStepColour();
        [DispId(55)]
        void SetGridLineColour(int rgbColour);
        [DispId(56)]
        int GetGridLineColour();
        [DispId(60)]
        void SetElementBackgroundColour(int rgbColour);
        [DispId(61)]
        int GetElementBackgroundColour();
        [DispId(62)]
        void SetActionBackgroundColour(int rgbColour);
        [DispId(63)]
        int GetActionBackgroundColour();
        [DispId(64)]
        void SetSubchartStepBackgroundColour(int rgbColour);
        [DispId(65)]
        int GetSubChartStepBackgroundColour();
        [DispId(66)]
        void HighlightError(string Element);
        /// <summary>
        /// The parameters follow the field order of the Win32 LOGFONT structure, from height and
        /// width through pitch and family to the face name.
        /// </summary>
        [DispId(32)]
        void SetFont(int height, int width, int escapement, int orientation, int weight, short italic, short underline,
                short strikeOut, short charSet, short outPrecision, short clipPrecision, short quality,
                short pitchAndFamily, string faceName);
        [DispId(57)]
        void ShowGrid(bool showGrid);
        [DispId(38)]
        void SetSnapToGrid(bool snapToGrid);
        [DispId(59)]
        void ShowTransitionName(bool showTransitionName);
        [DispId(58)]
        void AutoShowActiveStep(bool showActiveStep);
        [DispId(39)]
        void SetElementSize(int elementCellSize, int gridCellSize);
        [DispId(67)]
        void SetElementPrefix(PrefixType prefix, string prefixName);
        [DispId(68)]
        void SetOnlineEditStatus(bool bStatus);
        /// <summary>
        /// Takes the same error count and error text pair as ValidationResult, and likewise returns
        /// a bool.
        /// </summary>
        [DispId(69)]
        bool CreateBooleanSymbolResult(int numErrors, string errorText);
        [DispId(70)]
        void AutoSelectActiveStep(bool selectActiveStep);
        [DispId(71)]
        void SuppressActiveStepSelection(bool suppress);
        /// <summary>
        /// DispId -518 is the standard COM caption property identifier, so a host that reads or
        /// writes a control's caption by that stock number reaches this property.
        /// </summary>
        [DispId(-518)]
        string Caption { get; set; }
    }
}
