// Stand-in for the Marno and Goodmen price-list web services (the listino services of
// JalriNo.PrisaVia), told apart by the namespace of the call: Marno names the pharmacy by
// tokenIdFarmacia and clientId, Goodmen by username and password. Each pharmacy's price list,
// dispensings and dispensing events come from an XML data file (see README); an uploaded price list
// replaces the stored one and is saved to that file.
using System.Text;
using System.Xml.Linq;

namespace Stubs;

public sealed class ListinoServer : IDisposable
{
    private readonly string _dataFile;
    private readonly XDocument _data;
    private readonly SoapHost _host;

    public ListinoServer(string dataFile, int port)
    {
        _dataFile = dataFile;
        _data = XDocument.Load(dataFile);
        _host = new SoapHost(port, Handle);
    }

    public string Url => _host.Url;

    private object Handle(string method, XElement call)
    {
        string Arg(string name) => SoapHost.Arg(call, name);
        string[] names = call.Name.NamespaceName switch
        {
            "urn:listino:marno" => ["tokenIdFarmacia", "clientId"],
            "urn:listino:goodmen" => ["username", "password"],
            _ => throw new Exception("Servizio sconosciuto"),
        };
        XElement farmacia = _data.Root.Elements("Farmacia").FirstOrDefault(f => names.All(n => !string.IsNullOrEmpty(Arg(n)) && (string)f.Attribute(n) == Arg(n)))
                            ?? throw new Exception("Autenticazione fallita");
        switch (method)
        {
            case "CaricaListino":
                var prodotti = call.Elements().First(e => e.Name.LocalName == "prodotti").Elements()
                    .Select(p => new XElement(p.Name.LocalName, p.Elements().Select(f => new XElement(f.Name.LocalName, f.Value)))).ToList();
                farmacia.Element("Listino")?.Remove();
                farmacia.Add(new XElement("Listino", prodotti));
                _data.Save(_dataFile);
                return $"Listino caricato: {prodotti.Count} prodotti";
            case "ScaricaListino":
                return farmacia.Elements("Listino").Elements("Prodotto");
            case "ListaErogazioni":
                string reso = Arg("mode") switch { "0" => null, "1" => "0", "2" => "1", _ => throw new Exception("Bad Request") };
                return farmacia.Elements("Erogazioni").Elements("Erogazione")
                    .Where(e => (reso == null || (string)e.Element("FlagReso") == reso) && SoapHost.InRange((string)e.Element("TimeStamp"), Arg("dataInizio"), Arg("dataFine")));
            case "ListaEventiErogazione":
                return farmacia.Elements("EventiErogazione").Elements("EventoErogazione")
                    .Where(e => SoapHost.InRange((string)e.Element("timestampErogazione"), Arg("dataInizio"), Arg("dataFine")));
            case "LoginTicket":
                return new[] { new XElement("Id", Guid.NewGuid().ToString("N")),
                    new XElement("TokenIdFarmaciaEncoded", Convert.ToBase64String(Encoding.UTF8.GetBytes((string)farmacia.Attribute("tokenIdFarmacia") ?? ""))) };
            default:
                throw new Exception($"Metodo {method} sconosciuto");
        }
    }

    public void Dispose() => _host.Dispose();
}
