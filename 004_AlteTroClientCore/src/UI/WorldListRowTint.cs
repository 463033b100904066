/*
 * Tint categories for world list rows; Normal is value 0.
 */
namespace AlteTro.Client.Core.UI;

public enum WorldListRowTint
{
    Normal,
    InRange,
    Friend,
    Ignored,
    GameMaster,
}
