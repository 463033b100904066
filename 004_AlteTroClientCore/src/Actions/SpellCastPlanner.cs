using AlteTro.Client.Core;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

/// <summary>
/// Decides whether a spell <em>cast</em> can be launched from the
/// current snapshot <em>without</em> actually performing it, and — when
/// not — says why. A pure snapshot check: no async, no transport. A
/// pending spell lock is read straight off the slot
/// (<see cref="AbilitySlot.LockMessage"/>).
/// </summary>
public static class SpellCastPlanner
{
    /// <summary>
    /// Evaluate the current <paramref name="snapshot"/> against spell
    /// <paramref name="abilityId"/> without sending anything. Refuses when
    /// not logged in, when the spell is not in the snapshot, when the
    /// target type does not match, when the slot is locked, or while the
    /// spell is on cooldown.
    /// </summary>
    public static SpellCastPlan Plan(GameState snapshot, uint abilityId, SpellTargetType? requiredTargetType = null, bool requireLoggedIn = true)
    {
        // A null snapshot is reported as NotLoggedIn, even when the caller passed requireLoggedIn
        // false; passing false only skips the LoggedIn flag check.
        if (snapshot is null || (requireLoggedIn && !snapshot.LoggedIn))
        {
            return new SpellCastPlan(SpellCastRefusal.NotLoggedIn, string.Empty, 0, SpellTargetType.NoTarget, 0);
        }
        // Checks run in a fixed order, so only the first failing reason is reported. A spell that
        // is both locked and cooling down is reported as Locked.
        if (!snapshot.Spells.TryGetValue(abilityId, out AbilitySlot? slot))
        {
            // No snapshot slot for this id: refused without a name.
            return new SpellCastPlan(SpellCastRefusal.UnknownSpell, string.Empty, 0, SpellTargetType.NoTarget, 0);
        }
        // The target type is only compared when the caller names one; null accepts any target
        // type.
        if (requiredTargetType is { } required && slot.TargetType != required)
        {
            return new SpellCastPlan(SpellCastRefusal.WrongTargetType, slot.Name, slot.CastLines, slot.TargetType, slot.CooldownRemainingMs);
        }
        // A non-null lock message means the slot is locked, and its text is carried through as
        // LockDetail.
        string? lockMessage = slot.LockMessage();
        if (lockMessage is not null)
        {
            return new SpellCastPlan(SpellCastRefusal.Locked, slot.Name, slot.CastLines, slot.TargetType, slot.CooldownRemainingMs)
            {
                LockDetail = lockMessage,
            };
        }
        // Any remaining cooldown refuses the cast, and the remaining milliseconds go into the plan
        // so the caller can report how long to wait.
        if (slot.CooldownRemainingMs > 0)
        {
            return new SpellCastPlan(SpellCastRefusal.OnCooldown, slot.Name, slot.CastLines, slot.TargetType, slot.CooldownRemainingMs);
        }
        // The cooldown is written as 0 here because this branch is only reached when none remains.
        // PromptKind is only set on an accepted plan.
        return new SpellCastPlan(SpellCastRefusal.None, slot.Name, slot.CastLines, slot.TargetType, 0)
        {
            PromptKind = slot.PromptKind,
        };
    }

}
