/*
 * Asks the server to raise one core stat and reports, through VerbRunner.RunAsync, whether a
 * RaiseStatResult or a rejection came back, with a session snapshot either way.
 */
using System.Threading;
using System.Threading.Tasks;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

/// <summary>
/// Raised is true once a RaiseStatResult event is seen, whatever its content.
/// </summary>
public sealed class RaiseStatActionResult
{
    public required bool Raised { get; init; }

    public CommandRejected.Types.Reason? RejectReason { get; init; }
    public string? RejectDetail { get; init; }

    public required GameState GameState { get; init; }
}

public static class RaiseStatAction
{
    public static Task<RaiseStatActionResult> RunAsync(
        Session session,
        CoreStat stat,
        CancellationToken ct)
    {
        // The result event's fields are not read: reaching RaiseStatResult is enough to set
        // Raised. Every other event returns null. The rejection path copies cr?.Reason, so the
        // reason is null when no CommandRejected is passed.
        return VerbRunner.RunAsync(
            session,
            new ClientMessage { RaiseStat = new RaiseStat { Stat = stat } },
            "raise-stat",
            onEvent: (ServerEvent evt, Session s) =>
                evt.PayloadCase != ServerEvent.PayloadOneofCase.RaiseStatResult ? null :
                    new RaiseStatActionResult
                    {
                        Raised = true,
                        GameState = s.Snapshot(),
                    },
            onRejected: (Session s, CommandRejected? cr) =>
                new RaiseStatActionResult
                {
                    Raised = false,
                    RejectReason = cr?.Reason,RejectDetail = VerbRunner.RejectDetail(cr),
                    GameState = s.Snapshot(),
                },
            ct
        );
    }
}
