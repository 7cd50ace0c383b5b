/*
 * Result of accepting an order, giving prescription id and data for a device; Error defaults to
 * null.
 */
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Common;

namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.EPrescription;

public record AcceptErxOrderResponse
    (
        string DeviceId,
        string PrescriptionId,
        string PrescriptionData,
        ErrorData? Error = null
    );
