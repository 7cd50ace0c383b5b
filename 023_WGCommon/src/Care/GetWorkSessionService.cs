/*
 * Fetches a work session for a given guid and passes it on. One constructor takes username and
 * password and the other takes a token, and Execute picks the matching GetWorkSession overload. It
 * sets the service URL, requests the session, raises GotWorkSession with the guid, and then hands
 * the session to the consumer. Any exception in these steps, including one from an event handler
 * or the consumer, is rethrown as a JalriNoException.
 */
using System;
using WGCommon.Exceptions;
using WGCommon.Interfaces;

namespace WGCommon.Care
{
    public class GetWorkSessionService : IService
    {
        private readonly string _username;
        private readonly string _password;
        private readonly string _webUrl;
        private readonly string _guid;
        private readonly string _token;

        public delegate void GotWorkSessionEvent(object sender, GotWorkSessionArgs args);
        public event GotWorkSessionEvent GotWorkSession;

        public GetWorkSessionService(string username, string password, string webUrl, string guid)
        {
            _username = username;
            _password = password;
            _webUrl = webUrl;
            _guid = guid;
        }

        /// <summary>
        /// This constructor leaves username and password null, so it relies on a non-empty token to
        /// reach the token overload.
        /// </summary>
        public GetWorkSessionService(string token, string guid, string webUrl)
        {
            _token = token;
            _guid = guid;
            _webUrl = webUrl;
        }

        public bool Execute(IWebcareService webService, IServiceConsumer consumer)
        {
            try
            {
                webService.Url = _webUrl;
                // The choice depends only on the token. A null or empty token uses the credential
                // overload. For example, new GetWorkSessionService("", guid, url) ends up calling
                // GetWorkSession(null, null, guid).
                IWorkSession workSession = string.IsNullOrEmpty(_token)
                    ? webService.GetWorkSession(_username, _password, _guid)
                    : webService.GetWorkSession(_token, _guid);

                // The event carries the guid given to the constructor, not one read from the
                // returned session. It fires before the consumer sees the session.
                OnGotWorkSession(new GotWorkSessionArgs(_guid));
                consumer.UseServiceSession(workSession);
                return true;
            }
            catch (Exception e)
            {
                throw new JalriNoException("Richiesta Sessione " + _guid + ". Errore di comunicazione con " + _webUrl + ": " + e.Message, e);
            }
        }

        protected virtual void OnGotWorkSession(GotWorkSessionArgs args)
        {
            // The handler is copied to a local first, so a subscriber that detaches between the
            // null check and the call cannot cause a null invocation.
            GotWorkSessionEvent handler = GotWorkSession;
            if (handler != null) handler(this, args);
        }
    }

    public class GotWorkSessionArgs : EventArgs
    {
        public string Guid { get; set; }

        public GotWorkSessionArgs(string guid)
        {
            Guid = guid;
        }
    }
}
