namespace ZENLELIO.MTB.MTBMonitor
{
  using System;
  using System.Text.RegularExpressions;

  /// <summary>
  /// Process-wide filter state and the hex formatting table shared by every MonitorMessage. Setters
  /// replace whole arrays instead of changing them in place.
  /// </summary>
  public sealed class MsgFilter
  {
    /// <summary>
    /// volatile together with the second null check under the lock makes sure only one instance is
    /// ever built and published fully constructed.
    /// </summary>
    private static volatile MsgFilter m_instance = null;
    private static object m_syncRoot = new Object();

    // Filter data
    private bool m_ShowTime;
    private short[] m_Port;             // Array with all valid Ports
    // if it is less than 0 the real value is to exclude

    private short[] m_Address;          // Array with all valid Addresses
    // if it is less than 0 the real value is to exclude

    private short[] m_CmdClass;         // Array with all valid CmdClasses
    // if it is less than 0 the real value is to exclude

    private short[] m_CmdNbr;           // Array with all valid CmdNbrs
    // if it is less than 0 the real value is to exclude

    private short[] m_SubID;            // Array with all valid SubIDs
    // if it is less than 0 the real value is to exclude

    private short[] m_ProcID;           // Array with all valid ProcIDs
    // if it is less than 0 the real value is to exclude

    private short[] m_DevID;            // Array with all valid DevIDs
    // if it is less than 0 the real value is to exclude

    private string[] m_IncludeStrings;  // Array with all include string
    private string[] m_ExcludeStrings;  // Array with all exclude string

    private string[] m_IncludeMTBInstance; // Array with all include string
    private string[] m_ExcludeMTBInstance; // Array with all exclude string

    private string[] m_IncludeMTBClass; // Array with all include string
    private string[] m_ExcludeMTBClass; // Array with all exclude string

    private string[] m_IncludeMTBFunction; // Array with all include string
    private string[] m_ExcludeMTBFunction; // Array with all exclude string

    /// <summary>
    /// Numeric filter tokens are an optional sign plus up to 2 hex digits (4 for ports). Longer
    /// digit runs are split, so "123" gives 0x12 and 0x3.
    /// </summary>
    private static Regex m_regex2 = new Regex(@"(\+|-)?[0-9a-fA-F]{1,2}",
      RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant | RegexOptions.IgnorePatternWhitespace);

    private static Regex m_regex4 = new Regex(@"(\+|-)?[0-9a-fA-F]{1,4}",
      RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant | RegexOptions.IgnorePatternWhitespace);

    /// <summary>
    /// A token is a double-quoted or single-quoted phrase, which may contain spaces, or else any
    /// run of non-whitespace.
    /// </summary>
    private static Regex m_regexStrings = new Regex("\".+?\"|'.+?'|\\S+",
      RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant | RegexOptions.IgnorePatternWhitespace);

    private string[] m_HexTable;

    private MsgFilter()
    {
      // Entry i is " " plus two uppercase hex digits, e.g. 26 gives " 1A". The leading space
      // separates the fields on a line.
      m_HexTable = new string[256];
      for (int i = 0; i < 256; i++)
        m_HexTable[i] = string.Format(" {0:X2}", i);
    }

    /// <summary>
    /// Lazily creates the single filter; every caller shares this instance.
    /// </summary>
    public static MsgFilter Instance()
    {
      if (m_instance == null)
      {
        lock (m_syncRoot)
        {
          if (m_instance == null)
            m_instance = new MsgFilter();
        }
      }

      return m_instance;
    }

    public bool ShowTime
    {
      get
      {
        return m_ShowTime;
      }
      set
      {
        m_ShowTime = value;
      }
    }

    // true -> Data has changed
    // false -> Data has NOT changed
    // Port Functions
    public short[] Port
    { get { return m_Port; } set { m_Port = value; } }

    /// <summary>
    /// Returns true only when the parsed port list differs from the previous one, so callers can
    /// redraw only when something changed.
    /// </summary>
    public bool SetPort(string Items)
    {
      short[] oldData = m_Port;
      Items = Items.ToUpperInvariant();
      // Port names are replaced before parsing: "MTB" becomes hex 7777 (30583) and "INFO" becomes
      // hex 7776 (30582), matching the rendering code.
      Items = Items.Replace("MTB", "7777");
      Items = Items.Replace("INFO", "7776");
      // Text with no hex token gives null, which turns the port filter off.
      m_Port = ConvertEntrytoShortArray(Items, m_regex4);

      return HasChanged(oldData, m_Port);
    }

