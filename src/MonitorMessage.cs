/*
 * Holds one captured monitor message and renders it as a filtered display line. The constructor
 * copies the header fields and turns the payload object into text by message type. CAN29 payload
 * bytes, HID, Raw, MAC_LOW and MAC_REQ become hex pairs, CAN11 and MAC_HIGH become ASCII,
 * byte-array String and Palm payloads go through MTBEncoder, and string payloads are kept as they
 * are. ToStringCol and ToString each first ask MayBeShown, which checks the fields against the
 * shared MsgFilter singleton, and return null when the message is filtered out. Otherwise
 * ToStringCol emits one RTF paragraph with color codes and ToString one plain line ending in CRLF,
 * with the same fields in the same order.
 */
namespace ZENLELIO.MTB.MTBMonitor
{
  using System;
  using System.Text;

  [Serializable]
  public class MonitorMessage
  {
    /// <summary>
    /// IN is shown as "-&gt;" and OUT as "&lt;-"; any other mode adds no arrow in either output.
    /// </summary>
    private CZCANSRVLib.CZCom_MonitorMode  m_MonMode;         // in/out
    private short                          m_PortNbr;         // port nbr
    private string                         m_stTime;          // time string
    /// <summary>
    /// Selects how the constructor decodes the payload and which fields the filter and both outputs
    /// use.
    /// </summary>
    private MessageType                    m_MsgType;         // Message type ID

    // for CAN messages
    private short m_DestAddr;                                 // CAN11: Destination Addr
                                                              // CAN29: Destination Addr
    private short m_SourceAddr;                               // CAN11: Source Addr
                                                              // CAN29: Source Addr
    private short m_CmdClass;                                 // CAN29: Command Class
    private short m_CmdNbr;                                   // CAN29: Command Nbr
    private short m_CmdSubNbr;                                // CAN29: Command Sub Nbr
    private short m_sPID;                                     // CAN29: ID of sender process
    /// <summary>
    /// Filled only for CAN29 payloads longer than two bytes, from byte index 2; otherwise it stays
    /// 0.
    /// </summary>
    private short m_DevID;                                    // CAN29: Device Nbr
    /// <summary>
    /// Stays null when the payload's runtime type does not match what the message type's case
    /// expects, and for types without a case.
    /// </summary>
    private string m_Data;                                    // CAN11/CAN29: Array with real data
    /// <summary>
    /// Length of the raw payload in bytes or characters, not of the text in m_Data; for CAN29 it
    /// also counts the three leading bytes, so five bytes give 5 while m_Data holds two hex pairs.
    /// </summary>
    private short m_DataLen;                                  // CAN11/CAN29: Data Length
    /// <summary>
    /// Color index passed in, replaced by 5 for Palm byte payloads the encoder reports as decoded,
    /// and changeable later through TxtColorIdx; ToStringCol writes it as the RTF \cf index.
    /// </summary>
    private int m_Color;

    // for MTB messages
    private string m_MTBInstance;                             // MTB Object instance
    private string m_MTBClass;                                // MTB function class
    private string m_MTBFunction;                             // MTB function name

    /// <summary>
    /// Without MTB names: instance, class and function stay null, which both outputs print as
    /// nothing.
    /// </summary>
    public MonitorMessage(int colIdx, CZCANSRVLib.CZCom_MonitorMode MonMode, short PortNbr, string stTime, MessageType MsgType, short DestAddr, short SourceAddr, short CmdClass, short CmdNbr,
      short CmdSubNbr, short sPID, object vData)
    {
      Constructor(colIdx, MonMode, PortNbr, stTime, MsgType, DestAddr, SourceAddr, CmdClass, CmdNbr, CmdSubNbr, sPID, vData, null, null, null);
    }

    public MonitorMessage(int colIndex, CZCANSRVLib.CZCom_MonitorMode MonMode, short PortNbr, string stTime, MessageType MsgType, short DestAddr, short SourceAddr, short CmdClass, short CmdNbr, 
      short CmdSubNbr, short sPID, object vData, string Instance, string Class, string Function)
    {
      Constructor(colIndex, MonMode, PortNbr, stTime, MsgType, DestAddr, SourceAddr, CmdClass, CmdNbr, CmdSubNbr, sPID, vData, Instance, Class, Function);
    }

