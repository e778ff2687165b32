using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Drawing;

namespace SFCEditor
{
	public class SFCRichTextBox : System.Windows.Forms.RichTextBox
	{
		struct WordAndPosition
		{	
			//	A Structure to store a Lexical Element. ie. Keyword, Symbol or otherwise. 
			//	Directly analogous to a Token
			public string Word;
			public int Position;
			public int Length;

			public override string ToString()
			{
				return "Word = " + Word + ", Position = " + Position + ", Length = " + Length + "\n";
			}
		}

		private SFCEditorControl	Editor;
		/// <summary>
		/// ParseLine stores at most 8000 words; any further words on the text are not coloured.
		/// </summary>
		WordAndPosition[] TheBuffer = new WordAndPosition[8000];	//	Hold all the parsed words
		const short WM_PAINT = 0x00F;	//	Windows message id for Paint
		public bool EnableColourCoding=true;

		string PreviousText="";
		bool populating=false;

		/// <summary>
		/// Static, so suppressing paint affects every instance while one recolours.
		/// </summary>
		public static bool AllowPaint = true;
		

		public SFCRichTextBox()
		{
		}

		public void Initialise(string text, SFCEditorControl editor, bool enableColourCoding)
		{
			this.Text	= text;
			Editor		= editor;
			EnableColourCoding=enableColourCoding;
			if (EnableColourCoding) ColourAllText();
		}


		/// <summary>
		/// Paint messages are dropped while AllowPaint is false to avoid flicker during
		/// select-and-colour passes.
		/// </summary>
		protected override void WndProc(ref Message m)
		{
			if( m.Msg == WM_PAINT )
			{
				if (AllowPaint)
				{
					base.WndProc(ref m);
			
				}
				else
				{
					m.Result = IntPtr.Zero;
				}
			}

			else	// Let Windows Handle the rest
				base.WndProc (ref m);
		}

		
		bool TestComment(string s)
		{
			string tn=s.Trim();
			if (tn.Length>=2 && tn[0]=='/' && tn[1]=='/') return true;
			return false;
		}
		
		
		//
		//	Colour coding
		//

		//	ParseLine splits a string into words and symbols and stores them in TheBuffer.
		//	Words are looked up as keywords when colouring.

		int ParseLine(string s)
		{
			if (!EnableColourCoding) return 0;
			TheBuffer.Initialize();	//	Reset all the entries

			int		TheCount = 0;

			//	NOTE: RegularExpressions are far faster and neater than trying to write a lexer manually to parse the string

            Regex r = new Regex(@"\w+|[^A-Za-z0-9_ \f\t\v]", RegexOptions.IgnoreCase | RegexOptions.Compiled);

			for (Match m = r.Match(s);m.Success && TheCount<TheBuffer.Length;m=m.NextMatch())
			{
				TheBuffer[TheCount].Word=m.Value;
				TheBuffer[TheCount].Position=m.Index;
				TheBuffer[TheCount].Length=m.Length;
				TheCount++;
			}
			return TheCount;
		}


		Color Lookup(string s)
		{
			if (Editor!=null)
			{
				Color	col=Editor.STDefaultColour;
				if (Editor.IsKeyword(s)) col=Editor.STKeywordColour;
				return col;

			}
			return System.Drawing.Color.Black;
		}


		//	SetColour does the actual work of selecting the text and then setting the correct colour to it.
		void SetColour(int start, int length, Color colour)
		{
			Select(start, length);

			if (!this.SelectionColor.Equals(colour))
				this.SelectionColor = colour;
		}

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (!EnableColourCoding) return;
			// Ignores the text changes raised by ColourAllText's own recolouring.
			if (populating) return;
			if (this.Text != PreviousText)
			{
				ColourCurrentLine();
				PreviousText = this.Text;
			}
		}

		internal void ColourCurrentLine()
		{
			//	This method re-evaluates on the current line and sets the colours on the
			//	current line only
			//	It also adjusts the colours when it detects (* comments
			if (!EnableColourCoding) return;
			if (Editor==null) return;
			AllowPaint = false;
			int	start=0;
			int	left	= this.SelectionStart;
			int end	= SelectionLength;
			start	= left;

			//	Find the start of the current line
			while (start>0 && Text[start-1]!='\n') start--;

			int stop=left;
			while (stop< Text.Length && Text[stop]!='\n') stop++;

			string line=Text.Substring(start, stop-start);
			if (TestComment(line))
			{
				//	If the line starts with a comment, painit the whole line in comment colour
				SetColour(start, stop-start, Editor!=null ? Editor.STCommentColour : Color.Gray);
			}
			else
			{
				//	Set colours for key words, paying attention to comment tags "(*"
				int			count	= ParseLine(line);
				string		lastWord="";
				int			i;
				int			cCommentStart;
				for (i=0 ; i<count ; i++)	// ParseLine leaves us with our array of words in the queue
				{
					WordAndPosition	wp=TheBuffer[i];
					if (wp.Word=="*" && lastWord=="(")
					{
						cCommentStart=wp.Position-1;
						while (wp.Word!=")" && lastWord!="*" && i<count)
						{
							wp=TheBuffer[i++];
						}
						i--;

						// A "(*" comment is coloured to the end of the current line.
						SetColour(cCommentStart+start, stop-(cCommentStart+start), Editor!=null ? Editor.STCommentColour : Color.Gray);
					}
					else
					{
						Color col = Lookup(wp.Word);
						SetColour(wp.Position+start, wp.Length, col);
					}
					lastWord=wp.Word;
				}
			}
			
			// Restores the caret and selection moved by SetColour.
			if (left>=0) Select(left, end);
			AllowPaint = true;
		}
		
		internal void ColourAllText()
		{
			//	This method rewrites all the text and colours it
			if (!EnableColourCoding) return;
			if (Editor==null) return;
			if (Text.Length==0) return;
			string wholetext=Text;
			AllowPaint = false;
			populating = true;

			int left	= this.SelectionStart;		//	save current selection
			int end	= this.SelectionLength;

			int	count	= ParseLine(wholetext);		//	recolour all the text
			string	lastWord="";
			for (int i=0 ; i<count ; i++)
			{
				WordAndPosition	wp=TheBuffer[i];
				if (wp.Word=="*" && lastWord=="(")
				{
					int		cCommentStart=wp.Position-1;
					int		stop=i;
					while (wp.Word!=")" && lastWord!="*" && i<count)
					{
						wp=TheBuffer[i++];
					}
					i--;
					stop=wp.Position;
					// The comment colour spans from the '(' up to the word where the scan stopped.
					SetColour(cCommentStart, stop-cCommentStart+1, Editor.STCommentColour);
				}
				else
				{
					Color col = Lookup(wp.Word);
					SetColour(wp.Position, wp.Length, col);
				}

				lastWord=wp.Word;
			}

			AllowPaint = true;
			if (left>=0) Select(left, end);	// OK now let's restore the selection
			populating = false;
		}

	}
}
