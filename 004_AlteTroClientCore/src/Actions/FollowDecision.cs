/*
 * Pairs a follow action kind with a direction, and provides shared instances for kinds that carry
 * no direction.
 */
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

public readonly record struct FollowDecision(FollowActionKind Kind, Direction Direction)
{
    /// <summary>
    /// Direction stays default here, and record equality compares both fields, so compare only Kind
    /// when the direction may differ.
    /// </summary>
    public static readonly FollowDecision Stop = new(FollowActionKind.Stop, default);
    public static readonly FollowDecision Unreachable = new(FollowActionKind.Unreachable, default);
    public static readonly FollowDecision Hold = new(FollowActionKind.Hold, default);
}
