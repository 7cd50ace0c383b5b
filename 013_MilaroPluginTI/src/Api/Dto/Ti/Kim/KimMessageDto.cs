/*
 * Immutable record for one received message; instances compare equal by value across all seven
 * fields.
 */
namespace Milaro.Plugin.TI.Api.Dto.Ti.Kim;

public record KimMessageDto(string Uid, string MessageId, string From, string Subject, 
    DateTime Date, string TextBody, string TaskAcceptUrl);
