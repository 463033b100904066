/*
 * Checks sprite pieces in the working format and collects WorkingFormatViolation records (rule id,
 * location, message) instead of throwing. ValidateManifest runs the version, canvas, frame-rect
 * and clip checks on a manifest alone. ValidatePiece adds checks of in-memory frame and mask
 * images against those rects. ValidateDirectoryAndLoad reads a piece directory, runs the manifest
 * checks plus the atlas layout and atlas file checks, and slices the atlas PNGs into per-frame
 * images for the returned piece. All helpers append to one shared list, and ValidateAtlasFiles
 * reads that list to skip slicing once a region is out of bounds.
 */
namespace AlteTro.Assets.WorkingFormat.Validation;

public static class SpritePieceValidator
{
    /// <summary>
    /// Inclusive upper bound for both canvas width and height: 4096 passes and 4097 is reported.
    /// </summary>
    public const int MaxCanvasDimension = 4096;
    /// <summary>
    /// Highest dye slot a mask may hold: 64 passes and 65 is reported. ValidateFrameRegions treats
    /// slot 0 as carrying no dye.
    /// </summary>
    public const int MaxDyeSlot = 64;

    /// <summary>
    /// Runs only the checks that need no image data, and an empty list means the manifest passed
    /// them. Every check runs even after earlier failures, so one call reports all problems at
    /// once.
    /// </summary>
    public static IReadOnlyList<WorkingFormatViolation> ValidateManifest(SpritePieceManifest manifest,
        SpritePieceConstraints? constraints = null)
    {
        var violations = new List<WorkingFormatViolation>();
        ValidateVersion(manifest, violations);
        ValidateCanvas(manifest, constraints, violations);
        ValidateFrames(manifest, violations);
        ValidateClips(manifest, violations);
        return violations;
    }

    /// <summary>
    /// Repeats the manifest checks, then matches in-memory images to the frame rects. It does not
    /// check atlas layout, and it judges the dyeable flag by whether masks exist rather than by
    /// per-frame masked flags.
    /// </summary>
    public static IReadOnlyList<WorkingFormatViolation> ValidatePiece(SpritePiece piece,
        SpritePieceConstraints? constraints = null)
    {
        var manifest = piece.Manifest;
        var violations = new List<WorkingFormatViolation>();
        ValidateVersion(manifest, violations);
        ValidateCanvas(manifest, constraints, violations);
        ValidateFrames(manifest, violations);
        ValidateClips(manifest, violations);

        // Holds the indexes of non-empty frames, so that masks keyed to any other index can be
        // reported as orphans after the loop.
        var claimed = new HashSet<int>();
        foreach (var frame in manifest.Frames)
        {
            // Uses the declared Index, which can differ from the array position when
            // frame-index-mismatch was reported.
            var at = $"frames[{frame.Index}]";
            // An empty frame is skipped before being claimed, so a mask keyed to it ends up
            // reported as orphaned.
            if (frame.IsEmpty) continue;
            claimed.Add(frame.Index);

            if (!piece.Frames.TryGetValue(frame.Index, out var img))
            {
                violations.Add(new WorkingFormatViolation("frame-image-missing", at,
                    $"frame {frame.Index} is non-empty ({frame.Width}×{frame.Height}) but carries no image."));
                // Without an image the frame's mask is not examined, but the frame is already
                // claimed, so that mask is not reported as orphaned either.
                continue;
            }

            if (img.Width != frame.Width || img.Height != frame.Height)
            {
                violations.Add(new WorkingFormatViolation("frame-image-dims-mismatch", at,
                    $"image is {img.Width}×{img.Height} but the manifest declares {frame.Width}×{frame.Height}."));
            }

            // A mask is required only when the frame is flagged masked, and a mask on an unflagged
            // frame is still checked below.
            if (!piece.Masks.TryGetValue(frame.Index, out var mask))
            {
                if (frame.Masked)
                    violations.Add(new WorkingFormatViolation("mask-image-missing", at,
                        $"frame {frame.Index} is flagged masked but no mask was supplied."));
                continue;
            }

            // The slot range is checked only when the dimensions match, so a wrongly sized mask
            // reports just its size.
            if (mask.Width != frame.Width || mask.Height != frame.Height)
                violations.Add(new WorkingFormatViolation("mask-image-dims-mismatch", at,
                    $"mask is {mask.Width}×{mask.Height} but frame {frame.Index} is {frame.Width}×{frame.Height}."));
            else if (mask.Slots.Any(s => s > MaxDyeSlot))
                violations.Add(new WorkingFormatViolation("mask-slot-out-of-range", at,
                    $"mask contains slot values above {MaxDyeSlot}."));
        }

        // Sorting makes orphan reports come in ascending index order, whatever order the
        // dictionary yields.
        foreach (var orphan in piece.Masks.Keys.Where(i => !claimed.Contains(i)).Order())
            violations.Add(new WorkingFormatViolation("mask-image-orphaned", $"masks[{orphan}]",
                $"mask {orphan} has no corresponding non-empty frame."));

        // Compares the flag with whether any mask exists. For example, dyeable: true with zero
        // masks fails, and so does dyeable: false with one mask.
        if (manifest.Dyeable != piece.Masks.Count > 0)
            violations.Add(new WorkingFormatViolation("dyeable-flag-mismatch", "dyeable",
                manifest.Dyeable
                    ? "manifest says dyeable but the piece carries no masks."
                    : "the piece carries masks but the manifest says dyeable: false."));

        return violations;
    }

