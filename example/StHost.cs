using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SmartSTEditor;

namespace Example
{
    /// <summary>
    /// The native host's side of the ST editor: a window holding SmartSTEditorControl with the
    /// program's text, printing the control's events. The symbols file declares, one a line, what
    /// the host's symbol table holds (blank lines and lines starting with '#' are skipped):
    ///   VAR name : TYPE [: description]         a local variable
    ///   VAR_GLOBAL name : TYPE [: description]  a global variable
    ///   FB name : member:TYPE, member:TYPE      a function block type and its members
    ///   STRUCT name : member:TYPE, ...          a structure type and its members
    /// Each goes to the control through EditVariableDeclaration / EditFBStructDeclaration (operation
    /// 0, add), the members as the control's "type,name" entries. Symbols > Rename Variable
    /// renames the variable under the caret in the table and in the code, as the host does.
    /// </summary>
    internal static class StHost
    {
        private const int Add = 0;
        private const int Modify = 1;

        private static Form form;
        // The host's variables: name, type, description, local.
        private static readonly Dictionary<string, (string Type, string Description, bool IsLocal)> variables =
            new Dictionary<string, (string, string, bool)>();

        public static SmartSTEditorControl Editor { get; private set; }

        public static void Run(string programFile, string symbolsFile)
        {
            Start(programFile, symbolsFile);
            Application.Run(form);
            Stop();
        }

        /// <summary>Shows the window with the symbols declared and the program loaded.</summary>
        public static void Start(string programFile, string symbolsFile)
        {
            string title = "ST " + (programFile != null ? Path.GetFileName(programFile) : "(new)");
            form = new Form { Text = title, ClientSize = new Size(800, 600) };
            Editor = new SmartSTEditorControl { Dock = DockStyle.Fill };
            form.Controls.Add(Editor);
            var menu = new MenuStrip();
            var symbols = new ToolStripMenuItem("Symbols");
            symbols.DropDownItems.Add(new ToolStripMenuItem("Rename Variable...", null, (sender, e) => RenameVariable()));
            menu.Items.Add(symbols);
            form.Controls.Add(menu);
            form.MainMenuStrip = menu;
            Editor.SetParentTitle(title);
            Editor.DisplayModifiedCallback += () => Console.WriteLine("DisplayModified");
            Editor.SelectionChangedCallback += (line, col) => Console.WriteLine("SelectionChanged {0},{1}", line, col);
            Editor.ScanUnknownIdentifierCallback += name => Console.WriteLine("ScanUnknownIdentifier {0}", name);
            Editor.UpdateEditCommandsCallback += OnUpdateEditCommands;
            Editor.OpenHelpCallback += () => Console.WriteLine("OpenHelp");
            Editor.ShowFBInstanceCallback += name => Console.WriteLine("ShowFBInstance {0}", name);
            Editor.RedrawCtrlCallback += () => Console.WriteLine("RedrawCtrl");
            if (symbolsFile != null)
            {
                foreach (string line in File.ReadAllLines(symbolsFile))
                {
                    Declare(line);
                }
            }
            if (programFile != null)
            {
                // The host keeps its programs with "\r\n" line ends; loading is no edit to undo.
                string text = File.ReadAllText(programFile).Replace("\r\n", "\n").Replace("\n", "\r\n");
                Editor.SetText(text);
                Editor.PerformOp(OperationType.ClearUndoRedo);
            }
            form.Show();
            Editor.PerformOp(OperationType.SetFocus);
        }

        public static void Stop()
        {
            variables.Clear();
            form.Dispose();
            form = null;
            Editor = null;
        }

        /// <summary>Any non-zero answer enables the edit commands of the context menu.</summary>
        private static void OnUpdateEditCommands(ref int enable)
        {
            enable = 1;
            Console.WriteLine("UpdateEditCommands");
        }

        /// <summary>Pushes one line of the symbols file to the control.</summary>
        private static void Declare(string line)
        {
            line = line.Trim();
            int space = line.IndexOf(' ');
            if (line.Length == 0 || line.StartsWith("#") || space < 0)
            {
                return;
            }
            string kind = line.Substring(0, space).ToUpperInvariant();
            string[] parts = line.Substring(space + 1).Split(new[] { ':' }, 2);
            string name = parts[0].Trim();
            string rest = parts.Length > 1 ? parts[1].Trim() : "";
            switch (kind)
            {
                case "VAR":
                case "VAR_GLOBAL":
                    string[] typeAndDescription = rest.Split(new[] { ':' }, 2);
                    string description = typeAndDescription.Length > 1 ? typeAndDescription[1].Trim() : "";
                    variables[name] = (typeAndDescription[0].Trim(), description, kind == "VAR");
                    Editor.EditVariableDeclaration(Add, name, name, variables[name].Type, description, kind == "VAR");
                    break;
                case "FB":
                case "STRUCT":
                    var members = new List<string>();
                    foreach (string member in rest.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
                    {
                        string[] nameAndType = member.Split(':');
                        members.Add(nameAndType[1].Trim() + "," + nameAndType[0].Trim());
                    }
                    Editor.EditFBStructDeclaration(Add, name, name, "", members.ToArray(), kind == "FB");
                    break;
            }
        }

        /// <summary>Renames the declared variable under the caret: first in the symbol table, then in the code.</summary>
        private static void RenameVariable()
        {
            string oldName = Editor.GetSelectedIdentifierName();
            if (!variables.ContainsKey(oldName))
            {
                Console.WriteLine("Rename: '{0}' is no declared variable", oldName);
                return;
            }
            string newName = Ask("Rename " + oldName, oldName);
            if (string.IsNullOrEmpty(newName) || newName == oldName || variables.ContainsKey(newName))
            {
                return;
            }
            var declaration = variables[oldName];
            variables.Remove(oldName);
            variables[newName] = declaration;
            Editor.EditVariableDeclaration(Modify, oldName, newName, declaration.Type, declaration.Description, declaration.IsLocal);
            Console.WriteLine("RenameVariable {0} -> {1}: {2}", oldName, newName, Editor.RenameVariable(oldName, newName));
        }

        private static string Ask(string title, string text)
        {
            using (var dialog = new Form { Text = title, ClientSize = new Size(260, 50), FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false })
            {
                var box = new TextBox { Text = text, Dock = DockStyle.Top };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                dialog.Controls.Add(ok);
                dialog.Controls.Add(box);
                dialog.AcceptButton = ok;
                return dialog.ShowDialog(form) == DialogResult.OK ? box.Text.Trim() : null;
            }
        }
    }
}
