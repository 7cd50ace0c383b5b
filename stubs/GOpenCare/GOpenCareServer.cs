// Stand-in for the GOpenCare web service (WGGOpenCare clients of JalriNo.PrisaVia). Pharmacies, their
// work sessions (movements with their accounting date) and dispensing records come from an XML data
// file (see README); Login hands out tokens that the other calls take.
using System.Xml.Linq;

namespace Stubs;

public sealed class GOpenCareServer : IDisposable
{
    private readonly XDocument _data;
    private readonly Dictionary<string, XElement> _tokens = new();
    private readonly SoapHost _host;

    public GOpenCareServer(string dataFile, int port)
    {
        _data = XDocument.Load(dataFile);
        _host = new SoapHost(port, Handle);
    }

    public string Url => _host.Url;

    private object Handle(string method, XElement call)
    {
        string Arg(string name) => SoapHost.Arg(call, name);
        XElement farmacia = Arg("token") is { } token
            ? _tokens.GetValueOrDefault(token) ?? throw new Exception("Token non valido o scaduto")
            : SoapHost.Farmacia(_data, call) ?? throw new Exception("Credenziali non valide");
        switch (method)
        {
            case "Login":
                string newToken = Guid.NewGuid().ToString("N");
                _tokens[newToken] = farmacia;
                return newToken;
            case "GetWorkSession":
                return SoapHost.WorkSession(farmacia, Arg("guid"));
            case "GetContabilizzazioni":
            case "GetContabilizzazioniV2":
                string item = method == "GetContabilizzazioni" ? "Contabilizzazione" : "ContabilizzazioneV2";
                return new XElement("Contabilizzazioni", farmacia.Descendants("Movimento")
                    .Where(m => SoapHost.InRange((string)m.Element("dataContabilizzazione"), Arg("dataDa"), Arg("dataA")))
                    .Select(m => new XElement(item,
                        new XElement("IdMovimento", (int)m.Element("idMovimento")),
                        new XElement("DataContabilizzazione", DateTime.Parse((string)m.Element("dataContabilizzazione"))),
                        new XElement("CodiceFiscale", (string)m.Element("codiceFiscale")),
                        new XElement("NumeroScontrino", (string)m.Element("numeroScontrino")),
                        new XElement("Importo", m.Descendants("RigaMovimento").Sum(r => (decimal)r.Element("importo"))),
                        item == "ContabilizzazioneV2" ? new XElement("Guid", (string)m.Parent.Parent.Element("GUID")) : null)));
            case "GetErogazioni":
                return farmacia.Descendants("Erogazione").Where(e => SoapHost.InRange((string)e.Element("TimeStamp"), Arg("dataDa"), Arg("dataA")));
            default:
                throw new Exception($"Metodo {method} sconosciuto");
        }
    }

    public void Dispose() => _host.Dispose();
}