    public bool ShowPort(short Port)
    {
      return IsValInArray(m_Port, Port);
    }

    // Address Functions
    public short[] Address
    { get { return m_Address; } set { m_Address = value; } }

    public bool SetAddress(string Items)
    {
      short[] oldData = m_Address;
      m_Address = ConvertEntrytoShortArray(Items, m_regex2);

      return HasChanged(oldData, m_Address);
    }

    public bool ShowAddress(short Address)
    {
      return IsValInArray(m_Address, Address);
    }

    // CmdClass Functions
    public short[] CmdClass
    { get { return m_CmdClass; } set { m_CmdClass = value; } }

    public bool SetCmdClass(string Items)
    {
      short[] oldData = m_CmdClass;
      m_CmdClass = ConvertEntrytoShortArray(Items, m_regex2);

      return HasChanged(oldData, m_CmdClass);
    }

    public bool ShowCmdClass(short CmdClass)
    {
      return IsValInArray(m_CmdClass, CmdClass);
    }

    // CmdNbr Functions
    public short[] CmdNbr
    { get { return m_CmdNbr; } set { m_CmdNbr = value; } }

    public bool SetCmdNbr(string Items)
    {
      short[] oldData = m_CmdNbr;
      m_CmdNbr = ConvertEntrytoShortArray(Items, m_regex2);

      return HasChanged(oldData, m_CmdNbr);
    }

    public bool ShowCmdNbr(short CmdNbr)
    {
      return IsValInArray(m_CmdNbr, CmdNbr);
    }

    // SubID Functions
    public short[] SubID
    { get { return m_SubID; } set { m_SubID = value; } }

    public bool SetSubID(string Items)
    {
      short[] oldData = m_SubID;
      m_SubID = ConvertEntrytoShortArray(Items, m_regex2);

      return HasChanged(oldData, m_SubID);
    }

    public bool ShowSubID(short SubID)
    {
      return IsValInArray(m_SubID, SubID);
    }

    // ProcID Functions
    public short[] ProcID
    { get { return m_ProcID; } set { m_ProcID = value; } }

    public bool SetProcID(string Items)
    {
      short[] oldData = m_ProcID;
      m_ProcID = ConvertEntrytoShortArray(Items, m_regex2);

      return HasChanged(oldData, m_ProcID);
    }

    public bool ShowProcID(short ProcID)
    {
      return IsValInArray(m_ProcID, ProcID);
    }

    // DevID Functions
    public short[] DevID
    { get { return m_DevID; } set { m_DevID = value; } }

    public bool SetDevID(string Items)
    {
      short[] oldData = m_DevID;
      m_DevID = ConvertEntrytoShortArray(Items, m_regex2);

      return HasChanged(oldData, m_DevID);
    }

    public bool ShowDevID(short DevID)
    {
      return IsValInArray(m_DevID, DevID);
    }

    // String Functions
    public string[] IncludeStrings
    {
      get { return m_IncludeStrings; }
      set { m_IncludeStrings = value; }
    }
    public string[] ExcludeStrings
    {
      get { return m_ExcludeStrings; }
      set { m_ExcludeStrings = value; }
    }

    public bool SetStrings(string Items)
    {
      string[] oldDataIn = IncludeStrings;
      string[] oldDataEx = ExcludeStrings;
      ConvertEntrytoStringsArray(Items, out m_IncludeStrings, out m_ExcludeStrings);

      // The include and exclude lists are compared separately; a change in either one counts as a
      // change.
      return HasChanged(oldDataIn, IncludeStrings) || HasChanged(oldDataEx, ExcludeStrings);
    }

    public bool ShowStrings(string data)
    {
      return Show(data, IncludeStrings, ExcludeStrings);
    }

    /// <summary>
    /// Gets or sets the include MTB instance.
    /// </summary>
    /// <value>The include MTB instance.</value>
    public string[] IncludeMTBInstance
    {
      get { return m_IncludeMTBInstance; }
      set { m_IncludeMTBInstance = value; }
    }

    /// <summary>
    /// Gets or sets the exclude MTB instance.
    /// </summary>
    /// <value>The exclude MTB instance.</value>
    public string[] ExcludeMTBInstance
    {
      get { return m_ExcludeMTBInstance; }
      set { m_ExcludeMTBInstance = value; }
    }

