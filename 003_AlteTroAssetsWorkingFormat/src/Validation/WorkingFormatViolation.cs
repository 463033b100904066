namespace AlteTro.Assets.WorkingFormat.Validation;

/// <summary>One broken rule: its id, the manifest path it concerns, and a readable message.</summary>
public sealed record WorkingFormatViolation(string Rule, string Path, string Message);
