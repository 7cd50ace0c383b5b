/*
 * Contract for the result of a receipt-number change, checked against a username, pin and number.
 */
using WGCommon.Exceptions;

namespace WGCommon.Interfaces
{
	public interface IEsitoModificaNumeroScontrino
	{
		void EvaluateErrors(string username, string pin, string numeroScontrino);
	}
}
