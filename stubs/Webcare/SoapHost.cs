// Shared by the stand-ins stubs/Webcare, stubs/GOpenCare and stubs/Listino (linked into each): a SOAP
// 1.1 endpoint on 127.0.0.1 (HttpListener) that hands each call, one at a time, to the server's handler
// and wraps what it returns in "{method}Response/{method}Result" in the namespace of the call; an
// exception becomes a soap:Fault.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml.Linq;

namespace Stubs;

public sealed class SoapHost : IDisposable
{
    private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
    private readonly HttpListener _listener;
    private readonly Func<string, XElement, object> _handle;

    /// <summary>Port 0 takes a free port.</summary>
    public SoapHost(int port, Func<string, XElement, object> handle)
    {
        // Another process can take the probed port before the listener binds it; then it probes again.
        for (var attempt = 1; ; attempt++)
        {
            Port = port;
            if (port == 0)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                Port = ((IPEndPoint)probe.LocalEndpoint).Port;
                probe.Stop();
            }
            _listener = new HttpListener();
            _listener.Prefixes.Add($"http://127.0.0.1:{Port}/");
            try
            {
                _listener.Start();
                break;
            }
            catch (HttpListenerException) when (port == 0 && attempt < 3)
            {
            }
        }
        _handle = handle;
        Task.Run(Serve);
    }

    public int Port { get; }
    public string Url => $"http://127.0.0.1:{Port}/";

    /// <summary>Text of the argument element named so, null when absent.</summary>
    public static string Arg(XElement call, string name) =>
        call.Elements().FirstOrDefault(e => e.Name.LocalName == name)?.Value;

    /// <summary>The pharmacy whose username and password the call gives, null when none.</summary>
    public static XElement Farmacia(XDocument data, XElement call) =>
        data.Root.Elements("Farmacia").FirstOrDefault(f => (string)f.Attribute("username") == Arg(call, "username") && (string)f.Attribute("password") == Arg(call, "password"));

    /// <summary>The contents of the pharmacy's work session with that GUID.</summary>
    public static IEnumerable<XElement> WorkSession(XElement farmacia, string guid) =>
        farmacia.Elements("WorkSession").FirstOrDefault(w => (string)w.Element("GUID") == guid)?.Elements()
        ?? throw new Exception($"Sessione di lavoro {guid} non trovata");

    /// <summary>Whether the day of a date (null: none) lies between two days; an empty bound does not limit.</summary>
    public static bool InRange(string date, string from, string to) =>
        date != null && (string.IsNullOrEmpty(from) || DateTime.Parse(date).Date >= DateTime.Parse(from).Date)
                     && (string.IsNullOrEmpty(to) || DateTime.Parse(date).Date <= DateTime.Parse(to).Date);

    private async Task Serve()
    {
        while (true)
        {
            HttpListenerContext context;
            try { context = await _listener.GetContextAsync(); }
            catch (Exception) { return; }
            XElement body;
            try
            {
                XElement call = XDocument.Load(context.Request.InputStream).Descendants(Soap + "Body").Single().Elements().First();
                string method = call.Name.LocalName;
                var result = new XElement(method + "Result", _handle(method, call));
                foreach (XElement e in result.DescendantsAndSelf()) e.Name = call.Name.Namespace + e.Name.LocalName;
                body = new XElement(call.Name.Namespace + (method + "Response"), result);
            }
            catch (Exception e)
            {
                context.Response.StatusCode = 500;
                body = new XElement(Soap + "Fault", new XElement("faultcode", "soap:Client"), new XElement("faultstring", e.Message));
            }
            byte[] bytes = Encoding.UTF8.GetBytes(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap),
                new XElement(Soap + "Body", body)).ToString(SaveOptions.DisableFormatting));
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(bytes);
            context.Response.Close();
        }
    }

    public void Dispose() => _listener.Close();
}
