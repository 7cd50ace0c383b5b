namespace Milaro.Plugin.TI.Services.Ti.CBox.Domain;

/// <summary>
/// The claims of the token that authorises calls to the patient-record service.
/// </summary>
public class CboxTokenClaims
{
}
