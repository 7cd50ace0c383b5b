namespace LibCNS.Domain
{
    /// <summary>
    /// Dati personali presenti nella carta, 
    /// ovvero i campi del file CNS ilFile.
    /// </summary>
    public class DatiPersonaliCNS
    {
        /// <summary>
        /// Codice dell'ente che ha emesso la carta. [5]
        /// </summary>
        public readonly string CodiceEnteEmettitore;

        /// <summary>
        /// Data di emissione della carta. [8]
        /// </summary>
        public readonly string DataEmissione;

        /// <summary>
        /// Data di scadenza della carta. [8]
        /// </summary>
        public readonly string DataScadenza;

        /// <summary>
        /// Cognome del titolare della carta. [1-160]
        /// </summary>
        public readonly string Cognome;

        /// <summary>
        /// Nome del titolare della carta. [1-40]
        /// </summary>
        public readonly string Nome;

        /// <summary>
        /// Data di nascita del titolare della carta. [8]
        /// </summary>
        public readonly string DataNascita;

        /// <summary>
        /// Sesso del titolare della carta. [1]
        /// </summary>
        public readonly string Sesso;

        /// <summary>
        /// Statura (altezza) del titolare della carta. [3]
        /// </summary>
        public readonly string Statura;

        /// <summary>
        /// Codice fiscale del titolare della carta. [16]
        /// </summary>
        public readonly string CodiceFiscale;

        /// <summary>
        /// Cittadinanza (stato estero) del titolare della carta. [5].
        /// </summary>
        public readonly string Cittadinanza;

        /// <summary>
        /// Codice del comune di nascita del titolare della carta. [6]
        /// </summary>
        public readonly string CodiceComuneNascita;

        /// <summary>
        /// Codice dello stato estero di nascita del titolare della carta. [3]
        /// </summary>
        public readonly string StatoEsteroNascita;

        /// <summary>
        /// Estremi dell'atto di nascita del titolare della carta. [30]
        /// </summary>
        public readonly string EstremiAttoNascita;

        /// <summary>
        /// Codice del comune di residenza del titolare della carta. [6]
        /// </summary>
        public readonly string CodiceComuneResidenza;

        /// <summary>
        /// Indirizzo di residenza del titolare della carta. [1-60]
        /// </summary>
        public readonly string IndirizzoResidenza;

        /// <summary>
        /// Indica se la carta è valida per l'espatrio. [1]
        /// </summary>
        public readonly string ValidaEspatrio;

        /// <summary>
        /// Costruisce un nuovo oggetto DatiPersonaliCNS 
        /// a partire dall'array degli stringhe passato in input.
        /// </summary>
        /// <param name="values">Array con i dati personali.</param>
        public DatiPersonaliCNS(string[] values)
        {
            // Fields are taken by position, so this order must match the order of the card's field
            // list. A shorter array leaves the remaining fields empty: with 9 values, everything
            // up to CodiceFiscale is filled and Cittadinanza onward becomes string.Empty. Entries
            // beyond index 15 are ignored. A null array throws, while a null entry is copied
            // through as null rather than turned into an empty string. Lengths noted in the field
            // docs are not checked here.
            CodiceEnteEmettitore = values.Length > 0 ? values[0] : string.Empty;
            DataEmissione = values.Length > 1 ? values[1] : string.Empty;
            DataScadenza = values.Length > 2 ? values[2] : string.Empty;
            Cognome = values.Length > 3 ? values[3] : string.Empty;
            Nome = values.Length > 4 ? values[4] : string.Empty;
            DataNascita = values.Length > 5 ? values[5] : string.Empty;
            Sesso = values.Length > 6 ? values[6] : string.Empty;
            Statura = values.Length > 7 ? values[7] : string.Empty;
            // With exactly 9 entries, this is the last field that gets a value.
            CodiceFiscale = values.Length > 8 ? values[8] : string.Empty;
            Cittadinanza = values.Length > 9 ? values[9] : string.Empty;
            CodiceComuneNascita = values.Length > 10 ? values[10] : string.Empty;
            StatoEsteroNascita = values.Length > 11 ? values[11] : string.Empty;
            EstremiAttoNascita = values.Length > 12 ? values[12] : string.Empty;
            CodiceComuneResidenza = values.Length > 13 ? values[13] : string.Empty;
            IndirizzoResidenza = values.Length > 14 ? values[14] : string.Empty;
            // Index 15 is the last one read, so values.Length of 16 or more fills every field.
            ValidaEspatrio = values.Length > 15 ? values[15] : string.Empty;
        }
    }
}
