using System.Windows.Forms;

namespace ZENLELIO.MTB.MTBMonitor
{
    /// <summary>
    /// The monitor window: a RichTextBox that can show its last line, and selects what it finds,
    /// also where the control itself does not (Mono).
    /// </summary>
    public class RichTextBoxEx : RichTextBox
    {
        public void ScrollToBottom()
        {
            Select(TextLength, 0);
            ScrollToCaret();
        }

        public new int Find(string str, int start, int end, RichTextBoxFinds options)
        {
            int index = base.Find(str, start, end, options);
            if (index >= 0)
                Select(index, str.Length);
            return index;
        }
    }
}
