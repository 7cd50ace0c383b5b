/*
 * Request and result records for fetching an EML for a workstation and insurance ID; a result
 * carries either PdfData text or an error message.
 */
using System;

namespace Milaro.Plugin.TI.Api.Dto.Ti.CBox;

public record GetEmlRequest(Guid WorkstationId, string InsuranceId);

public record GetEmlSuccessResponse(Guid WorkstationId, string InsuranceId, string PdfData) : GetEmlResponse(WorkstationId, InsuranceId);

public record GetEmlErrorResponse(Guid WorkstationId, string InsuranceId, string Message) : GetEmlResponse(WorkstationId, InsuranceId);
