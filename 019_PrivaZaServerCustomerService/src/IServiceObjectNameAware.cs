/*
 * Lets an implementer receive a service object name through a single setter call.
 */
namespace PrivaZa.Server.CustomerService
{
    public interface IServiceObjectNameAware
    {
        void SetServiceObjectName(string serviceObjectName);
    }
}