    /// <summary>
    /// Sets the MTB instance filter.
    /// </summary>
    /// <param name="Items">The items.</param>
    /// <returns>true, if filter has changed</returns>
    public bool SetMTBInstance(string Items)
    {
      string[] oldDataIn = IncludeMTBInstance;
      string[] oldDataEx = ExcludeMTBInstance;
      ConvertEntrytoStringsArray(Items, out m_IncludeMTBInstance, out m_ExcludeMTBInstance);

      return HasChanged(oldDataIn, IncludeMTBInstance) || HasChanged(oldDataEx, ExcludeMTBInstance);
    }

    /// <summary>
    /// Shows the MTB instance.
    /// </summary>
    /// <param name="data">The data.</param>
    public bool ShowMTBInstance(string data)
    {
      return Show(data, IncludeMTBInstance, ExcludeMTBInstance);
    }

    /// <summary>
    /// Gets or sets the include MTB class.
    /// </summary>
    /// <value>The include MTB class.</value>
    public string[] IncludeMTBClass
    {
      get { return m_IncludeMTBClass; }
      set { m_IncludeMTBClass = value; }
    }

    /// <summary>
    /// Gets or sets the exclude MTB class.
    /// </summary>
    /// <value>The exclude MTB class.</value>
    public string[] ExcludeMTBClass
    {
      get { return m_ExcludeMTBClass; }
      set { m_ExcludeMTBClass = value; }
    }

    /// <summary>
    /// Sets filter for MTB class.
    /// </summary>
    /// <param name="Items">The filter.</param>
    /// <returns>true, if filter has changed</returns>
    public bool SetMTBClass(string Items)
    {
      string[] oldDataIn = IncludeMTBClass;
      string[] oldDataEx = ExcludeMTBClass;
      ConvertEntrytoStringsArray(Items, out m_IncludeMTBClass, out m_ExcludeMTBClass);

      return HasChanged(oldDataIn, IncludeMTBClass) || HasChanged(oldDataEx, ExcludeMTBClass);
    }

    /// <summary>
    /// Shows the MTB class.
    /// </summary>
    /// <param name="data">The data.</param>
    public bool ShowMTBClass(string data)
    {
      return Show(data, IncludeMTBClass, ExcludeMTBClass);
    }

    /// <summary>
    /// Gets or sets the include MTB function.
    /// </summary>
    /// <value>The include MTB function.</value>
    public string[] IncludeMTBFunction
    {
      get { return m_IncludeMTBFunction; }
      set { m_IncludeMTBFunction = value; }
    }

    /// <summary>
    /// Gets or sets the exclude MTB function.
    /// </summary>
    /// <value>The exclude MTB function.</value>
    public string[] ExcludeMTBFunction
    {
      get { return m_ExcludeMTBFunction; }
      set { m_ExcludeMTBFunction = value; }
    }

    /// <summary>
    /// Sets filter for MTB function.
    /// </summary>
    /// <param name="Items">The filter.</param>
    /// <returns>true, if filter has changed</returns>
    public bool SetMTBFunction(string Items)
    {
      string[] oldDataIn = IncludeMTBFunction;
      string[] oldDataEx = ExcludeMTBFunction;
      ConvertEntrytoStringsArray(Items, out m_IncludeMTBFunction, out m_ExcludeMTBFunction);

      return HasChanged(oldDataIn, IncludeMTBFunction) || HasChanged(oldDataEx, ExcludeMTBFunction);
    }

    /// <summary>
    /// Shows the MTB function.
    /// </summary>
    /// <param name="data">The data.</param>
    public bool ShowMTBFunction(string data)
    {
      return Show(data, IncludeMTBFunction, ExcludeMTBFunction);
    }


    /// <summary>
    /// A null include list means everything passes. Otherwise data must contain at least one
    /// include word. Any matching exclude word then hides the line even if an include matched.
    /// Contains is case-sensitive and ordinal.
    /// </summary>
    public static bool Show(string data, string[] include, string[] exclude)
    {
      var result = true; // default: show

      if (include != null)
      {
        result = false; // any includes exists -> first hide all until a include is found
        foreach (string s in include)
          if (data.Contains(s))
            result = true;
      }

      if (exclude != null)
      {
        foreach (string s in exclude)
          if (data.Contains(s))
            result = false;
      }

      return result;
    }

