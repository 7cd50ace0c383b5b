/*
 * Contract for the remote service. The settable Url is assigned by the request services before
 * they call it. Session lookup has two overloads, by username and password or by token, and each
 * takes the session guid.
 */
namespace WGCommon.Interfaces
{
    public interface IWebcareService
    {
        string Url { get; set; }
        IWorkSession GetWorkSession(string username, string password, string guid);
        IWorkSession GetWorkSession(string token, string guid);
        IEsitoModificaNumeroScontrino InvioScontrino(string username, string password, int idMovimento, string scontrino);
        IMovimentiSenzaScontrino GetMovimentiSenzaScontrino(string username, string password, string dataDa, string dataA, string outputFilePath);
    }
}
