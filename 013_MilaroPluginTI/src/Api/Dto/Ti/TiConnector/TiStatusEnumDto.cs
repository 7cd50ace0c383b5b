using System.Runtime.Serialization;

namespace Milaro.Plugin.TI.Api.Dto.Ti.TiConnector
{
    /// <summary>
    /// Represents the status of the card-connector terminal.
    /// </summary>
    public enum TiStatusEnumDto
    {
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
