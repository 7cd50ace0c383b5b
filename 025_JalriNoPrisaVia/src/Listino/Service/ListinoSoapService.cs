using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using JalriNo.Soap;
using WGCommon;
using WGCommon.Interfaces;
using WGCommon.Listino;

namespace JalriNo.PrisaVia.Listino.Service
{
    /// <summary>
    /// Client of a remote price-list web service; the servers differ only in their namespace and in
    /// the credentials sent with each call. Lists come back as the XML of ProdottoListino,
    /// Erogazione and EventoErogazione under the roots of <see cref="Consts"/>.
    /// </summary>
    public abstract class ListinoSoapService : SoapHttpClient, IListinoService
    {
        private readonly (string Name, object Value)[] _credentials;

        protected ListinoSoapService(string ns, string endpoint, params (string Name, object Value)[] credentials) : base(ns)
        {
            Url = endpoint;
            _credentials = credentials;
        }

        public string CaricaListino(IEnumerable<ProdottoListino> prodotti)
        {
            var prodottiXml = XElement.Parse(XmlSerialization.Serialize(prodotti.ToList(), Consts.ListinoXmlRoot)).Elements();
            return Invoke<string>(nameof(CaricaListino), Args(("prodotti", prodottiXml)));
        }

        public string ScaricaListino()
        {
            return XmlSerialization.Serialize(Invoke<List<ProdottoListino>>(nameof(ScaricaListino), Args()), Consts.ListinoXmlRoot);
        }

        public string ListaErogazioni(int mode, DateTime? dataInizio, DateTime? dataFine)
        {
            var erogazioni = Invoke<List<Erogazione>>(nameof(ListaErogazioni), Args(("mode", mode), ("dataInizio", dataInizio), ("dataFine", dataFine)));
            return XmlSerialization.Serialize(erogazioni, Consts.ErogazioniXmlRoot);
        }

        public string ListaEventiErogazione(DateTime dataInizio, DateTime dataFine)
        {
            var eventi = Invoke<List<EventoErogazione>>(nameof(ListaEventiErogazione), Args(("dataInizio", dataInizio), ("dataFine", dataFine)));
            return XmlSerialization.Serialize(eventi, Consts.EventiErogazioneXmlRoot);
        }

        public string LoginTicket(out string tokenIdFarmaciaEncoded)
        {
            var ticket = Invoke<Ticket>(nameof(LoginTicket), Args());
            tokenIdFarmaciaEncoded = ticket.TokenIdFarmaciaEncoded;
            return ticket.Id;
        }

        private (string Name, object Value)[] Args(params (string Name, object Value)[] args)
        {
            return _credentials.Concat(args).ToArray();
        }

        public class Ticket
        {
            public string Id;
            public string TokenIdFarmaciaEncoded;
        }
    }
}

namespace JalriNo.PrisaVia.Listino.Service.Marno
{
    /// <summary>
    /// Marno price-list service; the pharmacy is named by its token and the client id.
    /// </summary>
    public class MarnoListinoService : ListinoSoapService
    {
        public MarnoListinoService(string tokenIdFarmacia, string clientId, string endpoint)
            : base("urn:listino:marno", endpoint, ("tokenIdFarmacia", tokenIdFarmacia), ("clientId", clientId))
        {
        }
    }
}

namespace JalriNo.PrisaVia.Listino.Service.Goodmen
{
    /// <summary>
    /// Goodmen price-list service; the pharmacist signs in with username and password.
    /// </summary>
    public class GoodmenListinoService : ListinoSoapService
    {
        public GoodmenListinoService(string username, string password, string endpoint)
            : base("urn:listino:goodmen", endpoint, ("username", username), ("password", password))
        {
        }
    }
}
