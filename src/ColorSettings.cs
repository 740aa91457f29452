using System.Drawing;

namespace ZENLELIO.MTB.MTBMonitor
{
    /// <summary>
    /// The colours of the monitor window, indexed as the RTF colour table of Form1 (\cf, \highlight):
    /// text colours 1 to 5, highlights 8 to 22. A filter's label takes the highlight of its field, so
    /// the labels explain the coloured view.
    /// </summary>
    public static class ColorSettings
    {
        public static readonly Color[] ColTable = new Color[]
        {
            Color.Black,                    // 0: automatic
            Color.Black,                    // 1: text
            Color.Red,                      // 2: ASCII error above 16
            Color.Blue,                     // 3: test message
            Color.DarkOrange,               // 4: ASCII error 1 to 16
            Color.DarkGreen,                // 5: Palm text
            Color.Black,                    // 6: not used
            Color.Black,                    // 7: not used
            Color.White,                    // 8: background
            Color.FromArgb(255, 255, 150),  // 9: port
            Color.FromArgb(190, 255, 190),  // 10: cmd class
            Color.FromArgb(190, 255, 255),  // 11: sub id
            Color.FromArgb(255, 200, 255),  // 12: dev id
            Color.FromArgb(255, 190, 190),  // 13: address
            Color.FromArgb(190, 210, 255),  // 14: cmd nbr
            Color.FromArgb(255, 220, 170),  // 15: proc id
            Color.FromArgb(220, 255, 150),  // 16: MTB instance
            Color.FromArgb(170, 230, 255),  // 17: MTB class
            Color.FromArgb(255, 230, 130),  // 18: MTB function
            Color.FromArgb(220, 220, 220),  // 19: MAC REQ
            Color.FromArgb(230, 210, 255),  // 20: MAC LOW
            Color.FromArgb(255, 210, 230),  // 21: MAC HIGH
            Color.FromArgb(210, 240, 220),  // 22: MAC 6000
        };

        public static Color Port { get { return ColTable[9]; } }
        public static Color CmdClass { get { return ColTable[10]; } }
        public static Color SubID { get { return ColTable[11]; } }
        public static Color DevID { get { return ColTable[12]; } }
        public static Color Address { get { return ColTable[13]; } }
        public static Color CmdNbr { get { return ColTable[14]; } }
        public static Color ProcID { get { return ColTable[15]; } }
        public static Color Instance { get { return ColTable[16]; } }
        public static Color Class { get { return ColTable[17]; } }
        public static Color Function { get { return ColTable[18]; } }
    }
}
