/*
 * Collects monitor messages from one of two event sources into a shared list and shows them in
 * batches on a timer. With g_UseMTB set, it logs in through an MTBConnection and gets events
 * through two event sinks; otherwise it subscribes to a MonitorClass directly. Every event handler
 * wraps its arguments in a MonitorMessage and appends it to m_MsgList under a lock, and
 * timer1_Tick appends everything from m_NextDisplayMsg to the end of the list to MonitorWindow.
 * Filter boxes push their text into MsgFilter.Instance(); when that changes, ApplyFilter resets
 * the window so the next tick renders the whole list again. The list is saved to and loaded from
 * .mon files with BinaryFormatter, and log-to-file mode regularly writes it to timestamped files
 * and empties it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CZCANSRVLib;
using System.Runtime.Serialization.Formatters.Binary;
using System.Globalization;
using System.IO;
using System.Diagnostics;
using System.Media;

namespace ZENLELIO.MTB.MTBMonitor
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// The main thread runs as MTA, so every file dialog below is shown on a separate STA
        /// thread that the UI thread joins.
        /// </summary>
        [MTAThread]
        static void Main(string[] args)
        {
            if (args.Length > 0)
            {
                // MTB is turned off only when the first argument equals NOMTB, ignoring case:
                // "nomtb" gives false, any other argument gives true.
                g_UseMTB = (string.Compare(args[0], "NOMTB", true) != 0);
            }
            else
            {
                g_UseMTB = true;
            }

            Application.EnableVisualStyles();
            Application.DoEvents();
            Application.Run(new Form1());
        }

        /// <summary>
        /// The order here matters. m_MsgList must exist before checkBoxColored_CheckedChanged reads
        /// its Count. The sinks must exist before buttonStop_Click attaches handlers to them.
        /// Advise comes last, so events arriving right after it already find handlers.
        /// </summary>
        public Form1()
        {
            InitializeComponent();

            m_MsgList = new List<MonitorMessage>();

            // Builds an RTF colour table from ColorSettings.ColTable, starting at index 1. The
            // empty entry before the first ';' takes RTF colour number 0, so entry i of ColTable
            // becomes RTF colour i. Each coloured batch in timer1_Tick is prefixed with this
            // header.
            StringBuilder header = new StringBuilder(@"{\rtf1\ansi{\colortbl ;");
            for (int i = 1; i < ColorSettings.ColTable.Length; i++)
                header.AppendFormat(@"\red{0}\green{1}\blue{2};", ColorSettings.ColTable[i].R, ColorSettings.ColTable[i].G, ColorSettings.ColTable[i].B);
            header.Append("}\r\n");
            m_RTFHeader = header.ToString();

            // the check boxes come back from the settings without their handlers running
            checkBoxTimeStamp_CheckedChanged(null, null);
            checkBoxColored_CheckedChanged(null, null);

            // Picks the event source once for the life of the form; buttonStop_Click and
            // Form1_Closed branch on the same flag.
            if (g_UseMTB)
            {
                m_MTBConnection = new ZENLELIO.MTB.Api.MTBConnection();
                // The returned client ID is kept for the Logout in Form1_Closed.
                m_ClientID = m_MTBConnection.Login(m_ApplName);
                m_MTBConfig = m_MTBConnection.Configuration;
                m_MTBMonitor = m_MTBConnection.Monitor;
                m_ConfigurationEventSink = new ZENLELIO.MTB.Api.MTBConfigurationEventSink();
                m_MonitorEventSink = new ZENLELIO.MTB.Api.MTBMonitorEventSink();
            }
            else
            {
                m_Monitor = new MonitorClass();
            }

            // attach the handlers as Start does
            buttonStop.Text = "Start";
            // After this call the button reads Stop. Form1_Closed and LoadFile test that text to
            // know that handlers are attached.
            buttonStop_Click(null, null);

            if (g_UseMTB)
            {
                m_MTBConfig.Advise(m_ConfigurationEventSink);
                // The returned monitor ID is needed later for Unadvise.
                m_MonitorID = m_MTBMonitor.Advise(m_MonitorEventSink);
            }

            // From here on, each 200 ms tick renders whatever the handlers have collected.
            timer1.Start();
        }

        /// <summary>
        /// Toggles capture by attaching or detaching the event handlers. The button text is the
        /// only record of the running state, and any text other than "Stop" counts as stopped.
        /// Because the text flips on every call, each += is paired with a later -=. Running the
        /// start branch twice would attach each handler twice, and every message would then be
        /// stored twice.
        /// </summary>
        private void buttonStop_Click(object sender, EventArgs e)
        {
            bool start = (buttonStop.Text != "Stop");

            if (g_UseMTB)
            {
                if (start)
                {
                    m_ConfigurationEventSink.MonitorASCIIEvent += ConfigurationEventSink_MonitorASCIIEvent;
                    m_ConfigurationEventSink.MonitorMessageEvent += ConfigurationEventSink_MonitorMessageEvent;
                    m_MonitorEventSink.MTBMonitorMessageEvent += m_MTBMonitor_MTBMonitorMessageEvent;
                }
                else
                {
                    m_ConfigurationEventSink.MonitorASCIIEvent -= ConfigurationEventSink_MonitorASCIIEvent;
                    m_ConfigurationEventSink.MonitorMessageEvent -= ConfigurationEventSink_MonitorMessageEvent;
                    m_MonitorEventSink.MTBMonitorMessageEvent -= m_MTBMonitor_MTBMonitorMessageEvent;
                }
            }
            else
            {
                if (start)
                {
                    m_Monitor.MonitorMessage += m_Monitor_MonitorMessage;
                    m_Monitor.MonitorASCII += m_Monitor_MonitorASCII;
                }
                else
                {
                    m_Monitor.MonitorMessage -= m_Monitor_MonitorMessage;
                    m_Monitor.MonitorASCII -= m_Monitor_MonitorASCII;
                }
            }

            buttonStop.Text = start ? "Stop" : "Start";
        }

        /// <summary>
        /// Saves any pending log first, then persists the filter histories and window placement.
        /// Only after that does it detach the handlers, unadvise both sinks and log out, in that
        /// order, and only in MTB mode.
        /// </summary>
        private void Form1_Closed(object sender, EventArgs e)
        {
            StopLogging();

            MTBMonitor.Default.PortHistory = textBoxPort.History;
            MTBMonitor.Default.CmdClassHistory = textBoxCmdClass.History;
            MTBMonitor.Default.SubIDHistory = textBoxSubID.History;
            MTBMonitor.Default.DevIDHistory = textBoxDevID.History;
            MTBMonitor.Default.AddressHistory = textBoxAddress.History;
            MTBMonitor.Default.CmdNbrHistory = textBoxCmdNbr.History;
            MTBMonitor.Default.ProcIDHistory = textBoxProcID.History;
            MTBMonitor.Default.DataHistory = textBoxString.History;

            MTBMonitor.Default.InstanceHistory = textBoxInstance.History;
            MTBMonitor.Default.ClassHistory = textBoxClass.History;
            MTBMonitor.Default.FunctionHistory = textBoxFunction.History;

            // When the form is maximized or minimized, Location and Size describe that state, so
            // RestoreBounds is used to store the normal bounds.
            if (this.WindowState == FormWindowState.Normal)
            {
                MTBMonitor.Default.FormPos = Location;
                MTBMonitor.Default.FormSize = Size;
            }
            else
            {
                MTBMonitor.Default.FormPos = RestoreBounds.Location;
                MTBMonitor.Default.FormSize = RestoreBounds.Size;
            }

            MTBMonitor.Default.FormWindowState = WindowState;

            MTBMonitor.Default.Save();

            // Detaches the handlers before the sinks are unadvised, so no event reaches a closing
            // form.
            if (buttonStop.Text == "Stop")
                buttonStop_Click(null, null);

            if (g_UseMTB)
            {
                m_MTBMonitor.Unadvise(m_MonitorID);
                m_MTBConfig.Unadvise(m_ConfigurationEventSink);
                m_MTBConnection.Logout(m_ClientID);
            }
        }

        /// <summary>
        /// Restores the filter histories and the saved window placement. Each extra running
        /// instance is shifted by 30 pixels so windows do not stack exactly.
        /// </summary>
        private void Form1_Load(object sender, EventArgs e)
        {
            textBoxPort.History = MTBMonitor.Default.PortHistory;
            textBoxCmdClass.History = MTBMonitor.Default.CmdClassHistory;
            textBoxSubID.History = MTBMonitor.Default.SubIDHistory;
            textBoxDevID.History = MTBMonitor.Default.DevIDHistory;
            textBoxAddress.History = MTBMonitor.Default.AddressHistory;
            textBoxCmdNbr.History = MTBMonitor.Default.CmdNbrHistory;
            textBoxProcID.History = MTBMonitor.Default.ProcIDHistory;
            textBoxString.History = MTBMonitor.Default.DataHistory;

            textBoxInstance.History = MTBMonitor.Default.InstanceHistory;
            textBoxClass.History = MTBMonitor.Default.ClassHistory;
            textBoxFunction.History = MTBMonitor.Default.FunctionHistory;

            // The count includes this process, so the first instance gets offset 0 and the third
            // gets 60.
            int numberOfRuns = System.Diagnostics.Process.GetProcessesByName(System.Diagnostics.Process.GetCurrentProcess().ProcessName).Length;
            int offset = (30 * (numberOfRuns - 1));

            Point formPos = MTBMonitor.Default.FormPos;
            formPos.Offset(offset, offset);
            Location = formPos;

            Size = MTBMonitor.Default.FormSize;

            // The union of all screens' working areas. IsVisible is true if any part of the window
            // rectangle touches it, so a window that is only partly off screen keeps its position.
            Region WorkingArea = new Region(Screen.PrimaryScreen.WorkingArea);
            foreach (Screen screen in Screen.AllScreens)
            {
                WorkingArea.Union(screen.WorkingArea);
            }
            if (!WorkingArea.IsVisible(new Rectangle(Location, Size)))
            {
                Location = new Point(offset, offset);
            }

            // A saved Minimized state is skipped, so the application never opens minimized.
            if(MTBMonitor.Default.FormWindowState != FormWindowState.Minimized)
                WindowState = MTBMonitor.Default.FormWindowState;
        }



        private void buttonClear_Click(object sender, EventArgs e)
        {
            // Writes any collected log data before the list is discarded.
            StopLogging();
            Clear();
        }

        /// <summary>
        /// Empties the window, the display index and the list together. This keeps m_NextDisplayMsg
        /// within the list for timer1_Tick.
        /// </summary>
        private void Clear()
        {
            MonitorWindow.Clear();
            m_NextDisplayMsg = 0;
            lock (m_MsgList)
            {
                m_MsgList.Clear();
            }
        }

        private void buttonSave_Click(object sender, EventArgs e)
        {
            // An empty name after the dialog means it was cancelled. The context menu's "Save to
            // file..." item also runs this handler.
            m_Filename = string.Empty;
            Thread userInputThread = new Thread(GetSaveFileName);
            userInputThread.SetApartmentState(ApartmentState.STA);
            userInputThread.Start();
            // Join blocks the UI thread until the dialog on the STA thread closes, so m_Filename
            // is final below.
            userInputThread.Join();

            if (m_Filename.Length > 0)
                Save(m_Filename);
        }

        /// <summary>
        /// Runs on the STA worker thread. It sets m_Filename only on OK, and Save chooses the
        /// format from the extension picked here.
        /// </summary>
        private void GetSaveFileName()
        {
            SaveFileDialog savefile = new SaveFileDialog();

            savefile.Filter = "MTBMonitor files (*.mon)|*.mon|txt files (*.txt) - not reloadable! |*.txt";

            savefile.FilterIndex = 1;
            savefile.RestoreDirectory = true;

            if (savefile.ShowDialog() == DialogResult.OK)
                m_Filename = savefile.FileName;
        }

        /// <summary>
        /// Shows the open dialog on an STA thread. LoadFile runs only when at least one name is
        /// set.
        /// </summary>
        private void buttonLoad_Click(object sender, EventArgs e)
        {
            Thread userInputThread = new Thread(GetLoadFileName);
            userInputThread.SetApartmentState(ApartmentState.STA);
            userInputThread.Start();
            userInputThread.Join();

            if (m_LoadFileNames != null && m_LoadFileNames.Length > 0)
                LoadFile(m_LoadFileNames);
        }

        private void GetLoadFileName()
        {
            OpenFileDialog openfile = new OpenFileDialog();

            openfile.Filter = "MTBMonitor files (*.mon)|*.mon";

            openfile.FilterIndex = 1;
            openfile.RestoreDirectory = true;
            // Several files can be chosen; LoadFile merges them in name order.
            openfile.Multiselect = true;

            if (openfile.ShowDialog() == DialogResult.OK)
                m_LoadFileNames = openfile.FileNames;
        }

        /// <summary>
        /// Replaces the current list with the contents of one or more .mon files. Live capture is
        /// stopped and any log is saved first. The timer is paused so nothing renders while files
        /// are being read.
        /// </summary>
        private void LoadFile(string[] filenames)
        {
            if (buttonStop.Text == "Stop")
            {
                buttonStop_Click(null, null);
            }

            StopLogging();
            Clear();
            timer1.Stop();

            List<string> sortedfilenames = new List<string>(filenames);
            // Messages are appended in sorted file order. Log files named by GetActualLogFileName,
            // such as run05_143000 and run05_150000, therefore load in time order within a month.
            sortedfilenames.Sort();

            foreach (string filename in sortedfilenames)
            {
                // Type lookup during deserialization goes through MonFileBinder.
                BinaryFormatter bf = new BinaryFormatter();
                bf.Binder = new MonFileBinder();

                using (FileStream stream = new FileStream(filename, FileMode.Open))
                {
                    try
                    {
                        // AddRange runs only after the whole file has deserialized, so a file that
                        // fails adds nothing and the loop goes on to the next file.
                        m_MsgList.AddRange((List<MonitorMessage>)bf.Deserialize(stream));
                    }
                    catch (Exception)
                    {
                        System.Windows.Forms.MessageBox.Show("Cannot load " + filename + "!\r\nThis is no valid MTBMonitor file.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    finally
                    {
                        // Runs whether or not the file loaded, so the timer is always restarted
                        // and the next tick renders the list from index 0.
                        m_NextDisplayMsg = 0;
                        timer1.Start();
                    }
                }
            }

            // Uses the first sorted name in the title, and ", ..." marks that more files were
            // loaded.
            Text = String.Format("MTB2011 Monitor {0} - {1}", Application.ProductVersion, sortedfilenames[0]);
            if(sortedfilenames.Count > 1)
                Text += ", ...";
        }

        /// <summary>
        /// Above 100000 stored messages it asks before colouring. On No, setting Checked to false
        /// runs this handler again through its else branch, which resets the labels and calls
        /// ApplyFilter before the return here. Otherwise the field labels take the colours of their
        /// fields, and everything is rendered again in the new mode.
        /// </summary>
        private void checkBoxColored_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxColored.Checked)
            {
                if (m_MsgList.Count > 100000)
                {
                    if ((MessageBox.Show("Coloring for a large amount of messages is very slow.\r\nDo you want to colorize anyway?"
                                          , "MTB2011 - Monitor", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No))
                    {
                        checkBoxColored.Checked = false;
                        return;
                    }
                }

                label1.BackColor = ColorSettings.CmdClass;
                label2.BackColor = ColorSettings.Address;
                label3.BackColor = ColorSettings.CmdNbr;
                label4.BackColor = ColorSettings.SubID;
                label5.BackColor = ColorSettings.ProcID;
                label6.BackColor = ColorSettings.DevID;
                label7.BackColor = ColorSettings.Port;

                label9.BackColor = ColorSettings.Instance;
                label10.BackColor = ColorSettings.Class;
                label11.BackColor = ColorSettings.Function;
            }
            else
            {
                label1.BackColor = Control.DefaultBackColor;
                label2.BackColor = Control.DefaultBackColor;
                label3.BackColor = Control.DefaultBackColor;
                label4.BackColor = Control.DefaultBackColor;
                label5.BackColor = Control.DefaultBackColor;
                label6.BackColor = Control.DefaultBackColor;
                label7.BackColor = Control.DefaultBackColor;

                label9.BackColor = Control.DefaultBackColor;
                label10.BackColor = Control.DefaultBackColor;
                label11.BackColor = Control.DefaultBackColor;
            }

            ApplyFilter();
        }

        void ConfigurationEventSink_MonitorASCIIEvent(object MonMode, short PortNbr, object ErrorStateNbr, string stText)
        {
            // The configuration sink delivers the same data typed as object. Casting and
            // forwarding makes both sources produce identical MonitorMessages.
            m_Monitor_MonitorASCII((CZCom_MonitorMode)MonMode, PortNbr, (CZCom_Error)ErrorStateNbr, stText);
        }

        void ConfigurationEventSink_MonitorMessageEvent(object MonMode, short PortNbr, string stTime, object MsgType, short DestAddr, short SourceAddr, short CmdClass, short CmdNbr, short CmdSubNbr, short sPID, object vData)
        {
            m_Monitor_MonitorMessage((CZCom_MonitorMode)MonMode, PortNbr, stTime, (CZCom_MessageType)MsgType, DestAddr, SourceAddr, CmdClass, CmdNbr, CmdSubNbr, sPID, vData);
        }

        /// <summary>
        /// Turns an ASCII monitor line into a string-type message. The colour index is 2 for error
        /// states above 16, 4 for 1 to 16, and 1 otherwise; error state 5, for example, gives 4.
        /// </summary>
        private void m_Monitor_MonitorASCII(CZCom_MonitorMode MonMode, short PortNbr, CZCom_Error ErrorStateNbr, string stText)
        {
            int colIdx = 1;
            if ((int)ErrorStateNbr > 16)
                colIdx = 2;
            else if ((int)ErrorStateNbr > 0)
                colIdx = 4;

            // Expects at least 12 characters, taking the time from the first 12; shorter text
            // makes Substring throw.
            string stTime = stText.Substring(0, 12);

            // Keeps the text after the first ')' at or after index 12. If there is none, IndexOf
            // returns -1, the start becomes 0, and the whole text is kept.
            object pData = stText.Substring(stText.IndexOf(")", 12) + 1);

            MonitorMessage monMsg = new MonitorMessage(colIdx, MonMode, PortNbr, stTime, MessageType.CZCom_MessageType_String, 0, 0, 0, 0, 0, 0, pData);
            // Handlers run on the event source's thread, so every add takes the lock that
            // timer1_Tick holds while rendering.
            lock (m_MsgList)
            {
                m_MsgList.Add(monMsg);
            }
        }


        /// <summary>
        /// Stores a binary message in colour 1; the message type is cast to MessageType.
        /// </summary>
        private void m_Monitor_MonitorMessage(CZCom_MonitorMode MonMode, short PortNbr, string stTime, CZCom_MessageType MsgType, short DestAddr, short SourceAddr, short CmdClass, short CmdNbr, short CmdSubNbr, short sPID, object vData)
        {
            MonitorMessage monMsg = new MonitorMessage(1, MonMode, PortNbr, stTime, (MessageType)MsgType, DestAddr, SourceAddr, CmdClass, CmdNbr, CmdSubNbr, sPID, vData);
            lock (m_MsgList)
            {
                m_MsgList.Add(monMsg);
            }
        }

        /// <summary>
        /// Builds a message from an MTB monitor dictionary. Info entries keep Parameters as plain
        /// data. Other entries count as server messages unless their source is Client.
        /// </summary>
        void m_MTBMonitor_MTBMonitorMessageEvent(IDictionary message)
        {
            CZCom_MonitorMode monMode = CZCom_MonitorMode.CZCom_MonitorMode_MTB_Server;
            
            MonitorMessage monMsg;
            if ((ZENLELIO.MTB.Api.MTBMonitorMessageSource)message["Source"] == ZENLELIO.MTB.Api.MTBMonitorMessageSource.Info)
            {
                monMsg = new MonitorMessage(1, monMode, 30582, (string)message["TimeStamp"], MessageType.MTB_Info, 0, 0, 0, 0, 0, 0, (string)message["Parameters"]);
            }
            else
            {
                if ((ZENLELIO.MTB.Api.MTBMonitorMessageSource)message["Source"] == ZENLELIO.MTB.Api.MTBMonitorMessageSource.Client)
                {
                    monMode = CZCom_MonitorMode.CZCom_MonitorMode_MTB_Client;
                }

                // Formats the call text. For example, Parameters "a, 2" with Return "0" gives "(a,
                // 2 ) = 0", and an empty Return leaves "(a, 2 )".
                StringBuilder sb = new StringBuilder();
                sb.Append("(");
                sb.Append((string)message["Parameters"]);
                sb.Append(" )");
                if (!string.IsNullOrEmpty((string)message["Return"]))
                    sb.AppendFormat(" = {0}", message["Return"]);

                monMsg = new MonitorMessage(1, monMode, 30583, (string)message["TimeStamp"], MessageType.MTB_Message, 0, 0, 0, 0, 0, 0, sb.ToString(), (string)message["InstanceID"], (string)message["Interface"], (string)message["Method"]);
            }
            
            lock (m_MsgList)
            {
                m_MsgList.Add(monMsg);
            }
        }

        /// <summary>
        /// Adds a local message stamped with the current time. buttonTest_Click uses it to report
        /// its timing.
        /// </summary>
        private void AddDummyMessage(string text, int colIdx)
        {
            MonitorMessage dummy = new MonitorMessage(colIdx, (CZCom_MonitorMode)0, 0, DateTime.Now.ToString("HH:mm:ss.fff"), MessageType.CZCom_MessageType_String, 0, 0, 0, 0, 0, 0, text);
            lock (m_MsgList)
            {
                m_MsgList.Add(dummy);
            }
        }

        /// <summary>
        /// The list itself is kept. Clearing the window and resetting the index makes the next
        /// timer1_Tick render every stored message from index 0, so filter and mode changes apply
        /// to all of them.
        /// </summary>
        private void ApplyFilter()
        {
            MonitorWindow.Clear();
            m_NextDisplayMsg = 0;
        }

        private void checkBoxTimeStamp_CheckedChanged(object sender, EventArgs e)
        {
            // ShowTime lives on the shared MsgFilter instance, like all the settings below.
            MsgFilter.Instance().ShowTime = checkBoxTimeStamp.Checked;
            ApplyFilter();
        }

        private void textBoxCmdClass_TextChanged(object sender, EventArgs e)
        {
            // Each filter box re-renders only when its MsgFilter setter returns true. Otherwise
            // the window is left as it is.
            if (MsgFilter.Instance().SetCmdClass(textBoxCmdClass.Text))
                ApplyFilter();
        }

        private void textBoxPort_TextChanged(object sender, EventArgs e)
        {
            if (MsgFilter.Instance().SetPort(textBoxPort.Text))
                ApplyFilter();
        }

        private void textBoxSubID_TextChanged(object sender, EventArgs e)
        {
            if (MsgFilter.Instance().SetSubID(textBoxSubID.Text))
                ApplyFilter();
        }

        private void textBoxDevID_TextChanged(object sender, EventArgs e)
        {
            if (MsgFilter.Instance().SetDevID(textBoxDevID.Text))
                ApplyFilter();
        }

        private void textBoxAddress_TextChanged(object sender, EventArgs e)
        {
            if (MsgFilter.Instance().SetAddress(textBoxAddress.Text))
                ApplyFilter();
        }

        private void textBoxProcID_TextChanged(object sender, EventArgs e)
        {
            if (MsgFilter.Instance().SetProcID(textBoxProcID.Text))
                ApplyFilter();
        }

        private void textBoxCmdNbr_TextChanged(object sender, EventArgs e)
        {
            if (MsgFilter.Instance().SetCmdNbr(textBoxCmdNbr.Text))
                ApplyFilter();
        }

        private void textBoxString_TextChanged(object sender, EventArgs e)
        {
            if (MsgFilter.Instance().SetStrings(textBoxString.Text))
                ApplyFilter();
        }

        private void textBoxInstance_TextChanged(object sender, EventArgs e)
        {
            // This and the next two boxes sit in panelMTBControls and set the MTB instance, class
            // and function filters.
            if (MsgFilter.Instance().SetMTBInstance(textBoxInstance.Text))
                ApplyFilter();
        }

        private void textBoxClass_TextChanged(object sender, EventArgs e)
        {
            if (MsgFilter.Instance().SetMTBClass(textBoxClass.Text))
                ApplyFilter();
        }

        private void textBoxFunction_TextChanged(object sender, EventArgs e)
        {
            if (MsgFilter.Instance().SetMTBFunction(textBoxFunction.Text))
                ApplyFilter();
        }

        /// <summary>
        /// Sends one million synthetic messages through the live handler path and then adds the
        /// elapsed milliseconds as a colour-3 message. CmdClass cycles from 0 to 9 and CmdNbr is
        /// i/10 mod 256; for i = 12345 that gives CmdClass 5 and CmdNbr 210.
        /// </summary>
        private void buttonTest_Click(object sender, EventArgs e)
        {
            byte[] dummydata = new byte[] { 1, 2, 3, 4, 5 };

            DateTime starttime = DateTime.Now;

            for (int i = 0; i < 1000000; i++)
            {
                m_Monitor_MonitorMessage(CZCom_MonitorMode.CZCom_MonitorMode_MTB_Server, 0x99, "00:00:00.000", CZCom_MessageType.CZCom_MessageType_Parameter, 0xAA, 0xBB, (short)(i % 10), (short)(i / 10 % 256), 0xEE, 0xFF, dummydata);
            }

            DateTime stoptime = DateTime.Now;
            TimeSpan diff = stoptime.Subtract(starttime);

            AddDummyMessage(diff.TotalMilliseconds.ToString() + " ms", 3);
        }

        /// <summary>
        /// Renders the messages added since the last tick. It holds the list lock for the whole
        /// render, so event handlers on other threads wait until it finishes. LogToFile runs after
        /// the lock is released.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            lock (m_MsgList)
            {
                // Nothing new means no work. It also ensures that start is below Count, which the
                // m_MsgList[start] read below depends on.
                if (m_NextDisplayMsg == m_MsgList.Count)
                    return;

                int start = m_NextDisplayMsg;
                int end = m_MsgList.Count;
                // Advances the index before rendering, so the messages in [start, end) are shown
                // exactly once.
                m_NextDisplayMsg = end;

                if (checkBoxColored.Checked)
                {
                    // Coloured mode joins each message's RTF fragment into a single block. The
                    // block is wrapped in the colour-table header and a closing brace and inserted
                    // at the end through SelectedRtf.
                    StringBuilder sb = new StringBuilder();

                    for (int i = start; i < end; i++)
                    {
                        sb.Append(m_MsgList[i].ToStringCol());
                    }

                    if (sb.Length > 0)
                    {
                        sb.Insert(0, m_RTFHeader);
                        sb.Append("\r\n}\r\n");
                        MonitorWindow.SuspendLayout();
                        // An empty selection at the end of the text makes SelectedRtf insert
                        // rather than replace.
                        MonitorWindow.Select(MonitorWindow.Text.Length, 0);
                        MonitorWindow.SelectedRtf = sb.ToString();
                        MonitorWindow.ScrollToBottom();
                        MonitorWindow.ResumeLayout();
                    }
                }
                else
                {
                    MonitorWindow.SuspendLayout();

                    StringBuilder sb = new StringBuilder();
                    bool updated = false;
                    // Plain mode groups consecutive messages that share a colour into a single
                    // AppendText. For example, colour indices 1, 1, 4, 1 produce three appends:
                    // two messages in colour 1, then one in 4, then one in 1.
                    int actCol = m_MsgList[start].TxtColorIdx;
                    for (int i = start; i < end; i++)
                    {
                        if (m_MsgList[i].TxtColorIdx == actCol)
                        {
                            sb.Append(m_MsgList[i].ToString());
                        }
                        else
                        {
                            // A colour change flushes the group collected so far in its own colour
                            // before starting a new group.
                            if (sb.Length > 0)
                            {
                                MonitorWindow.Select(MonitorWindow.Text.Length, 0);
                                MonitorWindow.SelectionColor = ColorSettings.ColTable[actCol];
                                MonitorWindow.AppendText(sb.ToString());
                                updated = true;
                            }
                            sb = new StringBuilder(m_MsgList[i].ToString());
                            actCol = m_MsgList[i].TxtColorIdx;
                        }
                    }
                    // Flushes the last group, which the loop never writes itself.
                    if (sb.Length > 0)
                    {
                        MonitorWindow.Select(MonitorWindow.Text.Length, 0);
                        MonitorWindow.SelectionColor = ColorSettings.ColTable[actCol];
                        MonitorWindow.AppendText(sb.ToString());
                        updated = true;
                    }

                    if (updated == true)
                        MonitorWindow.ScrollToBottom();

                    MonitorWindow.ResumeLayout();
                }
            }

            LogToFile();
        }

        /// <summary>
        /// .mon names get the whole list, unfiltered, through BinaryFormatter, overwriting any
        /// existing file. Any other name gets the window's visible text as plain text, which is
        /// then opened with its associated program. That text cannot be loaded back.
        /// </summary>
        private void Save(string filename)
        {
            if (filename.EndsWith(".mon"))
            {
                BinaryFormatter bf = new BinaryFormatter();

                using (FileStream stream = new FileStream(filename, FileMode.Create))
                {
                    try
                    {
                        // Serializes under the lock so handlers cannot change the list mid-write.
                        lock (m_MsgList)
                        {
                            bf.Serialize(stream, m_MsgList);
                        }
                    }
                    catch (Exception)
                    {
                        System.Windows.Forms.MessageBox.Show("Cannot save " + filename + "!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }
            else
            {
                try
                {
                    MonitorWindow.SaveFile(filename, RichTextBoxStreamType.PlainText);
                    Process.Start(filename);
                }
                catch (Exception)
                {
                    System.Windows.Forms.MessageBox.Show("Cannot save " + filename + "!", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

        /// <summary>
        /// Fills the read-only conversion items from the current selection. The selection is read
        /// as space-separated hex bytes, and any byte that fails to parse leaves every item at "-".
        /// </summary>
        private void contextMenuStripConvert_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            stringToolStripMenuItem.Text = "string: -";
            signedIntToolStripMenuItem.Text = "signed: -";
            unsignedIntToolStripMenuItem.Text = "unsigned: -";
            floatToolStripMenuItem.Text = "float: -";

            string selText = this.MonitorWindow.SelectedText;

            if (selText.Length > 0)
            {
                try
                {
                    string[] hexValues = selText.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                    byte[] buffer = new byte[hexValues.Length];

                    for (int i = 0; i < hexValues.Length; i++)
                    {
                        buffer[i] = byte.Parse(hexValues[i], System.Globalization.NumberStyles.HexNumber);
                    }

                    try
                    {
                        // ASCII is decoded from the bytes in their selected order, before the
                        // reversal below.
                        stringToolStripMenuItem.Text = "string: " + System.Text.Encoding.ASCII.GetString(buffer);
                    }
                    catch (Exception)
                    {
                    }

                    try
                    {
                        // Reversing makes the first selected byte the most significant on a
                        // little-endian machine. For example, "01 02" becomes 0x0102 = 258, and
                        // "3F 80 00 00" reads as float 1.
                        Array.Reverse(buffer);
                        // Only lengths 1, 2, 4 and 8 are converted; any other length keeps the "-"
                        // texts. Floats are shown only for 4 and 8 bytes.
                        if (buffer.Length == 1)
                        {
                            SByte valueS = (SByte)buffer[0];
                            Byte valueU = buffer[0];

                            signedIntToolStripMenuItem.Text = "signed: " + valueS.ToString();
                            unsignedIntToolStripMenuItem.Text = "unsigned: " + valueU.ToString();
                            floatToolStripMenuItem.Text = "float: -";
                        }
                        else if (buffer.Length == 2)
                        {
                            Int16 valueS = BitConverter.ToInt16(buffer, 0);
                            UInt16 valueU = BitConverter.ToUInt16(buffer, 0);

                            signedIntToolStripMenuItem.Text = "signed: " + valueS.ToString("0,0");
                            unsignedIntToolStripMenuItem.Text = "unsigned: " + valueU.ToString("0,0");
                            floatToolStripMenuItem.Text = "float: -";
                        }
                        else if (buffer.Length == 4)
                        {
                            Int32 valueS = BitConverter.ToInt32(buffer, 0);
                            UInt32 valueU = BitConverter.ToUInt32(buffer, 0);
                            Single valueF = BitConverter.ToSingle(buffer, 0);

                            signedIntToolStripMenuItem.Text = "signed: " + valueS.ToString("0,0");
                            unsignedIntToolStripMenuItem.Text = "unsigned: " + valueU.ToString("0,0");
                            floatToolStripMenuItem.Text = "float: " + valueF.ToString();
                        }
                        else if (buffer.Length == 8)
                        {
                            Int64 valueS = BitConverter.ToInt64(buffer, 0);
                            UInt64 valueU = BitConverter.ToUInt64(buffer, 0);
                            Double valueF = BitConverter.ToDouble(buffer, 0);

                            signedIntToolStripMenuItem.Text = "signed: " + valueS.ToString("0,0");
                            unsignedIntToolStripMenuItem.Text = "unsigned: " + valueU.ToString("0,0");
                            floatToolStripMenuItem.Text = "float: " + valueF.ToString();
                        }
                    }
                    catch (Exception)
                    {
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (MonitorWindow.SelectionLength > 0)
                this.MonitorWindow.Copy();
        }

        /// <summary>
        /// KeyPreview is set on the form, so these keys work wherever the focus is. Ctrl+F opens a
        /// modeless FindForm primed with the selected text. F3 searches again: Ctrl+F3 first takes
        /// the selection as the new search string, and Shift+F3 searches backwards.
        /// </summary>
        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.F:
                    if ((e.Modifiers & Keys.Control) > 0)
                    {
                        SearchString = MonitorWindow.SelectedText;

                        FindForm find = new FindForm(this);
                        find.Show(this);

                        e.Handled = true;
                    }
                    break;
                case Keys.F3:
                    {
                        RichTextBoxFinds mode = RichTextBoxFinds.None;

                        if ((e.Modifiers & Keys.Control) > 0)
                            SearchString = MonitorWindow.SelectedText;

                        if ((e.Modifiers & Keys.Shift) > 0)
                            mode |= RichTextBoxFinds.Reverse;

                        Find(mode);
                        e.Handled = true;
                    }
                    break;
            }
        }

        /// <summary>
        /// Searches only the part of the text after the current selection, or before it when
        /// reversing; it does not wrap around. A hit is selected by RichTextBox.Find, so the next
        /// call continues past it. A miss or an empty search string plays the asterisk sound.
        /// </summary>
        public void Find(RichTextBoxFinds mode)
        {
            int start = 0;
            int end = 0;
            if ((mode & RichTextBoxFinds.Reverse) > 0)
            {
                start = 0;
                end = MonitorWindow.SelectionStart;
            }
            else
            {
                // With a selection at 100 of length 5, the forward search covers 105 to the end of
                // the text.
                start = MonitorWindow.SelectionStart + MonitorWindow.SelectionLength;
                end = MonitorWindow.Text.Length;
            }

            if (!string.IsNullOrEmpty(SearchString))
            {
                if (MonitorWindow.Find(m_SearchString, start, end, mode) < 0)
                    SystemSounds.Asterisk.Play();
                else
                    MonitorWindow.Focus();
            }
            else
                SystemSounds.Asterisk.Play();
        }

        /// <summary>
        /// Turning logging on asks for a base file name. If the dialog is cancelled, unchecking the
        /// box runs this handler again through StopLogging, which only resets the title. Otherwise
        /// logging starts and an immediate LogToFile writes the list right away if it already holds
        /// more than 10000 messages.
        /// </summary>
        private void checkBoxLogToFile_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxLogToFile.Checked)
            {
                m_LogFilename = string.Empty;
                Thread userInputThread = new Thread(GetLogFileName);
                userInputThread.SetApartmentState(ApartmentState.STA);
                userInputThread.Start();
                userInputThread.Join();

                if (m_LogFilename.Length > 0)
                {
                    m_LogToFile = true;
                    LogToFile();
                    Text = String.Format("MTB2011 Monitor - Log to: {0}", m_LogFilename);
                }
                else
                    checkBoxLogToFile.Checked = false;
            }
            else
            {
                StopLogging();
            }
        }

        /// <summary>
        /// Writes whatever was collected since the last rotation into a final log file. m_LogToFile
        /// is cleared before the box is unchecked, so the CheckedChanged call back into StopLogging
        /// does not save a second time.
        /// </summary>
        private void StopLogging()
        {
            if (m_LogToFile)
                Save(GetActualLogFileName());
            m_LogToFile = false;
            checkBoxLogToFile.Checked = false;
            Text = String.Format("MTB2011 Monitor {0}", Application.ProductVersion);
        }

        private void GetLogFileName()
        {
            SaveFileDialog savefile = new SaveFileDialog();

            savefile.Filter = "MTBMonitor files (*.mon)|*.mon";

            savefile.FilterIndex = 1;
            savefile.RestoreDirectory = true;

            if (savefile.ShowDialog() == DialogResult.OK)
                m_LogFilename = savefile.FileName;
        }

        /// <summary>
        /// Adds the day of the month and the time to the base name. For example, C:\logs\run.mon on
        /// the 5th at 14:30:00 gives C:\logs\run05_143000.mon.
        /// </summary>
        string GetActualLogFileName()
        {
            string path = Path.GetDirectoryName(m_LogFilename);
            string name = Path.GetFileNameWithoutExtension(m_LogFilename);
            return path + @"\" + name + DateTime.Now.ToString("dd_HHmmss") + ".mon";
        }

        /// <summary>
        /// Rotates the log once more than 10000 messages are stored: the whole list goes to a new
        /// timestamped file, and the list and window are emptied. The lock is reentrant on the same
        /// thread, so the locks taken inside Save and Clear succeed here.
        /// </summary>
        private void LogToFile()
        {
            if (m_LogToFile && m_MsgList.Count > 10000)
            {
                lock (m_MsgList)
                {
                    Save(GetActualLogFileName());
                    Clear();
                }
            }
        }
    }
}
