using System;
using System.Threading;
using System.Threading.Channels;
using System.Threading.Tasks;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

/// <summary>
/// The terminal result of a character-login exchange, delivered as the
/// returned value of <see cref="LoginAction.RunAsync"/> (the value-shaped
/// discipline — never a callback from the transport thread).
/// </summary>
public sealed class LoginActionResult
{
    public required bool Success { get; init; }

    public LoginResult.Types.FailureReason FailureReason { get; init; }

    public bool VersionRejected { get; init; }

    public required GameState GameState { get; init; }
}

/// <summary>
/// Runs a character login AGAINST A LIVE <see cref="Session"/>: sends
/// <c>CharacterLogin</c> carrying the credential, waits — bounded — for the
/// <c>LoginResult</c>, and on <c>success=true</c> for the session's own
/// <c>WorldState</c>.
/// </summary>
public static class LoginAction
{
    /// <summary>The wait for the login's terminal result.</summary>
    internal static readonly TimeSpan TerminalTimeout = TimeSpan.FromSeconds(15);

    /// <summary>
    /// How long a successful login waits for the session's own WorldState,
    /// after the login is acknowledged. A missing one is tolerated (the
    /// result is still the login's) rather than turning a successful login
    /// into an error.
    /// </summary>
    internal static readonly TimeSpan WorldStateGrace = TimeSpan.FromSeconds(1);

    /// <summary>
    /// True when the server closed the exchange because the client version
    /// is incompatible. A version rejection must not surface as a bare drop:
    /// it is coherent and reportable.
    /// </summary>
    private static bool VersionRejected(Session session) =>
        session.Snapshot().DisconnectReason == "incompatible_client_version";

    /// <summary>
    /// Sends the login and awaits the terminal <c>LoginResult</c>,
    /// delivering the established <see cref="GameState"/> on success.
    /// </summary>
    public static async Task<LoginActionResult> RunAsync(
        Session session, string character, string password, CancellationToken ct, string? accountToken = null)
    {
        // The subscription is taken before the send so the LoginResult cannot arrive unobserved.
        var (reader, sub) = session.Subscribe();
        using var _ = sub;

        var login = new CharacterLogin { CharacterName = character };
        // An empty password or token is left out of the message entirely instead of being sent as
        // an empty credential.
        if (!string.IsNullOrEmpty(password))
            login.Password = new PasswordCredential { Password = password };
        if (!string.IsNullOrEmpty(accountToken))
            login.AccountToken = new AccountTokenCredential { Token = accountToken };

        uint requestId = session.NextRequestId();
        // A send failure is outside the try below, so it propagates even when the version was
        // rejected.
        await session.SendAsync(new ClientMessage
        {
            RequestId = requestId,
            Login = login
        }, ct);

        ServerEvent terminal;
        try
        {
            terminal = await SessionEventStream.AwaitFirstAsync(
                reader,
                evt => evt.PayloadCase == ServerEvent.PayloadOneofCase.LoginResult,
                TerminalTimeout, "login", ct);
        }
        catch (ChannelClosedException) when (VersionRejected(session))
        {
            return new LoginActionResult { Success = false, VersionRejected = true, GameState = session.Snapshot() };
        }

        var result = terminal.LoginResult;
        if (!result.Success)
        {
            return new LoginActionResult
            {
                Success = false,
                FailureReason = result.FailureReason,
                GameState = session.Snapshot()
            };
        }

        // Login success: identity is fixed and the first WorldState arrives.
        try
        {
            // The WorldState wait uses the same reader, so an event that arrived while the
            // LoginResult was awaited is still seen here.
            await SessionEventStream.AwaitFirstAsync(
                reader,
                evt => evt.PayloadCase == ServerEvent.PayloadOneofCase.WorldState,
                WorldStateGrace, "login-worldstate", ct);
        }
        catch (TimeoutException)
        {
            // A WorldState missing within the grace is tolerated rather than
            // turning a successful login into an error.
        }

        return new LoginActionResult { Success = true, GameState = session.Snapshot() };
    }
}
