/*
 * Runs one scripted editing command against the SFC editor held in Editor: PerformOp parses a
 * "key:value,key:value" string into the param fields, then picks a handler by operation code. Each
 * handler reads those fields, finds or creates diagram elements through Editor and reports success
 * as a bool. The param fields are shared state, reset and refilled on every PerformOp call, so a
 * handler only sees values from the current command string. Editor must be assigned before
 * PerformOp is called.
 */
using System;

namespace SFCEditor
{
	public class Profile
	{
		public SFCEditorControl	Editor;
		private string			paramName;
		private string			paramType;
		private string			paramExpression;
		private string			paramItem;
		private string			paramCase;
		private string			paramWholeword;
		private string			paramQualifier;
		private string			paramTime;
		private string			paramIndicator;
		private string			paramPosX;
		private string			paramPosY;

		/// <summary>
		/// Parsing always runs first, even for operations that read no parameters, so stale values
		/// from an earlier command never reach a handler. An op number with no matching
		/// OperationType member falls to the default branch and returns false.
		/// </summary>
		public bool PerformOp(int op, string parameters)
		{
			bool success = false;

			GetParameters(parameters);

			switch ((OperationType)op)
			{
				case OperationType.AddStep:
					success = CreateStep();
					break;
				case OperationType.AddTransition:
					success = CreateTransition();
					break;
				case OperationType.AddStepAction:
					success = CreateStepAction();
					break;
				case OperationType.AddAction:
					success = CreateAction();
					break;
				case OperationType.AddDivergence:
					success = CreateDivergence();
					break;
				case OperationType.AddSSDivergence:
					success = CreateSSDivergence();
					break;
				case OperationType.AddDivergenceTransition:
					success = CreateDivergenceTransition();
					break;
				case OperationType.AddSSDivergenceStep:
					success = CreateSSDivergenceStep();
					break;
				case OperationType.AddSSConvergence:
					success = CreateSSConvergence();
					break;
				case OperationType.AddSSConvergenceStep:
					success = CreateSSConvergenceStep();
					break;
				case OperationType.SelectElement:
					success = Editor.SelectElement(paramName);
					break;
				case OperationType.AddConnector:
					success = CreateConnector();
					break;
				case OperationType.MoveElement:
					success = MoveElement();
					break;
				case OperationType.MoveAllElements:
					success = MoveAllElements();
					break;
				case OperationType.ExportXML:
					success = Editor.ExportToXML(paramName);
					break;
				case OperationType.ExportST:
					success = Editor.ExportToST(paramName);
					break;
				case OperationType.ValidateSFC:
					success = Editor.ValidateDiagram();
					break;
				// Parameter names are reused across operations: here "item" names the element to
				// find and "name" carries the new value, as in the ModifyTransition and
				// ModifyAction handlers.
				case OperationType.EditStepName:
					success = ModifyStep(); 
					break;
				case OperationType.EditTransitionCondition:
					success = ModifyTransition();
					break;
				// All four action edits share ModifyAction, which applies whichever of name,
				// qualifier, time and indicator are non-empty, so the op code itself does not
				// limit which fields change.
				case OperationType.EditActionName:
				case OperationType.EditActionQualifier:
				case OperationType.EditActionQualifierTime:
				case OperationType.EditActionIndicatorVariable:
					success = ModifyAction();
					break;
				case OperationType.KeyMapping:
					success = KeyMapping();
					break;
				case OperationType.Find:
					success = Find();
					break;
				case OperationType.FindNext:
					success = FindNext();
					break;
				case OperationType.FindReplace:
					success = FindReplace();
					break;
				case OperationType.ForceOn:
					success = Editor.ForceOn();
					break;
				case OperationType.ForceOff:
					success = Editor.ForceOff();
					break;
				case OperationType.ForceCancel:
					success = Editor.ForceCancel();
					break;
				case OperationType.SetStepTimerValue:
					success = Editor.SetStepTimerValue();
					break;
				case OperationType.EndInPlaceEdit:
					success = Editor.EndInPlaceEdit();
					break;
				default:
					break;
			}

			return success;
		}

