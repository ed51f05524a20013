using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Net;
using System.Security.Cryptography;
using System.Runtime.InteropServices;
using System.Web;

using BellaTra.Collections;
using BellaTra.Exceptions;
using BellaTra.Model;


namespace BellaTra.Transport
{
    /// <summary>
    /// Sends signed requests to the Welrevo web API; every request carries api_key and an api_sig
    /// derived from the sorted parameters plus ApiSec.
    /// </summary>
    public class WelrevoTransport : ITransport
    {
        private String _ApiKey;
        private String _ApiSec;
        private WebProxy _Proxy;
        public String ApiKey 
        {
            get { return this._ApiKey; }
            set { this._ApiKey = value; }
        }
        public String ApiSec
        {
            get { return this._ApiSec; }
            set { this._ApiSec = value; }
        }
        public WebProxy Proxy
        {
            get { return this._Proxy; }
            set { this._Proxy = value; }
        }

        [DllImport("wininet.dll")]
        private extern static bool InternetGetConnectedState(out int Description, int ReservedValue);

        public WelrevoTransport()
        { }
        public WelrevoTransport(String ApiKey, String ApiSec)
        {
            this.ApiKey = ApiKey;
            this.ApiSec = ApiSec;
        }
        

        public String   DoRequest(String Action, ParamList Params) 
        {
            // The key is added before signing, so it is part of the signature; calling this twice
            // with the same ParamList adds it twice.
            Params.Add("api_key", this.ApiKey);
         
            return PostMultipartHTTPRequest(GenerateURLRequest(Action), Params);
        }
        public bool    ConnectedToInternet
        {
            get
            {
                int Desc;
                // wininet is Windows' own; elsewhere the connection is taken as up and a failed
                // request tells otherwise.
                if (Environment.OSVersion.Platform != PlatformID.Win32NT)
                    return true;
                // The description flags are ignored; only the boolean connected state is used.
                return InternetGetConnectedState(out Desc, 0);
            }
        }


