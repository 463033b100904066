using System.Globalization;
using System.Text;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.Formats.Png;
using SixLabors.ImageSharp.PixelFormats;

namespace AlteTro.Assets.WorkingFormat;

/// <summary>
/// Disk-level view of a sprite piece. The manifest is JSON (<c>sprite.json</c>); the
/// art lives in two packed atlases — <c>frames.png</c> (RGBA8) and <c>masks.png</c>
/// (L8). An <i>exploded</i> piece additionally keeps its art as loose per-frame PNGs,
/// which <see cref="Repack"/> folds back into the atlases.
///
/// The packed form is the one that is loaded and checked:
///
/// <code>
/// Save(dir, Load(dir)) == dir
/// </code>
///
/// Packed form:
/// <code>
/// player/peasant/
/// ├── sprite.json        manifest
/// ├── frames.png         RGBA8 atlas           ← omitted when no frame has pixels
/// └── masks.png          L8 dye-mask atlas      ← omitted when there are no masks
/// </code>
///
/// Exploded form (<c>masks/</c> required for a dyeable manifest when repacking):
/// <code>
/// player/peasant/
/// ├── sprite.json
/// ├── frames/
/// │   ├── frame_000.png  RGBA8
/// │   └── …                one per non-empty frame[].index
/// └── masks/
///     └── frame_000.png  L8
/// </code>
///
/// <see cref="Explode"/> writes the loose images from the atlases and
/// <see cref="Repack"/> turns the loose images back into the packed form.
/// </summary>
public static class SpritePieceIO
{
    public const string ManifestFileName = "sprite.json";
    public const string FrameAtlasFileName = "frames.png";
    public const string MaskAtlasFileName = "masks.png";

    /// <summary>Directories of loose per-frame images (<b>exploded form</b> only).</summary>
    public const string LooseFramesDirName = "frames";
    public const string LooseMasksDirName = "masks";

    /// <summary>Zero-padded to three digits, so names sort in index order.</summary>
    public static string LooseFrameFileName(int index) => $"frame_{index:D3}.png";

    public static SpritePieceManifest LoadManifest(string pieceDir)
    {
        string path = Path.Combine(pieceDir, ManifestFileName);
        if (!File.Exists(path))
            throw new FileNotFoundException($"No {ManifestFileName} in '{pieceDir}'.", path);
        return SpritePieceJson.Deserialize(File.ReadAllText(path));
    }

    /// <summary>
    /// Loads a piece from its manifest and packed atlases, sliced along the manifest's
    /// own layout. Missing atlases read as absent art.
    /// </summary>
    public static SpritePiece Load(string pieceDir)
    {
        return LoadAtlas(pieceDir, LoadManifest(pieceDir));
    }

    /// <summary>
    /// Both packed atlases independently optional, so a piece without
    /// <c>masks.png</c> reads as fully undyed and one without <c>frames.png</c>
    /// reads as a metadata-only one.
    /// </summary>
    private static SpritePiece LoadAtlas(string pieceDir, SpritePieceManifest manifest)
    {
        var frameAtlas = ReadFrameAtlas(pieceDir);
        var maskAtlas = ReadMaskAtlas(pieceDir);
        // Slicing follows the manifest's layout, so the atlases are cut exactly as the manifest
        // places the frames.
        var (frames, masks) = SpritePieceAtlas.Slice(manifest, frameAtlas, maskAtlas);
        return new SpritePiece { Manifest = manifest, Frames = frames, Masks = masks };
    }

    /// <summary>
    /// Reads, for every non-empty frame, its loose frame PNG and loose mask PNG where
    /// each exists.
    /// </summary>
    private static SpritePiece LoadLoose(string pieceDir, SpritePieceManifest manifest)
    {
        var frames = new Dictionary<int, FrameImage>();
        var masks = new Dictionary<int, MaskImage>();
        foreach (var frame in manifest.Frames)
        {
            if (frame.IsEmpty)
                continue;
            string file = LooseFrameFileName(frame.Index);
            string framePath = Path.Combine(pieceDir, LooseFramesDirName, file);
            // A missing loose frame file is not an error. That frame is simply absent from the
            // dictionary passed to Save.
            if (File.Exists(framePath))
                frames[frame.Index] = LoadFrameImage(framePath);
            string maskPath = Path.Combine(pieceDir, LooseMasksDirName, file);
            if (File.Exists(maskPath))
                masks[frame.Index] = LoadMaskImage(maskPath);
        }
        return new SpritePiece { Manifest = manifest, Frames = frames, Masks = masks };
    }

