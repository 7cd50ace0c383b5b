namespace Milaro.Plugin.TI.Services.Ti.CBox.Domain;

/// <summary>
/// The claims of the token that authorises calls to the patient-record service. One instance is
/// shared by the container: EpaService fills it for each call before the clients send, and
/// EpaAuthHelper turns it into the token.
/// </summary>
public class CboxTokenClaims
{
    /// <summary>
    /// The user the call is made for (the call's context user id).
    /// </summary>
    public string Subject { get; set; }

    public string MandantId { get; set; }
}