    /// <summary>
    /// Shared body of both constructors. vData must not be null, since every payload case calls
    /// GetType on it before decoding.
    /// </summary>
    private void Constructor(int colIndex, CZCANSRVLib.CZCom_MonitorMode MonMode, short PortNbr, string stTime, MessageType MsgType, short DestAddr, short SourceAddr, short CmdClass, short CmdNbr,
      short CmdSubNbr, short sPID, object vData, string Instance, string Class, string Function)
    {
      m_Color         = colIndex;
      m_MonMode       = MonMode;
      m_PortNbr       = PortNbr;
      m_stTime        = stTime;
      m_MsgType       = MsgType;
      m_DestAddr      = DestAddr;
      m_SourceAddr    = SourceAddr;
      m_CmdClass      = CmdClass;
      m_CmdNbr        = CmdNbr;
      m_CmdSubNbr     = CmdSubNbr;
      m_sPID          = sPID;
      m_MTBInstance   = Instance;
      m_MTBClass      = Class;
      m_MTBFunction   = Function;

      // MsgFilter.ToHex turns each value into a space plus two uppercase hex digits, so 0x0A
      // becomes " 0A".
      var filter = MsgFilter.Instance();

      switch (m_MsgType)
      {
      case MessageType.CZCom_MessageType_CAN29:
        // CAN29 payload: byte 2 is the device ID and only bytes from index 3 on become m_Data;
        // bytes 0 and 1 are counted in m_DataLen but not kept. Example: {01, 02, 05, AA, BB} gives
        // m_DataLen 5, m_DevID 5 and m_Data " AA BB".
        if (vData.GetType() == typeof(byte[]))
        {
          byte[] vDataTmp   = (byte[])vData;
          m_DataLen         = (short)vDataTmp.Length;
          if (m_DataLen > 2)
            m_DevID = vDataTmp[2];

          if (m_DataLen > 3)
          {
            StringBuilder Tmp = new StringBuilder();
            for (int i = 3; i < m_DataLen; i++)
              Tmp.Append(filter.ToHex(vDataTmp[i]));

            m_Data = Tmp.ToString();
          }
          else
          {
            // Three or fewer bytes leave no data after the device ID, so m_Data is empty rather
            // than null.
            m_Data = string.Empty;
          }
        }
        break;

      case MessageType.CZCom_MessageType_CAN11:
        if (vData.GetType() == typeof(byte[]))
        {
          byte[] vDataTmp = (byte[])vData;
          m_DataLen       = (short)vDataTmp.Length;
          // ASCII decoding gives one character per byte, so m_DataLen also equals the text length.
          m_Data          = System.Text.Encoding.ASCII.GetString(vDataTmp);
        }
        break;

      case MessageType.MTB_Message:
        if (vData.GetType() == typeof(string))
        {
          m_Data    = (string)vData;
          m_DataLen = (short)m_Data.Length;
        }
        break;

      case MessageType.CZCom_MessageType_HID:
        if (vData.GetType() == typeof(byte[]))
        {
          byte[] vDataTmp   = (byte[])vData;
          m_DataLen         = (short)vDataTmp.Length;
          // Every byte is shown here, e.g. {0A, FF} gives " 0A FF".
          StringBuilder Tmp = new StringBuilder();

          for (int i = 0; i < m_DataLen; i++)
            Tmp.Append(filter.ToHex(vDataTmp[i]));

          m_Data = Tmp.ToString();
        }
        break;

      case MessageType.CZCom_MessageType_String:
        if (vData.GetType() == typeof(string))
        {
          m_Data    = (string)vData;
          m_DataLen = (short)m_Data.Length;
        }
        else if (vData.GetType() == typeof(byte[]))
        {
          byte[] vDataTmp = (byte[])vData;
          m_DataLen       = (short)vDataTmp.Length;
          m_Data          = MTBEncoder.Instance.GetString(vDataTmp);
        }
        break;

      case MessageType.CZCom_MessageType_Palm:
        if (vData.GetType() == typeof(string))
        {
          m_Data = (string)vData;
          m_DataLen = (short)m_Data.Length;
        }
        else if (vData.GetType() == typeof(byte[]))
        {
          byte[] vDataTmp = (byte[])vData;
          m_DataLen = (short)vDataTmp.Length;
          bool ok = false;
          // The decoded text is kept whatever ok is; ok only decides whether the color is switched
          // to index 5.
          m_Data = MTBEncoder.Instance.GetString(vDataTmp, out ok);
          if (ok == true)
            m_Color = 5;
        }
        break;

      case MessageType.MTB_Info:
        if (vData.GetType() == typeof(string))
        {
          m_Data    = (string)vData;
          m_DataLen = (short)m_Data.Length;
        }
        break;

      case MessageType.CzCom_MessageType_Raw:
        if (vData.GetType() == typeof(byte[]))
        {
          byte[] vDataTmp = (byte[])vData;
          m_DataLen       = (short)vDataTmp.Length;
          StringBuilder Tmp = new StringBuilder();

          for (int i = 0; i < m_DataLen; i++)
            Tmp.Append(filter.ToHex(vDataTmp[i]));

          m_Data = Tmp.ToString();
        }
        break;

        // MAC messages are not comming from MTB but from Hardware
      case MessageType.CZCom_MessageType_MAC_HIGH:
        if (vData.GetType() == typeof(byte[]))
        {
          byte[] vDataTmp = (byte[])vData;
          m_DataLen = (short)vDataTmp.Length;
          m_Data = System.Text.Encoding.ASCII.GetString(vDataTmp);
        }
        break;

      case MessageType.CZCom_MessageType_MAC_LOW:
        if (vData.GetType() == typeof(byte[]))
        {
          byte[] vDataTmp = (byte[])vData;
          m_DataLen = (short)vDataTmp.Length;
          StringBuilder Tmp = new StringBuilder();

          for (int i = 0; i < m_DataLen; i++)
            Tmp.Append(filter.ToHex(vDataTmp[i]));

          m_Data = Tmp.ToString();
        }
        break;

      case MessageType.CZCom_MessageType_MAC_REQ:
        if (vData.GetType() == typeof(byte[]))
        {
          byte[] vDataTmp = (byte[])vData;
          m_DataLen = (short)vDataTmp.Length;
          StringBuilder Tmp = new StringBuilder();

          for (int i = 0; i < m_DataLen; i++)
            Tmp.Append(filter.ToHex(vDataTmp[i]));

          m_Data = Tmp.ToString();
        }
        break;
      case MessageType.CZCom_MessageType_MAC_6000:
        if (vData.GetType() == typeof(string))
        {
          m_Data    = (string)vData;
          m_DataLen = (short)m_Data.Length;
        }
        break;
      // Unlisted types keep m_Data null and m_DataLen 0.
      default:
        break;
      }
    }

