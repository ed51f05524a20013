namespace BellaTra.Transport
{
  /// <summary>
  /// Available proxies when using a proxy server.
  /// </summary>
  public enum ProxyType
    : byte
  {
    /// <summary>
    /// HTTP Proxy.
    /// </summary>
    HTTP = 0x00,

    /// <summary>
    /// SOCKS4 Proxy [UNSUPPORTED]
    /// </summary>
    SOCKS4 = 0x02,

    /// <summary>
    /// SOCKS5 Proxy [UNSUPPORTED]
    /// </summary>
    SOCKS5 = 0x04
  }
}
