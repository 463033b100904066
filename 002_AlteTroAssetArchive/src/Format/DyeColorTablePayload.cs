using System;
using System.IO;

namespace AlteTro.AssetArchive.Format;

/// <summary>
/// Payload layout for <see cref="AssetKinds.DyeColorTable"/>.
/// Maps dye color indices (0..255) to a set of packed
/// RGB triples; lookups go through <see cref="TryGetEntry"/>.
///
/// Layout:
///   byte[0]    colorsPerEntry  (must be > 0; k triples per entry)
///   byte[1]    entryCount      (0..255)
///   bytes[2..] repeated per entry:
///                byte           colorIndex     (0..255)
///                byte[k*3]      packedRGB      (R,G,B per color, k =
///                                               colorsPerEntry)
///
/// An empty table (entryCount = 0) decodes cleanly.
/// </summary>
public sealed record DyeColorTablePayload(
    int ColorsPerEntry,
    DyeColorTableEntry[] Entries)
{
    /// <summary>Content equality across the entries array.</summary>
    public bool Equals(DyeColorTablePayload? other)
        => other is not null
        && ColorsPerEntry == other.ColorsPerEntry
        && Entries.AsSpan().SequenceEqual(other.Entries);

    /// <summary>
    /// Hashes only the entry count. Equal tables always share it, so this agrees with the
    /// content-based Equals.
    /// </summary>
    public override int GetHashCode()
        => HashCode.Combine(ColorsPerEntry, Entries.Length);

    /// <summary>
    /// O(1) lookup by color index. Returns null when the index isn't in
    /// the table.
    /// </summary>
    public byte[]? TryGetEntry(int colorIndex)
    {
        // The uint cast folds negative indices into the rejected range: -1 becomes 4294967295 and
        // returns null.
        if ((uint)colorIndex >= 256) return null;
        var idx = _byIndex is not null && ReferenceEquals(_indexedEntries, Entries)
            ? _byIndex
            : BuildIndex();
        // The array returned is the entry's own PackedRgb, not a copy.
        return idx[colorIndex];
    }

    // Lazy index built on first lookup (cheap; 256-element array).
    private byte[][]? _byIndex;

    // The Entries array the cached index was built from.
    private DyeColorTableEntry[]? _indexedEntries;

    private byte[][] BuildIndex()
    {
        // With duplicate color indices the later entry wins. Indices outside 0..255 are skipped.
        var entries = Entries;
        var arr = new byte[256][];
        foreach (var e in entries)
            if ((uint)e.ColorIndex < 256)
                arr[e.ColorIndex] = e.PackedRgb;
        _byIndex = arr;
        _indexedEntries = entries;
        return arr;
    }

    public void WriteTo(Stream stream)
    {
        // Both limits come from the one-byte header fields.
        if (ColorsPerEntry is <= 0 or > 255)
            throw new InvalidOperationException(
                $"DyeColorTablePayload.ColorsPerEntry must be 1..255; got {ColorsPerEntry}.");
        if (Entries.Length > 255)
            throw new InvalidOperationException(
                $"DyeColorTablePayload has {Entries.Length} entries; max is 255.");

        stream.WriteByte((byte)ColorsPerEntry);
        stream.WriteByte((byte)Entries.Length);
        int bytesPerEntryColors = ColorsPerEntry * 3;
        foreach (var e in Entries)
        {
            // Each entry is checked just before it is written. A bad entry therefore throws after
            // the header and any earlier entries are already on the stream.
            if (e.PackedRgb.Length != bytesPerEntryColors)
                throw new InvalidOperationException(
                    $"DyeColorTableEntry {e.ColorIndex}: packed RGB length {e.PackedRgb.Length} " +
                    $"doesn't match colorsPerEntry * 3 = {bytesPerEntryColors}.");
            if (e.ColorIndex is < 0 or > 255)
                throw new InvalidOperationException(
                    $"DyeColorTableEntry.ColorIndex must be 0..255; got {e.ColorIndex}.");
            stream.WriteByte((byte)e.ColorIndex);
            stream.Write(e.PackedRgb);
        }
    }

    public static DyeColorTablePayload ReadFrom(ReadOnlySpan<byte> src)
    {
        if (src.Length < 2)
            throw new InvalidDataException("DyeColorTablePayload header underflow.");

        byte colorsPerEntry = src[0];
        byte entryCount = src[1];
        if (colorsPerEntry == 0)
            throw new InvalidDataException("DyeColorTablePayload colorsPerEntry must be > 0.");

        int packedBytesPerEntry = colorsPerEntry * 3;
        // For example, colorsPerEntry 2 and entryCount 3 give 2 + 3 * (1 + 6) = 23 bytes. The
        // largest header, 255 and 255, needs 195,332 bytes, well within int.
        int expectedLen = 2 + entryCount * (1 + packedBytesPerEntry);
        if (src.Length != expectedLen)
            throw new InvalidDataException(
                $"DyeColorTablePayload length mismatch: header says {entryCount} entries × " +
                $"({colorsPerEntry} RGB triples) ({expectedLen} bytes), got {src.Length}.");

        var entries = new DyeColorTableEntry[entryCount];
        int p = 2;
        for (int i = 0; i < entryCount; i++)
        {
            // Duplicate color indices are accepted here, and TryGetEntry then returns the last
            // one.
            byte colorIdx = src[p++];
            var rgb = src.Slice(p, packedBytesPerEntry).ToArray();
            p += packedBytesPerEntry;
            entries[i] = new DyeColorTableEntry(colorIdx, rgb);
        }
        return new DyeColorTablePayload(colorsPerEntry, entries);
    }
}

/// <summary>One row in <see cref="DyeColorTablePayload"/>.</summary>
public sealed record DyeColorTableEntry(int ColorIndex, byte[] PackedRgb)
{
    public bool Equals(DyeColorTableEntry? other)
        => other is not null
        && ColorIndex == other.ColorIndex
        && PackedRgb.AsSpan().SequenceEqual(other.PackedRgb);

    public override int GetHashCode()
        => HashCode.Combine(ColorIndex, PackedRgb.Length);
}
