using System;
using System.Globalization;
using System.Xml.Serialization;

namespace WGCommon.Listino
{
    /// <summary>
    /// Each item is written as a Prodotto element instead of ProdottoListino.
    /// </summary>
    [XmlType(TypeName = "Prodotto")]
    public class ProdottoListino
    {
        /// <summary>
        /// Minsan del prodotto.
        /// </summary>
        public string Minsan { get; set; }

        /// <summary>
        /// EAN del prodotto.
        /// </summary>
        public string EAN { get; set; }

        /// <summary>
        /// Descrizione del prodotto.
        /// </summary>
        public string Descrizione { get; set; }

        /// <summary>
        /// Prezzo del prodotto.
        /// </summary>
        public decimal Prezzo { get; set; }

        /// <summary>
        /// Pezzi disponibili del prodotto.
        /// </summary>
        public int PezziDisponibili { get; set; }

        [XmlIgnore]
        public DateTime? DataInserimento { get; set; }

        /// <summary>Data di inserimento del prodotto all'interno del listino.</summary>
        [XmlElement("DataInserimento")]
        public string DataInserimentoString
        {
            // Only the date is written, so any time of day is lost on a round trip.
            get { return DataInserimento.HasValue ? DataInserimento?.ToString("yyyy-MM-dd") : string.Empty; }
            // Empty text gives null. Other text is parsed with the current culture.
            set { DataInserimento = !string.IsNullOrEmpty(value) ? (DateTime?)DateTime.Parse(value) : null; }
        }

        public override string ToString()
        {
            // With "#.##", 3.456 prints as "3.46", 12.5 as "12.5", and 0 prints nothing.
            return string.Format("Minsan[{0}] EAN[{1}] Descrizione[{2}] Prezzo[{3}] PezziDisponibili[{4}] DataInserimento[{5:yyyy-MM-dd}]",
                Minsan, EAN, Descrizione, Prezzo.ToString("#.##", CultureInfo.InvariantCulture), PezziDisponibili, DataInserimento);
        }
    }
}
