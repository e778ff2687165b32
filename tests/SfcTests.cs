/*
 * Drives the SFC editor control through the same host the start program uses and checks it by what
 * it shows, writes and prints. Each test gets its own instance, as xUnit makes one per test. The
 * constructor writes the chart to a new temp file, points Console.Out at a StringWriter so the
 * host's printed callbacks can be asserted, and then starts the host on that file. Helpers use
 * reflection to reach the control's private fields and Control's protected input handlers, so
 * keys, drags, menu clicks and in-place typing arrive as the window would deliver them.
 * Dialogs.Answering collects the messages a call shows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using Example;
using SFCEditor;
using SaveListView;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The SFC editor control's jobs, driven the way the start program joins it: a window from
    /// SfcHost with a chart, whose callbacks the host prints; keys go through the host's key
    /// mapping, menus through their items.
    /// </summary>
    public class SfcTests : IDisposable
    {
        /// <summary>
        /// The starting chart, exactly as the editor writes it back. Several tests compare ToST
        /// with this text in full, so any change here must match the editor's own output. That
        /// includes the blank line between blocks, which Blocks also splits on.
        /// </summary>
        private const string Chart =
            "INITIAL_STEP Start :\n\tInit(N);\nEND_STEP\n\n" +
            "TRANSITION T1 FROM Start TO Fill\n := go;\nEND_TRANSITION\n\n" +
            "STEP Fill :\n\tPump(L, T#5s, PumpOn);\nEND_STEP\n\n" +
            "TRANSITION T2 FROM Fill TO Start\n := full;\nEND_TRANSITION\n\n";
        /// <summary>
        /// These flags reach both the editor's private fields and Control's protected OnKeyDown and
        /// mouse handlers.
        /// </summary>
        private const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Instance;
        /// <summary>
        /// Expected error texts are built from the control's own resources, so the asserts follow
        /// whatever wording those resources hold.
        /// </summary>
        private static readonly ResourceManager Resources = new ResourceManager(typeof(SFCEditorControl));

        private readonly string file = Path.GetTempFileName();
        /// <summary>
        /// The real console is kept here so Dispose can put it back after the test has captured the
        /// host's output.
        /// </summary>
        private readonly TextWriter console = Console.Out;
        private readonly StringWriter printed = new StringWriter();

        /// <summary>
        /// The order matters. The file must hold the chart before Start reads it, and Console.Out
        /// must be redirected before Start. Otherwise what the host prints while loading, such as
        /// the first UpdateSFCSymbols line, would go to the real console.
        /// </summary>
        public SfcTests()
        {
            File.WriteAllText(file, Chart);
            Console.SetOut(printed);
            SfcHost.Start(file);
        }

        /// <summary>
        /// The host stops before the console is restored and the file deleted, so nothing it prints
        /// on closing escapes the capture.
        /// </summary>
        public void Dispose()
        {
            SfcHost.Stop();
            Console.SetOut(console);
            File.Delete(file);
        }

        /// <summary>
        /// This reads SfcHost.Editor on every use, so after Restart every helper works on the new
        /// control.
        /// </summary>
        private static SFCEditorControl Editor
        {
            get { return SfcHost.Editor; }
        }

        private string Printed
        {
            get { return printed.ToString(); }
        }

        private static string Message(string key, params object[] args)
        {
            return string.Format(Resources.GetString(key), args);
        }

        /// <summary>
        /// Reads a private instance field of the current editor by name. A misspelt name makes
        /// GetField return null, and the call then fails with a NullReferenceException rather than
        /// a clear assertion.
        /// </summary>
        private static T Field<T>(string name)
        {
            return (T)typeof(SFCEditorControl).GetField(name, Hidden).GetValue(Editor);
        }

        /// <summary>A key typed on the chart (or on a control of it), as the window delivers it.</summary>
        private static void Press(Keys key, Control on = null)
        {
            // Invoking the base Control.OnKeyDown through reflection still dispatches virtually,
            // so the override of the editor or of the given box handles the key. Modifier flags
            // such as Keys.Control travel inside the KeyEventArgs.
            typeof(Control).GetMethod("OnKeyDown", Hidden).Invoke(on ?? Editor, new object[] { new KeyEventArgs(key) });
        }

        /// <summary>A press, a drag and a release of the left button on the chart, as the window delivers them.</summary>
        private static void Drag(Point from, Point to)
        {
            // One move event carries the whole offset from the press point to the release point.
            // No intermediate positions are sent.
            foreach (var step in new[] { Tuple.Create("OnMouseDown", from), Tuple.Create("OnMouseMove", to), Tuple.Create("OnMouseUp", to) })
            {
                typeof(Control).GetMethod(step.Item1, Hidden).Invoke(Editor, new object[] { new MouseEventArgs(MouseButtons.Left, 1, step.Item2.X, step.Item2.Y, 0) });
            }
        }

        private static void Click(string menuItem)
        {
            // PerformClick raises the item's Click handler without the context menu ever being
            // shown.
            Field<MenuItem>(menuItem).PerformClick();
        }

        /// <summary>Types into the open in-place editor and presses Enter.</summary>
        private static void Type(string text)
        {
            // Exactly one of the two in-place editors must be visible. Single throws if none is
            // open, so call this only while an edit is in progress.
            Control box = new[] { Field<Control>("textBox1"), Field<Control>("comboBox1") }.Single(c => c.Visible);
            box.Text = text;
            Press(Keys.Enter, box);
        }

        private static string Elements(string type)
        {
            // Assumes the XML puts each element on its own line. The space after the type name
            // stops it matching a longer element name that begins with the same text.
            return string.Join(",", Editor.OnGetDataAsXml().Split('\n').Where(l => l.StartsWith("<" + type + " ")));
        }

        /// <summary>The chart's XML without its defaults (the current element, the widths).</summary>
        private static string Body(string xml)
        {
            // Compares only from the Elements tag onward. If that tag is missing, IndexOf gives -1
            // and Substring throws.
            return xml.Substring(xml.IndexOf("<Elements>"));
        }

        /// <summary>The steps and transitions of an ST text, in order of their names.</summary>
        private static string[] Blocks(string st)
        {
            // Sorting ordinally lets two texts compare equal when they hold the same blocks in a
            // different order. RemoveEmptyEntries drops the empty piece after the final blank
            // line.
            return st.Split(new[] { "\n\n" }, StringSplitOptions.RemoveEmptyEntries).OrderBy(b => b, StringComparer.Ordinal).ToArray();
        }

        /// <summary>
        /// The host is stopped before the file is rewritten, then started again on the new text.
        /// Editor then refers to the new control.
        /// </summary>
        private void Restart(string chart)
        {
            SfcHost.Stop();
            File.WriteAllText(file, chart);
            SfcHost.Start(file);
        }

        /// <summary>
        /// Renders the whole control into a new bitmap on each call and reads one pixel in control
        /// coordinates. Anything covered by a child control therefore reads as that child.
        /// </summary>
        private static Color Pixel(Point at)
        {
            using (var bitmap = new Bitmap(Editor.Width, Editor.Height))
            {
                Editor.DrawToBitmap(bitmap, new Rectangle(Point.Empty, Editor.Size));
                return bitmap.GetPixel(at.X, at.Y);
            }
        }

        // ---- the jobs ----

        [Fact]
        public void XmlGoesOutAndComesBackAsTheSameChart()
        {
            // The starting XML carries the Pump action's qualifier, time and indicator as
            // attributes, and it is kept for the second round trip.
            string xml = Editor.OnGetDataAsXml();
            Assert.Contains("P=\"Fill\" A=\"Pump\" Q=\"L\" T=\"T#5s\" I=\"PumpOn\"", xml);
            Editor.SelectElement("Fill");
            // Ctrl+Right moves the selected step. The host must be told, with a printed length
            // equal to the moved chart's XML.
            Press(Keys.Right | Keys.Control);
            string moved = Editor.OnGetDataAsXml();
            Assert.Contains("UpdateXML " + moved.Length, Printed);
            // Exporting overwrites the temp file with XML, and the restarted host must read it
            // back as the moved chart.
            Assert.True(Editor.PerformOp((int)OperationType.ExportXML, "name:" + file));
            SfcHost.Stop();
            SfcHost.Start(file);
            Assert.Equal(Body(moved), Body(Editor.OnGetDataAsXml()));
            // Loading the unmoved XML restores the unmoved chart. Its ST output must then be
            // exactly the starting text.
            Editor.OnSetDataAsXml(xml);
            Assert.Equal(Body(xml), Body(Editor.OnGetDataAsXml()));
            Assert.Equal(Chart, Editor.ToST());
            // The divergence that reading ST adds is named, so the chart survives the XML.
            Restart("INITIAL_STEP Start :\nEND_STEP\nTRANSITION T1 FROM Start TO A\n := x;\nEND_TRANSITION\n" +
                "TRANSITION T2 FROM Start TO B\n := y;\nEND_TRANSITION\nSTEP A :\nEND_STEP\nSTEP B :\nEND_STEP\n");
            // Sorted blocks are compared, so the steps and transitions must survive the XML round
            // trip even if their order does not.
            string[] read = Blocks(Editor.ToST());
            Editor.OnSetDataAsXml(Editor.OnGetDataAsXml());
            Assert.Equal(read, Blocks(Editor.ToST()));
        }

        [Fact]
        public void StGoesOutWithItsValidation()
        {
            // Both values are set to something the call must overwrite, so the asserts prove ToST
            // filled them in.
            int errors = -1;
            string text = null;
            Assert.Equal(Chart, Editor.ToST(ref errors, ref text));
            Assert.Equal(0, errors);
            // Shift+P adds Step1 with nothing leading into it. It is written as an empty step, and
            // validation reports one error as "Step:Step1 - " plus the ElementNoInput text.
            Press(Keys.P | Keys.Shift);
            Editor.EndInPlaceEdit();
            Assert.Contains("STEP Step1 :\nEND_STEP", Editor.ToST(ref errors, ref text));
            Assert.Equal(1, errors);
            Assert.Equal("Step:Step1 - " + Resources.GetString("ElementNoInput") + "\n", text);
            // The host hears of each ST update as the text length, the error count and the faulty
            // element.
            Assert.Contains("UpdateST " + Editor.ToST().Length + " characters | 1 errors | Step:Step1", Printed);
            Editor.SelectElement("Fill");
            // On Fill, this menu item makes the host print the flag and adds a TIME of 100ms to
            // the step's ST header.
            Click("menuItemStepDisplayMS");
            Assert.Contains("SetStepTimerIntervalFlag Fill | True", Printed);
            Assert.Contains("STEP Fill (TIME := 100ms) :\n", Editor.ToST());
            Assert.True(Editor.PerformOp((int)OperationType.ExportST, "name:" + file));
            // The exported file has CRLF line endings, while ToST uses bare LF.
            Assert.Equal(Editor.ToST().Replace("\n", "\r\n"), File.ReadAllText(file));
            // The box that shows the ST colours it and tells its subscribers of each change.
            using (var box = new SFCRichTextBox())
            {
                // Counts TextChanged events, so Initialise must raise at least one when it loads
                // the text.
                int changes = 0;
                box.TextChanged += delegate { changes++; };
                box.Initialise(Editor.ToST(), Editor, true);
                Assert.NotEqual(0, changes);
            }
        }

        [Fact]
        public void StComesInAndIsPastedWithNewNames()
        {
            Editor.SelectElement("Fill");
            // The pasted text reuses the name Fill. The copy becomes Fill_1, and the pasted
            // transition's FROM follows the rename. Last does not clash, so it keeps its name, and
            // the existing T1 still leads to the existing Fill.
            Clipboard.SetText("STEP Fill :\n\tMix(S);\nEND_STEP\nTRANSITION Go FROM Fill TO Last\n := TRUE;\nEND_TRANSITION\nSTEP Last :\nEND_STEP\n");
            Assert.True(Editor.Paste(false));
            string st = Editor.ToST();
            Assert.Contains("STEP Fill_1 :\n\tMix(S);\nEND_STEP", st);
            Assert.Contains("TRANSITION Go FROM Fill_1 TO Last\n", st);
            Assert.Contains("TRANSITION T1 FROM Start TO Fill\n", st);
            // The pasted Last is laid out directly below Fill_1 with the same left edge.
            Rectangle pasted = Editor.FindStep("Fill_1").Rect, last = Editor.FindStep("Last").Rect;
            Assert.True(last.Top > pasted.Bottom && last.Left == pasted.Left, pasted + " " + last);

            // Read, and pasted again, with a simultaneous and a plain divergence: each rank lies below
            // the one it comes from.
            string branches = "INITIAL_STEP A :\nEND_STEP\nTRANSITION T1 FROM A TO (B, C)\n := go;\nEND_TRANSITION\n" +
                "STEP B :\n\tMix(N);\nEND_STEP\nSTEP C :\nEND_STEP\nTRANSITION T2 FROM (B, C) TO D\n := ok;\nEND_TRANSITION\n" +
                "STEP D :\nEND_STEP\nTRANSITION T3 FROM D TO A\n := x;\nEND_TRANSITION\nTRANSITION T4 FROM D TO E\n := y;\nEND_TRANSITION\n" +
                "STEP E :\nEND_STEP\n";
            Restart(branches);
            Clipboard.SetText(branches);
            Assert.True(Editor.Paste(false));
            // Each string lists ranks from top to bottom, with spaces between ranks and commas
            // between elements side by side. The first string is the chart read from text. The
            // second is its pasted copy, where every name gains _1 and the generated connector
            // names count on to 2.
            foreach (string ranks in new[] { "A T1 __SSDiv1 B,C __SSConv1 T2 D __Div1 T3,T4 E",
                "A_1 T1_1 __SSDiv2 B_1,C_1 __SSConv2 T2_1 D_1 __Div2 T3_1,T4_1 E_1" })
            {
                // Each rank's top must be at or below the lowest bottom of the rank above it. Zero
                // lets the first rank sit anywhere.
                int bottom = 0;
                foreach (string[] rank in ranks.Split(' ').Select(r => r.Split(',')))
                {
                    Rectangle[] rects = rank.Select(name => Editor.FindElement(name).Rect).ToArray();
                    Assert.True(rects.All(r => r.Top >= bottom), string.Join(",", rank) + " above " + bottom);
                    bottom = rects.Max(r => r.Bottom);
                }
            }
        }

        [Fact]
        public void KeysCreateBranchesAndConnectionsJoinThem()
        {
            Editor.SelectElement("Fill");
            // The output printed so far is dropped, so the next asserts see only what the three
            // keys caused.
            printed.GetStringBuilder().Clear();
            // With Fill selected, D adds the divergence __Div1, S adds Step1 on a new branch
            // reached by Trans1, and T adds Trans2 below Step1, which ends selected.
            Press(Keys.D);
            Press(Keys.S);
            Press(Keys.T);
            Editor.EndInPlaceEdit();
            Assert.Equal("Trans2", Editor.CurrentElement.Name);
            Assert.Contains("SelElement  |  | __Div1\n", Printed);
            Assert.Contains("SelElement Step1 |  | Step1\nDisplayModified \n", Printed);
            Assert.Contains("GetSymbolAttr FALSE\n", Printed);
            // Connects Trans2 to Start. Start then has two inputs, so a convergence __Conv1 is
            // inserted, and Trans2's output names that convergence rather than Start.
            Assert.True(Editor.PerformOp((int)OperationType.AddConnector, "name:Trans2,item:Start"));
            Editor.RefreshSFC();
            int errors = 0;
            string text = "";
            string st = Editor.ToST(ref errors, ref text);
            Assert.Equal(0, errors);
            // The branch that was already there keeps priority 1, and the new branch gets 2.
            Assert.Contains("TRANSITION T2 (PRIORITY := 1) FROM Fill TO Start\n", st);
            Assert.Contains("TRANSITION Trans1 (PRIORITY := 2) FROM Fill TO Step1\n", st);
            Assert.Contains("TRANSITION Trans2 FROM Step1 TO Start\n", st);
            Assert.Contains("O=\"T2,Trans1\"", Elements("SFCDivergence"));
            Assert.Contains("O=\"Start\"", Elements("SFCConvergence"));
            Assert.Contains("O=\"__Conv1\"", Editor.OnGetDataAsXml().Split('\n').Single(l => l.Contains("N=\"Trans2\"")));
            // Reading the written ST back gives the same blocks and rebuilds the divergence and
            // the convergence from the transitions alone.
            Restart(st);
            Assert.Equal(Blocks(st), Blocks(Editor.ToST()));
            Assert.NotEmpty(Elements("SFCDivergence"));
            Assert.NotEmpty(Elements("SFCConvergence"));
            // I toggles the initial step, off as well as on.
            Editor.SelectElement("Start");
            Press(Keys.I);
            Assert.StartsWith("STEP Start :", Editor.ToST());
            Assert.DoesNotContain("INITIAL_STEP", Editor.ToST());
            Press(Keys.I);
            Assert.StartsWith("INITIAL_STEP Start :", Editor.ToST());
        }

        [Fact]
        public void ActionBlocksTakeQualifierTimeAndBodiesFromTheHost()
        {
            Editor.SelectElement("Start");
            // The menu item adds an ST action to Start. The host is asked for its body under the
            // new name Action1, and the block takes the default qualifier N.
            Click("menuItemStepST");
            Assert.Contains("AddActionBody ST | Action1", Printed);
            Assert.True(Editor.CanCreateExistingActionBlock());
            Editor.SelectElement("Fill");
            Click("menuItemStepLadder");
            Assert.Contains("AddActionBody LADDER | Action2", Printed);
            // A scripted action may give its qualifier in lowercase. The sd here is written out as
            // SD.
            Assert.True(Editor.PerformOp((int)OperationType.AddStepAction, "name:Heat,qualifier:sd,time:T#2s,indicator:Hot,item:Fill"));
            string st = Editor.ToST();
            Assert.Contains("INITIAL_STEP Start :\n\tInit(N);\n\tAction1(N);\nEND_STEP", st);
            Assert.Contains("STEP Fill :\n\tPump(L, T#5s, PumpOn);\n\tAction2(N);\n\tHeat(SD, T#2s, Hot);\nEND_STEP", st);
            Editor.SelectElement("Heat");
            Click("menuItemAQTime");
            // A time the editor cannot read is refused with a message that ends with the text
            // typed. Escape then closes the box left open.
            Assert.Equal(new[] { Message("ErrorInvalidActionBlock") + "5 seconds" }, Dialogs.Answering(() => Type("5 seconds")));
            Press(Keys.Escape, Field<Control>("textBox1"));
            // Q edits the qualifier. P is written with no time, so Heat keeps only its indicator.
            Press(Keys.Q);
            Type("P");
            Assert.Contains("\tHeat(P, Hot);\n", Editor.ToST());
            // Here Heat has no body for this item to show on the diagram, so the item is hidden.
            Assert.False(Field<MenuItem>("menuItemDisplayABodyOnDiagram").Visible);
            Click("menuItemOpenActionDef");
            Assert.Contains("OpenActionDef Heat", Printed);
            Editor.SelectElement("T1");
            Click("menuItemTransOpenTransDef");
            Assert.Contains("OpenTransitionDef go", Printed);
            // Shift+R adds a transition with the condition FALSE. The new-subchart item adds a
            // subchart step Step1 after it, and the host is asked for the body Subchart3.
            Press(Keys.R | Keys.Shift);
            Click("menuItemTransNewSubchart");
            Assert.Contains("AddSubchartBody Subchart3", Printed);
            Click("menuItemStepOpenSubchartDef");
            Assert.Contains("OpenSubchartDef Subchart3", Printed);
            Assert.Contains("TO Step1\n := FALSE;\nEND_TRANSITION\n\nSUBCHART_STEP Step1 :\nSubchart3\nEND_STEP", Editor.ToST());
            Editor.EndInPlaceEdit();
            // T and then U add a transition and a second subchart step, Step2. Step2 is written
            // with the same Subchart3 body.
            Press(Keys.T);
            Editor.EndInPlaceEdit();
            Press(Keys.U);
            Editor.EndInPlaceEdit();
            Assert.Contains("SUBCHART_STEP Step2 :\nSubchart3\nEND_STEP", Editor.ToST());
        }

        [Fact]
        public void InPlaceEditsAskTheHostAndRefuseBadNames()
        {
            Editor.SelectElement("Fill");
            // E opens the in-place name editor. Committing a name asks the host through Validation
            // and renames every transition that refers to the step.
            Press(Keys.E);
            Assert.True(Editor.IsInplaceEdit());
            Type("Filling");
            Assert.False(Editor.IsInplaceEdit());
            Assert.Contains("Validation NewStepName | Filling", Printed);
            Assert.Contains("TRANSITION T1 FROM Start TO Filling\n", Editor.ToST());

            // This callback refuses every name with its own message. The message is shown and the
            // edit stays open.
            Editor.ValidationCallback += (type, name) => Editor.ValidationResult(1, "taken by the host");
            Press(Keys.E);
            Assert.Equal(new[] { "taken by the host" }, Dialogs.Answering(() => Type("Other")));
            Assert.True(Editor.IsInplaceEdit());
            // A name starting with a digit is refused by the editor itself, with its own message,
            // and the edit stays open.
            Assert.Equal(new[] { Message("ErrorStepInvalidName", "1Step") }, Dialogs.Answering(() => Type("1Step")));
            Assert.True(Editor.IsInplaceEdit());
            // The callback still refuses every name, yet typing the step's current name closes the
            // editor.
            Type("Filling");
            Assert.False(Editor.IsInplaceEdit());
            Assert.NotNull(Editor.FindStep("Filling"));
        }

        [Fact]
        public void ClipboardUndoAndDeleteWorkOnTheSelection()
        {
            Editor.SelectElement("Fill");
            // Pasting a copy of Fill beside itself renames the copy Fill_1 and keeps its action.
            Press(Keys.C | Keys.Control);
            Press(Keys.V | Keys.Control);
            Assert.Contains("STEP Fill_1 :\n\tPump(L, T#5s, PumpOn);\nEND_STEP", Editor.ToST());
            // Undo brings back exactly the starting text. Redo then restores Fill_1.
            Press(Keys.Z | Keys.Control);
            Assert.Equal(Chart, Editor.ToST());
            Press(Keys.Y | Keys.Control);
            Assert.NotNull(Editor.FindStep("Fill_1"));
            Editor.SelectElement("Fill_1");
            Press(Keys.Delete);
            Assert.Equal(Chart, Editor.ToST());
            Editor.SelectElement("T2");
            // The cut removes T2 everywhere. Pasted back, it is unconnected, so it is written with
            // an empty space where FROM and TO would go.
            Press(Keys.X | Keys.Control);
            Assert.DoesNotContain("T2", Editor.ToST());
            Assert.True(Editor.Paste(false));
            Assert.Contains("TRANSITION T2 \n := full;", Editor.ToST());
        }

        [Fact]
        public void FindReplaceAndRenameReachEveryName()
        {
            // Lowercase "pump" finds the action block Pump under these flags.
            Assert.True(Editor.FindNext("pump", false, false, true, true));
            Assert.IsType<SFCActionBlock>(Editor.CurrentElement);
            // With nothing selected the search starts from the top.
            typeof(SFCEditorControl).GetField("currentElement", Hidden).SetValue(Editor, null);
            typeof(SFCEditorControl).GetField("elFound", Hidden).SetValue(Editor, null);
            Assert.True(Editor.FindNext("pump", false, false, true, false));
            // Find Next searches an element the user selected since the last match from its start.
            Assert.True(Editor.FindNext("t", false, false, true, true));
            Assert.Equal("Start", Editor.CurrentElement.Name);
            Editor.SelectElement("T1");
            // After T1 is selected by hand, the next match is T1 itself, not the element after it.
            Assert.True(Editor.FindNext("t", false, false, true, false));
            Assert.Equal("T1", Editor.CurrentElement.Name);
            // The dialog is filled and Replace All clicked from inside Answering. Its count
            // message shows 1, for the single condition "full".
            List<string> shown = Dialogs.Answering(() => Editor.FindReplace(), dialog =>
            {
                dialog.Controls.Find("comboBoxFind", true)[0].Text = "full";
                dialog.Controls.Find("comboBoxReplace", true)[0].Text = "empty";
                ((Button)dialog.Controls.Find("buttonReplaceAll", true)[0]).PerformClick();
                dialog.Close();
            });
            Assert.Equal(new[] { string.Format(new ResourceManager(typeof(FindDlg)).GetString("ReplaceAllCount"), 1) }, shown);
            Assert.Contains(" := empty;", Editor.ToST());
            // ReplaceAll reaches the step's name and the transition that names it.
            Editor.ReplaceAll("Fill", "Filling");
            Assert.Contains("TRANSITION T1 FROM Start TO Filling\n", Editor.ToST());
            // Replacing with type Action renames only the action and keeps its qualifier, time and
            // indicator. Type Transition changes the condition text go.
            Assert.True(Editor.PerformOp((int)OperationType.FindReplace, "name:Pump,item:Feed,type:Action"));
            Assert.Contains("\tFeed(L, T#5s, PumpOn);\n", Editor.ToST());
            Assert.True(Editor.PerformOp((int)OperationType.FindReplace, "name:go,item:run,type:Transition"));
            Assert.Contains(" := run;", Editor.ToST());
        }

        [Fact]
        public void MonitoringShowsTheActiveStepAndForcesGoToTheHost()
        {
            // The colour is given with red in the low byte, which the next pixel check reads as
            // pure green.
            Editor.SetMonitoringColour(0x00FF00);
            Editor.Monitor(true);
            // Setting Fill's X variable to 1 marks the step active, so a point just inside its
            // top-left corner takes the monitoring colour.
            Editor.UpdateSFC("Fill.X", 1, false);
            Rectangle fill = Editor.FindStep("Fill").Rect;
            Assert.Equal(Color.FromArgb(0, 255, 0), Pixel(new Point(fill.Left + 4, fill.Top + 3)));
            Editor.SelectElement("Fill");
            Assert.True(Editor.PerformOp((int)OperationType.ForceOn, "item:Fill"));
            Assert.Contains("Force Fill | STEP | ON", Printed);
            // CanForceCancel stays false until an update arrives with the last argument true.
            // After that, ForceCancel succeeds and the host prints CANCEL.
            Assert.False(Editor.CanForceCancel());
            Editor.UpdateSFC("Fill.X", 1, true);
            Assert.True(Editor.PerformOp(OperationType.ForceCancel));
            Assert.Contains("Force Fill | STEP | CANCEL", Printed);
            Click("menuItemOnlineStepOEBegin");
            Click("menuItemOnlineStepOESend");
            // The online message goes to the host with the file name minus extension, 0, and the
            // Send item's text.
            Assert.Contains("Message " + Path.GetFileNameWithoutExtension(file) + " | 0 | " + Field<MenuItem>("menuItemOnlineStepOESend").Text, Printed);
            // The timer value from the last Fill.T update, 2500, is what the dialog offers.
            // Accepting it sends that value to the host.
            Editor.UpdateSFC("Fill.T", 2500, false);
            Dialogs.Answering(() => Editor.PerformOp(OperationType.SetStepTimerValue), dialog => ((Form)dialog).AcceptButton.PerformClick());
            Assert.Contains("SetStepTimer Fill | 2500", Printed);
            Editor.Monitor(false);
            // Once monitoring stops, the green is gone and forcing is refused.
            Assert.NotEqual(Color.FromArgb(0, 255, 0), Pixel(new Point(fill.Left + 4, fill.Top + 3)));
            Assert.False(Editor.PerformOp((int)OperationType.ForceOff, "item:Fill"));
        }

        [Fact]
        public void ZoomAndColoursChangeThePicture()
        {
            Rectangle fill = Editor.FindStep("Fill").Rect;
            // As with monitoring, red sits in the low byte. The value 0x0000FF gives an element
            // border that reads back as red at the step's left edge, halfway down.
            Editor.SetElementColour(0x0000FF);
            Editor.RefreshSFC();
            Point border = new Point(fill.Left, fill.Top + fill.Height / 2);
            Assert.Equal(Color.FromArgb(255, 0, 0), Pixel(border));
            // After ten zoom steps the border has left that pixel and lies at twice its
            // coordinates, so ten steps double the scale.
            for (int i = 0; i < 10; i++)
            {
                Editor.PerformOp(OperationType.ZoomIn);
            }
            Assert.NotEqual(Color.FromArgb(255, 0, 0), Pixel(border));
            Assert.Equal(Color.FromArgb(255, 0, 0), Pixel(new Point(border.X * 2, border.Y * 2)));
            Assert.True(Editor.CanPerformOp(OperationType.ResetZoom));
            Editor.PerformOp(OperationType.ResetZoom);
            Assert.Equal(Color.FromArgb(255, 0, 0), Pixel(border));
            // Again red is in the low byte: 0x00FFFF reads back as red 255, green 255, blue 0. The
            // pixel 40 in from the bottom-right corner is taken as empty background.
            Editor.SetBackgroundColour(0x00FFFF);
            Editor.RefreshSFC();
            Assert.Equal(Color.FromArgb(255, 255, 0), Pixel(new Point(Editor.Width - 40, Editor.Height - 40)));
        }

        [Fact]
        public void HandlesResizeAndKeyMovesKeepTheSelectionInView()
        {
            Editor.SelectElement("Fill");
            Rectangle fill = Editor.FindStep("Fill").Rect;
            // Dragging the bottom-left corner 20 to the left widens the step by 20 and keeps its
            // right edge, top and height.
            Drag(new Point(fill.Left, fill.Bottom), new Point(fill.Left - 20, fill.Bottom));
            Assert.Equal(new Rectangle(fill.Left - 20, fill.Top, fill.Width + 20, fill.Height), Editor.FindStep("Fill").Rect);
            fill = Editor.FindStep("Fill").Rect;
            // Dragging the top-left corner 10 to the right narrows the step by 10 and keeps its
            // right edge.
            Drag(new Point(fill.Left, fill.Top), new Point(fill.Left + 10, fill.Top));
            Assert.Equal(new Rectangle(fill.Left + 10, fill.Top, fill.Width - 10, fill.Height), Editor.FindStep("Fill").Rect);
            // Moved below a small view scrolled on both axes, the step scrolls it down, not sideways.
            Editor.FindForm().ClientSize = new Size(150, 120);
            // AutoScrollPosition is set with positive offsets but read back as negatives. The
            // later (-10, -38) means horizontal 10 is unchanged and vertical has gone from 20 to
            // 38.
            Editor.AutoScrollPosition = new Point(10, 20);
            for (int i = 0; i < 8; i++)
            {
                Press(Keys.Down | Keys.Control);
            }
            Assert.Equal(new Point(-10, -38), Editor.AutoScrollPosition);
        }

        [Fact]
        public void SymbolListsGoBothWaysWithTheHost()
        {
            // The list printed at load holds the steps, transitions, actions and conditions, each
            // comma-separated, between the bars.
            Assert.Contains("UpdateSFCSymbols Start,Fill | T1,T2 |  | Init,Pump | go,full |  | ", Printed);
            // Names the host already holds, passed in, are refused as step names. Each refusal
            // shows a message naming the kind that owns the name.
            Editor.SFCSymbolNames("Mix,Heat", "Ready", "", "", "Sub1");
            Editor.SelectElement("Fill");
            Press(Keys.E);
            Assert.Equal(new[] { Message("ErrorActionExists", "Mix") }, Dialogs.Answering(() => Type("Mix")));
            Assert.Equal(new[] { Message("ErrorNamedTransitionExists", "Ready") }, Dialogs.Answering(() => Type("Ready")));
            // Typing the step's own name closes the edit unchanged. A then adds the host's action
            // Mix to Fill, and the host's list is sent again with Mix added.
            Type("Fill");
            Press(Keys.A);
            Assert.Contains("\tMix(N);\n", Editor.ToST());
            Assert.Contains("UpdateSFCSymbols Start,Fill | T1,T2 |  | Init,Pump,Mix | go,full |  | ", Printed);
            // Only the GLOBAL scope returns symbols. The lowercase "valve" typed as the indicator
            // is written with the host's spelling, Valve.
            Editor.GetSymbolsCallback += (string type, string scope, string access, out string pou, out string symbols) =>
            {
                pou = "";
                symbols = scope == "GLOBAL" ? "Motor,Valve" : "";
            };
            Editor.SelectElement("Pump");
            Press(Keys.I);
            Type("valve");
            Assert.Contains("\tPump(L, T#5s, Valve);\n", Editor.ToST());
            Assert.Contains("GetSymbols  | GLOBAL | ", Printed);
            // A Boolean action names a BOOL symbol; one the host does not know, the host creates.
            Editor.ValidationCallback += (type, name) => Editor.ValidationResult(type == ValidationType.ExistingSymbolName ? 1 : 0, "");
            Click("menuItemActionBoolean");
            Type("Lamp");
            Assert.Contains("Validation ExistingSymbolName | Lamp\nCreateBooleanSymbol NewSymbolName | Lamp", Printed);
            Assert.Contains("\tMix(N);\n\tLamp(N);\n", Editor.ToST());
        }

        [Fact]
        public void ScriptedOperationsRunByNumber()
        {
            Editor.SelectElement("T2");
            // Operations go by number with "key:value" pairs separated by commas. Each returns
            // whether it succeeded.
            Assert.True(Editor.PerformOp((int)OperationType.Cut, ""));
            Assert.True(Editor.PerformOp((int)OperationType.SelectElement, "name:Fill"));
            Assert.True(Editor.PerformOp((int)OperationType.AddDivergence, "name:Choice"));
            // The new branch Stop leads nowhere, so its FROM is followed by a blank target and it
            // takes priority 1.
            Assert.True(Editor.PerformOp((int)OperationType.AddDivergenceTransition, "item:Choice,name:Stop,expression:halt"));
            Assert.True(Editor.PerformOp((int)OperationType.EditStepName, "item:Fill,name:Filling"));
            Assert.True(Editor.PerformOp((int)OperationType.EditActionQualifier, "item:Pump,qualifier:s,indicator:Busy"));
            Assert.True(Editor.PerformOp((int)OperationType.MoveElement, "name:Start,posx:20,posy:10"));
            Editor.RefreshSFC();
            string st = Editor.ToST();
            Assert.Contains("STEP Filling :\n\tPump(S, Busy);\nEND_STEP", st);
            Assert.Contains("TRANSITION Stop (PRIORITY := 1) FROM Filling \n := halt;", st);
            // The requested position 20, 10 comes out in the XML as X 44 and Y 16.
            Assert.Contains("<SFCStep N=\"Start\" X=\"44\" Y=\"16\"", Editor.OnGetDataAsXml());
            Assert.False(Editor.PerformOp((int)OperationType.DeleteElement, "name:Start"));
        }

        // ---- the rules they rest on ----

        [Fact]
        public void TheReaderTakesStepsTransitionsAndActionsAndReportsWhatItCannotRead()
        {
            // ParseSFCText accepts step, transition, entry-step and subchart headers, including a
            // transition on one line. It refuses an IF statement and an ACTION block.
            var reader = new SFCReader(Editor);
            Assert.True(reader.ParseSFCText("  STEP S1 :\nEND_STEP"));
            Assert.True(reader.ParseSFCText("TRANSITION T FROM A TO B := x; END_TRANSITION"));
            Assert.False(reader.ParseSFCText("IF a THEN b := 1; END_IF;"));
            Assert.True(reader.ParseSFCText("ENTRY_STEP S1 :\nEND_STEP"));
            Assert.True(reader.ParseSFCText("SUBCHART Sub :"));
            Assert.False(reader.ParseSFCText("ACTION A :\nEND_ACTION"));
            // ENTRY_STEP is read as the initial step and written back as INITIAL_STEP. Branch
            // lists lose the space after their commas.
            Restart("ENTRY_STEP A :\n\tX(D, T#1s, Ind);\n\tY(R, Flag);\n\tZ(L, T#2s);\nEND_STEP\n" +
                "TRANSITION T1 FROM A TO (B, C)\n := go;\nEND_TRANSITION\n" +
                "STEP B :\nEND_STEP\nSTEP C :\nEND_STEP\n" +
                "TRANSITION T2 FROM (B, C) TO A\n := (done OR stop);\nEND_TRANSITION\n");
            string st = Editor.ToST();
            Assert.Contains("INITIAL_STEP A :\n\tX(D, T#1s, Ind);\n\tY(R, Flag);\n\tZ(L, T#2s);\n", st);
            Assert.Contains("TRANSITION T1 FROM A TO (B,C)\n := go;", st);
            Assert.Contains("TRANSITION T2 FROM (B,C) TO A\n := (done OR stop);", st);
            Assert.NotEmpty(Elements("SFCSSDivergence"));
            Assert.NotEmpty(Elements("SFCSSConvergence"));
            // Priorities rank the branches of a divergence however they are numbered; equal ones
            // keep the order of the text.
            string branches = "INITIAL_STEP A :\nEND_STEP\nSTEP B :\nEND_STEP\nSTEP C :\nEND_STEP\nSTEP D :\nEND_STEP\n";
            // Priorities 1, 9 and 5 are ranked and renumbered 1, 2, 3. This gives T1 1, T3 2 and
            // T2 3.
            Restart(branches + "TRANSITION T1 (PRIORITY := 1) FROM A TO B\n := x;\nEND_TRANSITION\n" +
                "TRANSITION T2 (PRIORITY := 9) FROM A TO C\n := y;\nEND_TRANSITION\nTRANSITION T3 (PRIORITY := 5) FROM A TO D\n := z;\nEND_TRANSITION\n");
            Assert.Contains("TRANSITION T2 (PRIORITY := 3) FROM A TO C\n", Editor.ToST());
            Assert.Contains("TRANSITION T3 (PRIORITY := 2) FROM A TO D\n", Editor.ToST());
            // Two equal priorities of 1 keep the text's order, so T2 becomes 2.
            Restart(branches + "TRANSITION T1 (PRIORITY := 1) FROM A TO B\n := x;\nEND_TRANSITION\n" +
                "TRANSITION T2 (PRIORITY := 1) FROM A TO C\n := y;\nEND_TRANSITION\n");
            Assert.Contains("TRANSITION T2 (PRIORITY := 2) FROM A TO C\n", Editor.ToST());

            // Every reading error of one load arrives in a single message, each on its own line.
            List<string> errors = Dialogs.Answering(() => Restart("INITIAL_STEP A :\nTRANSITION T FROM (A, B) TO (C, D)\n := x;\nEND_TRANSITION\nBOGUS\n"));
            // Reading goes on word by word after an error, and after the END_TRANSITION of a transition
            // it cannot wire.
            Assert.Equal(new[] { "missing END_STEP\n" + Message("ErrorReaderUnrecognisedWord", "A") + "\n" + Message("ErrorReaderTransition", "T") + "\n" +
                Message("ErrorReaderUnrecognisedWord", "BOGUS") + "\n" }, errors);
        }

        [Fact]
        public void ValidationNamesEachFaultOfTheDiagram()
        {
            string text = "";
            // An empty chart is one error on its own.
            Editor.ClearAllElements();
            Assert.Equal(1, Editor.GetValidationText(ref text));
            Assert.Equal(Resources.GetString("ErrorNoSFCElements") + "\n", text);
            // No step is initial, B has no input, and A and B converge into one plain transition.
            // That makes three errors, in that order.
            Restart("STEP A :\nEND_STEP\nSTEP B :\nEND_STEP\nTRANSITION T FROM (A, B) TO A\n := x;\nEND_TRANSITION\n");
            text = "";
            Assert.False(Editor.ValidateDiagram());
            Assert.Equal(3, Editor.GetValidationText(ref text));
            Assert.Equal("Step:B - " + Resources.GetString("ElementNoInput") + "\n" + Resources.GetString("MissingInitialStep") + "\n" +
                Resources.GetString("ErrorSimultaneousConvergence"), text);
            // A valid chart passed to ValidateSFC shows the validated message.
            Assert.Equal(new[] { Resources.GetString("SFCDiagramValidated") }, Dialogs.Answering(() => { Restart(Chart); Editor.ValidateSFC(); }));
        }

        [Fact]
        public void OnlyStepsAndTransitionsInTurnConnect()
        {
            Restart("INITIAL_STEP A :\nEND_STEP\nSTEP B :\nEND_STEP\nTRANSITION T FROM A TO B\n := x;\nEND_TRANSITION\n");
            // Shift+R adds a transition that nothing is connected to. Its generated name is taken
            // from the selection.
            Press(Keys.R | Keys.Shift);
            Editor.EndInPlaceEdit();
            string lone = Editor.CurrentElement.Name;
            string refused = Message("InvalidConnection");
            // Step to step and transition to transition are refused. A already leads to T, and
            // linking it to the lone transition as well is refused, while B, which has no output,
            // is accepted.
            Assert.Equal(new[] { refused }, Dialogs.Answering(() => Editor.CreateConnection("A", "B")));
            Assert.Equal(new[] { refused }, Dialogs.Answering(() => Editor.CreateConnection("T", lone)));
            Assert.Equal(new[] { refused }, Dialogs.Answering(() => Editor.CreateConnection("A", lone)));
            Assert.True(Editor.CreateConnection("B", lone));
            // Closing the loop back to B gives B two inputs, so a convergence whose output is B is
            // created.
            Assert.True(Editor.CreateConnection(lone, "B"));
            Editor.RefreshSFC();
            string st = Editor.ToST();
            Assert.Contains("TRANSITION " + lone + " FROM B TO B\n", st);
            Assert.Contains("O=\"B\"", Elements("SFCConvergence"));
        }

        [Fact]
        public void PhysicalAddressesAreNormalisedAndNamed()
        {
            // Each row holds the input, its normalised address and its symbol name. The letter is
            // uppercased, spaces and leading zeros of the word are dropped, and the bit always has
            // two digits. Without a dot, the last two digits are the bit, so 1203 becomes 12.03
            // and 5 becomes 0.05.
            var cases = new[,]
            {
                { "w12.3", "W12.03", "__pa_W12_03" }, { "1203", "12.03", "__pa_12_03" }, { "5", "0.05", "__pa_0_05" },
                { " h0012.15 ", "H12.15", "__pa_H12_15" }, { "A9999.99", "A9999.99", "__pa_A9999_99" },
            };
            for (int i = 0; i < cases.GetLength(0); i++)
            {
                var address = new SFCPhysicalAddress(cases[i, 0]);
                Assert.Equal(cases[i, 1], address.Address);
                Assert.Equal(cases[i, 2], address.SymbolName);
                // Setting SymbolName alone rebuilds the same address, so the two forms convert
                // both ways.
                Assert.Equal(cases[i, 1], new SFCPhysicalAddress { SymbolName = cases[i, 2] }.Address);
            }
            // These are refused: an unknown letter, a word of more than four digits, a bit of
            // three digits and a second dot.
            foreach (string bad in new[] { "X1.00", "12345.00", "1.100", "W1.2.3", "" })
            {
                Assert.False(new SFCPhysicalAddress(bad).IsAvailable, bad);
            }
            // In the symbol form, a bit of one digit is also refused.
            Assert.False(new SFCPhysicalAddress { SymbolName = "__pa_12_3" }.IsAvailable);
            // An address typed in a condition is written to ST as its symbol and kept in the XML
            // as the address.
            Assert.True(Editor.PerformOp((int)OperationType.EditTransitionCondition, "item:T1,expression:w1.2"));
            Assert.Contains(" := __pa_W1_02;", Editor.ToST());
            Assert.Contains("E=\"W1.02\"", Editor.OnGetDataAsXml());
        }

        [Fact]
        public void ColumnOrdersThatFailLeaveTheListShown()
        {
            var list = new ListView();
            list.Columns.Add("Name");
            Editor.Parent.Controls.Add(list);
            // An empty order array throws, yet the list stays visible.
            Assert.Throws<IndexOutOfRangeException>(() => ListViewSettings.SetColumnOrders(list, new int[0]));
            Assert.True(list.Visible);
        }

        [Fact]
        public void ScriptParametersAreReadAsKeyValuePairs()
        {
            // Keys match in any case, unknown keys are ignored, and a value may itself contain
            // colons, as the time T#1m:5s does.
            Assert.True(Editor.PerformOp((int)OperationType.AddStepAction, "NAME:Heat,Qualifier:l,TIME:T#1m:5s,unknown:1,item:Fill"));
            Assert.Contains("\tHeat(L, T#1m:5s);\n", Editor.ToST());
            Assert.True(Editor.PerformOp((int)OperationType.EditActionQualifierTime, "item:Heat,time:T#3s,name:Heat,qualifier:d"));
            Assert.Contains("\tHeat(D, T#3s);\n", Editor.ToST());
            // A missing qualifier, an item that does not exist and a rename with no new name each
            // make the operation fail.
            Assert.False(Editor.PerformOp((int)OperationType.AddStepAction, "name:Cool,item:Fill"));
            Assert.False(Editor.PerformOp((int)OperationType.AddStepAction, "name:Cool,qualifier:n,item:Nowhere"));
            Assert.False(Editor.PerformOp((int)OperationType.EditStepName, "item:Fill"));
            // The case option is taken only as "Match", so "match" makes the operation fail.
            Assert.False(Editor.PerformOp((int)OperationType.FindReplace, "name:heat,item:Warm,case:match,type:All"));
            Assert.True(Editor.PerformOp((int)OperationType.FindReplace, "name:heat,item:Warm,case:Match,type:All"));
            Assert.Contains("\tWarm(D, T#3s);\n", Editor.ToST());
            // An operation number the editor does not know returns false.
            Assert.False(Editor.PerformOp(999, "name:x"));
        }
    }
}
