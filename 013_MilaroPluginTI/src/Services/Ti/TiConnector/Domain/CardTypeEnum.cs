/*
 * Card types; implicit values run from 0 in declaration order.
 */
namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;

public enum CardTypeEnum
{
	EGK,
	HBA,
	SMCB,
	SMCKT,
	SMCK,
	OTHER,
}
