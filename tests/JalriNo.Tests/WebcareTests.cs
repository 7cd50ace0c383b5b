using System.Xml.Linq;
using Stubs;
using WGCommon;
using WGCommon.Care;
using WGCommon.Exceptions;
using WGCommon.Interfaces;

namespace JalriNo.Tests;

public class WebcareTests : IDisposable
{
    /// <summary>
    /// In farm1, G1 holds open movements 1 and 5. G2 holds one movement already accounted (2), one
    /// not of celiachia Lombardia (3) and one that already has receipt R-1 (4). farm2 has
    /// usoScontrino false, so it covers the disabled case.
    /// </summary>
    private const string Data = """
        <Webcare>
          <Farmacia username="farm1" password="pw" usoScontrino="true">
            <WorkSession><GUID>G1</GUID><movimenti>
              <Movimento><idMovimento>1</idMovimento><righe><RigaMovimento><codiceParaf>012345678</codiceParaf><quantita>2</quantita>
                <importo>3.5</importo><aliquotaIva>4</aliquotaIva><scontrino>0</scontrino><tipo>PP</tipo></RigaMovimento></righe>
                <codiceFiscale>RSSMRA70C15F205X</codiceFiscale><dataOra>2024-03-01T10:00:00</dataOra></Movimento>
              <Movimento><idMovimento>5</idMovimento><righe /><dataOra>2024-03-04T09:00:00</dataOra></Movimento>
            </movimenti></WorkSession>
            <WorkSession><GUID>G2</GUID><movimenti>
              <Movimento><idMovimento>2</idMovimento><righe /><dataOra>2024-03-05T09:00:00</dataOra><contabilizzato>true</contabilizzato></Movimento>
              <Movimento><idMovimento>3</idMovimento><righe /><dataOra>2024-03-10T18:00:00</dataOra><celiachiaLombardia>false</celiachiaLombardia></Movimento>
              <Movimento><idMovimento>4</idMovimento><righe /><dataOra>2024-03-02T12:00:00</dataOra><numeroScontrino>R-1</numeroScontrino></Movimento>
            </movimenti></WorkSession>
          </Farmacia>
          <Farmacia username="farm2" password="pw2" usoScontrino="false">
            <WorkSession><GUID>G9</GUID><movimenti><Movimento><idMovimento>9</idMovimento><righe /><dataOra>2024-03-01T10:00:00</dataOra></Movimento></movimenti></WorkSession>
          </Farmacia>
        </Webcare>
        """;

    private readonly string _dir = Directory.CreateTempSubdirectory().FullName;
    private readonly string _dataFile;
    private readonly WebcareServer _server;
    /// <summary>
    /// The client wraps an it.webcare.Service proxy; its Url can only be set in the constructor,
    /// once the server has chosen its port.
    /// </summary>
    private readonly WebcareService _service = new(new it.webcare.Service());

    public WebcareTests()
    {
        _dataFile = Path.Combine(_dir, "webcare.xml");
        File.WriteAllText(_dataFile, Data);
        _server = new WebcareServer(_dataFile, 0);
        _service.Url = _server.Url;
    }

    public void Dispose()
    {
        _server.Dispose();
        // The Exists check is needed because ServerFailingToRecordGivesErroreSconosciuto deletes
        // the folder itself.
        if (Directory.Exists(_dir)) Directory.Delete(_dir, true);
    }

    private string SentReceipt(int id) => (string)XDocument.Load(_dataFile).Descendants("Movimento")
        .Single(m => (int)m.Element("idMovimento") == id).Element("numeroScontrino");

    [Fact]
    public void WorkSessionWithTwoMovementsSendsBothReceiptNumbers()
    {
        var updater = new ScontrinoUpdater("farm1", "pw", "R-77", _service);
        var sent = new List<int>();
        // Each InvioScontrinoUpdated event adds its movement id, so the list records the order in
        // which receipts were sent.
        updater.InvioScontrinoUpdated += (_, args) => sent.Add(args.IdMovimento);

        // Running the session service with the updater as consumer sends R-77 once for each
        // movement of G1, in document order: 1, then 5.
        Assert.True(new GetWorkSessionService("farm1", "pw", _server.Url, "G1").Execute(_service, updater));

        Assert.Equal([1, 5], sent);
        Assert.Equal(["R-77", "R-77"], new[] { SentReceipt(1), SentReceipt(5) });
    }

