/*
 * Reply to an abort request, echoing its ids with a nullable success flag and an optional error.
 */
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Common;

namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.EPrescription;

public record AbortErxResponse
(
    System.Guid WorkstationId,
    string PrescriptionId,
    bool? Success,
    ErrorData? Error
);