    // current set index into current color template
    public int TxtColorIdx
    {
      get
      {
        return m_Color;
      }
      set
      {
        m_Color = value;
      }
    }

    /// <summary>
    /// True when the message passes every active filter. Each numeric check goes through
    /// IsValInArray: a filter never set allows everything, non-negative entries form an allow list,
    /// and negative entries exclude their absolute value. Example with entries {0x10, -0x20}: 0x10
    /// passes, 0x20 fails, and 0x30 fails because an allow list exists. With only {-0x20}, 0x30
    /// passes.
    /// </summary>
    private bool MayBeShown()
    {
      var filter = MsgFilter.Instance();

      // The address filter passes when either the source or the destination matches, and it is
      // checked for every message type, not only CAN.
      if (filter.ShowAddress(m_SourceAddr) == false &&
        filter.ShowAddress(m_DestAddr) == false)
        return false;

      if (filter.ShowPort(m_PortNbr) == false)
        return false;

      // Show requires that some include text occurs in m_Data, if includes are set, and that no
      // exclude text occurs, using case-sensitive Contains.
      if (filter.ShowStrings(m_Data) == false)
        return false;

      // The command, process and device filters apply only to CAN29, and the MTB name filters only
      // to MTB_Message.
      if (m_MsgType == MessageType.CZCom_MessageType_CAN29)
      {
        if (filter.ShowCmdClass(m_CmdClass) == false)
          return false;
        if (filter.ShowCmdNbr(m_CmdNbr) == false)
          return false;
        if (filter.ShowSubID(m_CmdSubNbr) == false)
          return false;
        if (filter.ShowProcID(m_sPID) == false)
          return false;
        if (filter.ShowDevID(m_DevID) == false)
          return false;
      }
      else if (m_MsgType == MessageType.MTB_Message)
      {
        if (filter.ShowMTBInstance(m_MTBInstance) == false)
          return false;
        if (filter.ShowMTBClass(m_MTBClass) == false)
          return false;
        if (filter.ShowMTBFunction(m_MTBFunction) == false)
          return false;
      }

      return true;
    }