    /// <summary>
    /// Same checks as ValidateDirectoryAndLoad, with the loaded piece discarded.
    /// </summary>
    public static IReadOnlyList<WorkingFormatViolation> ValidateDirectory(string pieceDir,
        SpritePieceConstraints? constraints = null) =>
        ValidateDirectoryAndLoad(pieceDir, constraints).Violations;

    /// <summary>
    /// Returns a null piece only when the manifest file is absent or unreadable. Otherwise a piece
    /// comes back even alongside violations, holding whatever frames and masks slicing produced,
    /// which may be none.
    /// </summary>
    public static (IReadOnlyList<WorkingFormatViolation> Violations, SpritePiece? Piece) ValidateDirectoryAndLoad(
        string pieceDir, SpritePieceConstraints? constraints = null)
    {
        // Passed to ValidateAtlasFiles as sinks, and they become the returned piece's Frames and
        // Masks.
        var frames = new Dictionary<int, FrameImage>();
        var masks = new Dictionary<int, MaskImage>();

        if (!File.Exists(Path.Combine(pieceDir, SpritePieceIO.ManifestFileName)))
            return (new[]
            {
                new WorkingFormatViolation("manifest-missing", SpritePieceIO.ManifestFileName,
                    $"piece directory '{pieceDir}' has no {SpritePieceIO.ManifestFileName}.")
            }, null);

        SpritePieceManifest manifest;
        try
        {
            // Only InvalidDataException becomes a violation here, and any other exception from
            // loading reaches the caller.
            manifest = SpritePieceIO.LoadManifest(pieceDir);
        }
        catch (InvalidDataException e)
        {
            return (new[]
                    { new WorkingFormatViolation("manifest-unreadable", SpritePieceIO.ManifestFileName, e.Message) },
                null);
        }

        // Copies the manifest results into a mutable list so the atlas checks can append to it.
        var violations = new List<WorkingFormatViolation>(ValidateManifest(manifest, constraints));
        ValidateAtlasLayout(manifest, violations);
        ValidateAtlasFiles(pieceDir, manifest, violations, frames, masks);

        return (violations, new SpritePiece { Manifest = manifest, Frames = frames, Masks = masks });
    }

    // ---- internals --------------------------------------------------------

