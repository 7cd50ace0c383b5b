/*
 * Accept result holding prescription id and data; Error stays null unless supplied.
 */
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Common;

namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.EPrescription;

public record AcceptErxResponse(Guid WorkstationId, string PrescriptionId, string PrescriptionData, ErrorData Error = null);
