using System.Threading;
using System.Threading.Tasks;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

/// <summary>
/// Removed is true once any GroupChanged event is seen; the event is not checked against
/// targetSerial.
/// </summary>
public sealed class RemoveFromGroupActionResult
{
    public required bool Removed { get; init; }

    public CommandRejected.Types.Reason? RejectReason { get; init; }
    public string? RejectDetail { get; init; }

    public required GameState GameState { get; init; }
}

public static class RemoveFromGroupAction
{
    public static Task<RemoveFromGroupActionResult> RunAsync(
        Session session,
        uint targetSerial,
        CancellationToken ct)
    {
        return VerbRunner.RunAsync(
            session,
            new ClientMessage { RemoveFromGroup = new RemoveFromGroup { TargetSerial = targetSerial } },
            "remove-from-group",
            on: (ServerEvent evt, Session s) =>
                evt.PayloadCase != ServerEvent.PayloadOneofCase.GroupChanged ? null :
                    new RemoveFromGroupActionResult
                    {
                        Removed = true,
                        GameState = s.Snapshot(),
                    },
            rejected: (Session s, CommandRejected? cr) =>
                new RemoveFromGroupActionResult
                {
                    Removed = false,
                    RejectReason = cr?.Reason,RejectDetail = VerbRunner.RejectDetail(cr),
                    GameState = s.Snapshot(),
                },
            ct
        );
    }
}
