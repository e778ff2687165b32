using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.IO;
using System.Threading;
using System.Runtime.InteropServices;
using System.Xml.Serialization;
using System.Text.RegularExpressions;

namespace SFCEditor
{
	public partial class SFCEditorControl : System.Windows.Forms.UserControl, ComClass1Interface
	{
		#region In Place Edit Methods

		public void EditStandardActionName()
		{
			// must be an Action Block
			// Items in the Action Block ComboBox must be set, since standard action names
			// can vary from project to project (e.g. NewLine=Yes)
			this.comboBox1.Items.Clear();
			// ActionList is read fresh on every edit so the combo box always offers the current
			// comma separated names; the list needs at least one entry or Items[0] below throws.
			string allActions = this.ActionList;
			string[] elements = allActions.Split(new char[] { ',' });
			this.comboBox1.Items.AddRange(elements);
			// Preselecting the first entry is overridden a few lines down when Text is set to the
			// block's current name.
			this.comboBox1.SelectedItem = this.comboBox1.Items[0];

			// There is no type check here, unlike the other edit methods, so the caller must
			// ensure the current element is an action block or the cast throws.
			SFCActionBlock ab = (SFCActionBlock)currentElement;

			this.inPlaceEditSubEl = SFCSubElement.ABName;

			if( this.scaling )
			{
				// Compute positionus so the control appears in the same place
				this.comboBox1.Font = new Font( this.textFont.Name, this.ScaleValue( this.textFont.SizeInPoints ));
				this.comboBox1.Size = new Size ( this.ScaleValue(ab.NameWidth), this.ScaleValue(currentElement.Rect.Height));
				// When scaling, chart coordinates go through ScaleValue but the scroll offset and
				// the half-height centering of the control are added afterwards in screen pixels,
				// because AutoScrollPosition and the control height are already in screen units.
				this.comboBox1.Location = new System.Drawing.Point(this.ScaleValue(ab.Location.X+ab.QualifierWidth) + 1 + AutoScrollPosition.X + 1, this.ScaleValue(ab.Location.Y+this.ElementHeight/2) - this.comboBox1.Height/2 + AutoScrollPosition.Y);
			}
			else
			{
				this.comboBox1.Font = this.textFont;
				this.comboBox1.Size = new Size(ab.NameWidth, ElementHeight);
				// Position the cell on top of the action block
				this.comboBox1.Location = new System.Drawing.Point(currentElement.Location.X+ab.QualifierWidth + AutoScrollPosition.X + 1, ab.Location.Y+ElementHeight/2 - this.comboBox1.Height/2 + AutoScrollPosition.Y );
			}
			// Extract the name of the action into a string
			SFCActionBlock el = (SFCActionBlock)currentElement;
			this.comboBox1.Text = el.ActionName;
			// SelectAll lets the first keystroke replace the whole name rather than append to it.
			this.comboBox1.SelectAll();


			this.comboBox1.Visible = true;
			comboBox1.Focus();								// Focus editing
			// UpdateAfterChange is called as soon as editing starts, so the element counts as
			// changed even if the edit is abandoned.
			UpdateAfterChange();

			// Redraw
			comboBox1.Invalidate();
		}

		/// <summary>
		/// Checks that the name is a valid allowable standard action name.
		/// </summary>
		/// <returns></returns>
		internal bool ActionExists(string name)
		{
			// Wrapping both the list and the name in commas makes IndexOf match whole entries
			// only: with ActionList "N,S,R", "S" becomes ",S," and is found in ",N,S,R,", while
			// "N,S" would not match any single entry unless the list holds it in that exact order.
			string allActions = ","+this.ActionList+",";
			name = ","+name+",";
			// After the commas are added the name is at least two characters long, so this length
			// test never rejects anything; an empty name becomes ",," and fails only because the
			// list has no empty entry.
			if((name.Length == 0) || (allActions.IndexOf(name)<0))
				return false;
			return true;
		}

		/// <summary>
		/// Checks that the name is a valid allowable transition name.
		/// </summary>
		/// <returns></returns>
		internal bool TransitionExists(string name)
		{
			// Same whole-entry match as ActionExists, against TransitionList: "T1" is found in
			// ",T1,T2," but "T" is not.
			string allTransitions = ","+this.TransitionList+",";
			name = ","+name+",";
			if((name.Length == 0) || (allTransitions.IndexOf(name)<0))
				return false;
			return true;
		}

