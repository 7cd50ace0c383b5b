/*
 * Record carrying a single job number, kept as a string.
 */
namespace SolralinAdapter.TiCommunication.Responses
{
    public record GetJobnumberResponse(string JobNumber);
}