    private static void ValidateVersion(SpritePieceManifest manifest, List<WorkingFormatViolation> violations)
    {
        // Any version other than the current one is rejected, older or newer alike.
        if (manifest.Version != SpritePieceManifest.CurrentVersion)
            violations.Add(new WorkingFormatViolation("version-unsupported", "version",
                $"version {manifest.Version} is not supported (expected {SpritePieceManifest.CurrentVersion})."));
    }

    /// <summary>
    /// A null or out-of-range canvas returns early, so the family contract is compared only with a
    /// canvas that passed the size bounds.
    /// </summary>
    private static void ValidateCanvas(SpritePieceManifest manifest, SpritePieceConstraints? constraints,
        List<WorkingFormatViolation> violations)
    {
        var canvas = manifest.Canvas;
        if (canvas is null || canvas.Width < 1 || canvas.Height < 1 ||
            canvas.Width > MaxCanvasDimension || canvas.Height > MaxCanvasDimension)
        {
            violations.Add(new WorkingFormatViolation("canvas-dims-invalid", "canvas",
                $"canvas must be between 1×1 and {MaxCanvasDimension}×{MaxCanvasDimension}; got " +
                (canvas is null ? "null" : $"{canvas.Width}×{canvas.Height}") + "."));
            return;
        }

        // The contract is optional: with no constraints, or no fixed canvas in them, any in-range
        // size passes.
        var fixedCanvas = constraints?.FixedCanvas;
        if (fixedCanvas is not null && canvas != fixedCanvas)
            violations.Add(new WorkingFormatViolation("canvas-contract-mismatch", "canvas",
                $"family contract requires a {fixedCanvas.Width}×{fixedCanvas.Height} canvas; " +
                $"got {canvas.Width}×{canvas.Height}."));
    }

    /// <summary>
    /// Checks each frame's own rect and pivot against its array slot and the canvas, without
    /// looking at atlas fields.
    /// </summary>
    private static void ValidateFrames(SpritePieceManifest manifest, List<WorkingFormatViolation> violations)
    {
        var canvas = manifest.Canvas;
        for (var i = 0; i < manifest.Frames.Count; i++)
        {
            var frame = manifest.Frames[i];
            var at = $"frames[{i}]";

            // Clips refer to frames by array position while images are keyed by Index, so the two
            // must agree.
            if (frame.Index != i)
                violations.Add(new WorkingFormatViolation("frame-index-mismatch", at,
                    $"frame index {frame.Index} must equal its array position {i}."));

            // Width and height both zero mark an empty frame, and a 0×5 rect is invalid. The
            // canvas overflow check runs only for a valid non-empty rect, and the long casts keep
            // X + Width from overflowing int. For example, X=10 with Width=8 on a 16-wide canvas
            // gives 18 > 16 and is reported.
            if (frame.Width < 0 || frame.Height < 0 || (frame.Width == 0) != (frame.Height == 0) ||
                frame.X < 0 || frame.Y < 0)
                violations.Add(new WorkingFormatViolation("frame-rect-invalid", at,
                    $"frame rect ({frame.X},{frame.Y} {frame.Width}×{frame.Height}) must have non-negative " +
                    "placement and either both dimensions positive or both zero (empty frame)."));
            else if (!frame.IsEmpty && canvas is not null &&
                     ((long)frame.X + frame.Width > canvas.Width || (long)frame.Y + frame.Height > canvas.Height))
                violations.Add(new WorkingFormatViolation("frame-out-of-canvas", at,
                    $"frame rect ({frame.X},{frame.Y} {frame.Width}×{frame.Height}) exceeds the " +
                    $"{canvas.Width}×{canvas.Height} canvas."));

            // A pivot is all or nothing: both coordinates set, or both null.
            if ((frame.PivotX is null) != (frame.PivotY is null))
                violations.Add(new WorkingFormatViolation("frame-pivot-incomplete", at,
                    "pivotX and pivotY must both be present or both be absent."));
        }
    }

