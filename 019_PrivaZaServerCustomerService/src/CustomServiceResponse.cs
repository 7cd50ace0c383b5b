/*
 * Empty base for results returned by ICustomerService.Process, which the shown services may also
 * answer with null.
 */
namespace PrivaZa.Server.CustomerService
{
    public abstract class CustomServiceResponse
    {
    }
}
