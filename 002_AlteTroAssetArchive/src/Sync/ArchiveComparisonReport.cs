using AlteTro.AssetArchive.Format;

namespace AlteTro.AssetArchive.Sync;

/// <summary>
/// Differences between two archives, quantified in bytes rather than file counts.
///
/// The byte totals matter more than the counts: a blob can be hundreds of megabytes, and a blob
/// shared by many files is exactly the cost a patch stream would pay once.
/// </summary>
public sealed record ArchiveComparisonReport(
	IReadOnlyList<UniqueBlob> OnlyInA,
	IReadOnlyList<UniqueBlob> OnlyInB,
	int SharedBlobCount,
	long BytesToReachBFromA,
	long BytesToReachAFromB);
