/*
 * Declares one async handler that receives event data as a raw string.
 */
namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Interfaces;

public interface IEventHandlerService
{
    Task HandleAsync(string eventData);
}
