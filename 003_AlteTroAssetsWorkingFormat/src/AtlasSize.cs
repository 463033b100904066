using System.Text.Json.Serialization;

namespace AlteTro.Assets.WorkingFormat;

/// <summary>
/// Represents dimensions of a texture atlas that all frames reference into.
/// </summary>
public sealed record AtlasSize(int Width, int Height)
{
}
