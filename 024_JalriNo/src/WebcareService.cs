/*
 * Adapts the generated webcare proxy to IWebcareService and wraps each proxy result in the
 * matching adapter class. Only username and password sessions are supported; the token overload
 * always throws. Url reads and writes the proxy's own endpoint, so setting it redirects every
 * later call.
 */
using System;
using System.Globalization;
using WGCommon.Interfaces;
using i = JalriNo.it.webcare;

namespace JalriNo
{
    public class WebcareService : IWebcareService
    {
        private readonly i.Service _service;

        public WebcareService(i.Service service)
        {
            _service = service;
        }


        public string Url
        {
            get { return _service.Url; }
            set { _service.Url = value; }
        }

        public IWorkSession GetWorkSession(string username, string password, string guid)
        {
            return new WebcareWorkSession(_service.GetWorkSession(username, password, guid));
        }

        public IWorkSession GetWorkSession(string token, string guid)
        {
            throw new NotSupportedException("Token authentication is not supported by this service.");
        }

        public IEsitoModificaNumeroScontrino InvioScontrino(string username,string password, int idMovimento, string scontrino)
        {
            // The raw result is wrapped but not checked; callers must call EvaluateErrors to turn
            // a failure into an exception.
            return new WebcareEsitoModificaNumeroScontrino(_service.InvioScontrino(username, password, idMovimento, scontrino));
        }

        public IMovimentiSenzaScontrino GetMovimentiSenzaScontrino(string username, string password, string dataDa, string dataA, string outputFilePath)
        {
            // Both bounds must be exactly eight digits in yyyyMMdd form, parsed with the invariant
            // culture; anything else throws FormatException before the service is called.
            var dateFrom = DateTime.ParseExact(dataDa, "yyyyMMdd", CultureInfo.InvariantCulture);
            var dateTo = DateTime.ParseExact(dataA, "yyyyMMdd", CultureInfo.InvariantCulture);
            var arrayMovimenti = _service.GetMovimentiSenzaScontrino(username, password, dateFrom, dateTo);

            return new WebcareMovimentiSenzaScontrino(arrayMovimenti);
        }
    }
}
