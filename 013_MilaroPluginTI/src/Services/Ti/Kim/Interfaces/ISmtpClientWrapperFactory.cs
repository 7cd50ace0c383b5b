/*
 * Declares a factory whose Create returns an ISmtpClientWrapper, which is IDisposable.
 */
namespace Milaro.Plugin.TI.Services.Ti.Kim.Interfaces;

public interface ISmtpClientWrapperFactory
{
	ISmtpClientWrapper Create();
}
