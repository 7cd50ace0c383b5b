/*
 * Carries sign payloads for one workstation, plus an optional RabbitMQ binding that defaults to
 * null.
 */
using Milaro.Plugin.TI.Services.Ti.TiConnector.RabbitMq;

namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Sign;

public record SignRequest(Guid WorkstationId, SignRequestPayload[] Payloads, RabbitMqBinding RabbitMqBinding = null);
