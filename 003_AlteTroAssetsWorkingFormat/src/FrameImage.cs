/*
 * Holds one frame's width, height and RGBA pixel bytes; two frames are equal when the sizes and
 * every byte match.
 */
namespace AlteTro.Assets.WorkingFormat;

public sealed record FrameImage(int Width, int Height, byte[] RgbaPixels)
{
    public bool Equals(FrameImage? other) =>
        other is not null
        && Width == other.Width
        && Height == other.Height
        && RgbaPixels.AsSpan().SequenceEqual(other.RgbaPixels);

    /// <summary>
    /// Hashes only the byte length, not the pixel contents.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(Width, Height, RgbaPixels.Length);
}
