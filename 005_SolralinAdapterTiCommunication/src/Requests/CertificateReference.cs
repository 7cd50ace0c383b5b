namespace SolralinAdapter.TiCommunication.Requests;

/// <summary>
/// Which certificate of a card to read: the card's authentication certificate (AUT, as the login
/// reads it as C_AUT_CMS_2048) or an authentication/encryption certificate of the card holder (CH_*).
/// </summary>
public enum CertificateReference
{
    AUT,
    C_AUT_CMS_2048,
    CH_AUT,
    CH_AUT_ALT,
    CH_ENC,
    CH_ENC_ALT
}
