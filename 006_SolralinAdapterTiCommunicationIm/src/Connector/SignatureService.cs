/*
 * Wraps the TI connector's signature operations: fetching a job number, signing documents and
 * verifying a signature. Each public method first reads the connector configuration, whose
 * workplace, client system, mandant and user values feed the outgoing request, either directly or
 * through the mapper. It then calls the communication service and turns the answer into the
 * adapter's response types. Signing splits the payloads into batches and asks for a new job number
 * for each batch, so each batch goes to the connector as its own job.
 */
using SolralinAdapter.Core.Extensions;
using SolralinAdapter.TiCommunication.Implementation.Configuration;
using SolralinAdapter.TiCommunication.Implementation.Connector.Extensions;
using SolralinAdapter.TiCommunication.Implementation.Connector.Interfaces;
using SolralinAdapter.TiCommunication.Implementation.Connector.Mapping.Generic;
using SolralinAdapter.TiCommunication.Interfaces;
using SolralinAdapter.TiCommunication.Requests;
using SolralinAdapter.TiCommunication.Responses;
using Microsoft.Extensions.Logging;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json;
using System.Threading.Tasks;
using static SolralinAdapter.Authentication.Utils.GCUtils;

namespace SolralinAdapter.TiCommunication.Implementation.Connector;

internal class SignatureService : ISignatureService
{
    private readonly ITiConnectorCommunicationService _communicationService;
    private readonly ILogger<SignatureService> _logger;
    private readonly ITiConnectorConfigurationProvider _configurationProvider;
    private readonly IMapper _mapper;

    public SignatureService(ITiConnectorConfigurationProvider configurationProvider, IMapper mapper, ITiConnectorCommunicationService communicationService, ILogger<SignatureService> logger)
    {
        _configurationProvider = configurationProvider;
        _mapper = mapper;
        _communicationService = communicationService;
        _logger = logger;
    }

    /// <summary>
    /// Builds the job number request purely from the configuration's context values, so it takes no
    /// input. SignDocument calls it once per batch, which also reloads the configuration each time.
    /// </summary>
    public async Task<GetJobnumberResponse> GetJobNumber()
    {
        var config = await _configurationProvider.GetConfiguration();

        var request = new Solralin.SignatureService.GetJobNumberRequest
        {
            GetJobNumber = new()
            {
                Context = new()
                {
                    WorkplaceId = config.WorkplaceId,
                    ClientSystemId = config.ClientSystemId,
                    MandantId = config.MandantId,
                    UserId = config.UserId
                }
            }
        };

        var jobNumberResponse = await _communicationService.GetJobNumber(request);
        return new GetJobnumberResponse(jobNumberResponse.JobNumber);
    }

    /// <summary>
    /// Performs a SigningRequest to the TI Connector for each batch of documents, using a job number requested from the TI Connector
    /// </summary>
    /// <param name="signatureRequest">message to sign</param>
    public async IAsyncEnumerable<SignDocumentResponse> SignDocument(SignDocumentRequest signatureRequest)
    {
        // Validation runs before any configuration or connector call, so an invalid request never
        // reaches the connector. Because this is an async iterator, it runs only once enumeration
        // starts, not when the method is called.
        signatureRequest.Validate();

        var config = await _configurationProvider.GetConfiguration();

        const int batchSize = 50;  // TI connector support max batch of 50 documents

        // Each chunk becomes exactly one connector signing request and one yielded response.
        foreach (var chunk in signatureRequest.SignDocumentRequestPayloads.GetChunks(batchSize))
        {
            var response = await CollectAsync(async () =>
            {
                // Card handle, workplace and revocation flag are copied from the caller's request,
                // so every batch is signed under the same settings and only the payloads differ.
                var request = new SignDocumentRequest(signatureRequest.CardHandle, signatureRequest.WorkplaceId,
                    signatureRequest.IncludeRevocationInfo, chunk.ToArray());

                var payload = _mapper.Map<SignDocumentRequest, Solralin.SignatureService.SignDocumentRequest>(
                    request, config);

                var jobNumberResponse = await GetJobNumber();

                // The job number is set after mapping, replacing whatever the mapper put there, so
                // the request carries the number fetched for this batch.
                payload.SignDocument.JobNumber = jobNumberResponse.JobNumber;

                _logger.LogInformation("start signing {count} documents with job number {jobNumber}",
                    request.SignDocumentRequestPayloads.Length, jobNumberResponse.JobNumber);

                var response = await _communicationService.SignDocument(payload);

                _logger.LogInformation("finished signing {count} documents for job number {jobNumber}",
                    response.SignDocumentResponse1.Length, jobNumberResponse.JobNumber);

                var result = _mapper.Map<Solralin.SignatureService.SignDocumentResponse, SignDocumentResponse>(response, config);
                // The same job number is copied onto the result so callers can match each yielded
                // response to its batch.
                result.Jobnumber = jobNumberResponse.JobNumber;
                return result;
            });

            // Responses are yielded as each batch completes. A caller that stops enumerating early
            // prevents the remaining batches from being sent.
            yield return response;
        }
    }

    public async Task VerifyDocument(VerifyDocumentRequest request)
    {
        request.Validate();

        var config = await _configurationProvider.GetConfiguration();

        var payload = _mapper.Map<VerifyDocumentRequest, Solralin.SignatureService.VerifyDocumentRequest>(request, config);

        var response = await _communicationService.VerifyDocument(payload);

        ValidateVerifyDocumentResponse(response);
    }

    private void ValidateVerifyDocumentResponse(Solralin.SignatureService.VerifyDocumentResponse verifyDocumentResponse)
    {
        if (verifyDocumentResponse == null)
        {
            throw new Core.Exceptions.ValidationException("Received an empty response when trying to verify the signature of the prescription.");
        }

        // An error in the status does not fail the call. The whole response is serialized to JSON
        // into the warning, and VerifyDocument returns normally.
        if (verifyDocumentResponse.Status.Error != null)
        {
            _logger.LogWarning("Validation result of the prescriptions signature contains errors: {error}", JsonSerializer.Serialize(verifyDocumentResponse));
        }
    }
}
