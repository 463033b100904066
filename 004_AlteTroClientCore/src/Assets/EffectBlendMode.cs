namespace AlteTro.Client.Core.Assets;

/// <summary>How an effect's frames blend onto the scene.</summary>
public enum EffectBlendMode : byte
{
    Normal,
    Additive,
    SelfAlpha,
}
