using JalriNo.it.webcare;
using JalriNo.Soap;

namespace WGGOpenCare.it.sistemapiemonte.celiachia
{
    /// <summary>
    /// Client of the GOpenCare work-session service (username and password).
    /// </summary>
    public class Service : SoapHttpClient
    {
        public Service() : base(GOpenCareClient.Namespace)
        {
        }

        public WorkSession GetWorkSession(string username, string password, string guid)
        {
            return Invoke<WorkSession>(nameof(GetWorkSession), ("username", username), ("password", password), ("guid", guid));
        }
    }
}

namespace WGGOpenCare.it.gopencare
{
    /// <summary>
    /// Client of the GOpenCare work-session service (token from the login).
    /// </summary>
    public class WebServiceMovimenti : SoapHttpClient
    {
        public WebServiceMovimenti() : base(GOpenCareClient.Namespace)
        {
        }

        public WorkSession GetWorkSession(string token, string guid)
        {
            return Invoke<WorkSession>(nameof(GetWorkSession), ("token", token), ("guid", guid));
        }
    }
}
