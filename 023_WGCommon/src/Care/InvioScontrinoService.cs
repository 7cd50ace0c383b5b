/*
 * Sends a receipt number for one movement id to the web service and passes the returned outcome to
 * IServiceConsumer.UseEsito. Unlike the other services, it leaves webService.Url unchanged, so the
 * request goes to the address already set on it. Execute returns true or throws a JalriNoException
 * that wraps the cause.
 */
using System;
using WGCommon.Exceptions;
using WGCommon.Interfaces;

namespace WGCommon.Care
{
    public class InvioScontrinoService : IService
    {
        private readonly string _username;
        private readonly string _password;
        private readonly int _idMovimento;
        private readonly string _scontrino;

        public InvioScontrinoService(string username, string password, int idMovimento, string scontrino)
        {
            _username = username;
            _password = password;
            _idMovimento = idMovimento;
            _scontrino = scontrino;
        }

        public bool Execute(IWebcareService webService, IServiceConsumer consumer)
        {
            try
            {
                IEsitoModificaNumeroScontrino esito = webService.InvioScontrino(_username, _password, _idMovimento, _scontrino);

                consumer.UseEsito(esito);
                return true;
            }
            catch (Exception e)
            {
                // The message names the service generically and does not include a URL.
                throw new JalriNoException(string.Format("Invio scontrino. Errore di comunicazione con Webcare: {0}", e.Message), e);
            }
        }
    }
}
