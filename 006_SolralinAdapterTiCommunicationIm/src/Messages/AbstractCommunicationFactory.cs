/*
 * Base for connector communication factories that holds the configuration provider, so subclasses
 * load the connector configuration afresh each time they build a handler or channel.
 */
using System.ServiceModel;
using SolralinAdapter.TiCommunication.Implementation.Configuration;

namespace SolralinAdapter.TiCommunication.Implementation.Messages;

internal abstract class AbstractCommunicationFactory
{
    protected readonly ITiConnectorConfigurationProvider _tiConnectorConfigurationProvider;

    protected AbstractCommunicationFactory(ITiConnectorConfigurationProvider tiConnectorConfigurationProvider)
    {
        _tiConnectorConfigurationProvider = tiConnectorConfigurationProvider;
    }
}
