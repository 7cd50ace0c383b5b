namespace Milaro.Core.Update;

/// <summary>
/// Hands an update to the update agent and follows it until the agent is ready for the host to shut down.
/// </summary>
public interface IUpdateAgentClient
{
    void ExecuteUpdate(AgentUpdateCommand command);
}

/// <summary>
/// What the update agent installs: the version and the package that holds it.
/// </summary>
public class AgentUpdateCommand
{
    public string Version { get; set; }
    public string PackagePath { get; set; }
}

public class UpdateAgentException : Exception
{
    public UpdateAgentException(string message) : base(message)
    {
    }
}
