/*
 * Immutable record holding sender, recipient, subject, body text and a token.
 */
namespace Milaro.Plugin.TI.Services.Ti.Kim.Domain;

public record KimSendMessage(string From, string To, string Subject, string Message, string Token);
