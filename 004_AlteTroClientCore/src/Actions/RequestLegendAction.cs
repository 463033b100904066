/*
 * Asks the server for the legend tied to the given serial and turns the single reply into a result
 * object. RunAsync hands VerbRunner the request message, a verb name and two factories: one builds
 * a success result from a LegendResponse event, the other a failure result from a CommandRejected.
 */
using System.Threading;
using System.Threading.Tasks;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

public static class RequestLegendAction
{
    public static Task<RequestLegendActionResult> RunAsync(
        Session session,
        uint serial,
        CancellationToken ct)
    {
        // Any payload other than LegendResponse makes onEvent return null; a null rejection object
        // leaves RejectReason null too.
        return VerbRunner.RunAsync(
            session,
            new ClientMessage { RequestLegend = new RequestLegend { Serial = serial } },
            verb: "request_legend",
            onEvent: (evt, s) =>
                evt.PayloadCase == ServerEvent.PayloadOneofCase.LegendResponse
                    ? new RequestLegendActionResult
                    {
                        Success = true,
                        Legend = evt.LegendResponse,
                        GameState = s.Snapshot(),
                    }
                    : null,
            onRejected: (s, cr) => new RequestLegendActionResult
            {
                Success = false,
                RejectReason = cr?.Reason,
                RejectDetail = VerbRunner.RejectDetail(cr),
                GameState = s.Snapshot(),
            },
            ct: ct);
    }
}

public sealed class RequestLegendActionResult
{
    public required bool Success { get; init; }
    public LegendResponse? Legend { get; init; }
    public CommandRejected.Types.Reason? RejectReason { get; init; }
    public string? RejectDetail { get; init; }
    public required GameState GameState { get; init; }
}
