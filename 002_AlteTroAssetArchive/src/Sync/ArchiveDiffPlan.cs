using AlteTro.AssetArchive.Format;

namespace AlteTro.AssetArchive.Sync;

/// <summary>
/// What an installed copy has to do to become a particular target archive.
///
/// Missing is the heavy part, so it is byte-valued and exposable on its own. Reusable is the
/// upside: blobs the target needs that local files already hold.
/// </summary>
public sealed record ArchiveDiffPlan(
	ArchiveSkeleton Target,
	IReadOnlyList<MissingBlob> Missing,
	IReadOnlyList<ReusableBlob> Reusable)
{
	/// <summary>
	/// Widened to long because several uint lengths can exceed uint's range, e.g. two
	/// 3,000,000,000-byte blobs total 6,000,000,000. An empty list sums to 0.
	/// </summary>
	public long MissingBytes => Missing.Sum(m => (long)m.OnDiskLength);
	/// <summary>
	/// Same widening as MissingBytes.
	/// </summary>
	public long ReusableBytes => Reusable.Sum(r => (long)r.OnDiskLength);
}

/// <summary>A blob the target needs and nothing local is holding.</summary>
public readonly record struct MissingBlob(byte[] BlobHash, ulong TargetPayloadOffset, uint OnDiskLength);

/// <summary>A blob the target needs that a local file already holds.</summary>
public readonly record struct ReusableBlob(
	byte[] BlobHash, ulong TargetPayloadOffset, uint OnDiskLength, BlobSource Source);