		/// <summary>
		/// Checks that the name is a valid allowable subchart name.
		/// </summary>
		/// <returns></returns>
		internal bool SubchartExists(string name)
		{
			// Same whole-entry match as ActionExists, against SubchartList.
			string allCharts = ","+this.SubchartList+",";
			name = ","+name+",";
			if((name.Length == 0) || (allCharts.IndexOf(name)<0))
				return false;
			return true;
		}
		public void EditBoolActionName()
		{
			// must be an Action Block
			if ( !( this.currentElement is SFCActionBlock ))
				return;
			SFCActionBlock ab = (SFCActionBlock)currentElement;

			this.inPlaceEditSubEl = SFCSubElement.ABBoolName;

			if( this.scaling )
			{
				// Compute positionus so the control appears in the same place
				this.textBox1.Font = new Font( this.textFont.Name, this.ScaleValue( this.textFont.SizeInPoints ));
				// The text box is 4 units narrower than the name area, which leaves room at the
				// edge of the block.
				this.textBox1.Size = new Size ( this.ScaleValue(ab.NameWidth-4), this.ScaleValue(currentElement.Rect.Height));
				this.textBox1.Location = new System.Drawing.Point(this.ScaleValue(ab.Location.X + ab.QualifierWidth + 1) + AutoScrollPosition.X, this.ScaleValue(ab.Location.Y + ElementHeight/2) - this.textBox1.Height/2 + AutoScrollPosition.Y);
			}
			else
			{
				this.textBox1.Font = this.textFont;
				this.textBox1.Size = new Size(ab.NameWidth - 4, currentElement.Rect.Height);
				// Position the cell on top of the action block name
				this.textBox1.Location = new System.Drawing.Point(ab.Location.X + AutoScrollPosition.X + ab.QualifierWidth + 1, ab.Location.Y + ElementHeight/2 - this.textBox1.Height/2 + AutoScrollPosition.Y);
			}
			// The name shown before editing is kept so the edit can be compared with or restored
			// to it.
			originalName = ab.DisplayName;

			this.textBox1.Text = ab.DisplayName;
			this.textBox1.SelectAll();

			this.textBox1.Visible = true;
			textBox1.Focus();								// Focus editing
			// The position and size of the browse button is related to the position and
			// size of the text box (and hence the action block).
			LocateBrowseButton(ab);

			UpdateAfterChange();
		}

		/// <summary>
		/// The browse button position is related to the position and size of the 
		/// TextBox (which is related to the size of the action block). Get the Action
		/// block to ask for this information
		/// </summary>
		/// <param name="ab"></param>
		private void LocateBrowseButton(SFCActionBlock ab)
		{
			// don't alter the size of the browse button.
			this.button1.Size = new Size(this.button1.Size.Width, currentElement.Rect.Height);
			// The browse button sits 8 units to the right of the whole element, beside the block
			// rather than over its text.
			int x = ab.Location.X + currentElement.Size.Width + 8;
			int y = ab.Location.Y;
			if ( this.scaling )
			{
				// For some infernal strange reason, visible control locations don't respond
				// to scaling, even though the shde of the control is scaled.

				x = this.ScaleValue(x);
				y = this.ScaleValue(y);
			}

			// The scroll offset is added after scaling because AutoScrollPosition is already in
			// screen pixels; scaling it too would shift the button when the view is scrolled.
			this.button1.Location = new System.Drawing.Point(x + AutoScrollPosition.X, y + AutoScrollPosition.Y);
			this.button1.Visible = true;
		}

		internal void LocateSpinButton( System.Drawing.Point p, int nActions)
		{
			// don't alter the size of the spin button.
			int x = p.X;
			int y = p.Y;
			if ( this.scaling )
			{
				// For some infernal strange reason, visible control locations don't respond
				// to scaling, even though the shde of the control is scaled.
				x = this.ScaleValue(x);
				y = this.ScaleValue(y);
			}
			// The spin button's Maximum is the action count, so the user can step from zero up to
			// nActions.
			SpinButton.Maximum = nActions;
			this.SpinButton.Location = new System.Drawing.Point(x + AutoScrollPosition.X, y + AutoScrollPosition.Y);
			this.SpinButton.Visible = true;
		}
		public void EditActionQualifier()
		{
			// must be an Action Block
			if ( !( this.currentElement is SFCActionBlock ))
				return;
			SFCActionBlock ab = (SFCActionBlock)currentElement;

			this.inPlaceEditSubEl = SFCSubElement.ABQualifier;

			if( this.scaling )
			{
				// Compute positionus so the control appears in the same place
				this.comboBox1.Font = new Font( this.textFont.Name, this.ScaleValue( this.textFont.SizeInPoints ));
				this.comboBox1.Size = new Size ( this.ScaleValue(ab.QualifierWidth)-2, this.ScaleValue(currentElement.Rect.Height));
				this.comboBox1.Location = new System.Drawing.Point(this.ScaleValue(ab.Location.X) + 1 + AutoScrollPosition.X + 1, this.ScaleValue(ab.Location.Y+this.ElementHeight/2) - this.comboBox1.Height/2 + AutoScrollPosition.Y);
			}
			else
			{
				this.comboBox1.Font = this.textFont;
				this.comboBox1.Size = new Size(ab.QualifierWidth-2, currentElement.Rect.Height);
				// Position the cell on top of the action block
				this.comboBox1.Location = new System.Drawing.Point(ab.Location.X + 1 + AutoScrollPosition.X + 1, ab.Location.Y+ElementHeight/2 - this.comboBox1.Height/2 + AutoScrollPosition.Y);
			}
			SFCActionBlock el = (SFCActionBlock)currentElement;
			// The action block qualifier needs to be re-fetched every time since
			// validations may have changed them
			string[] qualifiers;
			// Qualifiers are fetched again on every edit because validation can change which ones
			// the block allows.
			el.GetAllActionQualifiers(out qualifiers);
			this.comboBox1.Items.Clear();
			this.comboBox1.Items.AddRange(qualifiers);
			// Text is set after Items is refilled, because clearing Items can reset the text.
			this.comboBox1.Text = el.ActionQualifier;

			this.comboBox1.Visible = true;
			comboBox1.Focus();								// Focus editing
			this.comboBox1.SelectAll();

			// About to edit so consider element changed
			UpdateAfterChange();
		}

