/*
 * Contract for a work session: its movements and its guid.
 */
using System.Collections.Generic;

namespace WGCommon.Interfaces
{
    public interface IWorkSession
    {
        List<IMovimento> Movimenti { get; }
        string Guid { get; }
    }
}
