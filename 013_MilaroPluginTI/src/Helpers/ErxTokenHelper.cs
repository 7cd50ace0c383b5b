using System.Text.RegularExpressions;
using Milaro.Plugin.TI.Exceptions;

namespace Milaro.Plugin.TI.Helpers;

/// <summary>
/// Uses the token format 'Task/PRESCRIPTION_ID/$accept?ac=ACCESS_CODE' to extract the prescription id and the access
/// code or to create tokens.
/// </summary>
public static class ErxTokenHelper
{
    /// <summary>
    /// Extracts the prescription id and the access code from a token string.
    /// </summary>
    /// <param name="token">A string that represents the id_token.</param>
    /// <exception cref="ArgumentException">Gets thrown if the token is null or empty.</exception>
    /// <exception cref="InvalidTokenFormatException">Gets thrown if the token has the wrong format.</exception>
    /// <returns>Returns the prescription id and the access code.</returns>
    public static (string prescriptionId, string accessCode) ExtractPrescriptionIdAndAccessCodeFromToken(string token)
    {
        // Null or empty input throws ArgumentException here, while a non-empty token of the wrong
        // shape throws InvalidTokenFormatException below.
        if (string.IsNullOrEmpty(token))
        {
            throw new ArgumentException("Token cannot be null or empty.", nameof(token));
        }

        var valueTuple = ExtractValuesFromToken(token);

        if (valueTuple is null)
        {
            throw new InvalidTokenFormatException($"Error while trying to parse the token: {token}");
        }

        return valueTuple.Value;
    }

    /// <summary>
    /// Extracts the prescription id from a token string.
    /// </summary>
    /// <param name="token">A string that represents the id_token.</param>
    /// <returns>Returns the prescription id.</returns>
    public static string ExtractPrescriptionIdFromToken(string token)
    {
        // Unlike the method above, this never throws for bad input; null, empty or malformed
        // tokens all return null.
        var valueTuple = ExtractValuesFromToken(token);

        if (valueTuple is null)
        {
            return null;
        }

        return valueTuple.Value.Item1;
    }

    /// <summary>
    /// Creates a possible token from a prescription id and an access code.
    /// </summary>
    /// <param name="prescriptionId">The prescription id.</param>
    /// <param name="accessCode">The access code.</param>
    /// <returns>Returns a possible token.</returns>
    public static string CreateErxToken(string prescriptionId, string accessCode)
    {
        // Values are inserted without escaping; a round trip through the extract methods only
        // gives back the same values when neither one contains the separator text.
        return $"Task/{prescriptionId}/$accept?ac={accessCode}";
    }

    private static (string prescriptionId, string accessCode)? ExtractValuesFromToken(string token)
    {
        if (string.IsNullOrEmpty(token))
        {
            return null;
        }

        // Both groups are greedy, so a slash or "$accept?ac=" later in the token is swallowed by
        // the earlier group; the match is not anchored, so text before "Task/" is ignored.
        var result = Regex.Match(token, @"Task\/(?<prescriptionId>.+)\/\$accept\?ac=(?<accessCode>.+)");

        // No match means the token has no "Task/.../$accept?ac=..." shape; the callers decide
        // whether that throws or yields null.
        if (!result!.Success)
        {
            return null;
        }

        var prescriptionId = result.Groups["prescriptionId"].Value;
        var accessCode = result.Groups["accessCode"].Value;

        return (prescriptionId, accessCode);
    }
}
