/*
 * Status read from the server's JSON; ToString gives e.g. "ready, printers: A, B".
 */
using Milaro.PrivaZa.Services;

namespace Milaro.PrivaZa.Models;

public class PrivazaStatus : IPrivazaStatus
{
    public bool PrivazaIsReady { get; set; }
    public List<string> Printers { get; set; } = new();

    public override string ToString() =>
        $"{(PrivazaIsReady ? "ready" : "not ready")}, printers: {string.Join(", ", Printers)}";
}