		/// <summary>
		/// The new step becomes the current element before its type and name are set. A type
		/// compared without case selects Initial: "type:Initial" becomes "initial" and sets the
		/// Initial type, while any other type value leaves the Normal type it was created with. An
		/// empty name keeps whatever name the editor gave it.
		/// </summary>
		private bool CreateStep()
		{
			bool success = false;
			SFCStep step;

			step = Editor.CreateStep(SFCStepType.Normal);

			if (step != null)
			{
				success = true;

				Editor.SetCurrentElement(step);

				paramType = paramType.ToLower();

				if (paramType == "initial")
				{
					step.StepType = SFCStepType.Initial;
				}

				if (paramName.Length > 0)
				{
					step.Name = paramName;
				}
			}

			return success;
		}

		/// <summary>
		/// Name and expression are optional. When either is empty, the value the editor assigned at
		/// creation is kept.
		/// </summary>
		private bool CreateTransition()
		{
			bool success = false;
			SFCTransition	transition;

			transition = Editor.CreateTransition();

			if (transition != null)
			{
				success = true;

				if (paramName.Length > 0)
				{
					transition.Name = paramName;
				}

				if (paramExpression.Length > 0)
				{
					transition.DisplayExpression = paramExpression;
				}
			}

			return success;
		}

		/// <summary>
		/// Action name, qualifier and the target step (item) are all required, and any empty one
		/// returns false before the editor is touched. The qualifier is stored upper-cased, so
		/// "qualifier:n" is saved as "N". The step is made current so that AddActionWithName
		/// attaches to it.
		/// </summary>
		private bool CreateStepAction()
		{
			bool success = false;
			SFCStep step;
			
			if (paramName.Length == 0 || paramQualifier.Length == 0 || paramItem.Length == 0)
			{
				return success;
			}

			paramQualifier = paramQualifier.ToUpper();

			step = Editor.FindStep(paramItem);

			if (step != null)
			{
				SFCActionBlock	sfcActionBlock;
			
				Editor.SetCurrentElement(step);

				sfcActionBlock = Editor.AddActionWithName(paramName, false);

				if (sfcActionBlock != null)
				{
					success = true;
					sfcActionBlock.ActionQualifier = paramQualifier;
					
					if (paramIndicator.Length > 0)
					{
						sfcActionBlock.IndicatorVariable = paramIndicator;
					}
					
					if (paramTime.Length > 0)
					{
						sfcActionBlock.ActionQualifierTime = paramTime;
					}
				}
			}
			return success;
		}

		/// <summary>
		/// Same required fields as CreateStepAction, but the anchor in item is an existing action
		/// block rather than a step, and the new block also gets its DisplayName set to the name.
		/// </summary>
		private bool CreateAction()
		{
			bool success = false;
			SFCActionBlock block;
			
			if (paramName.Length == 0 || paramQualifier.Length == 0 || paramItem.Length == 0)
			{
				return success;
			}

			paramQualifier = paramQualifier.ToUpper();
			
			block = Editor.FindAction(paramItem);
			if (block != null)
			{
				SFCActionBlock newBlock;
			
				Editor.SetCurrentElement(block);

				newBlock = Editor.AddActionWithName(paramName, false);

				if (newBlock != null)
				{
					newBlock.ActionQualifier = paramQualifier;
					newBlock.DisplayName = paramName;
					
					if (paramTime.Length > 0)
					{
						newBlock.ActionQualifierTime = paramTime;
					}
					
					if (paramIndicator.Length > 0)
					{
						newBlock.IndicatorVariable = paramIndicator;
					}
					
					success = true;
				}
			}
			return success;
		}

