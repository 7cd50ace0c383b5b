/*
 * Connection states; Online is 0, so it is the default value.
 */
namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;

public enum ConnectionStatus
{
	Online,
	Offline,
}
