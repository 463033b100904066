namespace AlteTro.Client.Core.UI;

/// <summary>
/// Whether a group member is still downed, and how the portrait cue for that state pulses.
/// </summary>
public static class ReapCue
{
    // Endpoints of the pulse, in seconds per cycle.
    public const float SlowestPeriodSecs = 1.25f;
    public const float FastestPeriodSecs = 0.45f;

    /// <summary>The skull effect that marks the member as downed, or null.</summary>
    public static GroupEffectSnapshot? Find(GroupMemberSnapshot member)
    {
        // The first skull effect wins if there are several.
        foreach (GroupEffectSnapshot e in member.Effects)
        {
            if (e.IsSkulled) return e;
        }
        return null;
    }

    /// <summary>
    /// Whether a member who is not a ghost still has part of the skull effect remaining.
    /// </summary>
    public static bool IsDowned(GroupMemberSnapshot member, ulong nowMs)
    {
        // A ghost never counts as downed, even with the skull effect still on it.
        if (member.IsGhost) return false;
        return Remaining(member, nowMs) > 0f;
    }

    /// <summary>
    /// How much of the skull effect is left, 1 fresh to 0 recovered, or 0 when the member
    /// carries no skull effect.
    /// </summary>
    public static float Remaining(GroupMemberSnapshot member, ulong nowMs)
    {
        GroupEffectSnapshot? skull = Find(member);
        return skull is null ? 0f : PartyEffectLedger.DrainFraction(skull, nowMs);
    }

    /// <summary>
    /// The flash period for a given remaining fraction, linear between the two endpoints.
    /// </summary>
    public static float PulsePeriodSecs(float remaining)
    {
        // Out-of-range fractions clamp to 0..1. For example 0.5 gives 0.45 + 0.8 * 0.5 = 0.85
        // seconds per cycle.
        float clamped = remaining > 0f ? remaining < 1f ? remaining : 1f : 0f;
        return FastestPeriodSecs + (SlowestPeriodSecs - FastestPeriodSecs) * clamped;
    }

    /// <summary>
    /// The number of flash cycles played at <paramref name="remaining"/> over
    /// <paramref name="windowSecs"/>; 0 when the window is not positive.
    /// </summary>
    public static float PulseCycles(float remaining, float windowSecs)
    {
        // A negated comparison so that a NaN window also returns 0.
        if (!(windowSecs > 0f)) return 0f;
        // Integrating the linearly shrinking period gives cycles as a log of the period ratio, so
        // the flash speeds up smoothly as the effect drains. At remaining 1 the period is 1.25 and
        // the log is 0, so the phase starts at the start of the greyed plateau.
        return (windowSecs / (SlowestPeriodSecs - FastestPeriodSecs)) * MathF.Log(SlowestPeriodSecs / PulsePeriodSecs(remaining));
    }

    /// <summary>
    /// The portrait's saturation, 0 greyed to 1 in colour, at
    /// <paramref name="remaining"/> of the window left; full colour when the window is
    /// not positive.
    /// </summary>
    public static float Pulse(float remaining, float windowSecs)
    {
        if (!(windowSecs > 0f)) return 1;
        // Only the fractional part of the cycle count is the phase.
        return PortraitSaturation(PulseCycles(remaining, windowSecs) % 1f);
    }

    /// <summary>
    /// The pulse waveform as a function of how far through its cycle it is.
    /// </summary>
    public static float PortraitSaturation(float phase)
    {
        // The portrait stays grey until 0.58, ramps to full colour at 0.72, then fades back to
        // grey by 1. For example phase 0.65 gives 0.5.
        float p = phase > 0f ? phase < 1f ? phase : 1f : 0f;
        const float knee = 0.58f; // where the plateau ends and the reveal begins
        const float edge = 0.72f; // and where the reveal peaks at full colour
        if (p < knee) return 0f;
        if (p < edge) return (p - knee) / (edge - knee);
        return 1f - (p - edge) / (1f - edge);
    }

    /// <summary>
    /// What to do when whether the member is downed changes, given whether it was.
    /// </summary>
    public static ReapTransition Transition(bool wasDowned, bool isDowned) => new()
    {
        RunFrameLoop = isDowned,
        ShowWash = isDowned,
        RestorePortraitColour = !isDowned,
        Repaint = wasDowned != isDowned,
    };
}