    /// <summary>
    /// A v2 piece carries one PNG pair, `frames.png` + `masks.png`. Every
    /// non-empty frame occupies a horizontal band — `atlasX == 0`, `atlasY` the
    /// running height — in frame-index order, and the atlas is exactly the band
    /// stack: as wide as the widest frame, as tall as all of them. The layout is
    /// derived, not authored, so the manifest must say what the rects produce.
    /// </summary>
    private static void ValidateAtlasLayout(SpritePieceManifest manifest, List<WorkingFormatViolation> violations)
    {
        // maxWidth and nextY build the expected atlas size as the loop goes, and nextY is also the
        // atlasY the next non-empty frame must declare. For example, frames of 16×8, empty, and
        // 24×10 expect atlasY 0 then 8, on a 24×18 atlas.
        var maxWidth = 0;
        var nextY = 0;
        // Turns false at any frame that breaks the band stack, and is reported once after the
        // loop.
        var canonical = true;
        var anyMasked = false;

        foreach (var frame in manifest.Frames)
        {
            var at = $"frames[{frame.Index}]";
            if (frame.IsEmpty)
            {
                if (frame.InAtlas)
                    violations.Add(new WorkingFormatViolation("frame-atlas-coord-unexpected", at,
                        $"empty frame {frame.Index} declares an atlas region; an empty frame occupies no atlas rows."));
                if (frame.Masked)
                    violations.Add(new WorkingFormatViolation("frame-masked-empty", at,
                        $"empty frame {frame.Index} is flagged masked; there is no region to mask."));
                continue;
            }

            // The skipped frame's height is not added to nextY, so later frames' expected atlasY
            // and the expected atlas size leave it out.
            if (!frame.InAtlas)
            {
                violations.Add(new WorkingFormatViolation("frame-atlas-coord-missing", at,
                    $"frame {frame.Index} is non-empty ({frame.Width}×{frame.Height}) but declares no atlasY."));
                canonical = false;
                continue;
            }

            // Only non-empty frames that have atlas coordinates count toward anyMasked; a masked
            // empty frame is reported above instead.
            anyMasked |= frame.Masked;
            // Each band must start at x 0 and directly below the previous one; a gap or an overlap
            // in atlasY breaks the layout.
            if (frame.AtlasX != 0 || frame.AtlasY != nextY) canonical = false;
            maxWidth = Math.Max(maxWidth, frame.Width);
            nextY += frame.Height;
        }

        if (nextY == 0)
        {
            // No non-empty frame: there is no atlas to describe, and one must not be
            // declared either — a stray atlas block over an empty piece is noise.
            if (manifest.Atlas is not null)
                violations.Add(new WorkingFormatViolation("atlas-declared-empty", "atlas",
                    "piece has no non-empty frame but still declares atlas dimensions."));
        }
        else
        {
            // A size mismatch is folded into the single non-canonical report, and it adds nothing
            // when the layout is already non-canonical.
            var atlas = manifest.Atlas;
            if (atlas is null)
            {
                violations.Add(new WorkingFormatViolation("atlas-undeclared", "atlas",
                    $"piece has non-empty frames but declares no atlas (expected {maxWidth}×{nextY})."));
            }
            else if (canonical && (atlas.Width != maxWidth || atlas.Height != nextY))
            {
                canonical = false; // the atlas-vs-layout rule below owns this failure
            }
        }

        // Reported once per piece, however many frames break the layout. The expected size in the
        // message counts only frames that have atlas coordinates.
        if (!canonical)
            violations.Add(new WorkingFormatViolation("atlas-layout-non-canonical", "atlas",
                "declared atlas layout is not the one this piece's frame rects produce " +
                $"(expected a {maxWidth}×{nextY} vertical strip in index order); repack the piece."));

        // Here dyeable is checked against masked flags rather than mask images, under the same
        // rule id that ValidatePiece uses.
        if (manifest.Dyeable != anyMasked)
            violations.Add(new WorkingFormatViolation("dyeable-flag-mismatch", "dyeable",
                manifest.Dyeable
                    ? "manifest says dyeable but no frame is flagged masked."
                    : "frames are flagged masked but the manifest says dyeable: false."));
    }

