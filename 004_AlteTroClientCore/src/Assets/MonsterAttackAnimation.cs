/*
 * Maps a broadcast body animation kind to the monster attack clip to play.
 */
namespace AlteTro.Client.Core.Assets;

public static class MonsterAttackAnimation
{
    /// <summary>
    /// Only Kick and RoundHouseKick get alternate clips; any other kind falls back to Attack.
    /// </summary>
    public static MpfAnimationKind ForBodyAnimation(BodyAnimationKind kind) =>
        kind switch
        {
            BodyAnimationKind.Kick => MpfAnimationKind.Attack2,
            BodyAnimationKind.RoundHouseKick => MpfAnimationKind.Attack3,
            _ => MpfAnimationKind.Attack,
        };
}
