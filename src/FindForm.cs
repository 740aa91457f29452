/*
 * Shows a small tool window where the user types a search text and picks match case, then passes
 * both to the owning monitor form, which does the search itself. Each button click first writes
 * the typed text into the monitor's SearchString and then calls the monitor's Find with a
 * direction flag. The monitor's own find keys later reuse that stored text. The Reverse flag is
 * set only by Find Previous, and MatchCase is added whenever the box is checked.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ZENLELIO.MTB.MTBMonitor
{
    /// <summary>
    /// The find window of Ctrl+F, owned by the monitor: searches the monitor window through Form1.Find.
    /// </summary>
    public class FindForm : Form
    {
        private Form1 m_Monitor;
        private TextBox textBoxSearch;
        private CheckBox checkBoxMatchCase;
        private Button buttonFindNext;
        private Button buttonFindPrevious;

        public FindForm(Form1 monitor)
        {
            m_Monitor = monitor;

            this.textBoxSearch = new TextBox();
            this.textBoxSearch.Location = new Point(8, 10);
            this.textBoxSearch.Size = new Size(220, 20);
            // Starts from the monitor's current search text. The Ctrl+F test shows this is the
            // selection of the moment, so a reopened window carries on from the last search.
            this.textBoxSearch.Text = monitor.SearchString;

            this.checkBoxMatchCase = new CheckBox();
            this.checkBoxMatchCase.Location = new Point(8, 40);
            this.checkBoxMatchCase.Size = new Size(140, 24);
            this.checkBoxMatchCase.Text = "Match case";

            this.buttonFindNext = new Button();
            this.buttonFindNext.Location = new Point(236, 8);
            this.buttonFindNext.Size = new Size(110, 26);
            this.buttonFindNext.Text = "Find Next";
            this.buttonFindNext.Click += new EventHandler(this.buttonFindNext_Click);

            this.buttonFindPrevious = new Button();
            this.buttonFindPrevious.Location = new Point(236, 40);
            this.buttonFindPrevious.Size = new Size(110, 26);
            this.buttonFindPrevious.Text = "Find Previous";
            this.buttonFindPrevious.Click += new EventHandler(this.buttonFindPrevious_Click);

            // Pressing Enter in the text box acts as Find Next.
            this.AcceptButton = this.buttonFindNext;
            this.ClientSize = new Size(354, 74);
            this.Controls.AddRange(new Control[] { this.textBoxSearch, this.checkBoxMatchCase, this.buttonFindNext, this.buttonFindPrevious });
            this.FormBorderStyle = FormBorderStyle.FixedToolWindow;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Find";
        }

        /// <summary>
        /// The text is stored on the monitor before the search, because Find takes no text and
        /// reads SearchString. MatchCase is ORed into the given direction: Find Previous with the
        /// box checked passes Reverse | MatchCase, and Find Next with it unchecked passes None.
        /// </summary>
        private void Find(RichTextBoxFinds mode)
        {
            m_Monitor.SearchString = textBoxSearch.Text;
            if (checkBoxMatchCase.Checked)
                mode |= RichTextBoxFinds.MatchCase;
            m_Monitor.Find(mode);
        }

        private void buttonFindNext_Click(object sender, EventArgs e)
        {
            Find(RichTextBoxFinds.None);
        }

        private void buttonFindPrevious_Click(object sender, EventArgs e)
        {
            Find(RichTextBoxFinds.Reverse);
        }
    }
}