    /// <summary>
    /// Clips are keyed by name plus optional direction. So "walk" Up and "walk" with no direction
    /// are distinct, while two "walk" Up clips are duplicates.
    /// </summary>
    private static void ValidateClips(SpritePieceManifest manifest, List<WorkingFormatViolation> violations)
    {
        var seen = new HashSet<(string, ClipDirection?)>();
        for (var i = 0; i < manifest.Clips.Count; i++)
        {
            var clip = manifest.Clips[i];
            var at = $"clips[{i}]";

            // A blank name never enters the seen set, so several blank clips each get
            // clip-name-empty but no clip-duplicate.
            if (string.IsNullOrWhiteSpace(clip.Name))
                violations.Add(new WorkingFormatViolation("clip-name-empty", at, "clip name must be non-empty."));
            else if (!seen.Add((clip.Name, clip.Direction)))
                violations.Add(new WorkingFormatViolation("clip-duplicate", at,
                    $"duplicate clip ({clip.Name}, {clip.Direction?.ToString() ?? "no direction"})."));

            // With no frames the range and duration checks have nothing to inspect, so the loop
            // moves on to the next clip.
            if (clip.Frames is null || clip.Frames.Count == 0)
            {
                violations.Add(new WorkingFormatViolation("clip-frames-empty", at + ".frames",
                    "a clip must reference at least one frame."));
                continue;
            }

            // Indexes are array positions, so with 4 frames, 4 is out of range. The loop stops at
            // the first bad index, giving at most one such violation per clip.
            foreach (var frameIndex in clip.Frames)
                if (frameIndex < 0 || frameIndex >= manifest.Frames.Count)
                {
                    violations.Add(new WorkingFormatViolation("clip-frame-out-of-range", at + ".frames",
                        $"frame index {frameIndex} is out of range (piece has {manifest.Frames.Count} frames)."));
                    break;
                }

            // A clip without durations skips the duration checks.
            if (clip.DurationsMs is null) continue;

            // Positivity is checked only when the lengths match. For two frames, [100, 0] fails as
            // invalid, while [100] fails only as a length mismatch.
            if (clip.DurationsMs.Count != clip.Frames.Count)
                violations.Add(new WorkingFormatViolation("clip-durations-length-mismatch", at + ".durationsMs",
                    $"durationsMs has {clip.DurationsMs.Count} entries for {clip.Frames.Count} frames."));
            else if (clip.DurationsMs.Any(d => d <= 0))
                violations.Add(new WorkingFormatViolation("clip-duration-invalid", at + ".durationsMs",
                    "every frame duration must be positive."));
        }
    }