		public void EditActionQualifierTime()
		{
			// must be an Action Block
			if ( !( this.currentElement is SFCActionBlock ))
				return;
			SFCActionBlock ab = (SFCActionBlock)currentElement;

			this.inPlaceEditSubEl = SFCSubElement.ABQualifierTime;
			Point loc = new Point();
			Size size = new Size();
			// The call fills loc and size, but only the widths read from the block below decide
			// where the text box goes.
			this.currentElement.GetSubElPos(this.inPlaceEditSubEl, ref loc, ref size);
			if( this.scaling )
			{
				// Compute positionus so the control appears in the same place
				this.textBox1.Font = new Font( this.textFont.Name, this.ScaleValue( this.textFont.SizeInPoints ));
				this.textBox1.Size = new Size ( this.ScaleValue(ab.QualifierTimeWidth)-2, this.ScaleValue(ab.Rect.Height));
				this.textBox1.Location = new System.Drawing.Point(this.ScaleValue(ab.Location.X + ab.QualifierTypeWidth) + 1 + AutoScrollPosition.X + 1, ScaleValue(ab.Location.Y + ElementHeight/2) - this.textBox1.Height/2 + AutoScrollPosition.Y);
			}
			else
			{
				this.textBox1.Font = this.textFont;
				this.textBox1.Size = new Size(ab.QualifierTimeWidth-2, ab.Rect.Height);
				this.textBox1.Location = new System.Drawing.Point(currentElement.Location.X + ab.QualifierTypeWidth + AutoScrollPosition.X + 1, ab.Location.Y + ElementHeight/2 - this.textBox1.Height/2 + AutoScrollPosition.Y);
			}
			this.textBox1.Text = ab.ActionQualifierTime;
			this.textBox1.SelectAll();

			this.textBox1.Visible = true;
			textBox1.Focus();								// Focus editing

			// About to edit so consider element changed
			UpdateAfterChange();
		}

		public void EditActionIndicator()
		{
			// must be an Action Block
			if ( !( this.currentElement is SFCActionBlock ))
				return;
			SFCActionBlock ab = (SFCActionBlock)currentElement;

			this.inPlaceEditSubEl = SFCSubElement.ABIndicator;

			// Compute width
			int width = currentElement.Size.Width - (ab.QualifierWidth + ab.NameWidth) - 2;

			// A floor of 15 keeps the box usable when the name and qualifier fill the block, where
			// the sum above can reach zero or go negative.
			if( width<15)
				width = 15;
			if( this.scaling )
			{
				// Compute positionus so the control appears in the same place
				this.textBox1.Font = new Font( this.textFont.Name, this.ScaleValue( this.textFont.SizeInPoints ));
				this.textBox1.Size = new Size ( this.ScaleValue(width), this.ScaleValue(currentElement.Rect.Height));
				this.textBox1.Location = new System.Drawing.Point(this.ScaleValue(ab.Location.X + ab.QualifierWidth + ab.NameWidth + 1) + AutoScrollPosition.X, this.ScaleValue(ab.Location.Y + ElementHeight/2) - this.textBox1.Height/2 + AutoScrollPosition.Y);
			}
			else
			{
				this.textBox1.Font = this.textFont;
				this.textBox1.Size = new Size(width, currentElement.Rect.Height);
				// Position the cell on top of the action block name
				this.textBox1.Location = new System.Drawing.Point(ab.Location.X + AutoScrollPosition.X + ab.QualifierWidth + ab.NameWidth + 1, ab.Location.Y + ElementHeight/2 - this.textBox1.Height/2 + AutoScrollPosition.Y);
			}
			SFCActionBlock el = (SFCActionBlock)currentElement;
			this.textBox1.Text = el.IndicatorVariable;
			this.textBox1.SelectAll();

			this.textBox1.Visible = true;
			textBox1.Focus();								// Focus editing

			// About to edit so consider element changed
			UpdateAfterChange();
		}
		
