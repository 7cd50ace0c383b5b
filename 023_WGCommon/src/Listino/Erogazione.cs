/*
 * An XML-serializable delivery record. Each nullable DateTime is hidden from XML with XmlIgnore
 * and exposed through a string twin under the original element name. When serialized, a present
 * value is written as "yyyy-MM-dd HH:mm:ss" and a missing one as an empty element. When read back,
 * an empty element becomes null and any other text is passed to DateTime.Parse. ToString prints
 * every field in brackets for logging.
 */
using System;
using System.Xml.Serialization;

namespace WGCommon.Listino
{
    public class Erogazione
    {
        /// <summary>ID numerico dell'erogazione.</summary>
        public int Id { get; set; }

        /// <summary>ID numerico della farmacia.</summary>
        public string IdFarmacia { get; set; }

        /// <summary>ID numerico dell'evento di erogazione.</summary>
        public int IdEvento { get; set; }

        /// <summary>1 se prodotto reso, 0 se erogato normalmente.</summary>
        public int FlagReso { get; set; }

        /// <summary>Codice fiscale dell'assistito.</summary>
        public string CodiceFiscale { get; set; }

        /// <summary>Tariffa applicata per l'erogazione.</summary>
        public decimal TariffaApplicata { get; set; }

        /// <summary>Minsan del prodotto erogato.</summary>
        public string Minsan { get; set; }

        /// <summary>
        /// The typed value code works with. XML sees only TimeStampString.
        /// </summary>
        [XmlIgnore]
        public DateTime? TimeStamp { get; set; }

        /// <summary>Timestamp dell'erogazione.</summary>
        [XmlElement("TimeStamp")]
        public string TimeStampString
        {
            // If the value is null, an empty string is written instead of leaving the element out.
            // A time of 14:05:09 is written with "14:05:09" after the date part.
            get { return TimeStamp.HasValue ? TimeStamp?.ToString("yyyy-MM-dd HH:mm:ss") : string.Empty; }
            // DateTime.Parse uses the current culture and throws FormatException on text it cannot
            // read.
            set { TimeStamp = !string.IsNullOrEmpty(value) ? (DateTime?)DateTime.Parse(value) : null; }
        }

        [XmlIgnore]
        public DateTime? DataPianoTerapeutico { get; set; }

        /// <summary>Data del piano terapeutico del farmaco caricato.</summary>
        [XmlElement("DataPianoTerapeutico")]
        public string DataPianoTerapeuticoString
        {
            // Uses the same full date-time format as TimeStamp, even though it is a plan date.
            get { return DataPianoTerapeutico.HasValue ? DataPianoTerapeutico?.ToString("yyyy-MM-dd HH:mm:ss") : string.Empty; }
            set { DataPianoTerapeutico = !string.IsNullOrEmpty(value) ? (DateTime?)DateTime.Parse(value) : null; }
        }

        public override string ToString()
        {
            // Null dates format as empty text inside their brackets. TariffaApplicata uses the
            // default decimal format of the current culture.
            return string.Format("Id[{0}] IdFarmacia[{1}] IdEvento[{2}] FlagReso[{3}] CodiceFiscale[{4}] TariffaApplicata[{5}] Minsan[{6}] TimeStamp[{7:yyyy-MM-dd HH:mm:ss}] DataPianoTerapeutico[{8:yyyy-MM-dd HH:mm:ss}]",
                Id, IdFarmacia, IdEvento, FlagReso, CodiceFiscale, TariffaApplicata, Minsan, TimeStamp, DataPianoTerapeutico);
        }
    }
}
