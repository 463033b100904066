namespace AlteTro.Client.Core.UI;

/// <summary>Whether a stat's bonus over its base reads as good, bad or neither.</summary>
public enum StatDeltaSign
{
    Neutral,
    Good,
    Bad,
}