        /// <summary>
        /// Posts a GET request for a HTTP web page, using the generic construct method.
        /// </summary>
        /// <param name="sUrl">Web request URL</param>
        /// <returns>Raw Welrevo API server response (a JSON object.)</returns>
        public  String  GetHTTPRequest(String sUrl)
        {
            try
            {
                // Create the web request
                HttpWebRequest httpWReq = (HttpWebRequest)WebRequest.Create(sUrl);
                if( this.Proxy != null )
                    httpWReq.Proxy = this.Proxy;

                // Retrieve the response headers; disposed on every way out, so the connection is
                // freed for the next request to the same server.
                using HttpWebResponse httpWRes = (HttpWebResponse)httpWReq.GetResponse();
                StringBuilder s_Buff = new StringBuilder();

                // Reads in 8192-byte chunks and decodes them as UTF-8; the decoder keeps a
                // character whose bytes are split between two chunks.
                byte[] b_Result = new byte[8192];
                char[] c_Result = new char[Encoding.UTF8.GetMaxCharCount(b_Result.Length)];
                Decoder utf8 = Encoding.UTF8.GetDecoder();
                using Stream Buff = httpWRes.GetResponseStream();

                int i_Read = 0;
                do
                {
                    i_Read = Buff.Read(b_Result, 0, b_Result.Length);
                    if (i_Read != 0)
                    {
                        s_Buff.Append(new string(c_Result, 0, utf8.GetChars(b_Result, 0, i_Read, c_Result, 0)));
                    }
                }
                while (i_Read > 0);
                httpWRes.Close();

                // The body is scanned for an API error before it is returned, so an error reply
                // surfaces from here rather than at the caller.
                ApiError.ErrorScanJSON(s_Buff.ToString());
                return s_Buff.ToString();
            }
            catch
            {
                // Any failure, including an API error raised by the scan, is replaced by this
                // generic exception and the original detail is lost.
                throw new Exception("Web error trapping not yet implemented!");
            }
        }
        /// <summary>
        /// Posts a request to HTTPS web page, using a form submission.
        /// </summary>
        /// <param name="sUrl">Web request URL</param>
        /// <param name="Params">Form POST Data</param>
        /// <returns>Raw Welrevo API server response (a JSON object.)</returns>
        public  String  PostHTTPRequest(String sUrl, ParamList Params)
        {
            // Create the web request
            HttpWebRequest httpWReq = (HttpWebRequest)WebRequest.Create(sUrl);
            httpWReq.Method = "POST";
            httpWReq.ContentType = "application/x-www-form-urlencoded";
            if( this.Proxy != null )
                httpWReq.Proxy = this.Proxy;

            // Sorting must happen before both the body and the signature are built, because
            // GenerateSignature concatenates parameters in list order.
            Params.Sort();

            bool first = true;
            StringBuilder s_Data = new StringBuilder();
            foreach( KeyValuePair<string, object> Param in Params )
            {
                // Entries with blank keys are left out of the body, yet GenerateSignature still
                // includes them.
                if (String.IsNullOrWhiteSpace(Param.Key))
                    continue;
                
                if (first)
                    first = false;
                else
                    s_Data.Append("&");
                
                string Value = ((Param.Value != null) 
                    ? HttpUtility.UrlEncode(Param.Value.ToString()) : "");

                s_Data.AppendFormat("{0}={1}", Param.Key, Value);
            }
            // The signature is computed over raw values while the body carries URL-encoded values;
            // the server is expected to decode before it verifies.
            s_Data.Append("&api_sig=" + GenerateSignature(Params));

            // Transform the data to a byte array
            ASCIIEncoding encoding = new ASCIIEncoding();
            byte[] b_Data = encoding.GetBytes(s_Data.ToString());
            httpWReq.ContentLength = b_Data.Length;

            using System.IO.Stream newStream = httpWReq.GetRequestStream();
            newStream.Write(b_Data, 0, b_Data.Length);
            newStream.Close();

            // Retrieve the response headers; disposed on every way out, as in GetHTTPRequest.
            using HttpWebResponse httpWRes = httpWReq.GetResponse() as HttpWebResponse;
            
            StringBuilder s_Buff = new StringBuilder();
            byte[] b_Result = new byte[8192];
            char[] c_Result = new char[Encoding.UTF8.GetMaxCharCount(b_Result.Length)];
            Decoder utf8 = Encoding.UTF8.GetDecoder();
            using Stream Buff = httpWRes.GetResponseStream();
            
            int i_Read = 0;
            do
            {
                i_Read = Buff.Read(b_Result, 0, b_Result.Length);
                if (i_Read != 0)
                {
                    s_Buff.Append(new string(c_Result, 0, utf8.GetChars(b_Result, 0, i_Read, c_Result, 0)));
                }
            }
            while (i_Read > 0);
            httpWRes.Close();

            Console.WriteLine("[PDTVAPI] POST Server response: " + s_Buff.ToString());
            ApiError.ErrorScanJSON(s_Buff.ToString());
            return s_Buff.ToString();
        }
        /// <summary>
        /// Posts a request to HTTPS web page, using a multipart form submission.
        /// </summary>
        /// <param name="sUrl">Web request URL</param>
        /// <param name="Params">Form POST Data</param>
        /// <returns>Raw Welrevo API server response (a JSON object.)</returns>
        public  String  PostMultipartHTTPRequest(String sUrl, ParamList Params)
        {
            // The boundary is derived from the current tick count in hex, which keeps it distinct
            // from one request to the next.
            string boundary = "----------" + DateTime.Now.Ticks.ToString("x");
            byte[] Boundary = System.Text.Encoding.ASCII.GetBytes(
                "\r\n--" + boundary + "\r\n");

            HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(sUrl);
            webRequest.ContentType = "multipart/form-data; boundary=" + boundary;
            webRequest.Method = "POST";
            webRequest.KeepAlive = true;
            webRequest.Credentials = System.Net.CredentialCache.DefaultCredentials;
            if( this.Proxy != null )
                webRequest.Proxy = this.Proxy;


            Params.Sort();
            // api_sig is appended after sorting and after the signature is taken, so it is sent
            // but never signs itself.
            Params.Add("api_sig", GenerateSignature(Params));

            using Stream requestStream = webRequest.GetRequestStream();
            foreach (KeyValuePair<string, object> post in Params)
            {
                requestStream.Write(Boundary, 0, Boundary.Length);
                
                // Stream values are sent as a file part whose filename is the parameter key and
                // whose field name is always "file"; GenerateSignature skips them.
                if( post.Value as Stream != null )
                {
                    String fileData = String.Format("Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"; Content-Transfer-Encoding: binary ", "file", post.Key) + "\r\n\r\n";
                    byte[] fileBytes = Encoding.UTF8.GetBytes(fileData);
                    requestStream.Write(fileBytes, 0, fileBytes.Length);

                    Stream file = post.Value as Stream;
                    byte[] buffer = new byte[1024];
                    int bytesRead = 0;
                    while ((bytesRead = file.Read(buffer, 0, buffer.Length)) != 0)
                        requestStream.Write(buffer, 0, bytesRead);
                    // The caller's stream is closed here once it has been copied into the request.
                    file.Close();
                }
                else
                {
                    // A null non-stream value throws here at ToString, unlike the URL-encoded
                    // path, which sends an empty value.
                    String postData = String.Format("Content-Disposition: form-data; name=\"{0}\"", post.Key.ToString()) + "\r\n\r\n";
                    byte[] postBytes = Encoding.UTF8.GetBytes(postData);
                    requestStream.Write(postBytes, 0, postBytes.Length);
                    
                    byte[] PostData = Encoding.UTF8.GetBytes(post.Value.ToString());
                    requestStream.Write(PostData, 0, PostData.Length);
                }
            }
            // The closing "--boundary--" line ends the body after the last part's data.
            byte[] Closing = System.Text.Encoding.ASCII.GetBytes("\r\n--" + boundary + "--\r\n");
            requestStream.Write(Closing, 0, Closing.Length);
            requestStream.Close();

            // Response, stream and reader are disposed on every way out.
            using WebResponse webResponse = webRequest.GetResponse();
            using Stream responseStream = webResponse.GetResponseStream();
            using StreamReader reader = new StreamReader(responseStream);
            string res = reader.ReadToEnd();
            webResponse.Close();

            ApiError.ErrorScanJSON(res);
            return res;
        }

        /// <summary>
        /// Generates an MD5 hash for a given string.
        /// </summary>
        /// <param name="strText">Text to be hashed</param>
        /// <returns>Resultant MD5 hash</returns>
        public String GenerateMD5Hash(String strText)
        {
            MD5 md5HashSig;
            byte[] md5BytesSig;
            md5HashSig = new MD5CryptoServiceProvider();
            md5BytesSig = System.Text.Encoding.UTF8.GetBytes(strText);
            md5BytesSig = md5HashSig.ComputeHash(md5BytesSig);

            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < md5BytesSig.Length; ++i)
                sb.Append(md5BytesSig[i].ToString("X2"));

            // Hex digits are formatted in upper case and then lowered, e.g. byte 0xAB becomes
            // "ab", giving a 32-character lowercase digest.
            return sb.ToString().ToLower();
        }
        /// <summary>
        /// Generates an API signature for the designated array of parameters.
        /// </summary>
        /// <param name="Params">List of parameters</param>
        /// <returns>Resultant signature</returns>
        public String GenerateSignature(ParamList Params)
        {
            // Signature input is key+value pairs run together in list order, followed by ApiSec;
            // e.g. {a=1, b=x} with secret S hashes "a1bxS".
            StringBuilder sSig = new StringBuilder();

            foreach (KeyValuePair<string, object> Param in Params)
            {
                // Array-style keys containing "[]" and stream uploads are not part of the
                // signature.
                if (Param.Key.Contains("[]") || Param.Value as Stream != null)
                    continue;

                string Value = ((Param.Value != null) ? Param.Value.ToString() : "");

                sSig.Append(Param.Key + Value);
            }

            sSig.Append(this.ApiSec);

            return GenerateMD5Hash(sSig.ToString()); 
        }
        /// <summary>
        /// Generates an API request with the designated actions and parameters.
        /// </summary>
        /// <param name="Action">The API Method</param>
        /// <param name="Params">Parameters</param>
        /// <returns>Full API Request string (URL) for use in WebRequest methods.</returns>
        public  String  GenerateURLRequest(String Action, ParamList Params)
        {
            string query = "";
            String sRequest = "";

            sRequest = GenerateURLRequest(Action) + "?";
            foreach (KeyValuePair<string, object> op in Params)
            {
                // A null value throws at ToString here, since this check does not guard it,
                // whereas an empty value leaves the pair out of the URL but it is still signed.
                if (!String.IsNullOrEmpty(op.Key) && !String.IsNullOrEmpty(op.Value.ToString()))
                    query += HttpUtility.UrlEncode(op.Key) + "=" + HttpUtility.UrlEncode(op.Value.ToString()) + "&";
            }
            return sRequest + query + "api_sig=" + GenerateSignature(Params);
        }

        public String GenerateURLRequest(String Action)
        {
            // Compose the request.
            return Properties.Settings.Default.ApiUrl + Action + ".json";
        }
    }
}
