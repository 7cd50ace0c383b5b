namespace SolralinAdapter.Core.TiClient;

/// <summary>
/// Resource paths of the e-prescription service.
/// </summary>
public static class SolralinPaths
{
    public const string Task = "/Task";
    public const string Communication = "/Communication";
    public const string ChargeItem = "/ChargeItem";
}
