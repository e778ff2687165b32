/*
 * Declares the constants and per-instance state of SFCEditorControl, a Windows Forms UserControl
 * that also implements ComClass1Interface, along with simple string properties through which a
 * host reads and writes name lists. ClassInterfaceType.None means COM clients reach the control
 * only through the interfaces it implements. ComSourceInterfaces publishes the members of
 * ComClass1Events as its COM event interface. The fields are shared state for the rest of the
 * class: layout sizes, connector-drawing progress, selection and drag flags, undo and search
 * buffers, colours, fonts, handler delegates and menu items. Each property at the end wraps its
 * field directly, so setting one changes only that field.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Resources;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.InteropServices;
using System.Xml.Serialization;


namespace SFCEditor
{
    [Serializable()]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("C6336F5D-A270-4e19-BA79-A9FA9D1028AC")]
    [ComSourceInterfaces(typeof(ComClass1Events))]
    public partial class SFCEditorControl  : UserControl , ComClass1Interface
    {
        // Internal constants - General

        #region Constants

        internal const int Uninitialised = -999;
        /// <summary>
        /// The intersect scores are ranked element 2000, transition 1200, then wire 500.
        /// MinAcceptableIntersectScore is also 500, so the wire score alone already equals that
        /// minimum. If a wire score is raised above it, or the minimum above it, that equality no
        /// longer holds.
        /// </summary>
        internal const int WireIntersectScore = 500;
        internal const int ElIntersectScore = 2000;
        internal const int TransIntersectScore = 1200;
        internal const int MinAcceptableIntersectScore = 500;
        /// <summary>
        /// Grid and cell size share the value 6, and every default dimension below is a whole
        /// multiple of it. The element is 96 by 18, which is 16 by 3 multiples. Subchart step
        /// height 30 is 5, horizontal spacing 120 is 20, and vertical spacing 6 is 1. If 6 alone is
        /// changed, these values stop being multiples of it unless they are changed too.
        /// </summary>
        internal const int DefaultGridSize = 6;
        internal const int DefaultCellSize = 6;
        internal const int DefaultElementWidth = 96;
        internal const int DefaultElementHeight = 18;
        internal const int DefaultSubchartStepHeight = 30;
        internal const int DefaultHorizontalSpacing = 120;
        internal const int DefaultVerticalSpacing = 6;
        /// <summary>
        /// Action-block widths are built from parts. Qualifier type 18 plus qualifier time 24 gives
        /// DefaultABQualifierWidth 42, and adding the name width 66 gives DefaultABWidth 108. All
        /// of these are multiples of 6.
        /// </summary>
        internal const int DefaultABQualifierTypeWidth = 18;
        internal const int DefaultABQualifierTimeWidth = 24;
        /// <summary>
        /// The sum is worked out at compile time, so changing either part width also changes this
        /// value and DefaultABWidth, with no other edit needed.
        /// </summary>
        internal const int DefaultABQualifierWidth = DefaultABQualifierTypeWidth + DefaultABQualifierTimeWidth;
        /// <summary>
        /// This depends only on the time width, giving 24 + 6 = 30, which is below the default
        /// qualifier width of 42. Changing the type width leaves this minimum unchanged, while
        /// changing the time width moves it.
        /// </summary>
        internal const int MinABQualifierWidth = DefaultABQualifierTimeWidth + 6;
        internal const int DefaultABNameWidth = 66;
        /// <summary>
        /// 18 + 24 + 66 = 108, which is 18 multiples of 6. This value does not include
        /// DefaultABIndicatorWidth.
        /// </summary>
        internal const int DefaultABWidth = DefaultABQualifierWidth + DefaultABNameWidth;
        /// <summary>
        /// The indicator width of 60 (10 multiples of 6) stands alone and is not part of any
        /// derived sum above.
        /// </summary>
        internal const int DefaultABIndicatorWidth = 60;
        /// <summary>
        /// The paste and add defaults hold the same point, 24 across and 6 down (4 and 1 multiples
        /// of 6). Editing one pair does not move the other.
        /// </summary>
        internal const int DefaultPasteXPos = 24;
        internal const int DefaultPasteYPos = 6;
        internal const int DefaultAddXPos = 24;
        internal const int DefaultAddYPos = 6;

        #endregion Constants
        
        internal string[] Keywords;

        /// <summary>
        /// Progress of a connector drag: NotDrawing when idle, ConnectingStart until the first
        /// element is picked, then ConnectingFrom or ConnectingTo while the wire is drawn from or
        /// to that element. Pending, Started, the End states and Executing are not used.
        /// </summary>
        internal enum ConnectorDrawingStatus
        {
            NotDrawing,
            Pending,
            Started,
            EndInvalid,
            EndNormal,
            EndHanging,
            EndSTVar,
            Executing,
            ConnectingStart,
            ConnectingFrom,
            ConnectingTo
        };

        /// <summary>
        /// Holds one ConnectorDrawingStatus value at a time. As an unassigned enum field it starts
        /// at value 0, which is NotDrawing, the first member listed.
        /// </summary>
        internal ConnectorDrawingStatus connectorDrawingStatus;

        /// <summary>
        /// The zoom constants describe a range from scaleMin 10 to scaleMax 500 with a step of
        /// scaleIncrenment 10, which gives 50 distinct values. If the factor is taken as value
        /// divided by scalePercentage, the default 100 gives 1.0f, matching defaultScaleFactor, and
        /// the bounds 10 and 500 give 0.1 and 5.0.
        /// </summary>
        private const int scalePercentage = 100;
        private const int scaleIncrenment = 10;
        private const int scaleMax = 500;
        private const int scaleMin = 10;
        /// <summary>
        /// These three defaults are internal and can be read anywhere in the assembly, while the
        /// range constants above are private to the class. As const values they are fixed at
        /// compile time, and changing them needs a rebuild of the code that reads them.
        /// </summary>
        internal const bool defaultScaling = false;
        internal const int defaultScaleValue = 100;
        internal const float defaultScaleFactor = 1.0f;

        private bool ShowAsJump;
        private bool UIEnabled;

        /// <summary>
        /// userInteraction, Monitoring, AutoAddAction and InitialLocation are public fields, not
        /// properties. Any holder of the control can change them, and no code runs when they
        /// change.
        /// </summary>
        public bool userInteraction;
        private Point prevMousePt;
        internal SFCSerializableData serializableData;
        /// <summary>
        /// Chart content is kept in non-generic collections. Elements and Connectors are
        /// ArrayLists, and ElementIndex and ElementMap are Hashtables. Entries come back as object
        /// and must be cast. Reading a Hashtable with a key it lacks yields null rather than
        /// throwing.
        /// </summary>
        private ArrayList Elements;
        private Hashtable ElementIndex;
        private Hashtable ElementMap;
        internal ArrayList Connectors;
        internal Tracker tracker;
        internal SFCElement currentElement;
        /// <summary>
        /// These two start as empty strings, unlike the other string fields here, which start as
        /// null. Code that reads them before assignment therefore gets a string and not null.
        /// </summary>
        private string LastSelElement = "";
        private string LastSelElName = "";
        internal SFCElement ElementHit;
        /// <summary>
        /// Read through the get-only SFCChartName property, so only code inside the class can
        /// change it. It is null until assigned.
        /// </summary>
        private string sfcChartName;
        private string caption;
        /// <summary>
        /// actionlist, transitionlist and subchartlist, and their old counterparts, are exposed
        /// through the properties at the end. The new and used lists declared with them have no
        /// public property among these.
        /// </summary>
        private string actionlist;
        private string transitionlist;
        private string subchartlist;
        private string oldsteplist;
        private string oldtransitionlist;
        private string oldsubchartlist;
        private string newsteplist;
        private string newtransitionlist;
        private string newsubchartlist;
        private string usedActionList;
        private string usedBooleanActions;
        private string usedTransitionList;
        private string usedSubchartList;
        private string oldUsedActionList;
        private string oldUsedBooleanActions;
        private string oldUsedTransitionList;
        private string oldUsedSubchartList;
        private bool snapToGrid;
        private SFCChartType charttype;
        public bool Monitoring;
        private bool resizing;
        private bool dragging;
        private bool selecting;
        private Point SelectStartPt;
        private bool elementMoved;
        private SFCElement startConnector;
        internal ResizingDirection resizingDirection;
        internal int Debug_HCount = 0;
        internal int Debug_VCount = 0;

        private Size autoScrollSize;
        private Size autoScrollPageSize;
        private Size drawingSize;

        private MenuItem menuItem23;
        private ContextMenu contextMenuStep;
        private MenuItem menuItem45;
        private ContextMenu contextMenuTransition;
        private MenuItem menuItem50;
        private ContextMenu contextMenuDivergence;
        private MenuItem menuItem49;
        private MenuItem menuItem63;
        private ContextMenu contextMenuConvergence;
        private MenuItem menuItem82;
        private ContextMenu contextMenuSimultaneousSequenceDivergence;
        private ContextMenu contextMenuSimultaneousSequenceConvergence;
        private TextBox textBox1;
        private Point endConnectorPt;
        private MenuItem menuItem106;
        private ContextMenu contextMenuAction;
        private MenuItem menuItem15;
        /// <summary>
        /// These are the non-constant counterparts of the Default layout constants. As instance
        /// fields they can hold other values at run time, and they are 0 until assigned, not the
        /// Default values.
        /// </summary>
        internal int ElementWidth;
        internal int ElementHeight;
        internal int HorizontalSpacing;
        internal int VerticalSpacing;
        internal int SubchartStepHeight;
        internal int ABQualifierTypeWidth;
        internal int ABQualifierTimeWidth;
        internal int ABWidth;
        /// <summary>
        /// gridSize is a single int, while cellSize is a Size carrying separate width and height.
        /// The two can therefore differ by axis even though their defaults are both 6.
        /// </summary>
        private int gridSize;
        private Size cellSize;
        private int elementWidthInCells;

        /// <summary>
        /// Starts as true, unlike the other bool fields here, which default to false or are set to
        /// false.
        /// </summary>
        internal bool TidyDivergenceBranchOrder = true;

        private string OldST;
        private string OldXML;
        private bool EnableXmlCallbackUpdates;
        private bool EnableSTCallbackUpdates;
        private bool onlineEditInProgress = false;
        private bool suppressActStepSel;
        private MenuItem menuItem22;
        internal SFCSubElement inPlaceEditSubEl;
        private MenuItem menuItemEditActionBody;
        private MenuItem menuItemDisplayABodyOnDiagram;
        private MenuItem menuItemEditActionName;
        private MenuItem menuItemEditIndicatorVariable;
        private Type[] serializableSFCTypes;
        private MenuItem menuItemAddAction;
        private MenuItem menuItemStepAddAction;
        private MenuItem menuItemDisplayST;
        private MenuItem menuItemExportXML;
        private MenuItem menuItemImportXML;
        private MenuItem menuItem55;
        private MenuItem menuItem81;
        private MenuItem menuItem91;
        private MenuItem menuItem99;
        private MenuItem menuItem128;
        private MenuItem menuItemDisplayXML;
        private ComboBox comboBox1;
        private MenuItem menuItemEditAQualifier;
        private MenuItem menuItemAQTime;
        private MenuItem menuItemStep;
        private MenuItem menuItemConvergence;
        private MenuItem menuItemSSDivergence;
        private MenuItem menuItemSSConvergence;
        private MenuItem menuItemDrawConnector;
        private MenuItem menuItemTransition;
        private MenuItem menuItemStepEditName;
        private MenuItem menuItemStepShowActions;
        private MenuItem menuItemStepCut;
        private MenuItem menuItemStepCopy;
        private MenuItem menuItemStepPaste;
        private MenuItem menuItemStepDelete;
        private MenuItem menuItemStepTransition;
        private MenuItem menuItemStepTransitionStep;
        private MenuItem menuItemStepDivergence;
        private MenuItem menuItemStepSSConvergence;
        private MenuItem menuItemStepInsertTAbove;
        private MenuItem menuItemStepInsertSTAbove;
        private MenuItem menuItem1;
        private MenuItem menuItemSSCInsertSCStepAbove;
        private MenuItem menuItemSSCTransition;
        private MenuItem menuItemTransStep;
        private MenuItem menuItemTransStepTransition;
        private MenuItem menuItemTransConvergence;
        private MenuItem menuItemTransSSDivergence;
        private MenuItem menuItemTransInsertSAbove;
        private MenuItem menuItemTransInsertTSAbove;
        private MenuItem menuItem2;
        private MenuItem menuItemConvStep;
        private MenuItem menuItemDivInsertSAbove;
        private MenuItem menuItem8;
        private MenuItem menuItem9;
        private MenuItem menuItem20;
        private MenuItem menuItemConvStepTransition;
        /// <summary>
        /// Point is a struct, so these fields start at (0, 0). InitialLocation is a public field,
        /// so a caller can assign InitialLocation.X directly. That assignment stops compiling if
        /// the field is turned into a property.
        /// </summary>
        private Point MousePoint;
        private Point PasteLocation;
        public Point InitialLocation;
        private MenuItem menuItemDivergence;
        private MenuItem menuItemSSDInsertSDStepBranch;
        /// <summary>
        /// Each private delegate field holds a handler of one of the control's handler types and is
        /// null until one is stored. Invoking a null delegate throws NullReferenceException, so
        /// each call site needs a null check.
        /// </summary>
        private ChangedEventHandler changedHandler;
        private ValidationEventHandler validationHandler;
        private UpdateSFCSymbolsEventHandler updateSFCSymbolsHandler;
        private AddActionBodyEventHandler addActionBodyHandler;
        private AddSubchartBodyEventHandler addSubchartBodyHandler;
        private ForceEventHandler forceHandler;
        private StepTimerEventHandler stepTimerHandler;
        private SelElementEventHandler selElementHandler;
        private UpdateSTEventHandler updateSTHandler;
        private UpdateXMLEventHandler updateXMLHandler;
        private GetSymbolsEventHandler getSymbolsHandler;
        private OpenSubchartDefEventHandler openSubchartDefHandler;
        private OpenTransitionDefEventHandler openTransitionDefHandler;
        private OpenActionDefEventHandler openActionDefHandler;
        private MessageEventHandler messageHandler;
        private GetSymbolAttrEventHandler getSymbolAttrHandler;
        private SetStepTimerIntervalFlagEventHandler setStepTimerIntervalFlagHandler;
        private CreateBooleanSymbolEventHandler createBooleanSymbolHandler;
        /// <summary>
        /// Font objects hold GDI+ resources and implement IDisposable.
        /// </summary>
        internal Font textFont;
        internal Font smallTextFont;
        private ContextMenu contextMenuMain;
        private MenuItem menuItemTransEdit;
        private MenuItem menuItemTransCut;
        private MenuItem menuItemTransCopy;
        private MenuItem menuItemTransPaste;
        private MenuItem menuItemTransDelete;
        private MenuItem menuItemPaste;
        private MenuItem menuItem40;
        private ContextMenu contextMenuMultiple;
        private MenuItem menuItemMultiCut;
        private MenuItem menuItemMultiCopy;
        private MenuItem menuItemMultiPaste;
        private MenuItem menuItemMultiDelete;
        private MenuItem menuItemMultiExportToXML;
        private MenuItem menuItemMultiImportFromXml;
        private MenuItem menuItemSelectAll;
        private MenuItem menuItem6;
        private MenuItem menuItem27;
        private MenuItem menuItem38;
        private MenuItem menuItemActionDelete;
        private MenuItem menuItemSSCTransitionStep;
        private MenuItem menuItemDivCut;
        private MenuItem menuItemDivCopy;
        private MenuItem menuItemDivPaste;
        private MenuItem menuItemDivDelete;
        private MenuItem menuItemDivInsertTBranch;
        private MenuItem menuItemDivInsertTSAbove;
        private MenuItem menuItemSSDInsertSTAbove;
        private String POUFormat;
        private MenuItem menuItemTidyElementPositions;
        private MenuItem menuItem11;
        private MenuItem menuItemStepTidyElements;
        private MenuItem menuItem10;
        private MenuItem menuItemTransTidyElements;
        private MenuItem menuItem14;
        private MenuItem menuItemDivTidyElements;
        private MenuItem menuItem17;
        private MenuItem menuItemConvTidyElements;
        private MenuItem menuItem7;
        private MenuItem menuItemSSDTidyElements;
        private MenuItem menuItem13;
        private MenuItem menuItemSSCTidyElements;
        private MenuItem menuItemValidateSFC;
        private MenuItem menuItemMultiTidyElements;
        private MenuItem menuItemConvCut;
        private MenuItem menuItemConvCopy;
        private MenuItem menuItemConvPaste;
        private MenuItem menuItemConvDelete;
        private MenuItem menuItemSSDCut;
        private MenuItem menuItemSSDCopy;
        private MenuItem menuItemSSDPaste;
        private MenuItem menuItemSSDDelete;
        private MenuItem menuItemSSCCut;
        private MenuItem menuItemSSCCopy;
        private MenuItem menuItemSSCPaste;
        private MenuItem menuItemSSCDelete;
        private SFCStep Step;
        private SFCTransition Transition;
        private SFCConvergence Convergence;
        private SFCDivergence Divergence;
        private SFCSSConvergence SSConvergence;
        private MenuItem menuItem46;
        private MenuItem menuItemStepConnectFrom;
        private MenuItem menuItemStepConnectTo;
        private MenuItem menuItemStepDeleteConnectionFrom;
        private MenuItem menuItemStepDeleteConnectionTo;
        private MenuItem menuItem47;
        private MenuItem menuItemTransConnectTo;
        private MenuItem menuItemTransConnectFrom;
        private MenuItem menuItemTransDeleteConnectionFrom;
        private MenuItem menuItemTransDeleteConnectionTo;
        private MenuItem menuItem52;
        private MenuItem menuItemDivConnectTo;
        private MenuItem menuItemDivConnectFrom;
        private MenuItem menuItemDivDeleteConnectionTo;
        private MenuItem menuItemDivDeleteConnectionsFrom;
        private MenuItem menuItem53;
        private MenuItem menuItemSSDConnectTo;
        private MenuItem menuItemSSDConnectFrom;
        private MenuItem menuItemSSDDeleteConnectionTo;
        private MenuItem menuItemSSDDeleteConnectionsFrom;
        private MenuItem menuItemConvEditConnections;
        private MenuItem menuItemConvConnectTo;
        private MenuItem menuItemConvConnectFrom;
        private MenuItem menuItemConvDeleteConnectionsTo;
        private MenuItem menuItemConvDeleteConnectionFrom;
        private MenuItem menuItemSSCEditConnections;
        private MenuItem menuItemSSCConnectTo;
        private MenuItem menuItemSSCConnectFrom;
        private MenuItem menuItemSSCDeleteConnectionFrom;
        private MenuItem menuItemSSCDeleteConnectionsTo;
        private MenuItem menuItemTransDisplayName;
        private MenuItem menuItemDivDefaultPrecedence;
        private MenuItem menuItem5;
        private MenuItem menuItemUndo;
        private MenuItem menuItemRedo;
        private MenuItem menuItemStepActionEditor;
        private MenuItem menuItemActionEditor;
        private SFCSSDivergence SSDivergence;
        private SFCElement elFound = null;
        private MenuItem menuItem18;
        private MenuItem menuItemAutoEditNewElements;
        private MenuItem menuItemAutoShowTransNames;
        private MenuItem menuItemShowNewTransNames;
        private MenuItem menuItem37;
        public bool AutoAddAction = false;
        private bool autoShowAllTransitionNames;
        private MenuItem menuItemDisplayIndicatorOnDiagram;
        private bool autoShowNewTransNames;
        /// <summary>
        /// The colour settings are System.Drawing.Color structs. Any that are never assigned hold
        /// the struct's default, which equals Color.Empty, not a visible colour such as black.
        /// </summary>
        internal System.Drawing.Color backgroundColour;
        internal System.Drawing.Color elementColour;
        internal System.Drawing.Color elementBackgroundColour;
        internal System.Drawing.Color monitoringColour;
        internal System.Drawing.Color gridLineColour;
        internal System.Drawing.Color readOnlyColour;
        internal System.Drawing.Color actionColour;
        internal System.Drawing.Color actionBackgroundColour;
        internal System.Drawing.Color subchartColour;
        internal System.Drawing.Color subchartBackgroundColour;
        internal System.Drawing.Color transitionExpressionColour;
        internal System.Drawing.Color transitionNameColour;
        internal System.Drawing.Color errorColour;

        /// <summary>
        /// Colours for Structured Text display form a separate group from the chart colours above.
        /// Changing one group does not change the other.
        /// </summary>
        internal System.Drawing.Color STDefaultColour;
        internal System.Drawing.Color STKeywordColour;
        internal System.Drawing.Color STCommentColour;
        internal System.Drawing.Color STHighlightFgdColour;
        internal System.Drawing.Color STHighlightBgdColour;

        internal bool showActiveStep;
        internal bool selectActiveStep;
        internal bool showGrid;
        private bool scaling;
        private int scaleValue;
        private float scaleFactor;
        /// <summary>
        /// A Brush wraps a GDI+ resource and implements IDisposable, unlike the Color fields above.
        /// </summary>
        internal Brush InvalidColourBrush;
        private MenuItem menuItemSnapToGrid;
        internal bool ReadOnly = false;
        private MenuItem menuItemValidateEditedTransitions;
        private MenuItem menuItem28;
        internal bool AutoValidateTransitions = false;
        private MenuItem menuItemABDblClickEditActions;
        internal bool ABDblClickEditActions;
        private MenuItem menuItemCut;
        private MenuItem menuItemCopy;
        private MenuItem menuItemDelete;
        private MenuItem menuItem3;
        private MenuItem menuItemActionCut;
        private MenuItem menuItemActionCopy;
        private MenuItem menuItemActionPaste;
        private int msgBoxCount;
        private MenuItem menuItemStepAddActionBody;
        private MenuItem menuItemActionAddActionBody;
        private MenuItem menuItemStepLadder;
        private MenuItem menuItemStepST;
        private MenuItem menuItemActionLadder;
        private MenuItem menuItemActionST;
        private Profile remoteProfile;
        private MenuItem menuItem12;
        private MenuItem menuItem16;
        private MenuItem menuItemSubchartStep;
        private MenuItem menuItemEntryStep;
        private MenuItem menuItemReturnStep;
        private MenuItem menuItemTransSubchartStep;
        private MenuItem menuItemTransReturnStep;
        private MenuItem menuItemConvSubchartStep;
        private MenuItem menuItemConvReturnStep;
        private MenuItem menuItemShowAllActions;
        private MenuItem menuItemHideAllActions;
        private MenuItem menuItemNewSubchart;
        private MenuItem menuItem24;
        private MenuItem menuItemExistingSubchart;
        private MenuItem menuItemTransNewSubchart;
        private MenuItem menuItem26;
        private MenuItem menuItemTransExistingSubchart;
        private MenuItem menuItemConvNewSubchart;
        private MenuItem menuItem29;
        private MenuItem menuItemConvExistingSubchart;
        private MenuItem menuItemTidySelectedElements;
        private MenuItem menuItemStepAddConnection;
        private MenuItem menuItemTransAddConnection;
        private MenuItem menuItemDivAddConnection;
        private MenuItem menuItemConvAddConnection;
        private MenuItem menuItemSSDAddConnection;
        private MenuItem menuItemSSCAddConnection;
        private bool formLoaded;
        private MenuItem menuItemStepJumpTo;
        private MenuItem menuItem32;
        private MenuItem menuItemStepDrawJumpTo;
        private MenuItem menuItem35;
        private MenuItem menuItemTransJumpFrom;
        private MenuItem menuItemTransDrawJumpFrom;
        private MenuItem menuItem44;
        private MenuItem menuItem48;
        private MenuItem menuItem51;
        private MenuItem menuItem54;
        private MenuItem menuItem30;
        private MenuItem menuItem31;
        private MenuItem menuItem33;
        private MenuItem menuItem34;
        private MenuItem menuItem36;
        private MenuItem menuItem39;
        private MenuItem menuItemStepDisplayMS;
        private MenuItem menuItemStepActionBoolean;
        private MenuItem menuItemActionBoolean;
        private Button button1;
        private MenuItem menuItem4;
        private MenuItem menuItem42;
        private MenuItem menuItem43;
        private MenuItem menuItem56;
        private MenuItem menuItem19;
        private MenuItem menuItem58;
        private MenuItem menuItemImportST;
        private MenuItem menuItemExportST;
        private MenuItem menuItem57;
        private MenuItem menuItemStepDisplaySec;
        private MenuItem menuItem59;
        private MenuItem menuItemSSDInsertTAbove;
        private MenuItem menuItem60;
        private MenuItem menuItem61;
        private MenuItem menuItem62;
        private MenuItem menuItem64;
        private MenuItem menuItem65;
        private MenuItem menuItemStepOpenSubchartDef;
        private MenuItem menuItem67;
        private MenuItem menuItemTransOpenTransDef;
        private MenuItem menuItem68;
        private MenuItem menuItemOpenActionDef;
        private MenuItem menuItem69;
        private ContextMenu contextMenuOnlineNoSelection;
        private ContextMenu contextMenuOnlineStep;
        private ContextMenu contextMenuOnlineTransition;
        private ContextMenu contextMenuOnlineAction;
        private ContextMenu contextMenuOnlineCommonSelection;
        private MenuItem menuItemOnlineNoSelShowAllAB;
        private MenuItem menuItemOnlineNoSelOnlineEdit;
        private MenuItem menuItem71;
        private MenuItem menuItemOnlineNoSelHideAllAB;
        private MenuItem menuItem73;
        private MenuItem menuItemOnlineNoSelTidyAll;
        private MenuItem menuItemOnlineNoSelOEBegin;
        private MenuItem menuItemOnlineNoSelOESend;
        private MenuItem menuItemOnlineNoSelOECancel;
        private MenuItem menuItemOnlineComOnlineEdit;
        private MenuItem menuItem66;
        private MenuItem menuItemOnlineComTidyDescend;
        private MenuItem menuItemOnlineComOEBegin;
        private MenuItem menuItemOnlineComOESend;
        private MenuItem menuItemOnlineComOECancel;
        private MenuItem menuItemOnlineStepOnlineEdit;
        private MenuItem menuItem72;
        private MenuItem menuItemOnlineStepForce;
        private MenuItem menuItemOnlineStepSetTimerVal;
        private MenuItem menuItem76;
        private MenuItem menuItemOnlineStepOpenSubchartDef;
        private MenuItem menuItem78;
        private MenuItem menuItemOnlineStepShowAB;
        private MenuItem menuItem80;
        private MenuItem menuItemOnlineStepTidyDescend;
        private MenuItem menuItemOnlineStepOEBegin;
        private MenuItem menuItemOnlineStepOESend;
        private MenuItem menuItemOnlineStepOECancel;
        private MenuItem menuItemOnlineTransOnlineEdit;
        private MenuItem menuItem74;
        private MenuItem menuItemOnlineTransForce;
        private MenuItem menuItem77;
        private MenuItem menuItemOnlineTransOpenTransDef;
        private MenuItem menuItem83;
        private MenuItem menuItemOnlineTransTidyDescend;
        private MenuItem menuItemOnlineTransOEBegin;
        private MenuItem menuItemOnlineTransOESend;
        private MenuItem menuItemOnlineTransOECancel;
        private MenuItem menuItemOnlineActionOnlineEdit;
        private MenuItem menuItem75;
        private MenuItem menuItemOnlineActionOpenActionDef;
        private MenuItem menuItem84;
        private MenuItem menuItemOnlineActionOEBegin;
        private MenuItem menuItemOnlineActionOESend;
        private MenuItem menuItemOnlineActionOECancel;
        private MenuItem menuItemOnlineStepForceOn;
        private MenuItem menuItemOnlineStepForceOff;
        private MenuItem menuItemOnlineStepForceCancel;
        private MenuItem menuItemOnlineTransForceOn;
        private MenuItem menuItemOnlineTransForceOff;
        private MenuItem menuItemOnlineTransForceCancel;
        private MenuItem menuItemOnlineActionDispInd;
        private MenuItem menuItem70;
        private MenuItem menuItemStepInitialStep;
        private MenuItem menuItemStepEntryStep;
        private MenuItem menuItemStepReturnStep;
        private MenuItem menuItemStepNormalStep;
        private NumericUpDown SpinButton;
        private MenuItem menuItem86;
        private MenuItem menuItemStepandTrans;
        private MenuItem menuItemTransandStep;
        private MenuItem menuItem21;
        private ResourceManager resourceTable;
        private string[] m_LocalSymbols;
        private string[] m_ProgramSymbols;
        private string[] m_GlobalSymbols;
        private string[] m_TagSymbols;
        /// <summary>
        /// The argument 10 sets only the initial capacity of each ArrayList, not a limit. Adding an
        /// eleventh entry grows the list instead of failing or dropping an entry.
        /// </summary>
        private ArrayList FindHistory = new ArrayList(10);
        private ArrayList ReplaceHistory = new ArrayList(10);
        internal string TextToFind;
        internal string TextToReplaceWith;
        internal int TextIndex;
        private bool MatchCase;
        private bool MatchWholeWord;
        private bool SearchAll;
        private bool initialSearch;
        internal bool DeselectAutomatically;
        private SFCElement convOrDivBranchEl;
        private bool MainMenuOp;  
        private bool Modified;
        private int multiChangeLevel;

        private int nBlock;
        private bool awaitingRRRefresh;
        private string originalExpression;
        private string originalName;
        private XmlSerializer serializer;
        /// <summary>
        /// UndoBuffer is a string array kept with three int positions, a full flag and a separate
        /// UndoLimit. The array is null until created, and its length is fixed once created, so
        /// holding more entries than that length takes a new array.
        /// </summary>
        private bool UndoRedoEnabled;
        private int UndoLimit;
        private string[] UndoBuffer;
        private int UndoBufferHead;
        private int UndoBufferTail;
        private int UndoBufferPos;
        private bool UndoBufferFull;
        private string xmlDataSaved;
        private Rectangle oldRect;
        private Point OldPt1;
        private Point OldPt2;
        private bool NoSelect;
        private bool CanAddConnectorCalculated = false;
        private bool CanAddConnectorOK;
        private bool ComboDropItemSelected;
        private bool ComboDroppedDown;
        private int NumValidationErrors;
        private string ValidationText;


        #region misc

        /// <summary>
        /// Get-only, so outside code can read the chart name but cannot set it. It returns null
        /// until the class assigns sfcChartName.
        /// </summary>
        public string SFCChartName
            {
            get {return sfcChartName;}
            }
        /// <summary>
        /// Stores and returns the caption string as given, with no check, so null or any text is
        /// accepted.
        /// </summary>
        public string Caption
            {
            get{ return caption;}
            set{ caption = value;}
            }

        /// <summary>
        /// These list properties store and return the string reference unchanged, with no
        /// validation. Null or any text is accepted, and setting one updates nothing but its own
        /// field.
        /// </summary>
        public string ActionList
            {
            get{ return actionlist;}
            set{ actionlist = value;}
            }

        public string TransitionList
            {
            get{ return transitionlist;}
            set{ transitionlist = value;}
            }

        public string SubchartList
            {
            get{ return subchartlist;}
            set{ subchartlist = value;}
            }

        /// <summary>
        /// The Old list properties work the same way as the current ones above. No property here
        /// exposes a current step list, since only oldsteplist and newsteplist are declared.
        /// </summary>
        public string OldStepList
            {
            get{ return oldsteplist;}
            set{ oldsteplist = value;}
            }

        public string OldTransitionList
            {
            get{ return oldtransitionlist;}
            set{ oldtransitionlist = value;}
            }

        public string OldSubchartList
            {
            get{ return oldsubchartlist;}
            set{ oldsubchartlist = value;}
            }

        #endregion Misc
    }
}
