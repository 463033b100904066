namespace AlteTro.Client.Core.Actions;

/// <summary>The autopilot guards: whether an autopilot may start, and whether a movement lock disengages or pauses it.</summary>
public static class AutopilotPolicy
{
    /// <summary>True iff an autopilot may START: not while movement is locked and not while a modal turns the keyboard into dialog input.</summary>
    public static bool CanArm(bool movementLockedByEffect, bool modalOpen) =>
        !movementLockedByEffect && !modalOpen;

    /// <summary>True iff a path walk must stop and clear while movement is locked — a fresh move must start a new one (it does not resume after the lock lifts). Follow does not consult this — it PAUSES (<see cref="MustPause"/>) instead.</summary>
    public static bool MustDisengage(AutopilotKind kind, bool movementLockedByEffect) =>
        movementLockedByEffect && kind == AutopilotKind.PathWalk;

    /// <summary>True iff a follow must PAUSE while movement is locked, resuming by itself when the lock clears. A path walk DISENGAGES instead (<see cref="MustDisengage"/>).</summary>
    public static bool MustPause(AutopilotKind kind, bool movementLockedByEffect) =>
        movementLockedByEffect && kind == AutopilotKind.Follow;
}
