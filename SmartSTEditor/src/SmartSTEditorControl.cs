/*
 * Hosts a syntax editor inside a WinForms user control and exposes it to a host through a COM
 * interface and COM events. The host drives the editor through methods that set its text, colours,
 * font and read-only state, run editing commands through PerformOp, and keep a per-control context
 * of variables and FBStruct declarations in step with its own data. Editor events and context-menu
 * clicks flow back out to the host as callback events. A single static language object does
 * highlighting and identifier work for every instance. Error lines are marked in an indicator
 * layer that is created on first use and cleared whenever the text changes or a search starts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Threading;
using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.WinUICore;
using Microsoft.Win32;

using SmartSTEditor.STLanguage;
using SmartSTEditor.Dialogs;
using SmartSTEditor.STLanguage.ExternalEntities;

namespace SmartSTEditor
{
    /// <summary>
    /// ClassInterfaceType.None exposes only the implemented SmartSTEditorCom interface to COM
    /// clients, and ComSourceInterfaces publishes the events declared below as COM events through
    /// SmartSTEditorComEventInterface.
    /// </summary>
    [Serializable]
    [ComSourceInterfaces(typeof(SmartSTEditorComEventInterface))]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("52C1D51F-AE2B-40bc-A3A5-21A28E395072")]
    public class SmartSTEditorControl : UserControl, SmartSTEditor.SmartSTEditorCom
    {
            /// <summary>
            /// Host code passes these as a plain int opType, so the default values matter: 0 adds,
            /// 1 modifies, 2 deletes; any other value makes the Edit methods do nothing.
            /// </summary>
            private enum FBStructAndVariableEditType
            {
                FVET_ADD,
                FVET_MODIFY,
                FVET_DELETE,
            };

            /// <summary>
            /// Static, so every control in the process shares it; a colour set through any
            /// instance's SetXxxColour method changes highlighting in all of them.
            /// </summary>
            private static STSyntaxLanguage syntaxLanguage = new STSyntaxLanguage();

            /// <summary>
            /// HighlightLine creates the error layer under this name on first use, and the other
            /// methods find it by the same name, so they must stay equal.
            /// </summary>
            private const string HIGHLIGHT_ERROR_LAYER_NAME = "ErrorLineLayer";

            /// <summary>
            /// Layer number passed to the SpanIndicatorLayer constructor together with the name
            /// when HighlightLine first creates the error layer.
            /// </summary>
            private const int HIGHLIGHT_ERROR_LAYER_NUMBER = 3;

            /// <summary>
            /// Used to send window messages synchronously to the editor's handle, from the
            /// IndentSel operation and from CloseIntellSenseList.
            /// </summary>
            [DllImport("User32.dll")]
            private static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

            [DllImport("user32.dll", CharSet=CharSet.Auto)]
            private static extern IntPtr GetActiveWindow();

            /// declarations
            private STFindReplaceOptions findReplaceOptions = new STFindReplaceOptions();
            /// <summary>
            /// SetReadOnly picks between this colour and normalBackColor; the colour setters store
            /// their value here and apply it at once only when the document's read-only state
            /// matches.
            /// </summary>
            private System.Drawing.Color readOnlyBackColor = System.Drawing.SystemColors.Window;
            private System.Drawing.Color normalBackColor = System.Drawing.SystemColors.Window;
            /// <summary>
            /// Colours used for each new error-line indicator; SetHighlightColour updates them and
            /// repaints indicators that already exist.
            /// </summary>
            private System.Drawing.Color highlightForeColor = System.Drawing.SystemColors.HighlightText;
            private System.Drawing.Color highlightBackColor = System.Drawing.Color.Red;
            /// <summary>
            /// Per-control store of host-supplied variables and FBStruct declarations; it is linked
            /// to the editor and set as the document's Tag in the constructor.
            /// </summary>
            private STContext stContext;

            /// <summary>
            /// The UI culture is read first because InitializeComponent applies localized resources
            /// through ApplyResources, which resolves against the thread's current UI culture. The
            /// context is attached only after InitializeComponent has created syntaxEditor.
            /// </summary>
            public SmartSTEditorControl()
            {
                ReadCultureUISetting();

                ResourceTools.InitializeResourceManager();

                InitializeComponent();

                syntaxEditor.IntelliPrompt.MemberList.AllowedCharacters.AddRange(ResourceTools.MemberListAllowedChars);
    
                stContext = new STContext();
                stContext.SyntaxEditor = syntaxEditor;
                syntaxEditor.Document.Tag = stContext;
                syntaxEditor.Document.Language = syntaxLanguage;
                this.ActiveControl = syntaxEditor;
            }

            /// <summary>
            /// Single dispatcher for host commands and for the context menu, which calls this with
            /// the matching OperationType; unlisted values are ignored.
            /// </summary>
            public void PerformOp(OperationType type)
            {
                switch (type)
                {
                    case OperationType.Undo:
                        syntaxEditor.Document.UndoRedo.Undo();
                        break;
                    case OperationType.Redo:
                        syntaxEditor.Document.UndoRedo.Redo();
                        break;
                    case OperationType.ClearUndoRedo:
                        syntaxEditor.Document.UndoRedo.Clear();
                        break;
                    case OperationType.Cut:
                        syntaxEditor.SelectedView.CutToClipboard();
                        break;
                    case OperationType.Copy:
                        syntaxEditor.SelectedView.CopyToClipboard();
                        break;
                    case OperationType.Paste:
                        syntaxEditor.SelectedView.PasteFromClipboard();
                        break;
                    case OperationType.Delete:
                        syntaxEditor.SelectedView.Delete();
                        break;
                    case OperationType.SelectAll:
                        syntaxEditor.SelectedView.Selection.SelectAll();
                        break;
                    case OperationType.Goto:
                        new GoToLineForm(syntaxEditor).ShowDialog(this);
                        break;
                    case OperationType.CommentSel:
                        OnCommentSelection();
                        break;
                    case OperationType.UnCommentSel:
                        OnUncommentSelection();
                        break;
                    case OperationType.IndentSel:
                        // Indents through the view when there is a selection or the caret is not
                        // in column 0; otherwise a window message is sent straight to the editor's
                        // handle.
                        if (syntaxEditor.SelectedView.Selection.Length > 0 || syntaxEditor.Caret.CharacterColumn > 0)
                            syntaxEditor.SelectedView.Indent();
                        else
                            SendMessage(syntaxEditor.Handle, 0x0100, 9, 0xF0001);
                        break;
                    case OperationType.OutdentSel:
                        syntaxEditor.SelectedView.Outdent();
                        break;
                    case OperationType.Find:
                        // The two flags are onlyFind and showDialog: Find and FindReplace open the
                        // dialog, FindNext repeats the stored search without one.
                        OnFindReplace(true, true);
                        break;
                    case OperationType.FindReplace:
                        OnFindReplace(false, true);
                        break;
                    case OperationType.FindNext:
                        OnFindReplace(true, false);
                        break;
                    case OperationType.SetFocus:
                        syntaxEditor.Focus();
                        break;
                    case OperationType.BookmarkToggle:
                        OnToggleBookmark();
                        break;
                    case OperationType.BookmarkPrevious:
                        OnPreviousBookmark();
                        break;
                    case OperationType.BookmarkNext:
                        OnNextBookmark();
                        break;
                    case OperationType.BookmarkClear:
                        OnClearBookmarks();
                        break;
                    case OperationType.InsertCodeSnippet:
                        OnInsertCodeSnippet();
                        break;
                }
            }

            public bool CanUndo()
            {
                return syntaxEditor.Document.UndoRedo.CanUndo;
            }
            public bool CanRedo()
            {
                return syntaxEditor.Document.UndoRedo.CanRedo;
            }
            public void SetKeywords(string keyWords)
            {
            }
            /// <summary>
            /// Switches both the document's read-only flag and the background colour so the two
            /// stay in step.
            /// </summary>
            public void SetReadOnly(bool readOnly)
            {
                syntaxEditor.Document.ReadOnly = readOnly;
                syntaxEditor.BackColor = readOnly ? readOnlyBackColor : normalBackColor;
            }
            public void SetText(string str)
            {
                syntaxEditor.Text = str;
            }
            /// <summary>
            /// Only the keyword highlight style is changed, on the shared static language object.
            /// </summary>
            public void SetKeywordColour(short group, int rgbColour)
            {
                syntaxLanguage.SetHighlightStyle(STSyntaxLanguage.HighlightStyleType.HighlightKeyword, FromCXPColour(rgbColour));
            }
            public void SetDefaultColour(int rgbColour)
            {
                syntaxLanguage.SetHighlightStyle(STSyntaxLanguage.HighlightStyleType.DefaultStyle, FromCXPColour(rgbColour));
            }
            public void SetCommentColour(int rgbColour)
            {
                syntaxLanguage.SetHighlightStyle(STSyntaxLanguage.HighlightStyleType.HighlightComment, FromCXPColour(rgbColour));
            }
            public void SetStringLiteralColour(int rgbColour)
            {
                syntaxLanguage.SetHighlightStyle(STSyntaxLanguage.HighlightStyleType.HighlightString, FromCXPColour(rgbColour));
            }
            /// <summary>
            /// The colour is stored even when the document is read-only, so a later
            /// SetReadOnly(false) applies it.
            /// </summary>
            public void SetBackgroundColour(int rgbColour)
            {
                normalBackColor = FromCXPColour(rgbColour);
                if (!syntaxEditor.Document.ReadOnly)
                {
                    syntaxEditor.BackColor = normalBackColor;
                }
            }
            /// <summary>
            /// Existing indicators in the error layer are recoloured so lines already highlighted
            /// match the new colours; later HighlightLine calls use the stored values.
            /// </summary>
            public void SetHighlightColour(int crForegroundColour, int crBackgroundColour)
            {
                highlightForeColor = FromCXPColour(crForegroundColour);
                highlightBackColor = FromCXPColour(crBackgroundColour);

                SpanIndicatorLayer errorLayer = syntaxEditor.Document.SpanIndicatorLayers[HIGHLIGHT_ERROR_LAYER_NAME];
                if (errorLayer != null)
                {
                    foreach (CustomSpanIndicator spanIndicator in errorLayer)
                    {
                        spanIndicator.BackColor = highlightBackColor;
                        spanIndicator.ForeColor = highlightForeColor;
                    }
                }
            }
            public void SetReadOnlyColour(int rgbColour)
            {
                readOnlyBackColor = FromCXPColour(rgbColour);
                if (syntaxEditor.Document.ReadOnly)
                {
                    syntaxEditor.BackColor = readOnlyBackColor;
                }
            }
            /// <summary>
            /// Builds a LOGFONT from the host's values and tries Font.FromLogFont; if that throws,
            /// builds a font from the face name, a point size and style flags instead. If both
            /// attempts fail the editor keeps its current font.
            /// </summary>
            public void SetFont(int height, int width, int escapement, int orientation, 
                int weight, short italic, short underline, short strikeOut, short charSet, 
                short outPrecision, short clipPrecision, short quality, short pitchAndFamily,
                string faceName)
            {
                bool font_ok = false;
                System.Drawing.Font aFont = null;

                LOGFONT lfnt = new LOGFONT();
                lfnt.lfHeight = height;
                lfnt.lfWidth = width;
                lfnt.lfEscapement = escapement;
                lfnt.lfOrientation = orientation;
                lfnt.lfWeight = weight;
                lfnt.lfItalic = (byte)italic;
                lfnt.lfUnderline = (byte)underline;
                lfnt.lfStrikeOut = (byte)strikeOut;
                lfnt.lfCharSet = (byte)charSet;
                lfnt.lfOutPrecision = (byte)outPrecision;
                lfnt.lfClipPrecision = (byte)clipPrecision;
                lfnt.lfQuality = (byte)quality;
                lfnt.lfPitchAndFamily = (byte)pitchAndFamily;
                lfnt.lfFaceName = faceName;

                try
                {
                    // The charSet argument is overridden here, just before the first attempt, so
                    // the value copied from the host is not used by FromLogFont.
                    lfnt.lfCharSet = 4;
                    aFont = System.Drawing.Font.FromLogFont(lfnt);
                    font_ok = true;
                }
                catch (Exception e)
                {
                }

                if (!font_ok)
                {
                    try
                    {
                        System.Drawing.FontFamily fetchFontFamily = new System.Drawing.FontFamily(faceName);
                        System.Drawing.FontStyle fetchFontStyle = System.Drawing.FontStyle.Regular;

                        System.Drawing.Graphics graphics = CreateGraphics();
                        // Converts a LOGFONT pixel height to points: for example, height -16 at 96
                        // DPI gives -(-16) * 72 / 96 = 12 points.
                        float pointFontSize = -(float)height * 72f / graphics.DpiY;
                        graphics.Dispose();

                        // A weight of 700 or more becomes bold; italic, strikeout and underline
                        // are on for any non-zero value.
                        if (weight >= 700)
                            fetchFontStyle |= System.Drawing.FontStyle.Bold;

                        if (italic != 0)
                            fetchFontStyle |= System.Drawing.FontStyle.Italic;

                        if (strikeOut != 0)
                            fetchFontStyle |= System.Drawing.FontStyle.Strikeout;

                        if (underline != 0)
                            fetchFontStyle |= System.Drawing.FontStyle.Underline;

                        aFont = new System.Drawing.Font(faceName, pointFontSize, fetchFontStyle);
                    }
                    catch (Exception e)
                    {
                        aFont = null;
                    }
                }

                if (aFont != null)
                {
                    syntaxEditor.Font = aFont;
                }
            }
            public string GetText()
            {
                return syntaxEditor.Text;
            }
            public void SetParentTitle(string title)
            {
                ResourceTools.ApplicationTitle = title;
            }
            /// <summary>
            /// Tries the name as a variable first; function names are renamed only when the
            /// variable rename returns false, because || stops at the first true result.
            /// </summary>
            public bool RenameVariable(string oldName, string newName)
            {
                return syntaxLanguage.RenameVariable(syntaxEditor, oldName, newName, IdentifierTokenType.VariableName) ||
                    syntaxLanguage.RenameVariable(syntaxEditor, oldName, newName, IdentifierTokenType.FunctionName);
            }
            public bool ReferenceVariable(string varName)
            {
                return syntaxLanguage.ReferenceVariable(syntaxEditor, varName, -1, true);
            }
            /// <summary>
            /// Marks a whole document line in the error layer, scrolls it into view and puts the
            /// caret at the line's end. Out-of-range indexes and empty lines do nothing.
            /// </summary>
            public void HighlightLine(long nLine)
            {
                if (nLine < syntaxEditor.Document.Lines.Count && nLine >= 0)
                {
                    TextRange highlightRange = syntaxEditor.Document.Lines[(int)nLine].TextRange;
                    if (highlightRange.Length == 0)
                        return;

                    SpanIndicatorLayer errorLayer = syntaxEditor.Document.SpanIndicatorLayers[SmartSTEditorControl.HIGHLIGHT_ERROR_LAYER_NAME];
                    if (errorLayer == null)
                    {
                        errorLayer = new SpanIndicatorLayer(SmartSTEditorControl.HIGHLIGHT_ERROR_LAYER_NAME, SmartSTEditorControl.HIGHLIGHT_ERROR_LAYER_NUMBER);
                        syntaxEditor.Document.SpanIndicatorLayers.Add(errorLayer);
                    }

                    // A line already covered by an indicator is left alone, so repeated calls for
                    // the same line neither stack indicators nor move the caret again.
                    if (!errorLayer.OverlapsWith(highlightRange))
                    {
                        // Highlight the error line
                        errorLayer.Add(new CustomSpanIndicator(highlightBackColor, highlightForeColor), highlightRange);
                        syntaxEditor.SelectedView.EnsureVisible(highlightRange.FirstOffset, true);
                        syntaxEditor.SelectedView.Selection.TextRange = new TextRange(highlightRange.LastOffset);
                    }
                }
            }
            /// <summary>
            /// Called before every find and on every text change, so error marks last only until
            /// the next edit or search.
            /// </summary>
            public void UnHighlight()
            {
                SpanIndicatorLayer errorLayer = syntaxEditor.Document.SpanIndicatorLayers[HIGHLIGHT_ERROR_LAYER_NAME];
                if (errorLayer != null)
                    errorLayer.Clear();
            }

            /// <summary>
            /// For FVET_ADD the new declaration's name arrives in oldName and newName is ignored;
            /// for FVET_DELETE only oldName is used.
            /// </summary>
            public void EditFBStructDeclaration(int opType, string oldName, string newName, string description, string[] parameters, bool isFB)
            {
                switch ((FBStructAndVariableEditType)opType)
                {
                    case FBStructAndVariableEditType.FVET_ADD:
                        AddFBStructDeclaration(oldName, description, parameters, isFB);
                        break;
                    case FBStructAndVariableEditType.FVET_MODIFY:
                        ModifyFBStructDeclaration(oldName, newName, description, parameters, isFB);
                        break;
                    case FBStructAndVariableEditType.FVET_DELETE:
                        RemoveFBStructDeclaration(oldName);
                        break;
                }
            }
            public void EditVariableDeclaration(int opType, string oldName, string newName, string type, string description, bool isLocal)
            {
                switch ((FBStructAndVariableEditType)opType)
                {
                    case FBStructAndVariableEditType.FVET_ADD:
                        AddVariable(oldName, type, description, isLocal);
                        break;
                    case FBStructAndVariableEditType.FVET_MODIFY:
                        ModifyVariable(oldName, newName, type, description, isLocal);
                        break;
                    case FBStructAndVariableEditType.FVET_DELETE:
                        RemoveVariable(oldName, isLocal);
                        break;
                }
            }
            /// <summary>
            /// After a deactivation only a visible parameter-info tip is hidden. Otherwise a
            /// focused editor is sent a window message, and an unfocused one closes the active form
            /// when it is a PopupControl.
            /// </summary>
            public void CloseIntellSenseList(bool causeByInactivate)
            {
                if (causeByInactivate)
                {
                    if (syntaxEditor.IntelliPrompt.ParameterInfo.Visible)
                        syntaxEditor.IntelliPrompt.ParameterInfo.Hide();
                }
                else
                {
                    if (syntaxEditor.Focused)
                        SendMessage(syntaxEditor.Handle, 0x0100, 27, 0x10001);
                    else
                    {
                        IntPtr activeHwnd = Form.ActiveForm != null ? Form.ActiveForm.Handle : IntPtr.Zero;

                        if (activeHwnd != IntPtr.Zero)
                        {
                            Control activeForm = Control.FromChildHandle(activeHwnd);
                            PopupControl activePopup = null;
                            if ((activePopup = activeForm as PopupControl) != null)
                            {
                                activePopup.Close();
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// True while at least one bookmark indicator exists anywhere in the document.
            /// </summary>
            public bool CanNavigateBookmarks()
            {
                return syntaxEditor.Document.LineIndicators.Contains(BookmarkLineIndicator.DefaultName);
            }
            /// <summary>
            /// Looks at the token at the start of the selection, or at the caret when nothing is
            /// selected, and returns its text only when the STToken reports a valid identifier
            /// type; otherwise returns an empty string.
            /// </summary>
            public string GetSelectedIdentifierName()
            {
                TextStream tokenStream = null;
                if (syntaxEditor.SelectedView.Selection.Length > 0)
                    tokenStream = syntaxEditor.Document.GetTextStream(syntaxEditor.SelectedView.Selection.FirstOffset);
                else
                {
                    tokenStream = syntaxEditor.Document.GetTextStream(syntaxEditor.Caret.Offset);
                    // When the caret sits at the start of a token that is not an identifier, the
                    // preceding token is examined instead.
                    if (tokenStream.Token != null && tokenStream.Token.ID != TokenID.Identifier && tokenStream.IsAtTokenStart)
                       tokenStream.GoToPreviousToken();
                }

                if (tokenStream.Token != null && ((STToken)tokenStream.Token).IsValidIdentifierType)
                    return tokenStream.TokenText;

                return "";
            }
            public void SetAllowDrop(bool allow)
            {
                syntaxEditor.AllowDrop = allow;
            }
            /// <summary>
            /// Indexes at or beyond the document's line count are ignored; the value is applied as
            /// the first visible display line.
            /// </summary>
            public void StartLinePositionScroll(long lineIndex)
            {
                if (lineIndex < syntaxEditor.Document.Lines.Count)
                    syntaxEditor.SelectedView.FirstVisibleDisplayLineIndex = (int)lineIndex;
            }
            public int GetFirstVisibleLine()
            {
                return syntaxEditor.SelectedView.FirstVisibleDisplayLineIndex;
            }
            /// <summary>
            /// Shows two panes split horizontally, or a single pane.
            /// </summary>
            public void SetSplitterVisible(bool visible)
            {
                syntaxEditor.SplitType = visible ? SyntaxEditorSplitType.DualHorizontal : SyntaxEditorSplitType.None;
            }
            /// <summary>
            /// A read-only document never counts as in-place editing. Otherwise the answer is
            /// either editor focus alone or, when onlyCheckEditor is false, whether the active
            /// form's handle is the editor's or belongs to a PopupControl.
            /// </summary>
            public bool IsInPlaceEdit(bool onlyCheckEditor)
            {
                //check whether ReadOlnly
                if (syntaxEditor.Document.ReadOnly)
                    return false;

                if (onlyCheckEditor)
                    return syntaxEditor.Focused;

                //check whether focus is on editor or not.
                IntPtr activeHwnd = Form.ActiveForm != null ? Form.ActiveForm.Handle : IntPtr.Zero;

                if (activeHwnd != IntPtr.Zero)
                {
                    Control activeForm = Control.FromChildHandle(activeHwnd);
                    return (activeHwnd == syntaxEditor.Handle || activeForm is PopupControl);
                }

                return false;
            }
            /// <summary>
            /// Searches one line, or the whole document when lineIndex is negative, for a
            /// case-sensitive whole-word match. With onlyVarName the search goes to
            /// ReferenceVariable with the index as given, matching the -1 that ReferenceVariable
            /// above passes. Indexes at or past the line count return false.
            /// </summary>
            public bool FindInLine(long lineIndex, string findText, bool onlyVarName)
            {
                bool found = false;
                if (lineIndex < syntaxEditor.Document.Lines.Count)
                {
                    if (onlyVarName)
                    {
                        found = syntaxLanguage.ReferenceVariable(syntaxEditor, findText, (int)lineIndex, true);
                    }
                    else
                    {
                        FindReplaceOptions basicoptions = new FindReplaceOptions();
                        basicoptions.FindText = findText;
                        basicoptions.SearchHiddenText = true;
                        basicoptions.SearchInSelection = (lineIndex >= 0);
                        basicoptions.MatchCase = true;
                        basicoptions.MatchWholeWord = true;
                        // The search range comes from editor state, so this moves the caret to the
                        // document start or selects the target line as a side effect.
                        if (lineIndex < 0)
                            syntaxEditor.Caret.Offset = 0;
                        else
                            syntaxEditor.SelectedView.Selection.TextRange = syntaxEditor.Document.Lines[(int)lineIndex].TextRange;

                        found = (syntaxEditor.SelectedView.FindReplace.Find(basicoptions).Count > 0);
                    }
                }
                return found;
            }
            /// <summary>
            /// A negative lineIndex replaces every case-sensitive whole-word match in the document
            /// without changing the selection; a valid index replaces only within that line. An
            /// index at or past the line count returns false and changes nothing.
            /// </summary>
            public bool ReplaceInLine(long lineIndex, string findText, string replaceText)
            {
                FindReplaceOptions basicoptions = new FindReplaceOptions();

                basicoptions.FindText = findText;
                basicoptions.ReplaceText = replaceText;
                basicoptions.SearchHiddenText = true;
                basicoptions.SearchInSelection = false;
                basicoptions.MatchCase = true;
                basicoptions.MatchWholeWord = true;
                bool replaced = false;
                if (lineIndex < 0)
                {
                    basicoptions.ChangeSelection = false;
                    replaced = syntaxEditor.SelectedView.FindReplace.ReplaceAll(basicoptions).ReplaceOccurred;
                }
                else if (lineIndex < syntaxEditor.Document.Lines.Count)
                {
                    int caret = syntaxEditor.Caret.Offset;

                    syntaxEditor.SelectedView.Selection.TextRange = syntaxEditor.Document.Lines[(int)lineIndex].TextRange;
                    basicoptions.SearchInSelection = true;
                    replaced = syntaxEditor.SelectedView.FindReplace.ReplaceAll(basicoptions).ReplaceOccurred;

                    // ReplaceAll can shorten the document, so the saved caret is clamped. For
                    // example, a caret at 120 in a document that shrinks to 100 characters goes to
                    // 100, the document end.
                    syntaxEditor.Caret.Offset = caret > syntaxEditor.Document.Length ? syntaxEditor.Document.Length : caret;
                }

                return replaced;
            }

            /// <summary>
            /// If a declaration with this name already exists it is updated in place through
            /// ModifyFBStructDeclaration, so adding a duplicate name never creates a second entry.
            /// </summary>
            private void AddFBStructDeclaration(string name, string description, string[] parameters, bool isFB)
            {
                SmartSTEditor.STLanguage.ExternalEntities.FBStructDeclaration modifiedFBStructDeclarationRef = 
                    stContext.GetFBStructDeclaration(name);
                if (modifiedFBStructDeclarationRef != null)
                {
                    ModifyFBStructDeclaration(modifiedFBStructDeclarationRef.Name, name, description, parameters, isFB);
                    return;
                }

                SmartSTEditor.STLanguage.ExternalEntities.FBStructDeclaration newFBStructDeclaration = 
                    new SmartSTEditor.STLanguage.ExternalEntities.FBStructDeclaration(isFB, name, description);

                string type, memberName, input;
                int leftPos;
                leftPos = -1;
                input = "";
                memberName = "";
                type = "";
                // Each entry is split at commas into type, member name and the rest:
                // "INT,count,loop counter" gives type INT, member count and rest "loop counter";
                // "BOOL,flag" gives type BOOL, member flag and an empty rest. Each entry needs a
                // comma after the type.
                foreach (var param in parameters)
                {
                    input = param;
                    leftPos = input.IndexOf(',');
                    type = input.Substring(0, leftPos);
                    input = input.Remove(0, leftPos + 1);
                    leftPos = input.IndexOf(',');
                    if (leftPos != -1)
                    {
                        memberName = input.Substring(0, leftPos);
                        input = input.Remove(0, leftPos + 1);
                    }
                    else
                    {
                        memberName = input;
                        input = "";
                    }
                    newFBStructDeclaration.AddParameter(type, memberName, input);
                }

                stContext.AddFBStructDeclaration(newFBStructDeclaration);
            }
            private void RemoveFBStructDeclaration(string name)
            {
                stContext.RemoveFBStructDeclaration(name);
            }
            /// <summary>
            /// A rename is done as remove-then-add followed by stContext.FBStructModified with both
            /// names; the add step itself updates in place if newName already exists. With an
            /// unchanged name the declaration object is kept, its description replaced and its
            /// parameter list rebuilt from scratch.
            /// </summary>
            private void ModifyFBStructDeclaration(string oldName, string newName, string description, string[] parameters, bool isFB)
            {
                if (oldName.CompareTo(newName) != 0)
                {
                    RemoveFBStructDeclaration(oldName);
                    AddFBStructDeclaration(newName, description, parameters, isFB);

                    stContext.FBStructModified(oldName, newName);

                    return;
                }

                SmartSTEditor.STLanguage.ExternalEntities.FBStructDeclaration modifiedFBStructDeclarationRef = 
                    stContext.GetFBStructDeclaration(oldName);
                if (modifiedFBStructDeclarationRef != null)
                {
                    modifiedFBStructDeclarationRef.Description = description;
                    // Parameters are cleared before re-adding so the result matches the new array
                    // exactly instead of appending to the old list.
                    modifiedFBStructDeclarationRef.ResetParameters();

                    string type, memberName, input;
                    int leftPos;
                    leftPos = -1;
                    input = "";
                    memberName = "";
                    type = "";
                    // Same comma parsing as in AddFBStructDeclaration: type up to the first comma,
                    // member name up to the next one, remainder as the third value.
                    foreach (var param in parameters)
                    {
                        input = param;
                        leftPos = input.IndexOf(',');
                        type = input.Substring(0, leftPos);
                        input = input.Remove(0, leftPos + 1);
                        leftPos = input.IndexOf(',');
                        if (leftPos != -1) // historical problem.
                        {
                            memberName = input.Substring(0, leftPos);
                            input = input.Remove(0, leftPos + 1);
                        }
                        else
                        {
                            memberName = input;
                            input = "";
                        }
                            
                        modifiedFBStructDeclarationRef.AddParameter(type, memberName, input);
                    }
                }
            }
            private void AddVariable(string varName, string varType, string varDescription, bool isLocal)
            {
                stContext.AddVariable(new SmartSTEditor.STLanguage.ExternalEntities.Variable(varName, varType, varDescription, isLocal));
            }
            private void RemoveVariable(string name, bool isLocal)
            {
                stContext.RemoveVariable(name, isLocal);
            }
            /// <summary>
            /// A rename is a remove followed by an add in the same scope. With an unchanged name
            /// the existing object is updated in place, then the context is asked to reset its item
            /// description for that name.
            /// </summary>
            private void ModifyVariable(string oldName, string newName, string type, string description, bool isLocal)
            {
                if (oldName.CompareTo(newName) != 0)
                {
                    RemoveVariable(oldName, isLocal);
                    AddVariable(newName, type, description, isLocal);
                    return;
                }

                SmartSTEditor.STLanguage.ExternalEntities.Variable modifiedVariableRef = 
                    stContext.GetVariable(oldName, isLocal);
                if (modifiedVariableRef != null)
                {
                    modifiedVariableRef.Type = type;
                    modifiedVariableRef.Description = description;
                    stContext.ResetVariableItemDescription(oldName);
                }
            }

            private void OnPreviousBookmark()
            {
                syntaxEditor.SelectedView.GotoPreviousLineIndicator(BookmarkLineIndicator.DefaultName);
            }
            private void OnNextBookmark()
            {
                syntaxEditor.SelectedView.GotoNextLineIndicator(BookmarkLineIndicator.DefaultName);
            }
            /// <summary>
            /// Toggles only the bookmark indicator on the caret's line; other indicators on that
            /// line are untouched.
            /// </summary>
            private void OnToggleBookmark()
            {
                if (syntaxEditor.SelectedView.CurrentDocumentLine.LineIndicators.Contains(BookmarkLineIndicator.DefaultName))
                    syntaxEditor.SelectedView.CurrentDocumentLine.LineIndicators.Clear(BookmarkLineIndicator.DefaultName);
                else
                    syntaxEditor.Document.LineIndicators.Add(new BookmarkLineIndicator(), syntaxEditor.Caret.DocumentPosition.Line);
            }
            private void OnClearBookmarks()
            {
                syntaxEditor.Document.LineIndicators.Clear(BookmarkLineIndicator.DefaultName);
            }
            /// <summary>
            /// A selection is wrapped in the comment markers. With no selection the whole current
            /// line is wrapped, and the caret moves right by 2 to stay on the same character: a
            /// caret at offset 40 ends at 42, behind the two inserted characters.
            /// </summary>
            private void OnCommentSelection()
            {
                if (!syntaxEditor.SelectedView.Selection.IsZeroLength)
                    syntaxEditor.SelectedView.InsertSurroundingText(DocumentModificationType.Other, "(*", "*)", true);
                else
                {
                    if (!syntaxEditor.Document.ReadOnly)
                    {
                        int curr = syntaxEditor.Caret.Offset;
                        syntaxEditor.SelectedView.CurrentDocumentLine.Text = string.Format("(*{0}*)", syntaxEditor.SelectedView.CurrentDocumentLine.Text);
                        syntaxEditor.Caret.Offset = curr + 2;
                    }
                }
            }
            /// <summary>
            /// Removes the "(*" and "*)" markers of one comment token that the selection or caret
            /// touches. The token text is replaced by its inner part (start + 2 to end - 2), then
            /// the selection is shifted by the number of marker characters that came before each of
            /// its ends.
            /// </summary>
            private void OnUncommentSelection()
            {
                if (syntaxEditor.Document.ReadOnly)
                    return;

                int length = syntaxEditor.SelectedView.Selection.Length;
                TextStream tokenStream = syntaxEditor.Document.GetTextStream(syntaxEditor.SelectedView.Selection.FirstOffset);
                IToken token = tokenStream.Token;
                // When the selection does not start in a comment, the comment must hold the
                // selection's end instead, and a selection ending exactly at that comment's start
                // does not count.
                if (token.ID != TokenID.Comment)
                {
                    if (length == 0) 
                        return;
                    tokenStream = syntaxEditor.Document.GetTextStream(syntaxEditor.SelectedView.Selection.LastOffset);
                    token = tokenStream.Token;
                    if (token.ID != TokenID.Comment || syntaxEditor.SelectedView.Selection.LastOffset == token.StartOffset) 
                        return;
                }
                else
                {
                    // A selection starting right at the comment's start must lie within the token;
                    // an empty selection there returns without change.
                    if (syntaxEditor.SelectedView.Selection.FirstOffset == token.StartOffset)
                    {
                        if (syntaxEditor.SelectedView.Selection.LastOffset > token.EndOffset || length == 0) 
                            return;
                    }
                }

                TextRange newTextRange = syntaxEditor.SelectedView.Selection.TextRange;
                // Start shift: 0 at or before the token start, 1 just after "(", 3 just before the
                // final ")", else 2. End shift: 4 at or past the token end, 3 just before ")", 1
                // just after "(", else 2. Example: "(*abc*)" at 10-17 with "abc" selected (12-15)
                // gives shifts 2 and 2, so the new selection 10-13 still covers "abc".
                int startDelLength = 2;
                if (length > 0)
                {
                    int diff = newTextRange.FirstOffset - token.StartOffset;
                    if (diff == 1)
                        startDelLength = 1;
                    else if (diff < 1)
                        startDelLength = 0;
                    else if (newTextRange.FirstOffset == token.EndOffset - 1)
                        startDelLength = 3;

                    diff = token.EndOffset - newTextRange.LastOffset;
                    int endDelLength = 4;
                    if (diff == 1)
                        endDelLength = 3;
                    else if (diff > 1)
                    {
                        if (newTextRange.LastOffset == token.StartOffset + 1)
                            endDelLength = 1;
                        else
                            endDelLength = 2;
                    }

                    newTextRange = new TextRange(newTextRange.FirstOffset - startDelLength, newTextRange.LastOffset - endDelLength);
                }
                else
                {
                    // For a caret, the same start rule applies: a caret at 13 in "(*abc*)" at
                    // offset 10 shifts by 2 to 11, still between "a" and "b".
                    if (newTextRange.StartOffset < token.StartOffset + 1)
                        startDelLength = 1;
                    else if (newTextRange.StartOffset > token.EndOffset - 1)
                        startDelLength = 3;
                    newTextRange = new TextRange(newTextRange.StartOffset - startDelLength, newTextRange.StartOffset - startDelLength);
                }
                syntaxEditor.Document.ReplaceText(DocumentModificationType.Unindent, token.TextRange, syntaxEditor.Document.GetSubstring(new TextRange(token.StartOffset + 2, token.EndOffset - 2)));
                syntaxEditor.SelectedView.Selection.TextRange = newTextRange;
            }
            /// <summary>
            /// Existing error marks are cleared first. The dialog and FindNext share the
            /// findReplaceOptions field, so FindNext repeats the last dialog search; with empty
            /// find text it does nothing.
            /// </summary>
            private void OnFindReplace(bool onlyFind, bool showDialog)
            {
                UnHighlight();
                if (showDialog)
                {
                    new FindReplaceForm(onlyFind, syntaxEditor, findReplaceOptions).ShowDialog(syntaxEditor);
                }
                else
                {
                    if (findReplaceOptions.FindText.Length > 0)
                        syntaxEditor.SelectedView.FindReplace.Find(findReplaceOptions);
                }
            }
            private void OnInsertCodeSnippet()
            {
                syntaxEditor.IntelliPrompt.CodeSnippets.ShowInsertSnippetPopup(syntaxEditor.Caret.Offset, ResourceTools.GetResourceString("CodeSnippets"), CommonStaticMembersForIntelliPrompt.AllSTCodeSnippets, CodeSnippetTypes.Expansion);
            }

            /// <summary>
            /// Unpacks a colour int with red in the low byte, green in the next, blue in the third;
            /// the top byte is ignored. Example: 0x00FF8040 gives red 64, green 128, blue 255.
            /// </summary>
            private static System.Drawing.Color FromCXPColour(int colour)
            {
                int r = colour & 0xff;
                int g = (colour & 0xff00) >> 8;
                int b = (colour & 0xff0000) >> 16;
                return System.Drawing.Color.FromArgb(r, g, b);
            }

            /// <summary>
            /// This function reads the current culture ID of the environment.
            /// </summary>
            void ReadCultureUISetting()
            {
                try
                {
                    // If the registry key or value is absent, the LCID defaults to 9. An LCID that
                    // CultureInfo rejects leaves the thread's UI culture as it was.
                    int LCID = 9;  //English
                    // OpenSubKey only reads the key, so no rights to write under LocalMachine are
                    // needed; it returns null when the key does not exist.
                    RegistryKey cultureKey = Registry.LocalMachine.OpenSubKey("Software\\Omron\\CX-Programmer\\SFCEditorControl");
                    // The registry value is cast to int, so a stored value of another type throws
                    // and is swallowed by the catch, leaving the UI culture unchanged.
                    if (cultureKey != null)
                    {
                        LCID = (int)cultureKey.GetValue("CurrentUICultureLCID", LCID);
                        cultureKey.Close();
                    }

                    Thread.CurrentThread.CurrentUICulture = new CultureInfo(LCID);
                }
                catch (Exception ex)
                { }
            }

            /// <summary>
            /// These events carry editor activity to the host; each is raised only when something
            /// is subscribed, so a host without handlers gets no callbacks.
            /// </summary>
            public event DisplayModifiedEventHandler DisplayModifiedCallback;
            public event SelectionChangedEventHandler SelectionChangedCallback;
            public event ScanUnknownIdentifierEventHandler ScanUnknownIdentifierCallback;
            public event UpdateEditCommandsEventHandler UpdateEditCommandsCallback;
            public event OpenHelpEventHandler OpenHelpCallback;
            public event ShowFBInstanceEventHandler ShowFBInstanceCallback;
            public event DisplayModifiedEventHandler RedrawCtrlCallback;

            /// <summary>
            /// Forwards the display caret's line and character column, not offsets.
            /// </summary>
            private void syntaxEditor_SelectionChanged(object sender, SelectionEventArgs e)
            {
                if (SelectionChangedCallback != null)
                    SelectionChangedCallback.Invoke(e.DisplayCaretDocumentPosition.Line, e.DisplayCaretCharacterColumn);
            }

            /// <summary>
            /// Any text change removes error-line marks before the host is told the content
            /// changed.
            /// </summary>
            private void syntaxEditor_TextChanged(object sender, EventArgs e)
            {
                // Update highlight information
                UnHighlight();

                if ( DisplayModifiedCallback != null )
                    DisplayModifiedCallback.Invoke();
            }

            /// <summary>
            /// Only drag-and-drop is altered; clipboard pastes, with no DragEventArgs, pass through
            /// unchanged. Dropped text holding a tab is cut at the first tab: "Var1\tINT\tnote" is
            /// inserted as "Var1".
            /// </summary>
            private void syntaxEditor_PasteDragDrop(object sender, PasteDragDropEventArgs e)
            {
                if (e.DragEventArgs == null)	//copy & paste
                    return;

                if (e.DataObject.GetDataPresent(typeof(System.String)))
                {
                    // Get the dropped text
                    string droppedText = e.DataObject.GetData(typeof(string)).ToString();

                    // See if it is an FBL tree item
                    const char delimiterChar = '\t';
                    int delimiterCharPos = droppedText.IndexOf(delimiterChar);
                    if (delimiterCharPos >= 0)
                    {
                        // Delimiter char found, use the first part only
                        e.Text = droppedText.Substring(0, delimiterCharPos);
                    }
                }
            }

            /// <summary>
            /// Sends the active smart tag's key to the host, then hides the tag; nothing happens
            /// when there is no active tag or no subscriber.
            /// </summary>
            private void syntaxEditor_IntelliPromptSmartTagClicked(object sender, EventArgs e)
            {
                if (ScanUnknownIdentifierCallback != null && syntaxEditor.IntelliPrompt.SmartTag.ActiveSmartTag != null)
                {
                    ScanUnknownIdentifierCallback.Invoke(syntaxEditor.IntelliPrompt.SmartTag.ActiveSmartTag.Key);
                    syntaxEditor.IntelliPrompt.SmartTag.Hide();
                }
            }

            /// <summary>
            /// The host fills enabledStatus by reference; any non-zero value enables the editing
            /// items. Copy, Find, Go To Line, bookmarks and Help are not gated. With no subscriber
            /// the editing items keep their current state.
            /// </summary>
            private void syntaxEditorContextMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
            {
                if (UpdateEditCommandsCallback != null)
                {
                    int enabledStatus = 0;
                    UpdateEditCommandsCallback.Invoke(ref enabledStatus);

                    cmiCut.Enabled =
                    cmiPaste.Enabled =
                    cmiReplace.Enabled =
                    cmiComment.Enabled =
                    cmiUncomment.Enabled =
                    cmiIndent.Enabled =
                    cmiOutdent.Enabled =
                    cmiInsertCodeSnippets.Enabled = Convert.ToBoolean(enabledStatus);
                }

                // The FB instance name found at the selection is kept in the item's Tag so the
                // click handler can send it without looking it up again; null disables the item.
                string fbInstanceName = syntaxLanguage.SelectedFBInstance(syntaxEditor);
                cmiToLowerLayer.Enabled = (fbInstanceName != null);
                cmiToLowerLayer.Tag = fbInstanceName;
           }

            private void cmiToLowerLayer_Click(object sender, EventArgs e)
            {
                String fbInstanceName = cmiToLowerLayer.Tag as String;
                if (fbInstanceName != null && ShowFBInstanceCallback != null)
                {
                    ShowFBInstanceCallback.Invoke(fbInstanceName);
                }
            }

            /// <summary>
            /// Dispatches on the string Tags set in InitializeComponent. Items without a string
            /// Tag, such as cmiToLowerLayer, return here and rely on their own Click handlers.
            /// </summary>
            private void syntaxEditorContextMenu_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
            {
                String tagKey = e.ClickedItem.Tag as String;
                if (tagKey == null)
                    return;

                switch (tagKey)
                {
                    case "Cut":
                        PerformOp(OperationType.Cut);
                        break;
                    case "Copy":
                        PerformOp(OperationType.Copy);
                        break;
                    case "Paste":
                        PerformOp(OperationType.Paste);
                        break;
                    case "Find":
                        PerformOp(OperationType.Find);
                        break;
                    case "Replace":
                        PerformOp(OperationType.FindReplace);
                        break;
                    case "Comment":
                        PerformOp(OperationType.CommentSel);
                        break;
                    case "Uncomment":
                        PerformOp(OperationType.UnCommentSel);
                        break;
                    case "Indent":
                        PerformOp(OperationType.IndentSel);
                        break;
                    case "Outdent":
                        PerformOp(OperationType.OutdentSel);
                        break;
                    case "BookmarkToggle":
                        PerformOp(OperationType.BookmarkToggle);
                        break;
                    case "InsertCodeSnippets":
                        PerformOp(OperationType.InsertCodeSnippet);
                        break;
                    case "GotoLine":
                        PerformOp(OperationType.Goto);
                        break;
                    case "Help":
                        if (OpenHelpCallback != null)
                            OpenHelpCallback.Invoke();
                        break;
                    default:
                        break;
                }
            }

            /// <summary>
            /// Tells the host through RedrawCtrlCallback when a member list closes.
            /// </summary>
            private void syntaxEditor_IntelliPromptMemberListClosed(object sender, System.ComponentModel.CancelEventArgs e)
            {
                if (RedrawCtrlCallback != null)
                    RedrawCtrlCallback.Invoke();
            }

            public event EventHandler EditorUserInterfaceUpdate;
            /// <summary>
            /// Re-raises the editor's event with the editor as sender, not this control.
            /// </summary>
            private void syntaxEditor_UserInterfaceUpdate(object sender, EventArgs e)
            {
                if ( EditorUserInterfaceUpdate != null )
                    EditorUserInterfaceUpdate(sender, e);
            }

            /// <summary>
            /// Give the host direct access to the inner editor and its document, bypassing the COM
            /// methods above.
            /// </summary>
            public Document EditorDocument
            {
                get
                {
                    return syntaxEditor.Document;
                }
            }

            public ActiproSoftware.SyntaxEditor.SyntaxEditor SyntaxEditor
            {
                get
                {
                    return syntaxEditor;
                }
            }

            /// <summary> 
            /// Clean up any resources being used.
            /// </summary>
            protected override void Dispose( bool disposing )
            {
                if ( disposing )
                {
                    if(components != null)
                    {
                        components.Dispose();
                    }
                }
                base.Dispose( disposing );
            }

            #region Component Designer generated code
            /// <summary> 
            /// Required method for Designer support - do not modify 
            /// the contents of this method with the code editor.
            /// </summary>
            private void InitializeComponent()
            {
                this.components = new System.ComponentModel.Container();
                Document document1 = new Document();
                System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SmartSTEditorControl));
                this.syntaxEditor = new ActiproSoftware.SyntaxEditor.SyntaxEditor();
                this.syntaxEditorContextMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
                this.cmiGoToLine = new System.Windows.Forms.ToolStripMenuItem();
                this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
                this.cmiToLowerLayer = new System.Windows.Forms.ToolStripMenuItem();
                this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
                this.cmiCut = new System.Windows.Forms.ToolStripMenuItem();
                this.cmiCopy = new System.Windows.Forms.ToolStripMenuItem();
                this.cmiPaste = new System.Windows.Forms.ToolStripMenuItem();
                this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
                this.cmiFind = new System.Windows.Forms.ToolStripMenuItem();
                this.cmiReplace = new System.Windows.Forms.ToolStripMenuItem();
                this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
                this.cmiInsertCodeSnippets = new System.Windows.Forms.ToolStripMenuItem();
                this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
                this.cmiComment = new System.Windows.Forms.ToolStripMenuItem();
                this.cmiUncomment = new System.Windows.Forms.ToolStripMenuItem();
                this.cmiIndent = new System.Windows.Forms.ToolStripMenuItem();
                this.cmiOutdent = new System.Windows.Forms.ToolStripMenuItem();
                this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
                this.cmiBookmarkToggle = new System.Windows.Forms.ToolStripMenuItem();
                this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
                this.cmiHelp = new System.Windows.Forms.ToolStripMenuItem();
                this.syntaxEditorContextMenu.SuspendLayout();
                this.SuspendLayout();
                // 
                // syntaxEditor
                // 
                this.syntaxEditor.AllowDrag = false;
                this.syntaxEditor.AllowDrop = true;
                this.syntaxEditor.AutoReplaceTriggersEnabled = false;
                this.syntaxEditor.ContextMenuStrip = this.syntaxEditorContextMenu;
                this.syntaxEditor.CutCopyDragWithRtf = false;
                this.syntaxEditor.DefaultContextMenuEnabled = false;
                resources.ApplyResources(this.syntaxEditor, "syntaxEditor");
                document1.Outlining.Mode = ActiproSoftware.SyntaxEditor.OutliningMode.Automatic;
                this.syntaxEditor.Document = document1;
                this.syntaxEditor.IndentationGuidesVisible = false;
                this.syntaxEditor.IntelliPrompt.ParameterInfo.HideOnParentFormDeactivate = true;
                this.syntaxEditor.IntelliPrompt.QuickInfo.HideOnParentFormDeactivate = true;
                this.syntaxEditor.LineNumberMarginVisible = true;
                this.syntaxEditor.LineNumberMarginWidth = 30;
                this.syntaxEditor.Name = "syntaxEditor";
                this.syntaxEditor.PrintSettings.DocumentTitle = "CX-Programmer ST";
                this.syntaxEditor.ScrollPastDocumentEnd = true;
                this.syntaxEditor.SplitType = ActiproSoftware.SyntaxEditor.SyntaxEditorSplitType.None;
                this.syntaxEditor.UserInterfaceUpdate += new System.EventHandler(this.syntaxEditor_UserInterfaceUpdate);
                this.syntaxEditor.TextChanged += new System.EventHandler(this.syntaxEditor_TextChanged);
                this.syntaxEditor.SelectionChanged += new ActiproSoftware.SyntaxEditor.SelectionEventHandler(this.syntaxEditor_SelectionChanged);
                this.syntaxEditor.PasteDragDrop += new ActiproSoftware.SyntaxEditor.PasteDragDropEventHandler(this.syntaxEditor_PasteDragDrop);
                this.syntaxEditor.IntelliPromptSmartTagClicked += new System.EventHandler(this.syntaxEditor_IntelliPromptSmartTagClicked);
                this.syntaxEditor.IntelliPromptMemberListClosed += new System.ComponentModel.CancelEventHandler(this.syntaxEditor_IntelliPromptMemberListClosed);
                // 
                // syntaxEditorContextMenu
                // 
                this.syntaxEditorContextMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmiGoToLine,
            this.toolStripSeparator7,
            this.cmiToLowerLayer,
            this.toolStripSeparator1,
            this.cmiCut,
            this.cmiCopy,
            this.cmiPaste,
            this.toolStripSeparator2,
            this.cmiFind,
            this.cmiReplace,
            this.toolStripSeparator3,
            this.cmiInsertCodeSnippets,
            this.toolStripSeparator6,
            this.cmiComment,
            this.cmiUncomment,
            this.cmiIndent,
            this.cmiOutdent,
            this.toolStripSeparator4,
            this.cmiBookmarkToggle,
            this.toolStripSeparator5,
            this.cmiHelp});
                this.syntaxEditorContextMenu.Name = "syntaxEditorContextMenu";
                this.syntaxEditorContextMenu.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
                this.syntaxEditorContextMenu.ShowItemToolTips = false;
                resources.ApplyResources(this.syntaxEditorContextMenu, "syntaxEditorContextMenu");
                this.syntaxEditorContextMenu.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.syntaxEditorContextMenu_ItemClicked);
                this.syntaxEditorContextMenu.Opening += new System.ComponentModel.CancelEventHandler(this.syntaxEditorContextMenu_Opening);
                // 
                // cmiGoToLine
                // 
                this.cmiGoToLine.Name = "cmiGoToLine";
                resources.ApplyResources(this.cmiGoToLine, "cmiGoToLine");
                this.cmiGoToLine.Tag = "GotoLine";
                // 
                // toolStripSeparator7
                // 
                this.toolStripSeparator7.Name = "toolStripSeparator7";
                resources.ApplyResources(this.toolStripSeparator7, "toolStripSeparator7");
                // 
                // cmiToLowerLayer
                // 
                this.cmiToLowerLayer.Name = "cmiToLowerLayer";
                resources.ApplyResources(this.cmiToLowerLayer, "cmiToLowerLayer");
                this.cmiToLowerLayer.Click += new System.EventHandler(this.cmiToLowerLayer_Click);
                // 
                // toolStripSeparator1
                // 
                this.toolStripSeparator1.Name = "toolStripSeparator1";
                resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
                // 
                // cmiCut
                // 
                this.cmiCut.Name = "cmiCut";
                resources.ApplyResources(this.cmiCut, "cmiCut");
                this.cmiCut.Tag = "Cut";
                // 
                // cmiCopy
                // 
                this.cmiCopy.Name = "cmiCopy";
                resources.ApplyResources(this.cmiCopy, "cmiCopy");
                this.cmiCopy.Tag = "Copy";
                // 
                // cmiPaste
                // 
                this.cmiPaste.Name = "cmiPaste";
                resources.ApplyResources(this.cmiPaste, "cmiPaste");
                this.cmiPaste.Tag = "Paste";
                // 
                // toolStripSeparator2
                // 
                this.toolStripSeparator2.Name = "toolStripSeparator2";
                resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
                // 
                // cmiFind
                // 
                this.cmiFind.Name = "cmiFind";
                resources.ApplyResources(this.cmiFind, "cmiFind");
                this.cmiFind.Tag = "Find";
                // 
                // cmiReplace
                // 
                this.cmiReplace.Name = "cmiReplace";
                resources.ApplyResources(this.cmiReplace, "cmiReplace");
                this.cmiReplace.Tag = "Replace";
                // 
                // toolStripSeparator3
                // 
                this.toolStripSeparator3.Name = "toolStripSeparator3";
                resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
                // 
                // cmiInsertCodeSnippets
                // 
                this.cmiInsertCodeSnippets.Name = "cmiInsertCodeSnippets";
                resources.ApplyResources(this.cmiInsertCodeSnippets, "cmiInsertCodeSnippets");
                this.cmiInsertCodeSnippets.Tag = "InsertCodeSnippets";
                // 
                // toolStripSeparator6
                // 
                this.toolStripSeparator6.Name = "toolStripSeparator6";
                resources.ApplyResources(this.toolStripSeparator6, "toolStripSeparator6");
                // 
                // cmiComment
                // 
                this.cmiComment.Name = "cmiComment";
                resources.ApplyResources(this.cmiComment, "cmiComment");
                this.cmiComment.Tag = "Comment";
                // 
                // cmiUncomment
                // 
                this.cmiUncomment.Name = "cmiUncomment";
                resources.ApplyResources(this.cmiUncomment, "cmiUncomment");
                this.cmiUncomment.Tag = "Uncomment";
                // 
                // cmiIndent
                // 
                this.cmiIndent.Name = "cmiIndent";
                resources.ApplyResources(this.cmiIndent, "cmiIndent");
                this.cmiIndent.Tag = "Indent";
                // 
                // cmiOutdent
                // 
                this.cmiOutdent.Name = "cmiOutdent";
                resources.ApplyResources(this.cmiOutdent, "cmiOutdent");
                this.cmiOutdent.Tag = "Outdent";
                // 
                // toolStripSeparator4
                // 
                this.toolStripSeparator4.Name = "toolStripSeparator4";
                resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
                // 
                // cmiBookmarkToggle
                // 
                this.cmiBookmarkToggle.Name = "cmiBookmarkToggle";
                resources.ApplyResources(this.cmiBookmarkToggle, "cmiBookmarkToggle");
                this.cmiBookmarkToggle.Tag = "BookmarkToggle";
                // 
                // toolStripSeparator5
                // 
                this.toolStripSeparator5.Name = "toolStripSeparator5";
                resources.ApplyResources(this.toolStripSeparator5, "toolStripSeparator5");
                // 
                // cmiHelp
                // 
                this.cmiHelp.Name = "cmiHelp";
                resources.ApplyResources(this.cmiHelp, "cmiHelp");
                this.cmiHelp.Tag = "Help";
                // 
                // SmartSTEditorControl
                // 
                resources.ApplyResources(this, "$this");
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
                this.Controls.Add(this.syntaxEditor);
                this.Name = "SmartSTEditorControl";
                this.syntaxEditorContextMenu.ResumeLayout(false);
                this.ResumeLayout(false);

            }
            #endregion

            private System.ComponentModel.IContainer components;
            /// <summary>
            /// The one editor that every public method and handler works on; it is created in
            /// InitializeComponent and stays for the control's lifetime.
            /// </summary>
            private ActiproSoftware.SyntaxEditor.SyntaxEditor syntaxEditor;
            private System.Windows.Forms.ContextMenuStrip syntaxEditorContextMenu;
            /// <summary>
            /// Its Tag holds the FB instance name chosen when the context menu last opened, or
            /// null.
            /// </summary>
            private System.Windows.Forms.ToolStripMenuItem cmiToLowerLayer;
            private System.Windows.Forms.ToolStripMenuItem cmiCut;
            private System.Windows.Forms.ToolStripMenuItem cmiCopy;
            private System.Windows.Forms.ToolStripMenuItem cmiPaste;
            private System.Windows.Forms.ToolStripMenuItem cmiFind;
            private System.Windows.Forms.ToolStripMenuItem cmiReplace;
            private System.Windows.Forms.ToolStripMenuItem cmiComment;
            private System.Windows.Forms.ToolStripMenuItem cmiUncomment;
            private System.Windows.Forms.ToolStripMenuItem cmiIndent;
            private System.Windows.Forms.ToolStripMenuItem cmiOutdent;
            private System.Windows.Forms.ToolStripMenuItem cmiHelp;
            private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
            private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
            private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
            private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
            private System.Windows.Forms.ToolStripMenuItem cmiInsertCodeSnippets;
            private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
            private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
            private System.Windows.Forms.ToolStripMenuItem cmiBookmarkToggle;
            private System.Windows.Forms.ToolStripMenuItem cmiGoToLine;
            private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
    }
}
