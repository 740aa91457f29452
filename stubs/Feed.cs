// Part of the stand-ins for the CAN server and the MTB server: the traffic that both report. One reader
// serves the process: it reads standard input, one event a line, and raises each line to the handlers
// attached at that moment, with the time at which the line was read. Numbers are hex.
//   CAN   <IN|OUT> <port> <type> <dest> <src> <cmdclass> <cmdnbr> <subnbr> <pid> <payload>
//   ASCII <IN|OUT> <port> <error> <text>
//   MTB   <Server|Client> <instance> <interface> <method> <parameters>[ = <return>]
//   INFO  <text>
using System;
using System.Collections;
using System.Globalization;
using System.Threading;
using CZCANSRVLib;
using ZENLELIO.MTB.Api;

namespace Stubs
{
  internal static class Feed
  {
    internal static event MonitorMessageEventHandler Can;
    internal static event MonitorASCIIEventHandler Ascii;
    internal static event MTBMonitorMessageEventHandler Mtb;

    private static Thread m_Reader;
    private static readonly char[] m_Blanks = new char[] { ' ', '\t' };
    private static readonly object m_StartLock = new object();

    internal static void Start()
    {
      lock (m_StartLock)
      {
        if (m_Reader != null)
          return;
        m_Reader = new Thread(Read);
        m_Reader.IsBackground = true;
        m_Reader.Start();
      }
    }

    private static void Read()
    {
      string line;
      while ((line = Console.In.ReadLine()) != null)
      {
        try
        {
          Raise(line.Trim());
        }
        catch (Exception ex)
        {
          Console.Error.WriteLine("feed: cannot read '{0}': {1}", line, ex.Message);
        }
      }
    }

    private static void Raise(string line)
    {
      string time = DateTime.Now.ToString("HH:mm:ss.fff");
      string[] f = line.Split(m_Blanks, 2, StringSplitOptions.RemoveEmptyEntries);
      if (f.Length == 0)
        return;

      switch (f[0].ToUpperInvariant())
      {
      case "CAN":
        {
          f = line.Split(m_Blanks, 11, StringSplitOptions.RemoveEmptyEntries);
          var type = (CZCom_MessageType)Enum.Parse(typeof(CZCom_MessageType), "CZCom_MessageType_" + f[3], true);
          string payload = Rest(f, 10);
          object data;
          if (payload.StartsWith("\""))
            data = payload.Trim('"');
          else
          {
            string[] hex = payload.Split(m_Blanks, StringSplitOptions.RemoveEmptyEntries);
            byte[] bytes = new byte[hex.Length];
            for (int i = 0; i < hex.Length; i++)
              bytes[i] = byte.Parse(hex[i], NumberStyles.HexNumber);
            data = bytes;
          }
          var handler = Can;
          if (handler != null)
            handler(Mode(f[1]), Hex(f[2]), time, type, Hex(f[4]), Hex(f[5]), Hex(f[6]), Hex(f[7]), Hex(f[8]), Hex(f[9]), data);
        }
        break;

      case "ASCII":
        {
          f = line.Split(m_Blanks, 5, StringSplitOptions.RemoveEmptyEntries);
          short port = Hex(f[2]);
          // The server puts the time and the port in front of the text.
          string text = string.Format("{0} ({1:X4}) {2}", time, port, Rest(f, 4));
          var handler = Ascii;
          if (handler != null)
            handler(Mode(f[1]), port, (CZCom_Error)Hex(f[3]), text);
        }
        break;

      case "MTB":
        {
          f = line.Split(m_Blanks, 6, StringSplitOptions.RemoveEmptyEntries);
          string call = Rest(f, 5);
          string result = string.Empty;
          // the parameters may be empty, so " = " may stand at the start of the call
          int equals = (" " + call).LastIndexOf(" = ");
          if (equals >= 0)
          {
            result = call.Substring(equals + 2);
            call = call.Substring(0, Math.Max(0, equals - 1));
          }
          var message = new Hashtable();
          message["Source"] = (MTBMonitorMessageSource)Enum.Parse(typeof(MTBMonitorMessageSource), f[1], true);
          message["TimeStamp"] = time;
          message["InstanceID"] = f[2];
          message["Interface"] = f[3];
          message["Method"] = f[4];
          message["Parameters"] = call;
          message["Return"] = result;
          RaiseMtb(message);
        }
        break;

      case "INFO":
        {
          var message = new Hashtable();
          message["Source"] = MTBMonitorMessageSource.Info;
          message["TimeStamp"] = time;
          message["Parameters"] = Rest(f, 1);
          RaiseMtb(message);
        }
        break;

      default:
        throw new FormatException("unknown kind " + f[0]);
      }
    }

    private static void RaiseMtb(IDictionary message)
    {
      var handler = Mtb;
      if (handler != null)
        handler(message);
    }

    // the last field of a split line, which may be missing
    private static string Rest(string[] f, int index)
    {
      return f.Length > index ? f[index].Trim() : string.Empty;
    }

    private static CZCom_MonitorMode Mode(string direction)
    {
      return (CZCom_MonitorMode)Enum.Parse(typeof(CZCom_MonitorMode), "CZCom_MonitorMode_" + direction, true);
    }

    private static short Hex(string value)
    {
      return short.Parse(value, NumberStyles.HexNumber);
    }
  }
}
