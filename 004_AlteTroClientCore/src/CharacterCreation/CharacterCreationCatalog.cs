/*
 * Fixed data for character creation: numbered hair-style lists per gender and a table of hair
 * colour options. Colours are shown through SwatchRgb, which takes a caller-supplied lookup so the
 * catalog itself holds no dye data. It prefers a resolved dye ramp and otherwise converts the
 * option's own 0..1 floats to bytes.
 */
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.CharacterCreation;

// Hair styles are a plain counting index sequence starting at 1.
public static class CharacterCreationCatalog
{
    private const int MaleHairStyleCount = 18;
    private const int FemaleHairStyleCount = 17;

    /// <summary>
    /// For a count of 18 this yields 1, 2, ..., 18. A count of 0 gives an empty array.
    /// </summary>
    private static ushort[] BuildStyleRange(int count) =>
        Enumerable.Range(1, count).Select(i => (ushort)i).ToArray();

    /// <summary>
    /// Built once when the class is first used; the male list has 18 entries and the female list
    /// 17.
    /// </summary>
    private static readonly ushort[] MaleHairStyles = BuildStyleRange(MaleHairStyleCount);

    private static readonly ushort[] FemaleHairStyles = BuildStyleRange(FemaleHairStyleCount);

    /// <summary>
    /// Entries are not sorted by their first argument (0 sits eighth), so list position and that
    /// number differ; don't index this list by it.
    /// </summary>
    public static IReadOnlyList<HairColorOption> HairColors { get; } =
    [
        new HairColorOption(5, "Teal", 0.22f, 0.71f, 0.63f),
        new HairColorOption(9, "Green", 0.00f, 0.58f, 0.00f),
        new HairColorOption(8, "Olive", 0.53f, 0.58f, 0.19f),
        new HairColorOption(4, "Yellow", 0.97f, 0.80f, 0.00f),
        new HairColorOption(10, "Pumpkin", 0.91f, 0.41f, 0.03f),
        new HairColorOption(2, "Apple", 0.88f, 0.25f, 0.41f),
        new HairColorOption(7, "Violet", 0.56f, 0.19f, 0.56f),
        new HairColorOption(0, "Default", 0.47f, 0.22f, 0.56f),
        new HairColorOption(13, "Navy", 0.19f, 0.19f, 0.50f),
        new HairColorOption(6, "Blue", 0.31f, 0.31f, 0.78f),
        new HairColorOption(12, "Gray", 0.38f, 0.38f, 0.47f),
        new HairColorOption(3, "Carrot", 0.63f, 0.25f, 0f),
        new HairColorOption(11, "Brown", 0.44f, 0.25f, 0.13f),
        new HairColorOption(1, "Black", 0.03f, 0.03f, 0.03f),
    ];

    /// <summary>
    /// Any gender value other than Female, not just Male, gets the male list.
    /// </summary>
    public static IReadOnlyList<ushort> HairStylesFor(Gender gender) =>
        gender == Gender.Female ? FemaleHairStyles : MaleHairStyles;

    // Prefers the average of the resolved dye ramp; falls back to the
    // option's own swatch colour.
    public static (byte R, byte G, byte B) SwatchRgb(
        HairColorOption option,
        Func<uint, IReadOnlyList<byte>?> resolveRamp)
    {
        ArgumentNullException.ThrowIfNull(option);
        ArgumentNullException.ThrowIfNull(resolveRamp);

        IReadOnlyList<byte>? ramp = resolveRamp(option.DisplayColorOrdinal);
        // A null ramp or one with fewer than 3 bytes is treated as unusable and drops to the
        // swatch floats.
        if (ramp is not null && ramp.Count >= 3)
        {
            return AlteTro.Client.Core.Rendering.DyeRamp.Average(ramp);
        }
        // Each float is scaled and rounded, e.g. 0.22 * 255 = 56.1 becomes 56. The clamp keeps
        // values outside 0..1 in byte range, e.g. 1.2 * 255 = 306 becomes 255.
        return (
            (byte)Math.Clamp((int)MathF.Round(option.SwatchR * 255f), 0, 255),
            (byte)Math.Clamp((int)MathF.Round(option.SwatchG * 255f), 0, 255),
            (byte)Math.Clamp((int)MathF.Round(option.SwatchB * 255f), 0, 255));
    }
}
