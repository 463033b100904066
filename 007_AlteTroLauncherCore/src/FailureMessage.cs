namespace AlteTro.Launcher.Core;

/// <summary>The words a player sees for a failure: what happened, and what to do about it.</summary>
public sealed record FailureMessage(string Headline, string Guidance);
