namespace AlteTro.Client.Core.Assets;

/// <summary>A monster sprite clip.</summary>
public enum MpfAnimationKind
{
    Standing,
    Walking,
    Attack,
    Attack2,
    Attack3,
}
