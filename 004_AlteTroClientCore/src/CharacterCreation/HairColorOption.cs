namespace AlteTro.Client.Core.CharacterCreation;

/// <summary>
/// One row in the character-creation hair-color picker.
/// </summary>
public sealed record HairColorOption(
    byte DisplayColorOrdinal,
    string DisplayName,
    float SwatchR,
    float SwatchG,
    float SwatchB);
