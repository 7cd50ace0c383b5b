/*
 * Holds the outcome of a PrivaZa server probe: whether the server answered (IsUp), whether it
 * reports ready (IsReady), and a text returned by ToString. Ok and Ko build it from a status or an
 * error.
 */
using Milaro.PrivaZa.Models;
using Milaro.PrivaZa.Services;

namespace Milaro.Plugin.PrivaZa;

public class WaitStatus
{
    private readonly string _description;

    public bool IsUp { get; }
    public bool IsReady { get; }
    public bool Wait => !IsUp;

    public WaitStatus(string description, bool isUp, bool isReady)
    {
        _description = description;
        IsUp = isUp;
        IsReady = isReady;
    }

    public static WaitStatus Ok(IPrivazaStatus privazaStatus)
    {
        // A successful status call means IsUp is true, even when PrivazaIsReady is false.
        return new WaitStatus(privazaStatus.ToString()!, true, privazaStatus.PrivazaIsReady);
    }

    /// <summary>
    /// An error means the server was unreachable, so both flags are false.
    /// </summary>
    public static WaitStatus Ko(PrivazaError privazaError)
    {
        return new WaitStatus(privazaError.Message, false, false);
    }

    public override string ToString()
    {
        return _description;
    }
}
