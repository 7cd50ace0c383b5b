// Stand-in for the Epson RT printer's web service, http://<printer>/cgi-bin/fpmate.cgi: SOAP commands
// (directIO, printZReport) posted over HTTP and carried out by EpsonPrinter. It listens on 127.0.0.1
// only, on port 80 or the port given: `FiscalPrinters [port]`.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml.Linq;

namespace FiscalPrinters;

/// <summary>
/// Takes each connection on its own task and answers one request per connection, then closes it.
/// Unlike the printer's own fpmate.cgi, which also carries out receipts and other fiscal commands,
/// this stub answers only directIO and printZReport. Any other request body makes Answer throw, and
/// the connection then closes with no HTTP reply.
/// </summary>
public sealed class EpsonWebService : IDisposable
{
    private readonly TcpListener _listener;

    public EpsonWebService(int port)
    {
        _listener = new TcpListener(IPAddress.Loopback, port);
        _listener.Start();
        Task.Run(Accept);
    }

    public int Port => ((IPEndPoint)_listener.LocalEndpoint).Port;

    public void Dispose() => _listener.Stop();

    public static void Main(string[] args)
    {
        using var service = new EpsonWebService(args.Length > 0 ? int.Parse(args[0]) : 80);
        Console.WriteLine($"Epson web service on http://127.0.0.1:{service.Port}/cgi-bin/fpmate.cgi");
        Thread.Sleep(Timeout.Infinite);
    }

    private async Task Accept()
    {
        while (true)
        {
            TcpClient client;
            try
            {
                client = await _listener.AcceptTcpClientAsync();
            }
            catch (Exception e) when (e is SocketException or ObjectDisposedException)
            {
                return; // stopped
            }
            _ = Task.Run(() => Serve(client));
        }
    }

    private static void Serve(TcpClient client)
    {
        using (client)
        {
            NetworkStream stream = client.GetStream();
            string[] head = ReadHead(stream).Split("\r\n");
            string Header(string name) => head.FirstOrDefault(h => h.StartsWith(name + ":", StringComparison.OrdinalIgnoreCase))?.Substring(name.Length + 1).Trim();
            if (Header("Expect") == "100-continue")
                stream.Write(Encoding.ASCII.GetBytes("HTTP/1.1 100 Continue\r\n\r\n"));
            byte[] body = new byte[int.Parse(Header("Content-Length") ?? "0")];
            stream.ReadExactly(body);

            bool found = head[0].StartsWith("POST /cgi-bin/fpmate.cgi");
            byte[] reply = found ? Encoding.UTF8.GetBytes(Answer(Encoding.UTF8.GetString(body))) : [];
            stream.Write(Encoding.ASCII.GetBytes($"HTTP/1.1 {(found ? "200 OK" : "404 Not Found")}\r\nContent-Type: text/xml; charset=utf-8\r\n" +
                $"Content-Length: {reply.Length}\r\nConnection: close\r\n\r\n"));
            stream.Write(reply);
        }
    }

    private static string ReadHead(Stream stream)
    {
        var head = new StringBuilder();
        while (!head.ToString().EndsWith("\r\n\r\n"))
        {
            int b = stream.ReadByte();
            if (b < 0)
                throw new IOException("connection closed");
            head.Append((char)b);
        }
        return head.ToString();
    }

    private static string Answer(string request)
    {
        XElement command = XDocument.Parse(request).Descendants().First(e => e.Name.LocalName is "directIO" or "printZReport");
        bool success;
        string data;
        if (command.Name.LocalName == "printZReport")
        {
            int z = EpsonPrinter.PrintZReport();
            (success, data) = (true, EpsonPrinter.Done + z.ToString("0000"));
            Console.WriteLine($"Z report {z} printed");
        }
        else
        {
            (success, data) = EpsonPrinter.DirectIO(int.Parse((string)command.Attribute("command")), (string)command.Attribute("data") ?? "");
            Console.WriteLine($"directIO {command.Attribute("command")?.Value} [{command.Attribute("data")?.Value}] -> {success} [{data}]");
        }

        XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
        return new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "s", soap), new XElement(soap + "Body",
            new XElement("response",
                new XAttribute("success", success ? "true" : "false"),
                new XAttribute("code", success ? "" : "ERROR"),
                new XAttribute("status", success ? "0" : data.Substring(2)),
                new XElement("addInfo", new XElement("responseData", data))))).ToString();
    }
}
