using System;
using System.Text.Json.Serialization;

namespace AlteTro.Assets.WorkingFormat;

/// <summary>
/// A single sprite frame's pixel rectangle within its source image, plus optional pivot
/// and atlas placement metadata.
/// </summary>
public sealed record SpriteFrame(int Index, int X, int Y, int Width, int Height, int? PivotX = null, int? PivotY = null, int AtlasX = 0, int? AtlasY = null, bool Masked = false)
{
    /// <summary>
    /// Not serialized. Only a 0x0 rectangle is empty; zero width with nonzero height is not.
    /// </summary>
    [JsonIgnore]
    public bool IsEmpty => Width == 0 && Height == 0;

    /// <summary>Not serialized. True when the frame claims a region of the packed atlas.</summary>
    [JsonIgnore]
    public bool InAtlas => AtlasY is not null;
}