		private bool CreateDivergence()
		{
			bool success = false;
			
			if (paramName.Length > 0)
			{
				SFCDivergence note;
			
				note = Editor.CreateDivergence(paramName);

				if (note != null)
				{
					success = true;
				}
			}
			return success;
		}

		private bool CreateSSDivergence()
		{
			bool success = false;
			
			if (paramName.Length > 0)
			{
				SFCSSDivergence note;
			
				note = Editor.CreateSSDivergence(paramName);

				if (note != null)
				{
					success = true;
				}
			}
			return success;
		}

		/// <summary>
		/// The convergence is created before the step lookup. If the step in item is not found, the
		/// method returns false, but the convergence created by the editor is not removed here.
		/// </summary>
		private bool CreateSSConvergence()
		{
			bool success = false;
			
			if (paramName.Length > 0 && paramItem.Length > 0)
			{
				SFCSSConvergence	ssc;
				SFCStep				step;

				ssc = Editor.CreateSSConvergence(paramName);

				if (ssc != null)
				{
					step = Editor.FindStep(paramItem);

					if (step != null)
					{
						ssc.AddBelow(step);

						success = true;
					}
				}
			}
			return success;
		}

		/// <summary>
		/// The cast throws InvalidCastException if item names an element that is not an
		/// SFCDivergence; a null lookup passes the cast and returns false. Making the divergence
		/// current and then reusing CreateTransition lets the same name and expression parameters
		/// apply.
		/// </summary>
		private bool CreateDivergenceTransition()
		{
			bool success = false;
			SFCDivergence sfcDivergence;

			sfcDivergence = (SFCDivergence)Editor.FindElement(paramItem);

			if (sfcDivergence != null)
			{
				Editor.SetCurrentElement(sfcDivergence);
				success = CreateTransition();
			}
			return success;
		}

		/// <summary>
		/// Like CreateDivergenceTransition, but with a step: the divergence found by item is made
		/// current, then CreateStep applies name and type.
		/// </summary>
		private bool CreateSSDivergenceStep()
		{
			bool success = false;
			SFCSSDivergence sfcSSDivergence;

			sfcSSDivergence = (SFCSSDivergence)Editor.FindElement(paramItem);

			if (sfcSSDivergence != null)
			{
				Editor.SetCurrentElement(sfcSSDivergence);
				success = CreateStep();
			}
			return success;
		}

		/// <summary>
		/// Here name identifies the existing convergence and item the step, which is the reverse of
		/// the roles they play in CreateSSConvergence.
		/// </summary>
		private bool CreateSSConvergenceStep()
		{
			bool success = false;
			SFCSSConvergence	sfcSSConvergence;
			SFCStep				sfcStep;

			sfcSSConvergence = (SFCSSConvergence)Editor.FindElement(paramName);
			sfcStep			 = Editor.FindStep(paramItem);

			if (sfcSSConvergence != null && sfcStep != null)
			{
				sfcSSConvergence.AddBelow(sfcStep);
				success = true;
			}
			return success;
		}

		private bool CreateConnector()
		{
			bool success = false;
			
			if (paramName.Length > 0 && paramItem.Length > 0)
			{
				success = Editor.CreateConnection(paramName, paramItem);
			}

			return success;
		}

		/// <summary>
		/// An empty posx or posy counts as 0. A non-numeric value makes Int32.Parse throw
		/// FormatException out of PerformOp instead of returning false.
		/// </summary>
		private bool MoveElement()
		{
			bool success = false;
			int posX = 0;
			int posY = 0;

			if (paramPosX.Length > 0)
			{
				posX = Int32.Parse(paramPosX);
			}

			if (paramPosY.Length > 0)
			{
				posY = Int32.Parse(paramPosY);
			}

			SFCElement element = Editor.FindElement(paramName);

			if (element != null)
			{
				element.Move(posX, posY);
				success = true;
			}

			return success;
		}

