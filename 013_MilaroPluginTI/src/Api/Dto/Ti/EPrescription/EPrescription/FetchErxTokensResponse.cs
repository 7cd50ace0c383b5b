/*
 * Token fetch result holding tokens data as a string, with Error defaulting to null.
 */
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Common;

namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.EPrescription;

public record FetchErxTokensResponse(Guid WorkstationId, string TokensData, ErrorData Error = null);
