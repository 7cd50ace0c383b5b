/*
 * Read-only contract for one movement: its id, rows, two codes and date.
 */
using System;

namespace WGCommon.Interfaces
{
    public interface IMovimento
    {
        int IdMovimento { get; }
        IRigaMovimento[] Righe { get; }
        string CodiceSanitario { get; }
        string CodiceFiscale { get; }
        DateTime Data { get; }
    }
}
