/*
 * Turns SFC text into an SFCSerializableData of steps, action blocks, transitions, convergence and
 * divergence elements and the wires joining them, as though drawn in the editor. ReadSFCText scans
 * top-level keywords and hands each to ReadStep, ReadSubchart or ReadTransition, which all move
 * one shared position passed by ref. The SFC field holds the data being built; it is replaced at
 * the start of each ReadSFCText call, so the Read helpers only work inside that call. Failures are
 * collected while parsing goes on and are shown together at the end. ParseSFCText is a quick check
 * of the first word only.
 */
using System;
using System.Collections;

namespace SFCEditor
{
	/// <summary>
	/// Summary description for SFCReader.
	/// </summary>
	public class SFCReader
	{
		/// <summary>
		/// Supplies chart type, names for new elements, resource strings for messages and the error
		/// display.
		/// </summary>
		SFCEditorControl			Editor;

		public SFCReader(SFCEditorControl editor)
		{
			Editor				= editor;
		}

		//
		//	Parsing
		//
		//	ParseSFCText checks whether the text starts with an SFC keyword.
		//	
		//	(true)	parse OK
		//	(false) parse NOT OK

		public bool ParseSFCText(string sourceText)
		{
			bool		result=false;
			string		word="";
			int			wordpos=0;
			int			pos=0;

			if (GetNextWord(sourceText, ref word, ref wordpos, ref pos))
			{
				// Only the first word counts; anything before it that is not a word character is
				// skipped, and END_SUBCHART or an unknown word gives false.
				if (word=="INITIAL_STEP" || word=="ENTRY_STEP" || word=="RETURN_STEP" || word=="SUBCHART_STEP" || word=="STEP" || word=="SUBCHART" || word=="TRANSITION") result=true;
			}
			return result;
		}


		//
		//	Helper functions
		//

		SFCSerializableData	SFC = null;


		//	Simple helper methods

		bool IsWhitespace(char c)
		{
			// Commas count as whitespace, so "(N, T#2s)" splits into separate parameters.
			if (c==' ' || c=='\t' || c=='\n' || c=='\r' || c==',') return true;
			return false;
		}

		void SkipWhitespace(string sourceText, ref int pos)
		{
			if (pos>=sourceText.Length) return;
			while (IsWhitespace(sourceText[pos]))
			{
				pos++;
				if (pos>=sourceText.Length) return;
			}
			return;
		}

		void SkipUntilChar(char c, string sourceText, ref int pos)
		{
			if (pos>=sourceText.Length) return;
			// When the character is absent, pos ends at the text length rather than failing.
			while (sourceText[pos]!=c)
			{
				pos++;
				if (pos>=sourceText.Length) return;
			}
			return;
		}


		/// <summary>
		/// '#' is a word character so a time literal such as T#5s is read as one word.
		/// </summary>
		bool IsValidSFCChar(char c)
		{
			if ((c>='a' && c<='z')
				|| (c>='A' && c<='Z')
				|| (c>='0' && c<='9')
				|| c=='_'
				|| c=='#'
				)
				return true;
			
			return false;
		}

		void SkipNonSFCChars(string sourceText, ref int pos)
		{
			if (pos>=sourceText.Length) return;
			while (!IsValidSFCChar(sourceText[pos]))
			{
				pos++;
				if (pos>=sourceText.Length) return;
			}
			return;
		}

