/*
 * Internal contract for one request run against an IWebcareService. Results are delivered to an
 * IServiceConsumer, and Execute returns a success flag.
 */
namespace WGCommon.Interfaces
{
    interface IService
    {
        bool Execute(IWebcareService webService, IServiceConsumer consumer);
    }
}
