using AlteTro.Client.Core.Rendering;

namespace AlteTro.Client.Core;

/// <summary>
/// Translates server wall-clock deadlines (the absolute <c>uint</c> epoch-ms the server
/// authors in semantic world state) into this client's local monotonic tick domain, for
/// display only.
/// </summary>
public sealed class ServerClock
{
    /// <summary>
    /// A shared unanchored instance for callers without a live clock (preview/self-test);
    /// it falls back to the system clocks.
    /// </summary>
    public static readonly ServerClock Unanchored = new();

    private readonly IClock? _clock;
    private readonly Func<long>? _serverNowUnixMs;

    /// <summary>
    /// A null <paramref name="clock"/> falls back to the system tick count; a null
    /// <paramref name="serverNowUnixMs"/> falls back to the system UTC time. Both are invoked
    /// lazily per call, so fresh values are read every query.
    /// </summary>
    public ServerClock(IClock? clock = null, Func<long>? serverNowUnixMs = null)
    {
        (_clock, _serverNowUnixMs) = (clock, serverNowUnixMs);
    }

    /// <summary>A non-zero server-relative remaining time (`remaining_ms`) is taken as fresh
    /// and anchored against the client's local clock; 0 stays the "no expiry" sentinel.</summary>
    public ulong ExpiryFromRemaining(uint remainingMs) => remainingMs == 0 ? 0 : NowMs + remainingMs;

    /// <summary>Translate an absolute server wall-clock deadline (ms since Unix epoch) into a
    /// local monotonic tick. 0 is the "no expiry" sentinel. A stale (already-elapsed) deadline
    /// clamps to 0 (no expiry — a stale absent timer is better than a countdown pinned at 0).
    /// Without a server-now source the system UTC time is used.</summary>
    public ulong ExpiryFromDeadline(ulong deadlineServerUnixMs)
    {
        if (deadlineServerUnixMs == 0)
        {
            return 0;
        }

        // Server now is read on every call, so repeated calls track the passage of time instead of
        // a stored offset.
        long serverNowUnixMs = _serverNowUnixMs is null
            ? DateTimeOffset.UtcNow.ToUnixTimeMilliseconds()
            : _serverNowUnixMs();
        // Example: deadline 10,000 with server now 9,400 leaves 600, giving NowMs + 600; a
        // deadline of 9,000 gives a negative remainder and 0.
        long remaining = (long)deadlineServerUnixMs - serverNowUnixMs;
        // The cast to ulong is reached only when remaining is positive, so it never wraps.
        return remaining > 0 ? NowMs + (ulong)remaining : 0;
    }

    /// <summary>
    /// Without an injected clock this falls back to the system tick count, so the result is
    /// comparable only with other values from the same clock.
    /// </summary>
    public ulong NowMs => _clock?.NowMs ?? (ulong)Environment.TickCount64;
}
