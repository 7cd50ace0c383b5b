/*
 * Declares one parameterless async call that returns the telematik id as a string.
 */
namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;

public interface ITelematikIdService
{
    Task<string> GetTelematikIdAsync();
}
