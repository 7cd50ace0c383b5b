/*
 * Client handler with automatic redirects off, so callers receive 3xx responses and their Location
 * headers.
 */
using System.Net.Http;
using System.Net.Http.Headers;

namespace SolralinAdapter.TiCommunication.Implementation.Messages.Rest;

internal class HttpCaptureRedirectHandler : HttpClientHandler
{
    public HttpCaptureRedirectHandler()
    {
        AllowAutoRedirect = false;
    }
}
