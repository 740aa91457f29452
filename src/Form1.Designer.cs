using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZENLELIO.MTB.MTBMonitor
{
    partial class Form1
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        private string m_SearchString;
        public string SearchString
        {
            get { return m_SearchString; }
            set { m_SearchString = value; }
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.buttonClear = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.buttonStop = new System.Windows.Forms.Button();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.textBoxFunction = new ZENLELIO.MTB.MTBMonitor.UCComboBox();
            this.textBoxClass = new ZENLELIO.MTB.MTBMonitor.UCComboBox();
            this.textBoxInstance = new ZENLELIO.MTB.MTBMonitor.UCComboBox();
            this.textBoxString = new ZENLELIO.MTB.MTBMonitor.UCComboBox();
            this.textBoxPort = new ZENLELIO.MTB.MTBMonitor.UCComboBox();
            this.textBoxDevID = new ZENLELIO.MTB.MTBMonitor.UCComboBox();
            this.textBoxProcID = new ZENLELIO.MTB.MTBMonitor.UCComboBox();
            this.textBoxSubID = new ZENLELIO.MTB.MTBMonitor.UCComboBox();
            this.textBoxCmdNbr = new ZENLELIO.MTB.MTBMonitor.UCComboBox();
            this.textBoxAddress = new ZENLELIO.MTB.MTBMonitor.UCComboBox();
            this.textBoxCmdClass = new ZENLELIO.MTB.MTBMonitor.UCComboBox();
            this.buttonTest = new System.Windows.Forms.Button();
            this.checkBoxColored = new System.Windows.Forms.CheckBox();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.contextMenuStripConvert = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.stringToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.unsignedIntToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.signedIntToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.floatToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.label8 = new System.Windows.Forms.Label();
            this.buttonLoad = new System.Windows.Forms.Button();
            this.panelMTBControls = new System.Windows.Forms.Panel();
            this.label11 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.checkBoxLogToFile = new System.Windows.Forms.CheckBox();
            this.MonitorWindow = new ZENLELIO.MTB.MTBMonitor.RichTextBoxEx();
            this.checkBoxTimeStamp = new System.Windows.Forms.CheckBox();
            this.saveToFileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripConvert.SuspendLayout();
            this.panelMTBControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonClear
            // 
            this.buttonClear.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonClear.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonClear.Location = new System.Drawing.Point(390, 619);
            this.buttonClear.Name = "buttonClear";
            this.buttonClear.Size = new System.Drawing.Size(61, 32);
            this.buttonClear.TabIndex = 1;
            this.buttonClear.Text = "Clear";
            this.buttonClear.Click += new System.EventHandler(this.buttonClear_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonSave.Location = new System.Drawing.Point(8, 619);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(61, 32);
            this.buttonSave.TabIndex = 2;
            this.buttonSave.Text = "Save";
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.Location = new System.Drawing.Point(5, 520);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(64, 16);
            this.label1.TabIndex = 6;
            this.label1.Text = "CmdClass:";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.Location = new System.Drawing.Point(189, 496);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(64, 16);
            this.label2.TabIndex = 8;
            this.label2.Text = "Address:";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label3.Location = new System.Drawing.Point(189, 520);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(64, 16);
            this.label3.TabIndex = 10;
            this.label3.Text = "CmdNbr:";
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label4.Location = new System.Drawing.Point(5, 544);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(64, 16);
            this.label4.TabIndex = 12;
            this.label4.Text = "SubID:";
            // 
            // label5
            // 
            this.label5.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label5.Location = new System.Drawing.Point(189, 544);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(64, 16);
            this.label5.TabIndex = 14;
            this.label5.Text = "ProcID:";
            // 
            // label6
            // 
            this.label6.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label6.Location = new System.Drawing.Point(5, 569);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(64, 16);
            this.label6.TabIndex = 16;
            this.label6.Text = "DevID:";
            // 
            // label7
            // 
            this.label7.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label7.Location = new System.Drawing.Point(5, 496);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(64, 16);
            this.label7.TabIndex = 18;
            this.label7.Text = "Port:";
            // 
            // buttonStop
            // 
            this.buttonStop.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonStop.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonStop.Location = new System.Drawing.Point(457, 619);
            this.buttonStop.Name = "buttonStop";
            this.buttonStop.Size = new System.Drawing.Size(98, 32);
            this.buttonStop.TabIndex = 0;
            this.buttonStop.Text = "Stop";
            this.buttonStop.Click += new System.EventHandler(this.buttonStop_Click);
            // 
            // toolTip1
            // 
            this.toolTip1.AutoPopDelay = 10000;
            this.toolTip1.InitialDelay = 500;
            this.toolTip1.ReshowDelay = 100;
            // 
            // textBoxFunction
            // 
            this.textBoxFunction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxFunction.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxFunction.History = ((System.Collections.Specialized.StringCollection)(resources.GetObject("textBoxFunction.History")));
            this.textBoxFunction.Location = new System.Drawing.Point(77, 57);
            this.textBoxFunction.Name = "textBoxFunction";
            this.textBoxFunction.Size = new System.Drawing.Size(114, 21);
            this.textBoxFunction.TabIndex = 23;
            this.toolTip1.SetToolTip(this.textBoxFunction, "Enter a (list of) strings to show only messages including these data. Add the pre" +
                    "fix \'-\' to exclude messages,  including this data.");
            this.textBoxFunction.TextChanged += new System.EventHandler(this.textBoxFunction_TextChanged);
            // 
            // textBoxClass
            // 
            this.textBoxClass.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxClass.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxClass.History = ((System.Collections.Specialized.StringCollection)(resources.GetObject("textBoxClass.History")));
            this.textBoxClass.Location = new System.Drawing.Point(77, 32);
            this.textBoxClass.Name = "textBoxClass";
            this.textBoxClass.Size = new System.Drawing.Size(114, 21);
            this.textBoxClass.TabIndex = 21;
            this.toolTip1.SetToolTip(this.textBoxClass, "Enter a (list of) strings to show only messages including these data. Add the pre" +
                    "fix \'-\' to exclude messages,  including this data.");
            this.textBoxClass.TextChanged += new System.EventHandler(this.textBoxClass_TextChanged);
            // 
            // textBoxInstance
            // 
            this.textBoxInstance.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxInstance.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxInstance.History = ((System.Collections.Specialized.StringCollection)(resources.GetObject("textBoxInstance.History")));
            this.textBoxInstance.Location = new System.Drawing.Point(77, 8);
            this.textBoxInstance.Name = "textBoxInstance";
            this.textBoxInstance.Size = new System.Drawing.Size(114, 21);
            this.textBoxInstance.TabIndex = 19;
            this.toolTip1.SetToolTip(this.textBoxInstance, "Enter a (list of) strings to show only messages including these data. Add the pre" +
                    "fix \'-\' to exclude messages,  including this data.");
            this.textBoxInstance.TextChanged += new System.EventHandler(this.textBoxInstance_TextChanged);
            // 
            // textBoxString
            // 
            this.textBoxString.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxString.History = ((System.Collections.Specialized.StringCollection)(resources.GetObject("textBoxString.History")));
            this.textBoxString.Location = new System.Drawing.Point(245, 566);
            this.textBoxString.Name = "textBoxString";
            this.textBoxString.Size = new System.Drawing.Size(113, 21);
            this.textBoxString.TabIndex = 21;
            this.toolTip1.SetToolTip(this.textBoxString, "Enter a (list of) strings (enclosed in \"\") to show only messages including these" +
                    " data. Add the prefix \'-\' to exclude messages,  including this data.");
            this.textBoxString.TextChanged += new System.EventHandler(this.textBoxString_TextChanged);
            // 
            // textBoxPort
            // 
            this.textBoxPort.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxPort.BackColor = System.Drawing.SystemColors.Window;
            this.textBoxPort.History = ((System.Collections.Specialized.StringCollection)(resources.GetObject("textBoxPort.History")));
            this.textBoxPort.Location = new System.Drawing.Point(69, 493);
            this.textBoxPort.Name = "textBoxPort";
            this.textBoxPort.Size = new System.Drawing.Size(114, 21);
            this.textBoxPort.TabIndex = 3;
            this.toolTip1.SetToolTip(this.textBoxPort, "Enter a (list of) port number(s) to show only messages having these port number(" +
                    "s). Add the prefix \'-\' to exclude  messages,  having this port number.");
            this.textBoxPort.TextChanged += new System.EventHandler(this.textBoxPort_TextChanged);
            // 
            // textBoxDevID
            // 
            this.textBoxDevID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxDevID.History = ((System.Collections.Specialized.StringCollection)(resources.GetObject("textBoxDevID.History")));
            this.textBoxDevID.Location = new System.Drawing.Point(69, 565);
            this.textBoxDevID.Name = "textBoxDevID";
            this.textBoxDevID.Size = new System.Drawing.Size(114, 21);
            this.textBoxDevID.TabIndex = 9;
            this.toolTip1.SetToolTip(this.textBoxDevID, "Enter a (list of) DevID(s) to show only messages having these DevID(s). Add the p" +
                    "refix \'-\' to exclude  messages,  having this DevID.");
            this.textBoxDevID.TextChanged += new System.EventHandler(this.textBoxDevID_TextChanged);
            // 
            // textBoxProcID
            // 
            this.textBoxProcID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxProcID.History = ((System.Collections.Specialized.StringCollection)(resources.GetObject("textBoxProcID.History")));
            this.textBoxProcID.Location = new System.Drawing.Point(245, 541);
            this.textBoxProcID.Name = "textBoxProcID";
            this.textBoxProcID.Size = new System.Drawing.Size(113, 21);
            this.textBoxProcID.TabIndex = 8;
            this.toolTip1.SetToolTip(this.textBoxProcID, "Enter a (list of) ProcID(s) to show only messages having these ProcID(s). Add the" +
                    " prefix \'-\' to exclude  messages,  having this ProcID.");
            this.textBoxProcID.TextChanged += new System.EventHandler(this.textBoxProcID_TextChanged);
            // 
            // textBoxSubID
            // 
            this.textBoxSubID.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxSubID.History = ((System.Collections.Specialized.StringCollection)(resources.GetObject("textBoxSubID.History")));
            this.textBoxSubID.Location = new System.Drawing.Point(69, 541);
            this.textBoxSubID.Name = "textBoxSubID";
            this.textBoxSubID.Size = new System.Drawing.Size(114, 21);
            this.textBoxSubID.TabIndex = 7;
            this.toolTip1.SetToolTip(this.textBoxSubID, "Enter a (list of) SubID(s) to show only messages having these SubID(s). Add the p" +
                    "refix \'-\' to exclude  messages,  having this SubID.");
            this.textBoxSubID.TextChanged += new System.EventHandler(this.textBoxSubID_TextChanged);
            // 
            // textBoxCmdNbr
            // 
            this.textBoxCmdNbr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxCmdNbr.History = ((System.Collections.Specialized.StringCollection)(resources.GetObject("textBoxCmdNbr.History")));
            this.textBoxCmdNbr.Location = new System.Drawing.Point(245, 517);
            this.textBoxCmdNbr.Name = "textBoxCmdNbr";
            this.textBoxCmdNbr.Size = new System.Drawing.Size(113, 21);
            this.textBoxCmdNbr.TabIndex = 6;
            this.toolTip1.SetToolTip(this.textBoxCmdNbr, "Enter a (list of) CmdNbr(s) to show only messages having these CmdNbr(s). Add the" +
                    " prefix \'-\' to exclude  messages, having this CmdNbr.");
            this.textBoxCmdNbr.TextChanged += new System.EventHandler(this.textBoxCmdNbr_TextChanged);
            // 
            // textBoxAddress
            // 
            this.textBoxAddress.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxAddress.History = ((System.Collections.Specialized.StringCollection)(resources.GetObject("textBoxAddress.History")));
            this.textBoxAddress.Location = new System.Drawing.Point(245, 493);
            this.textBoxAddress.Name = "textBoxAddress";
            this.textBoxAddress.Size = new System.Drawing.Size(113, 21);
            this.textBoxAddress.TabIndex = 4;
            this.toolTip1.SetToolTip(this.textBoxAddress, "Enter a (list of) address(es) to show only messages having these address(es). Ad" +
                    "d the prefix \'-\' to exclude  messages,  having this adresses.");
            this.textBoxAddress.TextChanged += new System.EventHandler(this.textBoxAddress_TextChanged);
            // 
            // textBoxCmdClass
            // 
            this.textBoxCmdClass.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.textBoxCmdClass.History = ((System.Collections.Specialized.StringCollection)(resources.GetObject("textBoxCmdClass.History")));
            this.textBoxCmdClass.Location = new System.Drawing.Point(69, 517);
            this.textBoxCmdClass.Name = "textBoxCmdClass";
            this.textBoxCmdClass.Size = new System.Drawing.Size(114, 21);
            this.textBoxCmdClass.TabIndex = 5;
            this.toolTip1.SetToolTip(this.textBoxCmdClass, "Enter a (list of) CmdClass number(s) to show only messages having these CmdClass" +
                    " number(s). Add the prefix \'-\' to exclude  messages,  having this CmdClass number" +
                    ".");
            this.textBoxCmdClass.TextChanged += new System.EventHandler(this.textBoxCmdClass_TextChanged);
            // 
            // buttonTest
            // 
            this.buttonTest.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonTest.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonTest.Location = new System.Drawing.Point(8, 584);
            this.buttonTest.Name = "buttonTest";
            this.buttonTest.Size = new System.Drawing.Size(45, 32);
            this.buttonTest.TabIndex = 19;
            this.buttonTest.Text = "Test";
            this.buttonTest.Visible = false;
            this.buttonTest.Click += new System.EventHandler(this.buttonTest_Click);
            // 
            // checkBoxColored
            // 
            this.checkBoxColored.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxColored.Checked = MTBMonitor.Default.Colored;
            this.checkBoxColored.DataBindings.Add(new System.Windows.Forms.Binding("Checked", MTBMonitor.Default, "Colored", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBoxColored.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBoxColored.Location = new System.Drawing.Point(245, 589);
            this.checkBoxColored.Name = "checkBoxColored";
            this.checkBoxColored.Size = new System.Drawing.Size(88, 24);
            this.checkBoxColored.TabIndex = 20;
            this.checkBoxColored.Text = "Colored";
            this.checkBoxColored.CheckedChanged += new System.EventHandler(this.checkBoxColored_CheckedChanged);
            // 
            // timer1
            // 
            this.timer1.Interval = 200;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // contextMenuStripConvert
            // 
            this.contextMenuStripConvert.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.stringToolStripMenuItem,
            this.unsignedIntToolStripMenuItem,
            this.signedIntToolStripMenuItem,
            this.floatToolStripMenuItem,
            this.toolStripSeparator1,
            this.copyToolStripMenuItem,
            this.saveToFileToolStripMenuItem});
            this.contextMenuStripConvert.Name = "contextMenuStripConvert";
            this.contextMenuStripConvert.ShowImageMargin = false;
            this.contextMenuStripConvert.Size = new System.Drawing.Size(128, 164);
            this.contextMenuStripConvert.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripConvert_Opening);
            // 
            // stringToolStripMenuItem
            // 
            this.stringToolStripMenuItem.Name = "stringToolStripMenuItem";
            this.stringToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.stringToolStripMenuItem.Text = "string";
            // 
            // unsignedIntToolStripMenuItem
            // 
            this.unsignedIntToolStripMenuItem.Name = "unsignedIntToolStripMenuItem";
            this.unsignedIntToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.unsignedIntToolStripMenuItem.Text = "unsigned int";
            // 
            // signedIntToolStripMenuItem
            // 
            this.signedIntToolStripMenuItem.Name = "signedIntToolStripMenuItem";
            this.signedIntToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.signedIntToolStripMenuItem.Text = "signed int";
            // 
            // floatToolStripMenuItem
            // 
            this.floatToolStripMenuItem.Name = "floatToolStripMenuItem";
            this.floatToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.floatToolStripMenuItem.Text = "float";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(124, 6);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // label8
            // 
            this.label8.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label8.Location = new System.Drawing.Point(189, 569);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(64, 16);
            this.label8.TabIndex = 22;
            this.label8.Text = "Data:";
            // 
            // buttonLoad
            // 
            this.buttonLoad.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.buttonLoad.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.buttonLoad.Location = new System.Drawing.Point(75, 619);
            this.buttonLoad.Name = "buttonLoad";
            this.buttonLoad.Size = new System.Drawing.Size(61, 32);
            this.buttonLoad.TabIndex = 23;
            this.buttonLoad.Text = "Load";
            this.buttonLoad.Click += new System.EventHandler(this.buttonLoad_Click);
            // 
            // panelMTBControls
            // 
            this.panelMTBControls.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelMTBControls.Controls.Add(this.label11);
            this.panelMTBControls.Controls.Add(this.textBoxFunction);
            this.panelMTBControls.Controls.Add(this.label10);
            this.panelMTBControls.Controls.Add(this.textBoxClass);
            this.panelMTBControls.Controls.Add(this.label9);
            this.panelMTBControls.Controls.Add(this.textBoxInstance);
            this.panelMTBControls.Location = new System.Drawing.Point(364, 485);
            this.panelMTBControls.Name = "panelMTBControls";
            this.panelMTBControls.Size = new System.Drawing.Size(201, 113);
            this.panelMTBControls.TabIndex = 24;
            // 
            // label11
            // 
            this.label11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label11.Location = new System.Drawing.Point(13, 60);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(64, 16);
            this.label11.TabIndex = 24;
            this.label11.Text = "Function:";
            // 
            // label10
            // 
            this.label10.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label10.Location = new System.Drawing.Point(13, 35);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(64, 16);
            this.label10.TabIndex = 22;
            this.label10.Text = "Class:";
            // 
            // label9
            // 
            this.label9.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label9.Location = new System.Drawing.Point(13, 11);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(64, 16);
            this.label9.TabIndex = 20;
            this.label9.Text = "Instance:";
            // 
            // checkBoxLogToFile
            // 
            this.checkBoxLogToFile.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxLogToFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBoxLogToFile.Location = new System.Drawing.Point(142, 624);
            this.checkBoxLogToFile.Name = "checkBoxLogToFile";
            this.checkBoxLogToFile.Size = new System.Drawing.Size(79, 24);
            this.checkBoxLogToFile.TabIndex = 25;
            this.checkBoxLogToFile.Text = "Log to Files";
            this.checkBoxLogToFile.CheckedChanged += new System.EventHandler(this.checkBoxLogToFile_CheckedChanged);
            // 
            // MonitorWindow
            // 
            this.MonitorWindow.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.MonitorWindow.BackColor = System.Drawing.SystemColors.Window;
            this.MonitorWindow.ContextMenuStrip = this.contextMenuStripConvert;
            this.MonitorWindow.DetectUrls = false;
            this.MonitorWindow.Font = new System.Drawing.Font("Lucida Console", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.MonitorWindow.Location = new System.Drawing.Point(8, 8);
            this.MonitorWindow.Name = "MonitorWindow";
            this.MonitorWindow.ReadOnly = true;
            this.MonitorWindow.Size = new System.Drawing.Size(547, 476);
            this.MonitorWindow.TabIndex = 11;
            this.MonitorWindow.Text = "";
            this.MonitorWindow.WordWrap = false;
            // 
            // checkBoxTimeStamp
            // 
            this.checkBoxTimeStamp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.checkBoxTimeStamp.Checked = MTBMonitor.Default.TimeStamp;
            this.checkBoxTimeStamp.DataBindings.Add(new System.Windows.Forms.Binding("Checked", MTBMonitor.Default, "TimeStamp", true, System.Windows.Forms.DataSourceUpdateMode.OnPropertyChanged));
            this.checkBoxTimeStamp.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.checkBoxTimeStamp.Location = new System.Drawing.Point(69, 589);
            this.checkBoxTimeStamp.Name = "checkBoxTimeStamp";
            this.checkBoxTimeStamp.Size = new System.Drawing.Size(88, 24);
            this.checkBoxTimeStamp.TabIndex = 10;
            this.checkBoxTimeStamp.Text = "TimeStamp";
            this.checkBoxTimeStamp.CheckedChanged += new System.EventHandler(this.checkBoxTimeStamp_CheckedChanged);
            // 
            // saveToFileToolStripMenuItem
            // 
            this.saveToFileToolStripMenuItem.Name = "saveToFileToolStripMenuItem";
            this.saveToFileToolStripMenuItem.Size = new System.Drawing.Size(127, 22);
            this.saveToFileToolStripMenuItem.Text = "Save to file...";
            this.saveToFileToolStripMenuItem.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // Form1
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(563, 654);
            this.Controls.Add(this.checkBoxLogToFile);
            this.Controls.Add(this.panelMTBControls);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.textBoxString);
            this.Controls.Add(this.buttonLoad);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonStop);
            this.Controls.Add(this.buttonTest);
            this.Controls.Add(this.textBoxPort);
            this.Controls.Add(this.MonitorWindow);
            this.Controls.Add(this.checkBoxColored);
            this.Controls.Add(this.textBoxDevID);
            this.Controls.Add(this.buttonClear);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.textBoxProcID);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textBoxSubID);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBoxCmdNbr);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.textBoxAddress);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.textBoxCmdClass);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.checkBoxTimeStamp);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(410, 250);
            this.Name = "Form1";
            this.Text = "MTB2011 - Monitor";
            this.Closed += new System.EventHandler(this.Form1_Closed);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Form1_KeyDown);
            this.contextMenuStripConvert.ResumeLayout(false);
            this.panelMTBControls.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private RichTextBoxEx MonitorWindow;
        private System.Windows.Forms.Button buttonClear;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.CheckBox checkBoxTimeStamp;
        private ZENLELIO.MTB.Api.MTBConnection m_MTBConnection;
        private string m_ClientID;
        private ZENLELIO.MTB.Api.IMTBConfiguration m_MTBConfig;
        private string m_MonitorID;
        private int m_NextDisplayMsg;
        private ZENLELIO.MTB.Api.MTBConfigurationEventSink m_ConfigurationEventSink;
        private ZENLELIO.MTB.Api.MTBMonitorEventSink m_MonitorEventSink;
        private string m_Filename;
        private string m_RTFHeader;
        private CZCANSRVLib.MonitorClass m_Monitor;
        private const string m_ApplName = "MTBMonitor";
        private List<MonitorMessage> m_MsgList;
        private System.Windows.Forms.Label label1;
        private UCComboBox textBoxCmdClass;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private UCComboBox textBoxAddress;
        private UCComboBox textBoxCmdNbr;
        private UCComboBox textBoxSubID;
        private System.Windows.Forms.Label label4;
        private UCComboBox textBoxProcID;
        private System.Windows.Forms.Label label5;
        private UCComboBox textBoxDevID;
        private System.Windows.Forms.Label label6;
        private UCComboBox textBoxPort;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button buttonStop;
        private System.Windows.Forms.Button buttonTest;
        private System.Windows.Forms.CheckBox checkBoxColored;
        private System.Windows.Forms.ToolTip toolTip1;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripConvert;
        private System.Windows.Forms.ToolStripMenuItem stringToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem unsignedIntToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem signedIntToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem floatToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
        private UCComboBox textBoxString;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button buttonLoad;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Panel panelMTBControls;
        private System.Windows.Forms.Label label9;
        private UCComboBox textBoxInstance;
        private System.Windows.Forms.Label label11;
        private UCComboBox textBoxFunction;
        private System.Windows.Forms.Label label10;
        private UCComboBox textBoxClass;
        private System.Windows.Forms.CheckBox checkBoxLogToFile;
        private System.Windows.Forms.ToolStripMenuItem saveToFileToolStripMenuItem;
        private ZENLELIO.MTB.Api.IMTBMonitor m_MTBMonitor;
        static private bool g_UseMTB = false;
        private string[] m_LoadFileNames;
        private bool m_LogToFile;
        private string m_LogFilename;
    }
}
