/*
 * Contract for a price list service whose operations all return strings. The list of deliveries
 * takes an int mode and optional dates, while delivery events need both dates. LoginTicket also
 * returns an encoded token through an out parameter.
 */
using System;
using System.Collections.Generic;
using WGCommon.Listino;

namespace WGCommon.Interfaces
{
    public interface IListinoService
    {
        string CaricaListino(IEnumerable<ProdottoListino> prodotti);
        string ScaricaListino();
        string ListaErogazioni(int mode, DateTime? dataInizio, DateTime? dataFine);
        string ListaEventiErogazione(DateTime dataInizio, DateTime dataFine);
        string LoginTicket(out string tokenIdFarmaciaEncoded);
    }
}
