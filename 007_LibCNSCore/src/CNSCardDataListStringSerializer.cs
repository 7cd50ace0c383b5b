/*
 * Flattens a list of card records into one string: each non-null card becomes five fields (reader
 * name, serial number, fiscal code and expiry from its personal data, identification number)
 * joined by ";", and cards are joined by "|". Every field first goes through SanitizeString, so
 * neither separator can appear inside a value. A null list throws, while an empty list or one
 * holding only nulls gives an empty string.
 */
using System;
using System.Collections.Generic;
using LibCNS.Common;
using log4net;
using LibCNS.Domain;

namespace LibCNS.Core
{
    public class CNSCardDataListStringSerializer : ISmartCardDataListSerializer<CNSCardData, string>
    {
        private readonly ILog _log;

        private const string _valueSeparator = ";";
        private const string _cardSeparator = "|";

        public CNSCardDataListStringSerializer()
        {
            _log = LogManager.GetLogger(this.GetType().Name);
        }

        public string Serialize(List<CNSCardData> cardData)
        {
            string serialized = string.Empty;

            if (cardData == null)
            {
                _log.DebugFormat($"cardData [null]");
                throw new Exception("Dati Tessera non validi.");
            }
                

            foreach (var card in cardData)
            {
                if (card == null) continue;

                _log.Debug($"cnsCardData: ReaderName [{card.ReaderName}] SerialNumber [{card.SerialNumber}] CodiceFiscale [{card.DatiPersonali?.CodiceFiscale}] DataScadenza [{card.DatiPersonali?.DataScadenza}] NumeroIdentificativo [{card.NumeroIdentificativo}]");

                // The card separator goes in only once something is already written, so the first
                // card gets none; two cards give "a;b;c;d;e|f;g;h;i;j".
                serialized += string.IsNullOrEmpty(serialized) ? string.Empty : _cardSeparator;
                serialized += $"{SanitizeString(card.ReaderName)}{_valueSeparator}";
                serialized += $"{SanitizeString(card.SerialNumber)}{_valueSeparator}";
                serialized += $"{SanitizeString(card.DatiPersonali?.CodiceFiscale)}{_valueSeparator}";
                serialized += $"{SanitizeString(card.DatiPersonali?.DataScadenza)}{_valueSeparator}";
                serialized += $"{SanitizeString(card.NumeroIdentificativo)}";
            }

            _log.DebugFormat($"result [" + serialized + "]");

            return serialized;
        }

        /// <summary>
        /// Null becomes empty, and each ";" or "|" becomes a space.
        /// </summary>
        private string SanitizeString(string input)
        {
            return (input ?? string.Empty).Replace(_valueSeparator," ").Replace(_cardSeparator, " ");
        }
    }
}
