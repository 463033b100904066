/*
 * Versioned list of screen-blend tile ids whose equality compares the version and the ids in
 * order.
 */
namespace AlteTro.Assets.WorkingFormat;

public sealed record ForegroundTileFlagSet(int Version, IReadOnlyList<int> ScreenBlendTileIds)
{
    public const int CurrentVersion = 1;

    public bool Equals(ForegroundTileFlagSet? other) =>
        other is not null
        && Version == other.Version
        && ScreenBlendTileIds.SequenceEqual(other.ScreenBlendTileIds);

    /// <summary>
    /// Hashes the id count rather than the ids, so equal sets get equal hashes.
    /// </summary>
    public override int GetHashCode() => HashCode.Combine(Version, ScreenBlendTileIds.Count);
}
