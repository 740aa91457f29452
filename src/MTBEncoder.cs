namespace ZENLELIO.MTB.MTBMonitor
{
  using System.Text;

  /// <summary>
  /// Turns the byte payloads of String and Palm messages into display text: printable ASCII stays as
  /// it is, every other byte is shown as its hex value in angle brackets, so {41 0D} gives "A<0D>".
  /// </summary>
  public sealed class MTBEncoder
  {
    private static readonly MTBEncoder m_Instance = new MTBEncoder();

    private MTBEncoder()
    {
    }

    public static MTBEncoder Instance
    {
      get { return m_Instance; }
    }

    public string GetString(byte[] bytes)
    {
      bool isText;
      return GetString(bytes, out isText);
    }

    /// <summary>
    /// isText is true when every byte was printable text.
    /// </summary>
    public string GetString(byte[] bytes, out bool isText)
    {
      var Tmp = new StringBuilder(bytes.Length);
      isText = true;
      foreach (byte b in bytes)
      {
        if (b >= 0x20 && b < 0x7F)
          Tmp.Append((char)b);
        else
        {
          Tmp.AppendFormat("<{0:X2}>", b);
          isText = false;
        }
      }

      return Tmp.ToString();
    }
  }
}