    /// <summary>
    /// Builds one RTF paragraph fragment. \cf sets the text color and each \highlight switches the
    /// background color, both as indices into the RTF document's color table. The space after each
    /// control word ends the word and is consumed by RTF, so it does not appear in the text.
    /// Returns null when MayBeShown rejects the message.
    /// </summary>
    public string ToStringCol()
    {
      if (this.MayBeShown() == false)
        return null;

      var filter = MsgFilter.Instance();
      var Tmp = new StringBuilder();
      Tmp.AppendFormat("\\cf{0}", this.m_Color);
      if (filter.ShowTime)
        Tmp.AppendFormat("\\highlight{0} {1:12} ", 8, m_stTime); // Time - dark green

      Tmp.AppendFormat("\\highlight{0} ", 9);
      // 30583 is 0x7777 and 30582 is 0x7776, the values MsgFilter.SetPort puts in place of "MTB"
      // and "INFO". Each label and the four-digit hex form are six characters wide, e.g. port 161
      // prints "(00A1)".
      if (m_PortNbr == 30583/*7777*/)
        Tmp.AppendFormat("( MTB)");
      else if (m_PortNbr == 30582/*7776*/)
        Tmp.AppendFormat("(Info)");
      else
        Tmp.AppendFormat("({0:X4})", m_PortNbr);

      Tmp.AppendFormat("\\highlight{0} ", 8);
      switch (m_MonMode)
      {
      case CZCANSRVLib.CZCom_MonitorMode.CZCom_MonitorMode_IN:
        Tmp.Append("->");
        break;
      case CZCANSRVLib.CZCom_MonitorMode.CZCom_MonitorMode_OUT:
        Tmp.Append("<-");
        break;
      default:
        break;
      }

      switch (m_MsgType)
      {
      case MessageType.CZCom_MessageType_CAN29:
        Tmp.AppendFormat("\\highlight{0} ", 13);
        // ToHex indexes a 256-entry table, so each CAN29 field printed here must lie in 0..255.
        Tmp.Append(filter.ToHex(m_DestAddr));
        Tmp.Append(filter.ToHex(m_SourceAddr)); // Address - like address red

        Tmp.AppendFormat("\\highlight{0} ", 8);
        Tmp.Append(filter.ToHex(m_DataLen));

        Tmp.AppendFormat("\\highlight{0} ", 10);
        Tmp.Append(filter.ToHex(m_CmdClass));

        Tmp.AppendFormat("\\highlight{0} ", 14);
        Tmp.Append(filter.ToHex(m_CmdNbr));

        Tmp.AppendFormat("\\highlight{0} ", 15);
        Tmp.Append(filter.ToHex(m_sPID));

        Tmp.AppendFormat("\\highlight{0} ", 11);
        Tmp.Append(filter.ToHex(m_CmdSubNbr));

        // Mirrors the constructor: the device ID exists only when the payload had more than two
        // bytes.
        if (m_DataLen > 2)
        {
          Tmp.AppendFormat("\\highlight{0} ", 12);
          Tmp.Append(filter.ToHex(m_DevID));
        }

        Tmp.AppendFormat("\\highlight{0} ", 8);
        // Hex text holds only spaces and hex digits, so it needs no RTF escaping; the same holds
        // for MAC_LOW and MAC_REQ below.
        Tmp.Append(m_Data);
        break;

      case MessageType.CZCom_MessageType_CAN11:
        Tmp.AppendFormat("\\highlight{0} ", 13);
        // Addresses are shown as letters counted from 1: address 1 prints 'A' and 2 prints 'B'.
        Tmp.Append((char)(m_DestAddr + 65 - 1));
        Tmp.Append((char)(m_SourceAddr + 65 - 1)); // Address - like address red

        Tmp.AppendFormat("\\highlight{0} ", 8);
        // CAN11 text comes from arbitrary bytes, so backslashes and braces are escaped to keep RTF
        // from reading them as control syntax.
        Tmp.Append(RtfText(m_Data));
        break;

      // Printed as instance::class.function followed by the data, each part on its own background
      // color.
      case MessageType.MTB_Message:
        Tmp.AppendFormat("\\highlight{0} ", 16);
        Tmp.Append(RtfText(m_MTBInstance));

        Tmp.AppendFormat("\\highlight{0} ", 17);
        Tmp.Append("::");
        Tmp.Append(RtfText(m_MTBClass));

        Tmp.AppendFormat("\\highlight{0} ", 18);
        Tmp.Append(".");
        Tmp.Append(RtfText(m_MTBFunction));

        Tmp.AppendFormat("\\highlight{0} ", 8);
        Tmp.Append(RtfText(m_Data));
        break;

      case MessageType.CZCom_MessageType_HID:
      case MessageType.CZCom_MessageType_String:
      case MessageType.CZCom_MessageType_Palm:
      case MessageType.MTB_Info:
      case MessageType.CzCom_MessageType_Raw:
        Tmp.Append(RtfText(m_Data)); // String - normal/dark
        break;

        // MAC messages are not comming from MTB but from Hardware
      case MessageType.CZCom_MessageType_MAC_6000:
        Tmp.AppendFormat("\\highlight{0} ", 22);
        Tmp.Append(RtfText(m_Data));
        break;
      case MessageType.CZCom_MessageType_MAC_HIGH:
        Tmp.AppendFormat("\\highlight{0} ", 21);
        Tmp.Append(RtfText(m_Data));
        break;
      case MessageType.CZCom_MessageType_MAC_LOW:
        Tmp.AppendFormat("\\highlight{0} ", 20);
        Tmp.Append(m_Data);
        break;
      case MessageType.CZCom_MessageType_MAC_REQ:
        Tmp.AppendFormat("\\highlight{0} ", 19);
        Tmp.Append(m_Data);
        break;
      default:
        break;
      }

      // \par closes the paragraph so each message lands on its own line.
      Tmp.Append("\\par");

      return Tmp.ToString();
    }

