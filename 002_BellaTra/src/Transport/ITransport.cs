using System.Net;
using BellaTra.Collections;
namespace BellaTra.Transport
{
  /// <summary>
  /// Interface for all API transport classes. 
  /// An API Transport is a set of encapsulated networking methods that know exactly how to authenticate and sign requests to the Welrevo API
  /// </summary>
  public interface ITransport
  {
    /// <summary>
    /// Gets an HTTP request from the Web. Used internally by the HTTP Transport to retrieve application updates.
    /// </summary>
    /// <param name="sUrl">URL to fetch.</param>
    /// <returns>String containing the returned data.</returns>
    string GetHTTPRequest(string sUrl);

    /// <summary>
    /// Performs an API call to the Welrevo Version 3.0 backend.
    /// </summary>
    /// <param name="Action">API Method Name (i.e. auth/me, task/move, task/get)</param>
    /// <param name="Params">Parameters of the GET request.</param>
    /// <returns>String containing the returned data.</returns>
    string DoRequest(string Action, ParamList Params);

    /// <summary>
    /// Determines if the transport has an internet connection.
    /// </summary>
    bool ConnectedToInternet { get; }

    /// <summary>
    /// Sets the current API secret (for signing all API calls to the API backend).
    /// </summary>
    string ApiSec { get; set; }
    /// <summary>
    /// Sets the current API key (for signing all API calls to the API backend).
    /// </summary>
    string ApiKey { get; set; }

    /// <summary>
    /// Sets the proxy used for requests.
    /// </summary>
    WebProxy Proxy { get; set; }
  }
}