    /// <summary>
    /// Loads `frames.png` + `masks.png` and checks them against the manifest and
    /// each other. The masks file is extant iff at least one frame is flagged
    /// masked.
    ///
    /// Loose per-frame PNG directories from before the atlas format are caught
    /// here and called out as an explicit orphan, rather than quietly failing to
    /// load.
    /// </summary>
    private static void ValidateAtlasFiles(string pieceDir, SpritePieceManifest manifest,
        List<WorkingFormatViolation> violations, Dictionary<int, FrameImage> frameSink,
        Dictionary<int, MaskImage> maskSink)
    {
        // Only the presence of these directories is checked; their contents are never read.
        foreach (var legacyDir in new[] { "frames", "masks" })
        {
            if (Directory.Exists(Path.Combine(pieceDir, legacyDir)))
                violations.Add(new WorkingFormatViolation("loose-frames-orphaned", legacyDir,
                    $"'{legacyDir}/' holds per-frame PNGs that a v2 piece does not read; repack the piece to " +
                    "fold them in, or delete them."));
        }

        // Both files are read regardless of the manifest. A decode failure gives null with missing
        // false, so the presence checks below do not report an unreadable file as absent.
        var frameAtlas = ReadAtlas(pieceDir, "frames.png",
            SpritePieceIO.LoadFrameImage, violations, out var frameAtlasMissing);
        var maskAtlas = ReadAtlas(pieceDir, "masks.png",
            SpritePieceIO.LoadMaskImage, violations, out var maskAtlasMissing);

        var atlasDeclared = manifest.Atlas is not null;
        // A masks.png is expected exactly when any frame, empty or not, carries the masked flag.
        var anyFrameMasked = manifest.Frames.Any(f => f.Masked);

        if (atlasDeclared && frameAtlasMissing)
            violations.Add(new WorkingFormatViolation("atlas-file-missing", "frames.png",
                "manifest declares an atlas but there is no frames.png."));
        else if (!atlasDeclared && !frameAtlasMissing)
            violations.Add(new WorkingFormatViolation("atlas-file-unexpected", "frames.png",
                "frames.png exists but the manifest declares no atlas."));

        if (anyFrameMasked && maskAtlasMissing)
            violations.Add(new WorkingFormatViolation("mask-atlas-missing", "masks.png",
                "frames are flagged masked but there is no masks.png."));
        else if (!anyFrameMasked && !maskAtlasMissing)
            violations.Add(new WorkingFormatViolation("mask-atlas-unexpected", "masks.png",
                "masks.png exists but no frame is flagged masked."));

        // The dimension checks run only on atlases that decoded.
        if (frameAtlas is not null && atlasDeclared &&
            (frameAtlas.Width != manifest.Atlas!.Width || frameAtlas.Height != manifest.Atlas.Height))
        {
            violations.Add(new WorkingFormatViolation("atlas-dims-mismatch", "frames.png",
                $"frames.png is {frameAtlas.Width}×{frameAtlas.Height} but the manifest " +
                $"declares {manifest.Atlas!.Width}×{manifest.Atlas.Height}."));
        }

        // The mask atlas is compared with frames.png rather than the manifest, since both atlases
        // share one layout.
        if (maskAtlas is not null && frameAtlas is not null &&
            (maskAtlas.Width != frameAtlas.Width || maskAtlas.Height != frameAtlas.Height))
            violations.Add(new WorkingFormatViolation("mask-atlas-dims-mismatch", "masks.png",
                $"masks.png is {maskAtlas.Width}×{maskAtlas.Height} but " +
                $"frames.png is {frameAtlas.Width}×{frameAtlas.Height}; " +
                "the two atlases share one layout."));

        // Scans the whole mask atlas, so out-of-range slots are reported even outside masked
        // regions.
        if (maskAtlas is not null &&
            maskAtlas.Slots.Any(s => s > SpritePieceValidator.MaxDyeSlot))
            violations.Add(new WorkingFormatViolation("mask-slot-out-of-range", "masks.png",
                $"mask atlas contains slot values above {SpritePieceValidator.MaxDyeSlot}."));

        ValidateFrameRegions(manifest, frameAtlas, maskAtlas, violations);

        if (violations.Any(v => v.Rule == "frame-atlas-out-of-bounds"))
            return; // slicing would throw; the regions are already reported

        // Slice runs even when an atlas is null or earlier checks failed, and any exception it
        // throws becomes one violation. The sinks are filled only after Slice returns, so a failed
        // slice leaves them empty.
        try
        {
            var (frames, masks) = SpritePieceAtlas.Slice(manifest, frameAtlas, maskAtlas);
            foreach (var (index, image) in frames) frameSink[index] = image;
            foreach (var (index, mask) in masks) maskSink[index] = mask;
        }
        catch (Exception e)
        {
            violations.Add(new WorkingFormatViolation("atlas-unsliceable", "atlas", e.Message));
        }
    }

