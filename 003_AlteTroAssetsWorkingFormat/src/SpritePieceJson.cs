/*
 * Writes a sprite manifest as JSON by hand, with a fixed key order, two-space indentation and one
 * frame or clip per line, and reads it back with System.Text.Json. Reading uses camelCase property
 * names and camelCase enum strings, which match what the writer emits, so a manifest round-trips.
 * Numbers go through the invariant culture. After reading, missing frame and clip arrays are
 * replaced with empty ones.
 */
using System.Globalization;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace AlteTro.Assets.WorkingFormat;

/// <summary>
/// Serializes a <see cref="SpritePieceManifest"/> as the sprite.json
/// inside a .sprite piece.
///
/// Layout is curated rather than pretty-printed: frames one per line,
/// clips one per line, because these files are committed to git and
/// reviewed as diffs — one frame or clip changing should be one line,
/// not an object unfolding.
/// </summary>
public static class SpritePieceJson {
    /// <summary>
    /// The reader tolerates comments and trailing commas. Passing false to the enum converter
    /// rejects numeric enum values, so enums must be written as names.
    /// </summary>
    private static JsonSerializerOptions CreateReadOptions() {
        return new JsonSerializerOptions {
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
            DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
            ReadCommentHandling = JsonCommentHandling.Skip,
            AllowTrailingCommas = true,
            Converters = { new JsonStringEnumConverter(JsonNamingPolicy.CamelCase, false) },
        };
    }
    /// <summary>
    /// A single reused options instance lets System.Text.Json cache its type metadata instead of
    /// rebuilding it on each call.
    /// </summary>
    private static readonly JsonSerializerOptions ReadOptions = CreateReadOptions();

    public static string Serialize(SpritePieceManifest manifest) {
        var sb = new StringBuilder();
        sb.Append("{\n");
        sb.Append("  \"version\": ").Append(Int(manifest.Version)).Append(",\n");
        // Canvas and atlas are written only when present, while dyeable and blendMode are always
        // written.
        if (manifest.Canvas is { } canvas)
            sb.Append("  \"canvas\": { \"width\": ").Append(Int(canvas.Width)).Append(", \"height\": ").Append(Int(canvas.Height)).Append(" },\n");
        sb.Append("  \"dyeable\": ").Append(manifest.Dyeable ? "true" : "false").Append(",\n");
        sb.Append("  \"blendMode\": ").Append(EnumText(manifest.BlendMode)).Append(",\n");
        if (manifest.Atlas is { } size)
            sb.Append("  \"atlas\": { \"width\": ").Append(Int(size.Width)).Append(", \"height\": ").Append(Int(size.Height)).Append(" },\n");
        // The comma follows frames because clips always comes after it. Clips is last, so it gets
        // none.
        AppendArray(sb, "frames", manifest.Frames, (s, frame) => AppendFrame(s, frame)); sb.Append(",\n");
        AppendArray(sb, "clips", manifest.Clips, (s, clip) => AppendClip(s, clip));
        sb.Append("\n}\n");
        return sb.ToString();
    }

    private static void AppendArray<T>(StringBuilder sb, string name, IReadOnlyList<T> items,
                                       Action<StringBuilder, T> append) {
        sb.Append("  \"").Append(name).Append("\": ");
        // An empty array stays on the key's line as [], so it never unfolds into an empty block.
        if (items.Count == 0) { sb.Append("[]"); return; }
        sb.Append("[\n");
        for (int i = 0; i < items.Count; i++) {
            sb.Append("    ");
            append(sb, items[i]);
            // The last element gets no trailing comma, keeping the output strict JSON even though
            // the reader would accept one.
            sb.Append(i == items.Count - 1 ? "\n" : ",\n");
        }
        sb.Append("  ]");
    }

    private static void AppendFrame(StringBuilder sb, SpriteFrame frame) {
        sb.Append("{\"index\":").Append(Int(frame.Index));
        sb.Append(",\"x\":").Append(Int(frame.X));
        sb.Append(",\"y\":").Append(Int(frame.Y));
        sb.Append(",\"width\":").Append(Int(frame.Width));
        sb.Append(",\"height\":").Append(Int(frame.Height));
        if (frame.PivotX is { } px)
            sb.Append(",\"pivotX\":").Append(Int(px));
        if (frame.PivotY is { } py)
            sb.Append(",\"pivotY\":").Append(Int(py));
        // atlasX is omitted when zero, and Pack always sets it to zero, so packed manifests never
        // carry this key.
        if (frame.AtlasX != 0)
            sb.Append(",\"atlasX\":").Append(Int(frame.AtlasX));
        // Empty frames have a null AtlasY, so their line lacks atlasY entirely.
        if (frame.AtlasY is { } ay)
            sb.Append(",\"atlasY\":").Append(Int(ay));
        if (frame.Masked)
            sb.Append(",\"masked\":true");
        sb.Append('}');
    }

    private static void AppendClip(StringBuilder sb, SpriteClip clip) {
        sb.Append("{\"name\":").Append(String(clip.Name));
        if (clip.Direction is { } direction)
            sb.Append(",\"direction\":").Append(EnumText(direction));
        sb.Append(",\"frames\":");
        AppendIntArray(sb, clip.Frames);
        if (clip.DurationsMs is { } durations) {
            sb.Append(",\"durationsMs\":");
            AppendIntArray(sb, durations);
        }
        sb.Append('}');
    }

    private static void AppendIntArray(StringBuilder sb, IReadOnlyList<int> values) {
        sb.Append('[');
        // With a null list the comparison against null is false, so the loop never runs and the
        // output is [].
        for (int i = 0; i < values?.Count; i++) {
            if (i > 0) sb.Append(',');
            sb.Append(Int(values[i]));
        }
        sb.Append(']');
    }

    private static string Int(int value) {
        return value.ToString(CultureInfo.InvariantCulture);
    }

    private static string String(string value) {
        // JsonEncodedText escapes quotes and control characters. A null name is written as a bare
        // JSON null rather than a string.
        return value is null ? "null" : $"\"{JsonEncodedText.Encode(value)}\"";
    }

    private static string EnumText<T>(T value) where T : struct, Enum {
        // The enum name is camel-cased to match the reader's converter. For example, a member
        // named SomeValue becomes "someValue".
        return "\"" + JsonNamingPolicy.CamelCase.ConvertName(value.ToString() ?? string.Empty) + "\"";
    }

    public static SpritePieceManifest Deserialize(string json) {
        SpritePieceManifest? manifest;
        // Parse errors are rewrapped as InvalidDataException, the same type the atlas code throws
        // for bad data.
        try { manifest = JsonSerializer.Deserialize<SpritePieceManifest>(json, ReadOptions); }
        catch (JsonException ex) { throw new InvalidDataException("sprite.json is not valid JSON: " + ex.Message, ex); }
        if (manifest is null) throw new InvalidDataException("sprite.json deserialized to null (empty document?).");
        // Null-coalescing here lets callers such as Pack and Slice iterate Frames and Clips
        // without null checks.
        return manifest with {
            Frames = manifest.Frames ?? Array.Empty<SpriteFrame>(),
            Clips = manifest.Clips ?? Array.Empty<SpriteClip>(),
        };
    }
}
