/*
 * Immutable value result carrying an optional walk deadline, in milliseconds.
 */
namespace AlteTro.Client.Core.Rendering
{
public readonly record struct AnimReconcileResult(ulong? SelfWalkDeadlineMs);
}
