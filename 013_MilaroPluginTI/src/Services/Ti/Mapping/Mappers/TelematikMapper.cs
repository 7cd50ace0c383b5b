/*
 * Splits one TelematikConfigurationDto into two configurations. The first is a connector
 * configuration request with the supplied file name and a map from workstation names to connector
 * workstation names. The second is a KIM configuration DTO built from the Kim-prefixed fields.
 */
using Milaro.Plugin.TI.Api.Dto.Ti.EPrescription.Telematik;
using Milaro.Plugin.TI.Api.Dto.Ti.Kim;
using Milaro.Plugin.TI.Services.Ti.Mapping.Interfaces;
using SolralinAdapter.TiCommunication.Requests;

namespace Milaro.Plugin.TI.Services.Ti.Mapping.Mappers;

public class TelematikMapper : ITelematikMapper
{
    /// <summary>
    /// The boolean argument is always true and fileName is passed through unchanged; a null
    /// TiWorkstations list makes ToDictionary throw.
    /// </summary>
    public TelematikConfigurationRequest ToTelematikConfigurationRequest(TelematikConfigurationDto input, string fileName)
    {        
        // Falls back to "Konnektor" when no workplace id is given. The workstation dictionary
        // throws if two entries share the same WorkstationNameStella.
        return new TelematikConfigurationRequest(
            input.Url,
            true,
            input.TiTenantId,
            input.WorkplaceId ?? "Konnektor",
            input.ClientSystemId,
            fileName,
            input.Password,
            input.TiWorkstations.ToDictionary(ws => ws.WorkstationNameStella, ws => ws.WorkstationNameConnector)
        );
    }

    /// <summary>
    /// Reads only the Kim-prefixed fields and copies them in the order KimConfigurationDto's
    /// constructor takes; none are validated here.
    /// </summary>
    public KimConfigurationDto ToKimConfigurationDto(TelematikConfigurationDto input)
    {
        return new KimConfigurationDto(
            input.KimHost,
            input.KimPop3Port,
            input.KimPop3UserName,
            input.KimSmtpPort,
            input.KimSmtpUserName,
            input.KimPassword
        );
    }
}
