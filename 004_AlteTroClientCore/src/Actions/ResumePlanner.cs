using System;

namespace AlteTro.Client.Core.Actions;

/// <summary>
/// What the reconnecting-state observer should do with a disconnect. The
/// policy gates: (a) refuse <c>incompatible_client_version</c> up front,
/// (b) require a cached endpoint, (c) ask <see cref="ReconnectPolicy"/> about
/// budget + token presence. Anything else is <see cref="ResumeDecision.GiveUp"/>.
/// </summary>
public static class ResumePlanner
{
    /// <summary>
    /// Returns the next observer command, decided off the disconnect reason.
    /// </summary>
    public static ResumeDecision Decide(
        string disconnectReason,
        string? resumeToken,
        bool endpointKnown,
        DateTimeOffset disconnectedAt,
        DateTimeOffset now,
        TimeSpan? ttl = null)
    {
        // Checked first and compared exactly, so an outdated client is never retried even with a
        // token and an endpoint.
        if (string.Equals(disconnectReason, "incompatible_client_version", StringComparison.Ordinal))
        {
            return ResumeDecision.ClientOutdated;
        }
        // Without a cached endpoint there is nowhere to reconnect to.
        if (!endpointKnown)
        {
            return ResumeDecision.GiveUp;
        }
        // The policy decides on token presence and whether the disconnect is still within ttl.
        if (!ReconnectPolicy.ShouldAttemptResume(disconnectReason, resumeToken, disconnectedAt, now, ttl))
        {
            return ResumeDecision.GiveUp;
        }
        return ResumeDecision.Attempt;
    }
}
