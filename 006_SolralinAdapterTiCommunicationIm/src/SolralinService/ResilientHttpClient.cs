/*
 * Sends an HTTP request to each resolved IP address of its host in turn until one gives an
 * acceptable answer. SendAsync hands ExecuteWithFailoverAsync an operation that copies the request
 * onto an IP-literal URI, keeps the original Host header and throws on retryable status codes. The
 * failover loop catches any exception, asks the DNS resolver to move that address to the end of
 * its list and tries the next one.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using SolralinAdapter.Core.Exceptions;

namespace SolralinAdapter.TiCommunication.Implementation.SolralinService
{
	public class ResilientHttpClient : IResilientHttpClient
	{
		private readonly IDnsResolverService _dnsResolver;
		private readonly ILogger<ResilientHttpClient> _logger;

		public ResilientHttpClient(IDnsResolverService dnsResolver, ILogger<ResilientHttpClient> logger)
		{
			_dnsResolver = dnsResolver;
			_logger = logger;
		}

		public async Task<HttpResponseMessage> SendAsync(HttpClient httpClient, HttpRequestMessage originalRequest)
		{
			var originalUri = originalRequest.RequestUri ?? throw new HttpBaseException(HttpStatusCode.BadGateway, "RequestUri cannot be null");

			// Successful and non-retryable responses are returned at once, so for example a 404
			// ends the loop on the first address. Only retryable statuses are disposed and turned
			// into exceptions, which move on to the next address.
			return await ExecuteWithFailoverAsync(originalUri, async (_, targetUri) =>
			{
				var request = CopyRequest(originalRequest, targetUri, originalUri.Host);
				var response = await httpClient.SendAsync(request);

				if (response.IsSuccessStatusCode)
					return response;

				if (!IsRetryable(response.StatusCode))
					return response;

				response.Dispose();
				throw new HttpRequestException($"HTTP request failed with status {response.StatusCode}");
			});
		}

		public async Task<T> ExecuteWithFailoverAsync<T>(
			Uri originalUri,
			Func<IPAddress, Uri, Task<T>> operation)
		{
			var hostname = originalUri.Host;
			var addresses = await _dnsResolver.GetHostAddressesAsync(hostname, true);
			Exception lastException = null;

			foreach (var ip in addresses)
			{
				try
				{
					var targetUri = BuildTargetUri(originalUri, ip);
					_logger.LogDebug("Attempting connection to {IP} for hostname {Hostname}", ip, hostname);

					var result = await operation(ip, targetUri);
					_logger.LogDebug("Successfully connected to {IP} for hostname {Hostname}", ip, hostname);
					return result;
				}
				catch (Exception ex)
				{
					_logger.LogWarning(ex, "Connection failed to {IP} for hostname {Hostname}: {Error}", ip, hostname, ex.Message);
					lastException = ex;
					_dnsResolver.MoveIpAddressToEnd(hostname, ip);
				}
			}

			// Reached when every address failed or none was resolved. The last caught exception
			// becomes the inner exception, and it is null for an empty list.
			throw new HttpBaseException(
				HttpStatusCode.BadGateway,
				$"All servers for {hostname} failed. Tried: {string.Join(", ", addresses.Select(a => a.ToString()))}",
				lastException);
		}

		private static Uri BuildTargetUri(Uri originalUri, IPAddress ip) =>
			new UriBuilder
			{
				Scheme = originalUri.Scheme,
				Host = ip.ToString(),
				Port = originalUri.Port,
				Path = originalUri.AbsolutePath,
				Query = originalUri.Query
			}.Uri;

		private static HttpRequestMessage CopyRequest(
			HttpRequestMessage originalRequest,
			Uri targetUri,
			string originalHostname)
		{
			// The same Content instance is attached to every copy rather than a fresh one per
			// attempt.
			var newRequest = new HttpRequestMessage(originalRequest.Method, targetUri)
			{
				Content = originalRequest.Content
			};

			foreach (var header in originalRequest.Headers)
			{
				newRequest.Headers.TryAddWithoutValidation(header.Key, header.Value);
			}

			// Host is set back to the name so the server sees the hostname, not the IP literal in
			// the URI.
			newRequest.Headers.Host = originalHostname;

			return newRequest;
		}

		/// <summary>
		/// Retryable statuses are 408, 429, 502, 503 and 504.
		/// </summary>
		private bool IsRetryable(HttpStatusCode status) =>
			status is HttpStatusCode.RequestTimeout or HttpStatusCode.TooManyRequests
				or HttpStatusCode.BadGateway or HttpStatusCode.ServiceUnavailable or HttpStatusCode.GatewayTimeout;
	}
}
