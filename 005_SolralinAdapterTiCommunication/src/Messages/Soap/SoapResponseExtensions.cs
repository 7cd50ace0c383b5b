using SolralinAdapter.Core.Exceptions;

namespace SolralinAdapter.TiCommunication.Messages.Soap;

public static class SoapResponseExtensions
{
    /// <summary>
    /// Awaits a connector call. A SOAP fault, a transport failure or an empty answer becomes a
    /// <see cref="CommunicationException"/>; errors the adapter raised itself pass unchanged.
    /// </summary>
    public static async Task<T> EnsureSoapResponse<T>(this Task<T> call)
    {
        try
        {
            return await call ?? throw new CommunicationException("Empty response from TI connector.");
        }
        catch (System.ServiceModel.FaultException e)
        {
            throw new CommunicationException($"TI connector error: {e.Message}", e);
        }
        catch (System.ServiceModel.CommunicationException e)
        {
            throw new CommunicationException($"TI connector not reachable: {e.Message}", e);
        }
        catch (TimeoutException e)
        {
            throw new CommunicationException($"TI connector timeout: {e.Message}", e);
        }
    }
}
