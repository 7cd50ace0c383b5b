/*
 * Checks a decrypted inner response and turns any non-2xx status into an HttpBaseException.
 * Validate checks the status line's leading marker and request id, parses the status code and
 * returns for 2xx. Otherwise the message comes from the status text when the body is empty, from
 * the FHIR OperationOutcome issues, or from the raw body if parsing fails. HandleSpecialStatuses
 * runs just before the final throw to raise a more specific exception for one conflict case.
 */
using System;
using System.Linq;
using System.Net;
using SolralinAdapter.Core.Exceptions;
using SolralinAdapter.TiCommunication.Implementation.TrustedExecutionEnvironment;
using Hl7.Fhir.Model;
using Microsoft.Extensions.Configuration;
using Hl7.Fhir.Serialization;

namespace SolralinAdapter.TiCommunication.Implementation.SolralinService
{
    internal class ResponseValidation : IResponseValidation
    {
	    private readonly IConfiguration _configuration;
	    private readonly FhirXmlParser _parser;

	    public ResponseValidation(IConfiguration configuration)
	    {
		    _configuration = configuration;
		    _parser = new FhirXmlParser();
	    }

	    public void Validate(DecryptedResponse httpResponseMessageRaw, RequestId requestId)
	    {
		    // Chooses the per-issue format once per call. With
		    // Application:LogOperationOutcomeDiagnostics true, each issue adds " text -
		    // diagnostics;", otherwise just " text;".
		    Func<string, OperationOutcome.IssueComponent, string> LogData()
		    {
			    if (_configuration.GetValue<bool>("Application:LogOperationOutcomeDiagnostics"))
			    {
				    return (logoutput, issue) => $"{logoutput} {issue.Details.Text} - {issue.Diagnostics};";
			    }
			    return (logoutput, issue) => $"{logoutput} {issue.Details.Text};";
		    }

		    // Structure is:
		    // 1 REQUEST_ID STATUS_CODE STATUS_VALUE
		    // HEADERS
		    // <EMPTY>
		    // BODY
		    var responseLines = httpResponseMessageRaw.Data.Split("\r\n");
		    var statusLine = responseLines.First().Split(' ');
		    if (statusLine.First() != "1")
			    throw new Exception("Invalid response");

		    // The id is compared trimmed and case-insensitively, and a mismatch throws before the
		    // status is looked at.
		    if (!string.Equals(statusLine[1].Trim(), requestId.Data, StringComparison.CurrentCultureIgnoreCase))
			    throw new Exception($"Request Id doesn't match. RequestId: {requestId}, ResponseId: {statusLine[1]}");

		    // The status code is read from the fourth space-separated token of the first line.
		    if (!int.TryParse(statusLine[3], out var responseStatusCode))
			    throw new HttpBaseException(HttpStatusCode.BadGateway,
				    "Response status code could not be parsed: " + statusLine[3]);

		    if (responseStatusCode is >= 200 and  <= 299)
                return;
		    
			var statusCode = (HttpStatusCode) responseStatusCode;

			// Only the last line is taken as the body. When it is empty, the tokens from the
			// fourth on are joined again, for example "404 Not Found".
			var responseBody = responseLines.Last();
			if (string.IsNullOrEmpty(responseBody))
			{
				// Try to extract solralin status description from response line (https://gemspec.solralin.de/docs/gemSpec/gemSpec_VAU_Erp/gemSpec_VAU_Erp_V1.2.1/#5.4.3.4).
				// The description can only be a single or concatenation of multiple values. 
				var data = statusLine[3..].Aggregate((s1, s2) => $"{s1} {s2}");
				throw new HttpBaseException(statusCode, data);
			}

			var content = responseBody;
			OperationOutcome outcome = null;
			try
			{
				outcome = _parser.Parse<OperationOutcome>(responseBody);
				// Two issues with texts A and B build " A; B;" from the empty seed, and Trim
				// removes the leading space to give "A; B;".
				content = outcome.Issue.Aggregate("", LogData()).Trim();
			}
			catch
			{
				// Fallback: return plain body
			}

			HandleSpecialStatuses(statusCode, outcome);
			
			throw new HttpBaseException(statusCode, content);
	    } 
	    
	    private static void HandleSpecialStatuses(HttpStatusCode statusCode, OperationOutcome outcome)
	    {
		    // Both phrases must appear, possibly in different issues, for a 409 to become
		    // InProgressByInstitutionException. Otherwise the generic exception follows.
		    if (statusCode == HttpStatusCode.Conflict && outcome is not null)
		    {
			    if (outcome.Issue.Any(i => i.Details.Text.Contains("Task has invalid status in-progress", StringComparison.InvariantCultureIgnoreCase)))
			    {
				    if (outcome.Issue.Any(i => i.Details.Text.Contains("Task is processed by requesting institution", StringComparison.InvariantCultureIgnoreCase)))
				    {
					    throw new InProgressByInstitutionException();
				    }
			    }
		    }
	    }
    }
}
