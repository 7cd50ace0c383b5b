/*
 * Chooses an updater from the identifier. The manufacturer name, or an RT serial whose first two
 * characters equal the manufacturer id, both give the same updater; anything else is an argument
 * error.
 */
using PrivaZa.Utility.FirmwareUpdate.Common;
using PrivaZa.Utility.FirmwareUpdate.Updaters.Epson;
using System.Linq;

namespace PrivaZa.Utility.FirmwareUpdate.Updaters
{
    public class FWUpdaterFactory
    {
        public IFirmwareUpdater GetFirmwareUpdater(string identifier)
        {
            if (identifier == ManufacturerName.Epson)
                return new EpsonFirmwareUpdater();

            if (IsMatricolaRT(identifier) && identifier.Substring(0, 2) == ManufacturerId.Epson)
                return new EpsonFirmwareUpdater();

            throw new PrivaZaFWUArgumentException("Valore non valido: " + identifier);
        }

        private bool IsMatricolaRT(string value)
        {
            if (value.Length != 11)
                return false;

            if (value.Substring(2, 1) != "I" && value.Substring(2, 1) != "M")
                return false;

            if (!value.Substring(5, 6).All(char.IsDigit))
                return false;

            return true;
        }
    }
}
