using System;

namespace AlteTro.Client.Core.Actions;

/// <summary>
/// The logout loop's next step, decided from observable signals. The loop
/// is bounded by OBSERVED state and an overall ceiling, not a constant retry
/// count.
/// </summary>
public enum LogoutStep
{
    /// <summary>Send a Logout now: the untried session, or one reconnected meanwhile.</summary>
    Send,

    /// <summary>
    /// Wait while the link is reconnecting or settling, so a new Logout can
    /// ride the newly established connection.
    /// </summary>
    Wait,

    /// <summary>
    /// Stop: the loop's ceiling passed, or there is nothing left to wait for.
    /// </summary>
    GiveUp
}

/// <summary>
/// Pure, state-in-state-out decisions for the logout loop. No IO, no clock
/// embedded: the caller classifies its signals (reconnecting, settling, the
/// elapsed time) and feeds them in.
/// </summary>
public static class LogoutPlanner
{
    /// <summary>
    /// The loop's ceiling: past this much elapsed time the loop gives up.
    /// </summary>
    public static readonly TimeSpan MaxWait = TimeSpan.FromSeconds(60);

    /// <summary>
    /// How long to keep the Logout channel open after a refusal, so the
    /// session can settle.
    /// </summary>
    public static readonly TimeSpan SettleWindow = TimeSpan.FromSeconds(2);

    /// <summary>
    /// Next step from: whether a Logout has yet to be sent on the CURRENT
    /// session (a reconnected session has not); whether the link is
    /// reconnecting or settling; and the time elapsed in the loop.
    /// </summary>
    public static LogoutStep Decide(bool untriedSession, bool reconnecting, bool settling, TimeSpan elapsed,
        TimeSpan? maxWait = null)
    {
        // A send on an untried session comes before the ceiling check, so even a late reconnect
        // always gets one Logout.
        if (untriedSession) return LogoutStep.Send;
        // The ceiling is inclusive: at exactly 60 seconds the loop gives up, even while
        // reconnecting.
        if (elapsed >= (maxWait ?? MaxWait)) return LogoutStep.GiveUp;
        if (reconnecting || settling) return LogoutStep.Wait;
        // A tried session that is neither reconnecting nor settling has nothing left to wait for.
        return LogoutStep.GiveUp;
    }
}
