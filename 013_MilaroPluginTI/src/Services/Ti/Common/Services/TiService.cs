/*
 * Groups the TI sub-services behind one ITiService object. The constructor receives an
 * implementation of each of the nine service interfaces and exposes them unchanged through
 * properties. Consumers can then take a single dependency and reach connector, e-prescription,
 * billing, communication, crypto, telematik, signing, ePA and KIM functionality from it.
 */
using Milaro.Plugin.TI.Services.Ti.CBox.Interfaces;
using Milaro.Plugin.TI.Services.Ti.Common.Interfaces;
using Milaro.Plugin.TI.Services.Ti.EPrescription.Interfaces;
using Milaro.Plugin.TI.Services.Ti.Kim.Interfaces;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;

namespace Milaro.Plugin.TI.Services.Ti.Common.Services
{
    public class TiService : ITiService
    {
        /// <summary>
        /// Init accessors let an object initializer override a constructor-supplied service while a
        /// new instance is being created; after that, the values are fixed.
        /// </summary>
        public ITiConnectorService TiConnectorService { get; init; }
        public IEPrescriptionService EPrescriptionService { get; init; }
        public IBillingService BillingService { get; init; }
        public ICommunicationService CommunicationService { get; init; }
        public ICryptoService CryptoService { get; init; }
        public ITelematikService TelematikService { get; init; }
        public ISignService SignService { get; init; }
        public IEpaService EpaService { get; init; }
        public IKimService KimService { get; init; }
        
        /// <summary>
        /// No argument is checked for null, so a missing service only shows up when its property is
        /// used.
        /// </summary>
        public TiService(
            ITiConnectorService tiConnectorService,
            IEPrescriptionService ePrescriptionService,
            IBillingService billingService,
            ICommunicationService communicationService,
            ICryptoService cryptoService,
            ITelematikService telematikService,
            ISignService signService,
            IEpaService epaService,
            IKimService kimService)
        {
            TiConnectorService = tiConnectorService;
            EPrescriptionService = ePrescriptionService;
            BillingService = billingService;
            CommunicationService = communicationService;
            CryptoService = cryptoService;
            TelematikService = telematikService;
            SignService = signService;
            EpaService = epaService;
            KimService = kimService;
        }
    }
}
