/*
 * Runs a delegate, directly or awaited, then forces a full blocking garbage collection before
 * handing back its result.
 */
using System;
using System.Threading.Tasks;
using System.Timers;
namespace SolralinAdapter.Authentication.Utils
{
    public static class GCUtils
    {
        public static T Collect<T>(Func<T> func)
        {
            var result = func();
            GC.Collect();
            return result;
        }
        
        public static async Task<T> CollectAsync<T>(Func<Task<T>> func)
        {
            var result = await func();
            // Collection happens only after the task completes and is skipped if the delegate
            // throws.
            GC.Collect();
            return result;
        }
    }
}
