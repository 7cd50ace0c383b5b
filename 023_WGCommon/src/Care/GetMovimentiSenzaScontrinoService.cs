/*
 * Runs one request for movements that have no receipt. It points the web service at the configured
 * URL, asks it for the movements between the two date strings, writes their list as XML to the
 * output file, and then hands the result to the consumer. The path is also passed to the web
 * service along with the credentials and dates. Any failure in these steps, including the file
 * write, is rethrown as a JalriNoException, so Execute either returns true or throws.
 */
using System;
using System.IO;
using WGCommon.Exceptions;
using WGCommon.Interfaces;

namespace WGCommon.Care
{
    public class GetMovimentiSenzaScontrinoService : IService
    {
        private readonly string _username;
        private readonly string _password;
        private readonly string _webUrl;
        private readonly string _dataDa;
        private readonly string _dataA;
        private readonly string _outputFilePath;

        public GetMovimentiSenzaScontrinoService(string username, string password, string webUrl, string dataDa, string dataA, string outputFilePath)
        {
            _username = username;
            _password = password;
            _webUrl = webUrl;
            _dataDa = dataDa;
            _dataA = dataA;
            _outputFilePath = outputFilePath;
        }

        public bool Execute(IWebcareService webService, IServiceConsumer consumer)
        {
            try
            {
                webService.Url = _webUrl;
                // The URL must be set before this call, because the request goes to whatever
                // address the web service holds.
                IMovimentiSenzaScontrino movimenti = webService.GetMovimentiSenzaScontrino(_username, _password, _dataDa, _dataA, _outputFilePath);

                // Only the Movimenti list is serialized, with no root name or overrides, so the
                // cached serializer and the list type's default root are used. WriteAllText
                // overwrites any existing file.
                File.WriteAllText(_outputFilePath, XmlSerialization.Serialize(movimenti.Movimenti, null, null));

                // The consumer is called only after the file was written, so a write failure means
                // it is never notified.
                consumer.UseServiceMovimenti(movimenti);
                return true;
            }
            catch (Exception e)
            {
                // The message includes the URL and the inner message, and the original exception
                // is kept as the inner one.
                throw new JalriNoException("Richiesta GetMovimentiSenzaScontrino: Errore di comunicazione con " + _webUrl + ": " + e.Message, e);
            }
        }
    }

    /// <summary>
    /// Event data that carries an array of movement ids.
    /// </summary>
    public class GetMovimentiArgs : EventArgs
    {
        public int[] Movimenti { get; set; }

        public GetMovimentiArgs(int[] movimenti)
        {
            Movimenti = movimenti;
        }
    }
}
