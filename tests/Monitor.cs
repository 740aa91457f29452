using System;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using ZENLELIO.MTB.MTBMonitor;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace MonitorTests
{
    /// <summary>
    /// A real Form1 on the (virtual) display, as Main starts it, fed through the stand-in servers'
    /// standard input. Private members are reached by reflection.
    /// </summary>
    sealed class Monitor : IDisposable
    {
        static readonly BlockingCollection<string> s_Lines = new BlockingCollection<string>();
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        sealed class FeedReader : TextReader
        {
            public override string ReadLine() { return s_Lines.Take(); }
        }

        static Monitor()
        {
            Console.SetIn(new FeedReader());
        }

        public readonly Form1 Form;

        /// <summary>restart: keep the settings of the last close, as a new start does.</summary>
        public Monitor(bool useMTB = false, bool restart = false)
        {
            Thread.CurrentThread.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
            typeof(Form1).GetField("g_UseMTB", Members).SetValue(null, useMTB);
            if (restart)
                Settings.Reload();
            else // the defaults of a first start (Reset does not reset under Mono)
                foreach (SettingsProperty setting in Settings.Properties)
                    Settings[setting.Name] = setting.DefaultValue == null ? null
                        : TypeDescriptor.GetConverter(setting.PropertyType).ConvertFromInvariantString((string)setting.DefaultValue);
            ClearFilters();
            Form = new Form1();
            Form.Show();
            Pump(100);
        }

        /// <summary>Turns every filter off: the filter is one for the process.</summary>
        public static void ClearFilters()
        {
            var filter = MsgFilter.Instance();
            foreach (var set in new Func<string, bool>[] { filter.SetPort, filter.SetAddress, filter.SetCmdClass, filter.SetCmdNbr, filter.SetSubID,
                filter.SetProcID, filter.SetDevID, filter.SetStrings, filter.SetMTBInstance, filter.SetMTBClass, filter.SetMTBFunction })
                set(string.Empty);
        }

        public static ApplicationSettingsBase Settings
        {
            get { return (ApplicationSettingsBase)typeof(Form1).Assembly.GetType("ZENLELIO.MTB.MTBMonitor.MTBMonitor").GetProperty("Default").GetValue(null); }
        }

        public static void Feed(params string[] lines)
        {
            foreach (var line in lines)
                s_Lines.Add(line);
        }

        /// <summary>Runs the message loop (timers, events) for a while.</summary>
        public void Pump(int ms)
        {
            var end = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>Waits until the stand-in has read every line fed and the window is drawn.</summary>
        public string Settle()
        {
            while (s_Lines.Count > 0)
                Pump(20);
            Pump(400);
            return Text;
        }

        public string WaitFor(string expected)
        {
            for (int i = 0; i < 100 && !Text.Contains(expected); i++)
                Pump(50);
            Assert.Contains(expected, Text);
            return Text;
        }

        /// <summary>Runs the action and closes the message box that it shows; returns the box's caption.</summary>
        public string CloseMessageBox(Action action)
        {
            string caption = null;
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form box in Application.OpenForms.Cast<Form>().Where(form => form.Modal).ToList())
                    {
                        caption = box.Text;
                        box.Close();
                    }
                };
                timer.Start();
                action();
            }
            return caption;
        }

        public RichTextBox Window { get { return Get<RichTextBox>("MonitorWindow"); } }

        public string Text { get { return Window.Text; } }

        public T Get<T>(string field)
        {
            return (T)typeof(Form1).GetField(field, Members).GetValue(Form);
        }

        public void Set(string field, object value)
        {
            typeof(Form1).GetField(field, Members).SetValue(Form, value);
        }

        public object Call(string method, params object[] args)
        {
            return typeof(Form1).GetMethod(method, Members).Invoke(Form, args);
        }

        public void Dispose()
        {
            Form.Close();
            Pump(50);
            Form.Dispose();
        }
    }
}