    /// <summary>
    /// Every non-empty frame must sit inside the atlas it indexes, and the mask
    /// atlas must be silent outside the regions the manifest flags as masked.
    /// </summary>
    private static void ValidateFrameRegions(SpritePieceManifest manifest, FrameImage? frameAtlas,
        MaskImage? maskAtlas, List<WorkingFormatViolation> violations)
    {
        // One flag per atlas pixel: whether it lies inside a masked frame's region.
        // Allocated only when the two atlases share dimensions — the mismatch is
        // already reported above.
        var inMaskedRegion = maskAtlas is not null && frameAtlas is not null &&
                             maskAtlas.Width == frameAtlas.Width && maskAtlas.Height == frameAtlas.Height
            ? new bool[maskAtlas.Slots.Length]
            : null;

        foreach (var frame in manifest.Frames)
        {
            // Skips frames without atlasY, empty frames, and the case where frames.png is absent
            // or undecodable, so bounds are never taken from a null atlas.
            if (frame.AtlasY is not { } atlasY || frame.IsEmpty || frameAtlas is null) continue;

            // The long casts avoid int overflow. For example, atlasY 90 with Height 20 on a
            // 100-tall atlas gives 110 > 100 and is reported.
            if (frame.AtlasX < 0 || atlasY < 0 ||
                (long)frame.AtlasX + frame.Width > frameAtlas.Width ||
                (long)atlasY + frame.Height > frameAtlas.Height)
            {
                violations.Add(new WorkingFormatViolation("frame-atlas-out-of-bounds", $"frames[{frame.Index}]",
                    $"region ({frame.AtlasX},{atlasY} {frame.Width}×{frame.Height}) falls outside the " +
                    $"{frameAtlas.Width}×{frameAtlas.Height} atlas."));
                continue;
            }

            // Only masked frames whose region passed the bounds check above mark pixels, which
            // keeps every fill inside the array.
            if (inMaskedRegion is null || !frame.Masked || maskAtlas is null) continue;

            for (var row = 0; row < frame.Height; row++)
            {
                // Row-major index: on a 32-wide atlas, row 2 of a frame at atlasX 0 and atlasY 10
                // starts at 12 × 32 = 384.
                var start = (atlasY + row) * maskAtlas.Width + frame.AtlasX;
                Array.Fill(inMaskedRegion, true, start, frame.Width);
            }
        }

        if (inMaskedRegion is null || maskAtlas is null) return;

        // Slot 0 counts as no dye. The first non-zero slot outside every masked region yields one
        // violation and ends the scan.
        for (var i = 0; i < maskAtlas.Slots.Length; i++)
        {
            if (maskAtlas.Slots[i] == 0 || inMaskedRegion[i]) continue;

            violations.Add(new WorkingFormatViolation("mask-region-unflagged", "masks.png",
                "mask atlas has non-zero dye slots outside every masked frame's region; the pixels would be " +
                "dropped on load. Flag the frame masked, or clear them."));
            return;
        }
    }

    /// <summary>
    /// Tells an absent file (missing true, null result) apart from one that failed to load (missing
    /// false, null result, plus an atlas-file-unreadable violation).
    /// </summary>
    private static T? ReadAtlas<T>(string pieceDir, string fileName, Func<string, T> load,
        List<WorkingFormatViolation> violations, out bool missing) where T : class
    {
        var path = Path.Combine(pieceDir, fileName);
        missing = !File.Exists(path);
        if (missing) return null;

        try
        {
            // Any exception from the loader is caught here, not only decode errors.
            return load(path);
        }
        catch (Exception e)
        {
            violations.Add(new WorkingFormatViolation("atlas-file-unreadable", fileName,
                "atlas PNG could not be decoded: " + e.Message));
            return null;
        }
    }
}
