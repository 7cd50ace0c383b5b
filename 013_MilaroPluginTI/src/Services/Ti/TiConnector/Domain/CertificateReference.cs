/*
 * Certificate references; implicit values run 0 to 3 in order.
 */
namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;

public enum CertificateReference
{
	CAut,
	CEnc,
	CSig,
	CQes,
}
