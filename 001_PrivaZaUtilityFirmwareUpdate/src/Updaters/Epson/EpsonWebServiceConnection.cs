/*
 * Talks to a device over HTTP by posting SOAP-wrapped XML commands to one endpoint and reading
 * back a response element. Public methods build a command; DirectIO or SendCommand wraps it in a
 * SOAP envelope, and SendXMLSoap posts it through EpsonWebClient and deserializes the first
 * response element found. Each query makes its own request, and several derive values by cutting
 * fixed character ranges out of the returned responseData. WaitForUpdateComplete polls the device
 * until it answers again or a time limit passes. Only the endpoint and timeout are kept between
 * calls.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using PrivaZa.Utility.FirmwareUpdate.Common;

namespace PrivaZa.Utility.FirmwareUpdate.Updaters.Epson
{
    internal class EpsonWebServiceConnection : IEpsonConnection
    {
        private const int DefaultTimeout = 10000;

        private const int DirectIO_GetSerialNumber = 3217;
        private const int DirectIO_GetPrinterStatus = 1074;
        private const int DirectIO_GetRTStatus = 1138;
        private const int DirectIO_SetUpdateURL = 9010;
        private const int DirectIO_DownloadFirmware = 9011;

        private readonly string _endpoint;
        private readonly int _timeout;

        public EpsonWebServiceConnection(string ipAddress, int timeout = 0)
        {
            Log.Debug($"EpsonWebServiceConnection(): ipAddress[{ipAddress}] timeout[{timeout}]");

            // A timeout of zero or less falls back to 10000; the value is in milliseconds, since
            // EpsonWebClient assigns it to WebRequest.Timeout, and it is also passed to the device
            // in the query string.
            _timeout = timeout > 0 ? timeout : DefaultTimeout;
            _endpoint = $@"http://{ipAddress}/cgi-bin/fpmate.cgi?timeout={_timeout}";

            Log.Debug($"EpsonWebServiceConnection(): endpoint[{_endpoint}]");
        }

        public string GetMatricolaRT()
        {
            Log.Debug("GetMatricolaRT(): start");

            var serialNumber = GetSerialNumber();
            var rtStatus = GetRTStatus();
            // Needs a serial number of at least 10 characters. With serial 123456AB78 and an RT
            // status starting with X, the result is 78 + X + AB + 123456 = 78XAB123456. Two
            // separate requests are made, one for each value.
            var matricolaRT = serialNumber.Substring(8, 2) + rtStatus.Substring(0, 1) + serialNumber.Substring(6, 2) + serialNumber.Substring(0, 6);

            Log.Debug($"GetMatricolaRT(): end: matricolaRT[{matricolaRT}]");

            return matricolaRT;
        }

        public string GetSerialNumber()
        {
            Log.Debug("GetSerialNumber(): start");

            // The first two characters of responseData are dropped, so a responseData shorter than
            // two characters throws ArgumentOutOfRangeException.
            var serialNumber = DirectIO(DirectIO_GetSerialNumber, "01").AddInfo.ResponseData.Substring(2);

            Log.Debug($"GetSerialNumber(): end: serialNumber[{serialNumber}]");
            return serialNumber;
        }

        public string GetPrinterStatus()
        {
            Log.Debug("GetPrinterStatus(): start");

            var printerStatus = DirectIO(DirectIO_GetPrinterStatus, "01").AddInfo.ResponseData.Substring(2);

            Log.Debug($"GetPrinterStatus(): end: printerStatus[{printerStatus}]");
            return printerStatus;
        }

        public string GetRTStatus()
        {
            Log.Debug("GetRTStatus(): start");

            var rtStatus = DirectIO(DirectIO_GetRTStatus, "01").AddInfo.ResponseData.Substring(2);

            Log.Debug($"GetRTStatus(): end: rtStatus[{rtStatus}]");
            return rtStatus;
        }

        public string GetFirmwareVersion()
        {
            Log.Debug("GetFirmwareVersion(): start");

            // Issues a printer status request and keeps the first five characters of what
            // GetPrinterStatus returns, after its own two were already removed.
            var firmwareVersion = GetPrinterStatus().Substring(0, 5);

            Log.Debug($"GetFirmwareVersion(): end: firmwareVersion[{firmwareVersion}]");
            return firmwareVersion;
        }

        public string GetBuildNumber()
        {
            Log.Debug("GetBuildNumber(): start");

            // Takes characters 31 to 34 of the RT status, which must therefore be at least 35
            // characters long.
            var BuildNumber = GetRTStatus().Substring(31, 4);

            Log.Debug($"GetBuildNumber(): end: buildNumber[{BuildNumber}]");
            return BuildNumber;
        }

        public bool SetUpdateURL(string type, string url)
        {
            Log.Debug($"SetUpdateURL(): type[{type}] url[{url}]");
            // The data is type followed directly by url and one trailing space; type 1 with url
            // abc gives "1abc ".
            return DirectIO(DirectIO_SetUpdateURL, $"{type}{url} ").Success;
        }

        public void PrintZReport()
        {
            Log.Debug("PrintZReport(): start");

            var commandResponse = SendCommand(new PrintZReportCommand());

            Log.Debug($"PrintZReport(): end: Success[{commandResponse.Success}] Status[{commandResponse.Status}] Code[{commandResponse.Code}] ResponseData[{commandResponse.AddInfo.ResponseData}]");
        }

        public bool EnableFirmwareUpgrade(string updateData, out string result)
        {
            Log.Debug("EnableFirmwareUpgrade()");

            var commandResponse = DirectIO(DirectIO_DownloadFirmware, updateData);
            // The device status string is handed back through result whatever the outcome, while
            // the return value is the response's success flag.
            result = commandResponse.Status;

            return commandResponse.Success;
        }

        public void WaitForUpdateComplete(int cycleWaitSeconds, int maxWaitMinutes)
        {
            Log.Debug($"WaitForUpdateComplete(): start: cycleWaitSeconds[{cycleWaitSeconds}] maxWaitMinutes[{maxWaitMinutes}]");

            var timer = new Stopwatch();
            timer.Start();

            var startTime = TimeSpan.Zero;

            while (true)
            {
                try
                {
                    startTime = timer.Elapsed; // Move it to the top of loop to avoid conting eventual exception communications while writing the data

                    // Any answer to a serial number request counts as the update being finished;
                    // an exception means the device is still busy, and the loop goes on.
                    var serialNumber = GetSerialNumber();
                    Log.Info("Aggiornamento terminato.");

                    break;
                }
                catch (WebException ex)
                {
                    Log.Debug($"WaitForUpdateComplete(): {ex.GetType()}: Status[{ex.Status}]: {ex.Message}");
                }
                catch (Exception ex)  // Discard any exception
                {
                    Log.Debug($"WaitForUpdateComplete(): {ex.GetType()}: {ex.Message}");
                }

                Log.Info($@"Aggiornamento in corso, tempo trascorso: {new DateTime(timer.Elapsed.Ticks).ToString("mm:ss")}...");

                // Wait to complete the update operation with a timeout
                if (timer.Elapsed.TotalMinutes > maxWaitMinutes)
                {
                    // The limit is checked only after a failed probe and with a strict
                    // greater-than, so with maxWaitMinutes 0 the loop ends after the first
                    // failure.
                    Log.Info($"Sono trascorsi più di {maxWaitMinutes} minuti: aggiornamento interrotto.");
                    break;
                }

                // With cycleWaitSeconds 10 and a probe that took 3 s, the thread sleeps 7 s; a
                // probe that ran 10 s or more, such as one that hit the request timeout, gives no
                // sleep and the next probe starts at once.
                var waitTimeLeftSeconds = cycleWaitSeconds - (int)(timer.Elapsed - startTime).TotalSeconds;

                if (waitTimeLeftSeconds > 0)
                {
                    Log.Debug($"WaitForUpdateComplete(): Attesa di {waitTimeLeftSeconds} secondi.");
                    Thread.Sleep(TimeSpan.FromSeconds(waitTimeLeftSeconds));
                }
            }

            timer.Stop();

            Log.Debug("WaitForUpdateComplete(): end");
        }

        #region Private methods

        public void Close()
        {
            // Only logs; each request creates and disposes its own EpsonWebClient, so there is
            // nothing to release here.
            Log.Debug("Close()");
        }

        private EpsonCommandResponse DirectIO(int command, string data = null)
        {
            Log.Debug($"DirectIO(): start: command[{command}] data[{data}]");

            var directIOCommand = new DirectIOCommand(command, data);
            var commandResponse =  SendCommand(directIOCommand);

            Log.Debug($"DirectIO(): end: Success[{commandResponse.Success}] Status[{commandResponse.Status}] Code[{commandResponse.Code}] ResponseData[{commandResponse.AddInfo.ResponseData}]");

            return commandResponse;
        }

        private EpsonCommandResponse SendCommand(EpsonCommandContainer commandContainer)
        {
            var xDoc = AddSoapEnvelope((XElement)commandContainer);
            var requestData = SerializeXDoc(xDoc);
            return SendXMLSoap(requestData);
        }

        private XDocument AddSoapEnvelope(XNode commandNode)
        {
            XNamespace ns = @"http://schemas.xmlsoap.org/soap/envelope/";
            // Produces an s:Envelope with an s:Body in the SOAP 1.1 envelope namespace, with the
            // command element as the body's only child.
            return new XDocument(
                new XDeclaration(@"1.0", @"utf-8", ""),
                new XElement(ns + "Envelope",
                    new XAttribute(XNamespace.Xmlns + @"s", ns.NamespaceName),
                    new XElement(ns + "Body", commandNode)));
        }

        private string SerializeXDoc(XNode xDoc)
        {
            using (var ms = new MemoryStream())
            using (var writer = new XmlTextWriter(ms, new UTF8Encoding(false)) { Formatting = Formatting.Indented })
            {
                xDoc.WriteTo(writer);
                writer.Flush();
                return Encoding.UTF8.GetString(ms.ToArray());
            }
        }

        private EpsonCommandResponse SendXMLSoap(string payload)
        {
            Log.Debug($"SendCommand(): Request:{Environment.NewLine}{payload}");

            using (var client = new EpsonWebClient(_timeout))
            {
                // UploadData throws WebException on connection errors, timeouts and HTTP error
                // statuses; WaitForUpdateComplete relies on this to tell that the device is busy.
                var data = client.UploadData(_endpoint, @"POST", Encoding.UTF8.GetBytes(payload));
                var response = Encoding.UTF8.GetString(data);

                Log.Debug($"SendCommand(): Response:{Environment.NewLine}{response}");

                var responseBody =  ExtractResponseBody(response);

                // A reply without a response element is treated as a device error and not
                // deserialized.
                if (responseBody == null) throw new PrivaZaFWUDeviceException("Errore nella risposta del Web Service.");


                using (var reader = responseBody.CreateReader())
                {
                    var serializer = new XmlSerializer(typeof(EpsonCommandResponse));

                    return (EpsonCommandResponse)serializer.Deserialize(reader);
                }
            }
        }

        private XElement ExtractResponseBody(string soapResponse)
        {
            // The element name is read from the XmlRoot attribute of EpsonCommandResponse, here
            // response, so the lookup and the deserializer stay in step.
            var responseBodyLabel = typeof(EpsonCommandResponse)
                .GetCustomAttributes(false)
                .OfType<XmlRootAttribute>()
                .FirstOrDefault()?.ElementName;

            var xDoc = XDocument.Parse(soapResponse);

            // Matches by local name only, so the response element is found whatever namespace the
            // reply puts it in; the first match in document order wins.
            return xDoc.Root?
                .Descendants()
                .FirstOrDefault(e => e.Name.LocalName.Equals(responseBodyLabel));
        }
        #endregion
    }

    internal class EpsonWebClient : WebClient
    {
        private const int DefaultTimeout = 10000;

        private readonly int _timeout;

        public EpsonWebClient(int timeout = DefaultTimeout)
        {
            _timeout = timeout;
        }

        protected override WebRequest GetWebRequest(Uri uri)
        {
            var request = base.GetWebRequest(uri);
            // Timeout covers getting the response and ReadWriteTimeout covers reading or writing
            // the stream, both set from the same milliseconds value; the cast holds because the
            // endpoint uses http.
            request.Timeout = _timeout;
            ((HttpWebRequest)request).ReadWriteTimeout = _timeout;

            request.ContentType = "text/xml; charset=UTF-8";
            return request;
        }
    }
}
