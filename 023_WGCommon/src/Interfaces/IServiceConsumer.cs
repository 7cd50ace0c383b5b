/*
 * Callback contract, with one method for each kind of result a service produces.
 */
namespace WGCommon.Interfaces
{
    public interface IServiceConsumer
    {
        void UseServiceSession(IWorkSession workSession);
        void UseEsito(IEsitoModificaNumeroScontrino esito);
        void UseServiceMovimenti(IMovimentiSenzaScontrino movimenti);
    }
}
