/*
 * Classifies body animation kinds as spell casts through one extension method.
 */
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Assets;

public static class BodyAnimationKindExtensions
{
    /// <summary>
    /// Any kind other than these four returns false.
    /// </summary>
    public static bool IsSpellCast(this BodyAnimationKind kind) =>
        kind is BodyAnimationKind.Cast
            or BodyAnimationKind.CastLoop
            or BodyAnimationKind.HandsUp
            or BodyAnimationKind.Summon;
}
