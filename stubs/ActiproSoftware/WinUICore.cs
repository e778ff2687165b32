// Plain stand-in for the third-party editor API (namespace ActiproSoftware.WinUICore), written from the
// project's callers (the ST editor, SmartSTEditor); it is not the maker's library.
//
// The ST control only tests a window with "is PopupControl" and closes it; every IntelliPrompt popup of
// the stand-in derives from this form.
using System.Drawing;
using System.Windows.Forms;

namespace ActiproSoftware.WinUICore
{
    /// <summary>A borderless top-level window shown beside the editor (member list, tips).</summary>
    public class PopupControl : Form
    {
        internal PopupControl()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
        }

        protected override bool ShowWithoutActivation
        {
            get { return true; }
        }

        /// <summary>Shows the popup at a screen point, keeping the keyboard focus on the owner control.</summary>
        internal void ShowAt(Control owner, Point screenLocation)
        {
            Location = screenLocation;
            if (!Visible)
            {
                Form ownerForm = owner.FindForm();
                if (ownerForm != null && Owner == null && ownerForm != this)
                    Owner = ownerForm;
                Show();
                // Some window systems give the new window the focus anyway: hand it back.
                if (ownerForm != null)
                    ownerForm.Activate();
                owner.Focus();
            }
        }
    }
}
