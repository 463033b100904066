namespace AlteTro.AssetArchive.Sync;

/// <summary>
/// Holds several <see cref="IBlobInventory"/>s and delegates to the first one that has the hash. Useful for asking
/// "does the client have this blob anywhere locally" across several local sources at once.
/// </summary>
public sealed class CompositeBlobInventory : IBlobInventory
{
    private readonly IBlobInventory[] _sources;
    public CompositeBlobInventory(params IBlobInventory[] sources) => _sources = sources;

    public bool TryGet(ReadOnlySpan<byte> blobHash, out BlobSource source)
    {
        // Sources are asked in constructor order, so earlier sources win when several hold the
        // same hash.
        foreach (var s in _sources)
        {
            if (s.TryGet(blobHash, out source))
                return true;
        }
        // With no sources or no match, source is left at its default and the call reports false.
        source = default;
        return false;
    }
}
