/*
 * Defines immutable value records for a live connection readout and a summary of connection
 * statistics for a session.
 */
using System.Text.Json;

namespace AlteTro.Client.Core;

public readonly record struct LiveConnectionStatus(int DisplayMs, ConnectionQualityLevel Level, bool Reconnecting);

/// <summary>
/// As a record struct, two summaries are equal only when every field matches.
/// </summary>
public readonly record struct ConnectionSessionSummary(
    int SampleCount,
    double MedianMs,
    double StdDevMs,
    double P95Ms,
    long MissedPongs,
    ConnectionQualityLevel Level,
    bool Jittery);
