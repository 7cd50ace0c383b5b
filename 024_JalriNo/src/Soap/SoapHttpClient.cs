/*
 * Turns a method call into a SOAP 1.1 POST and the reply into a typed result. A subclass fixes the
 * namespace in its constructor and sets Url before the first call. The HttpClient and the
 * serializer cache are static, so every client shares them.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace JalriNo.Soap
{
    /// <summary>
    /// Base of the web-service clients: sends a call as a SOAP 1.1 request (document/literal, one
    /// element per argument) to <see cref="Url"/> and reads back the "{method}Result" element, or
    /// throws with the server's fault string.
    /// </summary>
    public abstract class SoapHttpClient
    {
        private static readonly HttpClient Http = new HttpClient();
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        /// <summary>
        /// A serializer built with its own root is not cached by the framework, so one is kept here
        /// for each result type and method.
        /// </summary>
        private static readonly ConcurrentDictionary<(Type, XName), XmlSerializer> Serializers = new ConcurrentDictionary<(Type, XName), XmlSerializer>();
        private readonly XNamespace _ns;

        protected SoapHttpClient(string ns)
        {
            _ns = ns;
        }

        public string Url { get; set; }

        protected T Invoke<T>(string method, params (string Name, object Value)[] args)
        {
            // Each argument becomes an element of its name. A null value leaves the element empty,
            // a DateTime is written as XML dateTime text, and a sequence of XElements is nested as
            // children.
            var envelope = new XElement(Soap + "Envelope", new XElement(Soap + "Body",
                new XElement(_ns + method, args.Select(a => new XElement(_ns + a.Name, a.Value)))));
            using (var request = new HttpRequestMessage(HttpMethod.Post, Url))
            {
                request.Content = new StringContent(envelope.ToString(SaveOptions.DisableFormatting), Encoding.UTF8, "text/xml");
                // The header is the quoted namespace, a slash and the method, e.g.
                // "urn:webcare/GetWorkSession".
                request.Headers.Add("SOAPAction", $"\"{_ns.NamespaceName}/{method}\"");
                using (var response = Http.Send(request))
                {
                    var mediaType = response.Content.Headers.ContentType?.MediaType ?? "";
                    // Only a body that is not XML ends in the status line. A fault sent back with
                    // status 500 is still XML, so it is read below.
                    if (!mediaType.Contains("xml"))
                        throw new HttpRequestException($"{(int)response.StatusCode} {response.ReasonPhrase}");
                    var document = XDocument.Load(response.Content.ReadAsStream());
                    var fault = document.Descendants(Soap + "Fault").FirstOrDefault();
                    if (fault != null)
                        throw new Exception((string)fault.Element("faultstring"));
                    var result = document.Descendants(_ns + (method + "Result")).FirstOrDefault();
                    if (result == null)
                        return default(T);
                    // The root is set to method+"Result", so the result element itself
                    // deserializes as T.
                    var serializer = Serializers.GetOrAdd((typeof(T), _ns + method), key => new XmlSerializer(typeof(T), null, null,
                        new XmlRootAttribute(method + "Result") { Namespace = _ns.NamespaceName }, _ns.NamespaceName));
                    return (T)serializer.Deserialize(result.CreateReader());
                }
            }
        }
    }
}
