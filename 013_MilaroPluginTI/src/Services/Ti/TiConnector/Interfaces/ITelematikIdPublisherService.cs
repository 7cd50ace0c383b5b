/*
 * Declares one parameterless async call that publishes the telematik id.
 */
namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;

public interface ITelematikIdPublisherService {
    Task PublishTelematikIdAsync();
}
