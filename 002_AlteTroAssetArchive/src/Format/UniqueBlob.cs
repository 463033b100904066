/*
 * Immutable value that groups a hash byte array with a 64-bit offset and a 32-bit length.
 */
namespace AlteTro.AssetArchive.Format
{
	public readonly record struct UniqueBlob(byte[] BlobHash, ulong PayloadOffset, uint OnDiskLength);
}
