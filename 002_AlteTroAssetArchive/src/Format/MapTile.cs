using System;

namespace AlteTro.AssetArchive.Format;

/// <summary>
/// One map tile: background, left and right foreground graphics and a flag byte.
/// </summary>
public readonly record struct MapTile(ushort Background, ushort LeftForeground, ushort RightForeground, byte Flags)
{
    /// <summary>
    /// Flags is a bitmask: bit 0 marks a wall and bit 1 marks transparency. Any other bits read
    /// from a payload are kept in Flags.
    /// </summary>
    public const byte FlagWall = 1 << 0;
    public const byte FlagTransparent = 1 << 1;

    public bool IsWall => (Flags & FlagWall) != 0;
    public bool IsTransparent => (Flags & FlagTransparent) != 0;

    /// <summary>
    /// Builds a tile from its graphics and the flags this type knows about.
    /// </summary>
    public static MapTile Build(ushort bg, ushort lfg, ushort rfg, bool wall = false, bool transparent = false)
    {
        // Build only ever sets the two known bits.
        byte f = 0;
        if (wall) f |= FlagWall;
        if (transparent) f |= FlagTransparent;
        return new MapTile(bg, lfg, rfg, f);
    }
}
