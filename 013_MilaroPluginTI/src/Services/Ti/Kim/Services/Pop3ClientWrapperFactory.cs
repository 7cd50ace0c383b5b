/*
 * Returns a new, unconnected wrapper on each call, and the caller must dispose it.
 */
using Milaro.Plugin.TI.Services.Ti.Kim.Interfaces;

namespace Milaro.Plugin.TI.Services.Ti.Kim.Services;

public class Pop3ClientWrapperFactory : IPop3ClientWrapperFactory
{
    public IPop3ClientWrapper Create()
    {
        return new Pop3ClientWrapper();
    }
}
