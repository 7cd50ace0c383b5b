/*
 * Holds the credentials and endpoint for the remote price list and builds the service that matches
 * a chosen server type.
 */
namespace JalriNo.PrisaVia.Factory
{
    /// <summary>
    /// Crea l'oggetto per la connessione al servizio di listino remoto.
    /// </summary>
    internal class ListinoServiceFactory
    {
        private readonly string _username;
        private readonly string _password;
        private readonly string _tokenIdFarmacia;
        private readonly string _clientId;
        private readonly string _endpoint;

        /// <summary>
        /// Every value is stored as given. Only the ones the chosen server type needs are used
        /// later, so the others may be empty.
        /// </summary>
        public ListinoServiceFactory(string username, string password, string tokenIdFarmacia, string clientId, string endpoint)
        {
            _username = username;
            _password = password;
            _tokenIdFarmacia = tokenIdFarmacia;
            _clientId = clientId;
            _endpoint = endpoint;
        }


        /// <summary>
        /// Marno is built from the pharmacy token id and client id, and Goodmen from the username
        /// and password. Both use the endpoint. Any other enum value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public WGCommon.Interfaces.IListinoService Create(WGCommon.Enums.ListinoServerType serverType)
        {
            switch (serverType)
            {
                case WGCommon.Enums.ListinoServerType.Marno:
                    return new Listino.Service.Marno.MarnoListinoService(_tokenIdFarmacia, _clientId, _endpoint);
                case WGCommon.Enums.ListinoServerType.Goodmen:
                    return new Listino.Service.Goodmen.GoodmenListinoService(_username, _password, _endpoint);
                default:
                    throw new System.ArgumentOutOfRangeException(nameof(serverType), serverType, null);
            }
        }
    }
}
