using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

/// <summary><c>use-spell</c>: casts a spell on a target serial and/or tile and waits for <c>UseSpellResult</c>.</summary>
public static class UseSpellAction
{
    /// <summary>The target tile is sent only when both coordinates are given.</summary>
    public static Task<UseSpellActionResult> RunAsync(
        Session session, uint abilityId, uint targetSerial, int? targetX, int? targetY, string? promptData, CancellationToken ct)
    {
        var use = new UseSpell { AbilityId = abilityId, TargetSerial = targetSerial, PromptData = promptData ?? string.Empty };
        if (targetX is { } x && targetY is { } y)
            use.TargetPosition = new Position { X = x, Y = y };
        return VerbRunner.RunAsync(
            session,
            new ClientMessage { UseSpell = use },
            verb: "UseSpellResult",
            onEvent: static (evt, s) => evt.PayloadCase == ServerEvent.PayloadOneofCase.UseSpellResult
                ? new UseSpellActionResult { Cast = true, GameState = s.Snapshot() }
                : null,
            onRejected: static (s, cr) => new UseSpellActionResult
            {
                Cast = false,
                RejectReason = cr?.Reason,
                RejectDetail = VerbRunner.RejectDetail(cr),
                GameState = s.Snapshot(),
            },
            ct: ct);
    }
}

/// <summary>The outcome of a spell cast.</summary>
public sealed class UseSpellActionResult
{
    /// <summary>True when the gateway resolved the cast.</summary>
    public required bool Cast { get; init; }
    public CommandRejected.Types.Reason? RejectReason { get; init; }
    public string? RejectDetail { get; init; }
    public required GameState GameState { get; init; }
}
