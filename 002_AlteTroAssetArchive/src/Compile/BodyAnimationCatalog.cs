using AlteTro.AssetArchive.Format;

namespace AlteTro.AssetArchive.Compile;

/// <summary>
/// The body poses the archive carries: the clip each is authored under in <c>sprite.json</c>
/// (the snake_case pose name, e.g. <c>two_hand_atk</c>) and the frame count per direction the client plays.
/// </summary>
internal static class BodyAnimationCatalog
{
    public sealed record Pose(BodyAnim Anim, int FramesPerDirection);

    public static readonly IReadOnlyList<Pose> AllPoses =
    [
        new(BodyAnim.Assail, 2), new(BodyAnim.WizardCast, 2), new(BodyAnim.PriestCast, 3), new(BodyAnim.PlayNotes, 3),
        new(BodyAnim.HandsUp, 2), new(BodyAnim.TwoHandAtk, 4), new(BodyAnim.JumpAttack, 3), new(BodyAnim.Swipe, 2),
        new(BodyAnim.HeavySwipe, 3), new(BodyAnim.Jump, 3), new(BodyAnim.Kick, 3), new(BodyAnim.Punch, 2),
        new(BodyAnim.RoundHouseKick, 4), new(BodyAnim.Stab, 2), new(BodyAnim.DoubleStab, 2), new(BodyAnim.BowShot, 4),
        new(BodyAnim.HeavyBowShot, 4), new(BodyAnim.LongBowShot, 4), new(BodyAnim.Summon, 4), new(BodyAnim.BlowKiss, 2),
        new(BodyAnim.Wave, 2),
    ];

    public static string ClipName(BodyAnim anim) => HudCompiler.PascalToSnake(anim.ToString());

    public static int FramesPerDirection(BodyAnim anim) =>
        AllPoses.FirstOrDefault(p => p.Anim == anim)?.FramesPerDirection ?? 0;
}
