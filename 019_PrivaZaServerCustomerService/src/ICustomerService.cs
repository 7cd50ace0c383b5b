/*
 * Contract implemented by the barcode, RT and scontrinosicuro service bases: one Process call per
 * command.
 */
using PrivaZa.nLoggable;

namespace PrivaZa.Server.CustomerService
{
    public interface ICustomerService : ILoggable
    {
        CustomServiceResponse Process(CustomerCommand command);
    }
}
