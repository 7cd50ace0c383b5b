/*
 * An IWorkSession with no movements and an empty Guid. Each instance creates its own list, so
 * Movimenti is never null.
 */
using System.Collections.Generic;
using WGCommon.Interfaces;

namespace WGCommon
{
    public class EmptyWorkSession : IWorkSession
    {
        public EmptyWorkSession()
        {
            Movimenti = new List<IMovimento>();
        }

        public List<IMovimento> Movimenti { get; }

        public string Guid => string.Empty;
    }
}
