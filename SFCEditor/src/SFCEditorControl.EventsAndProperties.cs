/*
 * Exposes the control's host-facing surface. Each public event forwards add and remove to a
 * delegate field of the control, so an event's subscribers live in that field and any code raising
 * the event goes through the field. The properties read and write plain backing fields for chart
 * type, grid and cell sizing, edit flags and several string lists, and HorizontalElementGap is the
 * one value computed rather than stored. CheckSecurityPermissions demands unmanaged-code
 * permission and reports failure as a false return instead of an exception, optionally showing a
 * message first.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Security.Principal;
using System.Security.Permissions;


namespace SFCEditor
{
	public partial class SFCEditorControl : UserControl, ComClass1Interface
	{
		/// <summary>
		/// The custom accessors combine into and remove from the matching delegate field. Removing
		/// a handler that was never added leaves the field unchanged, and removing the last handler
		/// sets the field to null, so code that raises the event must check for null.
		/// </summary>
		public event ChangedEventHandler DisplayModifiedCallback
		{
			add { changedHandler += value; }
			remove { changedHandler -= value; }
		}
		public event ValidationEventHandler ValidationCallback
		{
			add { validationHandler += value; }
			remove { validationHandler -= value; }
		}
		public event UpdateSFCSymbolsEventHandler UpdateSFCSymbolsCallback
		{
			add { updateSFCSymbolsHandler += value; }
			remove { updateSFCSymbolsHandler -= value; }
		}
		public event AddActionBodyEventHandler AddActionBodyCallback
		{
			add { addActionBodyHandler += value; }
			remove { addActionBodyHandler -= value; }
		}
		public event AddSubchartBodyEventHandler AddSubchartBodyCallback
		{
			add { addSubchartBodyHandler += value; }
			remove { addSubchartBodyHandler -= value; }
		}
		public event ForceEventHandler ForceCallback
		{
			add { forceHandler += value; }
			remove { forceHandler -= value; }
		}
		public event StepTimerEventHandler SetStepTimerCallback
		{
			add { stepTimerHandler += value; }
			remove { stepTimerHandler -= value; }
		}
		public event SelElementEventHandler SelElementCallback
		{
			add { selElementHandler += value; }
			remove { selElementHandler -= value; }
		}
		public event UpdateSTEventHandler UpdateSTCallback
		{
			add { updateSTHandler += value; }
			remove { updateSTHandler -= value; }
		}
		public event UpdateXMLEventHandler UpdateXMLCallback
		{
			add { updateXMLHandler += value; }
			remove { updateXMLHandler -= value; }
		}
		public event GetSymbolsEventHandler GetSymbolsCallback
		{
			add { getSymbolsHandler += value; }
			remove { getSymbolsHandler -= value; }
		}
		public event OpenSubchartDefEventHandler OpenSubchartDefCallback
		{
			add { openSubchartDefHandler += value; }
			remove { openSubchartDefHandler -= value; }
		}
		public event OpenTransitionDefEventHandler OpenTransitionDefCallback
		{
			add { openTransitionDefHandler += value; }
			remove { openTransitionDefHandler -= value; }
		}
		public event OpenActionDefEventHandler OpenActionDefCallback
		{
			add { openActionDefHandler += value; }
			remove { openActionDefHandler -= value; }
		}
		public event MessageEventHandler MessageCallback
		{
			add { messageHandler += value; }
			remove { messageHandler -= value; }
		}
		public event GetSymbolAttrEventHandler GetSymbolAttrCallback
		{
			add { getSymbolAttrHandler += value; }
			remove { getSymbolAttrHandler -= value; }
		}
		public event SetStepTimerIntervalFlagEventHandler SetStepTimerIntervalFlagCallback
		{
			add { setStepTimerIntervalFlagHandler += value; }
			remove { setStepTimerIntervalFlagHandler -= value; }
		}
		public event CreateBooleanSymbolEventHandler CreateBooleanSymbolCallback
		{
			add { createBooleanSymbolHandler += value; }
			remove { createBooleanSymbolHandler -= value; }
		}


		/// <summary>
		/// The list properties do no parsing or validation here: a set replaces the stored string,
		/// including with null or an empty string.
		/// </summary>
		public string NewStepList
		{
			get { return newsteplist ; }
			set { newsteplist = value ; }
		}
		public string NewTransitionList
		{
			get { return newtransitionlist ; }
			set { newtransitionlist = value ; }
		}
		public string  NewSubchartList
		{
			get { return  newsubchartlist ; }
			set {  newsubchartlist = value ; }
		}
		public string UsedActionList
		{
			get { return usedActionList ; }
			set { usedActionList = value ; }
		}
		public string UsedBooleanActions
		{
			get { return usedBooleanActions ; }
			set { usedBooleanActions = value ; }
		}
		public string UsedTransitionList
		{
			get { return usedTransitionList ; }
			set { usedTransitionList = value ; }
		}
		public string UsedSubchartList
		{
			get { return usedSubchartList ; }
			set { usedSubchartList = value ; }
		}
		/// <summary>
		/// The Old lists are fields separate from the Used lists, and setting one never changes the
		/// other, so any copying between them happens outside these accessors.
		/// </summary>
		public string OldUsedActionList
		{
            get { return oldUsedActionList ; }
			set { oldUsedActionList = value ; }
		}
		public string OldUsedBooleanActions
		{
            get { return oldUsedBooleanActions ; }
			set { oldUsedBooleanActions = value ; }
		}
		public string OldUsedTransitionList
		{
			get { return oldUsedTransitionList ; }
			set { oldUsedTransitionList = value ; }
		}
		public string OldUsedSubchartList
		{
            get { return oldUsedSubchartList ; }
			set { oldUsedSubchartList = value ;}
		}
		/// <summary>
		/// Has no setter, so only code inside the control can change which element is current.
		/// </summary>
		public SFCElement CurrentElement
		{
			get { return currentElement ; }
		}


		public SFCChartType ChartType
		{
			get { return charttype ; }
			set { charttype = value ; }
		}
		internal int GridSize
		{
			get { return gridSize ; }
			set { gridSize = value ; }
		}
		internal Size CellSize
		{
			get { return cellSize; }
			set { cellSize = value; }
		}
		internal int HorizontalElementGap
		{
			// Computed on each read from CellSize, so it follows later CellSize changes: a cell
			// width of 10 gives a gap of 40.
			get { return CellSize.Width * 4; }
		}
		internal int ElementWidthInCells
		{
			get { return elementWidthInCells ; }
			set { elementWidthInCells = value ; }
		}

		public bool OnlineEditInProgress
		{
			get { return onlineEditInProgress; }
			set { onlineEditInProgress = value; }
		}

		public bool SuppressActStepSel
		{
			get { return suppressActStepSel; }
			set { suppressActStepSel = value; }
		}

		/// <summary>
		/// Only forwards to the base class, so disposal does exactly what UserControl's own Dispose
		/// does.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}
    
		internal bool CheckSecurityPermissions(bool displayError)
		{
			try
			{
				SecurityPermission securityPerm =
					new SecurityPermission(SecurityPermissionFlag.UnmanagedCode);
				// Demand throws a SecurityException when a caller on the stack lacks
				// unmanaged-code permission. The catch below takes any exception, not only that
				// one.
				securityPerm.Demand();
			}
			catch (Exception e)
			{
				// With displayError false, the failure is silent and only the return value reports
				// it.
				if (displayError)
				{
					// The resource string is used as a format string, with the full exception text
					// passed as its first argument.
					String Msg = String.Format(GetResourceString("SecurityWarning"), e.ToString());
					MessageBox.Show(Msg);
				}
				// The failure is returned rather than rethrown, so callers must check the result
				// before doing work that needs unmanaged code.
				return false;
			}
			return true;
		}
	}
}