    /// <summary><c>null</c> means no <c>frames.png</c> — a valid, all-empty piece.</summary>
    internal static FrameImage? ReadFrameAtlas(string pieceDir)
    {
        string path = Path.Combine(pieceDir, FrameAtlasFileName);
        return File.Exists(path) ? LoadFrameImage(path) : null;
    }

    internal static MaskImage? ReadMaskAtlas(string pieceDir)
    {
        string path = Path.Combine(pieceDir, MaskAtlasFileName);
        return File.Exists(path) ? LoadMaskImage(path) : null;
    }

    /// <summary>
    /// Writes the packed form: manifest plus present atlases, stale atlases deleted,
    /// and any <c>frames/</c> / <c>masks/</c> directory an exploded form left behind
    /// removed too, so the directory holds the packed form only.
    /// </summary>
    public static void Save(string pieceDir, SpritePiece piece)
    {
        // This is a no-op when the directory already exists.
        Directory.CreateDirectory(pieceDir);
        foreach (var (name, bytes) in Render(piece))
            WriteOrDelete(Path.Combine(pieceDir, name), bytes);
        // The loose directories are removed only after every packed file is written. If a write
        // throws, the exploded data is still on disk.
        DeleteDirectory(Path.Combine(pieceDir, LooseFramesDirName));
        DeleteDirectory(Path.Combine(pieceDir, LooseMasksDirName));
    }

    /// <summary>
    /// Writes a piece back in packed form. Without loose directories the atlases are
    /// simply re-rendered; with them, the loose PNGs are read and packed, and the loose
    /// directories removed.
    ///
    /// Two faults fail the repack: a loose <c>masks/</c> next to no <c>frames/</c>
    /// (the atlas would be read and the loose masks discarded) and a dyeable manifest
    /// whose exploded form has no <c>masks/</c> (every dye mask would be dropped).
    ///
    /// It also fails when a loose file matches no non-empty <c>frames[]</c> entry,
    /// since repacking would otherwise delete it.
    /// </summary>
    public static void Repack(string pieceDir)
    {
        var manifest = LoadManifest(pieceDir);
        string framesDir = Path.Combine(pieceDir, LooseFramesDirName);
        string masksDir = Path.Combine(pieceDir, LooseMasksDirName);
        bool looseFrames = Directory.Exists(framesDir);
        bool looseMasks = Directory.Exists(masksDir);
        if (!looseFrames && !looseMasks)
        {
            // With nothing loose, the atlases are re-rendered through Pack, which normalises the
            // manifest and the atlas bytes.
            Save(pieceDir, LoadAtlas(pieceDir, manifest));
            return;
        }
        if (!looseFrames)
            throw new InvalidDataException(
                $"'{pieceDir}' has a loose '{LooseMasksDirName}/' but no '{LooseFramesDirName}/'. " +
                $"Repacking would read the atlas and discard the loose masks; explode the piece again, or delete the stray directory.");
        if (manifest.Dyeable && !looseMasks)
            throw new InvalidDataException(
                $"'{pieceDir}' is dyeable but its exploded form has no '{LooseMasksDirName}/'. " +
                $"Repacking would drop every dye mask; restore the directory, or set \"dyeable\": false if the piece really is undyed now.");
        // This must run before Save, because Save deletes both loose directories along with any
        // file this check would reject.
        RejectOrphanedLooseFiles(pieceDir, manifest);
        Save(pieceDir, LoadLoose(pieceDir, manifest));
    }

    /// <summary>
    /// Throws for any loose <c>frame_*.png</c> in <c>frames/</c> or <c>masks/</c> whose
    /// name is not a canonical frame name or whose index has no non-empty
    /// <c>frames[]</c> entry.
    /// </summary>
    private static void RejectOrphanedLooseFiles(string pieceDir, SpritePieceManifest manifest)
    {
        // Empty frames are left out, so a loose file for an empty frame's index is treated as
        // orphaned.
        var declared = manifest.Frames.Where(f => !f.IsEmpty).Select(f => f.Index).ToHashSet();
        foreach (string dirName in new[] { LooseFramesDirName, LooseMasksDirName })
        {
            string dir = Path.Combine(pieceDir, dirName);
            if (!Directory.Exists(dir))
                continue;
            // Ordinal ordering makes the first offending file, and so the error message, the same
            // on every platform.
            foreach (string path in Directory.EnumerateFiles(dir, "frame_*.png").Order(StringComparer.Ordinal))
            {
                string file = Path.GetFileName(path);
                if (!TryParseFrameIndex(file, out int index) || !declared.Contains(index))
                    throw new InvalidDataException(
                        $"'{dirName}/{file}' in '{pieceDir}' matches no non-empty frame in {ManifestFileName}. " +
                        $"Repacking would delete it; add its frames[] entry (and a clip, for a new animation), or remove the file.");
            }
        }
    }

