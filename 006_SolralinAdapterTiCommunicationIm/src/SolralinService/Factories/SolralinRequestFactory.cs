/*
 * Turns an adapter request into raw HTTP/1.1 request text used as VAU request content.
 * CreateVauRequestContent first checks the request's runtime type: POST and PUT request types
 * carry a FHIR XML body. Any other request is dispatched on the HTTP method argument to a bodyless
 * GET, POST or DELETE variant. Each variant joins a request line, headers and an empty line with
 * CRLF, and takes the Host header from the configured base path.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using SolralinAdapter.Core.Exceptions;
using SolralinAdapter.TiCommunication.Implementation.TrustedExecutionEnvironment;
using SolralinAdapter.TiCommunication.Requests;
using Microsoft.Extensions.Configuration;

namespace SolralinAdapter.TiCommunication.Implementation.SolralinService.Factories
{
	public class SolralinRequestFactory : ISolralinRequestFactory
	{
		/// <summary>
		/// Read from Application:SolralinBasePath. Each builder parses it with new Uri, so it must
		/// be an absolute URI or building any request throws.
		/// </summary>
		private readonly string _ePrescriptionServiceConnection;

		public SolralinRequestFactory(IConfiguration configuration)
		{
			_ePrescriptionServiceConnection = configuration["Application:SolralinBasePath"];
		}

		/// <summary>
		/// The request type is checked before the method, so a post or put request type gets the
		/// text with a body even if the method argument says otherwise.
		/// </summary>
		public string CreateVauRequestContent(HttpMethod method, SolralinCommunicationRequest request, string bearer)
		{
			if (request is SolralinCommunicationPostRequest postRequest)
			{
				return CreateVauRequestPostWithPayloadContent(postRequest, bearer);
			}

			if (request is SolralinCommunicationPutRequest putRequest)
			{
				return CreateVauRequestPutWithPayloadContent(putRequest, bearer);
			}
			
			return CreateVauRequestStringContent(method, request, bearer);
		}

		private string CreateVauRequestStringContent(HttpMethod method, SolralinCommunicationRequest request, string bearer)
		{
			if (method == HttpMethod.Post)
			{
				return CreateVauRequestPostContent(request, bearer);
			}

			if (method == HttpMethod.Get)
			{
				return CreateVauRequestGetContent(request, bearer);
			}

			if (method == HttpMethod.Delete)
			{
				return CreateVauRequestDeleteContent(request, bearer);
			}

			// Methods other than POST, GET and DELETE have no bodyless variant and end here.
			throw new ArgumentException($"No Vau request for http method { method } defined.");
		}
		private string CreateVauRequestPostWithPayloadContent(SolralinCommunicationPostRequest request, string bearer)
		{
			// Content-Length counts UTF-8 bytes, not characters: a body "äb" has two characters
			// but three bytes, so the header says 3. The text is decoded from the same bytes and
			// placed after the empty line.
			var payload = Encoding.UTF8.GetBytes(request.FhirXmlContent);
			var content = Encoding.UTF8.GetString(payload); 
			return string.Join("\r\n", [
				"POST " + request.Query + " HTTP/1.1",
				"Host: " + new Uri(_ePrescriptionServiceConnection).Host,
				"Authorization: Bearer " + bearer,
				$"Content-Length: {payload.Length}",
				"Content-Type: application/fhir+xml",
				"Accept: application/fhir+xml;charset=utf-8",
				"", 
				content
			]);
		}

		/// <summary>
		/// Without a body, the two trailing empty strings make the text end in CRLF CRLF, closing
		/// the header block. No Content-Length header is sent.
		/// </summary>
		private string CreateVauRequestPostContent(SolralinCommunicationRequest request, string bearer)
		{
			return string.Join("\r\n", [
				"POST " + request.Query + " HTTP/1.1",
				"Host: " + new Uri(_ePrescriptionServiceConnection).Host,
				"Authorization: Bearer " + bearer,
				"Content-Type: application/fhir+xml",
				"Accept: application/fhir+xml;charset=utf-8",
				"", 
				""
			]);
		}

		private string CreateVauRequestGetContent(SolralinCommunicationRequest request, string bearer)
		{
			return string.Join("\r\n", [
				"GET " + request.Query + " HTTP/1.1",
				"Host: " + new Uri(_ePrescriptionServiceConnection).Host,
				"Authorization: Bearer " + bearer,
				"Content-Type: application/fhir+xml",
				"Accept: application/fhir+xml;charset=utf-8",
				"",
				""
			]);
		}

		private string CreateVauRequestDeleteContent(SolralinCommunicationRequest request, string bearer)
		{
			return string.Join("\r\n", [
				"DELETE " + request.Query + " HTTP/1.1",
				"Host: " + new Uri(_ePrescriptionServiceConnection).Host,
				"Authorization: Bearer " + bearer,
				"Content-Type: application/fhir+xml",
				"Accept: application/fhir+xml;charset=utf-8",
				"",
				""
			]);
		}
		
		private string CreateVauRequestPutWithPayloadContent(SolralinCommunicationPutRequest request, string bearer)
		{
			// Same byte-count rule as the POST variant: Content-Length is the UTF-8 byte length of
			// FhirXmlContent.
			var payload = Encoding.UTF8.GetBytes(request.FhirXmlContent);
			var content = Encoding.UTF8.GetString(payload); 
			return string.Join("\r\n", [
				"PUT " + request.Query + " HTTP/1.1",
				"Host: " + new Uri(_ePrescriptionServiceConnection).Host,
				"Authorization: Bearer " + bearer,
				$"Content-Length: {payload.Length}",
				"Content-Type: application/fhir+xml",
				"Accept: application/fhir+xml;charset=utf-8",
				"", 
				content
			]);

		}
	}
}
