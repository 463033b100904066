using System.Buffers.Binary;
using System.IO;
using AlteTro.Assets.WorkingFormat;

namespace AlteTro.AssetArchive.Format;

/// <summary>
/// Pure encoder/decoder of the Index Blob: a 8-byte prefix, a dense,
/// ascending-payload-offset <c>blobCount × 48</c> B blob table, then an <c>entryCount × 20</c> B
/// entry table sorted by byte-wise unsigned comparison of the 16-byte encoded key. No I/O, no
/// encryption. Slice-based random access (<see cref="ReadLayout"/>, <see cref="ReadBlobRow"/>,
/// <see cref="EntryKey"/>, <see cref="FindOrdinal"/>) lets the reader probe a single entry's table
/// slot without materialising the whole table; <see cref="Decode"/> is built on those primitives.
/// </summary>
public static class IndexCodec
{
    /// <summary>Parsed base offsets of the Index Blob's two fixed-stride tables.</summary>
    /// <param name="BlobCount">Number of blob rows.</param>
    /// <param name="EntryCount">Number of entry rows.</param>
    /// <param name="BlobTableStart">Absolute Index-Blob offset of blob row 0 (always 8).</param>
    /// <param name="EntryTableStart">Absolute Index-Blob offset of entry row 0.</param>
    public readonly record struct TableLayout(
        int BlobCount, int EntryCount, int BlobTableStart, int EntryTableStart);

    /// <summary>Absolute Index-Blob offset of the blob table's first row (always 8).</summary>
    public const int BlobTableOffset = 8;

    /// <summary>
    /// Reads the 8-byte prefix, validates the exact total length, and returns the derived table
    /// bounds (blob table at offset 8; entry table directly after it). Never materialises rows.
    /// Throws <see cref="InvalidDataException"/> if the length does not match
    /// <c>8 + blobCount·48 + entryCount·20</c> exactly.
    /// </summary>
    public static TableLayout ReadLayout(ReadOnlySpan<byte> index)
    {
        // Without this check the two prefix reads below would run past the span; an empty or
        // 7-byte region is rejected here.
        if (index.Length < BlobTableOffset)
            throw new InvalidDataException("Index region too short for its prefix.");
        // A count above int.MaxValue throws OverflowException from the checked cast, not
        // InvalidDataException.
        int blobCount = checked((int)BinaryPrimitives.ReadUInt32LittleEndian(index));
        int entryCount = checked((int)BinaryPrimitives.ReadUInt32LittleEndian(index[4..]));
        // Computed in long so large counts cannot wrap before the comparison; e.g. 2 blobs and 3
        // entries need 8 + 96 + 60 = 164 bytes.
        long expected = BlobTableOffset + (long)blobCount * Magic.BlobRowSize
                                        + (long)entryCount * Magic.EntryRowSize;
        // An exact match rejects both truncated and padded blobs, so every later slice within the
        // counts stays in bounds.
        if (expected != index.Length)
            throw new InvalidDataException(
                $"Index length {index.Length} != expected {expected} " +
                $"(8 + {blobCount}·{Magic.BlobRowSize} + {entryCount}·{Magic.EntryRowSize}).");
        int blobTableStart = BlobTableOffset;
        // The length check has already bounded this sum by index.Length, so checked only guards a
        // layout built elsewhere.
        int entryTableStart = checked(blobTableStart + blobCount * Magic.BlobRowSize);
        return new TableLayout(blobCount, entryCount, blobTableStart, entryTableStart);
    }

    /// <summary>Decodes blob row <paramref name="ordinal"/> straight from its fixed-stride slice.</summary>
    public static BlobRow ReadBlobRow(ReadOnlySpan<byte> index, in TableLayout layout, int ordinal)
    {
        // The unsigned cast rejects negative ordinals with the same compare as ordinals past the
        // end.
        if ((uint)ordinal >= (uint)layout.BlobCount)
            throw new InvalidDataException(
                $"Blob ordinal {ordinal} out of range (blobCount {layout.BlobCount}).");
        // Row layout: payload offset (8), uncompressed length (4), compressed length (4), then the
        // 32-byte hash; e.g. ordinal 2 starts at 8 + 2·48 = 104.
        int o = checked(layout.BlobTableStart + ordinal * Magic.BlobRowSize);
        ReadOnlySpan<byte> s = index.Slice(o, Magic.BlobRowSize);
        return new BlobRow(
            BinaryPrimitives.ReadUInt64LittleEndian(s),
            BinaryPrimitives.ReadUInt32LittleEndian(s[8..]),
            BinaryPrimitives.ReadUInt32LittleEndian(s[12..]),
            s.Slice(16, Magic.HashLength).ToArray());
    }

