using System.Threading;
using System.Threading.Tasks;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

/// <summary>
/// Fetch another player's bio. Reply arrives as a single
/// <see cref="ServerEvent.PayloadOneofCase.ProfileResponse"/>; success is the
/// ProfileResponse arrival, and an explicit rejection lands as a
/// <c>CommandRejected</c> envelope.
/// </summary>
public static class RequestProfileAction
{
    /// <param name="serial">
    /// The serial of the player whose bio to fetch; the wire only carries the
    /// numeric serial.
    /// </param>
    public static Task<RequestProfileActionResult> RunAsync(
        Session session,
        uint serial,
        CancellationToken ct)
    {
        // Any event other than ProfileResponse returns null so the runner keeps waiting rather
        // than failing.
        return VerbRunner.RunAsync(
            session,
            new ClientMessage { RequestProfile = new RequestProfile { Serial = serial } },
            verb: "request_profile",
            onEvent: (evt, s) =>
                evt.PayloadCase == ServerEvent.PayloadOneofCase.ProfileResponse
                    ? new RequestProfileActionResult
                    {
                        Success = true,
                        Profile = evt.ProfileResponse,
                        GameState = s.Snapshot(),
                    }
                    : null,
            onRejected: (s, cr) => new RequestProfileActionResult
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
/// Profile is set only on success; rejections fill RejectReason and RejectDetail, and cr may be
/// null, so RejectReason can stay null.
/// </summary>
public sealed class RequestProfileActionResult
{
    public required bool Success { get; init; }
    public ProfileResponse? Profile { get; init; }
    public CommandRejected.Types.Reason? RejectReason { get; init; }
    public string? RejectDetail { get; init; }
    public required GameState GameState { get; init; }
}
