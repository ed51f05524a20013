namespace BellaTra.Transport
{
  /// <summary>
  /// Available modes when using a proxy server.
  /// </summary>
  public enum ProxyMode
    : byte
  {
    /// <summary>
    /// Automatically detect the proxy settings. [UNSUPPORTED]
    /// </summary>
    Automatic = 0x00,

    /// <summary>
    /// Manually set the proxy configuration.
    /// </summary>
    Manual = 0x02
  }
}
