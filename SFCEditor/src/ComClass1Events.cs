using System;
using System.Runtime.InteropServices;

namespace SFCEditor
{
    /// <summary>
    /// Outgoing event interface exposed through IDispatch only, so COM sinks are invoked late-bound
    /// by the DispId numbers rather than by method names or order. The Guid and every DispId must
    /// stay unchanged, or existing event handlers stop receiving calls.
    /// </summary>
    [Guid("033F90A1-6B39-4a39-B04A-11B1C3863B14")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface ComClass1Events
    {
        [DispId(1)]
        void DisplayModifiedCallback();

        [DispId(2)]
        void ValidationCallback(ValidationType vType, string expression);


        [DispId(4)]
        void UpdateSFCSymbolsCallback(
                                      string newSteps,
                                      string newTransitions,
                                      string newSubcharts,
                                      string usedActions,
                                      string usedTransitions,
                                      string usedSubcharts,
                                      string usedBooleanActions);

        /// <summary>
        /// Unlike most members here, this event returns data: the name the handler chooses comes
        /// back through the out parameter to the code raising the event.
        /// </summary>
        [DispId(5)]
        void AddActionBodyCallback(
                                        string actiontype, out string name);

        [DispId(6)]
        void ForceCallback(string name, string elementtype, string state);

        [DispId(7)]
        void SetStepTimerCallback(string name, int time);

        [DispId(8)]
        void SelElementCallback(string name, string elementtype, string elName);

        [DispId(9)]
        void AddSubchartBodyCallback(out string name);

        [DispId(10)]
        void UpdateSTCallback(string SFCAsST, int numErrors, string csErrors);

        [DispId(11)]
        void UpdateXMLCallback(string SFCAsXML);

        /// <summary>
        /// The handler produces both results and returns them through the out parameters; the type,
        /// scope and access strings are passed to it as given.
        /// </summary>
        [DispId(12)]
        void GetSymbolsCallback(string type, string scope, string access, out string pou, out string symbols);
        
        [DispId(13)]
        void OpenSubchartDefCallback(string subchart);
        
        [DispId(14)]
        void OpenTransitionDefCallback(string subchart);
        
        [DispId(15)]
        void OpenActionDefCallback(string subchart);
        
        [DispId(16)]
        void MessageCallback(string window, int clear, string message);

        /// <summary>
        /// A single-symbol lookup whose type and access strings are filled in by the handler.
        /// </summary>
        [DispId(17)]
        void GetSymbolAttrCallback(string Name, out string Type, out string Access);

        [DispId(18)]
        void SetStepTimerIntervalFlagCallback(string step, bool msTimerFlag);

        [DispId(19)]
        void CreateBooleanSymbolCallback(ValidationType vType, string newSymName);



    }
}
