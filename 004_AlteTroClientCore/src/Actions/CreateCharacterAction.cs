/*
 * Sends a character-creation request with name, password, gender and hair settings, and optionally
 * an account token. It then waits up to ten seconds for the server's create-character result and
 * returns that result's success flag and failure reason.
 */
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

public static class CreateCharacterAction
{
    private static readonly TimeSpan TerminalTimeout = TimeSpan.FromSeconds(10);

    public static async Task<CreateCharacterActionResult> RunAsync(
 Session session,
 string character,
 string password,
 Gender gender,
 uint hairStyle,
 uint hairColor,
 CancellationToken ct,
 string? accountToken = null)
    {
        // Subscribing before the send means a fast reply cannot be missed; disposing sub when the
        // method exits, normally or by exception, ends the subscription.
        var (reader, sub) = session.Subscribe();
        using var _ = sub;

        var create = new CreateCharacter
        {
            CharacterName = character,
            Password = new PasswordCredential { Password = password },
            Gender = gender,
            HairStyle = hairStyle,
            HairColor = hairColor
        };
        // A null or empty token leaves AccountToken unset instead of sending an empty credential.
        if (!string.IsNullOrEmpty(accountToken))
            create.AccountToken = new AccountTokenCredential { Token = accountToken };
        var requestId = session.NextRequestId();
        await session.SendAsync(new ClientMessage { RequestId = requestId, CreateCharacter = create }, ct);

        // The first CreateCharacterResult on the stream ends the wait whatever request it answers,
        // since requestId is not compared; without one in ten seconds the await throws.
        var evt = await SessionEventStream.AwaitFirstAsync(
 reader,
 e => e.PayloadCase == ServerEvent.PayloadOneofCase.CreateCharacterResult,
 TerminalTimeout,
 "create-character",
 ct);
        var r = evt.CreateCharacterResult;
        return new CreateCharacterActionResult
        {
            Success = r.Success,
            FailureReason = r.FailureReason
        };
    }
}

public sealed class CreateCharacterActionResult
{
    public required bool Success { get; init; }
    public CreateCharacterResult.Types.FailureReason FailureReason { get; init; }
}
