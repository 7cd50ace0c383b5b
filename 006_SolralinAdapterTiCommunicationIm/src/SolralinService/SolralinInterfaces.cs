using SolralinAdapter.TiCommunication.Implementation.TrustedExecutionEnvironment;
using SolralinAdapter.TiCommunication.Requests;

namespace SolralinAdapter.TiCommunication.Implementation.SolralinService
{
    /// <summary>
    /// Sends HTTP requests to each address of the target host in turn until one answers.
    /// </summary>
    public interface IResilientHttpClient
    {
        Task<HttpResponseMessage> SendAsync(HttpClient httpClient, HttpRequestMessage originalRequest);
    }

    /// <summary>
    /// Checks a decrypted answer of the e-prescription service: its request id and HTTP status.
    /// </summary>
    internal interface IResponseValidation
    {
        void Validate(DecryptedResponse httpResponseMessageRaw, RequestId requestId);
    }

    /// <summary>
    /// Sends an inner HTTP request to the e-prescription service through its trusted environment.
    /// </summary>
    internal interface ISolralinClient
    {
        Task<SolralinResponse> SendAsync(string bearer, string content, string resourceType);
    }

    /// <summary>
    /// Posts an encrypted request to the trusted environment and returns the encrypted answer.
    /// </summary>
    internal interface ISolralinHttpClient
    {
        Task<byte[]> SendAsync(EncryptedPayload payload, string resourceType);
    }

    /// <summary>
    /// Opens, checks and parses the trusted environment's answer to a request.
    /// </summary>
    internal interface IMessageDecryptor
    {
        SolralinResponse Decrypt(EncryptedPayload response, TrustedPayload request);
    }
}

namespace SolralinAdapter.TiCommunication.Implementation.SolralinService.Factories
{
    /// <summary>
    /// Writes the inner HTTP request for the trusted environment.
    /// </summary>
    public interface ISolralinRequestFactory
    {
        string CreateVauRequestContent(HttpMethod method, SolralinCommunicationRequest request, string bearer);
    }
}
