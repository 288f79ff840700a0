/*
 * WebClient whose requests time out after 5000 ms instead of the WebRequest default.
 */
using System;
using System.Net;

namespace LocalSyviNex.Classes
{
    public class WebClientWithTimeout : WebClient
    {
        protected override WebRequest GetWebRequest(Uri address)
        {
            var wr = base.GetWebRequest(address);
            wr.Timeout = 5000; // timeout in milliseconds (ms)
            return wr;
        }
    }
}
