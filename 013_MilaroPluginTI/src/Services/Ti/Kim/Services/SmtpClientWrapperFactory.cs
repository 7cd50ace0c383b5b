/*
 * Returns a new, unconnected wrapper on each call, and the caller must dispose it.
 */
using Milaro.Plugin.TI.Services.Ti.Kim.Interfaces;

namespace Milaro.Plugin.TI.Services.Ti.Kim.Services;

public class SmtpClientWrapperFactory : ISmtpClientWrapperFactory
{
    public ISmtpClientWrapper Create()
    {
        return new SmtpClientWrapper();
    }
}