		/// <summary>
		/// Returns true without checking the editor's result, because Editor.MoveAllElements
		/// returns nothing here.
		/// </summary>
		private bool MoveAllElements()
		{
			int posX = 0;
			int posY = 0;

			if (paramPosX.Length > 0)
			{
				posX = Int32.Parse(paramPosX);
			}

			if (paramPosY.Length > 0)
			{
				posY = Int32.Parse(paramPosY);
			}

			Editor.MoveAllElements(posX, posY);

			return true;
		}
		
		private bool ModifyStep()
		{
			bool success = false;

			if (paramItem.Length > 0 && paramName.Length > 0)
			{
				SFCStep element;

				element = Editor.FindStep(paramItem);

				if (element != null)
				{
					element.Name = paramName;

					success = true;
				}
			}
			return success;
		}

		/// <summary>
		/// Succeeds whenever the transition is found, even if neither expression nor name was
		/// given. A found element that is not an SFCTransition makes the cast throw.
		/// </summary>
		private bool ModifyTransition()
		{
			bool success = false;

			if (paramItem.Length > 0)
			{
				SFCTransition element = (SFCTransition)Editor.FindElement(paramItem);

				if (element != null)
				{
					if (paramExpression.Length > 0)
					{
						element.DisplayExpression = paramExpression;
					}

					if (paramName.Length > 0)
					{
						element.Name = paramName;
					}

					success = true;
				}
			}
			return success;
		}

		private bool ModifyAction()
		{
			bool success = false;

			if (paramItem.Length > 0)
			{
				SFCActionBlock element;

				element = Editor.FindAction(paramItem);

				if (element != null)
				{
					if (paramName.Length > 0)
					{
						element.DisplayName = paramName;
					}

					if (paramQualifier.Length > 0)
					{
						element.ActionQualifier = paramQualifier.ToUpper();
					}

					if (paramTime.Length > 0)
					{
						element.ActionQualifierTime = paramTime;
					}

					if (paramIndicator.Length > 0)
					{
						element.IndicatorVariable = paramIndicator;
					}

					success = true;
				}
			}
			return success;
		}

		/// <summary>
		/// name holds the numeric key code, which is parsed into all three values. A type value of
		/// 17 replaces controlKey with Keys.Control, and an item value of 16 replaces shiftKey with
		/// Keys.Shift. Otherwise they keep the parsed name value. For example, "name:65,type:17"
		/// passes keyData 65, controlKey Keys.Control and shiftKey 65.
		/// </summary>
		private bool KeyMapping()
		{
			bool success = false;

			if (paramName.Length > 0)
			{
				System.Windows.Forms.Keys keyData;
				System.Windows.Forms.Keys controlKey;
				System.Windows.Forms.Keys shiftKey;

				keyData = (System.Windows.Forms.Keys) UInt32.Parse(paramName);
				controlKey = (System.Windows.Forms.Keys) UInt32.Parse(paramName);
				shiftKey = (System.Windows.Forms.Keys) UInt32.Parse(paramName);

				if (paramType.Length > 0 && UInt32.Parse(paramType) == 17)
				{
					controlKey = System.Windows.Forms.Keys.Control;
				}

				if (paramItem.Length > 0 && UInt32.Parse(paramItem) == 16)
				{
					shiftKey = System.Windows.Forms.Keys.Shift;
				}

				success = Editor.KeyMapping(keyData, controlKey, shiftKey);
			}

			return success;
		}

		/// <summary>
		/// Find and FindNext pass the same arguments to Editor.FindNext except the last flag, which
		/// is true here and false in FindNext.
		/// </summary>
		private bool Find()
		{
			bool success = false;

			if (paramName.Length > 0)
			{
				success = Editor.FindNext(paramName, false, false, true, true);
			}

			return success;
		}

		private bool FindNext()
		{
			bool success = false;

			if (paramName.Length > 0)
			{
				success = Editor.FindNext(paramName, false, false, true, false);
			}

			return success;
		}