    /// <summary>
    /// Text as rich text: backslashes and braces are escaped, so they show as they are.
    /// </summary>
    private static string RtfText(string text)
    {
      return text == null ? null : text.Replace("\\", "\\\\").Replace("{", "\\{").Replace("}", "\\}");
    }

    /// <summary>
    /// Plain-text counterpart of ToStringCol with the same filter check, field order and null
    /// result, but no color codes or escaping. It ends in CRLF instead of \par.
    /// </summary>
    public override string ToString()
    {
      if (this.MayBeShown() == false)
        return null;

      var filter = MsgFilter.Instance();

      var Tmp = new StringBuilder();

      if (filter.ShowTime)
        Tmp.AppendFormat("{0:12} ", m_stTime);

      if (m_PortNbr == 30583/*7777*/)
        Tmp.AppendFormat("( MTB)");
      else if (m_PortNbr == 30582/*7776*/)
        Tmp.AppendFormat("(Info)");
      else
        Tmp.AppendFormat("({0:X4})", m_PortNbr);

      switch (m_MonMode)
      {
      case CZCANSRVLib.CZCom_MonitorMode.CZCom_MonitorMode_IN:
        Tmp.Append("->");
        break;
      case CZCANSRVLib.CZCom_MonitorMode.CZCom_MonitorMode_OUT:
        Tmp.Append("<-");
        break;
      default:
        break;
      }

      switch (m_MsgType)
      {
      case MessageType.CZCom_MessageType_CAN29:
        Tmp.Append(filter.ToHex(m_DestAddr));
        Tmp.Append(filter.ToHex(m_SourceAddr));

        Tmp.Append(filter.ToHex(m_DataLen));
        Tmp.Append(filter.ToHex(m_CmdClass));
        Tmp.Append(filter.ToHex(m_CmdNbr));
        Tmp.Append(filter.ToHex(m_sPID));
        Tmp.Append(filter.ToHex(m_CmdSubNbr));

        if (m_DataLen > 2)
          Tmp.Append(filter.ToHex(m_DevID));

        Tmp.Append(m_Data);
        break;
      case MessageType.CZCom_MessageType_CAN11:
        // Same letter mapping as in ToStringCol: address 1 prints 'A'.
        Tmp.Append((char)(m_DestAddr + 65 - 1));
        Tmp.Append((char)(m_SourceAddr + 65 - 1));
        Tmp.Append(m_Data);
        break;

      case MessageType.MTB_Message:
        Tmp.Append(m_MTBInstance);
        Tmp.Append("::");
        Tmp.Append(m_MTBClass);
        Tmp.Append(".");
        Tmp.Append(m_MTBFunction);
        Tmp.Append(m_Data);
        break;

      case MessageType.CZCom_MessageType_HID:
      case MessageType.CZCom_MessageType_String:
      case MessageType.CZCom_MessageType_Palm:
      case MessageType.MTB_Info:
      case MessageType.CzCom_MessageType_Raw:
      // The MAC types share the plain data output here, while ToStringCol gives each of them its
      // own background color.
      case MessageType.CZCom_MessageType_MAC_LOW:
      case MessageType.CZCom_MessageType_MAC_HIGH:
      case MessageType.CZCom_MessageType_MAC_REQ:
      case MessageType.CZCom_MessageType_MAC_6000:
        Tmp.Append(m_Data);
        break;
      default:
        break;
      }

      Tmp.Append("\r\n");

      return Tmp.ToString();
    }
  }
}
