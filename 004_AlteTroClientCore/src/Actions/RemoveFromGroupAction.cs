/*
 * Asks the server to remove the member with the given serial from the group and reports the
 * outcome through VerbRunner.RunAsync.
 */
using System.Threading;
using System.Threading.Tasks;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

public static class RemoveFromGroupAction
{
    public static Task<RemoveFromGroupActionResult> RunAsync(
        Session session,
        uint targetSerial,
        CancellationToken ct)
    {
        // Removed turns true on any RemoveFromGroupResult without reading its fields, and other
        // events return null. A rejection sets Removed false, with a reason that is null when cr
        // is null.
        return VerbRunner.RunAsync(
            session,
            new ClientMessage { RemoveFromGroup = new RemoveFromGroup { TargetSerial = targetSerial } },
            "remove-from-group",
            onEvent: (ServerEvent evt, Session s) =>
                evt.PayloadCase != ServerEvent.PayloadOneofCase.RemoveFromGroupResult ? null :
                    new RemoveFromGroupActionResult
                    {
                        Removed = true,
                        GameState = s.Snapshot(),
                    },
            onRejected: (Session s, CommandRejected? cr) =>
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