		/// <summary>
		/// Case and whole-word matching turn on only when their value is exactly "match", with case
		/// mattering. userInteraction is switched off for the duration of the rename or replace and
		/// switched back on before every normal return.
		/// </summary>
		private bool FindReplace()
		{
			bool sensitivite_casse = false;
			bool mots_entiers = false;
			bool success = false;

			if (paramCase == "match")
			{
				sensitivite_casse = true;
			}

			if (paramWholeword == "match")
			{
				mots_entiers = true;
			}


			if (paramName.Length > 0 & paramItem.Length > 0)
			{
				bool force_remplacer_tout = false;

				Editor.userInteraction = false;

				if (paramType.Length > 0)
				{
					// Type values are compared with case mattering: "Action", "Transition" and
					// "Subchart" rename that kind of element and return true whatever the rename
					// does. "All" forces the general replace to replace every match, and any other
					// value falls through to a normal replace.
					if (paramType == "Action")
					{
						Editor.RenameAction(paramName, paramItem);
						Editor.userInteraction = true;
						return true;
					}
					
					if (paramType == "Transition")
					{
						Editor.RenameNamedTransition(paramName, paramItem);
						Editor.userInteraction = true;
						return true;
					}
					
					if (paramType == "Subchart")
					{
						Editor.RenameSubchart(paramName, paramItem);
						Editor.userInteraction = true;
						return true;
					}
					
					if (paramType == "All")
					{
						force_remplacer_tout = true;
					}
				}
				
				success = Editor.Replace(paramName, paramItem, sensitivite_casse, mots_entiers, true, force_remplacer_tout);
				
				Editor.userInteraction = true;
			}

			return success;
		}


		/// <summary>
		/// Pairs are split on commas into at most count pieces (11). With more pairs than that, the
		/// last piece keeps the rest of the string, commas included. Each pair splits only at its
		/// first colon, so a value may itself contain colons, e.g. "time:T#1:2" gives time "T#1:2".
		/// Keywords are lower-cased and values are kept as written. Unknown keywords, and pairs
		/// with no colon, change nothing. When a key repeats, the later value wins. A null
		/// parameters string throws.
		/// </summary>
		private void GetParameters(string parameters)
		{
			char[] lineDelim = (",").ToCharArray();
			char[] keywordDelim = (":").ToCharArray();

			string[] parm_pairs = null; 
			string[] parm_pair = null;

			int	count;

			count = ClearParameters();

			parm_pairs = parameters.Split(lineDelim, count);

			foreach (string parm_pair_str in parm_pairs)
			{
				string keyword = "";

				parm_pair = parm_pair_str.Split(keywordDelim, 2);

				foreach (string words in parm_pair)
				{
					if (keyword.Length == 0)
					{
						keyword = words.ToLower();
					}
					else
					{
						switch (keyword)
						{
							case "name":
								paramName = words;
								break;
							case "type":
								paramType = words;
								break;
							case "expression":
								paramExpression = words;
								break;
							case "item":
								paramItem = words;
								break;
							case "case":
								paramCase = words;
								break;
							case "wholeword":
								paramWholeword = words;
								break;
							case "qualifier":
								paramQualifier = words;
								break;
							case "time":
								paramTime = words;
								break;
							case "indicator":
								paramIndicator = words;
								break;
							case "posx":
								paramPosX = words;
								break;
							case "posy":
								paramPosY = words;
								break;
							default:
								break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Every param field is reset to "" rather than null, so handlers can test Length safely.
		/// The returned count equals the number of fields and serves as the split limit in
		/// GetParameters.
		/// </summary>
		private int ClearParameters()
		{
			paramName = "";
			paramType = ""; 
			paramItem = ""; 
			paramQualifier = ""; 
			paramTime = ""; 
			paramExpression = ""; 
			paramIndicator = ""; 
			paramPosX = "";
			paramPosY = "";
			paramCase = "";
			paramWholeword ="";

			return 11;
		}
	}
}
