/*
 * Calls three operations of the webcare service in the urn:webcare namespace and maps their
 * results onto the plain types below. XmlSerializer fills the public fields of those types from
 * child elements of the same name. GetWorkSession returns a work session of movements and their
 * lines. GetMovimentiSenzaScontrino returns movement ids. InvioScontrino sends the scontrino
 * string for one idMovimento and reads back an EsitoModificaNumeroScontrino.
 */
using System;
using JalriNo.Soap;

namespace JalriNo.it.webcare
{
    /// <summary>
    /// Client of the webcare web service.
    /// </summary>
    public class Service : SoapHttpClient
    {
        public Service() : base("urn:webcare")
        {
        }

        public WorkSession GetWorkSession(string username, string password, string guid)
        {
            return Invoke<WorkSession>(nameof(GetWorkSession), ("username", username), ("password", password), ("guid", guid));
        }

        public EsitoModificaNumeroScontrino InvioScontrino(string username, string password, int idMovimento, string scontrino)
        {
            return Invoke<EsitoModificaNumeroScontrino>(nameof(InvioScontrino),
                ("username", username), ("password", password), ("idMovimento", idMovimento), ("scontrino", scontrino));
        }

        /// <summary>
        /// dataDa and dataA are sent as XML dateTime text. The ids come back as an int array, or as
        /// null when the response has no result element.
        /// </summary>
        public int[] GetMovimentiSenzaScontrino(string username, string password, DateTime dataDa, DateTime dataA)
        {
            return Invoke<int[]>(nameof(GetMovimentiSenzaScontrino), ("username", username), ("password", password), ("dataDa", dataDa), ("dataA", dataA));
        }
    }

    public class WorkSession
    {
        public string GUID;
        public Movimento[] movimenti;
    }

    public class Movimento
    {
        public int idMovimento;
        public RigaMovimento[] righe;
        public string codiceSanitario;
        public string codiceFiscale;
        public DateTime dataOra;
    }

    public class RigaMovimento
    {
        public string codiceParaf;
        public string codiceNomenclatore;
        public string descrizioneNomenclatore;
        public int quantita;
        public decimal importo;
        public decimal aliquotaIva;
        public decimal scontrino;
        /// <summary>
        /// tipo and Esito are read by member name, so a value such as "EP" or "GiaContabilizzato"
        /// must match an enum member exactly or deserialization throws.
        /// </summary>
        public TipoRigaMovimento tipo;
    }

    /// <summary>
    /// Line types, in the order of the record types of the work-session file.
    /// </summary>
    public enum TipoRigaMovimento
    {
        EP, EN, PP, QC, TK
    }

    public class EsitoModificaNumeroScontrino
    {
        public EsitoModificaNumeroScontrinoEnum Esito;
        public int IdMovimento;
    }

    public enum EsitoModificaNumeroScontrinoEnum
    {
        Ok,
        AutenticazioneErrata,
        ErroreSconosciuto,
        GiaContabilizzato,
        MovimentoNonDiCeliachiaLombardia,
        NumeroScontrinoVuotoOTroppoLungo,
        SconosciutoOAltraFarmacia,
        UsoScontrinoNonAttivato
    }
}
