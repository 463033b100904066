using System.Text.Json.Serialization;

namespace AlteTro.Assets.WorkingFormat;

/// <summary>
/// Represents the dimensions of a canvas or image source rectangle.
/// </summary>
public sealed record CanvasSize(int Width, int Height)
{
}
