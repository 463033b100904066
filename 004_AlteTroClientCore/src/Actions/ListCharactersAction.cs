using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

/// <summary>
/// The populated terminal result of a <c>ListCharacters</c> exchange: the
/// account's character roster.
/// </summary>
public sealed class ListCharactersActionResult
{
    public required bool Success { get; init; }

    /// <summary>
    /// Holds the server's reason only when Success is false; a version rejection leaves it at its
    /// default.
    /// </summary>
    public ListCharactersResult.Types.FailureReason FailureReason { get; init; }

    public bool VersionRejected { get; init; }

    /// <summary>
    /// Empty, never null, when there is no populated result.
    /// </summary>
    public IReadOnlyList<RosterEntry> Characters { get; init; } = Array.Empty<RosterEntry>();
}

/// <summary>
/// Runs the roster disclosure AGAINST A LIVE <see cref="Session"/>: sends
/// <c>ListCharacters</c> and waits — bounded — for the populated
/// <c>ListCharactersResult</c>, materialising it into a
/// <see cref="RosterEntry"/> list.
/// </summary>
public static class ListCharactersAction
{
    static readonly TimeSpan TerminalTimeout = TimeSpan.FromSeconds(10);
    static readonly TimeSpan SettleTimeout = TimeSpan.FromSeconds(1);

    /// <summary>
    /// True when the server closed the exchange because the client version
    /// is incompatible, so the attempt reports a coherent rejection rather
    /// than a generic failure.
    /// </summary>
    private static bool VersionRejected(Session session) =>
        session.Snapshot().DisconnectReason == "incompatible_client_version";

    /// <summary>
    /// Sends <c>ListCharacters</c> (carrying the token when given) and awaits
    /// the populated terminal event, mapping each summary into a
    /// <see cref="RosterEntry"/>.
    /// </summary>
    public static async Task<ListCharactersActionResult> RunAsync(
        Session session, CancellationToken ct, string? accountToken = null)
    {
        // Subscribing before the send means a result that arrives right after the send is not
        // missed; disposing the subscription on every exit path releases the reader.
        var (reader, sub) = session.Subscribe();
        using var _ = sub;

        var request = new ListCharacters();
        if (!string.IsNullOrEmpty(accountToken))
            request.AccountToken = new AccountTokenCredential { Token = accountToken };

        // The request id is taken from the session, but the terminal wait below matches on payload
        // case only, not on this id.
        uint requestId = session.NextRequestId();
        ServerEvent evt;
        try
        {
            await session.SendAsync(new ClientMessage
            {
                RequestId = requestId,
                ListCharacters = request
            }, ct);
            // Only a ListCharactersResult ends the wait. Other events on the stream are passed
            // over until the ten-second ceiling.
            evt = await SessionEventStream.AwaitFirstAsync(
                reader,
                e => e.PayloadCase == ServerEvent.PayloadOneofCase.ListCharactersResult,
                TerminalTimeout, "list-characters", ct);
        }
        catch (Exception) when (!ct.IsCancellationRequested)
        {
            // An incompatible version closes the connection with the standard
            // reason, and there may be no terminal result to wait for. Give the
            // close a moment to land, then report it as a version rejection
            // rather than a transport failure.
            await Task.WhenAny(reader.Completion, Task.Delay(SettleTimeout));
            // The version check runs only after the settle wait, so a close that lands within one
            // second is still reported as a rejection rather than rethrown.
            if (VersionRejected(session))
                return new ListCharactersActionResult { Success = false, VersionRejected = true };
            // Any other failure, including the timeout, propagates unchanged to the caller.
            throw;
        }

        var result = evt.ListCharactersResult;
        return new ListCharactersActionResult
        {
            Success = result.Success,
            FailureReason = result.FailureReason,
            Characters = result.Characters.Select(c => new RosterEntry
            {
                Name = c.Name,
                ClassName = c.ClassName,
                Level = c.Level,
                Display = c.Display,
                CurrentHp = c.CurrentHp,
                MaxHp = c.MaxHp,
                CurrentMp = c.CurrentMp,
                MaxMp = c.MaxMp,
                Str = c.StatStr,
                Int = c.StatInt,
                Wis = c.StatWis,
                Con = c.StatCon,
                Dex = c.StatDex,
                MapName = c.MapName,
                X = c.X,
                Y = c.Y,
                Specialization = c.Specialization,
                IsDead = c.IsDead,
                IsSkulled = c.IsSkulled,
                CreatedAtUnix = c.CreatedAtUnix,
                LastPlayedAtUnix = c.LastPlayedAtUnix,
                HairStyle = c.HairStyle,
                HairColor = c.HairColor
            }).ToList()
        };
    }
}
