/*
 * Returns card data as one serialized string: GetCNSCardData asks the reader for the card records
 * and hands the list to the serializer. The parameterless constructor builds the default reader
 * and serializer. If building the reader fails, the error is logged rather than rethrown, so it
 * only shows up as an exception on the first read.
 */
using System;
using LibCNS.Common;
using LibCNS.Domain;
using LibCNS.SmartCard;
using log4net;

namespace LibCNS.Core
{
    public class LibCNSCore
    {
        private readonly ISmartCardReader<CNSCardData> _CNSReader;
        private readonly ISmartCardDataListSerializer<CNSCardData, string> _serializer;
        private readonly ILog _log;

        public LibCNSCore()
        {
            _serializer = new CNSCardDataListStringSerializer();
            _log = LogManager.GetLogger(this.GetType().Name);

            try
            {
                _CNSReader = new CNSReader();
            }
            catch (Exception ex)
            {
                _log.Error(ex.Message ?? "", ex);
            }
        }

        public LibCNSCore(
            ISmartCardReader<CNSCardData> smartCardReader,
            ISmartCardDataListSerializer<CNSCardData, string> smartCardDataListSerializer)
        {
            _CNSReader = smartCardReader;
            _serializer = smartCardDataListSerializer;
            _log = LogManager.GetLogger(this.GetType().Name);

        }

        public string GetCNSCardData()
        {
            // The reader stays null when the default constructor caught a failure, or when null
            // was passed in.
            if (_CNSReader == null)
                throw new Exception("Errore durante l'inizializzazione del Lettore Smart Card.");

            var cardDataList = _CNSReader.GetSmartCardData();

            return _serializer.Serialize(cardDataList);
        }
    }
}
