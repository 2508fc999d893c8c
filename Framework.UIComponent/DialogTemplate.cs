/*
 * Builds a fixed dialog whose footer panel holds three buttons and forwards their clicks, and
 * exposes each button's text and visibility. A flag makes OnDialogClosed fire once even when the
 * dialog is both closed and disposed. Dispose defers itself while the dialog is still shown
 * modally, so a button handler may dispose it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Framework.UIComponent
{
    /// <summary>
    /// The framework's dialog: three buttons along its foot, from right to left the right, the
    /// left and the extended button, each raising its own click event; OnDialogClosed is raised
    /// once, when the dialog closes or is disposed, with the dialog as sender.
    /// </summary>
    public class DialogTemplate : Form
    {
        private readonly FlowLayoutPanel buttonPanel = new FlowLayoutPanel();
        private readonly Button rightButton = new Button();
        private readonly Button leftButton = new Button();
        private readonly Button extendedButton = new Button();
        /// <summary>
        /// Set by the first RaiseDialogClosed so a later close or dispose does not raise
        /// OnDialogClosed again.
        /// </summary>
        private bool closedRaised = false;

        public event EventHandler OnLeftButtonClick;
        public event EventHandler OnRightButtonClick;
        public event EventHandler OnExtendedButtonClick;
        public event EventHandler OnDialogClosed;

        public DialogTemplate()
        {
            // Batches the layout of the added controls into one pass at ResumeLayout.
            SuspendLayout();
            BackColor = Color.FromArgb(246, 246, 246);
            Font = new Font("Segoe UI", 9F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;

            buttonPanel.Dock = DockStyle.Bottom;
            // Right-to-left flow puts the first added button at the right edge, so the add order
            // below fixes the on-screen order.
            buttonPanel.FlowDirection = FlowDirection.RightToLeft;
            buttonPanel.Height = 40;
            buttonPanel.Padding = new Padding(8, 6, 8, 6);
            foreach (Button button in new Button[] { rightButton, leftButton, extendedButton })
            {
                button.Size = new Size(80, 26);
                button.UseVisualStyleBackColor = true;
                buttonPanel.Controls.Add(button);
            }
            rightButton.Name = "rightButton";
            leftButton.Name = "leftButton";
            extendedButton.Name = "extendedButton";
            // Handlers pass the dialog, not the Button, as sender, and skip the call when nothing
            // subscribed.
            rightButton.Click += delegate(object sender, EventArgs e) { if (OnRightButtonClick != null) OnRightButtonClick(this, e); };
            leftButton.Click += delegate(object sender, EventArgs e) { if (OnLeftButtonClick != null) OnLeftButtonClick(this, e); };
            extendedButton.Click += delegate(object sender, EventArgs e) { if (OnExtendedButtonClick != null) OnExtendedButtonClick(this, e); };
            Controls.Add(buttonPanel);
            ResumeLayout(false);
        }

        public bool LeftButtonVisible
        {
            get { return leftButton.Visible; }
            set { leftButton.Visible = value; }
        }

        public bool RightButtonVisible
        {
            get { return rightButton.Visible; }
            set { rightButton.Visible = value; }
        }

        public bool ExtendedButtonVisible
        {
            get { return extendedButton.Visible; }
            set { extendedButton.Visible = value; }
        }

        public string LeftButtonText
        {
            get { return leftButton.Text; }
            set { leftButton.Text = value; }
        }

        public string RightButtonText
        {
            get { return rightButton.Text; }
            set { rightButton.Text = value; }
        }

        public string ExtendedButtonText
        {
            get { return extendedButton.Text; }
            set { extendedButton.Text = value; }
        }

        private void RaiseDialogClosed()
        {
            if (!closedRaised)
            {
                closedRaised = true;
                if (OnDialogClosed != null)
                {
                    OnDialogClosed(this, EventArgs.Empty);
                }
            }
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Base runs first, so FormClosed subscribers are called before OnDialogClosed.
            base.OnFormClosed(e);
            RaiseDialogClosed();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && Modal && Visible && IsHandleCreated)
            {
                // Disposed from its own button while ShowDialog runs: hiding ends the dialog as a
                // close does; it is disposed once ShowDialog has returned and given the other
                // windows back their input (destroyed inside its loop, Mono leaves them disabled)
                if (DialogResult == DialogResult.None)
                {
                    // Any result other than None ends ShowDialog; Cancel is used only when no
                    // button set one.
                    DialogResult = DialogResult.Cancel;
                }
                Hide();
                // Posted to the message loop; when it runs the dialog is hidden, so this branch is
                // skipped and the full dispose follows.
                BeginInvoke(new MethodInvoker(Dispose));
                // Skips base.Dispose and the closed event for now; the posted call does both.
                return;
            }
            if (disposing)
            {
                // Disposing without a close still raises OnDialogClosed; after a close the flag
                // makes this a no-op.
                RaiseDialogClosed();
            }
            base.Dispose(disposing);
        }
    }
}
