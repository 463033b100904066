using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;

namespace AlteTro.AssetArchive;

/// <summary>
/// <see cref="Parallel"/> loops throw through <see cref="AggregateException"/>.
/// Unwrap the sole inner exception so archive open / strict integrity handling
/// sees <see cref="System.IO.IOException"/> and peers directly.
/// </summary>
internal static class ParallelHelpers
{
    /// <summary>
    /// Only a single inner failure is rethrown as itself; two or more failures, or a cancelled
    /// loop, still surface as the AggregateException.
    /// </summary>
    public static void ForEachUnwrapped<TSource>(IEnumerable<TSource> source, Action<TSource> body)
    {
        try
        {
            Parallel.ForEach(source, body);
        }
        catch (AggregateException ae) when (ae.InnerExceptions.Count == 1)
        {
            // Capture then Throw keeps the worker thread's stack trace, which a plain "throw
            // ae.InnerExceptions[0]" would reset.
            ExceptionDispatchInfo.Capture(ae.InnerExceptions[0]).Throw();
        }
    }

    public static void ForUnwrapped(int fromInclusive, int toExclusive, Action<int> body)
    {
        try
        {
            Parallel.For(fromInclusive, toExclusive, body);
        }
        catch (AggregateException ae) when (ae.InnerExceptions.Count == 1)
        {
            ExceptionDispatchInfo.Capture(ae.InnerExceptions[0]).Throw();
        }
    }
}
