/*
 * Submits one receipt number for every movement in a work session and reports each movement
 * through an event. UseServiceSession walks the session's movements and runs a submission service
 * per movement with the stored credentials and receipt number, then raises InvioScontrinoUpdated.
 * UseEsito turns a submission result into an exception when it is not Ok.
 */
using WGCommon.Care;
using WGCommon.Exceptions;
using WGCommon.Interfaces;

namespace JalriNo
{
    public class ScontrinoUpdater : IServiceConsumer
    {
        public delegate void InvioScontrinoUpdatedEvent(object sender, InvioScontrinoUpdatedArgs args);
        public event InvioScontrinoUpdatedEvent InvioScontrinoUpdated;

        private readonly string _username;
        private readonly string _pin;
        private readonly string _numeroScontrino;
        private readonly IWebcareService _webcareService;
        private readonly IServiceConsumer _serviceConsumer;

        public ScontrinoUpdater(string username,string pin,string numeroScontrino, IWebcareService webcareService,IServiceConsumer serviceConsumer = null)
        {
            _username = username;
            _pin = pin;
            _numeroScontrino = numeroScontrino;
            _webcareService = webcareService;
            _serviceConsumer = serviceConsumer;
        }

        public void UseServiceSession(IWorkSession workSession)
        {
            foreach (var movimento in workSession.Movimenti)
            {
                // The same receipt number from the constructor is sent for every movement in the
                // session.
                var invioScontrinoService = new InvioScontrinoService(_username,_pin,movimento.IdMovimento,_numeroScontrino);
                // Without a supplied consumer, this updater itself is handed over. An exception
                // here leaves the loop, so that movement raises no event and later movements are
                // not sent.
                invioScontrinoService.Execute(_webcareService, _serviceConsumer ?? this);

                OnInvioScontrinoUpdated(new InvioScontrinoUpdatedArgs(movimento.IdMovimento, _numeroScontrino));
            }
        }

        /// <summary>
        /// Throws a JalriNoException for any result other than Ok; the stored username and
        /// receipt number only feed the message.
        /// </summary>
        public void UseEsito(IEsitoModificaNumeroScontrino esito)
        {       
            esito.EvaluateErrors(_username,_pin,_numeroScontrino);
        }

        protected virtual void OnInvioScontrinoUpdated(InvioScontrinoUpdatedArgs args)
        {
            InvioScontrinoUpdated?.Invoke(this, args);
        }

        public void UseServiceMovimenti(IMovimentiSenzaScontrino movimenti)
        {
            //do nothing
        }
    }
}
