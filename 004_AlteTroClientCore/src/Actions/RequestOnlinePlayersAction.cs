/*
 * Requests the list of players online and returns it, or the rejection, as a
 * RequestOnlinePlayersActionResult built by callbacks passed to VerbRunner.
 */
using System.Threading;
using System.Threading.Tasks;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

/// <summary>
/// Fetch the server's online player list. Single-frame reply.
/// </summary>
public static class RequestOnlinePlayersAction
{
    public static Task<RequestOnlinePlayersActionResult> RunAsync(
        Session session,
        CancellationToken ct)
    {
        // The verb name request_online_list goes alongside the message; an OnlinePlayersList event
        // yields Success true, and any other payload makes onEvent return null.
        return VerbRunner.RunAsync(
            session,
            new ClientMessage { RequestOnlineList = new RequestOnlineList() },
            verb: "request_online_list",
            onEvent: (evt, s) =>
                evt.PayloadCase == ServerEvent.PayloadOneofCase.OnlinePlayersList
                    ? new RequestOnlinePlayersActionResult
                    {
                        Success = true,
                        Players = evt.OnlinePlayersList,
                        GameState = s.Snapshot(),
                    }
                    : null,
            onRejected: (s, cr) => new RequestOnlinePlayersActionResult
            {
                Success = false,
                RejectReason = cr?.Reason,
                RejectDetail = VerbRunner.RejectDetail(cr),
                GameState = s.Snapshot(),
            },
            ct: ct);
    }
}

/// <summary>
/// Players is filled only when Success is true, and the reject fields only when it is false;
/// cr?.Reason leaves RejectReason null if the rejection object is null.
/// </summary>
public sealed class RequestOnlinePlayersActionResult
{
    public required bool Success { get; init; }
    public OnlinePlayersList? Players { get; init; }
    public CommandRejected.Types.Reason? RejectReason { get; init; }
    public string? RejectDetail { get; init; }
    public required GameState GameState { get; init; }
}
