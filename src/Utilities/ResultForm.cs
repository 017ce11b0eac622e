/*
 * Shows a batch's progress as a log and ties its one button and the window's close box to one
 * rule: until Finished is set true, both raise CancelClicked and the window stays open. Once
 * Finished is set, the button is relabelled and closes the window. Ready fires after the window is
 * first shown, so a caller can start work then.
 */
using System;
using System.Windows.Forms;

namespace Dorbevia.Utilities
{
    /// <summary>
    /// The batch's result window: a read-only log and one button, which raises CancelClicked while
    /// the batch runs and closes the window once Finished is set.
    /// </summary>
    public class ResultForm : Form
    {
        public event Action Ready;

        public event Action CancelClicked;

        public bool Finished
        {
            get
            {
                return this.finished;
            }
            set
            {
                this.finished = value;
                // Relabelling here keeps the button text in step with what a click does in the
                // handler below.
                this.button.Text = value ? "Close" : "Cancel";
            }
        }

        public ResultForm()
        {
            this.Text = "Result";
            this.ClientSize = new System.Drawing.Size(560, 320);
            this.logTextBox.Multiline = true;
            this.logTextBox.ReadOnly = true;
            this.logTextBox.ScrollBars = ScrollBars.Both;
            this.logTextBox.WordWrap = false;
            this.logTextBox.Dock = DockStyle.Fill;
            this.button.Dock = DockStyle.Bottom;
            this.button.Click += (sender, e) =>
            {
                if (this.Finished)
                {
                    this.Close();
                }
                else
                {
                    this.CancelClicked?.Invoke();
                }
            };
            this.Controls.Add(this.logTextBox);
            this.Controls.Add(this.button);
            // Going through the property rather than the field also gives the button its first
            // "Cancel" label.
            this.Finished = false;
        }

        public void Write(string text)
        {
            this.logTextBox.AppendText(text);
        }

        public void WriteLine(string text)
        {
            // Uses "\r\n" because a multiline TextBox breaks lines on that pair.
            this.Write(text + "\r\n");
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            // Raised after base.OnShown, so handlers run once the window is on screen.
            this.Ready?.Invoke();
        }

        // Closing the window while the batch runs asks to cancel it instead.
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            if (!this.Finished)
            {
                // The caller must set Finished to true before any Close can succeed.
                e.Cancel = true;
                this.CancelClicked?.Invoke();
            }
        }

        private TextBox logTextBox = new TextBox();

        private Button button = new Button();

        private bool finished;
    }
}