		/// <summary>
		/// Punctuation such as '(', ')', ':' and ';' is skipped before the word, so "  (PRIORITY"
		/// yields "PRIORITY"; false is returned only when the text runs out.
		/// </summary>
		bool GetNextWord(string sourceText, ref string word, ref int wordPos, ref int pos)
		{
			word="";
			
			//	Skip initial whitespace until we are on a non-whitespace character
			SkipNonSFCChars(sourceText, ref pos);
			if (pos<sourceText.Length)
			{
				wordPos=pos;
				while (IsValidSFCChar(sourceText[pos]))
				{
					pos++;
					if (pos>=sourceText.Length) break;
				}
				word=sourceText.Substring(wordPos, pos-wordPos);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Reads up to, but not including, ';' or a line break; ":= a AND b;" gives "a AND b",
		/// leaving pos on the ';'.
		/// </summary>
		bool ReadExpression(string sourceText, ref string word, ref int wordPos, ref int pos)
		{
			word="";

			//	Skip the ':=' and whitespace until we are on the expression's first character
			while (pos<sourceText.Length && (sourceText[pos]==':' || sourceText[pos]=='=' || IsWhitespace(sourceText[pos]))) pos++;
			if (pos<sourceText.Length)
			{
				wordPos=pos;
				while (sourceText[pos]!=';' && sourceText[pos]!='\n' && sourceText[pos]!='\r')
				{
					pos++;
					if (pos>=sourceText.Length) break;
				}
				word=sourceText.Substring(wordPos, pos-wordPos);
				return true;
			}
			return false;
		}

		bool ReadNumber(string sourceText, ref int number, ref int pos)
		{
			bool	success=false;
			SkipWhitespace(sourceText, ref pos);
			if (pos<sourceText.Length)
			{
				string		stn="";
				// Only unsigned digits are taken; pos moves past them even if conversion then
				// fails.
				while (pos<sourceText.Length && sourceText[pos]>='0' && sourceText[pos]<='9')
				{
					stn+=sourceText[pos++];
				}
				if (stn.Length>0)
				{
					try
					{
						success=true;
						// Convert.ToInt32 throws on a digit run too large for Int32, which the
						// catch turns into false with number left unchanged.
						number=Convert.ToInt32(stn);
					}
					catch
					{
						success=false;
					}
				}
			}
			return success;
		}

		bool ReadPriority(string sourceText, ref int priority, ref int pos)
		{
			int		oldpos=pos;

			//	Check to see if there is a '(' for a priority chart coming up
			SkipWhitespace(sourceText, ref pos);
			// A priority is optional: with no '(' pos is restored and true returned.
			if (pos>= sourceText.Length || sourceText[pos]!='(')
			{
				pos=oldpos;	//	reset position
				return true;
			}
			pos++;


			string		word="";
			int			wordpos=pos;
			GetNextWord(sourceText, ref word, ref wordpos, ref pos);
			if (word!="PRIORITY") return false;

			//	Step past ':' character
			SkipUntilChar(':', sourceText, ref pos);
			pos++;
			//	Step past '='
			SkipUntilChar('=', sourceText, ref pos);
			pos++;
			//	Step past number
			if (!ReadNumber(sourceText, ref priority, ref pos))
			{
				pos=oldpos;	//	reset position
				return false;
			}

			//	Should end on a ')' character
			SkipWhitespace(sourceText, ref pos);
			if (pos>= sourceText.Length || sourceText[pos]!=')') return false;
			pos++;
			return true;
		}

		bool ReadList(string sourceText, ref ArrayList list, ref int pos)
		{
			//	Should end on a ')' character
			SkipWhitespace(sourceText, ref pos);
			if (pos>=sourceText.Length) return false;

			string		word="";
			int			wordpos=0;
			int			endPos=0;

			// Without a '(' endPos stays 0, so the loop stops after one word; "FROM S1 TO" gives
			// just S1. If ')' is missing IndexOf gives -1, also one word.
			if (sourceText[pos]=='(') endPos=sourceText.IndexOf(")", pos);

			while (GetNextWord(sourceText, ref word, ref wordpos, ref pos))
			{
				list.Add(word);
				// GetNextWord stops on the ')' itself, so pos equals endPos after the last item
				// and the next line steps past it.
				if (pos>=endPos) break;
			}		
			//	Step past the closing ')'
			if (pos==endPos) pos++;
			return true;
		}

		bool ReadFromTo(string sourceText, ref ArrayList inputs, ref ArrayList outputs, ref int pos)
		{
			string		word="";
			int			wordpos=0;

			GetNextWord(sourceText, ref word, ref wordpos, ref pos);
			if (word!="FROM") return false;

			if (!ReadList(sourceText, ref inputs, ref pos)) return false;

			GetNextWord(sourceText, ref word, ref wordpos, ref pos);
			if (word!="TO") return false;

			if (!ReadList(sourceText, ref outputs, ref pos)) return false;

			return true;
		}

		SFCActionBlock ReadActionCall(string sourceText, ref int wordPos, ref int pos)
		{
			SFCActionBlock	actionBlock=null;
			string		word="";
			string		actionName="";
			string		actionQualifier="N";
			string		actionTime="";
			string		actionIndicator="";
			if (GetNextWord(sourceText, ref word, ref wordPos, ref pos))
			{
				actionName=word;

				ArrayList	actionParams=new ArrayList();
				// A call must have one to three parameters: qualifier, then time and/or indicator.
				if (!ReadList(sourceText, ref actionParams, ref pos) || actionParams.Count<1 || actionParams.Count>3)
				{
					return null;
				}

				actionQualifier=(string)actionParams[0];
				if (actionParams.Count==2)
				{
					string		param1=(string)actionParams[1];
					// With two parameters a T# prefix marks a time, otherwise it is the indicator;
					// e.g. (L, T#3s) sets the time, (N, Flag) the indicator.
					if (param1.StartsWith("T#")) actionTime=param1;
					else					actionIndicator=param1;
				}
				else if (actionParams.Count==3)
				{
					actionTime=(string)actionParams[1];
					actionIndicator=(string)actionParams[2];
				}

				//	Step till end of action block
				while (pos<sourceText.Length && sourceText[pos]!=';') pos++;
				pos++;
			}
			//	Read action coil qualifier
			if (actionName.Length>0)
			{
				actionBlock = new SFCActionBlock();

				ActionBlockQualifier		aq=ActionBlockQualifier.N;
				// The qualifier is assigned only when IsValidAQText accepts it.
				if (actionBlock.IsValidAQText(actionQualifier, ref aq)) actionBlock.ActionQualifier=actionQualifier;	
				actionBlock.IndicatorVariable			= actionIndicator;
				actionBlock.ActionQualifierTime			= actionTime;
				Editor.SetNewElementName(actionBlock);
				actionBlock.ActionName					= actionName;
			}
			return actionBlock;
		}

		/// <summary>
		/// Only the subchart name is consumed and END_SUBCHART is checked to exist later in the
		/// text; nothing is created, and the body is read by the main loop.
		/// </summary>
		bool ReadSubchart(string sourceText, int wordPos, ref int pos, ref string errMsg)
		{
			//	Subchart name
			string		subchartName="";
			GetNextWord(sourceText, ref subchartName, ref wordPos, ref pos);

			//	Detect matching END_SUBCHART
			string		endsubchart="END_SUBCHART";
			int			subchartEndPos=sourceText.IndexOf(endsubchart, wordPos);
			if (subchartEndPos==-1) {errMsg=string.Format("missing {0}", endsubchart); return false;}

			return true;
		}

		

		bool ReadStep(string sourceText, int wordPos, ref int pos, ref string errMsg)
		{
			//	Step types
			SFCStepType	steptype=SFCStepType.Normal;
			string		word="";
			// Rewinds to the keyword so it can be read again to pick the step type; plain STEP
			// stays Normal.
			pos=wordPos;
			if (GetNextWord(sourceText, ref word, ref wordPos, ref pos))
			{
				if (word=="INITIAL_STEP") steptype=SFCStepType.Initial;
				else if (word=="ENTRY_STEP") steptype=SFCStepType.Entry;
				else if (word=="RETURN_STEP") steptype=SFCStepType.Return;
				else if (word=="SUBCHART_STEP") steptype=SFCStepType.Subchart;
			}

			//	Detect matching END_STEP
			string		endstep="END_STEP";
			// The first END_STEP after the keyword ends this step.
			int			stepEndPos=sourceText.IndexOf(endstep, wordPos);
			if (stepEndPos==-1) {errMsg=string.Format("missing {0}", endstep); return false;}

			// A standard chart gets Initial steps and other chart types get Entry steps, whichever
			// keyword was written.
			if (Editor.ChartType==SFCChartType.SFCChart)
			{
				//	Guard against import of INITIAL_STEP as though main sfc chart which is standard
				if (steptype==SFCStepType.Entry) steptype=SFCStepType.Initial;
			}
			else
			{
				//	Guard against import of INITIAL_STEP from standard chart as though is advanced...
				if (steptype==SFCStepType.Initial) steptype=SFCStepType.Entry;
			}

			//	Create step, no need to give name yet.
			SFCStep		step=new SFCStep();
			step.StepType=steptype;
			SFC.Elements.Add(step);
			// The word after the keyword names the step.
			if (GetNextWord(sourceText, ref word, ref wordPos, ref pos)) step.Name=word;

			SkipNonSFCChars(sourceText, ref pos);

			SFCActionBlock		actionBlock=null;
			if (step.StepType==SFCStepType.Subchart)
			{
				//	Read SubChart Name
				string		word2="";
				// A subchart step holds only the subchart name, no action calls.
				if (GetNextWord(sourceText, ref word2, ref wordPos, ref pos))
				{
					step.SubchartName=word2;
				}
			}
			else
			{
				// Action calls are read one after another until END_STEP is reached or a call
				// cannot be parsed.
				while (pos<stepEndPos)
				{
					//	Search for actions
					if ((actionBlock=ReadActionCall(sourceText, ref wordPos, ref pos))!=null)
					{
						actionBlock.ParentStepName=step.Name;
						step.ShowActions=true;
						SFC.Elements.Add(actionBlock);
						SkipNonSFCChars(sourceText, ref pos);
					}
					else
					{
						break;
					}
				}
			}

			//	Skip to end of step
			pos=stepEndPos+endstep.Length;
			// pos is set past END_STEP, so anything left unread inside the step is skipped.
			return true;
		}
		
		/// <summary>
		/// This step is never added to the chart; it only builds full names of the steps named in
		/// FROM and TO for wire endpoints.
		/// </summary>
		bool ReadTransition(string sourceText, int wordPos, ref int pos, ref string errMsg)
		{
			//	Step type
			SFCStep		step=new SFCStep();

			//	Detect matching END_TRANSITION
			string		endtrans="END_TRANSITION";
			int			transEndPos=sourceText.IndexOf(endtrans, wordPos);
			if (transEndPos==-1) {errMsg=string.Format("missing {0}", endtrans); return false;}

			SFCTransition 	trans=new SFCTransition();
			SFC.Elements.Add(trans);

			//	Transition name
			string		word="";
			wordPos=pos+endtrans.Length;
			if (GetNextWord(sourceText, ref word, ref wordPos, ref pos)) trans.Name=word;

			//	Priority
			ReadPriority(sourceText, ref trans.Priority, ref pos);

			ArrayList		fromList=new ArrayList();
			ArrayList		toList=new ArrayList();
			// A transition needs non-empty FROM and TO lists, and at most one side may name
			// several steps.
			if (!ReadFromTo(sourceText, ref fromList, ref toList, ref pos)
				|| fromList.Count==0 || toList.Count==0
				|| (fromList.Count>1 && toList.Count>1)
				)
			{
				//	The unwired transition is dropped and reading goes on after it
				SFC.Elements.Remove(trans);
				// The transition is removed and pos moved past END_TRANSITION, so the main loop
				// carries on after it.
				pos=transEndPos+endtrans.Length;
				errMsg=string.Format(Editor.GetResourceString("ErrorReaderTransition"), trans.Name);
				return false;
			}

			Wire		con=null;
			if (fromList.Count==1)
			{
				con=new Wire();
				con.InputName	= step.FullName((string)fromList[0]);
				con.OutputName	= trans.FullName();
				SFC.Connectors.Add(con);
			}
			else
			{
				//	Create SourceSmallConvergence
				SFCSSConvergence	ssc=new SFCSSConvergence();
				Editor.SetNewElementName(ssc);
				SFC.Elements.Add(ssc);

				con=new Wire();
				con.InputName	= ssc.FullName();
				con.OutputName	= trans.FullName();
				SFC.Connectors.Add(con);

				//	Create wires
				for (int fromCount=0; fromCount<fromList.Count; fromCount++)
				{
					con=new Wire();
					con.InputName	= step.FullName((string)fromList[fromCount]);
					con.OutputName	= ssc.FullName();
					SFC.Connectors.Add(con);
				}
			}


			if (toList.Count==1)
				{
					con=new Wire();
					con.InputName	= trans.FullName();
					con.OutputName	= step.FullName((string)toList[0]);
					SFC.Connectors.Add(con);
				}
			else
			{
				//	Create SourceSmallDivergence
				SFCSSDivergence		ssd=new SFCSSDivergence();
				Editor.SetNewElementName(ssd);
				SFC.Elements.Add(ssd);

				con=new Wire();
				con.InputName	= trans.FullName();
				con.OutputName	= ssd.FullName();
				SFC.Connectors.Add(con);

				//	Create wires
				for (int toCount=0; toCount<toList.Count; toCount++)
				{
					con=new Wire();
					con.InputName	= ssd.FullName();
					con.OutputName	= step.FullName((string)toList[toCount]);
					SFC.Connectors.Add(con);
				}
			}

			// The condition follows the TO list, e.g. ":= X > 5;" sets the expression to "X > 5".
			ReadExpression(sourceText, ref word, ref wordPos, ref pos);
			trans.Expression		= word;			
			

			//	Skip to end of transition
			pos=transEndPos+endtrans.Length;

			return true;
		}


		//
		//	Main parse and process
		//
		//	Parses SFC then generates SFC chart objects as though they were drawn
		//	in the editor
		
		public SFCSerializableData ReadSFCText(string sourceText)
		{
			// A fresh result each call; the Read helpers add to this field.
			SFC=new SFCSerializableData();

			int			pos=0;
			int			wordpos=0;
			string		word="";

			int			steps=0;
			int			errorcount=0;
			bool		success=true;
			string		errMsg="";
			string		errmsgs="";

			// A failing helper leaves pos just after its keyword, so the rest of that block is
			// then read word by word here.
			while (GetNextWord(sourceText, ref word, ref wordpos, ref pos))
			{
				//
				//	STEPS
				//
				if (word=="INITIAL_STEP" || word=="ENTRY_STEP" || word=="RETURN_STEP" || word=="SUBCHART_STEP" || word=="STEP")
				{
					success=ReadStep(sourceText, wordpos, ref pos, ref errMsg);
				}
				//
				//	SUBCHART
				//
				else if (word=="SUBCHART")
				{
					success=ReadSubchart(sourceText, wordpos, ref pos, ref errMsg);
				}
				//
				//	SUBCHART END
				//
				else if (word=="END_SUBCHART")
				{
					// do nothing
				}
				//
				//	TRANSITIONS
				//
				else if (word=="TRANSITION")
				{
					success=ReadTransition(sourceText, wordpos, ref pos, ref errMsg);
				}
				else
				{
					// An unknown word is reported and skipped; pos is already past it.
					errMsg=string.Format(Editor.GetResourceString("ErrorReaderUnrecognisedWord"), word);
					success=false;
				}

				if (success)
				{
					steps++;
				}
				else
				{
					errmsgs=errmsgs+errMsg+"\n";
					errorcount++;
				}
			}
			// All errors are shown once, one per line, and the partly built data is still
			// returned.
			if (errorcount > 0) Editor.Show(errmsgs);
			return SFC;
		}
	}
}
