namespace AlteTro.Client.Core.Actions;

/// <summary>
/// A single thing the engine wants to do when the player is facing a monster:
/// auto-attack the current target or use a specific ability. The action
/// engine selects one Press per tick.
/// </summary>
public abstract record Press(uint TargetSerial);

/// <summary>
/// Auto-attack the current target. The session-tracked GameState.Target.Serial
/// is the natural target for this press, so <see cref="Press.TargetSerial"/>
/// is ignored here.
/// </summary>
public sealed record AssailPress() : Press(0);

/// <summary>
/// Use the ability identified by <c>AbilityId</c>.
/// </summary>
public sealed record SkillPress(uint AbilityId) : Press(0);