		/// <summary>
		/// Find out which steps use the given action block
		/// </summary>
		/// <param name="actionName"></param>
		/// <returns></returns>
		internal ArrayList GetActionUsedSteps(string actionName)
		{
			ArrayList result = new ArrayList();
			foreach(SFCElement el in Elements)
			{
				if(el is SFCStep)
				{
					SFCStep step = (SFCStep)el;
					if(step.UsesAction(actionName))
					{
						result.Add(step);
					}
				}
			}
			return result;
		}
		private void UpdateAfterInPlaceEdit()
		{
			// update current element with data from in place editor
			if( (inPlaceEditSubEl == SFCSubElement.None) || (currentElement == null))
				return;

			// The edit state is cleared before validating, so a re-entrant call, for example
			// through Focus below, returns at once instead of applying the same value twice.
			SFCSubElement subEl = inPlaceEditSubEl;
			inPlaceEditSubEl = SFCSubElement.None;

			
			// Get the value from the combo box
			string s;
			switch ( subEl )
			{
				case SFCSubElement.ABQualifier:
				case SFCSubElement.ABName:
				case SFCSubElement.SubchartName:
                    // Qualifier, action name and subchart name are edited in the combo box; every
                    // other sub element uses the text box.
                    s = comboBox1.Text;
                    break;
				default:
                    GetSymbols();
                    // Text box input is matched against the symbol list, so the symbols must be
                    // loaded by GetSymbols first.
                    s = GetMatchSymbol( textBox1.Text );
                    break;
			}

            this.comboBox1.Visible = false;
			button1.Visible = false;
			// The full name is read before ValidateSet, because renaming the element changes the
			// key it is filed under in ElementIndex.
			string oldkey = currentElement.FullName();
			bool valid = currentElement.ValidateSet ( subEl, s );
			this.textBox1.Visible = false;
			// Do not clear the textbox so the subsequent edit is valid. When you have a
			// forced value, the Evaluate function is sensitive to the I/O type. An ordinary
			// edit uses the time variables to force to OFF for the indicator variable, 
			// whereas a forced edit takes the value of the variable. Would confuse the edit
			// function, if there WAS an edit function.
			if(subEl != SFCSubElement.ABQualifierTime)
				this.textBox1.Text = "";
			this.Focus();

			if ( valid )
			{
				// If the key has changed, change the entry in the HashTable
				if ( currentElement.FullName() != oldkey )
				{
					// ElementIndex is keyed by full name, so after a rename the entry is moved to
					// the new key.
					ChangeKey ( oldkey, currentElement );
				}
				if( currentElement is SFCActionBlock || currentElement is SFCStep )
					OnSelElement ( currentElement, false );
				UpdateAfterChange();
			}
			else
			{
				// An invalid value reopens the same editor, so the user stays in the edit until a
				// valid value is entered.
				Edit ( subEl );		// Do another edit
			}
		}

		internal bool Edit()
		{
			if(currentElement == null)
				return false;
			return (currentElement.Edit() );
		}

		private void Edit( SFCSubElement subEl )
		{	// item has been selected for editing. Calculate which subelement has been selected.

			switch ( subEl )
			{
				case SFCSubElement.ABName:
					EditActionName();
					break;
				case SFCSubElement.ABBoolName:
					EditBoolActionName();
					break;
				case SFCSubElement.ABIndicator:
					EditActionIndicator();
					break;
				case SFCSubElement.ABQualifier:
					EditActionQualifier();
					break;
				case SFCSubElement.ABQualifierTime:
					EditActionQualifierTime();
					break;
				case SFCSubElement.StepName:
					EditStepName();
					break;
				case SFCSubElement.SubchartName:
					EditSubchartName();
					break;
				case SFCSubElement.TransExpression:
					EditTransitionExpression();
					break;
				case SFCSubElement.TransName:
					EditTransitionName();
					break;
			}
		}

		#endregion

		#region SFC-ST Methods

		internal virtual bool IsKeyword(string text)
		{
			foreach(string s in Keywords)
			{
				// Keywords are compared ignoring case, so "Initial" counts as the same keyword as
				// "INITIAL".
				if(String.Compare(s, text, true) == 0)
				{
					return true;
				}
			}
			return false;
		}
		private void ChangeKey(string oldKey, SFCElement el)
		{
			// Nothing happens when the old key is not in the index; Add throws if the new name is
			// already used by another element.
			if(ElementIndex.Contains(oldKey))
			{
				ElementIndex.Remove ( oldKey );
				ElementIndex.Add ( el.FullName(), el );
			}
		}

		public void DisplayAsST()
		{
			string stText = this.ToST();
			
			STDisplayDlg dlg = new STDisplayDlg();
			dlg.Initialise(stText, this, true);
			dlg.ShowDialog();
		}

		/// <summary>
		/// Converts the chart to ST and returns the validation data
		/// </summary>
		/// <returns></returns>
		public string ToST(ref int numErrors, ref string ValidationText)
		{
			// Validation runs before generation, and the text is returned even when there are
			// errors.
			numErrors = GetValidationText(ref ValidationText);
			return this.ToST();
		}
		
