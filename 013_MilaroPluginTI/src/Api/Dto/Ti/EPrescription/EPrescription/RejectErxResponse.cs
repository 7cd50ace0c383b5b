/*
 * Result of rejecting one prescription at a workstation, with optional error details.
 */
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Common;

namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.EPrescription;

public record RejectErxResponse(Guid WorkstationId, string PrescriptionId, bool Success, ErrorData? Error);
