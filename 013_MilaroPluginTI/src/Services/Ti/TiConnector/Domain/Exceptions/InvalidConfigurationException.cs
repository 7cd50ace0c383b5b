/*
 * Exception that carries only a caller-supplied message and adds no fields.
 */
namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Domain.Exceptions;

public class InvalidConfigurationException : Exception
{
    public InvalidConfigurationException(string message) : base(message)
    {
    }
}
