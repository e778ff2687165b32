using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace SFCEditor {
	/// <summary>
	/// SFC Transition Element
	/// </summary>
	/// <remarks>
	/// For history reasons, NumInputs == 1 and NumOutputs == 1 by definition
	/// but NumInputs will go through 0 -> 1 when AddInput is called.
	/// </remarks>
	[Serializable]
	public class SFCTransition : SFCElement {
		private const int OffsetFromCentre = 4;	//vertical offset used for jumps and test forcing
		private const int ExpressionOffset = 1000;	//used in find/replace all to offset expression from name
		private string displayExpression;

		[DefaultValue("FALSE")]
		[XmlAttribute("E")]
		public string DisplayExpression {
			get{ return displayExpression;}
			set{
				// A value that resolves as a physical address is stored in its address form, and
				// anything else is stored verbatim.
				SFCPhysicalAddress addr = new SFCPhysicalAddress( value );
				if ( addr.IsAvailable ) {
					displayExpression = addr.Address;
				}
				else {
					displayExpression = value;
				}
			}
		}

		[XmlIgnore]
		public string Expression {
			// Expression is the symbolic view of the stored text: an address is shown as its
			// symbol name, and other text is returned unchanged.
			get{
				string txt = DisplayExpression;
				SFCPhysicalAddress addr = new SFCPhysicalAddress( DisplayExpression );
				if ( addr.IsAvailable ) {
					txt = addr.SymbolName;
				}
				return txt;
			}
			set{
				// Here the value is looked up as a symbol name, not as an address. This is the
				// reverse of the DisplayExpression setter.
				SFCPhysicalAddress addr = new SFCPhysicalAddress();
				addr.SymbolName = value;
				if ( addr.IsAvailable ) {
					displayExpression = addr.Address;
				}
				else {
					displayExpression = value;
				}
			}
		}

		/// <summary>
		/// Used by the Schema Drill to control the writing of
		/// nodes. Not used as a property
		/// </summary>
		[XmlElement("Expression")]
		[DefaultValue("")]
		public string __Expression {
			// Always reads back empty so the element form is never written out. On read it loads
			// straight into the field and skips the address conversion.
			get{ return "";}
			set{displayExpression = value;}
		}

		private bool displayName = true;
		[DefaultValue(true)]
		[XmlAttribute("DN")]
		public bool DisplayName {
			get{ return displayName;}
			set{ displayName = value;}
		}

		/// <summary>
		/// This property is to cater for the existence of 
		/// the Visual SFC Node and its stupid behaviour.
		/// </summary>
		[XmlElement("DisplayName")]
		[DefaultValue(true)]
		public bool __DisplayName {
			// Always reads back true, while a read value still reaches DisplayName.
			get{ return true;}
			set{DisplayName = value;}
		}

		internal int Priority = 0;
		private Size expressSize = new Size();
		private Point expressLocation = new Point();
		private Size nameSize = new Size();
		private Point nameLocation = new Point();
		internal bool forced = false;

		public SFCTransition() {
			displayExpression = String.Format("FALSE");
			Name = prefixName;
		}

		internal override string GetPrefixName() {
			return prefixName;
		}

		//if the transition is a simple name and not an expression,
		//or True or False, then return it.
		internal string NamedTransition
		{
			get{
				string name = "";
				// Any of these characters marks the text as an expression rather than a single
				// name. The literals TRUE and FALSE are excluded as well, and an empty result
				// means "not a named transition".
				char[] invalids = {' ', '<', '>', '+', '=' };
				if ( DisplayExpression.IndexOfAny( invalids ) == -1 &&
					DisplayExpression != "TRUE" && DisplayExpression != "FALSE")
				{
					name = DisplayExpression;
				}
				return name;
			}
		}

		internal override void Paint(Graphics g) {
			//paint the transition
			Pen pen = HasError ?
				new Pen( Editor.errorColour ) :
				new Pen( Editor.elementColour );
			g.DrawLine( pen,
				new Point(Rect.Left + Rect.Width / 2, Rect.Top),
				new Point(Rect.Left + Rect.Width / 2,
				Rect.Top + Rect.Height));
			g.DrawLine( pen,
				new Point(Rect.Left + Rect.Width / 2 - 5,
				Rect.Top + Rect.Height / 2), new Point(Rect.Left + Rect.Width / 2 + 5,
				Rect.Top + Rect.Height / 2));

			Color newColour;
			Brush brush;

			//if we're editing, don't paint the text
			if ( Editor != null )
			{
				// The text currently being edited in place is skipped so that it does not draw
				// underneath the edit box.
				if (  Editor.currentElement != this ||
					Editor.inPlaceEditSubEl != SFCSubElement.TransExpression )
				{
					newColour = HasError ?
						Editor.errorColour : Editor.transitionExpressionColour;
					brush = new SolidBrush( newColour );

					//paint the transition expression
					GetTextSize( SFCSubElement.TransExpression, g,
						DisplayExpression, false, ref expressSize, ref expressLocation );
					g.DrawString( DisplayExpression,  Editor.textFont,
						brush, expressLocation );
					brush.Dispose();
				}
			}

			if ( Editor != null && DisplayName ) {
				if ( Editor.currentElement != this ||
					Editor.inPlaceEditSubEl != SFCSubElement.TransName )
				{
					newColour = HasError ?
						this.Editor.errorColour :
						Editor.transitionNameColour;
					brush = new SolidBrush( newColour );

					//paint the transition name
					GetTextSize( SFCSubElement.TransName, g,
						Name, false, ref nameSize, ref nameLocation );
					g.DrawString( Name, Editor.textFont, brush, nameLocation );
					brush.Dispose();
				}
			}

			// This dereferences Editor without the null checks used above, so monitoring requires
			// an attached editor.
			if ( this.Editor.Monitoring && forced ) {
				Pen dashedPen = new Pen( Editor.elementColour );
				Brush brightRed = new SolidBrush( Editor.elementColour );
				Rectangle redRect =	new Rectangle(
					Rect.Left + Rect.Width / 2 + 3,
					Rect.Top + Rect.Height / 2 - 8,
					6, 4 );
				Rectangle circle =	new Rectangle(
					Rect.Left + Rect.Width / 2 + 3,
					Rect.Top + Rect.Height / 2 - 11,
					5, 6 );
				g.DrawEllipse( dashedPen, circle );
				g.FillRectangle( brightRed, redRect );
				dashedPen.Dispose();
				brightRed.Dispose();
			}
			pen.Dispose();
			DrawJumps(g);
		}

		internal override void DrawJumps(Graphics g) {
			//text to be shown at the end of the wire
			string jumpText = "";
			// When the output is a convergence, the label names the element after that
			// convergence, not the convergence itself.
			if ( ShowAsJump && FirstOutput != null ) {
				if ( FirstOutput is SFCConvergence ) {
					SFCConvergence convergence = ( SFCConvergence ) FirstOutput;
					if ( convergence != null && convergence.FirstOutput != null) {
						jumpText = convergence.FirstOutput.Name;
					}
				}
				else {
					jumpText = FirstOutput.Name;
				}

				int cellHeight = Editor.CellSize.Height;
				// The horizontal wire sits one and a half cells below the bottom of the element.
				int halfCellHeight = Editor.CellSize.Height * 3 / 2;


				Pen pen = new Pen(Editor.elementColour );
				Brush brush = new SolidBrush( Editor.elementColour );

				//Paint the Down Vertical line
				g.DrawLine( pen,
					new Point( Centre.X, Rect.Bottom ),
					new Point(Centre.X, Rect.Bottom + halfCellHeight) );

				//Paint the Horozontal line
				g.DrawLine( pen,
					new Point(Centre.X, Rect.Bottom + halfCellHeight),
					new Point(Centre.X + cellHeight, Rect.Bottom + halfCellHeight) );

				//Paint the triangle part
				Point[] arrowPts = new Point[3];
				// The arrow tip is 1.5 cells right of centre, and its base is half a cell back and
				// a cell tall. For example, a 20 px cell puts the tip at +30, the base at +20 and
				// the height at ±10.
				arrowPts[0].X = Centre.X + cellHeight * 3 / 2;
				arrowPts[0].Y = Rect.Bottom + halfCellHeight;
				arrowPts[1].X = arrowPts[0].X - (cellHeight / 2);
				arrowPts[1].Y = arrowPts[0].Y - (cellHeight / 2);
				arrowPts[2].X = arrowPts[0].X - (cellHeight / 2);
				arrowPts[2].Y = arrowPts[0].Y + (cellHeight / 2);
				g.DrawPolygon(pen, arrowPts);

				//paint element name text
				Size size = g.MeasureString(jumpText + "i", Editor.smallTextFont).ToSize();
				Rectangle textRect = new Rectangle(arrowPts[0].X + cellHeight / 2, arrowPts[1].Y - (size.Height / 4), size.Width, size.Height);
				g.DrawString(jumpText, Editor.smallTextFont, brush, textRect);
				pen.Dispose();
				brush.Dispose();
			}
		}

		/// <summary>
		/// The expression starts 4 units right of the transition line and the name ends 4 units
		/// left of it, both centred on the crossbar, so that TidyWidth's width (twice the longer
		/// text plus 8) holds them. When editing, the box fits the text with a margin, so it grows
		/// away from the line as the text grows, and is placed in scrolled diagram units.
		/// </summary>
		internal override bool GetTextSize(SFCSubElement subEl, Graphics g, string text, bool editing,
			ref Size size, ref Point location) {
			if ( Editor == null ||
				( subEl != SFCSubElement.TransExpression && subEl != SFCSubElement.TransName ) ) {
				return false;
			}
			Graphics mg = ( g != null ) ? g : Editor.CreateGraphics();
			Size textSize = mg.MeasureString( text, Editor.textFont ).ToSize();
			if ( g == null ) {
				mg.Dispose();
			}
			if ( editing ) {
				textSize = new Size( Math.Max( textSize.Width + 12, 24 ), textSize.Height + 4 );
			}
			int x = ( subEl == SFCSubElement.TransExpression ) ?
				Centre.X + 4 : Centre.X - 4 - textSize.Width;
			int y = Rect.Top + Rect.Height / 2 - textSize.Height / 2;
			if ( editing ) {
				x += Editor.UnScaleValue( Editor.AutoScrollPosition.X );
				y += Editor.UnScaleValue( Editor.AutoScrollPosition.Y );
			}
			size = textSize;
			location = new Point( x, y );
			return true;
		}

		private bool PtOverExpression( Point pt) 
		{
			// Both hit tests use the sizes and locations cached by the last paint or TidyWidth,
			// and the rectangle edges are excluded.
			return (pt.X > expressLocation.X && pt.X < expressLocation.X + expressSize.Width &&
				pt.Y > expressLocation.Y && pt.Y < expressLocation.Y + expressSize.Height );
		}

		private bool PtOverName( Point pt) 
		{
			return ( DisplayName && pt.X > nameLocation.X && pt.X < nameLocation.X + nameSize.Width &&
				pt.Y > nameLocation.Y && pt.Y < nameLocation.Y + nameSize.Height );
		}

		internal override System.Windows.Forms.Cursor GetCursor(Point pt) {
			//test for text, but only if we are selected (so that
			//another tran\step can be selected)
			if ( ( Selected && PtOverExpression(pt) ) 
				|| PtOverName( pt ) ) {
				return Cursors.IBeam;
			}
			return base.GetCursor (pt);
		}

		internal override bool OnMouseDown(MouseEventArgs e, Point pt) {
			if ( e.Button == MouseButtons.Left ) {
				if ( PtOverExpression( pt ) ) {
					Editor.EditTransitionExpression();
					return true;
				}
				else if ( PtOverName( pt ) ) {
					Editor.EditTransitionName();
					return true;
				}
			}
			return base.OnMouseDown (e, pt);
		}

		/// <param name="newText">The new text that needs to be validated</param>
		internal override bool ValidateSet(SFCSubElement subEl, string newText) {
			if ( subEl == SFCSubElement.TransExpression ) {
				return ValidateSetExpression (newText);
			}
			//else subEl == SFCSubElement.TransName
			return ValidateSetName(newText);
		}

		private bool ValidateSetExpression(string newText) {
			int e = 0;
			string em = "";
			// Unchanged text is accepted at once and is not validated again.
			if ( newText != DisplayExpression ) {
				string message = "";
				if ( !Editor.IsValidExpression( Editor.AutoValidateTransitions, newText, ref e, ref em ) ) {
					if ( e == 1 ) {
						message = String.Format(
							Editor.GetResourceString( "ErrorTransitionError" ),
							newText, e, em );
					}
					else {
						message = String.Format(
							Editor.GetResourceString( "ErrorTransitionErrors" ),
							newText, e, em );
					}

					//if newText.Length == 0 then the user should not be annoyed
					//by asking them if it's OK (only ask them if they've
					//failed to validate something that's got text)
					if ( newText.Length == 0 ) {
						Editor.Show( message );
						return false;
					}
					message += Editor.GetResourceString(
						"ErrorTransitionNewExpression" );
					if ( Editor.Show( message,
						MessageBoxButtons.YesNo, MessageBoxIcon.Question )
						== System.Windows.Forms.DialogResult.No )
					{
						return false;
					}
				}
				//if we're here then we
				// a. don't care if it's not a valid expression
				// b. validation changed displayName from newText to null
				//    (which is the case when LOCATES are put in)
				// c. it IS a valud expression
				//so Set the displayName and Tidy the width to accomodate

				DisplayExpression = newText;
				TidyWidth ();
			}
			return true;
		}

		internal override void TidyWidth() {//same as actions mainly
			if ( Editor == null )
			{
				return;
			}

			GetTextSize(  SFCSubElement.TransName, null, Name, false, ref nameSize, ref nameLocation );
			GetTextSize(  SFCSubElement.TransExpression, null, DisplayExpression,
				false, ref expressSize, ref expressLocation );
			int textWidth = expressSize.Width;
			int nameWidth = nameSize.Width;//to cater for on grid
			//or off grid
			int newWidth = Math.Max( textWidth, nameWidth ) * 2 + 8;
			if ( newWidth < Editor.ElementWidth ) {
				newWidth = Editor.ElementWidth;
			}

			if ( Editor.SnapToGrid ) {
				// This rounds down to a multiple of two grid cells, which keeps the centre on the
				// grid. For example, 88 with a grid of 10 becomes 80.
				newWidth = (newWidth / (Editor.GridSize * 2)) * (Editor.GridSize * 2);
			}

			int deltaWidth = newWidth - Size.Width;
			if ( deltaWidth != 0 ) {
				// The element is shifted by the change in centre so that it stays centred where it
				// was after resizing.
				int oldCentre = Centre.X;
				Size = new Size(newWidth, Size.Height);
				int newCentre = Centre.X;
				int delta = oldCentre - newCentre;
				Location = new Point(Location.X + delta, Location.Y);
			}
		}

		/// <param name="newText">The new text that needs to be validated</param>
		private bool ValidateSetName(string newText) {
			if ( Editor == null )
			{
				return false;
			}

			if ( newText != Name ) {
				string message = "";
				// Name uniqueness is checked before syntax validation, so a duplicate name is
				// reported as a duplicate even if it is also malformed.
				if ( Editor.FindElement(this, newText) != null ) {
					message = String.Format(
						Editor.GetResourceString("ErrorTransNameExists"), newText);
					Editor.Show(message);
					return false;
				}

				if ( !IsValidName( newText, ref message, true, ValidationType.NewTransitionName ) ) {

					if ( message.Length == 0 ) {
						message = String.Format( Editor.GetResourceString(
							"ErrorTransitionInvalidName" ), newText );
					}
					Editor.Show( message );
					return false;
				}

				Name = newText;
				TidyWidth();
			}
			return true;
		}

		/// <summary>
		/// Generates no warnings!!
		/// </summary>
		/// <param name="el"></param>
		/// <returns></returns>
		internal override bool CanConnectTo(SFCElement el) {
			// This accepts a step that already has one input, provided that input is a transition.
			if ( NumOutputs == 0 && el is SFCStep && el.NumInputs == 1
				&& el.FirstInput is SFCTransition ) {
				return true;
			}
			//transitions can only have max one output
			if ( NumOutputs == 0 ) {
				if ( ( el == null ) ||
					( el is SFCConvergence ) ||
					( el is SFCSSDivergence && el.NumInputs == 0 ) ||
					( el is SFCStep && el.NumInputs == 0 ) ) {
					return true;
				}
			}
			return false;
		}

		internal override bool CanConnectFrom(SFCElement el) {
			//transitions can only have max one input
			if ( NumInputs == 0 ) {
				if ( ( el == null ) ||
					( el is SFCDivergence ) ||
					( el is SFCSSConvergence
					&& el.Outputs.Count == 0 ) ||
					( el is SFCStep
					&& ( ( (SFCStep)el ).StepType != SFCStepType.Return )
					&& el.Outputs.Count == 0 ) ) {
					return true;
				}
			}
			return false;
		}


		internal override bool CanConnectToTypeOf(SFCElement el) {
			if ( el == null
				|| el is SFCConvergence
				|| el is SFCSSDivergence
				|| el is SFCStep
			)  {
				return true;
			}
			return false;
		}

		internal override bool CanConnectFromTypeOf(SFCElement el) {
			if ( el == null
				|| el is SFCDivergence
				|| el is SFCSSConvergence
				|| el is SFCStep ) {
				return true;
			}
			return false;
		}

		/// <summary>
		/// VisibleRect is not necessarily the same as Rect.
		/// Account for proper visible width of just Expression
		/// or expression + name displayed.
		/// </summary>
		/// <returns></returns>
		internal override Rectangle GetVisibleRect() {
			Rectangle r = Rect;

			if ( Editor == null ) {
				return r;
			}

			if ( DisplayName ) {
				// Sizes are zero until the text has first been measured, so they are measured here
				// on demand.
				if ( nameSize.Width == 0 ) {
					GetTextSize( SFCSubElement.TransName, null, Name, false,
						ref nameSize, ref nameLocation );
				}

				if ( expressSize.Width == 0 ) {
					GetTextSize( SFCSubElement.TransExpression, null,
						DisplayExpression, false, ref expressSize,
						ref expressLocation );
				}

				// Text that starts left of the line but within its left half extends the rectangle
				// to the name's left edge.
				if ( nameLocation.X > r.X && nameLocation.X < r.X + r.Width / 2 ) {
					r.Location = new Point ( nameLocation.X, r.Location.Y );
					r.Size = new Size ( Rect.Right - r.X, Rect.Size.Height );
				}

				int testRight = expressLocation.X + expressSize.Width;
				if ( testRight < Rect.Right ) {
					r.Size = new Size ( testRight - r.Left, Rect.Size.Height );
				}
			}
			else {
				// Without the name, only the stroke and the right half are visible, starting 5 px
				// left of centre to cover the crossbar.
				r.Location = new Point ( Centre.X - 5, r.Location.Y );
				r.Size = new Size ( Rect.Size.Width / 2 + 5,
					Rect.Size.Height );
			}

			//adjust for jumps
			if ( ShowAsJump ) {
				// Two extra cells allow for the jump wire and arrow drawn below the element.
				r.Size = new Size ( r.Width, r.Height +  Editor.CellSize.Height * 2 );
			}

			return r;
		}

		internal override string GetTypeName() {
			return "Transition";
		}

		internal override string GetShortTypeName() {
			return "Trans";
		}

		internal static string prefixName = "Trans";

		internal override bool CanEdit() {
			if ( Editor == null ) {
				return false;
			}
			return true;
		}

		internal override bool Edit() {
			if ( CanEdit () ) {
				Editor.SetCurrentElement( this );
				Editor.EditTransitionExpression();
				return true;
			}
			return false;
		}

		/// <summary>
		/// builds list of active input and output steps from possibly
		/// stacked divergences or convergences
		/// </summary>
		/// <param name="inputSteps"></param>
		/// <param name="outputSteps"></param>
		private void GetIO( ref ArrayList inputSteps, ref ArrayList outputSteps) {
			// The lists are always cleared first, so callers get empty lists when there is no
			// editor.
			inputSteps.Clear();
			outputSteps.Clear();
			if (Editor == null) {
				return;
			}

			foreach ( SFCElement el in Inputs ) {
				// One level of divergence or convergence is looked through, so the steps on its
				// far side are listed.
				if ( el is SFCSSConvergence || el is SFCDivergence) {
					foreach ( SFCElement el1 in el.Inputs ) {
						inputSteps.Add( el1 );
					}
				}
				else {
					inputSteps.Add( el );
				}
			}

			foreach ( SFCElement el in Outputs ) {
				if ( el is SFCConvergence || el is SFCSSDivergence ) {
					foreach ( SFCElement el1 in el.Outputs ) {
						outputSteps.Add( el1 );
					}
				}
				else {
					outputSteps.Add( el );
				}
			}
		}

		public override string ToST(int priority) {
			//no error checking for multiple other inputs

			//if it's the first output from a divergence, then
			//we don't need to define the transition;
			//in fact, we can't. It's done by the machiner
			if ( priority == 0 && FirstInput is SFCDivergence ) {
				return "";
			}

			ArrayList inputs = new ArrayList();
			ArrayList outputs = new ArrayList();
			GetIO( ref inputs, ref outputs);

			string st = "TRANSITION ";
			st += Name + " ";
			//output actions in order
			if ( priority > 0 ) {
				st += String.Format( "(PRIORITY := {0}) ", priority );
			}

			// The FROM clause tests NumInputs, while the TO clause tests the expanded output list.
			if ( NumInputs > 0 ) {
				st += "FROM ";
				st += ElementListToST( inputs );
				st += " ";
			}
			if ( outputs.Count > 0 ) {
				st += "TO ";
				st += ElementListToST( outputs );
				st += "\n";
			}
			else {
				st += "\n";
			}
			st += " := ";
			// The symbolic form is exported, not the stored address form.
			st += Expression;
			st += ";";
			st += "\nEND_TRANSITION\n\n";
			return st;
		}

		internal override int FindNext( string textToFind, int startIndex, bool matchCase, bool matchWholeWord) {
			int result = -1;
			// Offsets below ExpressionOffset address the name and offsets at or above it address
			// the expression, so one int carries both the field and the position. A match at 3 in
			// the expression comes back as 1003.
			if ( startIndex < ExpressionOffset ) {
				result = FindIn( name, textToFind, startIndex, matchCase, matchWholeWord );
				if ( result >= 0 ) {
					return result;
				}
				// The name search was exhausted, so the expression search restarts from its
				// beginning rather than from the old name offset.
				startIndex = 0;
			}
			else {
				// Strips the offset back to a position inside DisplayExpression. For example, a
				// start of 1005 searches the expression from 5.
				startIndex -= ExpressionOffset;
			}
			result = FindIn( DisplayExpression, textToFind, startIndex, matchCase, matchWholeWord );
			if ( result >= 0 ) {
				// Re-applies the offset so the next call resumes in the expression and not in the
				// name.
				result += ExpressionOffset;
			}
			return result;
		}

		internal override int FindReplace(string oldText, string newText, int startIndex, bool matchCase, bool matchWholeWord, bool replaceAll, ref int numReplaced) {
			int result = 0;

			// Replacements run in the name first and then fall through to the expression once the
			// name yields no more matches.
			if ( startIndex < ExpressionOffset ) {
				//the action name is different to the element name
				//In SFCStep and SFCMacroStep the element name is e.g, Target.MyAction
				//and the Action name is only MyAction.
				do {
					string nm = name;
					result = ReplaceIn( ref nm, oldText, newText, startIndex, matchCase, matchWholeWord, ref numReplaced  );
					// A replaced name must still pass the same checks as an in-place edit. If it
					// does not, the match is treated as no match and is removed from the count.
					if ( result >= 0 &&
						 !ValidateSet( SFCSubElement.TransName, nm ) ) {
						result = -1;
						numReplaced--;
					}
					// Continues after the inserted text so that a newText containing oldText is
					// not matched again in an endless loop.
					startIndex = result + newText.Length;
				}
				while ( replaceAll && result >= 0 );

				// Once the name has no further match, the expression pass starts at its own offset
				// 0.
				if ( result < 0 ) {
					startIndex = ExpressionOffset;
				}
			}

			if ( startIndex >= ExpressionOffset ) {
				string text = DisplayExpression;
				do {
					// The expression is edited in a local copy and written back only after the
					// loop ends.
					result = ReplaceIn( ref text, oldText, newText, startIndex - ExpressionOffset, matchCase, matchWholeWord, ref numReplaced  );
					startIndex = result + newText.Length + ExpressionOffset;
				}
				while ( replaceAll && result >= 0 );
				// This goes through the DisplayExpression setter, so a replaced symbol that
				// resolves to a physical address is stored as that address.
				DisplayExpression = text;
				if ( result >= 0 ) {
					result += ExpressionOffset;
				}
			}
			return result;
		}

		// <summary>
		// Used by the spacing function to return the rectangle
		// that represents the internal boundary of the element
		// plus a stub to the right that this can be used for
		// drawing lines up to, abutting, even overlapping.
		// </summary>
		// <returns>The rectangle</returns>
		internal override Rectangle GetWireSpacingRect() {
			return GetVisibleRect();
		}

		// <summary>
		// Used by the spacing function to return the rectangle
		// that represents the external boundary of the element
		// which cannot not be infringed upon. Used for diagram calculations.
		// </summary>
		// <returns>The rectangle</returns>
		internal override Rectangle GetDiagramSpacingRect() {
			Rectangle r = GetVisibleRect();
			r.Width += Editor.HorizontalElementGap;
			return r;
		}

		internal override void Rescale(Point origin, Size newElementSize, Size oldElementSize) {
			base.Rescale (origin, newElementSize, oldElementSize);
			TidyWidth();
		}

		/// <summary>
		/// The same as IsValid except using the SFC char sets
		/// </summary>
		/// <param name="c"></param>
		/// <returns></returns>
		private bool IsValidSFCChar( char c ) {
			// This accepts letters, digits, '_' and '#', plus any non-ASCII or symbol character
			// that is neither punctuation nor control nor whitespace.
			if ( ( c >= 'a' && c <= 'z' ) || ( c >= 'A' && c <= 'Z' )
				|| ( c >= '0' && c <= '9' ) || ( c == '_' || c == '#' ) ){
				return true;
			}
			else {
				//ST also allows punctuation and special chars
				//e.g., <= := >> #deg user@name
				bool nonAlNum = !Char.IsControl( c ) && !Char.IsPunctuation ( c )
					&& !Char.IsWhiteSpace( c );
				return nonAlNum;
			}
		}

		private void SkipNonSFCChars(string sourceText, ref int pos) {
			if ( pos < sourceText.Length ) {
				// On return, pos is either at a valid character or equal to sourceText.Length.
				while ( !IsValidSFCChar( sourceText[pos] ) ) {
					pos++;
					if ( pos >= sourceText.Length ) {
						return;
					}
				}
			}
		}

		private bool GetNextWord(string sourceText, ref string word, ref int wordPos, ref int pos) {
			word = "";
			SkipNonSFCChars(sourceText, ref pos);
			if ( pos < sourceText.Length ) {
				wordPos = pos;
				while( IsValidSFCChar ( sourceText[pos] ) ) {
					pos++;
					if ( pos >= sourceText.Length ) {
						break;
					}
				}

				word = sourceText.Substring( wordPos, pos - wordPos );
				return true;
			}
			return false;
		}

		/// <summary>
		/// This function gets the next symbol. It has to take into account array indexes
		/// with square brackets as well as unmatched square brackets.
		/// If there is an unmatched left square bracket, then the whole expression is simply
		/// returned from the start symbol.
		/// Symbols can be structs, which means that we have to collect the following sequence
		/// e.g., Struct.member.member so that we know we do not have to validate struct.member
		///       IF the struct symbol is available, but struct.member might be.
		/// </summary>
		/// <param name="sourceText"></param>
		/// <param name="variable"></param>
		/// <param name="variablePos"></param>
		/// <param name="pos"></param>
		/// <returns></returns>
		private bool GetNextVariable(string sourceText, ref string variable, ref int variablePos, ref int pos) {
			int varStart;
			int varLength;
			int varDepth = 0;
			string text = "";
			bool inFullStop = false;
			bool inVarName = false;

			// After the first word, dotted members and bracketed indexes are absorbed into the
			// variable. An unclosed '[' runs to the end of the text and fails.
			if ( GetNextWord ( sourceText, ref text, ref variablePos, ref pos ) ) {
				while ( pos < sourceText.Length ) {
					if ( inFullStop ) {
						if ( IsValidSFCChar( sourceText[pos] ) ) {
							//part of variable name
							pos++;
							inVarName = true;
							inFullStop = false;
						}
						else {
							//An error, cannot have ...XXX[].., or .[.., but a.[b].c is allowed;
							break;
						}
					}

					else if ( inVarName ) {
						if ( IsValidSFCChar( sourceText[pos] ) ) {
							//part of variable name
							pos++;
						}
						else {
							inVarName = false;

						}
					}
					else {
						if ( varDepth > 0 ) {
							if ( sourceText[pos] == ']' ) {
								varDepth--;
								pos++;
							}
							else if ( sourceText[pos] == '[' ) {
								varDepth++;
								pos++;
							}
							else {
								pos++;
							}
						}
						else{
							if ( sourceText[pos] == '[' ) {
								varDepth++;
								pos++;
							}
							else if ( sourceText[pos] =='.' ) {
								pos++;
								inFullStop = true;
							}
							else {
								break;
							}
						}
					}
				}
				//only if all brackets matched and we've not
				//ended on a full stop
				if ( inFullStop == false && varDepth == 0 ) {
					//pos now points one past end of valid chars and is now final
					variable = sourceText.Substring(varStart=variablePos, varLength= pos - varStart );
					return true;
				}
			}
			return false;
		}

		private bool GetIndexPart(string sourceText, ref string indexPart) {
			int start = sourceText.IndexOf( '[' );
			// A bracket at position 0 is ignored, because an index needs a name before it.
			if ( start > 0 ) {
				int slength = sourceText.Length;
				int length;
				int pos = length = start + 1;
				int depth = 0;
				for ( ;pos < slength; pos++) {
					if ( sourceText[pos] == '[' ) {
						depth++;
					}
					else if ( sourceText[pos] == ']' ) {
						if ( depth <= 0 ) {
							break;
						}
						depth--;
					}
				}
				// Empty brackets "[]" or a missing ']' produce no index part.
				if ( start + 1 < pos  && pos < slength ) {
					//string between the brackets
					indexPart = sourceText.Substring( start + 1, pos - (start + 1) );
					return true;
				}
			}
			return false;
		}

		private string[] GetAllSymbols(string source) {
			System.Collections.Specialized.StringCollection col = new System.Collections.Specialized.StringCollection();
			string symbol = "";
			int pos = 0;
			int endPos = 0;
			// pos receives the start of each symbol, and endPos carries the scan forward.
			while ( GetNextVariable ( source, ref symbol, ref pos, ref endPos )) {
				col.Add ( symbol );
				string indexSource = "";
				//see if there is an index part e.g., bool[ one[i]..., word[two[j]]...
				if ( GetIndexPart( symbol, ref indexSource ) ) {
					//source now points to the string between the matched square brackets.
					//"one[i]..." or "word[two[j]]..."
					//need to go recursively:  GetIndexPart(one[i]... or word[two[j]]...
					//to get "i" and "word[two[j]]" and to collect GetAllSymbols( indexSource )
					//the nested brackets will go at the end of the recursion
					//so by the time we get to word[two[j]]..., we will have
					//"one[i]", "i", "two[j]", "j", "word[two[j]]"
					//and we keep collecting the positions. Since we are always looking at the
					//square brackets we know the full symbols word[two[j]] can only be valid
					//if the nested brackets are valid, which implies that j and two[j] are
					//also valid.
					string[] array = GetAllSymbols ( indexSource );
					if ( array != null ) {
						col.AddRange( array );
					}
				}
			}
			string[] list = new string[col.Count];
			col.CopyTo( list, 0 );
			return list;	
		}

		internal override int GetValidationErrors(out string errorMsg) {
			int errCount = base.GetValidationErrors (out errorMsg);
			string expr = Expression;
			string sym = "";
			int pos = 0;
			int len = 0;
			bool isDupTxExprName = false;
			// This scans for any word that is the name of a transition. It is an error only when
			// the whole expression is not just that name.
			while ( GetNextWord ( expr, ref sym, ref pos, ref len ) ) {
				if ( Editor.TransitionExists( sym ) ) {
					isDupTxExprName = true;
					break;
				}
			}

			if ( isDupTxExprName && sym != Expression ) {
				string msg = Editor.GetResourceString ( "ErrorInvalidExpression" );
				msg += DisplayExpression + "\n";
				errorMsg += msg;
				errCount++;
			}

			Boolean hasError = false;
			Boolean timerCounterError = false;
			// symbol indexes the symbol in error, if there is one - used for messages.
			string symbol = "";
			string[] symbols = GetAllSymbols( expr );
			if ( symbols != null ) {
				foreach ( string sym1 in symbols ) {
					string typeName = "";
					string kind = "";
					Editor.GetSymbolAttributes ( sym1, ref typeName, ref kind );
					// Only the first struct or timer/counter symbol is reported, and the scan
					// stops at the first offending symbol of either kind.
					if ( typeName == "STRUCT_SYMBOL" ) {
						hasError = true;
						symbol = sym1;
						break;
					}
					else if ( typeName == "TIMER" || typeName == "COUNTER" ) {
						timerCounterError = true;
						symbol = sym1;
						break;
					}
				}
			}

			if ( hasError ) {
				string msg = String.Format( Editor.GetResourceString ( "InvalidTypeStructTransition" ), symbol );
				msg += "\n";
				errorMsg += msg;
				errCount++;
			}
			if ( timerCounterError ) {
				string msg = String.Format( Editor.GetResourceString ( "InvalidTypeTimerCounterTransition" ), symbol );
				msg += "\n";
				errorMsg += msg;
				errCount++;
			}
			return errCount;
		}

		internal override void CentreOn(int xPos) {
			CentreOnNormally (xPos);
		}
	}
}
