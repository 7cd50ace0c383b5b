/*
 * Read-only contract that exposes the list of movements without a receipt.
 */
using System.Collections.Generic;

namespace WGCommon.Interfaces
{
    public interface IMovimentiSenzaScontrino
    {
        List<MovimentoSenzaScontrino> Movimenti
        {
            get;
        }
    }
}
