/*
 * An XML-serializable delivery event whose property names are the XML element names. Only
 * timestampErogazione is typed: it is hidden from XML and round-trips through a string twin
 * written as "yyyy-MM-dd HH:mm:ss", while an empty element reads back as null. Every other field,
 * including the year, month, day and plan date, stays as raw text or numbers with no parsing.
 * ToString joins all fields into a multi-line log text.
 */
using System;
using System.Xml.Serialization;

namespace WGCommon.Listino
{
    public class EventoErogazione
    {
        public int event_id { get; set; }

        public string protocolloErogazione { get; set; }

        /// <summary>
        /// XmlIgnore keeps the nullable value out of XML. Only the string twin below is serialized.
        /// </summary>
        [XmlIgnore]
        public DateTime? timestampErogazione { get; set; }

        /// <summary>Timestamp dell'erogazione.</summary>
        [XmlElement("timestampErogazione")]
        public string timestampErogazioneString
        {
            // A null timestamp is written as an empty element.
            get { return timestampErogazione.HasValue ? timestampErogazione?.ToString("yyyy-MM-dd HH:mm:ss") : string.Empty; }
            // Non-empty text goes to DateTime.Parse with the current culture. Unreadable text
            // throws during deserialization.
            set { timestampErogazione = !string.IsNullOrEmpty(value) ? (DateTime?)DateTime.Parse(value) : null; }
        }

        public string annoErogazione { get; set; }

        public string meseErogazione { get; set; }

        public string giornoErogazione { get; set; }

        public int idPianoTerapeutico { get; set; }

        public string protocolloPianoTerapeutico { get; set; }

        public int flu { get; set; }

        public string descrizioneFlu { get; set; }

        public int presidio { get; set; }

        public string descrizionePresidio { get; set; }

        /// <summary>
        /// Kept as a plain string, so it is not parsed or reformatted, unlike DataPianoTerapeutico
        /// in Erogazione.
        /// </summary>
        public string dataPianoTerapeutico { get; set; }

        public string tokenIdFarmacia { get; set; }

        public string codiceMarnoFarmacia { get; set; }

        public string codiceRegionaleFarmacia { get; set; }

        public string codiceFiscaleAssistito { get; set; }

        public string nomeAssistito { get; set; }

        public string cognomeAssistito { get; set; }

        public decimal totaleRimborso { get; set; }


        public override string ToString()
        {
            // Builds five lines separated by "\r\n". A null timestamp prints as empty brackets.
            // The labels in the first four lines are lowercased, and the last line uses the
            // property names as written.
            return
                string.Format(
                    "event_id[{0}] protocolloerogazione[{1}] timestamperogazione[{2:yyyy-MM-dd HH:mm:ss}] " + "\r\n",
                    event_id, protocolloErogazione, timestampErogazione) +
                string.Format(
                    "annoerogazione[{0}] meseerogazione[{1}] giornoerogazione[{2}] idpianoterapeutico[{3}] " + "\r\n",
                    annoErogazione, meseErogazione, giornoErogazione, idPianoTerapeutico) +
                string.Format(
                    "protocollopianoterapeutico[{0}] flu[{1}] descrizioneflu[{2}] presidio[{3}] descrizionepresidio[{4}] " + "\r\n",
                    protocolloPianoTerapeutico, flu, descrizioneFlu, presidio, descrizionePresidio) +
                "datapianoterapeutico[" + dataPianoTerapeutico + "] tokenidfarmacia[" + tokenIdFarmacia + "] codicemarnofarmacia[" + codiceMarnoFarmacia + "] codiceregionalefarmacia[" + codiceRegionaleFarmacia + "] " + "\r\n" +
                string.Format("codiceFiscaleAssistito[{0}] nomeAssistito[{1}] cognomeAssistito[{2}] totaleRimborso[{3}]",
                    codiceFiscaleAssistito, nomeAssistito, cognomeAssistito, totaleRimborso);
        }
    }
}
