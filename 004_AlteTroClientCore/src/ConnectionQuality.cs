namespace AlteTro.Client.Core;

/// <summary>
/// Live connection quality: a derived projection of the keepalive RTT that
/// <see cref="AlteTro.Networking.Connection"/> samples. It only observes.
/// </summary>
public sealed class ConnectionQuality : IDisposable
{
    /// <summary>Rtt upper boundary (inclusive) of <see cref="ConnectionQualityLevel.Green"/>.</summary>
    public const double GreenMaxMs = 300;

    /// <summary>Rtt upper boundary (inclusive) of <see cref="ConnectionQualityLevel.Yellow"/>; strictly above is Red.</summary>
    public const double YellowMaxMs = 750;

    /// <summary>A sample whose standard deviation exceeds this (ms) reads as jittery, even at a tolerable median.</summary>
    public const double JitteryStdDevMs = 100;

    private readonly AlteTro.Networking.Connection _conn;
    private readonly LatencyHistogram _histogram = new();
    private readonly object _lock = new();

    /// <summary>Wraps a live connection and subscribes to its <see cref="AlteTro.Networking.Connection.LatencySampled"/> stream.</summary>
    public ConnectionQuality(AlteTro.Networking.Connection conn)
    {
        _conn = conn;
        _conn.LatencySampled += OnLatencySampled;
    }

    private void OnLatencySampled(object? sender, AlteTro.Networking.LatencySampledEventArgs e)
    {
        // Samples arrive on the connection's event thread, so histogram writes share this lock
        // with Summary.
        lock (_lock) _histogram.Add(e.RoundTrip.TotalMilliseconds);
    }

    /// <summary>Live status-bar readout: current round trip, its band, and whether the socket is downed.</summary>
    public LiveConnectionStatus Live()
    {
        var downed = _conn.State != AlteTro.Networking.ConnectionState.Open;

        // The worse of the last measured round trip and the age of the
        // unanswered ping, so a hung socket does not keep a healthy reading.
        var ms = (int)Math.Round(Math.Max(_conn.Latency.TotalMilliseconds, _conn.OutstandingPingAge.TotalMilliseconds));

        // A downed socket is unambiguously red regardless of the RTT number.
        var level = downed ? ConnectionQualityLevel.Red : Classify(ms);
        return new LiveConnectionStatus(ms, level, downed);
    }

    /// <summary>Current-session rollup: count, median/stddev/p95 of the samples, and the jittery flag.</summary>
    public ConnectionSessionSummary Summary()
    {
        lock (_lock)
        {
            var count = _histogram.Count;
            // With no samples yet the rollup reads Green with zeros. Display code keys off
            // SampleCount == 0 to show placeholders instead.
            if (count == 0)
                return new ConnectionSessionSummary(0, 0, 0, 0,
                    _conn.MissedPongs, ConnectionQualityLevel.Green, Jittery: false);

            var median = _histogram.Median;
            var stdDev = _histogram.StdDev;
            return new ConnectionSessionSummary(
                (int)count, median, stdDev, _histogram.P95,
                _conn.MissedPongs,
                Classify(median), Jittery: stdDev > JitteryStdDevMs);
        }
    }

    /// <summary>Maps an rtt in ms to its traffic-light band.</summary>
    public static ConnectionQualityLevel Classify(double ms) =>
        ms <= GreenMaxMs ? ConnectionQualityLevel.Green
        : ms <= YellowMaxMs ? ConnectionQualityLevel.Yellow
        : ConnectionQualityLevel.Red;

    /// <summary>Detaches from the connection's latency stream; does not close the connection (it is not owned here).</summary>
    public void Dispose()
    {
        // The connection outlives this object, so only the handler is removed. Without it the
        // connection would keep this instance alive and keep feeding it.
        _conn.LatencySampled -= OnLatencySampled;
    }
}

/// <summary>Pure display strings for the connection-stats line: a placeholder until measured.</summary>
public static class ConnectionStatsDisplay
{
    /// <summary>The rollup string before any RTT sample has completed.</summary>
    public const string Measuring = "Measuring…";

    /// <summary>The per-field placeholder before any RTT sample has completed.</summary>
    public const string NoValue = "—";

    /// <summary>Rollup details string: traffic-light level and steadiness.</summary>
    public static string Rollup(ConnectionSessionSummary s) =>
        s.SampleCount == 0 ? Measuring
        : $"{s.Level} · {(s.Jittery ? "Jittery" : "Steady")}";

    /// <summary>Median field, e.g. <c>"40 ms"</c>.</summary>
    public static string Median(ConnectionSessionSummary s) =>
        s.SampleCount == 0 ? NoValue : $"{s.MedianMs:0} ms";

    /// <summary>Jitter (stddev) field.</summary>
    public static string Jitter(ConnectionSessionSummary s) =>
        s.SampleCount == 0 ? NoValue : $"{s.StdDevMs:0} ms";

    /// <summary>P95 field.</summary>
    public static string P95(ConnectionSessionSummary s) =>
        s.SampleCount == 0 ? NoValue : $"{s.P95Ms:0} ms";
}
