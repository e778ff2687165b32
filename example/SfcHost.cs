using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SFCEditor;

namespace Example
{
    /// <summary>
    /// The native host's side of the SFC editor: a window holding SFCEditorControl with the chart
    /// loaded through the control's own entry points (XML through OnSetDataAsXml, SFC text through
    /// SetDataAsST and a tidy, as its ST import does). Every callback is printed; validations are
    /// accepted, and a new action or subchart body gets a new name, which the host then passes back
    /// with the other bodies it keeps, through SFCSymbolNames. As the native host did, the host
    /// passes the keys typed on the chart to the control's key mapping and offers find and zoom.
    /// </summary>
    internal static class SfcHost
    {
        private static Form form;
        private static int bodies;
        private static readonly List<string> actions = new List<string>();
        private static readonly List<string> subcharts = new List<string>();

        public static SFCEditorControl Editor { get; private set; }

        public static void Run(string file)
        {
            Start(file);
            Application.Run(form);
            Stop();
        }

        /// <summary>Shows the window with the chart loaded, or a new chart when there is no file.</summary>
        public static void Start(string file)
        {
            string title = "SFC " + (file != null ? Path.GetFileName(file) : "(new)");
            bodies = 0;
            actions.Clear();
            subcharts.Clear();
            form = new Form { Text = title, ClientSize = new Size(1000, 750) };
            Editor = new SFCEditorControl { Dock = DockStyle.Fill };
            form.Controls.Add(Editor);
            // The control finds and zooms only when its host asks, as the native host's commands did.
            form.Menu = new MainMenu(new[]
            {
                Commands("&Edit", OperationType.Find, OperationType.FindNext, OperationType.FindReplace),
                Commands("&View", OperationType.ZoomIn, OperationType.ZoomOut, OperationType.ZoomToFit, OperationType.ResetZoom),
            });
            Join(Editor);
            Editor.PreviewKeyDown += (sender, e) => e.IsInputKey = !e.Alt;
            Editor.KeyDown += OnKeyDown;
            Editor.SetSFCChartType((int)SFCChartType.SFCChart);
            Editor.SetSFCChartName(file != null ? Path.GetFileNameWithoutExtension(file) : "chart");
            Editor.PerformOp(OperationType.EnableSTCallbackUpdates);
            Editor.PerformOp(OperationType.EnableXMLCallbackUpdates);
            form.Show();
            Editor.SFCEditorInitialised();
            if (file == null)
            {
                Editor.DrawInitialSFCElements();
            }
            else
            {
                // The host keeps its charts with "\r\n" line ends, which the XML pre-processing expects.
                string text = File.ReadAllText(file).Replace("\r\n", "\n").Replace("\n", "\r\n");
                if (text.TrimStart().StartsWith("<"))
                {
                    Editor.OnSetDataAsXml(text);
                }
                else
                {
                    Editor.SetDataAsST(text, true, false, true, Editor.InitialLocation);
                    Editor.TidyAllElementPositions(true);
                }
            }
            // Refreshed as the host does after setting the chart, which also starts the undo history there.
            Editor.RefreshSFC();
            Editor.Focus();
        }

        public static void Stop()
        {
            form.Dispose();
            form = null;
            Editor = null;
        }

        /// <summary>A menu of the control's operations, each enabled as the control answers CanPerformOp.</summary>
        private static MenuItem Commands(string title, params OperationType[] ops)
        {
            var menu = new MenuItem(title);
            foreach (OperationType op in ops)
            {
                OperationType command = op;
                menu.MenuItems.Add(command.ToString(), (sender, e) => Editor.PerformOp(command));
            }
            menu.Popup += (sender, e) =>
            {
                for (int i = 0; i < ops.Length; i++)
                {
                    menu.MenuItems[i].Enabled = Editor.CanPerformOp(ops[i]);
                }
            };
            return menu;
        }

