namespace AlteTro.Networking;

/// <summary>
/// On-the-wire pacing constants — immutable.
/// </summary>
public static class CombatPacing
{
    /// <summary>Per-key-kind cooldown (move and turn), milliseconds.</summary>
    public const int KeyGateMs = 100;

    /// <summary>Per-grid-line move/turn duration, milliseconds.</summary>
    public const int LineMs = 1000;

    /// <summary>
    /// Minimum spacing between client-local <c>UseSkillRequest</c> /
    /// <c>BeginChantRequest</c> sends (the post-<c>GameServerWindowInfo</c>
    /// challenge gate).
    /// </summary>
    public const int SpellCastGapMs = 300;
}
