/*
 * Wraps the GOpenCare calls in small services and adapts the work-session clients to
 * IWebcareService. A caller gets a token from GetTokenService, then builds
 * GetContabilizzazioniService or GetErogazioniService with that token and a date range. It fetches
 * the data through a client and writes it to a file as XML. GOpencareService and
 * GOpencareServiceV2 each support one way of getting a work session and throw
 * NotSupportedException for every other call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using JalriNo;
using WGCommon;
using WGCommon.Interfaces;
using WGCommon.Listino;

namespace WGGOpenCare
{
    public interface IGetTokenService
    {
        string GetToken(GOpenCareClient client);
    }

    public class GetTokenService : IGetTokenService
    {
        private readonly string _username;
        private readonly string _password;

        public GetTokenService(string username, string password)
        {
            _username = username;
            _password = password;
        }

        public string GetToken(GOpenCareClient client)
        {
            // Each GetToken makes one Login call. The token is not kept here, so the caller must
            // pass it to the other services.
            return client.Login(_username, _password);
        }
    }

    /// <summary>
    /// The V1 and V2 accounting calls sit side by side. V2 needs a GOpenCareClientV2, while V1
    /// accepts either client.
    /// </summary>
    public interface IGetContabilizzazioniService
    {
        ContabilizzazioniData GetContabilizzazioni(GOpenCareClient client);
        void Serialize(ContabilizzazioniData data, string outputFilePath);
        ContabilizzazioniDataV2 GetContabilizzazioniV2(GOpenCareClientV2 client);
        void SerializeV2(ContabilizzazioniDataV2 data, string outputFilePath);
    }

    public class GetContabilizzazioniService : IGetContabilizzazioniService
    {
        /// <summary>
        /// The token and date range are fixed at construction, so every call on one instance asks
        /// for the same range.
        /// </summary>
        private readonly string _token;
        private readonly DateTime _dataDa;
        private readonly DateTime _dataA;

        public GetContabilizzazioniService(string token, DateTime dataDa, DateTime dataA)
        {
            _token = token;
            _dataDa = dataDa;
            _dataA = dataA;
        }

        public ContabilizzazioniData GetContabilizzazioni(GOpenCareClient client)
        {
            return client.GetContabilizzazioni(_token, _dataDa, _dataA);
        }

        public void Serialize(ContabilizzazioniData data, string outputFilePath)
        {
            // WriteAllText creates or overwrites the file, so a second run with the same path
            // replaces the previous data.
            File.WriteAllText(outputFilePath, XmlSerialization.Serialize(data));
        }

        public ContabilizzazioniDataV2 GetContabilizzazioniV2(GOpenCareClientV2 client)
        {
            return client.GetContabilizzazioniV2(_token, _dataDa, _dataA);
        }

        public void SerializeV2(ContabilizzazioniDataV2 data, string outputFilePath)
        {
            File.WriteAllText(outputFilePath, XmlSerialization.Serialize(data));
        }
    }

    /// <summary>
    /// It takes the same arguments as its base and inherits the V2 calls from it.
    /// </summary>
    public class GetContabilizzazioniServiceV2 : GetContabilizzazioniService
    {
        public GetContabilizzazioniServiceV2(string token, DateTime dataDa, DateTime dataA) : base(token, dataDa, dataA)
        {
        }
    }

    public class GetErogazioniService
    {
        private readonly string _token;
        private readonly DateTime _dataDa;
        private readonly DateTime _dataA;

        public GetErogazioniService(string token, DateTime dataDa, DateTime dataA)
        {
            _token = token;
            _dataDa = dataDa;
            _dataA = dataA;
        }

        public List<Erogazione> GetErogazioni(GOpenCareClient client)
        {
            return client.GetErogazioni(_token, _dataDa, _dataA);
        }

        public void Serialize(List<Erogazione> erogazioni, string outputFilePath)
        {
            // The list gets the same root, Consts.ErogazioniXmlRoot, that ListaErogazioni of the
            // price-list services uses.
            File.WriteAllText(outputFilePath, XmlSerialization.Serialize(erogazioni, Consts.ErogazioniXmlRoot));
        }
    }

    /// <summary>
    /// Work sessions from GOpenCare with username and password; the receipt calls are WebCare's only.
    /// </summary>
    public class GOpencareService : IWebcareService
    {
        private readonly it.sistemapiemonte.celiachia.Service _service;

        public GOpencareService(it.sistemapiemonte.celiachia.Service service)
        {
            _service = service;
        }

        /// <summary>
        /// The property forwards to the wrapped client, so setting Url here changes where that
        /// client's next SOAP call is posted.
        /// </summary>
        public string Url
        {
            get { return _service.Url; }
            set { _service.Url = value; }
        }

        public IWorkSession GetWorkSession(string username, string password, string guid)
        {
            // The wrapped client's WorkSession is handed to WebcareWorkSession, which callers
            // receive as IWorkSession.
            return new WebcareWorkSession(_service.GetWorkSession(username, password, guid));
        }

        public IWorkSession GetWorkSession(string token, string guid)
        {
            // This client authenticates only with username and password, so the token overload is
            // refused.
            throw new NotSupportedException("Token authentication is not supported by this service.");
        }

        public IEsitoModificaNumeroScontrino InvioScontrino(string username, string password, int idMovimento, string scontrino)
        {
            // Any caller that reaches these calls through IWebcareService must expect
            // NotSupportedException here.
            throw new NotSupportedException();
        }

        public IMovimentiSenzaScontrino GetMovimentiSenzaScontrino(string username, string password, string dataDa, string dataA, string outputFilePath)
        {
            throw new NotSupportedException();
        }
    }

    /// <summary>
    /// Work sessions from GOpenCare with the token of the login.
    /// </summary>
    public class GOpencareServiceV2 : IWebcareService
    {
        private readonly it.gopencare.WebServiceMovimenti _service;

        public GOpencareServiceV2(it.gopencare.WebServiceMovimenti service)
        {
            _service = service;
        }

        public string Url
        {
            get { return _service.Url; }
            set { _service.Url = value; }
        }

        public IWorkSession GetWorkSession(string username, string password, string guid)
        {
            throw new NotSupportedException("Only token authentication is supported by this service.");
        }

        public IWorkSession GetWorkSession(string token, string guid)
        {
            // Mirrors GOpencareService, but here the token from GOpenCareClient.Login is the only
            // way in.
            return new WebcareWorkSession(_service.GetWorkSession(token, guid));
        }

        public IEsitoModificaNumeroScontrino InvioScontrino(string username, string password, int idMovimento, string scontrino)
        {
            throw new NotSupportedException();
        }

        public IMovimentiSenzaScontrino GetMovimentiSenzaScontrino(string username, string password, string dataDa, string dataA, string outputFilePath)
        {
            throw new NotSupportedException();
        }
    }
}
