// Stand-in for the webcare web service (JalriNo.it.webcare.Service). Pharmacies, their work
// sessions and movements come from an XML data file (see README, "Webcare data file"); receipt numbers
// sent by InvioScontrino are written back into that file.
using System.Xml.Linq;

namespace Stubs;

public sealed class WebcareServer : IDisposable
{
    public const int MaxNumeroScontrino = 20;
    private readonly string _dataFile;
    private readonly XDocument _data;
    private readonly SoapHost _host;

    public WebcareServer(string dataFile, int port)
    {
        _dataFile = dataFile;
        _data = XDocument.Load(dataFile);
        _host = new SoapHost(port, Handle);
    }

    public string Url => _host.Url;

    private object Handle(string method, XElement call)
    {
        XElement farmacia = SoapHost.Farmacia(_data, call);
        switch (method)
        {
            case "GetWorkSession":
                return SoapHost.WorkSession(Authenticated(farmacia), SoapHost.Arg(call, "guid"));
            case "InvioScontrino":
                return InvioScontrino(farmacia, int.Parse(SoapHost.Arg(call, "idMovimento")), SoapHost.Arg(call, "scontrino"));
            case "GetMovimentiSenzaScontrino":
                return Authenticated(farmacia).Descendants("Movimento")
                    .Where(m => string.IsNullOrEmpty((string)m.Element("numeroScontrino"))
                                && SoapHost.InRange((string)m.Element("dataOra"), SoapHost.Arg(call, "dataDa"), SoapHost.Arg(call, "dataA")))
                    .Select(m => new XElement("int", (int)m.Element("idMovimento")));
            default:
                throw new Exception($"Metodo {method} sconosciuto");
        }
    }

    private static XElement Authenticated(XElement farmacia) => farmacia ?? throw new Exception("Autenticazione errata");

    private object[] InvioScontrino(XElement farmacia, int idMovimento, string scontrino)
    {
        XElement movimento = farmacia?.Descendants("Movimento").FirstOrDefault(m => (int)m.Element("idMovimento") == idMovimento);
        string esito;
        if (farmacia == null) esito = "AutenticazioneErrata";
        else if ((string)farmacia.Attribute("usoScontrino") == "false") esito = "UsoScontrinoNonAttivato";
        else if (string.IsNullOrWhiteSpace(scontrino) || scontrino.Length > MaxNumeroScontrino) esito = "NumeroScontrinoVuotoOTroppoLungo";
        else if (movimento == null) esito = "SconosciutoOAltraFarmacia";
        else if ((string)movimento.Element("celiachiaLombardia") == "false") esito = "MovimentoNonDiCeliachiaLombardia";
        else if ((string)movimento.Element("contabilizzato") == "true") esito = "GiaContabilizzato";
        else
        {
            try
            {
                movimento.SetElementValue("numeroScontrino", scontrino);
                _data.Save(_dataFile);
                esito = "Ok";
            }
            catch (Exception)
            {
                esito = "ErroreSconosciuto";
            }
        }
        return new object[] { new XElement("Esito", esito), new XElement("IdMovimento", idMovimento) };
    }

    public void Dispose() => _host.Dispose();
}
