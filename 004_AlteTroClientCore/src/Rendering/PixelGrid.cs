namespace AlteTro.Client.Core.Rendering;

public static class PixelGrid
{
    /// <summary>Snaps a world coordinate to the nearest screen pixel at <paramref name="zoom"/>.</summary>
    public static double Quantize(double value, double zoom) =>
        zoom <= 0 ? value : Math.Round(value * zoom) / zoom;
}
