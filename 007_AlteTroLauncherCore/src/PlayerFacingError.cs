using System.Security.Cryptography;

namespace AlteTro.Launcher.Core;

/// <summary>Identifies the call site a player-facing failure came from; it leads every reference.</summary>
public readonly record struct ErrorCode(string Value)
{
    public override string ToString() => Value;
}

/// <summary>One failure as the error dialog shows it. <see cref="Reference"/> is unique per event, so a
/// player's report can be matched to the log.</summary>
public sealed record PlayerFacingError(FailureKind Kind, ErrorCode Code, string Detail, bool Terminal)
{
    public string Reference { get; } = Code.Value + "-" + Convert.ToHexString(RandomNumberGenerator.GetBytes(3));

    /// <summary>A failure the caller has already graded. Only an ended session is terminal: nothing
    /// short of a restart and a new sign-in gets past it.</summary>
    public static PlayerFacingError Of(FailureKind kind, ErrorCode code, string detail)
        => new(kind, code, detail, kind == FailureKind.SessionExpired);

    /// <summary>An exception graded by <see cref="FailureClassifier"/>; the caller decides whether it ends the launcher.</summary>
    public static PlayerFacingError From(Exception ex, ErrorCode code, bool terminal)
        => new(FailureClassifier.Classify(ex), code, ex.GetType().Name + ": " + ex.Message, terminal);
}
