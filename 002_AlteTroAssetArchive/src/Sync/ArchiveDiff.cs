using AlteTro.AssetArchive.Format;

namespace AlteTro.AssetArchive.Sync;

/// <summary>
/// Decides what a client needs to download to go from a locally held archive to a target one. The unit of decision is
/// the per-unique-blob content hash from the target's skeleton: for each blob, either the client's local
/// <paramref name="have"/> inventory already has bytes with the same hash and length (reuse), or it doesn't (fetch).
/// </summary>
public static class ArchiveDiff
{
    /// <param name="target">The desired archive's skeleton.</param>
    /// <param name="have">Everything the client already has locally, keyed by content hash.</param>
    public static ArchiveDiffPlan PlanUpdate(ArchiveSkeleton target, IBlobInventory have)
    {
        var toDownload = new List<MissingBlob>();
        var toReuse = new List<ReusableBlob>();

        // Every target blob ends up in exactly one of the two lists, in skeleton order.
        foreach (var unique in target.UniqueBlobs)
        {
            // A matching hash with a different length is not reused, so a truncated or differently
            // stored local copy is fetched again.
            if (have.TryGet(unique.BlobHash, out var source) && source.Length == unique.OnDiskLength)
                toReuse.Add(new ReusableBlob(unique.BlobHash, unique.PayloadOffset, unique.OnDiskLength, source));
            else
                toDownload.Add(new MissingBlob(unique.BlobHash, unique.PayloadOffset, unique.OnDiskLength));
        }

        // The target skeleton travels with the plan so callers can lay blobs out at their
        // PayloadOffset values.
        return new ArchiveDiffPlan(target, toDownload, toReuse);
    }
}
