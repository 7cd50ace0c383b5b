/*
 * Calls the GOpenCare operations that take the token Login returns: the accounted movements and
 * the dispensings for a date range. GOpenCareClientV2 adds an accounting call whose entries also
 * carry a Guid. Both clients use the urn:gopencare namespace and take their URL in the
 * constructor.
 */
using System;
using System.Collections.Generic;
using JalriNo.Soap;
using WGCommon.Listino;

namespace WGGOpenCare
{
    /// <summary>
    /// Client of the GOpenCare web service: login, accounting and dispensing downloads.
    /// </summary>
    public class GOpenCareClient : SoapHttpClient
    {
        /// <summary>
        /// It is public so that the GOpenCare work-session clients post in the same namespace.
        /// </summary>
        public const string Namespace = "urn:gopencare";

        public GOpenCareClient(string webUrl) : base(Namespace)
        {
            Url = webUrl;
        }

        public string Login(string username, string password)
        {
            return Invoke<string>(nameof(Login), ("username", username), ("password", password));
        }

        public ContabilizzazioniData GetContabilizzazioni(string token, DateTime dataDa, DateTime dataA)
        {
            return Invoke<ContabilizzazioniData>(nameof(GetContabilizzazioni), ("token", token), ("dataDa", dataDa), ("dataA", dataA));
        }

        public List<Erogazione> GetErogazioni(string token, DateTime dataDa, DateTime dataA)
        {
            return Invoke<List<Erogazione>>(nameof(GetErogazioni), ("token", token), ("dataDa", dataDa), ("dataA", dataA));
        }
    }

    /// <summary>
    /// GOpenCare client with the accounting by work session.
    /// </summary>
    public class GOpenCareClientV2 : GOpenCareClient
    {
        public GOpenCareClientV2(string webUrl) : base(webUrl)
        {
        }

        /// <summary>
        /// It takes the same token and range as GetContabilizzazioni, but the result is read from
        /// GetContabilizzazioniV2Result.
        /// </summary>
        public ContabilizzazioniDataV2 GetContabilizzazioniV2(string token, DateTime dataDa, DateTime dataA)
        {
            return Invoke<ContabilizzazioniDataV2>(nameof(GetContabilizzazioniV2), ("token", token), ("dataDa", dataDa), ("dataA", dataA));
        }
    }

    /// <summary>
    /// One accounted movement.
    /// </summary>
    public class Contabilizzazione
    {
        public int IdMovimento;
        public DateTime DataContabilizzazione;
        public string CodiceFiscale;
        public string NumeroScontrino;
        public decimal Importo;
    }

    /// <summary>
    /// One accounted movement with the work session it belongs to.
    /// </summary>
    public class ContabilizzazioneV2 : Contabilizzazione
    {
        public string Guid;
    }

    public class ContabilizzazioniData
    {
        /// <summary>
        /// XmlSerializer expects the array inside a Contabilizzazioni element, with each item named
        /// after its type: Contabilizzazione here and ContabilizzazioneV2 in the V2 data.
        /// </summary>
        public Contabilizzazione[] Contabilizzazioni;
    }

    public class ContabilizzazioniDataV2
    {
        public ContabilizzazioneV2[] Contabilizzazioni;
    }
}
