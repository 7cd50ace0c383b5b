/*
 * Describes one event subscription: its id, target address, topic, an optional filter and an
 * optional termination time.
 */
namespace Milaro.Plugin.TI.Services.Ti.TiConnector.Domain;

public class Subscription
{
    public string SubscriptionId { get; set; } = null!;
    
    public DateTime? TerminationTime { get; set; }
    
    public string EventTo { get; set; } = null!;
    
    public string Topic { get; set; } = null!;
    
    public string? Filter { get; set; }
}
