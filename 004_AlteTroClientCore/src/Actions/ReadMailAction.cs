using System.Threading;
using System.Threading.Tasks;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

/// <summary>
/// The terminal result of a <c>ReadMail</c> exchange.
/// </summary>
public sealed class ReadMailActionResult
{
    public required bool Success { get; init; }

    /// <summary>
    /// Set only on success; null on a rejection.
    /// </summary>
    public ReadMailResponse? Message { get; init; }

    public CommandRejected.Types.Reason? RejectReason { get; init; }
    public string? RejectDetail { get; init; }

    /// <summary>
    /// The session state at the time of the result.
    /// </summary>
    public required GameState GameState { get; init; }
}

/// <summary>
/// Delivers one specific mail back to the caller.
/// </summary>
public static class ReadMailAction
{
    /// <summary>
    /// Sends the <c>ReadMail</c> and awaits the terminal response or
    /// <c>CommandRejected</c>.
    /// </summary>
    public static Task<ReadMailActionResult> RunAsync(
        Session session,
        ulong postId,
        MailFolder folder,
        CancellationToken ct)
    {
        // The post id is looked up within the given folder, so both are sent together.
        var message = new ClientMessage
        {
            ReadMail = new ReadMail
            {
                PostId = postId,
                Folder = folder
            }
        };

        return VerbRunner.RunAsync(
            session,
            message,
            "read_mail",
            onEvent: (ServerEvent evt, Session s) =>
                evt.PayloadCase != ServerEvent.PayloadOneofCase.ReadMailResponse ? null :
                    new ReadMailActionResult
                    {
                        Success = true,
                        Message = evt.ReadMailResponse,
                        GameState = s.Snapshot(),
                    },
            onRejected: (Session s, CommandRejected? cr) =>
                new ReadMailActionResult
                {
                    Success = false,
                    RejectReason = cr?.Reason,
                    RejectDetail = VerbRunner.RejectDetail(cr),
                    GameState = s.Snapshot(),
                },
            ct
        );
    }
}
