// Stand-in for the CAN server's COM library CZCANSRVLib, which is not to be had here. The real server
// commands the devices on the CAN bus; this plain stand-in only reports the traffic that the user
// feeds it on standard input (Stubs.Feed, format in README.md).
using Stubs;

namespace CZCANSRVLib
{
  public enum CZCom_MonitorMode
  {
    CZCom_MonitorMode_IN = 1,
    CZCom_MonitorMode_OUT = 2,
    CZCom_MonitorMode_MTB_Server = 3,
    CZCom_MonitorMode_MTB_Client = 4
  }

  // The error number of an ASCII line, passed on as the feed gives it.
  public enum CZCom_Error
  {
  }

  public enum CZCom_MessageType
  {
    CZCom_MessageType_CAN11 = 0x00000001,
    CZCom_MessageType_CAN29 = 0x00000002,
    CZCom_MessageType_String = 0x00000004,
    CZCom_MessageType_Palm = 0x00000008,
    CZCom_MessageType_HID = 0x00000010,
    CzCom_MessageType_Raw = 0x00000020,
    CZCom_MessageType_Parameter = 0x00000040,
    CZCom_MessageType_MAC_LOW = 0x00000200,
    CZCom_MessageType_MAC_HIGH = 0x00000201,
    CZCom_MessageType_MAC_REQ = 0x00000202,
    CZCom_MessageType_MAC_6000 = 0x00000400
  }

  public delegate void MonitorMessageEventHandler(CZCom_MonitorMode MonMode, short PortNbr, string stTime, CZCom_MessageType MsgType, short DestAddr, short SourceAddr, short CmdClass, short CmdNbr, short CmdSubNbr, short sPID, object vData);

  public delegate void MonitorASCIIEventHandler(CZCom_MonitorMode MonMode, short PortNbr, CZCom_Error ErrorStateNbr, string stText);

  /// <summary>
  /// The CAN server's monitor: raises every CAN message and ASCII line of the feed to the handlers
  /// attached at that moment. The feed is read from the first attach on.
  /// </summary>
  public class MonitorClass
  {
    public event MonitorMessageEventHandler MonitorMessage
    {
      add { Feed.Can += value; Feed.Start(); }
      remove { Feed.Can -= value; }
    }

    public event MonitorASCIIEventHandler MonitorASCII
    {
      add { Feed.Ascii += value; Feed.Start(); }
      remove { Feed.Ascii -= value; }
    }
  }
}
