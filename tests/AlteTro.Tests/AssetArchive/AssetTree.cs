/*
 * Builds a small source asset tree on disk and compiles it into an archive that the archive tests
 * share as an xUnit class fixture. The constructor writes the tree and runs the compile command
 * once, keeping its exit code for tests to assert. Static helpers write JSON files, solid PNGs,
 * single-channel masks and sprite pieces. Tests reuse these helpers to build their own bad or
 * minimal sources inside Dir. Dispose deletes the whole temporary tree, outputs included.
 */
using AlteTro.AssetArchive.Compile;
using AlteTro.Assets.WorkingFormat;
using SixLabors.ImageSharp;
using SixLabors.ImageSharp.PixelFormats;

namespace AlteTro.Tests.AssetArchive;

/// <summary>Writes a small Assets tree and compiles it once into Dir/out/full.lrar.</summary>
public sealed class AssetTree : IDisposable
{
    /// <summary>
    /// A fresh temporary folder per fixture instance. Source and every archive output live under
    /// it.
    /// </summary>
    public string Dir { get; } = Directory.CreateTempSubdirectory("lrar-test").FullName;
    public string Source => Path.Combine(Dir, "src");
    public string Archive => Path.Combine(Dir, "out", "full.lrar");
    public int CompileExit { get; }

    public AssetTree()
    {
        Write(Source);
        // The constructor does not check the exit code, so a failed compile shows up as a test
        // assertion rather than a fixture exception.
        CompileExit = CompileCommand.Run(["--source-dir", Source, "--output", Archive]);
    }

    public static void Write(string src)
    {
        // A 2x1 map. Tile 0 has background 5, left foreground 3, right foreground 100 and a wall.
        // Tile 1 has background 6, no foreground and is transparent.
        File(src, "maps/lod1.tem", """{"version":2,"dimensions":{"width":2,"height":1},"tiles":[{"background":5,"leftForeground":3,"rightForeground":100,"wall":true,"transparent":false},{"background":6,"leftForeground":0,"rightForeground":0,"wall":false,"transparent":true}]}""");
        // The first torch sets every field. The second gives only a position.
        File(src, "maps/lod1.meta.json", """{"torches":[{"x":1,"y":0,"radiusTiles":2.5,"color":"#FF8000","intensity":0.5,"flicker":true},{"x":9,"y":9}],"walls":[{"a":{"x":0,"y":0},"b":{"x":1,"y":0}}]}""");
        File(src, "dyes/red.json", """{"id":1,"colors":[[255,0,0],[0,255,0]]}""");
        File(src, "tile-flags/foreground.json", """{"version":1,"screenBlendTileIds":[100]}""");
        File(src, "tile-animations/background.json", """{"version":2,"animations":[{"tileIds":[5,6],"intervalMs":250}]}""");
        Png(Path.Combine(src, "items/0001.png"), 4, 4, 7);
        // Every mask pixel is slot 1, so each item pixel takes the first colour of dye 1.
        Mask(Path.Combine(src, "items/masks/0001.png"), 4, 4, 1);
        Png(Path.Combine(src, "icons/skill001/0002.png"), 3, 3, 9);
        Png(Path.Combine(src, "hud/1/health_bar.png"), 5, 2, 11);
        Png(Path.Combine(src, "tiles/foreground/100.png"), 28, 10, 13);
        Piece(Path.Combine(src, "effects/7"), false, ("play", null, 2));
        // Frame indices run on across clips. Idle takes frames 0-2 and walk Right takes 7-10, so
        // its fourth step is frame 10, drawn with red 11.
        Piece(Path.Combine(src, "body/1/male"), false,
            ("idle", ClipDirection.Up, 1), ("idle", ClipDirection.Right, 1), ("idle", ClipDirection.Down, 1),
            ("walk", ClipDirection.Up, 4), ("walk", ClipDirection.Right, 4), ("walk", ClipDirection.Down, 4),
            ("assail", ClipDirection.Right, 2));
        Piece(Path.Combine(src, "ui/emot01"), false, ("emote", null, 1));
        // Armour frames: idle 0, walk Right 1-4, assail 5-6. The fourth walk step is frame 4,
        // drawn with red 5.
        Piece(Path.Combine(src, "equipment/armor/5/male"), true,
            ("idle", ClipDirection.Right, 1), ("walk", ClipDirection.Right, 4), ("assail", ClipDirection.Right, 2));
    }

    public static void File(string src, string rel, string text)
    {
        var path = Path.Combine(src, rel);
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        // Fully qualified, because the File helper below would otherwise be called instead.
        System.IO.File.WriteAllText(path, text);
    }

    public static void Png(string path, int w, int h, byte red)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        var px = new byte[w * h * 4];
        // Every pixel is opaque with the given red channel and zero green and blue.
        for (int i = 0; i < px.Length; i += 4) { px[i] = red; px[i + 3] = 255; }
        using var image = Image.LoadPixelData<Rgba32>(px, w, h);
        image.SaveAsPng(path);
    }

    public static void Mask(string path, int w, int h, byte slot)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(path)!);
        // An 8-bit greyscale image whose every value is the slot number.
        using var image = Image.LoadPixelData<L8>(Enumerable.Repeat(slot, w * h).ToArray(), w, h);
        image.SaveAsPng(path);
    }

    /// <summary>A piece with one 10x50 frame per clip step; frame k is filled with red = k + 1.</summary>
    public static void Piece(string dir, bool masked, params (string Name, ClipDirection? Dir, int Frames)[] clips)
    {
        var frames = new List<SpriteFrame>();
        var images = new Dictionary<int, FrameImage>();
        var masks = new Dictionary<int, MaskImage>();
        var spriteClips = new List<SpriteClip>();
        foreach (var (name, direction, count) in clips)
        {
            var indices = new List<int>();
            for (int i = 0; i < count; i++)
            {
                // k is the running frame count, so indices are unique across all clips in the
                // piece.
                int k = frames.Count;
                frames.Add(new SpriteFrame(k, 40, 20, 10, 50, PivotX: 5, PivotY: 45));
                var px = new byte[10 * 50 * 4];
                for (int p = 0; p < px.Length; p += 4) { px[p] = (byte)(k + 1); px[p + 3] = 255; }
                images[k] = new FrameImage(10, 50, px);
                // Masked pieces get an all-ones mask for every frame.
                if (masked) masks[k] = new MaskImage(10, 50, Enumerable.Repeat((byte)1, 500).ToArray());
                indices.Add(k);
            }
            // Only clips named "play" carry per-frame durations (80 ms each). Every other clip
            // passes null.
            spriteClips.Add(new SpriteClip(name, direction, indices, name == "play" ? [.. Enumerable.Repeat(80, count)] : null));
        }
        // Manifest version 2, canvas 111x85, Additive blend. Frame sizes come from the loop above.
        var manifest = new SpritePieceManifest(2, new CanvasSize(111, 85), masked, BlendMode.Additive, frames, spriteClips);
        SpritePieceIO.Save(dir, new SpritePiece { Manifest = manifest, Frames = images, Masks = masks });
    }

    public void Dispose() => Directory.Delete(Dir, true);
}
