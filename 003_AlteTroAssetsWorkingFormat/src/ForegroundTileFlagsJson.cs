/*
 * Converts the foreground tile-flags sidecar to and from JSON, using the same serializer options
 * as TileAnimationJson. Serialize appends a newline. Deserialize turns bad JSON into
 * InvalidDataException and rejects a null document or a version other than the current one. It
 * also replaces an absent screen-blend list with an empty array, so callers never get null.
 */
using System.Text.Json;

namespace AlteTro.Assets.WorkingFormat;

/// <summary>Reads and writes the foreground tile-flags sidecar (tile-flags/foreground.json).</summary>
public static class ForegroundTileFlagsJson
{
    public static string Serialize(ForegroundTileFlagSet set) =>
        JsonSerializer.Serialize(set, TileAnimationJson.Options) + "\n";

    public static ForegroundTileFlagSet Deserialize(string json)
    {
        ForegroundTileFlagSet? set;
        try
        {
            set = JsonSerializer.Deserialize<ForegroundTileFlagSet>(json, TileAnimationJson.Options);
        }
        catch (JsonException e)
        {
            throw new InvalidDataException("tile-flags file is not valid JSON: " + e.Message, e);
        }

        // The JSON literal null deserializes to a null object rather than throwing, so it needs
        // this separate check.
        if (set is null)
            throw new InvalidDataException("tile-flags file deserialized to null (empty document?).");
        if (set.Version != ForegroundTileFlagSet.CurrentVersion)
            throw new InvalidDataException(
                $"tile-flags version {set.Version}; expected {ForegroundTileFlagSet.CurrentVersion}.");
        return set with { ScreenBlendTileIds = set.ScreenBlendTileIds ?? Array.Empty<int>() };
    }
}
