namespace AlteTro.Launcher.Observables;

/// <summary>One system-check result as the settings view shows it; exactly one of the three flags is true.</summary>
public sealed record SystemCheckRow(string Title, string Detail, string StatusLabel, bool IsPassed, bool IsWarning, bool IsFailed);
