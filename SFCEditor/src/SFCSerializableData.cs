/*
 * Moves a chart between the live editor and an XML-serializable form. Going out,
 * PrepareToSerializeOut copies the chosen elements, drops the connector list and records the
 * selected element, the cell size and the best defaults. Coming in, TidyAfterSerializeIn must run
 * after every element has been read. It rebuilds wires from each element's output names, attaches
 * action blocks to their steps and can move placed elements to a new top-left. It then deletes
 * broken and duplicate wires, inserts divergences and convergences where a step fans out or in
 * directly, and sets divergence precedence from transition priorities. SerializingOut is raised by
 * PrepareToSerializeOut and cleared, with SerializingIn, by SerializationComplete.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections;
using System.ComponentModel;
using System.Xml;
using System.Xml.Serialization;

namespace SFCEditor
{
	/// <summary>
	/// Handles serialization to and from storage
	/// </summary>
	#region SFCSerializableData class
	public class SFCSerializableData
	{
		//   	Xml stuff

		[XmlElement("Defaults")]
		public SFCDefaults Defaults = new SFCDefaults();


		internal SFCEditorControl.SelectionType SelectionType;
		/// <summary>
		/// Never assigned, so __CellSize always writes the default Size.
		/// </summary>
		private System.Drawing.Size nullSize;

		/// <summary>
		/// Write-only bridge for the cell size: reading returns nullSize, while a value read from
		/// XML goes to Defaults.CellSize.
		/// </summary>
		[XmlElement("CellSize")]
		public System.Drawing.Size __CellSize
		{
			get
			{
				return nullSize;
			}
			set
			{
				this.Defaults.CellSize = value;
			}
		}

		/// <summary>
		/// Each concrete element type stored in the list is named here, so XmlSerializer can write
		/// and read it under its own item type.
		/// </summary>
		[XmlArrayItem(Type=typeof(SFCStep))]
		[XmlArrayItem(Type=typeof(SFCTransition))]
		[XmlArrayItem(Type=typeof(SFCSSDivergence))]
		[XmlArrayItem(Type=typeof(SFCActionBlock))]
		[XmlArrayItem(Type=typeof(SFCElement))]
		[XmlArrayItem(Type=typeof(SFCConvergence))]
		[XmlArrayItem(Type=typeof(SFCDivergence))]
		[XmlArrayItem(Type=typeof(SFCSSConvergence))] 
		public ArrayList Elements = new ArrayList();

		[XmlArrayItem(Type=typeof(Wire))]
		public ArrayList Connectors = new ArrayList();

		internal bool SerializingIn;
		internal bool SerializingOut;

		internal SFCElement CurrentElement;
		internal SFCEditorControl Editor;
		public struct SFCEditorFont 
		{
			[XmlAttribute("Name")]
			public string  name;
			[XmlAttribute("Size")]
			public int size;
			[XmlAttribute("Height")]
			public int height;
		}

		/// <summary>
		/// Output-only: the getter reads the editor's current text font, so Editor must be set
		/// before writing; the empty setter discards any font read back in.
		/// </summary>
		[XmlElement("Font")]
		public SFCEditorFont Font
		{
			get
			{
				SFCEditorFont font;
				font.name = Editor.textFont.Name;
				font.size = (int)Editor.textFont.SizeInPoints;
				font.height = Editor.textFont.Height;
				return font;
			}
			set{}
		}

		/// <summary>
		/// Used only for its FullName helper when resolving an action block's parent step name.
		/// </summary>
		private SFCStep Step = new SFCStep();
		/// <summary>
		/// Returns the first element, in list order, whose Name or FullName() equals name, or null
		/// when none does.
		/// </summary>
		private SFCElement FindName(string name)
		{
			foreach (SFCElement el in Elements)
			{
				if (el.Name == name)
					return el;
				if (el.FullName() == name)
					return el;
			}
			return null;
		}
		/// <summary>
		/// With All, every element passes; with Selected, selected elements plus action blocks
		/// whose parent step is selected pass. Any other selection type gives an empty list.
		/// </summary>
		private ArrayList GetElementList(ArrayList elements, SFCEditorControl.SelectionType selectionType)
		{
			ArrayList newElements = new ArrayList();
			foreach (SFCElement el in elements)
			{
				if (
				    (selectionType == SFCEditorControl.SelectionType.All) ||
					(selectionType == SFCEditorControl.SelectionType.Selected && el.Selected) ||
					(selectionType == SFCEditorControl.SelectionType.Selected && el is SFCActionBlock && ((SFCActionBlock)el).ParentStep != null && ((SFCActionBlock)el).ParentStep.Selected)
				   )
				{
					// Side effect on the live element: an included action block's Selected flag is
					// overwritten with its parent step's ShowActions.
					if (selectionType == SFCEditorControl.SelectionType.Selected && el is SFCActionBlock && ((SFCActionBlock)el).ParentStep != null)
					{
						el.Selected = ((SFCActionBlock)el).ParentStep.ShowActions;
					}
					newElements.Add(el);
				}
			}
			return newElements;
		}
		/// <summary>
		/// Same filter as GetElementList applied to wires, with no action-block special case.
		/// </summary>
		private ArrayList GetConnectorList(ArrayList connectors, SFCEditorControl.SelectionType selectionType)
		{
			ArrayList newConnectors = new ArrayList();
			foreach (Wire wire in connectors)
			{
				if (
					(selectionType == SFCEditorControl.SelectionType.All) ||
					(selectionType == SFCEditorControl.SelectionType.Selected && wire.IsSelected())
					)
				{
					newConnectors.Add(wire);
				}
			}
			return newConnectors;
		}


		internal void PrepareToSerializeOut(SFCEditorControl editor, ArrayList elements, ArrayList connectors, SFCElement currentElement, SFCEditorControl.SelectionType selectionType, Size cellSize)
		{
			// With a null editor nothing is prepared and SerializingOut stays as it was.
			if (editor == null)
				return;
			this.Editor = editor;
			this.CurrentElement = currentElement;
			this.SelectionType = selectionType;
			this.Defaults.CellSize = cellSize;
			this.Elements = GetElementList(elements, selectionType);
			// Wires are not written out; TidyAfterSerializeIn rebuilds them from each element's
			// output names.
			this.Connectors = null;
			if (currentElement != null)
				this.Defaults.Selected = currentElement.Name;
			else
				this.Defaults.Selected = "";

			//	Fix-up pass
			foreach (SFCElement element in this.Elements)
			{
				element.PrepareToSerializeOut();
			}

			// Runs after every element's own preparation, so the defaults are chosen from the
			// prepared elements.
			this.Defaults.SetBestDefaults(this.Elements);

			this.SerializingOut = true;
		}

		internal void SerializationComplete()
		{
			this.SerializingIn = false;
			this.SerializingOut = false;
		}

		/// <summary>
		/// Add any extra divergence elements where a step diverges directly into more than one( flattening the hierarchy a level )
		/// </summary>
		private int AddExtraDivergences()
		{
			int addedElements = 0;

			for (int wireIndex = 0; wireIndex < this.Connectors.Count; wireIndex ++)
			{
				Wire wire = (Wire)Connectors[wireIndex];
				// Example: step S wired to T1, T2 and T3 gives one new divergence D, wires D->T1,
				// D->T2 and D->T3, and three S->D wires. The extra S->D copies are deleted by the
				// later RemoveWiringErrors call.
				if (wire.Input is SFCStep && wire.Output is SFCTransition)
				{
					SFCDivergence extraDiv = null;
					// Only later wires are scanned, so each pair is handled once. Retargeted wires
					// end at the divergence and no longer match the step-to-transition test, and
					// wires appended during the loop start at the divergence, so they are skipped
					// too.
					for (int  linkIndex = wireIndex +1;linkIndex< this.Connectors.Count; linkIndex ++)
					{
						Wire linkWire = (Wire)this.Connectors[linkIndex];
						if (linkWire.Input == wire.Input && linkWire.Output is SFCTransition)
						{
							if (extraDiv == null)
							{
								extraDiv = new SFCDivergence();
								Editor.SetNewElementName(extraDiv);
								this.Elements.Add(extraDiv);
								Wire  newWire= new Wire();
								newWire.Input = extraDiv;
								newWire.Output = wire.Output;
								this.Connectors.Add(newWire);
								wire.Output = extraDiv;
								// Counts divergences created, not wires.
								addedElements++;
							}

							Wire  newLinkWire= new Wire();
							newLinkWire.Input = extraDiv;
							newLinkWire.Output = linkWire.Output;
							this.Connectors.Add(newLinkWire);
							linkWire.Output = extraDiv;
						}
					}
				}
			}

			return addedElements;
		}
		/// <summary>
		/// Add any extra convergence elements where a step converges directly from more than one( flattening the hierarchy a level )
		/// </summary>
		private int AddExtraConvergences()
		{
			int addedElements = 0;

			for (int wireIndex = 0; wireIndex < this.Connectors.Count; wireIndex ++)
			{
				Wire wire = (Wire)this.Connectors[wireIndex];
				// Mirror of AddExtraDivergences: transitions feeding the same step share a new
				// SFCConvergence. The original wires are retargeted to run from the convergence to
				// the step, leaving duplicates for RemoveWiringErrors, and new wires run from each
				// transition to the convergence.
				if (wire.Input is SFCTransition && wire.Output is SFCStep)
				{
					SFCConvergence extraConv = null;
					for (int  linkIndex = wireIndex +1;linkIndex< this.Connectors.Count; linkIndex ++)
					{
						Wire linkWire = (Wire)this.Connectors[linkIndex];
						if (linkWire.Output == wire.Output && linkWire.Input is SFCTransition)
						{
							if (extraConv == null)
							{
								extraConv = new SFCConvergence();
								Editor.SetNewElementName(extraConv);
								this.Elements.Add(extraConv);
								Wire  newWire= new Wire();
								newWire.Input = wire.Input;
								newWire.Output = extraConv;
								this.Connectors.Add(newWire);
								wire.Input = extraConv;
								addedElements++;
							}

							Wire  newLinkWire= new Wire();
							newLinkWire.Input = linkWire.Input;
							newLinkWire.Output = extraConv;
							this.Connectors.Add(newLinkWire);
							linkWire.Input = extraConv;
						}
					}
				}
			}
			return addedElements;
		}


		/// <summary>
		/// Remove any back-links and duplicate links
		/// </summary>
		private int RemoveWiringErrors()
		{
			int removedElements = 0;

			// Walks backwards so that removals at higher indexes do not shift wires still to be
			// visited; of a set of duplicates the earliest wire is kept.
			for (int wireIndex = this.Connectors.Count -1; wireIndex >= 0 ; wireIndex --)
			{
				Wire wire = (Wire)this.Connectors[wireIndex];

				// Remove unlinked wires
				if (wire.Input == null || wire.Output == null)
				{
					this.Connectors.Remove(wire);
					removedElements ++;
				}

				// Compare ALL other wires to this wire to see if we have a duplicate.
				for (int  linkIndex = this.Connectors.Count -1;linkIndex > wireIndex; linkIndex --)
				{
					Wire linkWire = (Wire)this.Connectors[linkIndex];
					// A duplicate means the same Input and Output objects, not matching names.
					if (linkWire.Input == wire.Input &&  linkWire.Output == wire.Output)
					{
						this.Connectors.Remove(linkWire);
						removedElements ++;
					}
				}
			}

			return removedElements;
		}

		private void HandleDivergentPriorities()
		{
			// Find each deviegence element
			// For each input
			// If this input is a transition
			// And the transition has a priority
			// Set the precedence for the divergence

			foreach (SFCElement el in this.Elements)
			{
				// Covers every SFCDivergence, including those inserted by AddExtraDivergences.
				if (el is SFCDivergence)
				{
					ArrayList outputs = new ArrayList();
					SortedList  outputList = new SortedList();
					SFCDivergence div = (SFCDivergence)el;
					for (int wireIndex = 0; wireIndex < this.Connectors.Count; wireIndex ++)
					{
						Wire wire = (Wire)this.Connectors[wireIndex];
						// The sort key is (Priority - 1) * Connectors.Count + wireIndex. Since
						// wireIndex is below Count, keys of different priorities never overlap.
						// With 10 wires, priority 2 on wire 3 gives 13 and priority 1 on wire 7
						// gives 7, so the priority-1 transition comes first.
						if (wire.Output is SFCTransition && wire.Input == div)
						{
							SFCTransition outputTrans = (SFCTransition)wire.Output;
							// Only priorities 1 to 999 count, ranked in ascending order; two
							// transitions under one divergence that share a priority keep the
							// order of their wires.
							if (outputTrans.Priority > 0 && outputTrans.Priority < 1000)
								outputList.Add((outputTrans.Priority - 1) * this.Connectors.Count + wireIndex, outputTrans);
						}
					}
					// Precedence is set only when at least two transitions under this divergence
					// carry a priority in range.
					if (outputList.Count > 1)
					{
						for (int index = 0;index < outputList.Count;index ++)
						{
							if (outputList.GetByIndex(index) is SFCTransition)
							{
								SFCTransition outputTrans = (SFCTransition)outputList.GetByIndex(index);
								outputs.Add(outputTrans);
							}
						}
						div.SetPrecedence(outputs);
					}
				}
			}

		}

		public void TidyAfterSerializeIn(SFCEditorControl editor, Point NewTopLeft)
		{


			// Cleanup pass - must be performed after ALL elements have been serialized

			this.CurrentElement = null;

			this.Editor = editor;

			SerializationComplete();

			// Starts above any placed coordinate; if no element has a placed X, the shift below
			// changes no X values.
			Point extremeTopLeft = new Point(999999, 999999);

			// Because the connector list does not contain info on hidden actions, we use the element output list as a source of linkage data
			foreach (SFCElement el in this.Elements)
			{
				el.SetParent(Editor);

				// Set Current Element
				if (el.Name == this.Defaults.Selected)
					this.CurrentElement = el;
			}
			foreach (SFCElement  el in this.Elements)
			{
				// Each comma-separated name becomes a wire that holds only names until the later
				// pass resolves them. The source is also added to the target's Inputs, which hold
				// these entries only while ProcessAfterSerializeIn runs and are cleared in the
				// next loop.
				if (el.OutputNames.Length > 0)
				{
					string[] names = el.OutputNames.Split(',');
					foreach (string name in names)
					{
						Wire wire = new Wire();
						wire.InputName = el.Name;
						wire.OutputName = name;
						this.Connectors.Add(wire);
						SFCElement output = FindName(name);
						if (output != null)
							output.Inputs.Add(el);
					}
				}
			}
			// Process any other aspects of each element
			foreach (SFCElement el in this.Elements)
			{
				el.ProcessAfterSerializeIn();
			}
			// Tidy Everything else
			foreach (SFCElement el in this.Elements)
			{
				el.Inputs.Clear();
				if (el is SFCActionBlock)
				{
					SFCActionBlock actionBlock = (SFCActionBlock)el;
					if (actionBlock.ParentStepName.Length > 0)
					{
						// The parent name is expanded to a full name before lookup; if the parent
						// is missing or is not a step, the block stays unattached.
						string parentFullName = Step.FullName(actionBlock.ParentStepName); 
						SFCElement parent = FindName(parentFullName);
						if (parent is SFCStep)
						{
							SFCStep parentStep = (SFCStep)parent;
							actionBlock.ParentStep =  parentStep;
							parentStep.AddActionBlock(actionBlock);
						}
					}
				}
			
				// Find the top-left extent of all placed elements
				if (el.Location.X != SFCEditorControl.Uninitialised)
				{
					if (el.Location.X < extremeTopLeft.X)
					{
						extremeTopLeft.X = el.Location.X;
					}
				}
				if (el.Location.Y != SFCEditorControl.Uninitialised)
				{
					if (el.Location.Y < extremeTopLeft.Y)
					{
						extremeTopLeft.Y = el.Location.Y;
					}
				}
			}


			// Align all placed elements to the clipboard postiton; unplaced ones keep their -999
			if (NewTopLeft.X >= 0 && NewTopLeft.Y >= 0)
			{
				// Example: a top-left extent of (40,60) and NewTopLeft (100,100) give a delta of
				// (60,40), so an element at (50,70) moves to (110,110). A negative NewTopLeft
				// coordinate skips the shift.
				Point deltaPoint=  new Point(NewTopLeft.X - extremeTopLeft.X, NewTopLeft.Y - extremeTopLeft.Y);
				foreach (SFCElement el in this.Elements)
				{
					el.Location = new Point(el.Location.X != SFCEditorControl.Uninitialised ? el.Location.X + deltaPoint.X : SFCEditorControl.Uninitialised,
						el.Location.Y != SFCEditorControl.Uninitialised ? el.Location.Y + deltaPoint.Y : SFCEditorControl.Uninitialised);
				}
			}

			// Process any connectors parsed out last
			bool wireFromMissingStep = false;
			foreach (Wire  connector in this.Connectors)
			{
				// A name that matches no element leaves that end null, and the next
				// RemoveWiringErrors call deletes the wire.
				SFCElement el = FindName(connector.InputName);
				if (el != null)
					connector.Input = el;
				else
					connector.Input = null;

				el = FindName(connector.OutputName);
				if (el != null)
					connector.Output = el;
				else
					connector.Output = null;
			}

			// Order matters: broken and duplicate wires go before any inserts, the second pass
			// deletes the duplicate wires that the inserts leave behind, and priorities are read
			// last from the final wiring.
			this.RemoveWiringErrors();
			// Add extra divergences
			this.AddExtraDivergences();
			this.AddExtraConvergences();


			this.RemoveWiringErrors();

			this.HandleDivergentPriorities();

			if (wireFromMissingStep && this.Editor != null)
				this.Editor.Show(this.Editor.GetResourceString("ErrorSerializeInvalidDiagram"));

		}
	}
	#endregion

}
