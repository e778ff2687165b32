using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>Answers the modal windows a test's action opens, as a user at the screen would.</summary>
    internal static class Dialogs
    {
        /// <summary>
        /// Runs the action while a timer answers each modal window it opens: a dialog through the
        /// answer, a message box by closing it. Returns the texts of the message boxes.
        /// </summary>
        public static List<string> Answering(Action action, Action<Form> answer = null)
        {
            var texts = new List<string>();
            var seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            using (var timer = new Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    foreach (Form open in Application.OpenForms.Cast<Form>().Where(f => f.Modal && seen.Add(f)).ToList())
                    {
                        FieldInfo text = open.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                        if (text == null && answer != null)
                        {
                            // Answered outside the tick, so that message boxes it opens are closed too.
                            open.BeginInvoke(answer, open);
                        }
                        else
                        {
                            texts.Add(text != null ? (string)text.GetValue(open) : open.Text);
                            open.Close();
                        }
                    }
                };
                timer.Start();
                action();
            }
            return texts;
        }
    }
}
