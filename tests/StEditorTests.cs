/*
 * Drives the ST editor control through StHost: each test starts a window with a six-line program
 * and a symbols file, both in temporary files, and Dispose stops it again. Keys reach the editor
 * by invoking its protected OnKeyDown and OnKeyPress through reflection, so the editor's own key
 * handlers run as they do for real typing, and private fields such as tips, menus and dialog
 * controls are read the same way. Dialogs opened by an operation are driven and closed through
 * Dialogs.Answering. The tests cover text operations, colours, IntelliPrompt lists and tips,
 * symbol edits from the host, search, bookmarks, indenting and error marks.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ActiproSoftware.SyntaxEditor;
using Example;
using SmartSTEditor;
using SmartSTEditor.STLanguage.ExternalEntities;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The ST editor control's jobs, driven the way the start program joins it: a window from
    /// StHost with a program and a symbols file; keys go through the editor's key handlers.
    /// </summary>
    public class StEditorTests : IDisposable
    {
        /// <summary>
        /// Line indexes used below: 0 the comment, 1 the IF, 2 the indented assignment, 3 END_IF, 4
        /// the timer call and 5 the member assignment.
        /// </summary>
        private const string Program =
            "(* count the total *)\r\n" +
            "IF count > 0 THEN\r\n" +
            "    total := total + ABS(count);\r\n" +
            "END_IF;\r\n" +
            "timer1(IN := start, PT := T#5s);\r\n" +
            "pos.x := 1.5;\r\n";
        /// <summary>
        /// One declaration per line: VAR or VAR_GLOBAL with name, type and an optional description,
        /// FB with its typed parameters, and STRUCT with its typed members.
        /// </summary>
        private const string Symbols =
            "# host symbols\n" +
            "VAR count : INT : loop counter\nVAR total : DINT\nVAR start : BOOL\nVAR_GLOBAL limit : INT\n" +
            "FB TON : IN:BOOL, PT:TIME, Q:BOOL, ET:TIME\nVAR timer1 : TON\n" +
            "STRUCT POINT : x:REAL, y:REAL\nVAR pos : POINT\n";
        private const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// New files for every test, since xUnit builds a fresh instance for each one.
        /// </summary>
        private readonly string programFile = Path.GetTempFileName();
        private readonly string symbolsFile = Path.GetTempFileName();

        public StEditorTests()
        {
            // The file is written with LF only, yet the editor's text still equals the CRLF
            // Program, so loading turns the line breaks into CRLF.
            File.WriteAllText(programFile, Program.Replace("\r\n", "\n"));
            File.WriteAllText(symbolsFile, Symbols);
            StHost.Start(programFile, symbolsFile);
        }

        public void Dispose()
        {
            StHost.Stop();
            File.Delete(programFile);
            File.Delete(symbolsFile);
        }

        private static SmartSTEditorControl Editor
        {
            get { return StHost.Editor; }
        }

        private static ActiproSoftware.SyntaxEditor.SyntaxEditor Box
        {
            get { return Editor.SyntaxEditor; }
        }

        private static STContext Context
        {
            // The symbol table travels as the Tag of the editor's document.
            get { return (STContext)Editor.EditorDocument.Tag; }
        }

        private static Selection Selected
        {
            get { return Box.SelectedView.Selection; }
        }

        private static object Field(object owner, string name)
        {
            // Private instance field by name; GetField returns null for a wrong name, and the call
            // then throws.
            return owner.GetType().GetField(name, Hidden).GetValue(owner);
        }

        private static DocumentLine Line(int index)
        {
            return Box.Document.Lines[index];
        }

        private static void Key(Keys key)
        {
            // OnKeyDown is protected, so reflection calls it so that the editor's own key handling
            // runs.
            typeof(ActiproSoftware.SyntaxEditor.SyntaxEditor).GetMethod("OnKeyDown", Hidden).Invoke(Box, new object[] { new KeyEventArgs(key) });
        }

        /// <summary>Types text as key presses; '\n' is the Enter key.</summary>
        private static void Type(string text)
        {
            foreach (char c in text)
            {
                // Every character first gets a KeyDown, Keys.None for ordinary characters, then a
                // KeyPress carrying the character; Enter comes only as a KeyDown.
                Key(c == '\n' ? Keys.Enter : Keys.None);
                if (c != '\n')
                {
                    typeof(ActiproSoftware.SyntaxEditor.SyntaxEditor).GetMethod("OnKeyPress", Hidden).Invoke(Box, new object[] { new KeyPressEventArgs(c) });
                }
            }
        }

        /// <summary>Puts the caret delta characters into the first occurrence of text.</summary>
        private static void At(string text, int delta = 0)
        {
            // Offsets count in GetText's CRLF text; if the text is missing, IndexOf gives -1 and
            // the caret lands at delta - 1.
            Box.Caret.Offset = Editor.GetText().IndexOf(text) + delta;
        }

        private static void Select(string text)
        {
            int start = Editor.GetText().IndexOf(text);
            // Selects only the first occurrence; TextRange takes a start and an end offset.
            Selected.TextRange = new TextRange(start, start + text.Length);
        }

        /// <summary>The plain text of a tip (quick info, parameter info).</summary>
        private static string Tip(object prompt)
        {
            // Reads the label inside the prompt's private tip, which is the text the user sees.
            return ((Label)Field(Field(prompt, "tip"), "label")).Text;
        }

        private static void Click(Form dialog, string button)
        {
            ((Button)Field(dialog, button)).PerformClick();
        }

        /// <summary>Runs action while the dialog it opens is driven, then closed; message boxes are closed.</summary>
        private static void Driving(Action action, Action<Form> drive)
        {
            bool driven = false;
            // The flag proves that the action opened a dialog; without it, an operation that
            // opened nothing would pass unnoticed.
            Dialogs.Answering(action, dialog => { driven = true; drive(dialog); dialog.Close(); });
            Assert.True(driven);
        }

        [Fact]
        public void TextGoesInAndOutWithUndoRedoAndTheClipboard()
        {
            int modified = 0;
            // The callback fires once per text change: Cut, Paste, two Undos, Redo, Delete and
            // Paste make the 7 checked below, while SelectAll and Copy add none.
            Editor.DisplayModifiedCallback += () => modified++;
            Assert.Equal(Program, Editor.GetText());
            Assert.False(Editor.CanUndo());
            const string statement = "total := total + ABS(count);";
            string cut = Program.Replace(statement, "");
            Select(statement);
            Editor.PerformOp(OperationType.Cut);
            Assert.Equal(cut, Editor.GetText());
            Box.Caret.Offset = 0;
            Editor.PerformOp(OperationType.Paste);
            Assert.Equal(statement + cut, Editor.GetText());
            // The first Undo takes the paste away and the second brings back the cut text; Redo
            // then repeats the cut, and the paste remains to be redone.
            Editor.PerformOp(OperationType.Undo);
            Editor.PerformOp(OperationType.Undo);
            Assert.Equal(Program, Editor.GetText());
            Editor.PerformOp(OperationType.Redo);
            Assert.Equal(cut, Editor.GetText());
            Assert.True(Editor.CanRedo());
            Editor.PerformOp(OperationType.SelectAll);
            Editor.PerformOp(OperationType.Copy);
            // Copy holds the whole cut text, so after Delete empties the editor, Paste brings all
            // of it back.
            Editor.PerformOp(OperationType.Delete);
            Assert.Equal("", Editor.GetText());
            Editor.PerformOp(OperationType.Paste);
            Assert.Equal(cut, Editor.GetText());
            Assert.Equal(7, modified);
            Editor.PerformOp(OperationType.ClearUndoRedo);
            Assert.False(Editor.CanUndo() || Editor.CanRedo());
        }

        [Fact]
        public void ReadOnlyKeepsTheTextAndShowsItsOwnColour()
        {
            // The host's colours come with red in the low byte.
            Editor.SetReadOnlyColour(0x00E0D0C0);
            Editor.SetBackgroundColour(0x00102030);
            Editor.SetReadOnly(true);
            // 0x00E0D0C0 becomes red 0xC0, green 0xD0, blue 0xE0, the byte order of a Win32
            // COLORREF; 0x00102030 gives 0x30, 0x20, 0x10 in the same way.
            Assert.Equal(Color.FromArgb(0xC0, 0xD0, 0xE0).ToArgb(), Box.BackColor.ToArgb());
            // While read-only, typing, Enter, Delete and commenting all leave the text as it was,
            // and the caret stays before count.
            At("count >");
            Type("x\n");
            Editor.PerformOp(OperationType.Delete);
            Editor.PerformOp(OperationType.CommentSel);
            Assert.Equal(Program, Editor.GetText());
            Assert.False(Editor.IsInPlaceEdit(true));
            Editor.SetReadOnly(false);
            Assert.Equal(Color.FromArgb(0x30, 0x20, 0x10).ToArgb(), Box.BackColor.ToArgb());
            // No popup of the editor is the active window.
            Assert.False(Editor.IsInPlaceEdit(false));
            // Once the editor is editable again, a typed x goes in at the caret that was left
            // before count.
            Type("x");
            Assert.Equal(Program.Replace("IF count", "IF xcount"), Editor.GetText());
        }

        /// <summary>The colour the editor shows for the first character of text.</summary>
        private static Color Painted(string text)
        {
            // Box.Select indexes the text with LF line breaks, so GetText's CRLF is collapsed
            // first; the colour is read from the one-character selection.
            Box.Select(Editor.GetText().Replace("\r\n", "\n").IndexOf(text), 1);
            return Box.SelectionColor;
        }

        [Fact]
        public void SyntaxColoursAndTheFontAreShown()
        {
            // Defaults are blue for keywords and green (0, 128, 0) for comments.
            Assert.Equal(Color.Blue.ToArgb(), Painted("IF").ToArgb());
            Assert.Equal(Color.Green.ToArgb(), Painted("(*").ToArgb());
            try
            {
                // Colour values carry red in the low byte: 0x0000FF shows IF in red, 0x00FF00
                // shows the comment in lime (0, 255, 0), and 0xFF0000 shows the identifier count
                // in blue.
                Editor.SetKeywordColour(0, 0x0000FF);
                Editor.SetCommentColour(0x00FF00);
                Editor.SetDefaultColour(0xFF0000);
                Assert.Equal(Color.Red.ToArgb(), Painted("IF").ToArgb());
                Assert.Equal(Color.Lime.ToArgb(), Painted("(*").ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), Painted("count >").ToArgb());
            }
            finally
            {
                // The language, and so its colours, is shared by every editor.
                Editor.SetKeywordColour(0, 0xFF0000);
                // This sets keywords back to blue, comments to green and the default colour to
                // black.
                Editor.SetCommentColour(0x008000);
                Editor.SetDefaultColour(0);
            }
            // The arguments follow a Win32 LOGFONT: height -16, weight 700 for bold, italic 1,
            // then the face name; a height of 16 pixels at 96 DPI is 16 × 72 / 96 = 12 points.
            Editor.SetFont(-16, 0, 0, 0, 700, 1, 0, 0, 0, 0, 0, 0, 0, "DejaVu Sans Mono");
            Assert.True(Box.Font.Bold && Box.Font.Italic);
            Assert.Equal(12f, Box.Font.SizeInPoints);
        }

        [Fact]
        public void PastedUnknownIdentifierReachesTheHost()
        {
            var asked = new List<string>();
            Editor.ScanUnknownIdentifierCallback += asked.Add;
            // speed is not declared in the symbols file, so once pasted it is unknown to the
            // symbol table.
            Clipboard.SetText("speed := count;\r\n");
            Box.Caret.Offset = 0;
            Editor.PerformOp(OperationType.Paste);
            // With the caret inside speed, Ctrl+. opens the smart tag, whose menu has a single
            // entry that hands the name to ScanUnknownIdentifierCallback.
            Box.Caret.Offset = 2;
            Key(Keys.Control | Keys.OemPeriod);
            var menu = (ContextMenuStrip)Field(Box.IntelliPrompt.SmartTag, "menu");
            Assert.Single(menu.Items);
            menu.Items[0].PerformClick();
            Assert.Equal(new[] { "speed" }, asked);
        }

        [Fact]
        public void MemberListsOfferVariablesFunctionsAndMembers()
        {
            IntelliPromptMemberList list = Box.IntelliPrompt.MemberList;
            // Program.Length equals the editor's text length, since both use CRLF.
            Box.Caret.Offset = Program.Length;
            Type("tot");
            Assert.True(list.Visible);
            // The item count shows the list holds every variable, ST function and keyword; typing
            // tot only moves the selection to total.
            Assert.Equal(Context.Variables.Count + CommonStaticMembersForIntelliPrompt.AllSTFunctions.Count + CommonStaticMembersForIntelliPrompt.AllSTKeywords.Length, list.Count);
            Assert.Equal("total", list.SelectedItem.Text);
            // Enter commits total; the typed ':' then becomes ':= ', and the '.' after pos lists
            // only POINT's members x and y.
            Key(Keys.Enter);
            Type(":pos.");
            Assert.Equal(new[] { "x", "y" }, ((ListBox)Field(list, "list")).Items.Cast<IntelliPromptMemberListItem>().Select(i => i.Text));
            Type("y");
            Key(Keys.Enter);
            // AB selects ABS, whose item Tag is a FunctionDeclaration; Escape closes the list, so
            // the rest of ABS is typed by hand.
            Type(" + AB");
            Assert.IsType<FunctionDeclaration>(list.SelectedItem.Tag);
            Key(Keys.Escape);
            // Inside an FB instance call the list offers the instance's parameters, each tagged
            // with the FB type TON.
            Type("S(0);\ntimer1(PT");
            Assert.Equal("TON", ((FBStructMember)list.SelectedItem.Tag).ParentTypeName);
            Key(Keys.Enter);
            // Committing PT leaves the text as it is, since the word was already complete.
            Assert.EndsWith("total:= pos.y + ABS(0);\r\ntimer1(PT", Editor.GetText());
        }

        [Fact]
        public void ParameterAndQuickInfoDescribeCallsAndVariables()
        {
            IntelliPromptParameterInfo info = Box.IntelliPrompt.ParameterInfo;
            Box.Caret.Offset = Program.Length;
            // The opening bracket of a function call shows the function's signature and
            // description as parameter info.
            Type("x := LIMIT(");
            Assert.True(info.Visible);
            Assert.Contains("ANY_ELEMENTARY LIMIT(ANY_ELEMENTARY MN, ANY_ELEMENTARY IN, ANY_ELEMENTARY MX)\nIN limited to the range MN to MX.", Tip(info));
            // After '0, ' the second parameter, IN, is the current one and is shown in bold.
            Type("0, ");
            Assert.Equal(1, info.ParameterIndex);
            Assert.Contains("<b>ANY_ELEMENTARY IN</b>", info.Info[0]);
            Editor.CloseIntellSenseList(true);
            Assert.False(info.Visible);
            // For an FB instance the signature is built from the FB's declared parameters, under
            // the instance's type and name.
            Type("\ntimer1(");
            Assert.Contains("TON timer1(BOOL IN, TIME PT, BOOL Q, TIME ET)", Tip(info));
            At("count >", 2);
            Key(Keys.Control | Keys.I);
            Assert.EndsWith("INT count\nloop counter", Tip(Box.IntelliPrompt.QuickInfo));
            At("x :=", 1);
            Key(Keys.Control | Keys.I);
            Assert.EndsWith("REAL POINT.x", Tip(Box.IntelliPrompt.QuickInfo));
        }

        [Fact]
        public void HostDeclarationsFeedTheSymbolTable()
        {
            // From the symbols file through EditVariableDeclaration / EditFBStructDeclaration (0 adds).
            Assert.Equal("loop counter", Context.GetVariable("count", true).Description);
            Assert.Equal("INT", Context.GetVariable("limit", false).Type);
            // FB and STRUCT lines both land in FbStructs, and IsFBType tells them apart.
            Assert.Equal(new[] { "BOOL IN", "TIME PT", "BOOL Q", "TIME ET" }, Context.FbStructs["TON"].Parameters.Select(p => p.Type + " " + p.Name));
            Assert.True(Context.FbStructs["TON"].IsFBType);
            Assert.False(Context.FbStructs["POINT"].IsFBType);
            // 1 modifies (a new name renames), 2 deletes; a renamed type takes its instances along.
            Editor.EditVariableDeclaration(1, "count", "count", "LINT", "counts", true);
            Editor.EditVariableDeclaration(1, "total", "sum", "DINT", "", true);
            Editor.EditVariableDeclaration(2, "start", "", "", "", true);
            // Each parameter string holds a type, a name and an optional description, and the
            // description keeps any further commas, as 'starts it, once' shows.
            Editor.EditFBStructDeclaration(1, "TON", "TIMER", "on delay", new[] { "BOOL,IN,starts it, once", "TIME,PT" }, true);
            // Adding a name that already exists replaces POINT's members with the single LREAL x.
            Editor.EditFBStructDeclaration(0, "POINT", "", "", new[] { "LREAL,x" }, false);
            Assert.Equal("LINT counts", Context.GetVariable("count", true).Type + " " + Context.Variables["count"].Description);
            // total now appears as sum, and start is gone.
            Assert.Equal(new[] { "count", "limit", "pos", "sum", "timer1" }, Context.Variables.Keys.OrderBy(k => k));
            Assert.Equal("TIMER", Context.GetVariable("timer1", true).Type);
            Assert.Equal("starts it, once", Context.FbStructs["TIMER"].GetParameterByName("IN").Description);
            Assert.Equal(new[] { "POINT", "TIMER" }, Context.FbStructs.Keys.OrderBy(k => k));
            Assert.Equal("LREAL x", string.Join(",", Context.FbStructs["POINT"].Parameters.Select(p => p.Type + " " + p.Name)));
        }

        [Fact]
        public void RenameAndReferenceFollowTheNameOnlyWhereItIsCode()
        {
            // Renames change code only: the count in the opening comment stays, while both uses in
            // code change.
            Assert.True(Editor.RenameVariable("count", "n"));
            Assert.True(Editor.RenameVariable("timer1", "t1"));
            Assert.Equal(Program.Replace("IF count", "IF n").Replace("ABS(count)", "ABS(n)").Replace("timer1", "t1"), Editor.GetText());
            Box.Caret.Offset = 0;
            Assert.True(Editor.ReferenceVariable("total"));
            Assert.Equal(Line(2).StartOffset + 4, Selected.FirstOffset);
            Assert.Equal("total", Editor.GetSelectedIdentifierName());
            Assert.True(Editor.ReferenceVariable("total"));
            Assert.Equal(Line(2).StartOffset + 13, Selected.FirstOffset);
            Assert.False(Editor.ReferenceVariable("speed"));
        }

        [Fact]
        public void FindAndReplaceInALineOrTheWholeText()
        {
            Assert.False(Editor.FindInLine(1, "total", false));
            Assert.True(Editor.FindInLine(2, "total", false));
            Assert.Equal(Line(2).StartOffset + 4, Selected.FirstOffset);
            Assert.False(Editor.FindInLine(0, "total", true));
            Assert.True(Editor.FindInLine(-1, "total", true));
            Assert.Equal(Line(2).StartOffset + 4, Selected.FirstOffset);
            Box.Caret.Offset = 3;
            Assert.True(Editor.ReplaceInLine(2, "total", "sum"));
            Assert.Equal(3, Box.Caret.Offset);
            Assert.True(Editor.ReplaceInLine(-1, "count", "n"));
            Assert.Equal(Program.Replace("total := total", "sum := sum").Replace("count", "n"), Editor.GetText());
        }

        [Fact]
        public void FindReplaceDialogReplacesAndFindNextRepeats()
        {
            // With no search text yet, FindNext selects nothing.
            Editor.PerformOp(OperationType.FindNext);
            Assert.Equal(0, Selected.Length);
            Driving(() => Editor.PerformOp(OperationType.FindReplace), dialog =>
            {
                ((TextBox)Field(dialog, "textFind")).Text = "total";
                ((TextBox)Field(dialog, "textReplace")).Text = "sum";
                Click(dialog, "buttonFindNext");
                Click(dialog, "buttonReplace");
            });
            Assert.Equal(Program.Replace("the total", "the sum"), Editor.GetText());
            Editor.PerformOp(OperationType.FindNext);
            Assert.Equal(Line(2).StartOffset + 13, Selected.FirstOffset);
            Assert.Equal(5, Selected.Length);
        }

        [Fact]
        public void GoToLineMovesTheCaretAndTellsTheHost()
        {
            var moves = new List<string>();
            Editor.SelectionChangedCallback += (line, column) => moves.Add(line + "," + column);
            // The dialog counts lines from 1, so 5 lands on line index 4, and the callback
            // receives the zero-based line and column.
            Driving(() => Editor.PerformOp(OperationType.Goto), dialog =>
            {
                ((NumericUpDown)Field(dialog, "numericLineNumber")).Value = 5;
                Click(dialog, "buttonOK");
            });
            Assert.Equal(Line(4).StartOffset, Box.Caret.Offset);
            Assert.Equal("4,0", moves.Last());
        }

        [Fact]
        public void BookmarksAreToggledAndVisitedInTurn()
        {
            Box.Caret.Offset = Line(1).StartOffset;
            Editor.PerformOp(OperationType.BookmarkToggle);
            Box.Caret.Offset = Line(4).StartOffset + 3;
            Editor.PerformOp(OperationType.BookmarkToggle);
            Assert.True(Editor.CanNavigateBookmarks());
            Box.Caret.Offset = 0;
            var visited = new List<int>();
            foreach (OperationType op in new[] { OperationType.BookmarkNext, OperationType.BookmarkNext, OperationType.BookmarkNext, OperationType.BookmarkPrevious })
            {
                Editor.PerformOp(op);
                visited.Add(Box.Caret.DocumentPosition.Line);
            }
            Assert.Equal(new[] { 1, 4, 1, 4 }, visited);
            Editor.PerformOp(OperationType.BookmarkToggle);
            Editor.PerformOp(OperationType.BookmarkNext);
            Editor.PerformOp(OperationType.BookmarkNext);
            Assert.Equal(1, Box.Caret.DocumentPosition.Line);
            Editor.PerformOp(OperationType.BookmarkClear);
            Assert.False(Editor.CanNavigateBookmarks());
        }

        [Fact]
        public void CommentAndIndentTheLineOrTheSelection()
        {
            // With no selection the whole line is wrapped, indent included; with a selection only
            // the selected text is wrapped, and uncommenting keeps that selection.
            At("total :=", 2);
            Editor.PerformOp(OperationType.CommentSel);
            Assert.Equal("(*    total := total + ABS(count);*)", Line(2).Text);
            Editor.PerformOp(OperationType.UnCommentSel);
            Assert.Equal(Program, Editor.GetText());
            Select("count > 0");
            Editor.PerformOp(OperationType.CommentSel);
            Assert.Equal("IF (*count > 0*) THEN", Line(1).Text);
            Editor.PerformOp(OperationType.UnCommentSel);
            Assert.Equal(Program, Editor.GetText());
            Assert.Equal("count > 0", Box.Document.GetSubstring(Selected.TextRange));
            Selected.TextRange = new TextRange(Line(1).StartOffset, Line(3).EndOffset);
            Editor.PerformOp(OperationType.IndentSel);
            Assert.Equal(new[] { "\tIF count > 0 THEN", "\t    total := total + ABS(count);", "\tEND_IF;" }, new[] { Line(1).Text, Line(2).Text, Line(3).Text });
            Editor.PerformOp(OperationType.OutdentSel);
            Editor.PerformOp(OperationType.OutdentSel);
            Assert.Equal(Program.Replace("    total", "total"), Editor.GetText());
        }

        [Fact]
        public void SmartIndentAndTheSnippetGiveTheClosingKeyword()
        {
            // Enter at the end of an IF line opens a new line holding one tab.
            Box.Caret.Offset = Line(1).EndOffset;
            Type("\n");
            Assert.Equal("\t", Line(2).Text);
            Box.Caret.Offset = Editor.GetText().Length;
            // IF followed by Tab inserts the snippet with a placeholder condition, an indented
            // empty line and END_IF.
            Type("IF");
            Key(Keys.Tab);
            Assert.EndsWith("pos.x := 1.5;\r\nIF condition THEN\r\n\t\r\nEND_IF;", Editor.GetText());
            // Inside a VAR section Enter indents, and a new section keyword lines up with the last END_VAR.
            Editor.SetText("VAR\r\nEND_VAR\r\n\t");
            // Offset 3 is the end of VAR.
            Box.Caret.Offset = 3;
            Type("\n");
            Assert.Equal("\t", Line(1).Text);
            Box.Caret.Offset = Editor.GetText().Length;
            // The tab before VAR on the last line goes away as it is typed, lining VAR up with
            // END_VAR.
            Type("VAR");
            Assert.EndsWith("END_VAR\r\nVAR", Editor.GetText());
        }

        [Fact]
        public void ErrorLineIsHighlightedAndScrolledTo()
        {
            Editor.SetText(string.Concat(Enumerable.Repeat(Program, 40)));
            // Red sits in the low byte, so 0x0000FF gives the red back colour checked below;
            // highlighting the same line twice leaves a single indicator.
            Editor.SetHighlightColour(0xFFFFFF, 0x0000FF);
            Editor.HighlightLine(150);
            Editor.HighlightLine(150);
            var layer = Box.Document.SpanIndicatorLayers["ErrorLineLayer"];
            CustomSpanIndicator mark = layer.Cast<CustomSpanIndicator>().Single();
            Assert.Equal(Color.Red.ToArgb(), mark.BackColor.ToArgb());
            Assert.Equal(Line(150).EndOffset, Box.Caret.Offset);
            // The highlighted line is scrolled into view, so the first visible line falls between
            // 100 and 150; typing later clears the mark.
            Assert.InRange(Editor.GetFirstVisibleLine(), 100, 150);
            Editor.StartLinePositionScroll(20);
            Assert.Equal(20, Editor.GetFirstVisibleLine());
            Type("x");
            Assert.Empty(layer.Cast<CustomSpanIndicator>());
        }

        [Fact]
        public void SyntaxErrorIsUnderlinedWithItsMessageUntilCorrected()
        {
            Editor.SetText(Program.Replace("ABS(count)", ""));
            // Without its operand the assignment ends in '+ ;', and the parser's error sits on the
            // ';' two characters after the '+'.
            int semicolon = Editor.GetText().IndexOf("+ ;") + 2;
            var errors = Box.Document.SpanIndicatorLayers["SyntaxErrorLayer"];
            Assert.True(errors.OverlapsWith(new TextRange(semicolon, semicolon + 1)));
            Assert.Single((System.Collections.IEnumerable)Field(Box, "squiggles"));
            // The mouse resting on the right half of a variable's last character shows its quick info;
            // moved on to the right half of the ';' without leaving the editor, the parser's message.
            string shown = Editor.GetText().Replace("\r\n", "\n");
            Label tip = (Label)Field(Field(Box, "hoverTip"), "label");
            Func<int, string> restOn = box =>
            {
                string before = tip.Text;
                Point at = Box.GetPositionFromCharIndex(box);
                // Points two pixels left of where the next character starts, on the right half of
                // the character at box and half a line down, then pumps messages for up to 5 s
                // until the hover tip's text changes; on time-out the old text is returned.
                Cursor.Position = Box.PointToScreen(new Point(Box.GetPositionFromCharIndex(box + 1).X - 2, at.Y + Box.Font.Height / 2));
                for (DateTime until = DateTime.Now.AddSeconds(5); tip.Text == before && DateTime.Now < until; System.Threading.Thread.Sleep(5))
                    Application.DoEvents();
                return tip.Text;
            };
            // Offset + 4 is the last t of count.
            Assert.EndsWith("INT count\nloop counter", restOn(shown.IndexOf("count >") + 4));
            Assert.Equal("expression expected", restOn(shown.IndexOf(";\nEND_IF")));
            // Typing count after '+ ' completes the expression and clears both the indicator and
            // the squiggle.
            At("+ ;", 2);
            Type("count");
            Assert.Empty(errors.Cast<SpanIndicator>());
            Assert.Empty((System.Collections.IEnumerable)Field(Box, "squiggles"));
        }

        [Fact]
        public void TypingTriggersAssignmentAndSpaces()
        {
            Box.Caret.Offset = Program.Length;
            // The typed ':' becomes ':= ' before the 1, and the last character typed ends up as
            // two spaces; Escape closes any list opened while typing.
            Type("total:1;\u3000");
            Key(Keys.Escape);
            Assert.EndsWith("\r\ntotal:= 1;  ", Editor.GetText());
        }

        [Fact]
        public void LinesOutsideTheTextAreIgnored()
        {
            Editor.HighlightLine(99);
            Editor.HighlightLine(-1);
            Assert.Null(Box.Document.SpanIndicatorLayers["ErrorLineLayer"]);
            Assert.False(Editor.FindInLine(99, "count", false));
            Assert.False(Editor.ReplaceInLine(99, "count", "n"));
            Editor.StartLinePositionScroll(99);
            Assert.Equal(0, Editor.GetFirstVisibleLine());
            Assert.Equal(Program, Editor.GetText());
        }

        [Fact]
        public void ContextMenuAsksTheHostAndOpensTheFBInstance()
        {
            var shown = new List<string>();
            Editor.ShowFBInstanceCallback += shown.Add;
            ContextMenuStrip menu = Box.ContextMenuStrip;
            // The caret inside timer1, an instance of TON, enables cmiToLowerLayer, and its click
            // hands the instance name to ShowFBInstanceCallback.
            At("timer1", 3);
            menu.Show(Box, Point.Empty);
            ToolStripItem lower = menu.Items.Cast<ToolStripItem>().First(i => i.Name == "cmiToLowerLayer");
            Assert.True(lower.Enabled && menu.Items.Cast<ToolStripItem>().First(i => i.Name == "cmiCut").Enabled);
            lower.PerformClick();
            menu.Close();
            Assert.Equal(new[] { "timer1" }, shown);
            // On the IF at the start of a line there is no FB instance, so the item is disabled
            // when the menu opens.
            At("IF count");
            menu.Show(Box, Point.Empty);
            Assert.False(lower.Enabled);
            // A click on an item reaches the menu's ItemClicked handler.
            typeof(ToolStrip).GetMethod("OnItemClicked", Hidden).Invoke(menu, new object[] { new ToolStripItemClickedEventArgs(menu.Items.Cast<ToolStripItem>().First(i => i.Name == "cmiComment")) });
            menu.Close();
            Assert.Equal("(*IF count > 0 THEN*)", Line(1).Text);
        }
    }
}
