/*
 * Declares a factory whose Create returns an IPop3ClientWrapper, which is IDisposable.
 */
namespace Milaro.Plugin.TI.Services.Ti.Kim.Interfaces;

public interface IPop3ClientWrapperFactory
{
	IPop3ClientWrapper Create();
}
