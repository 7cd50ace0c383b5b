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
        protected ListinoSoapService(string ns, string endpoint) : base(ns)
        {
            Url = endpoint;
        }

        protected abstract (string Name, object Value)[] Credentials { get; }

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
            return Credentials.Concat(args).ToArray();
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
        private readonly string _tokenIdFarmacia;
        private readonly string _clientId;

        public MarnoListinoService(string tokenIdFarmacia, string clientId, string endpoint) : base("urn:listino:marno", endpoint)
        {
            _tokenIdFarmacia = tokenIdFarmacia;
            _clientId = clientId;
        }

        protected override (string Name, object Value)[] Credentials => new (string, object)[] { ("tokenIdFarmacia", _tokenIdFarmacia), ("clientId", _clientId) };
    }
}

namespace JalriNo.PrisaVia.Listino.Service.Goodmen
{
    /// <summary>
    /// Goodmen price-list service; the pharmacist signs in with username and password.
    /// </summary>
    public class GoodmenListinoService : ListinoSoapService
    {
        private readonly string _username;
        private readonly string _password;

        public GoodmenListinoService(string username, string password, string endpoint) : base("urn:listino:goodmen", endpoint)
        {
            _username = username;
            _password = password;
        }

        protected override (string Name, object Value)[] Credentials => new (string, object)[] { ("username", _username), ("password", _password) };
    }
}
