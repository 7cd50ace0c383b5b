/*
 * Implements ITiService with each of its nine service properties fixed to null and no constructor
 * dependencies, so it can be created without any of the underlying TI services.
 */
using Milaro.Plugin.TI.Services.Ti.CBox.Interfaces;
using Milaro.Plugin.TI.Services.Ti.Common.Interfaces;
using Milaro.Plugin.TI.Services.Ti.EPrescription.Interfaces;
using Milaro.Plugin.TI.Services.Ti.Kim.Interfaces;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;

namespace Milaro.Plugin.TI.Services.Ti.Common.Services
{
    public class TiDummyService : ITiService
    {
        /// <summary>
        /// These are get-only auto-properties with null initializers, so callers must check each
        /// one for null before using it.
        /// </summary>
        public ITiConnectorService TiConnectorService { get; } = null; 
        public IEPrescriptionService EPrescriptionService { get; } = null;
        public IBillingService BillingService { get; } = null;
        public ICommunicationService CommunicationService { get; } = null;
        public ICryptoService CryptoService { get; } = null;
        public ITelematikService TelematikService { get; } = null;
        public ISignService SignService { get; } = null;
        public IEpaService EpaService { get; } = null;
        public IKimService KimService { get; } = null;
    }
}
