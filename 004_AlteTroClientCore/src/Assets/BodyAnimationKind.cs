/*
 * Names the aisling body animations that can be requested by kind. The values are implicit, from
 * Assail = 0 to CastLoop = 22, so inserting or reordering a member shifts every later integer.
 */
namespace AlteTro.Client.Core.Assets;

/// <summary>An aisling body animation (attack, cast or pose).</summary>
public enum BodyAnimationKind
{
    Assail,
    WizardCast,
    PriestCast,
    PlayNotes,
    HandsUp,
    TwoHandAtk,
    JumpAttack,
    Swipe,
    HeavySwipe,
    Jump,
    Kick,
    Punch,
    RoundHouseKick,
    Stab,
    DoubleStab,
    BowShot,
    HeavyBowShot,
    LongBowShot,
    Summon,
    BlowKiss,
    Wave,
    Cast,
    CastLoop,
}
