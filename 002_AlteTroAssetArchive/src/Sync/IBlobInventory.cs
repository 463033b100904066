namespace AlteTro.AssetArchive.Sync;

/// <summary>Where a blob's on-disk bytes can be read: a file and the absolute byte range in it.</summary>
public readonly record struct BlobSource(string FilePath, long Offset, int Length);

/// <summary>Answers whether a blob (by BLAKE3 hash) is already available locally.</summary>
public interface IBlobInventory
{
    bool TryGet(ReadOnlySpan<byte> blobHash, out BlobSource source);
}
