/*
 * Reads and writes tile-animation sets as camel-cased JSON indented by two spaces, with comments
 * and trailing commas tolerated on input. Deserialize turns a parse failure, a null document or a
 * version other than the current one into an InvalidDataException. It then swaps null animation
 * and tile-id arrays for empty ones, so callers need no null checks.
 */
using System.Text.Json;
using System.Text.Json.Serialization;

namespace AlteTro.Assets.WorkingFormat;

public static class TileAnimationJson
{
    internal static readonly JsonSerializerOptions Options = new JsonSerializerOptions
    {
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
        WriteIndented = true,
        IndentCharacter = ' ',
        IndentSize = 2,
        ReadCommentHandling = JsonCommentHandling.Skip,
        AllowTrailingCommas = true
    };

    /// <summary>
    /// Adds a trailing newline so a written file ends with one.
    /// </summary>
    public static string Serialize(TileAnimationSet set) =>
        JsonSerializer.Serialize(set, Options) + "\n";

    public static TileAnimationSet Deserialize(string json)
    {
        TileAnimationSet set;
        try
        {
            // A JSON literal null still yields null here despite the ! operator, and the check
            // below catches it.
            set = JsonSerializer.Deserialize<TileAnimationSet>(json, Options)!;
        }
        catch (JsonException e)
        {
            throw new InvalidDataException("tile-anim file is not valid JSON: " + e.Message, e);
        }

        if (set is null)
            throw new InvalidDataException("tile-anim file deserialized to null (empty document?).");
        if (set.Version != TileAnimationSet.CurrentVersion)
            throw new InvalidDataException(
                $"tile-anim version {set.Version}; expected {TileAnimationSet.CurrentVersion}.");

        // The set is rebuilt with with-expressions rather than changed in place, and each
        // animation with a missing tileIds gets an empty array.
        var animations = set.Animations ?? Array.Empty<TileAnimation>();

        return set with
        {
            Animations = animations.Select(a => a with { TileIds = a.TileIds ?? Array.Empty<int>() }).ToArray()
        };
    }
}