    /// <summary>
    /// Writes the loose per-frame PNGs of a packed piece into <c>frames/</c> and
    /// <c>masks/</c>; a directory with nothing to hold is removed. The manifest and
    /// atlases are left as they are.
    /// </summary>
    public static void Explode(string pieceDir)
    {
        var piece = Load(pieceDir);
        WriteImageDir(Path.Combine(pieceDir, LooseFramesDirName), piece.Frames.Keys,
            index => EncodeFrame(piece.Frames[index]!));
        WriteImageDir(Path.Combine(pieceDir, LooseMasksDirName), piece.Masks.Keys,
            index => EncodeMask(piece.Masks[index]!));
    }

    /// <summary>
    /// Every file a piece must contain, as (relative path, bytes) pairs; <c>null</c>
    /// bytes marks a file that must be ABSENT. Pure. The packed form:
    /// <see cref="SpritePieceAtlas.Pack"/> then each atlas written — RGBA8 frames,
    /// L8 masks.
    /// </summary>
    public static IReadOnlyList<(string FileName, byte[]? Bytes)> Render(SpritePiece piece)
    {
        // The manifest written is the one Pack returns, so sprite.json describes the layout of the
        // atlases written beside it.
        var packed = SpritePieceAtlas.Pack(piece);
        return
        [
            (ManifestFileName, Encoding.UTF8.GetBytes(SpritePieceJson.Serialize(packed.Manifest))),
            (FrameAtlasFileName, packed.Frames == null ? null : EncodeFrame(packed.Frames)),
            (MaskAtlasFileName, packed.Masks == null ? null : EncodeMask(packed.Masks)),
        ];
    }

    /// <summary>
    /// True when the directory already holds the canonical packed bytes; a directory
    /// with loose <c>frames/</c> or <c>masks/</c> is never canonical.
    /// </summary>
    public static bool Canonical(string pieceDir)
    {
        // The manifest is loaded first, so a missing sprite.json throws even when loose
        // directories are present.
        var manifest = LoadManifest(pieceDir);
        if (Directory.Exists(Path.Combine(pieceDir, LooseFramesDirName)))
            return false;
        if (Directory.Exists(Path.Combine(pieceDir, LooseMasksDirName)))
            return false;
        foreach (var (name, bytes) in Render(LoadAtlas(pieceDir, manifest)))
        {
            string path = Path.Combine(pieceDir, name);
            if (bytes == null)
            {
                if (File.Exists(path)) return false;
                continue;
            }
            // The comparison is byte for byte, so a PNG with the right pixels but a different
            // encoding still counts as non-canonical.
            if (!File.Exists(path) || !File.ReadAllBytes(path).AsSpan().SequenceEqual(bytes))
                return false;
        }
        return true;
    }

    private static void WriteOrDelete(string path, byte[]? bytes)
    {
        if (bytes == null)
        {
            if (File.Exists(path))
                File.Delete(path);
            return;
        }
        // Identical bytes are left in place, so an unchanged file keeps its timestamp and is not
        // rewritten.
        if (File.Exists(path) && File.ReadAllBytes(path).AsSpan().SequenceEqual(bytes))
            return;
        File.WriteAllBytes(path, bytes);
    }

    private static void DeleteDirectory(string dir)
    {
        if (Directory.Exists(dir))
            Directory.Delete(dir, recursive: true);
    }

    /// <summary>
    /// Writes one loose-PNG directory in its canonical form: exactly the given
    /// <paramref name="indices"/>, each re-encoded (stale and foreign-named files
    /// deleted); the directory itself is deleted when that set is empty.
    /// </summary>
    private static void WriteImageDir(string dir, IEnumerable<int> indices, Func<int, byte[]> encode)
    {
        var wanted = indices.ToHashSet();
        // An empty set removes the directory entirely rather than leaving an empty one behind.
        if (wanted.Count == 0)
        {
            DeleteDirectory(dir);
            return;
        }
        Directory.CreateDirectory(dir);
        // Only names matching frame_*.png are touched. Any other file in the directory is left
        // alone.
        foreach (string path in Directory.EnumerateFiles(dir, "frame_*.png"))
            if (!TryParseFrameIndex(Path.GetFileName(path), out int index) || !wanted.Contains(index))
                File.Delete(path);
        // Files are written in ascending index order.
        foreach (int index in wanted.OrderBy(i => i))
            File.WriteAllBytes(Path.Combine(dir, LooseFrameFileName(index)), encode(index));
    }

