namespace AlteTro.Client.Core;

/// <summary>Colour band of an effect's remaining time, from White (over a minute) down to Blue.</summary>
public enum StatusEffectBand
{
    White,
    Red,
    Orange,
    Yellow,
    Green,
    Blue,
}
