/*
 * Checks the rules the monitor rests on, one at a time and without a running window except for the
 * convert menu. Covered are how MsgFilter parses and applies the numeric, string, name and port
 * filters, how MonitorMessage renders each message type as plain text and as RTF, how MTBEncoder
 * turns bytes into text, how filter history is kept, and how selected hex bytes are converted. The
 * filter is a single shared instance, so every test starts and ends with it cleared and time
 * stamps off.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CZCANSRVLib;
using Xunit;
using ZENLELIO.MTB.MTBMonitor;

namespace MonitorTests
{
    /// <summary>
    /// The rules that the jobs rest on: filters, message rendering, text decoding, history, conversion.
    /// </summary>
    public class RuleTests : IDisposable
    {
        /// <summary>
        /// MsgFilter.Instance() gives the one filter that messages consult while rendering, which
        /// is why state set here affects ToString and ToStringCol below.
        /// </summary>
        readonly MsgFilter filter = MsgFilter.Instance();

        /// <summary>
        /// xUnit creates a new instance for each test and disposes it afterwards. Calling Dispose
        /// from the constructor therefore resets the filter both before and after every test.
        /// </summary>
        public RuleTests()
        {
            Dispose();
        }

        public void Dispose()
        {
            Monitor.ClearFilters();
            filter.ShowTime = false;
        }

        /// <summary>
        /// Builds an incoming message with fixed time and header fields 0x22, 0x04, 0x01, 0x07.
        /// Only the type, payload, port, destination and source vary.
        /// </summary>
        static MonitorMessage Message(MessageType type, object data, short port = 1, short dest = 2, short source = 1)
        {
            return new MonitorMessage(1, CZCom_MonitorMode.CZCom_MonitorMode_IN, port, "10:00:00.000", type, dest, source, 0x22, 0x04, 0x01, 0x07, data);
        }

        [Fact]
        public void NumericFiltersSplitHexTokensAndCombineIncludesWithExcludes()
        {
            // Address tokens are read as hex and cut into two-digit pieces, so "123" becomes 0x12
            // and 0x3.
            Assert.True(filter.SetAddress("123"));
            Assert.Equal(new short[] { 0x12, 0x3 }, filter.Address);
            // The setters return whether the list changed. "12 3" yields the same list as before
            // and returns false, while "3 12" reverses the order and returns true.
            Assert.False(filter.SetAddress("12 3"));
            Assert.True(filter.SetAddress("3 12"));

            filter.SetAddress("-1A 10");
            // Once any include is present, values that are neither included nor excluded are
            // hidden, as 0x30 shows.
            Assert.True(filter.ShowAddress(0x10));
            Assert.False(filter.ShowAddress(0x1A));
            Assert.False(filter.ShowAddress(0x30));
            filter.SetAddress("-5");
            // With excludes only, every other value passes.
            Assert.False(filter.ShowAddress(5));
            Assert.True(filter.ShowAddress(6));
            // Text without a hex token clears the filter to null, so all values pass. It counts as
            // a change and returns true.
            Assert.True(filter.SetAddress("xyz"));
            Assert.Null(filter.Address);
            Assert.True(filter.ShowAddress(0x77));

            Assert.True(filter.SetAddress("+10"));
            Assert.True(filter.ShowAddress(0x10));
            Assert.False(filter.ShowAddress(0));

            // Port tokens are cut into four-digit pieces instead, so "12345" gives 0x1234 and 0x5.
            // The names mtb and info map to fixed codes, and the minus makes the info code
            // negative.
            Assert.True(filter.SetPort("mtb -info 12345"));
            Assert.Equal(new short[] { 0x7777, -0x7776, 0x1234, 0x5 }, filter.Port);
        }

        [Fact]
        public void StringFiltersTakeWordsQuotedPhrasesAndExcludes()
        {
            // Both double and single quotes mark a phrase. A minus inside quotes still excludes,
            // and setting the same text again returns false.
            Assert.True(filter.SetStrings("motor \"lamp on\" -err '-bus off'"));
            Assert.Equal(new[] { "motor", "lamp on" }, filter.IncludeStrings);
            Assert.Equal(new[] { "err", "bus off" }, filter.ExcludeStrings);
            Assert.False(filter.SetStrings("motor \"lamp on\" -err '-bus off'"));

            // A text is shown when it holds any include and no exclude. Matching is
            // case-sensitive, so "Motor" fails.
            Assert.True(filter.ShowStrings("the lamp on"));
            Assert.False(filter.ShowStrings("motor err"));
            Assert.False(filter.ShowStrings("stage"));
            Assert.False(filter.ShowStrings("Motor"));
            filter.SetStrings("-err");
            Assert.True(filter.ShowStrings("stage"));
            // A blank string clears both lists to null.
            Assert.True(filter.SetStrings(" "));
            Assert.Null(filter.IncludeStrings);
            Assert.Null(filter.ExcludeStrings);
        }

        [Fact]
        public void CAN29KeepsTheDeviceIdApartAndTheFiltersOnlyApplyToIt()
        {
            var can29 = Message(MessageType.CZCom_MessageType_CAN29, new byte[] { 0, 0, 7, 0x1A, 0xFF }, 0x12, 0x1E, 0x10);
            // The printed length 05 counts all five data bytes, but the two leading zero bytes are
            // not printed. Only 07 1A FF follow the header, whose fields are shown as 22 04 07 01.
            Assert.Equal("(0012)-> 1E 10 05 22 04 07 01 07 1A FF\r\n", can29.ToString());
            // In the RTF form each field gets its own highlight index, and the length and the data
            // share index 8.
            Assert.Equal(@"\cf1\highlight9 (0012)\highlight8 ->\highlight13  1E 10\highlight8  05\highlight10  22\highlight14  04" +
                @"\highlight15  07\highlight11  01\highlight12  07\highlight8  1A FF\par", can29.ToStringCol());
            // With only the two leading zero bytes as data, the length is 02 and nothing follows
            // the header.
            Assert.Equal("(0001)-> 02 01 02 22 04 07 01\r\n", Message(MessageType.CZCom_MessageType_CAN29, new byte[] { 0, 0 }).ToString());

            filter.ShowTime = true;
            Assert.StartsWith("10:00:00.000 (0012)", can29.ToString());
            // With time shown, the stamp is written first and takes highlight 8 in the RTF form.
            Assert.StartsWith(@"\cf1\highlight8 10:00:00.000 \highlight9 (0012)", can29.ToStringCol());

            filter.SetAddress("10");
            Assert.NotNull(can29.ToString());
            filter.SetDevID("-7");
            // A filtered-out message renders as null in both forms, and callers rely on null to
            // mean "don't show".
            Assert.Null(can29.ToString());
            Assert.Null(can29.ToStringCol());
            // The device filter acts only on CAN29, so a CAN11 message to address 0x10 still
            // shows.
            Assert.NotNull(Message(MessageType.CZCom_MessageType_CAN11, new byte[] { 0x48 }, 1, 0x10).ToString());
        }

        [Fact]
        public void EveryOtherMessageTypeKeepsAndShowsItsPayload()
        {
            var palm = Message(MessageType.CZCom_MessageType_Palm, Encoding.ASCII.GetBytes("Stage"));
            Assert.Equal(5, palm.TxtColorIdx);
            // A Palm payload that reads as text takes colour index 5, and a binary one takes index
            // 1.
            Assert.Equal(1, Message(MessageType.CZCom_MessageType_Palm, new byte[] { 1 }).TxtColorIdx);

            // Each entry holds a message, its exact plain line, and one fragment that its RTF line
            // must contain. The payload may be given as bytes or as a string.
            var shown = new[]
            {
                Tuple.Create(Message(MessageType.CZCom_MessageType_CAN11, Encoding.ASCII.GetBytes("Hi")), "(0001)->BAHi", @"\highlight13 BA\highlight8 Hi"),
                Tuple.Create(Message(MessageType.CZCom_MessageType_String, new byte[] { 0x4F, 0x4B, 0x0D }), "(0001)->OK<0D>", "->OK<0D>"),
                Tuple.Create(Message(MessageType.CZCom_MessageType_String, "Version"), "(0001)->Version", "->Version"),
                Tuple.Create(palm, "(0001)->Stage", @"\cf5"),
                Tuple.Create(Message(MessageType.CZCom_MessageType_HID, new byte[] { 1, 0xA0 }), "(0001)-> 01 A0", "-> 01 A0"),
                Tuple.Create(Message(MessageType.CzCom_MessageType_Raw, new byte[] { 0xDE, 0xAD }), "(0001)-> DE AD", "-> DE AD"),
                Tuple.Create(Message(MessageType.CZCom_MessageType_MAC_HIGH, Encoding.ASCII.GetBytes("MAC")), "(0001)->MAC", @"\highlight21 MAC"),
                Tuple.Create(Message(MessageType.CZCom_MessageType_MAC_LOW, new byte[] { 0, 0x11 }), "(0001)-> 00 11", @"\highlight20  00 11"),
                Tuple.Create(Message(MessageType.CZCom_MessageType_MAC_REQ, new byte[] { 2 }), "(0001)-> 02", @"\highlight19  02"),
                Tuple.Create(Message(MessageType.CZCom_MessageType_MAC_6000, "ready"), "(0001)->ready", @"\highlight22 ready"),
                Tuple.Create(Message(MessageType.MTB_Info, "started", 30582), "(Info)->started", "(Info)"),
                Tuple.Create(new MonitorMessage(1, CZCom_MonitorMode.CZCom_MonitorMode_MTB_Server, 30583, "10:00:00.000", MessageType.MTB_Message, 0, 0, 0, 0, 0, 0,
                    "(1 )", "Stage1", "IMTBStage", "Move"), "( MTB)Stage1::IMTBStage.Move(1 )", @"\highlight16 Stage1\highlight17 ::IMTBStage\highlight18 .Move\highlight8 (1 )"),
            };
            foreach (var item in shown)
            {
                Assert.Equal(item.Item2 + "\r\n", item.Item1.ToString());
                Assert.Contains(item.Item3, item.Item1.ToStringCol());
            }

            filter.SetMTBFunction("-Move");
            // The function exclude hides the MTB message.
            Assert.Null(shown.Last().Item1.ToString());
            filter.SetPort("-INFO");
            // The port exclude of INFO hides the info message, which was created with its own port
            // value.
            Assert.Null(shown[10].Item1.ToStringCol());
        }

        [Fact]
        public void EncoderShowsPrintableTextAndOtherBytesInHex()
        {
            bool isText;
            // Printable ASCII comes back as it is and isText is true.
            Assert.Equal("Stage 1", MTBEncoder.Instance.GetString(Encoding.ASCII.GetBytes("Stage 1"), out isText));
            Assert.True(isText);
            // Any other byte is written as <XX> in hex, here 0x0D, 0x00, 0x7F and 0x80, and isText
            // turns false.
            Assert.Equal("A<0D><00><7F><80>", MTBEncoder.Instance.GetString(new byte[] { 0x41, 0x0D, 0, 0x7F, 0x80 }, out isText));
            Assert.False(isText);
        }

        [Fact]
        public void FilterHistoryKeepsEightEntriesNewestFirstWithoutRepeats()
        {
            // The combo box type is internal, so it is created by name through reflection.
            using (var box = (ComboBox)Activator.CreateInstance(typeof(Form1).Assembly.GetType("ZENLELIO.MTB.MTBMonitor.UCComboBox")))
            {
                box.GetType().GetProperty("TextChangedDelay").SetValue(box, 0); // typing then raises TextChanged at once
                foreach (string entry in new[] { "1", "2", "3", "4", "5", "6", "7", "8", "9", "3" })
                {
                    box.Text = entry;
                    box.GetType().GetMethod("UpdateHistory").Invoke(box, null);
                }
                // Only the eight newest entries are kept, newest first, so the oldest entry "1"
                // drops out. The last "3" is already in the list and changes nothing; it is not
                // moved to the front.
                Assert.Equal(new object[] { "9", "8", "7", "6", "5", "4", "3", "2" }, box.Items.Cast<object>());
            }
        }

        [Fact]
        public void ConvertMenuReadsOneBigEndianNumberOf1To8Bytes()
        {
            using (var m = new Monitor())
            {
                // Puts the hex text in the window, selects all of it, runs the menu's opening
                // handler and joins the four item captions.
                Func<string, string> convert = hex =>
                {
                    m.Window.Text = hex;
                    m.Window.SelectAll();
                    m.Call("contextMenuStripConvert_Opening", m.Window, new CancelEventArgs());
                    return string.Join(" | ", new[] { "stringToolStripMenuItem", "unsignedIntToolStripMenuItem", "signedIntToolStripMenuItem", "floatToolStripMenuItem" }
                        .Select(item => m.Get<ToolStripMenuItem>(item).Text));
                };
                Assert.Equal("string: A | unsigned: 65 | signed: 65 | float: -", convert("41"));
                // Two bytes are read as 16 bits: 0xFFF6 is 65,526 unsigned and -10 signed.
                // Non-ASCII bytes show as '?' in the string item.
                Assert.Equal("string: ?? | unsigned: 65,526 | signed: -10 | float: -", convert("FF F6"));
                // Four bytes also give a float; one or two bytes give "-" for float.
                Assert.Equal("string: ??\0\0 | unsigned: 1,065,353,216 | signed: 1,065,353,216 | float: 1", convert("3F 80 00 00"));
                // Eight bytes are read as 64 bits, and the float item shows the double value -1.
                Assert.Equal("string: ??\0\0\0\0\0\0 | unsigned: 13,830,554,455,654,793,216 | signed: -4,616,189,618,054,758,400 | float: -1",
                    convert("BF F0 00 00 00 00 00 00"));
                // Three bytes give no number at all, only the string.
                Assert.Equal("string: ABC | unsigned: - | signed: - | float: -", convert("41 42 43"));
                // A token that is not hex, such as 4G, leaves every item at "-".
                Assert.Equal("string: - | unsigned: - | signed: - | float: -", convert("41 4G"));
            }
        }
    }
}