		/// <summary>
		/// Internal version of above for when you don't need validation data
		/// </summary>
		/// <returns></returns>
		public string ToST()
		{
			string st;
			int tabIndent;
			string initialState;
			string elementState;
			string chartBody;
			try
			{
				st = null;
				tabIndent = 0;
				/// if this is the main chart, find and put out the initial step as the first element of the .ST
				/// if this is a subchart, find and put out the entry step as the first element.
				if ( this.ChartType == SFCChartType.SFCChart )
				{
					foreach(SFCElement el in Elements)
					{ 
						initialState = null;
						// Every element's ToST is called until one starts with INITIAL; that text
						// goes first so the initial step heads the main chart's output.
						initialState = el.ToST(tabIndent);
						if(initialState != null && initialState.StartsWith("INITIAL"))
						{
							st += initialState;	/// .Tostring uses the current text format to generate its output.
							break;
						}
					}
				}
				if ( this.ChartType == SFCChartType.Subchart )
				{
					// In a subchart the header is written first and then the ENTRY step, mirroring
					// INITIAL in the main chart.
					st = "SUBCHART "+sfcChartName+":\n\n";
					foreach(SFCElement el in Elements)
					{ 
						elementState = null;
						elementState = el.ToST(tabIndent);
						if(elementState != null && elementState.StartsWith("ENTRY"))
						{
							st += elementState;	/// .Tostring uses the current text format to generate its output.
							break;
						}
					}
				}
	
				/// now generate and append the output for all the other elements.
				foreach(SFCElement el in Elements)
				{ 
					chartBody = null;
					chartBody = el.ToST(tabIndent);
					// INITIAL and ENTRY texts are skipped here because they were already written
					// at the top; without this test they would appear twice.
					if( (chartBody != null) && !(chartBody.StartsWith("INITIAL") ||
						chartBody.StartsWith("ENTRY")))
						st += chartBody;	/// .Tostring uses the current text format to generate its output.
				}
				/// if this is a subchart, put out an end subchart.
				if ( this.ChartType == SFCChartType.Subchart )
					st += "END_SUBCHART";

				return st;
			}
			catch(System.FormatException E)
			{
				/// Shown as GetDataAsXml shows a failed serialization.
				Show(E.ToString());
			}

			// Only a FormatException during generation leads here, and it gives an empty string
			// rather than partial text.
			return string.Empty;
		}
		#endregion
		
		#region Monitoring
		public void UpdateSFC( string Symbol, int newValue, bool forced )
		{
			if ( this.Monitoring == false )
				return;
			// Symbols have the form element.extension, such as "S1.X" or "S1.T"; a symbol with no
			// dot leaves action[1] missing, which throws when a step matches.
			string[] action = Symbol.Split ( '.' );
			foreach(SFCElement el in Elements)
			{
				string elementStr;
				if(el is SFCActionBlock)
				{
					SFCActionBlock ab = (SFCActionBlock)el;
					// Boolean action blocks are matched on their boolean symbol name, others on
					// their action name.
					if ( ab.BoolAction == true )
						elementStr = ab.GetBooleanSymbolName ();
					else
						elementStr = ab.ActionName;
				}
				else
					elementStr = el.Name;
				if(elementStr == action[0])
				{
					string type = el.GetTypeName();
					if ( type == "Step" )
					{
						UpdateStep( ((SFCStep) el), action[1], newValue, forced );
					}
					// This is a plain if rather than else if, so a step is tested against
					// Transition too; the type names are exclusive, so only one branch runs.
					if ( type == "Transition" )
					{
						UpdateTransition ( ((SFCTransition)el), forced);
					}
					else if ( type == "ActionBlock" )
					{
						SFCActionBlock ab = ((SFCActionBlock)el);
						// Blocks with the R qualifier are not set here; UpdateStep copies the
						// parent step's state into them.
						if ( ab.ActionQualifier != "R" )
						{
							ab.Active = ( newValue > 0 ) ? true : false;
							if( ab.ParentStep.ShowActions == false )
							{
								// in this case, we want to update the parent step without
								// the recursion implied in the action block.
								ab.ParentStep.Invalidate();
							}
						}
						el.Invalidate();
					}
				}
			}
		}

		private void UpdateStep( SFCStep step, string ext, int newValue, bool forced )
		{
			if ( ext == "X" )
			{
				// Any value above zero counts as active, so 0 and negative values both mean
				// inactive.
				step.Active = ( newValue > 0 ) ? true : false;
				foreach(SFCActionBlock block in step.actionBlocks)
				{
					// propagate R types
					if ( block.ActionQualifier == "R" )
					{
						block.Active = step.Active;
						block.Invalidate();
					}
				}
				if( step.Active )
				{
					// give scrolling an opportunity to invalidate if it really does need scrolling
					bool repainted = ScrollToStep(step);
					// in most case nothing will be invalid at this point. If we get here, it's
					// because we are active, in which case we want a repaint anyway! Only do 
					// a repaint if the scrolling didn't do it for us.
					if(!repainted)
						step.Invalidate();
				}
				else
				{
					// we deactivated. This must mean that we need to repaint. A
					// step that has just become inactive is not necessarily
					// invalid any more, but we know it needs to be repainted.
					// note: not causing an unecessary set of a value such that
					// step.Invalidate only invalidates otherwise we would
					// cause multiple repaints.
					step.Invalidate();
				}
				// Following the active step moves the selection only when that option is on and it
				// is not suppressed.
				if(selectActiveStep && step.Active && !suppressActStepSel)
				{
					SetCurrentElement ( step, true, false );
					this.Invalidate();
				}
				// we put the invalidate before this (within the if statement) because we need to solve some priorities.
				if(step.forced != forced)
				{
					step.forced = forced;
					this.Invalidate();
				}
			}
			else if ( ext == "T" )
			{
				// For the T extension the value goes to the step's timer, and the active state is
				// left as it is.
				step.UpdateTimer( newValue );
			}
		}

