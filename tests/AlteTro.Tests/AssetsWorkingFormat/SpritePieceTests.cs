/*
 * Checks that sprite pieces survive a save and load unchanged. It also covers exploding and
 * repacking a piece, validator failures on damaged pieces, and the version checks on the tile
 * sidecar JSON readers. Piece builds a fresh three-frame piece for every use. That piece has a 2x2
 * frame, an empty 0x0 frame and a 3x1 frame, with a mask on frame 0 only. Each test writes into
 * its own temporary folder, which Dispose removes.
 */
using AlteTro.Assets.WorkingFormat;
using AlteTro.Assets.WorkingFormat.Validation;

namespace AlteTro.Tests.AssetsWorkingFormat;

public sealed class SpritePieceTests : IDisposable
{
    private readonly string _dir = Directory.CreateTempSubdirectory().FullName;

    public void Dispose() => Directory.Delete(_dir, recursive: true);

    /// <summary>
    /// Pixel arrays hold four bytes per pixel: 2x2 gives 16 bytes and 3x1 gives 12. The empty frame
    /// has no image at all.
    /// </summary>
    private static SpritePiece Piece() => new()
    {
        Manifest = new SpritePieceManifest(2, new CanvasSize(4, 4), true, BlendMode.Normal,
            [new SpriteFrame(0, 1, 1, 2, 2), new SpriteFrame(1, 0, 0, 0, 0), new SpriteFrame(2, 0, 0, 3, 1)],
            [new SpriteClip("idle", ClipDirection.Down, [0, 1, 2])]),
        Frames = new Dictionary<int, FrameImage>
        {
            [0] = new(2, 2, Enumerable.Range(1, 16).Select(i => (byte)i).ToArray()),
            [2] = new(3, 1, Enumerable.Range(50, 12).Select(i => (byte)i).ToArray()),
        },
        Masks = new Dictionary<int, MaskImage> { [0] = new(2, 2, [1, 2, 3, 64]) },
    };

    [Fact]
    public void SavedPieceLoadsBackCanonical()
    {
        SpritePieceIO.Save(_dir, Piece());
        var loaded = SpritePieceIO.Load(_dir);
        // A second Piece call is used for comparison, so the expected data is built independently
        // of what was saved.
        Assert.Equal(Piece().Frames, loaded.Frames);
        Assert.Equal(Piece().Masks, loaded.Masks);
        // Save assigns atlas rows itself. Frame 0 (height 2) goes at y 0, the empty frame gets
        // none, and frame 2 follows at y 2, replacing the coordinates given in Piece.
        Assert.Equal([0, null, 2], loaded.Manifest.Frames.Select(f => f.AtlasY));
        Assert.True(SpritePieceIO.Canonical(_dir));
        Assert.Empty(SpritePieceValidator.ValidateDirectory(_dir));
    }

    [Fact]
    public void ExplodedPieceRepacksToTheSameArt()
    {
        SpritePieceIO.Save(_dir, Piece());
        SpritePieceIO.Explode(_dir);
        // An exploded piece is no longer canonical. Repack must restore canonical form without
        // changing any frame pixels.
        Assert.False(SpritePieceIO.Canonical(_dir));
        SpritePieceIO.Repack(_dir);
        Assert.True(SpritePieceIO.Canonical(_dir));
        Assert.Equal(Piece().Frames, SpritePieceIO.Load(_dir).Frames);
    }

    [Theory]
    [InlineData("masks.png", "mask-atlas-missing")]
    [InlineData("atlasY", "frame-atlas-coord-missing")]
    public void ValidatorRefusesABrokenPiece(string damage, string rule)
    {
        SpritePieceIO.Save(_dir, Piece());
        var manifest = Path.Combine(_dir, SpritePieceIO.ManifestFileName);
        if (damage == "masks.png")
            File.Delete(Path.Combine(_dir, damage));
        else
            File.WriteAllText(manifest, File.ReadAllText(manifest).Replace(",\"atlasY\":2", ""));
        Assert.Contains(SpritePieceValidator.ValidateDirectory(_dir), v => v.Rule == rule);
    }

    [Fact]
    public void TileSidecarsReadOnlyTheirVersion()
    {
        var flags = ForegroundTileFlagsJson.Deserialize("""{"version":1,"screenBlendTileIds":[12,40]}""");
        Assert.Equal([12, 40], flags.ScreenBlendTileIds);
        // A missing screenBlendTileIds list reads as empty. Version 2 is refused.
        Assert.Empty(ForegroundTileFlagsJson.Deserialize("""{"version":1}""").ScreenBlendTileIds);
        Assert.Throws<InvalidDataException>(() => ForegroundTileFlagsJson.Deserialize("""{"version":2,"screenBlendTileIds":[]}"""));
        var anims = TileAnimationJson.Deserialize("""{"version":2,"animations":[{"tileIds":[5,6],"intervalMs":250}]}""");
        Assert.Equal([5, 6], anims.Animations.Single().TileIds);
        // Tile animation files are read only at version 2, unlike the version 1 foreground flags.
        Assert.Throws<InvalidDataException>(() => TileAnimationJson.Deserialize("""{"version":1,"animations":[]}"""));
    }
}
