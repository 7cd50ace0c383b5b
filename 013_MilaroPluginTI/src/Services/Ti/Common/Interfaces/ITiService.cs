/*
 * Groups the plugin's TI services behind one object. Nine read-only properties expose the
 * connector, e-prescription, billing, communication, crypto, telematik, signing, ePA and KIM
 * services, so a caller needs only this one dependency to reach any of them.
 */
using Milaro.Plugin.TI.Services.Ti.CBox.Interfaces;
using Milaro.Plugin.TI.Services.Ti.EPrescription.Interfaces;
using Milaro.Plugin.TI.Services.Ti.Kim.Interfaces;
using Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;

namespace Milaro.Plugin.TI.Services.Ti.Common.Interfaces;

public interface ITiService
{
	ITiConnectorService TiConnectorService { get; }

	IEPrescriptionService EPrescriptionService { get; }

	IBillingService BillingService { get; }

	ICommunicationService CommunicationService { get; }

	ICryptoService CryptoService { get; }

	ITelematikService TelematikService { get; }

	ISignService SignService { get; }

	IEpaService EpaService { get; }

	IKimService KimService { get; }
}
