/*
 * Enumerates the three blending modes the working format can name.
 */
namespace AlteTro.Assets.WorkingFormat;

public enum BlendMode
{
    Normal,
    Additive,
    SelfAlpha,
}
