/*
 * Exception with a fixed message saying the eGK card had no insurance number.
 */
namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Domain.Exceptions;

public class NoInsuranceNumberException : Exception
{
    public NoInsuranceNumberException() : base("No insurance number on eGK card found.")
    {
    }
}
