/*
 * Requests one mail folder's contents and wraps the server's answer in a
 * RequestMailboxActionResult, passing the request and two result factories to VerbRunner, which
 * sends it and waits.
 */
using System.Threading;
using System.Threading.Tasks;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

/// <summary>
/// Fetch the character's mailbox for the named folder. The wire already carries
/// the requested folder in <see cref="MailboxResponse.Folder"/>, so the rejection
/// shape doesn't need to echo the folder separately.
/// </summary>
public static class RequestMailboxAction
{
    public static Task<RequestMailboxActionResult> RunAsync(
        Session session,
        MailFolder folder,
        CancellationToken ct)
    {
        // Only a MailboxResponse payload builds a success result; every other event returns null
        // from onEvent. If cr is null on rejection, RejectReason is null and RejectDetail comes
        // from VerbRunner.RejectDetail.
        return VerbRunner.RunAsync(
            session,
            new ClientMessage { RequestMailbox = new RequestMailbox { Folder = folder } },
            verb: "request_mailbox",
            onEvent: (evt, s) =>
                evt.PayloadCase == ServerEvent.PayloadOneofCase.MailboxResponse
                    ? new RequestMailboxActionResult
                    {
                        Success = true,
                        Mailbox = evt.MailboxResponse,
                        GameState = s.Snapshot(),
                    }
                    : null,
            onRejected: (s, cr) => new RequestMailboxActionResult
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
/// Mailbox is set only on success, RejectReason and RejectDetail only on rejection; GameState is a
/// session snapshot taken in either case.
/// </summary>
public sealed class RequestMailboxActionResult
{
    public required bool Success { get; init; }
    public MailboxResponse? Mailbox { get; init; }
    public CommandRejected.Types.Reason? RejectReason { get; init; }
    public string? RejectDetail { get; init; }
    public required GameState GameState { get; init; }
}
