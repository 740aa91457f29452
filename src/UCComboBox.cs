/*
 * A combo box that delays TextChanged: each edit restarts a timer, and subscribers get the event
 * only once typing pauses for TextChangedDelay milliseconds. Each delayed event then starts a
 * second timer that, after TextHistoryDelay, puts the current text at the top of the dropdown
 * list, which is kept to eight entries. Both are Windows Forms timers, so their ticks run on the
 * UI thread.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Collections.Specialized;

namespace ZENLELIO.MTB.MTBMonitor
{
    class UCComboBox : System.Windows.Forms.ComboBox
    {
        //Member
        System.Windows.Forms.Timer m_TextChangedTimer = null;
        /// <summary>
        /// Every tick of the text timer stops and restarts this timer; when it fires, it records
        /// whatever Text holds at that moment.
        /// </summary>
        System.Windows.Forms.Timer m_HistoryTimer = null;
        /// <summary>
        /// Holds the latest edit's arguments, which are passed on when the delayed event is finally
        /// raised.
        /// </summary>
        EventArgs m_EventArgs = null;

        //variables for properties
        private int m_TextChangedDelay = 0;
        private int m_TextHistoryDelay = 0;

        //Properties
        [DefaultValue(1000), Description("The delay [ms] until TextChanged Event is raised")]
        public int TextChangedDelay
        {
            get { return m_TextChangedDelay; }
            set { m_TextChangedDelay = value; }
        }

        [DefaultValue(5000), Description("The delay [ms] until History is updated. If 0, use UpdateHistory function.")]
        public int TextHistoryDelay
        {
            get { return m_TextHistoryDelay; }
            set { m_TextHistoryDelay = value; }
        }


        //Constructor
        public UCComboBox()
        {
            this.TextChangedDelay = 1000;
            this.TextHistoryDelay = 5000;
            this.m_TextChangedTimer = new System.Windows.Forms.Timer();
            this.m_TextChangedTimer.Tick += new System.EventHandler(this.m_TextChangedTimer_Tick);
            this.m_HistoryTimer = new System.Windows.Forms.Timer();
            this.m_HistoryTimer.Tick += new System.EventHandler(this.m_HistoryTimer_Tick);
        }

        //Override
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                m_TextChangedTimer.Dispose();
                m_HistoryTimer.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            // Stopping first restarts the countdown, so edits at 0 ms and 600 ms with a 1000 ms
            // delay raise one event, at 1600 ms.
            m_TextChangedTimer.Stop();
            // A delay of 0 or less raises TextChanged on the next tick.
            m_TextChangedTimer.Interval = Math.Max(1, this.TextChangedDelay);
            m_TextChangedTimer.Start();
            m_EventArgs = e;
        }

        //TextChanged timer
        private void m_TextChangedTimer_Tick(object sender, EventArgs e)
        {
            m_TextChangedTimer.Stop();
            m_HistoryTimer.Stop();
            // Interval must be positive, so a delay of 0 or less leaves history updates to
            // explicit UpdateHistory calls.
            if (this.TextHistoryDelay > 0)
            {
                m_HistoryTimer.Interval = this.TextHistoryDelay;
                m_HistoryTimer.Start();
            }
            // This base call, which OnTextChanged skips, is what delivers the event to
            // subscribers.
            base.OnTextChanged(m_EventArgs);
        }

        //History timer
        private void m_HistoryTimer_Tick(object sender, EventArgs e)
        {
            m_HistoryTimer.Stop();
            // Text that is already listed keeps its position; new text goes first, and anything
            // past the eighth entry is dropped.
            this.UpdateHistory();
        }

        //Method: Update History
        public void UpdateHistory()
        {
            //Add the new input
            if (!Items.Contains(this.Text))
                Items.Insert(0, this.Text);

            //Limit the numbe of entries to 8 (LIFO - Last in first out)
            while (Items.Count > 8) Items.RemoveAt(8);
        }

        //If needed, get or set the whole history as StringCollection
        public StringCollection History
        {
            get
            {
                StringCollection his = new StringCollection();
                for(int i = 0; i < this.Items.Count; i++)
                    his.Add((string)Items[i]);

                return his;
            }
            set
            {
                // Appends after the existing items with no duplicate check and no eight-entry cap;
                // a null collection is ignored.
                if (value != null)
                    foreach (string entry in value)
                        Items.Add(entry);
            }
        }
    }
}
