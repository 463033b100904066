namespace AlteTro.Launcher.Core;

/// <summary>A prepare-or-repair step failed in a way the caller can fork on through <see cref="Kind"/>.</summary>
public sealed class ContentPreparationException(string message, FailureKind kind, Exception? inner = null)
    : Exception(message, inner), IClassifiedFailure
{
    public FailureKind Kind { get; } = kind;
}