    [Theory]
    [InlineData("farm1", "bad", 1, "R-2", "Invio scontrino. Username farm1 e Password non validi")]
    [InlineData("farm1", "pw", 2, "R-2", "Invio scontrino. idmovimento 2 con numero scontrino R-2 già contabilizzato")]
    [InlineData("farm1", "pw", 3, "R-2", "Invio scontrino. idmovimento 3 non di celiachia Lombardia")]
    [InlineData("farm1", "pw", 1, "123456789012345678901", "Invio scontrino. Numero scontrino 123456789012345678901 vuoto o troppo lungo")]
    [InlineData("farm1", "pw", 9, "R-2", "Invio scontrino. Numero di movimento 9 non esistente.")]
    [InlineData("farm2", "pw2", 9, "R-2", "Invio scontrino. Uso scontrino non attivato")]
    public void EachEsitoGivesItsResult(string user, string password, int id, string scontrino, string error)
    {
        var service = new InvioScontrinoService(user, password, id, scontrino);
        var consumer = new ScontrinoUpdater(user, password, scontrino, _service);
        var ex = Assert.Throws<JalriNoException>(() => service.Execute(_service, consumer));
        // Each esito surfaces as the inner exception's message, wrapped by a JalriNoException.
        Assert.Equal(error, ex.InnerException!.Message);
    }

    [Fact]
    public void ServerFailingToRecordGivesErroreSconosciuto()
    {
        Directory.Delete(_dir, true);
        var ex = Assert.Throws<JalriNoException>(() => new InvioScontrinoService("farm1", "pw", 1, "R-2")
            .Execute(_service, new ScontrinoUpdater("farm1", "pw", "R-2", _service)));
        Assert.Equal("Invio scontrino. Errore Sconosciuto", ex.InnerException!.Message);
    }

    [Fact]
    public void WrongCredentialsTakeTheErrorPath()
    {
        var ex = Assert.Throws<JalriNoException>(() => new GetWorkSessionService("farm1", "bad", _server.Url, "G1")
            .Execute(_service, new ScontrinoUpdater("farm1", "bad", "R-2", _service)));
        Assert.Equal($"Richiesta Sessione G1. Errore di comunicazione con {_server.Url}: Autenticazione errata", ex.Message);
    }

    [Fact]
    public void MovementsWithoutReceiptBetweenTwoDates()
    {
        string output = Path.Combine(_dir, "movimenti.xml");
        var consumer = new Consumer();

        Assert.True(new GetMovimentiSenzaScontrinoService("farm1", "pw", _server.Url, "20240301", "20240305", output).Execute(_service, consumer));

        Assert.Equal([1, 5, 2], consumer.Movimenti.Movimenti.Select(m => m.IdMovimento));
        // The output file holds one element per movement, in the same order as the consumer's
        // list.
        Assert.Equal([1, 5, 2], XDocument.Parse(File.ReadAllText(output)).Root!.Elements().Select(e => (int)e.Element("IdMovimento")!));
    }

    [Fact]
    public void HelperChecksDatesAndEmptyStrings()
    {
        // ParseWgDate accepts only yyyyMMdd dates that exist: 29 February 2024 is valid, the same
        // day in 2023 and a dashed date are refused.
        Assert.Equal(new DateTime(2024, 2, 29), Helper.ParseWgDate("20240229"));
        Assert.Throws<WrongParametersException>(() => Helper.ParseWgDate("20230229"));
        Assert.Throws<WrongParametersException>(() => Helper.ParseWgDate("2024-02-01"));
        Helper.CheckEmptyStrings("a", "b");
        // A string of spaces and a null both count as empty.
        Assert.Throws<WrongParametersException>(() => Helper.CheckEmptyStrings("a", "  "));
        Assert.Throws<WrongParametersException>(() => Helper.CheckEmptyStrings("a", null));
    }

    /// <summary>
    /// Only the movements callback is expected here; the other two throw so that an unexpected call
    /// fails the test.
    /// </summary>
    private class Consumer : IServiceConsumer
    {
        public IMovimentiSenzaScontrino Movimenti;
        public void UseServiceSession(IWorkSession workSession) => throw new NotSupportedException();
        public void UseEsito(IEsitoModificaNumeroScontrino esito) => throw new NotSupportedException();
        public void UseServiceMovimenti(IMovimentiSenzaScontrino movimenti) => Movimenti = movimenti;
    }
}
