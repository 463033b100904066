/*
 * Asks the server to delete a named character, optionally with an account token. It returns the
 * success flag and failure reason from the first delete-character result seen within ten seconds.
 */
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

public static class DeleteCharacterAction
{
    private static readonly TimeSpan TerminalTimeout = TimeSpan.FromSeconds(10);

    public static async Task<DeleteCharacterActionResult> RunAsync(
 Session session,
 string character,
 CancellationToken ct,
 string? accountToken = null)
    {
        // The subscription opens before the send so the reply cannot arrive unobserved, and it
        // closes when the method returns or throws.
        var (reader, sub) = session.Subscribe();
        using var _ = sub;

        var delete = new DeleteCharacter
        {
            CharacterName = character
        };
        if (!string.IsNullOrEmpty(accountToken))
            delete.AccountToken = new AccountTokenCredential { Token = accountToken };
        var requestId = session.NextRequestId();
        await session.SendAsync(new ClientMessage
        {
            RequestId = requestId,
            DeleteCharacter = delete
        }, ct);

        // Matching is by payload type alone, not by requestId, so any DeleteCharacterResult on the
        // stream ends the wait.
        var evt = await SessionEventStream.AwaitFirstAsync(
 reader,
 e => e.PayloadCase == ServerEvent.PayloadOneofCase.DeleteCharacterResult,
 TerminalTimeout,
 "delete-character",
 ct);
        var r = evt.DeleteCharacterResult;
        return new DeleteCharacterActionResult
        {
            Success = r.Success,
            FailureReason = r.FailureReason
        };
    }
}

public sealed class DeleteCharacterActionResult
{
    public required bool Success { get; init; }
    public DeleteCharacterResult.Types.FailureReason FailureReason { get; init; }
}
