namespace AlteTro.AssetArchive.Format;

/// <summary>
/// Magic numbers and sizes of the asset archive container.
/// </summary>
public static class Magic
{
    /// <summary>ASCII magic <c>"LRAR"</c> at header offset 0.</summary>
    public static System.ReadOnlySpan<byte> MagicBytes => "LRAR"u8;

    /// <summary>The one supported format version.</summary>
    public const ushort FormatVersion = 3;

    /// <summary>Size of the fixed header in bytes.</summary>
    public const int HeaderSize = 256;

    /// <summary>The Merkle LeafSize: 64 KiB. A per-archive constant, not a header field.</summary>
    public const int MerkleLeafSize = 64 * 1024;

    /// <summary>BLAKE3 digest length in bytes — every hash field in the format is 32 bytes.</summary>
    public const int HashLength = 32;

    /// <summary>Header offset of <c>indexHash</c> (the patch-graph edge field).</summary>
    public const int IndexHashOffset = 96;

    /// <summary>Header offset of the <c>archiveKind</c> discriminator.</summary>
    public const int ArchiveKindOffset = 128;

    /// <summary>Byte size of one blob-table row.</summary>
    public const int BlobRowSize = 48;

    /// <summary>Byte size of one entry-table row.</summary>
    public const int EntryRowSize = 20;

    /// <summary>The reserved sentinel value of a blob row's <c>uncompressedLength</c> field.</summary>
    public const uint UncompressedSentinel = 0;

    /// <summary>The minimum supported <c>contentVersion</c>.</summary>
    public const uint MinimumSupportedContentVersion = 5;
}