        /// <summary>
        /// A key typed on the chart goes to the control's key mapping (key code, 17 for Ctrl, 16 for
        /// Shift), except those the control handles itself (Delete, the scrolling keys, and all
        /// keys while a name or expression is edited in place) and those with Alt, for the menus.
        /// </summary>
        private static void OnKeyDown(object sender, KeyEventArgs e)
        {
            var editor = (SFCEditorControl)sender;
            if (editor.IsInplaceEdit() || e.Alt)
            {
                return;
            }
            switch (e.KeyCode)
            {
                case Keys.Delete:
                case Keys.PageDown:
                case Keys.PageUp:
                case Keys.Home:
                case Keys.End:
                case Keys.ControlKey:
                case Keys.ShiftKey:
                    return;
            }
            string keys = "name:" + (int)e.KeyCode + (e.Control ? ",type:17" : "") + (e.Shift ? ",item:16" : "");
            e.Handled = editor.PerformOp((int)OperationType.KeyMapping, keys);
        }

        /// <summary>Subscribes the host's answer to each of the control's 18 callbacks.</summary>
        private static void Join(SFCEditorControl editor)
        {
            editor.DisplayModifiedCallback += () => Print("DisplayModified");
            editor.ValidationCallback += (type, text) =>
            {
                Print("Validation", type, text);
                editor.ValidationResult(0, "");
            };
            editor.UpdateSFCSymbolsCallback += (steps, transitions, subcharts, actions, usedTransitions, usedSubcharts, booleanActions) =>
                Print("UpdateSFCSymbols", steps, transitions, subcharts, actions, usedTransitions, usedSubcharts, booleanActions);
            editor.AddActionBodyCallback += (string type, out string name) =>
            {
                name = "Action" + ++bodies;
                Print("AddActionBody", type, name);
                actions.Add(name);
                SymbolNames(editor);
            };
            editor.AddSubchartBodyCallback += (out string name) =>
            {
                name = "Subchart" + ++bodies;
                Print("AddSubchartBody", name);
                subcharts.Add(name);
                SymbolNames(editor);
            };
            editor.ForceCallback += (name, type, state) => Print("Force", name, type, state);
            editor.SetStepTimerCallback += (name, time) => Print("SetStepTimer", name, time);
            editor.SelElementCallback += (name, type, elName) => Print("SelElement", name, type, elName);
            editor.UpdateSTCallback += (st, errors, text) =>
                Print("UpdateST", st.Length + " characters", errors + " errors", text.Trim().Replace("\n", "; "));
            editor.UpdateXMLCallback += xml => Print("UpdateXML", xml.Length + " characters");
            editor.GetSymbolsCallback += (string type, string scope, string access, out string pou, out string symbols) =>
            {
                pou = "";
                symbols = "";
                Print("GetSymbols", type, scope, access);
            };
            editor.OpenSubchartDefCallback += name => Print("OpenSubchartDef", name);
            editor.OpenTransitionDefCallback += name => Print("OpenTransitionDef", name);
            editor.OpenActionDefCallback += name => Print("OpenActionDef", name);
            editor.MessageCallback += (window, clear, message) => Print("Message", window, clear, message);
            editor.GetSymbolAttrCallback += (string name, out string type, out string access) =>
            {
                type = "";
                access = "";
                Print("GetSymbolAttr", name);
            };
            editor.SetStepTimerIntervalFlagCallback += (step, ms) => Print("SetStepTimerIntervalFlag", step, ms);
            editor.CreateBooleanSymbolCallback += (type, name) =>
            {
                Print("CreateBooleanSymbol", type, name);
                editor.CreateBooleanSymbolResult(0, "");
            };
        }

        /// <summary>Passes the action and subchart bodies handed out so far, as the comma-separated lists the control splits.</summary>
        private static void SymbolNames(SFCEditorControl editor)
        {
            editor.SFCSymbolNames(string.Join(",", actions), "", "", "", string.Join(",", subcharts));
        }

        private static void Print(string callback, params object[] args)
        {
            Console.WriteLine("{0} {1}", callback, string.Join(" | ", args));
        }
    }
}