    /// <summary>
    /// Comparison depends on order: the same values in a different order count as changed.
    /// </summary>
    private static bool HasChanged(short[] oldData, short[] newData)
    {
      if (oldData == null && newData == null)
        return false;

      if (oldData == null || newData == null)
        return true;

      if (oldData.Length != newData.Length)
        return true;

      for (int i = 0; i < oldData.Length; i++)
      {
        if (oldData[i] != newData[i])
          return true;
      }

      return false;
    }

    private static bool HasChanged(string[] oldData, string[] newData)
    {
      if (oldData == null && newData == null)
        return false;

      if (oldData == null || newData == null)
        return true;

      if (oldData.Length != newData.Length)
        return true;

      for (int i = 0; i < oldData.Length; i++)
      {
        if (oldData[i] != newData[i])
          return true;
      }

      return false;
    }

    /// <summary>
    /// Parses filter text into signed values, where a negative value means "exclude". Returns null
    /// when nothing matches.
    /// </summary>
    private static short[] ConvertEntrytoShortArray(string entry, Regex regex)
    {
      MatchCollection mcResult = regex.Matches(entry);

      if (mcResult.Count < 1)
        return null;

      // generate Array large enough to get all Entries
      short[] ItemList = new short[mcResult.Count];

      // generate Array with valid Entries
      for (int i = 0; i < mcResult.Count; i++)
      {
        try
        {
          var value = mcResult[i].ToString();
          bool negative = false;
          // The sign is removed before parsing because a hex parse accepts no sign, then a minus is
          // put back as negation. "-1A" becomes -26, "+1A" 26.
          if (value.StartsWith("-"))
          {
            negative = true;
            value = value.Remove(0, 1);
          }
          value = value.TrimStart('+');

          // A token that fails to parse leaves 0 in its slot instead of being dropped, so the
          // array length always equals the match count.
          ItemList[i] = Int16.Parse(value, System.Globalization.NumberStyles.HexNumber);

          if (negative)
            ItemList[i] *= -1;
        }
        catch (Exception)
        {
          // invalid entry: ignored
        }
      }

      return ItemList;
    }

    /// <summary>
    /// Splits the entry into include and exclude words. A list with no items comes back as null,
    /// not empty, so an empty entry turns both filters off.
    /// </summary>
    private static void ConvertEntrytoStringsArray(string entry, out string[] include, out string[] exclude)
    {
      MatchCollection mcResult = m_regexStrings.Matches(entry);

      // generate Array large enough to get all Entries
      var items = new string[mcResult.Count];

      // generate Array with valid Entries
      for (int i = 0; i < mcResult.Count; i++)
      {
        // Surrounding quotes are trimmed first, so a quoted "-foo" is still treated as an exclude
        // of foo.
        items[i] = mcResult[i].Value.TrimStart(new char[] { '"', '\'' }).TrimEnd(new char[] { '"', '\'' });
      }

      // count items
      int includes = 0;
      int excludes = 0;
      foreach (var item in items)
      {
        if (item.StartsWith("-"))
          excludes++;
        else
          includes++;
      }

      // genereate filters
      if (includes > 0)
        include = new string[includes];
      else
        include = null;

      if (excludes > 0)
        exclude = new string[excludes];
      else
        exclude = null;

      // sort strings to filters ans remove filter sign
      includes = 0;
      excludes = 0;
      foreach (var item in items)
      {
        if (item.StartsWith("-"))
        {
          exclude[excludes] = item.TrimStart(new char[] { '-' });
          excludes++;

        }
        else
        {
          include[includes] = item.TrimStart(new char[] { '+' });
          includes++;
        }
      }
    }

    /// <summary>
    /// Positive entries form an allow list and negative entries a deny list. {0x10,-0x20}: 0x10
    /// passes, while 0x20 and 0x30 fail because a positive entry exists. {-5}: only 5 fails. A
    /// positive match returns true at once, even when the same value is also listed as negative.
    /// </summary>
    private static bool IsValInArray(short[] array, short val)
    {
      // Filter NOT SET -> return everything
      if (array == null)
        return true;

      // Default ret value, has to be TRUE because of filtering logic
      bool ret = true;

      // if value is in list return true if value is > 0, return false if value < 0
      foreach (short i in array)
      {
        if (i >= 0)
        {
          if (i == val)
            return true;
          else
            ret = false;
        }
        else
        {
          if ((-i) == val)
            ret = false;
        }
      }

      return ret;
    }

    /// <summary>
    /// val must be 0..255; it is used directly as the table index.
    /// </summary>
    public string ToHex(short val)
    {
      return m_HexTable[val];
    }
  }
}
