using System.Xml.Linq;
using GS.SCard;
using JalriNo.PrisaVia;
using Stubs;
using WGCommon.Enums;
using WGCommon.Exceptions;

namespace JalriNo.PrisaVia.Tests;

/// <summary>Runs the facade against the stand-ins loaded with the example data (examples/PrisaVia/data).</summary>
public class PrisaViaTests : IDisposable
{
    /// <summary>
    /// xUnit builds a new instance for every test, so each test gets a fresh, empty folder; Data()
    /// resolves file names inside it.
    /// </summary>
    private readonly string _dir = Directory.CreateTempSubdirectory().FullName;
    private readonly WebcareServer _webcare;
    private readonly GOpenCareServer _gopencare;
    private readonly ListinoServer _listino;
    /// <summary>
    /// The facade is created before the constructor body copies data and starts servers, which is
    /// harmless here because every call below passes the server URL explicitly.
    /// </summary>
    private readonly PrisaVia _prisaVia = new(AppContext.BaseDirectory, "T1");

    public PrisaViaTests()
    {
        // File.Copy without overwrite would throw on a name clash, but the target folder is new
        // and empty.
        foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "data")))
            File.Copy(file, Path.Combine(_dir, Path.GetFileName(file)));
        // Port 0 lets SoapHost pick a free loopback port, so the three servers never collide;
        // their Url properties carry the chosen ports.
        _webcare = new WebcareServer(Data("webcare.xml"), 0);
        _gopencare = new GOpenCareServer(Data("gopencare.xml"), 0);
        _listino = new ListinoServer(Data("listino.xml"), 0);
    }

    public void Dispose()
    {
        _webcare.Dispose();
        _gopencare.Dispose();
        _listino.Dispose();
        // The servers are closed first, then the folder is removed recursively together with
        // everything the test wrote.
        Directory.Delete(_dir, true);
    }

    private string Data(string name) => Path.Combine(_dir, name);

    [Fact]
    public void LeggiTesseraReadsTheCard()
    {
        // Creating readers/Lettore 1/1000 and taking its parent gives the reader folder, which
        // holds the ATR file, while file 1003 goes under 1000.
        string card = Directory.CreateDirectory(Path.Combine(_dir, "readers", "Lettore 1", "1000")).Parent!.FullName;
        File.WriteAllText(Path.Combine(card, "ATR"), "3BFF1800");
        File.WriteAllText(Path.Combine(card, "1000", "1003"), "8039000012345678");
        // The environment variable is process-wide and is not reset afterwards, so later code in
        // the same process sees this readers folder.
        Environment.SetEnvironmentVariable(WinSCard.ReadersFolderVariable, Path.Combine(_dir, "readers"));

        Assert.True(_prisaVia.LeggiTessera(out string data));
        // The fields after the serial are empty because no personal-data file is written, as in
        // CardMissingAFile in the LibCNS tests.
        Assert.Equal("Lettore 1;8039000012345678;;;80380000390000123459", data);
    }

    [Fact]
    public void InvioScontrinoSendsTheNumberToEachMovement()
    {
        Assert.Equal(2, _prisaVia.InvioScontrino("farm1", "pw", _webcare.Url, "G1", "0301-0042"));
        Assert.Equal(2, XDocument.Load(Data("webcare.xml")).Descendants("numeroScontrino").Count(n => n.Value == "0301-0042"));
    }

    [Fact]
    public void WorkSessionFileHasFixedWidthRecords()
    {
        string file = Data("session.txt");
        // The path is passed by ref, and the file is read from whatever path the variable holds
        // after the call.
        _prisaVia.GetWorkingSessionAsTxt("farm1", "pw", "G1", _webcare.Url, ServerTypeEnum.WebCare, ref file);

        string[] lines = File.ReadAllLines(file);
        Assert.Equal("#I          00001".PadRight(256), lines[0]);
        // The widths add up to 2+20+16+14+9+30+100+4+8+8+8 = 219 characters: type, padded id,
        // codice fiscale, yyyyMMddHHmmss timestamp, 9-digit code, 30-wide code, 100-wide
        // description and four zero-padded numbers. The record is then padded to 256 like every
        // line.
        Assert.Equal(("EP" + "0123456789".PadRight(20) + "RSSMRA70C15F205X" + "20240301101500" + "900123456" + "PSG01".PadRight(30)
            + "PANE SENZA GLUTINE".PadRight(100) + "0002" + "00003450" + "00004000" + "00000000").PadRight(256), lines[1]);
        // Only the two-letter record types of the remaining lines are checked: one PP, then EN.
        Assert.Equal(["PP", "EN"], lines.Skip(2).Select(l => l[..2]));
    }

    [Fact]
    public void GOpenCareWorkSessionWithPasswordAndWithToken()
    {
        // The token returned here replaces username and password in the GetWorkingSessionV2 call
        // below.
        string token = _prisaVia.LoginGOpenCare("go1", "pw", _gopencare.Url);

        // Single throws unless the session's movements hold exactly one row in total, and that
        // row's quantity must be 4.
        Assert.Equal(4, _prisaVia.GetWorkingSession("go1", "pw", "GO1", _gopencare.Url, ServerTypeEnum.GOpenCare).Movimenti.SelectMany(m => m.Righe).Single().Quantita);
        Assert.Equal("GO1", _prisaVia.GetWorkingSessionV2(token, "GO1", _gopencare.Url, ServerTypeEnum.GOpenCare).Guid);
        // WebCare takes no token, whatever the login type.
        var ex = Assert.Throws<JalriNoException>(() => _prisaVia.GetWorkingSessionV2(token, "G1", _webcare.Url, ServerTypeEnum.WebCare));
        // Only the end of the message is fixed, so any prefix the facade adds before the service's
        // text does not matter.
        Assert.EndsWith("Token authentication is not supported by this service.", ex.Message);
        // Assert.Throws requires the exact type, so a subclass of Exception thrown for a bad
        // password would fail this assertion.
        Assert.Throws<Exception>(() => _prisaVia.LoginGOpenCare("go1", "bad", _gopencare.Url));
    }

    [Fact]
    public void MovimentiSenzaScontrino()
    {
        // Dates are yyyyMMdd strings; 1–5 March must give ids 101 and 102 in that order, and the
        // out count must agree.
        Assert.Equal([101, 102], _prisaVia.GetMovimentiSenzaScontrino("farm1", "pw", "20240301", "20240305", _webcare.Url, Data("m.xml"), out int count)
            .Movimenti.Select(m => m.IdMovimento));
        Assert.Equal(2, count);
        // The destination folder "no" does not exist, so the call is refused with
        // WrongParametersException.
        Assert.Throws<WrongParametersException>(() => _prisaVia.GetMovimentiSenzaScontrino("farm1", "pw", "20240301", "20240305", _webcare.Url, Data("no/m.xml"), out _));
    }

    [Fact]
    public void GOpenCareDownloads()
    {
        _prisaVia.GetContabilizzazioniGOpenCare("go1", "pw", "20240401", "20240430", _gopencare.Url, Data("c1.xml"));
        _prisaVia.WorkSessionContabilizzazioneGOpenCare("go1", "pw", "20240401", "20240430", _gopencare.Url, Data("c2.xml"));
        _prisaVia.GetErogazioniGOpenCare("go1", "pw", "20240401", "20240430", _gopencare.Url, Data("e.xml"));

        Assert.Equal("6.9", XDocument.Load(Data("c1.xml")).Descendants("Contabilizzazione").Single().Element("Importo")!.Value);
        Assert.Equal("GO1", XDocument.Load(Data("c2.xml")).Descendants("ContabilizzazioneV2").Single().Element("Guid")!.Value);
        Assert.Equal("1", XDocument.Load(Data("e.xml")).Root!.Elements("Erogazione").Single().Element("Id")!.Value);
    }

    /// <summary>
    /// Each row breaks one argument (an empty password, a badly formatted date, or a destination
    /// folder that does not exist), and both GOpenCare download methods must reject it with the
    /// same message.
    /// </summary>
    [Theory]
    [InlineData("", "20240401", "20240430", "e.xml", "Uno o più parametri mancanti")]
    [InlineData("pw", "20240401", "2024-04-30", "e.xml", "Formato data 'A' errato")]
    [InlineData("pw", "01/04/2024", "20240430", "e.xml", "Formato data 'A' errato")]
    [InlineData("pw", "20240401", "20240430", "no/e.xml", "La cartella di destinazione non esiste")]
    public void ClientChecksItsArguments(string password, string from, string to, string file, string error)
    {
        // Assert.Throws returns the caught exception, so its Message can be compared with the
        // row's expected text.
        Assert.Equal(error, Assert.Throws<WrongParametersException>(() => _prisaVia.GetErogazioniGOpenCare("go1", password, from, to, _gopencare.Url, Data(file))).Message);
        Assert.Equal(error, Assert.Throws<WrongParametersException>(() => _prisaVia.GetContabilizzazioniGOpenCare("go1", password, from, to, _gopencare.Url, Data(file))).Message);
    }

    [Fact]
    public void PriceListUploadedAndDownloaded()
    {
        // The Marno type signs in with token and client id while username and password are empty;
        // the response reports 2 products loaded.
        Assert.True(_prisaVia.CaricaListino("", "", "TK-0001", "client-1", _listino.Url, ListinoServerType.Marno, Data("listino-upload.xml"), out string response));
        Assert.Equal("Listino caricato: 2 prodotti", response);
        // Goodmen uses username and password with empty token and client id, the reverse of the
        // Marno call above.
        Assert.True(_prisaVia.ScaricaListino("farm1", "pw", "", "", _listino.Url, ListinoServerType.Goodmen, Data("l.xml"), out _));
        Assert.Equal(["3.50", "2.90"], XDocument.Load(Data("l.xml")).Root!.Elements("Prodotto").Select(p => p.Element("Prezzo")!.Value));
    }

    [Fact]
    public void DispensingListsAndLoginTicket()
    {
        Assert.True(_prisaVia.ListaErogazioni("farm1", "pw", "", "", _listino.Url, ListinoServerType.Goodmen, 2, "", "", Data("e.xml"), out _));
        Assert.Equal("2", XDocument.Load(Data("e.xml")).Root!.Element("Erogazione")!.Element("Id")!.Value);
        Assert.True(_prisaVia.ListaEventiErogazione("", "", "TK-0001", "client-1", _listino.Url, ListinoServerType.Marno, "2024-03-01", "2024-03-31", Data("v.xml"), out _));
        Assert.Equal("PR-11", XDocument.Load(Data("v.xml")).Root!.Element("EventoErogazione")!.Element("protocolloErogazione")!.Value);
        // The encoded output must be the Base64 of the token's UTF-8 bytes, which decodes back to
        // TK-0001, and the ticket must be 32 characters.
        Assert.True(_prisaVia.LoginTicket("", "", "TK-0001", "client-1", _listino.Url, ListinoServerType.Marno, out string ticket, out string encoded));
        Assert.Equal(32, ticket.Length);
        Assert.Equal("TK-0001", System.Text.Encoding.UTF8.GetString(Convert.FromBase64String(encoded)));
    }

    [Fact]
    public void ListinoServerTypeChoosesTheCredentials()
    {
        // Goodmen signs in with username and password only, Marno with token and client id only.
        Assert.False(_prisaVia.LoginTicket("", "", "TK-0001", "client-1", _listino.Url, ListinoServerType.Goodmen, out string response, out _));
        // Passing only token credentials to Goodmen gives false and a readable reason rather than
        // an exception.
        Assert.Equal("Autenticazione fallita", response);
        Assert.False(_prisaVia.LoginTicket("farm1", "pw", "", "", _listino.Url, ListinoServerType.Marno, out response, out _));
        // An enum value outside the defined members also returns false, and its response carries
        // the text of an ArgumentOutOfRangeException.
        Assert.False(_prisaVia.LoginTicket("farm1", "pw", "TK-0001", "client-1", _listino.Url, (ListinoServerType)7, out response, out _));
        Assert.StartsWith("Specified argument was out of the range", response);
    }
}