    /// <summary>Zero-copy view of the 16-byte encoded key at entry-table row <paramref name="i"/>.</summary>
    public static ReadOnlySpan<byte> EntryKey(ReadOnlySpan<byte> index, in TableLayout layout, int i)
    {
        // No range check on i here; an out-of-range row surfaces as an exception from Slice.
        int o = checked(layout.EntryTableStart + i * Magic.EntryRowSize);
        return index.Slice(o, AssetKey.EncodedLength);
    }

    /// <summary>The blob ordinal stored at entry-table row <paramref name="i"/> (key offset 16).</summary>
    public static int EntryOrdinal(ReadOnlySpan<byte> index, in TableLayout layout, int i)
    {
        int o = checked(layout.EntryTableStart + i * Magic.EntryRowSize);
        // An ordinal above int.MaxValue throws OverflowException; range against blobCount is left
        // to callers.
        return checked((int)BinaryPrimitives.ReadUInt32LittleEndian(index.Slice(o + AssetKey.EncodedLength, 4)));
    }

    /// <summary>
    /// Binary-searches for <paramref name="key"/> (a 16-byte encoded key) over the sorted entry
    /// table and returns its blob ordinal, or <c>-1</c> if absent. Comparison is byte-wise
    /// unsigned, using the same .NET primitive-comparable ordering the table was sorted with.
    /// </summary>
    public static int FindOrdinal(ReadOnlySpan<byte> index, in TableLayout layout, ReadOnlySpan<byte> key)
    {
        // With zero entries hi is -1, so the loop never runs and the result is -1.
        int lo = 0, hi = layout.EntryCount - 1;
        while (lo <= hi)
        {
            // Written this way so lo + hi cannot overflow on large tables.
            int mid = lo + ((hi - lo) >> 1);
            // SequenceCompareTo on bytes is unsigned lexicographic, which must match the order
            // Encode's input was sorted in or lookups miss present keys.
            int cmp = EntryKey(index, layout, mid).SequenceCompareTo(key);
            // Duplicate keys are rejected by Decode, so the first match is the only one.
            if (cmp == 0) return EntryOrdinal(index, layout, mid);
            if (cmp < 0) lo = mid + 1; else hi = mid - 1;
        }
        return -1;
    }

    /// <summary>
    /// Decodes the prefix + blob table + entry table into rows with their parent-blob linkage and
    /// the unique-blob table (ordinal order). Throws <see cref="InvalidDataException"/> for a
    /// length mismatch, a zero-length blob row, a blob range beyond the payload region, a blob
    /// table not ascending by payload offset, an entry ordinal out of range, an unsorted entry
    /// table, or a duplicate key.
    /// </summary>
    public static (List<IndexEntry> Entries, List<UniqueBlob> Blobs) Decode(
        ReadOnlySpan<byte> index, ulong payloadLength)
    {
        TableLayout layout = ReadLayout(index);
        var blobs = new List<UniqueBlob>(layout.BlobCount);
        // Full row fields kept per ordinal so each entry can take its parent blob's lengths and hash.
        var rows = new BlobRow[layout.BlobCount];
        for (int o = 0; o < layout.BlobCount; o++)
        {
            BlobRow row = ReadBlobRow(index, layout, o);
            // Tests the compressed-length field; the uncompressed field may hold the reserved
            // sentinel 0.
            if (row.OnDiskLength == 0)
                throw new InvalidDataException(
                    $"Blob {o} is zero-length; zero-length blob prohibited (spec §7.2).");
            // Written as a subtraction after the first test so offset + length cannot wrap a
            // ulong.
            if (row.PayloadOffset > payloadLength
                || row.OnDiskLength > payloadLength - row.PayloadOffset)
                throw new InvalidDataException(
                    $"Blob {o} payload range [{row.PayloadOffset}, +{row.OnDiskLength}) exceeds " +
                    $"the payload region ({payloadLength} bytes).");
            // Equal offsets pass, so two rows may start at the same payload offset.
            if (o > 0 && row.PayloadOffset < rows[o - 1].PayloadOffset)
                throw new InvalidDataException(
                    $"Blob table not ascending by payload offset at ordinal {o} " +
                    $"({row.PayloadOffset} < {rows[o - 1].PayloadOffset}).");
            rows[o] = row;
            blobs.Add(new UniqueBlob(row.BlobHash, row.PayloadOffset, row.OnDiskLength));
        }

        var entries = new List<IndexEntry>(layout.EntryCount);
        // Null marks the first row, which has nothing to compare against.
        byte[]? prevKey = null;
        for (int i = 0; i < layout.EntryCount; i++)
        {
            ReadOnlySpan<byte> key16 = EntryKey(index, layout, i);
            if (prevKey is not null)
            {
                int cmp = prevKey.AsSpan().SequenceCompareTo(key16);
                // Equal keys are reported before ordering, so a duplicate never reads as unsorted.
                if (cmp == 0) throw new InvalidDataException("Index contains a duplicate key.");
                if (cmp > 0)
                    throw new InvalidDataException("Index entry table is not sorted by key bytes.");
            }
            // Copied because the next iteration's slice replaces key16.
            prevKey = key16.ToArray();

            int ordinal = EntryOrdinal(index, layout, i);
            // Checked before indexing rows, so a bad ordinal becomes InvalidDataException rather
            // than IndexOutOfRangeException.
            if ((uint)ordinal >= (uint)layout.BlobCount)
                throw new InvalidDataException(
                    $"Entry {i} references blob ordinal {ordinal} out of range " +
                    $"(blobCount {layout.BlobCount}).");
            BlobRow blob = rows[ordinal];
            AssetKey key = AssetKey.Decode(key16);
            // Several entries may share one ordinal; each gets its own copy of that blob's offset,
            // lengths and hash reference.
            entries.Add(new IndexEntry(key, blob.PayloadOffset, blob.UncompressedLength,
                blob.CompressedLength, blob.BlobHash));
        }
        return (entries, blobs);
    }

