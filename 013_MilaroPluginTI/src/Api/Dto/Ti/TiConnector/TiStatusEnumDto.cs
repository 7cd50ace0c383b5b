using System.Runtime.Serialization;

namespace Milaro.Plugin.TI.Api.Dto.Ti.TiConnector
{
    /// <summary>
    /// Represents the status of the card-connector terminal.
    /// </summary>
    public enum TiStatusEnumDto
    {
        /// <summary>
        /// Card connector terminal is available and ready to operate.
        /// </summary>
        [EnumMember(Value = "available")]
        Available,

        /// <summary>
        /// Card connector terminal is not available.
        /// </summary>
        [EnumMember(Value = "notAvailable")]
        NotAvailable,

        /// <summary>
        /// Card connector terminal is in the diagnostic mode. A technician must turn off the maintenance mode.
        /// </summary>
        [EnumMember(Value = "maintenance")]
        Maintenance,

        /// <summary>
        /// Error has occurred in communication with card connector terminal.
        /// </summary>
        [EnumMember(Value = "error")]
        Error,

        /// <summary>
        /// The TI VPN is connected and the SMC-B PIN is verified: ready to operate.
        /// </summary>
        [EnumMember(Value = "healthy")]
        Healthy,

        /// <summary>
        /// The TI VPN is connected, but the SMC-B is missing or its PIN is not verified.
        /// </summary>
        [EnumMember(Value = "degraded")]
        Degraded,

        /// <summary>
        /// The TI VPN is not connected.
        /// </summary>
        [EnumMember(Value = "unhealthy")]
        Unhealthy,
    }
}
