/*
 * Holds environment settings as plain strings: service and WebSocket paths, plus identity-provider
 * authority, client, scope, redirect and agent details.
 */
namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Telematik;

public record EnvSettingsDto(
    string SolralinBasePath,
    string WebSocketPath,
    string IdentityProviderAuthority,
    string IdentityProviderClientId,
    string IdentityProviderScope,
    string IdentityProviderRedirectUri,
    string IdentityProviderAgentProgram,
    string IdentityProviderAgentVersion
);
