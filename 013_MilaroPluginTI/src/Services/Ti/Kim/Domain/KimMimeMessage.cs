/*
 * Immutable record pairing a Uid with a message already parsed by MimeKit.
 */
using MimeKit;

namespace Milaro.Plugin.TI.Services.Ti.Kim.Domain;

public record KimMimeMessage(string Uid, MimeMessage Message);
