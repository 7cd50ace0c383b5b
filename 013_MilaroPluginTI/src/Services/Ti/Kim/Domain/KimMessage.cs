/*
 * Immutable record pairing a message Uid and DeviceId with its unparsed raw text.
 */
namespace Milaro.Plugin.TI.Services.Ti.Kim.Domain;

public record KimMessage(string Uid, string DeviceId, string RawMessage);
