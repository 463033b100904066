using System;
using System.Buffers.Binary;
using System.IO;

namespace AlteTro.AssetArchive.Format;

/// <summary>
/// Deterministic serialisation of a map, the payload of a map blob.
///
/// <para>v2 layout (header, then the v1 tile table verbatim, then the lighting layer):</para>
/// <code>
/// u16 schemaVersion = 2        |  0..1
/// u32 width                   |  2..5
/// u32 height                  |  6..9
/// width*height * { u16 bg, u16 lfg, u16 rfg, u8 flags }   |  10..
/// ── lighting layer ──
/// u16 lightCount
/// lightCount * { u16 tileX, u16 tileY, f32 radiusTiles,
///                u8 colorR, u8 colorG, u8 colorB, f32 intensity, u8 flicker }
/// u16 wallCount
/// wallCount  * { u16 aX, u16 aY, u16 bX, u16 bY }
/// </code>
///
/// <para>Byte order is little-endian throughout. Tiles are stored in row-major order, 7 bytes each.</para>
///
/// <para><see cref="ReadFrom"/> accepts both versions: v1 leaves <see cref="Lights"/> and
/// <see cref="Walls"/> the empty defaults, v2 reads the lighting layer. Any other version
/// (including 0) throws, as does any trailing data after the last section.</para>
/// </summary>
public sealed record Map(
    int Width,
    int Height,
    MapTile[] Tiles,
    MapLight[] Lights,
    MapWall[] Walls)
{
    public const ushort SchemaVersion = 2;

    /// <summary>u16 tileX + u16 tileY + f32 radius + 3 × u8 colour + f32 intensity + u8 flicker = 16 bytes.</summary>
    private const int LightRecordBytes = 16;

    /// <summary>u16 + u16 + u16 + u16 = 8 bytes.</summary>
    private const int WallRecordBytes = 8;

    /// <summary>
    /// Convenience for the common case — a map with no lights and no directional walls.
    /// </summary>
    public Map(int Width, int Height, MapTile[] Tiles)
        : this(Width, Height, Tiles, Array.Empty<MapLight>(), Array.Empty<MapWall>())
    {
    }

    /// <summary>
    /// Records would otherwise compare the array fields by reference, so two separately loaded
    /// copies of the same map would be unequal; this compares contents instead.
    /// </summary>
    public bool Equals(Map? other)
    {
        if (other is null) return false;
        // SequenceEqual compares MapWall/MapLight by their own value Equals, not by reference
        // identity, so "the same lighting" holds element-for-element rather than being true
        // only if the two records happen to share the same array objects.
        return Width == other.Width
               && Height == other.Height
               && Tiles.AsSpan().SequenceEqual(other.Tiles)
               && Lights.AsSpan().SequenceEqual(other.Lights)
               && Walls.AsSpan().SequenceEqual(other.Walls);
    }

    /// <summary>
    /// Only the dimensions and array lengths are hashed. Maps that are equal always share these, so
    /// the hash stays consistent with Equals without walking every tile.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(
        Width, Height, Tiles.Length, Lights.Length, Walls.Length);

    /// <summary>Serialises the v2 layout that <see cref="ReadFrom"/> reads.</summary>
    public void WriteTo(Stream stream)
    {
        if (Tiles.Length != (long)Width * Height)
            throw new InvalidOperationException($"Map {Width}x{Height} has {Tiles.Length} tiles.");
        var buf = new byte[10 + Tiles.Length * 7 + 2 + Lights.Length * LightRecordBytes + 2 + Walls.Length * WallRecordBytes];
        var s = buf.AsSpan();
        BinaryPrimitives.WriteUInt16LittleEndian(s, SchemaVersion);
        BinaryPrimitives.WriteUInt32LittleEndian(s[2..], checked((uint)Width));
        BinaryPrimitives.WriteUInt32LittleEndian(s[6..], checked((uint)Height));
        var o = 10;
        foreach (var t in Tiles)
        {
            BinaryPrimitives.WriteUInt16LittleEndian(s[o..], t.Background);
            BinaryPrimitives.WriteUInt16LittleEndian(s[(o + 2)..], t.LeftForeground);
            BinaryPrimitives.WriteUInt16LittleEndian(s[(o + 4)..], t.RightForeground);
            s[o + 6] = t.Flags;
            o += 7;
        }
        BinaryPrimitives.WriteUInt16LittleEndian(s[o..], checked((ushort)Lights.Length));
        o += 2;
        foreach (var l in Lights)
        {
            BinaryPrimitives.WriteUInt16LittleEndian(s[o..], l.TileX);
            BinaryPrimitives.WriteUInt16LittleEndian(s[(o + 2)..], l.TileY);
            BinaryPrimitives.WriteSingleLittleEndian(s[(o + 4)..], l.RadiusTiles);
            s[o + 8] = l.ColorR;
            s[o + 9] = l.ColorG;
            s[o + 10] = l.ColorB;
            BinaryPrimitives.WriteSingleLittleEndian(s[(o + 11)..], l.Intensity);
            s[o + 15] = (byte)(l.Flicker ? 1 : 0);
            o += LightRecordBytes;
        }
        BinaryPrimitives.WriteUInt16LittleEndian(s[o..], checked((ushort)Walls.Length));
        o += 2;
        foreach (var w in Walls)
        {
            BinaryPrimitives.WriteUInt16LittleEndian(s[o..], w.Ax);
            BinaryPrimitives.WriteUInt16LittleEndian(s[(o + 2)..], w.Ay);
            BinaryPrimitives.WriteUInt16LittleEndian(s[(o + 4)..], w.Bx);
            BinaryPrimitives.WriteUInt16LittleEndian(s[(o + 6)..], w.By);
            o += WallRecordBytes;
        }
        stream.Write(buf);
    }

    /// <summary>
    /// Deserialises a <see cref="Map"/> payload from a read-only byte span. Read-only so a caller
    /// can hand this a slice of a larger block's payload without copy or mutation.
    /// </summary>
    public static Map ReadFrom(ReadOnlySpan<byte> src)
    {
        // The fixed header is 10 bytes: u16 schema, u32 width, u32 height.
        if (src.Length < 10)
            throw new InvalidDataException("Map payload header underflow.");

        var schema = BinaryPrimitives.ReadUInt16LittleEndian(src[0..2]);
        if (schema != 1 && schema != 2)
            throw new InvalidDataException($"Unsupported map blob schema {schema}.");

        // A width or height above int.MaxValue throws OverflowException here, not
        // InvalidDataException.
        var w = checked((int)BinaryPrimitives.ReadUInt32LittleEndian(src[2..6]));
        var h = checked((int)BinaryPrimitives.ReadUInt32LittleEndian(src[6..10]));
        // Count the tile bytes in a 64-bit intermediate and bound it by what is actually present
        // (at least 7 bytes per tile), so a fuzzed width*height cannot overflow the arithmetic
        // before the length check sees it.
        var tileCountL = (long)w * h;
        // Compare against the whole tiles the remaining bytes can hold. For example, 80 bytes
        // leave 70 for tiles, which is room for at most 10, so a 3x4 header is rejected.
        if (tileCountL > (src.Length - 10) / 7L)
            throw new InvalidDataException(
                $"Map payload length mismatch: header says {w}x{h} but the {src.Length - 10} bytes " +
                $"present cannot hold {tileCountL} tiles.");
        var expectedTiles = tileCountL * 7;

        // This cannot overflow, because the check above caps w*h at the payload length divided by
        // 7.
        var tiles = new MapTile[w * h];
        var rest = src[10..];
        for (var i = 0; i < tiles.Length; i++)
        {
            // Each tile takes 7 bytes, so tile 3 starts at offset 21 of the tile table, which is
            // byte 31 of the payload.
            var o = i * 7;
            tiles[i] = new MapTile(
                Background: BinaryPrimitives.ReadUInt16LittleEndian(rest[o..(o + 2)]),
                LeftForeground: BinaryPrimitives.ReadUInt16LittleEndian(rest[(o + 2)..(o + 4)]),
                RightForeground: BinaryPrimitives.ReadUInt16LittleEndian(rest[(o + 4)..(o + 6)]),
                Flags: rest[o + 6]);
        }

        // v1 blobs end right after the tile table. v2 blobs continue with the lighting layer and
        // must end exactly after it — anything longer or shorter is rejected.
        if (schema == 1)
        {
            // A v1 payload must end exactly at the tile table.
            if (src.Length - 10 != expectedTiles)
                throw new InvalidDataException(
                    $"v1 map payload has {src.Length - 10 - expectedTiles} trailing bytes after " +
                    $"{expectedTiles} tile bytes.");
            return new Map(w, h, tiles);
        }

        // The cast is safe because expectedTiles was bounded by rest.Length. Lights come before
        // walls, and each reader advances the shared cursor.
        var cursor = (int)expectedTiles;
        var lights = ReadLights(rest, ref cursor);
        var walls = ReadWalls(rest, ref cursor);
        if (cursor != rest.Length)
            throw new InvalidDataException(
                $"v2 map payload has {rest.Length - cursor} trailing bytes after the lighting layer.");
        return new Map(w, h, tiles, lights, walls);
    }

    private static MapLight[] ReadLights(ReadOnlySpan<byte> rest, ref int cursor)
    {
        // The u16 count itself must be present before anything is read.
        if (rest.Length - cursor < 2)
            throw new InvalidDataException("Map payload truncated before light count.");
        var lightCount = BinaryPrimitives.ReadUInt16LittleEndian(rest[cursor..(cursor + 2)]);
        cursor += 2;

        // The whole block is checked before the loop, so a truncated record throws
        // InvalidDataException rather than an out-of-range slice.
        var lightsNeeded = (long)lightCount * LightRecordBytes;
        if (rest.Length - cursor < lightsNeeded)
            throw new InvalidDataException(
                $"Map payload declares {lightCount} lights ({lightsNeeded} bytes) but only " +
                $"{rest.Length - cursor} bytes follow.");

        var lights = new MapLight[lightCount];
        for (var i = 0; i < lightCount; i++)
        {
            var o = cursor + i * LightRecordBytes;
            lights[i] = new MapLight(
                TileX: BinaryPrimitives.ReadUInt16LittleEndian(rest[o..(o + 2)]),
                TileY: BinaryPrimitives.ReadUInt16LittleEndian(rest[(o + 2)..(o + 4)]),
                RadiusTiles: BinaryPrimitives.ReadSingleLittleEndian(rest[(o + 4)..(o + 8)]),
                ColorR: rest[o + 8],
                ColorG: rest[o + 9],
                ColorB: rest[o + 10],
                Intensity: BinaryPrimitives.ReadSingleLittleEndian(rest[(o + 11)..(o + 15)]),
                Flicker: rest[o + 15] != 0);
        }
        // The loop indexed from the unchanged cursor, so the cursor moves past the block only now.
        cursor += (int)lightsNeeded;
        return lights;
    }

    private static MapWall[] ReadWalls(ReadOnlySpan<byte> rest, ref int cursor)
    {
        if (rest.Length - cursor < 2)
            throw new InvalidDataException("Map payload truncated before wall count.");
        var wallCount = BinaryPrimitives.ReadUInt16LittleEndian(rest[cursor..(cursor + 2)]);
        cursor += 2;

        var wallsNeeded = (long)wallCount * WallRecordBytes;
        if (rest.Length - cursor < wallsNeeded)
            throw new InvalidDataException(
                $"Map payload declares {wallCount} walls ({wallsNeeded} bytes) but only " +
                $"{rest.Length - cursor} bytes follow.");

        var walls = new MapWall[wallCount];
        for (var i = 0; i < wallCount; i++)
        {
            var o = cursor + i * WallRecordBytes;
            walls[i] = new MapWall(
                Ax: BinaryPrimitives.ReadUInt16LittleEndian(rest[o..(o + 2)]),
                Ay: BinaryPrimitives.ReadUInt16LittleEndian(rest[(o + 2)..(o + 4)]),
                Bx: BinaryPrimitives.ReadUInt16LittleEndian(rest[(o + 4)..(o + 6)]),
                By: BinaryPrimitives.ReadUInt16LittleEndian(rest[(o + 6)..(o + 8)]));
        }
        cursor += (int)wallsNeeded;
        return walls;
    }
}