		private void UpdateTransition( SFCTransition trans, bool forced )
		{
			if(trans.forced != forced)
			{
				trans.forced = forced;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Assumes you have already decided the step should be active
		/// </summary>
		/// <param name="step"></param>
		/// <returns>true if the view was scrolled to expose the active element. 
		/// FALSE IF NOTHING HAPPENED</returns>
		private bool ScrollToStep( SFCStep step )
		{
			bool scrolled = false;
			if(!showActiveStep)
				return scrolled;

			Rectangle r = ClientRectangle;
			// The client rectangle is moved into chart coordinates; AutoScrollPosition is negative
			// when scrolled, so its coordinates are negated.
			r.Offset(-AutoScrollPosition.X, -AutoScrollPosition.Y);
			Point p = ScaleValue(step.Centre);
			if( !r.Contains( p ))
			{
				// The step's centre is moved back by half a page so it ends up in the middle of
				// the view.
				p.X = p.X - autoScrollPageSize.Width / 2;
				p.Y = p.Y - autoScrollPageSize.Height/2;
				if ( AutoScrollPosition != p )
				{
					// In Windows Forms, AutoScrollPosition is set with positive values but read
					// back as negative ones, so this test compares a positive target with a
					// negative current value.
					AutoScrollPosition = p;
					this.Invalidate();
					return true;
				}
			}
			return false;

		}
		#region Online Change

		public void Monitor( bool bOn )
		{
			// Should be ignored if the online editor form is visible
			if ( OnlineEditInProgress == false )
			{
				if( bOn )
				{
					// A pending in-place edit is applied before monitoring starts, because edits
					// and live values should not overlap.
					if(inPlaceEditSubEl != SFCSubElement.None)
						UpdateAfterInPlaceEdit();
					SetCurrentElement ( currentElement, true );
					this.Invalidate();
				}
				else if ( this.Monitoring == true )
				{
					foreach( SFCElement el in Elements )
					{
						// An exact type test is used, so subclasses of SFCStep or SFCActionBlock
						// keep their active state.
						if ( el.GetType() == typeof(SFCStep) || el.GetType() == typeof(SFCActionBlock) )
							el.Active = false;
					}
					this.Invalidate();
				}
				Monitoring = bOn;
			}
		}
		#endregion
		#endregion

		#region Connector Methods
		public void DrawConnector()
		{
			CreateConnector ( ConnectorDrawingStatus.ConnectingStart, null, false );
		}
		#endregion

		#region XML Methods for Plugin

		public string OnGetDataAsXml()
		{
			// this is for the plugin.
			string xml = GetDataAsXml( SelectionType.All, true );
			return xml;
		}

		/// <summary>
		/// Triggered off error checking to update data.
		/// </summary>
		/// <param name="data"></param>
		/// 
		public void OnSetDataAsXml( string data )
		{
			// Need to store off currentElement so that it does not get reset by this procedure chain.
			SFCElement oldElement = currentElement;
			// Setting currentElement to null stops the reload from acting on the old selection; it
			// is restored or chosen again afterwards.
			this.currentElement = null;
			OldXML = data;
			bool ok = this.SetDataAsXml( data, true, false, true, new Point(-1,-1));
			// OldST and OldXML are taken after loading so later changes can be compared with the
			// data just set.
			OldST = this.ToST();
			bool currentMaintained = false;
			if(currentElement == null)
				SelectInitialElement();
			else
			{
				if(oldElement != null)
					currentMaintained = true;
				SetCurrentElement( currentElement);
			}
			// OldXML is regenerated from the loaded chart, so it holds the tidied form and not the
			// raw text passed in.
			OldXML = GetDataAsXml(SelectionType.All, true);
			// Clear undo buffer if no currently selected element, since previous selection must of been preserved.
			if(!currentMaintained)
				ClearUndoBuffer();
		}

		#endregion

		#region Save and Restore Methods
		public void ImportFromXML()
		{
			OpenFileDialog openFile = new OpenFileDialog();

			openFile.DefaultExt = GetResourceString("XMLDefaultExt");
			openFile.AddExtension = true;
			openFile.Filter = GetResourceString("XMLFilterExt");

			/// Show the dialog box - this should give a attempt to open the file.
			if(openFile.ShowDialog() == DialogResult.OK)
			{
				string fileName = openFile.FileName;
				Open(fileName, true, new Point(-1,-1));
			}
			ClearUndoBuffer();
		}

		public void ImportFromST()
		{
			OpenFileDialog openFile = new OpenFileDialog();
			openFile.DefaultExt = GetResourceString("SFCDefaultExt");
			
			openFile.AddExtension = true;
			openFile.Filter = GetResourceString("SFCFilterExt");

			/// Show the dialog box - this should give a attempt to open the file.
			if(openFile.ShowDialog() == DialogResult.OK)
			{
				string fileName = openFile.FileName;
				// ST format may place elements at zero so we must do something more careful
				Open(fileName, false, InitialLocation);
				TidyAllElementPositions(true);
			}
			ClearUndoBuffer();
		}

		public void DisplayAsXML()
		{
			string xml = this.GetDataAsXml( SelectionType.All, true );

			STDisplayDlg dlg = new STDisplayDlg();
			dlg.Text = GetResourceString("DisplayXML");
			dlg.SetText(xml);
			dlg.ShowDialog();
		}

		public void ExportToXML()
		{
			SaveFileDialog saveFile = new SaveFileDialog();
			
			saveFile.DefaultExt = GetResourceString("XMLDefaultExt") ;
			saveFile.AddExtension = true;
			saveFile.Filter = GetResourceString("XMLFilterExt");
			/// Show the dialog box - this should give a attempt to save the file.
			
			if(saveFile.ShowDialog() == DialogResult.OK)
			{
				string fileName = saveFile.FileName;
				/// Now go and save the file.
				Save(fileName);
			}
		}

		public void ExportToST()
		{
			SaveFileDialog saveFile = new SaveFileDialog();
			
			saveFile.DefaultExt = GetResourceString("SFCDefaultExt") ;
			saveFile.AddExtension = true;
			saveFile.Filter = GetResourceString("SFCFilterExt");
			/// Show the dialog box - this should give a attempt to save the file.
			

			if(saveFile.ShowDialog() == DialogResult.OK)
			{
				string fileName = saveFile.FileName;
				/// Now go and save the file.
				StreamWriter sw = new StreamWriter(fileName, false, System.Text.Encoding.Unicode);

				/// First we need a version of the .ST text, then we write it out
				/// to file.

				string stText = this.ToST();
				// Inefficient straight swap ;-)
				stText = stText.Replace("\n", "\r\n");

				/// Now we can write the .ST text out to the file called 'fileName'
				sw.Write ( stText );
				sw.Close();
			}
		}
		private void menuItemStepLadder_Click(object sender, EventArgs e)
		{
			AddLadderActionBody();
		}

		private void menuItemStepST_Click(object sender, EventArgs e)
		{
			AddSTActionBody();
		}

		private void menuItemActionLadder_Click(object sender, EventArgs e)
		{
			AddLadderActionBody();
		}

		private void menuItemActionST_Click(object sender, EventArgs e)
		{
			AddSTActionBody();
		}


		public void Save(string fileName)
		{
			StreamWriter sw = new StreamWriter(fileName, false, System.Text.Encoding.Unicode);
			string xml = GetDataAsXml(SelectionType.All, false);
			sw.Write ( xml );
			sw.Close();
		}


		public void Open(string fileName, bool isXML, Point topLeft)
		{
			try
			{
				System.IO.StreamReader streamReader = new System.IO.StreamReader(fileName);

				string line = "";
				string data = "";
				// ReadLine strips each line ending and a "\n" is added back, so "\r\n" files load
				// with "\n" only; building the text with += copies it each time, which is
				// quadratic for large files.
				while((line = streamReader.ReadLine()) != null)
				{
					data += line;
					data = data + '\n';
				}
				streamReader.Close();

				SetData( isXML, data, true, false, true, topLeft );
				Modified = false;
			}
			catch(System.Exception E)
			{
				Show(string.Format(GetResourceString("LoadError"), fileName, E.ToString()));
			}
		}
		/// <summary>
		/// takes output from .NET serialiser and removes all the elements that take
		/// up space and whose absence does not matter due to default values being set.
		/// </summary>
		/// <param name="xml"></param>
		///
		internal void PostProcessXML( ref string xml,bool fullTidy )
		{
			// If all we are doing is "full tidy" then we should remove the header
			if(fullTidy)
			{
				int oldLen = xml.Length;
				// remove XML version declaration.
				Regex reg = new Regex("<\\?xml [^>]*>\r\n");
				xml = reg.Replace(xml, "");
				if(xml.Length != oldLen)
				{
					// we removed something and want to see if we could get rid of more
					oldLen = xml.Length;

					// The root element is removed only when the declaration was, and its closing
					// tag only when the opening one was, so the two are always removed together.
					Regex reg2 = new Regex("<SFCSerializableData [^>]*>\r\n");
					xml = reg2.Replace(xml, "");
					if(xml.Length != oldLen)
					{
						// Also remove closing element
						xml = xml.Replace("\r\n</SFCSerializableData>", "");
					}
				}
			}

			// These exact-text removals depend on the serializer's indentation; a change in the
			// number of spaces leaves the elements in place, which is harmless.
			xml = xml.Replace("     <Location>\r\n        <X>0</X>\r\n        <Y>0</Y>\r\n      </Location>\r\n", "");
			xml = xml.Replace("       <Size>\r\n        <Width>0</Width>\r\n        <Height>0</Height>\r\n      </Size>\r\n", "");
			xml = xml.Replace("      <Precedence />\r\n", "");
			xml = xml.Replace("\r\n  <CellSize>\r\n    <Width>0</Width>\r\n    <Height>0</Height>\r\n  </CellSize>", "");
			// Collapse empty elements
			xml = xml.Replace("\">\r\n    </SFCStep>\r\n" ,"\" />\r\n");
			xml = xml.Replace("\">\r\n    </SFCTransition>\r\n" ,"\" />\r\n");
			xml = xml.Replace("\">\r\n    </SFCConvergence>\r\n" ,"\" />\r\n");
			xml = xml.Replace("\">\r\n    </SFCSSConvergence>\r\n" ,"\" />\r\n");
			xml = xml.Replace("\">\r\n    </SFCDivergence>\r\n" ,"\" />\r\n");
			xml = xml.Replace("\">\r\n    </SFCSSDivergence>\r\n" ,"\" />\r\n");
			xml = xml.Replace("\">\r\n    </SFCActionBlock>\r\n" ,"\" />\r\n");
			xml = xml.Replace("  <Defaults />\r\n" ,"");
			if(fullTidy)
			{
				// Redent 
				xml = xml.Replace("\r\n    ", "\r\n");	// For use when removing header
				xml = xml.Replace("\r\n  ", "\r\n");
				xml = xml.Replace("  <Elements", "<Elements");
				xml = xml.Replace("  <Defaults", "<Defaults");
			}
		}

		internal void PreProcessXML( ref string xml )
		{
			string prefix = "";
			// first remove prefixes. Remove data if output by .NET serialization
			if(!xml.StartsWith("<?xml version=\""))
			{
				// Text without a declaration is taken as tidied output, and the removed
				// declaration and root are put back so it can be deserialized.
				prefix = "<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n";
				if(xml.IndexOf("<SFCSerializableData ") == -1)
				{
					xml = "<SFCSerializableData xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\" " +
						"xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\">\r\n" + xml;
				}
				xml = prefix + xml;
			}
			// The closing root tag is added only when missing, so untidied XML is left alone.
			if(xml.IndexOf("\r\n</SFCSerializableData>") == -1)
				xml = xml + "\r\n</SFCSerializableData>";
			// Handle new names
			xml = xml.Replace(" Parent="," P=");
			xml = xml.Replace(" Act="," A=");
			xml = xml.Replace(" ShowAct="," SA=");
			xml = xml.Replace(" Expression="," E=");
			xml = xml.Replace(" Qual="," Q=");
			xml = xml.Replace(" Name="," N=");
			xml = xml.Replace(" Out="," O=");
			xml = xml.Replace(" Width="," W=");
			xml = xml.Replace(" Time="," T=");
			xml = xml.Replace(" Jump="," J=");
			xml = xml.Replace(" ABNWidth="," ABNW=");
			xml = xml.Replace(" Type="," T=");
		}

		public string GetDataAsXml( SelectionType selectionType, bool fullTidy )
		{
			string xml = GetDataAsXml( Elements, Connectors, currentElement, selectionType );
			PostProcessXML( ref xml,fullTidy );
			return xml;
		}

		
		private string CreateUniqueName( string name, int extensionNum )
		{
			string newName = name;
			// A trailing "_digits" part is replaced: "Step_3" with 7 gives "Step_7", while
			// "Step_a" gives "Step_a_7". The test pos > 1 keeps names such as "S_1" whole, giving
			// "S_1_7".
			int pos = name.LastIndexOf("_");
			if(pos >1 && pos < name.Length-1)
			{
				// we want to remove the last part
				int i;
				for(i = pos+1; i < name.Length; i++)
				{
					if(name[i] < '0' || name[i] > '9')
						break;
				}
				if(i == name.Length)
					newName = name.Substring(0, pos);
			}
			string exten = string.Format("_{0}", extensionNum);
			newName += exten;
			return newName;
		}

		public string GetDataAsXml(ArrayList elements, 
			ArrayList connectors, SFCElement curElement, 
			SelectionType selectionType)
		{
			/// prepare to be serialized
			serializableData.PrepareToSerializeOut(this, elements, connectors, curElement, selectionType, CellSize);
			/// serialize!
			System.IO.StringWriter writer = new System.IO.StringWriter(); 
			// PostProcessXML and PreProcessXML expect CRLF line ends on every platform.
			writer.NewLine = "\r\n";
			try
			{
				// If serialization fails, the error is shown and no XML is returned, not the part
				// written so far.
				serializer.Serialize(writer, serializableData);
			}
			catch(Exception E)
			{
				Show(E.ToString());
				writer.Close();
				writer = new System.IO.StringWriter();
			}
			
			// SerializationComplete runs even after an error, so the state set up by
			// PrepareToSerializeOut is always undone.
			serializableData.SerializationComplete();

			string xml = writer.ToString();
			return xml;
		}

        private bool ElementExists( SFCElement el )
		{
			if ( el == null )
				return false;
			string id = el.FullName();
			return ElementIndex.ContainsKey ( el.FullName() );
		}

		public bool SetDataAsXml( string xmlData, bool clearExisting, bool selectAllNew, bool setElements, Point newTopLeft )
		{
			// The XML is pre-processed first so that tidied text with no header and long attribute
			// names loads like full serializer output.
			PreProcessXML ( ref xmlData );
			bool ok = SetData ( true, xmlData, clearExisting, selectAllNew, setElements, newTopLeft  );
			return ok;
		}
		#endregion
	}
}
