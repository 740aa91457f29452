// Stand-in for the MTB server's client library ZENLELIO.MTB.Api, which is not to be had here. The real
// server drives the microscope; this plain stand-in only reports the traffic that the user feeds it on
// standard input (Stubs.Feed, format in README.md): CAN and ASCII lines through the configuration's
// sinks, MTB and INFO lines through the monitor's sinks.
using System;
using System.Collections;
using System.Collections.Generic;
using CZCANSRVLib;
using Stubs;

namespace ZENLELIO.MTB.Api
{
  public enum MTBMonitorMessageSource
  {
    Server,
    Client,
    Info
  }

  public delegate void ConfigurationMonitorMessageEventHandler(object MonMode, short PortNbr, string stTime, object MsgType, short DestAddr, short SourceAddr, short CmdClass, short CmdNbr, short CmdSubNbr, short sPID, object vData);

  public delegate void ConfigurationMonitorASCIIEventHandler(object MonMode, short PortNbr, object ErrorStateNbr, string stText);

  public delegate void MTBMonitorMessageEventHandler(IDictionary message);

  public interface IMTBConfiguration
  {
    void Advise(MTBConfigurationEventSink sink);
    void Unadvise(MTBConfigurationEventSink sink);
  }

  public interface IMTBMonitor
  {
    /// <summary>Returns the monitor ID under which the sink gets the call traces.</summary>
    string Advise(MTBMonitorEventSink sink);
    void Unadvise(string monitorID);
  }

  public class MTBConnection
  {
    private readonly Server m_Server = new Server();

    /// <summary>Returns the client ID of this login.</summary>
    public string Login(string applicationName)
    {
      return applicationName + ":" + Guid.NewGuid().ToString("N");
    }

    // The stand-in keeps no session: the sinks are ended by Unadvise.
    public void Logout(string clientID)
    {
    }

    public IMTBConfiguration Configuration { get { return m_Server; } }

    public IMTBMonitor Monitor { get { return m_Server; } }
  }

  /// <summary>Raises the CAN traffic that the server relays, while advised.</summary>
  public class MTBConfigurationEventSink
  {
    public event ConfigurationMonitorASCIIEventHandler MonitorASCIIEvent;
    public event ConfigurationMonitorMessageEventHandler MonitorMessageEvent;

    internal void OnMessage(CZCom_MonitorMode MonMode, short PortNbr, string stTime, CZCom_MessageType MsgType, short DestAddr, short SourceAddr, short CmdClass, short CmdNbr, short CmdSubNbr, short sPID, object vData)
    {
      var handler = MonitorMessageEvent;
      if (handler != null)
        handler(MonMode, PortNbr, stTime, MsgType, DestAddr, SourceAddr, CmdClass, CmdNbr, CmdSubNbr, sPID, vData);
    }

    internal void OnASCII(CZCom_MonitorMode MonMode, short PortNbr, CZCom_Error ErrorStateNbr, string stText)
    {
      var handler = MonitorASCIIEvent;
      if (handler != null)
        handler(MonMode, PortNbr, ErrorStateNbr, stText);
    }
  }

  /// <summary>Raises the server's and clients' MTB call traces and info, while advised.</summary>
  public class MTBMonitorEventSink
  {
    public event MTBMonitorMessageEventHandler MTBMonitorMessageEvent;

    internal void OnMessage(IDictionary message)
    {
      var handler = MTBMonitorMessageEvent;
      if (handler != null)
        handler(message);
    }
  }

  internal class Server : IMTBConfiguration, IMTBMonitor
  {
    private readonly Dictionary<string, MTBMonitorEventSink> m_Monitors = new Dictionary<string, MTBMonitorEventSink>();

    public void Advise(MTBConfigurationEventSink sink)
    {
      Feed.Can += sink.OnMessage;
      Feed.Ascii += sink.OnASCII;
      Feed.Start();
    }

    public void Unadvise(MTBConfigurationEventSink sink)
    {
      Feed.Can -= sink.OnMessage;
      Feed.Ascii -= sink.OnASCII;
    }

    public string Advise(MTBMonitorEventSink sink)
    {
      string monitorID = Guid.NewGuid().ToString("N");
      m_Monitors.Add(monitorID, sink);
      Feed.Mtb += sink.OnMessage;
      Feed.Start();
      return monitorID;
    }

    public void Unadvise(string monitorID)
    {
      Feed.Mtb -= m_Monitors[monitorID].OnMessage;
      m_Monitors.Remove(monitorID);
    }
  }
}
