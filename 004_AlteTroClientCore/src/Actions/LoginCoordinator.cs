using System;
using System.Threading;
using System.Threading.Tasks;

namespace AlteTro.Client.Core.Actions;

/// <summary>
/// Connect-then-login composed as ONE owner at a time: a failed attempt's
/// session is disposed INSIDE the coordinator, before it returns, so the
/// caller never holds a session it can not reuse.
/// </summary>
public static class LoginCoordinator
{
    /// <summary>
    /// Opens a session through <paramref name="connect"/>, runs
    /// <paramref name="login"/> against it, and DISPOSES the session when
    /// the exchange cannot establish one (failed result, timeout, cancel).
    /// A version rejection leaves the session to the caller.
    /// </summary>
    public static async Task<LoginActionResult> RunAsync(
        Func<CancellationToken, Task<Session>> connect,
        Func<Session, CancellationToken, Task<LoginActionResult>> login,
        Func<Task> disposeCurrent,
        CancellationToken ct)
    {
        // A failing connect propagates before any session exists, so there is nothing to dispose.
        var established = await connect(ct);
        LoginActionResult result;
        try
        {
            result = await login(established, ct);
        }
        catch
        {
            // Timeout/cancel/transport error: fold the session away so the
            // caller never holds it.
            try { await disposeCurrent(); }
            catch { }
            throw;
        }
        // A version-rejected session is kept so the caller can still read its recorded disconnect
        // reason.
        if (!result.Success && !result.VersionRejected)
        {
            // A failed login leaves a session that must not be reused.
            await disposeCurrent();
        }
        return result;
    }
}
