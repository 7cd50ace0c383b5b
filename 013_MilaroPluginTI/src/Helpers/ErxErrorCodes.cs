using System.Net;

namespace Milaro.Plugin.TI.Helpers;

/// <summary>
/// Error codes used by the ERX plugin to communicate errors to the e-Rp service application.
/// </summary>
public class ErxErrorCodes
{
    /// <summary>
    /// A generic error code used if the real reason for the error could not be determined.
    /// </summary>
    public const string GenericErrorCode = "ERX-999";

    /// <summary>
    /// Gets the error code of the Solralin Base Services.
    /// </summary>
    /// <param name="httpStatusCode">The status code of the http-result.</param>
    /// <returns>A string containing the solralin error code.</returns>
    public static string GetHttpBaseErrorCode(HttpStatusCode httpStatusCode)
    {
        // Uses the numeric HTTP status, so 404 becomes "GEM-404".
        return $"GEM-{(int)httpStatusCode}";
    }
}
