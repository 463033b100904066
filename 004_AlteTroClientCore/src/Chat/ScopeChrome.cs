namespace AlteTro.Client.Core.Chat;

/// <summary>
/// Chrome (label/color/placeholder) for one chat scope.
/// </summary>
/// <param name="PillText">Scope label.</param>
/// <param name="PillColor">Color for the scope label.</param>
/// <param name="Placeholder">Placeholder string for the scope.</param>
public readonly record struct ScopeChrome(string PillText, string PillColor, string Placeholder);
