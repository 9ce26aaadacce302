using System;
using System.Drawing;
using System.Windows.Forms;

namespace CheckIn
{
    /// <summary>
    /// The main window: a manual lookup (typed card number, Lookup or Enter) and the latest notification.
    /// </summary>
    public class MainForm : Form
    {
        TextBox txtCard = new TextBox { Name = "txtCard", Location = new Point(12, 14), Size = new Size(250, 20) };
        Button btnLookup = new Button { Name = "btnLookup", Text = "Lookup", Location = new Point(272, 12), Size = new Size(80, 24) };
        Label lblNotice = new Label { Name = "lblNotice", Location = new Point(12, 48), Size = new Size(340, 48) };

        public MainForm()
        {
            Text = "CheckIn";
            ClientSize = new Size(364, 104);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            btnLookup.Click += btnLookup_Click;
            AcceptButton = btnLookup;
            Controls.AddRange(new Control[] { txtCard, btnLookup, lblNotice });
        }

        /// <summary>A manual lookup is at door 1, and its card stays until closed.</summary>
        private void btnLookup_Click(object sender, EventArgs e)
        {
            Program.ShowCard(new CardEvent(txtCard.Text, 1, true));
            txtCard.Clear();
        }

        public void ShowNotice(string title, string message)
        {
            lblNotice.Text = title + ": " + message;
        }
    }
}