    /// <summary>
    /// <c>frame_&lt;digits&gt;.png</c>, with a strict ordinal round-trip of the parsed
    /// number to the on-disk name: <see cref="LooseFrameFileName"/> (zero-padded three
    /// digits) is the single accepted spelling, so a name such as <c>frame_1.png</c> or
    /// <c>frame_0001.png</c> is somebody else's file.
    /// </summary>
    internal static bool TryParseFrameIndex(string fileName, out int index)
    {
        index = 0;
        // The comparisons are ordinal and case-sensitive, so Frame_000.png or frame_000.PNG is
        // never taken as a frame file.
        if (!fileName.StartsWith("frame_", StringComparison.Ordinal)
            || !fileName.EndsWith(".png", StringComparison.Ordinal))
            return false;
        // The slice cannot go negative, because both affixes were matched above and do not overlap
        // within a name that passed both checks.
        string digits = fileName["frame_".Length..^".png".Length];
        // NumberStyles.None rejects signs, whitespace and separators, so "+01" or " 01" fail here.
        // An empty digit run from "frame_.png" fails too.
        if (!int.TryParse(digits, NumberStyles.None, CultureInfo.InvariantCulture, out index))
            return false;
        // The round-trip also fixes the upper range: index 1000 formats as frame_1000.png and is
        // accepted, since D3 sets a minimum width only.
        return fileName == LooseFrameFileName(index);
    }

    /// <summary>
    /// Color type, depth and compression are set explicitly, so the output does not depend on how
    /// the source PNG was encoded. Canonical relies on equal pixels always giving equal bytes.
    /// </summary>
    private static readonly PngEncoder FrameEncoder = new()
    {
        ColorType = PngColorType.RgbWithAlpha,
        BitDepth = PngBitDepth.Bit8,
        CompressionLevel = PngCompressionLevel.Level6,
    };

    private static readonly PngEncoder MaskEncoder = new()
    {
        ColorType = PngColorType.Grayscale,
        BitDepth = PngBitDepth.Bit8,
        CompressionLevel = PngCompressionLevel.Level6,
    };

    /// <summary>
    /// Loads a frame PNG, converted to RGBA8 whatever its encoding on disk.
    /// </summary>
    internal static FrameImage LoadFrameImage(string path)
    {
        using var image = Image.Load<Rgba32>(path);
        // Four bytes per RGBA8 pixel. For example, a 32×48 frame gives 32 × 48 × 4 = 6144 bytes.
        var pixels = new byte[image.Width * image.Height * 4];
        image.CopyPixelDataTo(pixels);
        return new FrameImage(image.Width, image.Height, pixels);
    }

    /// <summary>
    /// Loads a mask PNG, converted to L8 whatever its encoding on disk.
    /// </summary>
    internal static MaskImage LoadMaskImage(string path)
    {
        using var image = Image.Load<L8>(path);
        // One byte per L8 pixel. For example, a 32×48 mask gives 1536 slot bytes.
        var slots = new byte[image.Width * image.Height];
        image.CopyPixelDataTo(slots);
        return new MaskImage(image.Width, image.Height, slots);
    }

    /// <summary>
    /// The frame writer: an RGBA8 PNG of the frame's pixels.
    /// </summary>
    internal static byte[] EncodeFrame(FrameImage frame)
    {
        using var image = Image.LoadPixelData<Rgba32>(frame.RgbaPixels, frame.Width, frame.Height);
        using var stream = new MemoryStream();
        image.Save(stream, FrameEncoder);
        return stream.ToArray();
    }

    /// <summary>
    /// The mask writer: an 8-bit grayscale PNG (color type 0) of the mask's slot
    /// values.
    /// </summary>
    internal static byte[] EncodeMask(MaskImage mask)
    {
        using var image = Image.LoadPixelData<L8>(mask.Slots, mask.Width, mask.Height);
        using var stream = new MemoryStream();
        image.Save(stream, MaskEncoder);
        return stream.ToArray();
    }
}
