namespace AlteTro.Client.Core.UI;

/// <summary>A colour with channels from 0 to 1.</summary>
public readonly record struct ElementRgb(float R, float G, float B);

public readonly record struct CurseMeterStyle(int FilledPips, ElementRgb Color);
