/*
 * Edits Settings.Default in place through a property grid, so changes take effect in memory at
 * once. Save writes them to the user settings before its OK result closes the dialog; any other
 * close reloads the stored values and drops the edits. Enter and Escape map to Save and Cancel.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CheckIn
{
    /// <summary>
    /// The settings dialog: Save keeps the edits, Cancel (or closing) reloads the saved settings.
    /// </summary>
    public class TerminalForm : Form
    {
        public TerminalForm()
        {
            Text = "Settings";
            ClientSize = new Size(420, 360);
            var grid = new PropertyGrid { Name = "pgSettings", Dock = DockStyle.Fill, SelectedObject = Properties.Settings.Default };
            var btnSave = new Button { Name = "btnSave", Text = "Save", DialogResult = DialogResult.OK };
            var btnCancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel };
            btnSave.Click += (s, e) => Properties.Settings.Default.Save();
            FormClosed += (s, e) => { if (DialogResult != DialogResult.OK) Properties.Settings.Default.Reload(); };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 32, FlowDirection = FlowDirection.RightToLeft };
            // Right-to-left flow puts Cancel at the right edge and Save to its left.
            buttons.Controls.AddRange(new Control[] { btnCancel, btnSave });
            Controls.Add(grid);
            Controls.Add(buttons);
            AcceptButton = btnSave;
            CancelButton = btnCancel;
        }
    }
}
