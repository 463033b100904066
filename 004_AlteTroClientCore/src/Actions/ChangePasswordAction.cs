using System.Threading.Channels;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

/// <summary>
/// <c>change-password</c>: send a <see cref="ChangePassword"/>
/// envelope to the gateway and park for its
/// <see cref="ChangePasswordResult"/>. The gateway checks
/// <paramref name="currentPassword"/> before writing
/// <paramref name="newPassword"/>.
/// </summary>
public static class ChangePasswordAction
{
    /// <summary>How long to wait for the gateway's answer.</summary>
    private static readonly TimeSpan TerminalTimeout = TimeSpan.FromSeconds(5);

    /// <summary>
    /// Runs one change-password round-trip. <paramref name="character"/> is the
    /// character whose password is changed.
    /// </summary>
    public static async Task<ChangePasswordActionResult> RunAsync(
        Session session,
        string character,
        string currentPassword,
        string newPassword,
        CancellationToken ct)
    {
        // Subscribe before sending so an answer that arrives quickly cannot be missed. Disposing
        // the subscription when the method leaves also covers the timeout and cancellation paths.
        var (reader, dispose) = session.Subscribe();
        using var _ = dispose;

        // The request id is set on the envelope, but the wait below matches only on the payload
        // kind, not on this id.
        var requestId = session.NextRequestId();
        await session.SendAsync(new ClientMessage
        {
            RequestId = requestId,
            ChangePassword = new Networking.Protocol.ChangePassword
            {
                CharacterName = character,
                CurrentPassword = currentPassword,
                NewPassword = newPassword,
            },
        }, ct);

        // Unsolicited events may interleave ahead of the answer; the first
        // ChangePasswordResult on the wire is the answer.
        var terminal = await SessionEventStream.AwaitFirstAsync(
            reader,
            static evt => evt.PayloadCase == ServerEvent.PayloadOneofCase.ChangePasswordResult,
            TerminalTimeout,
            label: "change-password",
            ct: ct);

        // A failed change still returns normally: Success is false and FailureReason carries the
        // gateway's code. Only a timeout or a cancellation leaves this method without a result.
        var result = terminal.ChangePasswordResult;
        return new ChangePasswordActionResult
        {
            Success = result.Success,
            FailureReason = result.FailureReason,
        };
    }
}

/// <summary>The projected terminal of a <c>change-password</c> round-trip.</summary>
public sealed class ChangePasswordActionResult
{
    /// <summary>
    /// True iff the gateway changed the password. False carries
    /// <see cref="FailureReason"/>.
    /// </summary>
    public required bool Success { get; init; }

    /// <summary>The refusal reason reported by the gateway.</summary>
    public ChangePasswordResult.Types.FailureReason FailureReason { get; init; }
}
