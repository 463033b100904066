/*
 * Holds a mask's size and slot bytes; two masks are equal when the dimensions and the bytes match
 * in order.
 */
namespace AlteTro.Assets.WorkingFormat;

public sealed record MaskImage(int Width, int Height, byte[] Slots)
{
    public bool Equals(MaskImage? other) =>
        other is not null
        && Width == other.Width
        && Height == other.Height
        && Slots.AsSpan().SequenceEqual(other.Slots);

    /// <summary>
    /// Hashes only the array length, not the slot contents.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(Width, Height, Slots.Length);
}
