/*
 * Sends a mail request through VerbRunner and turns the server's reply into a SendMailActionResult
 * that always carries a snapshot of the session's game state.
 */
namespace AlteTro.Client.Core.Actions;

using AlteTro.Networking.Protocol;

public static class SendMailAction
{
    /// <summary>
    /// The matcher returns null for every event except SendMailResult, and copies FailureReason
    /// only when Success is false. On rejection, a null CommandRejected leaves RejectReason null
    /// and RetryAfterMs zero.
    /// </summary>
    public static Task<SendMailActionResult> RunAsync(
        Session session,
        string toCharacter,
        string subject,
        string body,
        CancellationToken ct) =>
        VerbRunner.RunAsync(
            session,
            new ClientMessage { SendMail = new SendMail { ToCharacter = toCharacter, Subject = subject, Body = body } },
            verb: "send_mail",
            (evt, s) =>
                evt.PayloadCase != ServerEvent.PayloadOneofCase.SendMailResult ? null :
                new SendMailActionResult
                {
                    Success = evt.SendMailResult.Success,
                    FailureReason = evt.SendMailResult.Success ? null : evt.SendMailResult.FailureReason,
                    GameState = s.Snapshot(),
                },
            (s, cr) => new SendMailActionResult
            {
                Success = false,
                RejectReason = cr?.Reason,
                RejectDetail = VerbRunner.RejectDetail(cr),
                RetryAfterMs = cr?.RetryAfterMs ?? 0,
                GameState = s.Snapshot(),
            },
            ct);
}
