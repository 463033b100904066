namespace AlteTro.Client.Core.Rendering;

public static class DyeRamp
{
    /// <summary>The mean colour of a dye ramp of packed RGB triples.</summary>
    public static (byte R, byte G, byte B) Average(IReadOnlyList<byte> ramp)
    {
        int n = ramp.Count / 3, r = 0, g = 0, b = 0;
        for (int i = 0; i < n * 3; i += 3)
        {
            r += ramp[i];
            g += ramp[i + 1];
            b += ramp[i + 2];
        }

        return n == 0 ? ((byte)0, (byte)0, (byte)0) : ((byte)(r / n), (byte)(g / n), (byte)(b / n));
    }
}
