/*
 * Bundles a URL with certificate and password, the workstation list, environment settings, and KIM
 * mail connection details.
 */
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Common;

namespace Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Telematik;

/// <summary>
/// As a derived record it also carries BaseRequestDto's members; a single KimPassword serves both
/// the POP3 and SMTP user names.
/// </summary>
public record TelematikConfigurationDto(
        string Url, 
        string Certificate, 
        string Password,
        List<TiConfigWorkstationDto> TiWorkstations, 
        EnvSettingsDto EnvSettings,
        string KimHost,
        int KimPop3Port,
        string KimPop3UserName,
        int KimSmtpPort,
        string KimSmtpUserName,
        string KimPassword
    )
    : BaseRequestDto;
