namespace AlteTro.Client.Core.Rendering;

/// <summary>Which half of a map cell a foreground tile covers.</summary>
public enum ForegroundSide
{
    Left,
    Right,
}
