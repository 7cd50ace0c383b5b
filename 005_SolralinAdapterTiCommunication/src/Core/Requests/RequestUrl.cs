namespace SolralinAdapter.Core.Requests;

/// <summary>
/// Builds a URL from a base address and query parameters.
/// </summary>
public class RequestUrl(string baseUrl)
{
    /// <summary>
    /// Appends the parameters URL-encoded; parameters without a value are left out.
    /// </summary>
    public string Create(Parameters parameters)
    {
        var query = string.Join("&", parameters.Where(p => p.Value != null)
            .Select(p => $"{Uri.EscapeDataString(p.Key)}={Uri.EscapeDataString(p.Value)}"));
        return query.Length == 0 ? baseUrl : baseUrl + (baseUrl.Contains('?') ? "&" : "?") + query;
    }
}
