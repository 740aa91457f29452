/*
 * Runs end-to-end checks of each job of the monitor window through a Monitor test object. Its Feed
 * method takes text lines as incoming traffic, WaitFor gives back the window text once the
 * asked-for text shows, and Pump or Settle lets time and window messages pass. Get, Set and Call
 * reach private fields, controls and handlers by name, so renaming any of them in the form breaks
 * these tests. A Monitor opened with restart checks that the settings written by the previous
 * window come back. The MsgFilter instance lives beyond a single window, which is why one test
 * clears it once its window is gone.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CZCANSRVLib;
using Xunit;
using ZENLELIO.MTB.MTBMonitor;

namespace MonitorTests
{
    /// <summary>
    /// One test for each job of the monitor, done on a real window. Modal dialogs are left out: a
    /// test starts at the step after them.
    /// </summary>
    public class JobTests
    {
        /// <summary>
        /// Each test gets its own fresh temp folder, so the file counts and name patterns checked
        /// later see only that test's files.
        /// </summary>
        static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "mtbmonitor-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Selects the first occurrence of the text in the rich text box and reads back its colour.
        /// The text must be in the window, since IndexOf returning -1 would make Select throw.
        /// </summary>
        static Color ColorOf(Monitor m, string text)
        {
            m.Window.Select(m.Text.IndexOf(text), text.Length);
            return m.Window.SelectionColor;
        }

        [Fact]
        public void MonitorsThroughTheMTBServer()
        {
            using (var m = new Monitor(useMTB: true))
            {
                // With useMTB, both server and client MTB calls are shown, together with info
                // lines and CAN traffic.
                Monitor.Feed("MTB Server Stage1 IMTBStage SetPosition 12.5 = OK",
                    "MTB Client Focus1 IMTBFocus GetPosition  = 250.0",
                    "INFO 3 devices found",
                    "CAN OUT 1 CAN29 1E 10 22 4 1 7 00 00 07 1A");
                // The CAN29 input "1E 10 22 4 1 7 00 00 07 1A" comes out with 04 inserted after
                // the first two bytes. That count covers all four data bytes, including the
                // leading 00 00, which are not printed; only 07 1A follow the header fields.
                string text = m.WaitFor("(0001)<- 1E 10 04 22 04 07 01 07 1A");
                // The MTB rendering joins instance, interface and function as
                // Instance::Interface.Function and keeps the argument text inside the parentheses
                // as it was fed.
                Assert.Contains("( MTB)Stage1::IMTBStage.SetPosition(12.5 ) = OK", text);
                Assert.Contains("( MTB)Focus1::IMTBFocus.GetPosition( ) = 250.0", text);
                Assert.Contains("(Info)3 devices found", text);
            }
        }

        [Fact]
        public void MonitorsTheCANServerDirectlyInTheTextColoursOfTheCode()
        {
            // Without useMTB, the MTB line fed first must never appear, while every CAN message
            // type, and ASCII lines with three status codes, are rendered and coloured.
            using (var m = new Monitor())
            {
                Monitor.Feed("MTB Server Stage1 IMTBStage SetPosition 1 = OK",
                    "CAN OUT 2 CAN11 2 1 0 0 0 0 48 69",
                    "CAN IN 1 String 10 1E 0 0 0 0 \"Version 2.1\"",
                    "CAN IN 3 Palm 0 0 0 0 0 0 53 74 61 67 65",
                    "CAN IN 3 Palm 0 0 0 0 0 0 01 FE",
                    "CAN IN 4 HID 0 0 0 0 0 0 01 A0",
                    "CAN OUT 5 Raw 0 0 0 0 0 0 DE AD",
                    "CAN IN 6 MAC_HIGH 0 0 0 0 0 0 4D 41 43",
                    "CAN IN 6 MAC_LOW 0 0 0 0 0 0 00 11",
                    "CAN OUT 6 MAC_REQ 0 0 0 0 0 0 02",
                    "CAN IN 6 MAC_6000 0 0 0 0 0 0 \"ready\"",
                    "ASCII IN 1 0 motor ready",
                    "ASCII IN 1 10 timeout",
                    "ASCII IN 1 11 bus off");
                string text = m.WaitFor("bus off");
                foreach (string line in new[] { "(0002)<-BAHi", "(0001)->Version 2.1", "(0003)->Stage", "(0003)-><01><FE>", "(0004)-> 01 A0",
                    "(0005)<- DE AD", "(0006)->MAC", "(0006)-> 00 11", "(0006)<- 02", "(0006)->ready", "(0001)-> motor ready" })
                    Assert.Contains(line, text);
                // This proves the MTB server line was dropped when the monitor is not set to use
                // MTB.
                Assert.DoesNotContain("Stage1", text);

                // The colour of an ASCII line follows the number before its text: 0 gives table
                // index 1, 10 gives index 4 and 11 gives index 2. A Palm payload that reads as
                // text takes index 5, and a binary one takes index 1. Colours are compared through
                // ToArgb because Color equality also compares whether a colour is named, and a
                // colour read from a selection is not.
                Assert.Equal(ColorSettings.ColTable[1].ToArgb(), ColorOf(m, "motor ready").ToArgb());
                Assert.Equal(ColorSettings.ColTable[5].ToArgb(), ColorOf(m, "Stage").ToArgb());
                Assert.Equal(ColorSettings.ColTable[1].ToArgb(), ColorOf(m, "<01><FE>").ToArgb());
                Assert.Equal(ColorSettings.ColTable[4].ToArgb(), ColorOf(m, "timeout").ToArgb());
                Assert.Equal(ColorSettings.ColTable[2].ToArgb(), ColorOf(m, "bus off").ToArgb());
            }
        }

        [Fact]
        public void StopTakesNoTrafficUntilStart()
        {
            using (var m = new Monitor())
            {
                // The Stop button's caption toggles between Stop and Start, and the caption is the
                // only state the test can see.
                var stop = m.Get<Button>("buttonStop");
                stop.PerformClick();
                Assert.Equal("Start", stop.Text);
                Monitor.Feed("ASCII IN 1 0 while stopped");
                // Settle makes sure the line fed while stopped has had its chance to arrive before
                // traffic is started again.
                m.Settle();

                stop.PerformClick();
                Assert.Equal("Stop", stop.Text);
                Monitor.Feed("ASCII IN 1 0 after start");
                // Traffic that came in while stopped is dropped rather than held back, so it is
                // missing even after Start.
                Assert.DoesNotContain("while stopped", m.WaitFor("after start"));
            }
        }

        [Fact]
        public void ClearEmptiesWindowAndListAndStopsLogging()
        {
            string dir = NewFolder();
            using (var m = new Monitor())
            {
                // Log to Files, after its file dialog
                m.Set("m_LogFilename", Path.Combine(dir, "clear.mon"));
                m.Set("m_LogToFile", true);
                Monitor.Feed("ASCII IN 1 0 to be cleared");
                m.WaitFor("to be cleared");

                m.Get<Button>("buttonClear").PerformClick();
                // After Clear, the window text and the message list are both empty and logging is
                // switched off.
                m.Pump(300);
                Assert.Equal(string.Empty, m.Text);
                Assert.Empty(m.Get<List<MonitorMessage>>("m_MsgList"));
                Assert.False(m.Get<bool>("m_LogToFile"));
                // Clearing still writes out what had been logged: exactly one file whose name
                // starts with clear is left in the folder.
                Assert.Single(Directory.GetFiles(dir, "clear*.mon"));
            }
        }

        [Fact]
        public void TimeStampShowsOrHidesTheTimeOfAllLinesAndIsKept()
        {
            using (var m = new Monitor())
            {
                Monitor.Feed("ASCII IN 1 0 stamped");
                // With time stamps on, a line starts with hh:mm:ss.fff and a space, followed by
                // the port in parentheses.
                Assert.Matches(@"^\d\d:\d\d:\d\d\.\d{3} \(0001\)-> stamped", m.WaitFor("stamped"));

                m.Get<CheckBox>("checkBoxTimeStamp").Checked = false;
                m.Pump(400);
                // Unchecking the box redraws the lines already shown, not only the new ones, so
                // the old line loses its stamp.
                Assert.StartsWith("(0001)-> stamped", m.Text);
            }

            using (var m = new Monitor(restart: true))
            {
                // The unchecked state was saved when the first window closed, and the new window
                // starts without stamps.
                Assert.False(m.Get<CheckBox>("checkBoxTimeStamp").Checked);
                Monitor.Feed("ASCII IN 1 0 first line");
                Assert.StartsWith("(0001)-> first line", m.WaitFor("first line"));
            }
        }

        [Fact]
        public void ColoredColoursTheLabelsLikeTheirFieldsAndIsKept()
        {
            // Each label beside a filter field is expected to take the ColorSettings colour of
            // that field once Colored is on.
            var labels = new Dictionary<string, Color>
            {
                { "label7", ColorSettings.Port }, { "label2", ColorSettings.Address }, { "label1", ColorSettings.CmdClass },
                { "label3", ColorSettings.CmdNbr }, { "label4", ColorSettings.SubID }, { "label5", ColorSettings.ProcID },
                { "label6", ColorSettings.DevID }, { "label9", ColorSettings.Instance }, { "label10", ColorSettings.Class },
                { "label11", ColorSettings.Function },
            };
            using (var m = new Monitor())
            {
                // The second payload holds backslashes and braces, which have a meaning in RTF. In
                // colour mode they must still show literally.
                Monitor.Feed("CAN IN 3 Palm 0 0 0 0 0 0 53 74 61 67 65", "CAN IN 1 String 10 1E 0 0 0 0 \"saved C:\\data\\{run}.log\"");
                m.WaitFor("{run}");

                m.Get<CheckBox>("checkBoxColored").Checked = true;
                m.Pump(400);
                foreach (var label in labels)
                    Assert.Equal(label.Value, m.Get<Label>(label.Key).BackColor);
                Assert.Contains("(0003)->Stage", m.Text);
                Assert.Contains("(0001)->saved C:\\data\\{run}.log", m.Text);
                // Turning colour on does not change each line's own text colour: the Palm text
                // keeps table index 5.
                Assert.Equal(ColorSettings.ColTable[5].ToArgb(), ColorOf(m, "Stage").ToArgb());
            }

            using (var m = new Monitor(restart: true))
            {
                // Both the checked box and the label colours come back in a restarted window.
                Assert.True(m.Get<CheckBox>("checkBoxColored").Checked);
                Assert.Equal(ColorSettings.Port, m.Get<Label>("label7").BackColor);
            }
        }

        [Fact]
        public void NumericFiltersRedrawAboutASecondAfterTyping()
        {
            using (var m = new Monitor())
            {
                Monitor.Feed("CAN OUT 1 CAN29 1E 10 22 4 1 7 00 00 07 1A",
                    "CAN OUT 2 CAN29 1E 10 23 4 1 7 00 00 07 1B",
                    "CAN OUT 3 CAN29 1E 10 22 5 1 7 00 00 08 1C");
                m.WaitFor(" 1C");

                // The class and device filters only redraw after a delay. At 300 ms the old view
                // is still whole, and by 1.6 s it has been filtered.
                m.Get<ComboBox>("textBoxCmdClass").Text = "22";
                m.Get<ComboBox>("textBoxDevID").Text = "-8";
                m.Pump(300);
                Assert.Contains(" 1B", m.Text);
                m.Pump(1300);
                Assert.Contains(" 1A", m.Text);
                // The 1B line fails because its class is 23. The 1C line passes the class filter
                // but is dropped by the -8 device exclusion, so only 1A is left.
                Assert.DoesNotContain(" 1B", m.Text);
                Assert.DoesNotContain(" 1C", m.Text);
            }
        }

        [Fact]
        public void DataFilterTakesWordsPhrasesAndExcludes()
        {
            using (var m = new Monitor())
            {
                Monitor.Feed("ASCII IN 1 0 motor ready", "ASCII IN 1 0 motor stalled", "ASCII IN 1 0 lamp on", "ASCII IN 1 0 lamp off");
                m.WaitFor("lamp off");

                // Words and quoted phrases are includes, and a leading minus excludes. A line
                // shows when it holds any include and no exclude, so "motor stalled" falls to
                // -stalled and "lamp off" matches no include.
                m.Get<ComboBox>("textBoxString").Text = "motor \"lamp on\" -stalled";
                m.Pump(1500);
                Assert.Contains("motor ready", m.Text);
                Assert.Contains("lamp on", m.Text);
                Assert.DoesNotContain("stalled", m.Text);
                Assert.DoesNotContain("lamp off", m.Text);
            }
        }

        [Fact]
        public void MTBNameFiltersAndPortNames()
        {
            using (var m = new Monitor(useMTB: true))
            {
                Monitor.Feed("MTB Server Stage1 IMTBStage SetPosition 1 = OK",
                    "MTB Server Focus1 IMTBFocus SetPosition 2",
                    "MTB Client Stage1 IMTBStage GetPosition  = 1",
                    "INFO started",
                    "CAN OUT 1 CAN29 1E 10 22 4 1 7 00 00 07 1A");
                m.WaitFor(" 1A");

                // The instance, class and function filters act only on MTB lines. The info line
                // and the CAN line stay visible while GetPosition and Focus1 disappear.
                m.Get<ComboBox>("textBoxInstance").Text = "Stage";
                m.Get<ComboBox>("textBoxClass").Text = "IMTB";
                m.Get<ComboBox>("textBoxFunction").Text = "-Get";
                m.Pump(1500);
                Assert.Contains("Stage1::IMTBStage.SetPosition", m.Text);
                Assert.DoesNotContain("Focus1", m.Text);
                Assert.DoesNotContain("GetPosition", m.Text);
                Assert.Contains("(Info)started", m.Text);

                // A port filter of MTB then keeps MTB lines only, removing the info and CAN lines
                // that the name filters had let through.
                m.Get<ComboBox>("textBoxPort").Text = "MTB";
                m.Pump(1500);
                Assert.Contains("( MTB)", m.Text);
                Assert.DoesNotContain("(Info)", m.Text);
                Assert.DoesNotContain(" 1A", m.Text);
            }
        }

        [Fact]
        public void FilterHistoryIsTakenAfterTypingAndKept()
        {
            using (var m = new Monitor())
            {
                var port = m.Get<ComboBox>("textBoxPort");
                port.Text = "12";
                // The long pump waits out the idle time before the typed text is taken into the
                // history. The history is then read back after a restart.
                m.Pump(7000);
                Assert.Equal(new object[] { "12" }, port.Items.Cast<object>());
            }

            using (var m = new Monitor(restart: true))
                Assert.Equal(new object[] { "12" }, m.Get<ComboBox>("textBoxPort").Items.Cast<object>());
        }

        [Fact]
        public void SaveWritesEveryMessageToAMonFile()
        {
            string file = Path.Combine(NewFolder(), "saved.mon");
            using (var m = new Monitor())
            {
                Monitor.Feed("ASCII IN 1 0 shown", "ASCII IN 1 0 hidden");
                m.WaitFor("hidden");
                // Filtering hides a line from the window but not from the message list, and Save
                // writes the list.
                m.Get<ComboBox>("textBoxString").Text = "shown";
                m.Pump(1500);
                Assert.DoesNotContain("hidden", m.Text);

                m.Call("Save", file); // after the file dialog of Save
            }

            // The filter outlives the window and decides what ToString returns. While "shown" is
            // still the include, the hidden message would render as null, so the filter is cleared
            // first.
            MsgFilter.Instance().SetStrings(string.Empty);
            using (var stream = File.OpenRead(file))
            {
                var saved = (List<MonitorMessage>)new BinaryFormatter().Deserialize(stream);
                // Both messages are saved, and the filtered-out one is the second.
                Assert.Equal(2, saved.Count);
                Assert.EndsWith("(0001)-> hidden\r\n", saved[1].ToString());
            }
        }

        [Fact]
        public void LoadShowsTheFilesSortedByNameAndStopsTheTraffic()
        {
            string dir = NewFolder();
            using (var m = new Monitor())
            {
                // With stamps off, the lines have the fixed text that the position checks below
                // look for.
                m.Get<CheckBox>("checkBoxTimeStamp").Checked = false;
                Monitor.Feed("ASCII IN 1 0 from a");
                m.WaitFor("from a");
                // The braces in this name must pass through to the window title unchanged, as the
                // title assertion below shows.
                m.Call("Save", Path.Combine(dir, "a{1}.mon"));
                // Clearing between the two saves keeps each file down to its own single line.
                m.Get<Button>("buttonClear").PerformClick();
                Monitor.Feed("ASCII IN 1 0 from b");
                m.WaitFor("from b");
                m.Call("Save", Path.Combine(dir, "b.mon"));
            }

            using (var m = new Monitor(restart: true))
            {
                // after the file dialog of Load
                m.Call("LoadFile", new object[] { new[] { Path.Combine(dir, "b.mon"), Path.Combine(dir, "a{1}.mon") } });
                m.Pump(400);
                // The range requires a's line to come before b's. If b's line were missing,
                // IndexOf would give -1 and the range 0 to -2 would fail.
                Assert.InRange(m.Text.IndexOf("(0001)-> from a"), 0, m.Text.IndexOf("(0001)-> from b") - 1);
                // The title names the first file after sorting and adds ", ..." because more than
                // one file was loaded.
                Assert.EndsWith(" - " + Path.Combine(dir, "a{1}.mon") + ", ...", m.Form.Text);
                // Loading files stops live traffic, so the button now offers Start.
                Assert.Equal("Start", m.Get<Button>("buttonStop").Text);

                // a file that holds another type than the monitor's messages is refused, not created
                string foreign = Path.Combine(dir, "foreign.mon");
                using (var stream = File.Create(foreign))
                    new BinaryFormatter().Serialize(stream, new List<MonitorMessage> { new ForeignMessage() });
                // The refused file raises a message box, which is closed and checked by its
                // caption. The message list stays empty afterwards.
                Assert.Equal("Error", m.CloseMessageBox(() => m.Call("LoadFile", new object[] { new[] { foreign } })));
                Assert.False(ForeignMessage.Created);
                Assert.Empty(m.Get<List<MonitorMessage>>("m_MsgList"));
            }
        }

        /// <summary>
        /// A serialisable MonitorMessage subclass that lives only in the test assembly. Its
        /// OnDeserialized hook sets Created, so any instance the formatter built would show.
        /// </summary>
        [Serializable]
        public class ForeignMessage : MonitorMessage
        {
            public static bool Created;

            public ForeignMessage() : base(1, CZCom_MonitorMode.CZCom_MonitorMode_IN, 1, "", MessageType.CZCom_MessageType_String, 0, 0, 0, 0, 0, 0, "foreign") { }

            [OnDeserialized]
            void Deserialized(StreamingContext context) { Created = true; }
        }

        [Fact]
        public void LogWritesAStampedFileAbove10000MessagesAndTheRestAtClose()
        {
            string dir = NewFolder();
            using (var m = new Monitor())
            {
                MsgFilter.Instance().SetStrings("-01"); // keeps the window empty and fast
                m.Set("m_LogFilename", Path.Combine(dir, "log.mon"));
                m.Set("m_LogToFile", true); // after the file dialog of Log to Files
                // The traffic handler is called directly, so 10000 messages arrive quickly. With
                // the filter excluding them, nothing is drawn and nothing is written yet.
                for (int i = 0; i < 10000; i++)
                    m.Call("m_Monitor_MonitorMessage", CZCom_MonitorMode.CZCom_MonitorMode_IN, (short)1, "00:00:00.000", CZCom_MessageType.CZCom_MessageType_HID,
                        (short)0, (short)0, (short)0, (short)0, (short)0, (short)0, new byte[] { 1 });
                m.Pump(500);
                // Reaching exactly 10000 messages does not write a log file.
                Assert.Empty(Directory.GetFiles(dir));

                // The 10001st message triggers the write. All 10001 go to one file named log, two
                // digits, an underscore, six digits and .mon, and the list is emptied.
                Monitor.Feed("CAN IN 4 HID 0 0 0 0 0 0 01");
                m.Settle();
                string[] logs = Directory.GetFiles(dir);
                Assert.Single(logs);
                Assert.Matches(@"^log\d\d_\d{6}\.mon$", Path.GetFileName(logs[0]));
                Assert.Empty(m.Get<List<MonitorMessage>>("m_MsgList"));
                using (var stream = File.OpenRead(logs[0]))
                    Assert.Equal(10001, ((List<MonitorMessage>)new BinaryFormatter().Deserialize(stream)).Count);

                // After more than a second another message goes into the emptied list, and closing
                // the window writes it as a second file.
                m.Pump(1100);
                Monitor.Feed("CAN IN 4 HID 0 0 0 0 0 0 01");
                m.Settle();
            }
            Assert.Equal(2, Directory.GetFiles(dir).Length);
        }

        [Fact]
        public void ContextMenuConvertsTheSelectedBytesAndCopies()
        {
            using (var m = new Monitor())
            {
                Monitor.Feed("CAN IN 4 HID 0 0 0 0 0 0 3F 80 00 00");
                string text = m.WaitFor("3F 80 00 00");
                // The eleven characters select exactly the four hex bytes with their spaces.
                m.Window.Select(text.IndexOf("3F 80 00 00"), 11);

                // Opening the menu relabels the convert items from the selection. Read big-endian,
                // these bytes are unsigned 1,065,353,216 and the float 1.
                m.Call("contextMenuStripConvert_Opening", m.Window, new CancelEventArgs());
                Assert.Equal("unsigned: 1,065,353,216", m.Get<ToolStripMenuItem>("unsignedIntToolStripMenuItem").Text);
                Assert.Equal("float: 1", m.Get<ToolStripMenuItem>("floatToolStripMenuItem").Text);

                m.Get<ToolStripMenuItem>("copyToolStripMenuItem").PerformClick();
                // Copy puts the selected text itself on the clipboard, not a converted value.
                Assert.Equal("3F 80 00 00", Clipboard.GetText());
            }
        }

        [Fact]
        public void FindKeysAndFindWindowSearchTheMonitor()
        {
            using (var m = new Monitor())
            {
                Monitor.Feed("ASCII IN 1 0 motor one", "ASCII IN 1 0 lamp", "ASCII IN 1 0 motor two");
                string text = m.WaitFor("motor two");
                int first = text.IndexOf("motor"), second = text.LastIndexOf("motor");
                m.Window.Select(first, 5);

                // Ctrl+F opens a FindForm owned by the main form. Its text comes from the current
                // selection.
                m.Call("Form1_KeyDown", m.Form, new KeyEventArgs(Keys.Control | Keys.F));
                var find = m.Form.OwnedForms.OfType<FindForm>().Single();
                Assert.Equal("motor", find.Controls.OfType<TextBox>().Single().Text);

                // F3 searches forward from the selection and finds the second "motor"; Shift+F3
                // goes back to the first.
                m.Call("Form1_KeyDown", m.Form, new KeyEventArgs(Keys.F3));
                Assert.Equal(second, m.Window.SelectionStart);
                m.Call("Form1_KeyDown", m.Form, new KeyEventArgs(Keys.Shift | Keys.F3));
                Assert.Equal(first, m.Window.SelectionStart);

                find.Controls.OfType<TextBox>().Single().Text = "LAMP";
                find.Controls.OfType<CheckBox>().Single().Checked = true;
                find.Controls.OfType<Button>().First(b => b.Text == "Find Next").PerformClick();
                // With match case on, "LAMP" does not find "lamp", and a failed search leaves the
                // selection where it was.
                Assert.Equal(first, m.Window.SelectionStart); // no match: stays
                find.Controls.OfType<CheckBox>().Single().Checked = false;
                find.Controls.OfType<Button>().First(b => b.Text == "Find Next").PerformClick();
                Assert.Equal(text.IndexOf("lamp"), m.Window.SelectionStart);
                find.Close();

                m.Window.Select(second, 5);
                // Ctrl+F3 takes the selection as the new search string. Here the selection is
                // itself the found text, so it stays where it is.
                m.Call("Form1_KeyDown", m.Form, new KeyEventArgs(Keys.Control | Keys.F3));
                Assert.Equal("motor", m.Form.SearchString);
                Assert.Equal(second, m.Window.SelectionStart);
            }
        }

        [Fact]
        public void WindowComesBackWhereAndAsItWas()
        {
            using (var m = new Monitor())
            {
                var panel = m.Get<Panel>("panelMTBControls");
                // Every visible control, including those inside the MTB panel, must lie wholly
                // inside the client area at the default size.
                foreach (Control control in m.Form.Controls.Cast<Control>().Concat(panel.Controls.Cast<Control>()).Where(c => c.Visible && c != panel))
                {
                    var bounds = m.Form.RectangleToClient(control.Parent.RectangleToScreen(control.Bounds));
                    Assert.True(m.Form.ClientRectangle.Contains(bounds), control.Name + " is cut off");
                }

                // The new place and size are saved when the window is disposed, and they come back
                // on restart.
                m.Form.Location = new Point(60, 40);
                m.Form.Size = new Size(800, 950);
                m.Pump(200);
            }

            using (var m = new Monitor(restart: true))
            {
                Assert.Equal(new Point(60, 40), m.Form.Location);
                Assert.Equal(new Size(800, 950), m.Form.Size);
            }
        }
    }
}
