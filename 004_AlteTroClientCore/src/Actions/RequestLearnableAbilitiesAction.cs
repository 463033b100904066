using System.Threading;
using System.Threading.Tasks;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

/// <summary>
/// List abilities the character is eligible to learn right now. The reply is
/// one frame; we route through <see cref="VerbRunner"/> so the optional
/// request_id correlation works.
/// </summary>
public static class RequestLearnableAbilitiesAction
{
    public static Task<RequestLearnableAbilitiesActionResult> RunAsync(
        Session session,
        CancellationToken ct)
    {
        // Only a LearnableAbilitiesResponse completes the call; any other event makes the
        // predicate return null so waiting continues. A CommandRejected goes through
        // onRejected instead.
        return VerbRunner.RunAsync(
            session,
            new ClientMessage { RequestLearnableAbilities = new RequestLearnableAbilities() },
            verb: "request_learnable_abilities",
            onEvent: (evt, s) =>
                evt.PayloadCase == ServerEvent.PayloadOneofCase.LearnableAbilitiesResponse
                    ? new RequestLearnableAbilitiesActionResult
                    {
                        Success = true,
                        Abilities = evt.LearnableAbilitiesResponse,
                        GameState = s.Snapshot(),
                    }
                    : null,
            onRejected: (s, cr) => new RequestLearnableAbilitiesActionResult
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
/// Abilities is set only when Success is true; the reject fields only when it is false. GameState
/// is captured either way.
/// </summary>
public sealed class RequestLearnableAbilitiesActionResult
{
    public required bool Success { get; init; }
    public LearnableAbilitiesResponse? Abilities { get; init; }
    public CommandRejected.Types.Reason? RejectReason { get; init; }
    public string? RejectDetail { get; init; }
    public required GameState GameState { get; init; }
}
