namespace Milaro.Plugin.TI.Api.Dto.Ti.TiConnector;

/// <summary>
/// Is a Dto to send connection test requests from milaro.
/// </summary>
public class TiTestWorkstationDto
{
    /// <summary>
    /// Gets or sets the tenant Id where the workstation belongs.
    /// </summary>
    public string? TenantId { get; set; }

    /// <summary>
    /// Gets or sets the workstation Id.
    /// </summary>
    public string? WorkstationId { get; set; }

    /// <summary>
    /// Gets or sets the connector id  that should be tested.
    /// </summary>
    public string? TiWorkstationId { get; set; }

    /// <summary>
    /// Gets or sets the connector  that should be tested.
    /// with this name has to be part of this workstation.
    /// </summary>
    public string? TiWorkstationNameConnector { get; set; }
}

/// <summary>
/// Is a Dto to send connection test responses to milaro.
/// </summary>
public class TiTestWorkstationResponseDto
{
    /// <summary>
    /// Gets or sets the tenant Id where the workstation belongs.
    /// </summary>
    public string? TenantId { get; set; }

    /// <summary>
    /// Gets or sets the workstation Id.
    /// </summary>
    public string? WorkstationId { get; set; }

    /// <summary>
    /// Gets or sets the ti workstation Id.
    /// </summary>
    public string? TiWorkstationId { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the test has been performed successfully.
    /// </summary>
    public bool Status { get; set; }

    /// <summary>
    /// Gets or sets the list of card connectors to which the local connector is connected
    /// and is visible to the healthcare professional.
    /// </summary>
    public List<CardTerminal>? CardTerminals { get; set; }

    /// <summary>
    /// Is a Dto representing the result for each card terminal.
    /// </summary>
    public class CardTerminal
    {
        /// <summary>
        /// Gets or sets the Id of the connector.
        /// </summary>
        public string? IdConnector { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the connector was
        /// not local or local.
        /// </summary>
        public bool Local { get; set; }
    }
}
