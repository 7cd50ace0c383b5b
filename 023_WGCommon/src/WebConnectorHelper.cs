/*
 * Sets which SSL/TLS protocols outgoing connections may use. ServicePointManager.SecurityProtocol
 * is process-wide, so the setting applies to connections created after the call.
 */
using System.Net;

namespace WGCommon
{
    public class WebConnectorHelper
    {
        public void SetSecurityProtocols()
        {
            try
            {
                // Any exception from this assignment is swallowed, and the previous protocol
                // setting then stays in effect.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Ssl3 | SecurityProtocolType.Tls | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls12;
            }
            catch
            {
                // ignored
            }
        }
    }
}
