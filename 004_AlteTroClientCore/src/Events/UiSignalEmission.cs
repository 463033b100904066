namespace AlteTro.Client.Core.Events;

using System.Collections.Concurrent;
using System.Threading.Channels;

/// <summary>
/// A UI signal together with the arguments it was raised with.
/// </summary>
public readonly record struct UiSignalEmission(UiSignal Signal, object[] Args)
{
    /// <summary>
    /// Called with only the signal, params makes Args an empty array.
    /// </summary>
    public static UiSignalEmission Of(UiSignal signal, params object[] args) => new(signal, args);
}
