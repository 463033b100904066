using System;
using System.Threading;
using System.Threading.Tasks;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

/// <summary>
/// Reconnect without losing server state: given the resume context, open a
/// fresh session, install the resume context on it, hand it to <c>adopt</c>
/// (so a sink can be installed before any event flows), and issue
/// <c>Resume</c>. The caller owns connecting the transport and (on success)
/// tearing down the old session.
/// </summary>
public static class ResumeCoordinator
{
    /// <summary>
    /// Only a failure to open gives a null session; every other outcome returns the fresh session
    /// for the caller to adopt or dispose.
    /// </summary>
    public static async Task<ResumeHandoff> HandoffAsync(
        string resumeToken,
        ulong lastServerSeq,
        Func<CancellationToken, Task<Session>> openFresh,
        Action<Session> adopt,
        CancellationToken ct)
    {
        Session freshSession;
        try
        {
            freshSession = await openFresh(ct);
        }
        catch
        {
            return new ResumeHandoff(ResumeHandoffOutcome.TransportFailed, null, null);
        }

        // The context must be set before ResumeAction reads it, or the action would report
        // NoToken.
        freshSession.SetResumeContext(resumeToken, lastServerSeq);

        // Caller installs its sink here, before any server event (including a
        // replayed one) can be dispatched on the fresh session.
        adopt(freshSession);

        ResumeActionResult result;
        try
        {
            result = await ResumeAction.RunAsync(freshSession, ct);
        }
        catch (Exception ex)
        {
            // Sending the resume may throw when the transport disconnects
            // mid-send. Surface it as Rejected so the caller clears stale
            // token state and proceeds to fresh login.
            System.Console.Error.WriteLine(
                $"[ResumeCoordinator] resume send threw: {ex.GetType().Name}: {ex.Message}");
            return new ResumeHandoff(ResumeHandoffOutcome.Rejected, freshSession, null);
        }

        // NoToken and Timeout are folded into Rejected; the reason then stays at its default.
        return result.Outcome == ResumeOutcome.Accepted
            ? new ResumeHandoff(ResumeHandoffOutcome.Resumed, freshSession, null)
            : new ResumeHandoff(ResumeHandoffOutcome.Rejected, freshSession, result.RejectReason);
    }
}
