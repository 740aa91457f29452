/*
 * Keeps per-user settings through the .NET application settings system, so they survive from one
 * start to the next. It holds one string history for each filter field, the window's position,
 * size and state, and the time-stamp and colour options of the view. Every property reads and
 * writes the base indexer under a key equal to its own name, so renaming a property without its
 * key string breaks the lookup. Everyone reaches one shared instance through Default. Changes
 * reach disk only through the base class's Save, which nothing here calls.
 */
using System.Collections.Specialized;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace ZENLELIO.MTB.MTBMonitor
{
    /// <summary>
    /// The user's settings, kept for the next start: the filter histories, the window's place and
    /// the check boxes of the view.
    /// </summary>
    internal sealed class MTBMonitor : ApplicationSettingsBase
    {
        /// <summary>
        /// Built once when the type is first used. Synchronized marks the instance as synchronized
        /// and returns that same instance, which is why the cast back to this type holds.
        /// </summary>
        private static MTBMonitor defaultInstance = (MTBMonitor)Synchronized(new MTBMonitor());

        public static MTBMonitor Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// The history collections declare no DefaultSettingValue. On a run with nothing saved yet,
        /// their getters can give null until a collection has been assigned.
        /// </summary>
        [UserScopedSetting]
        public StringCollection PortHistory
        {
            // The cast needs the stored value to be a StringCollection. Assigning any other type
            // under this key would make the getter throw.
            get { return (StringCollection)this["PortHistory"]; }
            set { this["PortHistory"] = value; }
        }

        [UserScopedSetting]
        public StringCollection CmdClassHistory
        {
            get { return (StringCollection)this["CmdClassHistory"]; }
            set { this["CmdClassHistory"] = value; }
        }

        [UserScopedSetting]
        public StringCollection SubIDHistory
        {
            get { return (StringCollection)this["SubIDHistory"]; }
            set { this["SubIDHistory"] = value; }
        }

        [UserScopedSetting]
        public StringCollection DevIDHistory
        {
            get { return (StringCollection)this["DevIDHistory"]; }
            set { this["DevIDHistory"] = value; }
        }

        [UserScopedSetting]
        public StringCollection AddressHistory
        {
            get { return (StringCollection)this["AddressHistory"]; }
            set { this["AddressHistory"] = value; }
        }

        [UserScopedSetting]
        public StringCollection CmdNbrHistory
        {
            get { return (StringCollection)this["CmdNbrHistory"]; }
            set { this["CmdNbrHistory"] = value; }
        }

        [UserScopedSetting]
        public StringCollection ProcIDHistory
        {
            get { return (StringCollection)this["ProcIDHistory"]; }
            set { this["ProcIDHistory"] = value; }
        }

        [UserScopedSetting]
        public StringCollection DataHistory
        {
            get { return (StringCollection)this["DataHistory"]; }
            set { this["DataHistory"] = value; }
        }

        [UserScopedSetting]
        public StringCollection InstanceHistory
        {
            get { return (StringCollection)this["InstanceHistory"]; }
            set { this["InstanceHistory"] = value; }
        }

        [UserScopedSetting]
        public StringCollection ClassHistory
        {
            get { return (StringCollection)this["ClassHistory"]; }
            set { this["ClassHistory"] = value; }
        }

        [UserScopedSetting]
        public StringCollection FunctionHistory
        {
            get { return (StringCollection)this["FunctionHistory"]; }
            set { this["FunctionHistory"] = value; }
        }

        /// <summary>
        /// The default string is turned into a Point by the type's converter, which gives the
        /// origin for a window whose position was never saved.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("0, 0")]
        public Point FormPos
        {
            get { return (Point)this["FormPos"]; }
            set { this["FormPos"] = value; }
        }

        /// <summary>
        /// The default size is parsed from text into 780 wide by 900 high. The window test saves
        /// and restores 800 by 950 in the same way.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("780, 900")]
        public Size FormSize
        {
            get { return (Size)this["FormSize"]; }
            set { this["FormSize"] = value; }
        }

        /// <summary>
        /// The enum default is parsed by its member name, so the text must match a FormWindowState
        /// name exactly.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("Normal")]
        public FormWindowState FormWindowState
        {
            get { return (FormWindowState)this["FormWindowState"]; }
            set { this["FormWindowState"] = value; }
        }

        /// <summary>
        /// Time stamps start switched on and the colour view starts off. The job tests expect
        /// exactly this on a fresh window: the first line is stamped and the Colored box is only
        /// later checked by hand.
        /// </summary>
        [UserScopedSetting]
        [DefaultSettingValue("True")]
        public bool TimeStamp
        {
            get { return (bool)this["TimeStamp"]; }
            set { this["TimeStamp"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool Colored
        {
            get { return (bool)this["Colored"]; }
            set { this["Colored"] = value; }
        }
    }
}