    /// <summary>
    /// Encodes the Index Blob. <paramref name="sortedEncodedKeys"/> must be the 16-byte encoded
    /// keys sorted by byte-wise unsigned comparison, each with its blob ordinal in
    /// <paramref name="blobOrdinalPerKey"/>; <paramref name="blobRows"/> is the
    /// ascending-payload-offset blob table the ordinals index into.
    /// </summary>
    public static byte[] Encode(
        IReadOnlyList<byte[]> sortedEncodedKeys,
        IReadOnlyList<int> blobOrdinalPerKey,
        IReadOnlyList<BlobRow> blobRows)
    {
        int blobCount = blobRows.Count;
        int entryCount = sortedEncodedKeys.Count;
        // Size uses int arithmetic, so very large counts can overflow here before the checked
        // casts below.
        byte[] buf = new byte[BlobTableOffset + blobCount * Magic.BlobRowSize + entryCount * Magic.EntryRowSize];
        System.Span<byte> s = buf.AsSpan();
        // Same prefix ReadLayout parses: blob count at 0, entry count at 4.
        BinaryPrimitives.WriteUInt32LittleEndian(s, checked((uint)blobCount));
        BinaryPrimitives.WriteUInt32LittleEndian(s[4..], checked((uint)entryCount));
        // Rows are written in list order; ascending offsets and sorted keys are the caller's duty
        // and are not checked here.
        int p = IndexCodec.BlobTableOffset;
        foreach (BlobRow row in blobRows)
        {
            System.Span<byte> r = s.Slice(p, Magic.BlobRowSize);
            BinaryPrimitives.WriteUInt64LittleEndian(r, row.PayloadOffset);
            BinaryPrimitives.WriteUInt32LittleEndian(r[8..], row.UncompressedLength);
            BinaryPrimitives.WriteUInt32LittleEndian(r[12..], row.CompressedLength);
            row.BlobHash.AsSpan().CopyTo(r.Slice(16, Magic.HashLength));
            p += Magic.BlobRowSize;
        }
        for (int i = 0; i < entryCount; i++)
        {
            System.Span<byte> r = s.Slice(p, Magic.EntryRowSize);
            // Only the first 16 bytes are copied; a shorter key throws, a longer one is truncated.
            sortedEncodedKeys[i].AsSpan(0, AssetKey.EncodedLength).CopyTo(r);
            // A negative ordinal throws OverflowException from the checked cast.
            BinaryPrimitives.WriteUInt32LittleEndian(r[AssetKey.EncodedLength..], checked((uint)blobOrdinalPerKey[i]));
            p += Magic.EntryRowSize;
        }
        return buf;
    }
}
