/*
 * Base for barcode handlers: Process casts any command to BarcodeCommand, hands it to the
 * subclass's Execute and returns null.
 */
using PrivaZa.nLoggable;

namespace PrivaZa.Server.CustomerService
{
    public abstract class BarcodeService : Loggable, ICustomerService
    {
        #region Commands

        abstract public void Execute(BarcodeCommand barcodeCommand);

        #endregion

        protected BarcodeService()
            : base(true, false)
        {
        }

        public CustomServiceResponse Process(CustomerCommand command)
        {
            // A command of another type throws InvalidCastException here, while a subclass of
            // BarcodeCommand passes.
            Execute((BarcodeCommand)command);
            return null;
        }
    }
}
