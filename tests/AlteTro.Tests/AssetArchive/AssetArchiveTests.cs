/*
 * Exercises the asset-archive command-line tools, the archive reader, the asset provider and
 * incremental sync against one archive. The shared AssetTree fixture compiles that archive once,
 * before any test runs. Each test writes its own uniquely named files into the shared out folder.
 * Helpers write a hex key list, run the subset command on it and return the new archive. Later
 * checks then read those outputs back through skeletons, readers or the provider. Corrupt-input
 * tests copy the compiled archive, flip one byte and expect InvalidDataException from the code
 * that reads it.
 */
using AlteTro.AssetArchive.Compile;
using AlteTro.AssetArchive.Format;
using AlteTro.AssetArchive.Publishing;
using AlteTro.AssetArchive.Reader;
using AlteTro.AssetArchive.Sync;
using AlteTro.Client.Core.Assets;
using AlteTro.Networking.Protocol;

namespace AlteTro.Tests.AssetArchive;

public sealed class AssetArchiveTests(AssetTree tree) : IClassFixture<AssetTree>
{
    /// <summary>
    /// All tests in the class share this folder, so every output name must be distinct. The folder
    /// exists because the fixture's compile wrote full.lrar there.
    /// </summary>
    private string Out(string name) => Path.Combine(tree.Dir, "out", name);

    private string KeyFile(string name, params AssetKey[] keys)
    {
        var path = Out(name);
        // One line per key: the lowercase hex of AssetKey.Encode. This is the file that
        // SubsetCommand reads through --keys.
        File.WriteAllLines(path, keys.Select(k => Convert.ToHexStringLower(k.Encode())));
        return path;
    }

    private string Subset(string name, params AssetKey[] keys)
    {
        var output = Out(name);
        // The key list is saved beside the output as name + ".keys". An exit code other than 0
        // fails the calling test here.
        Assert.Equal(0, SubsetCommand.Run([tree.Archive, "--keys", KeyFile(name + ".keys", keys), "--out", output]));
        return output;
    }

    [Fact]
    public void Compile_WritesArchiveAndSkeletonIntoMissingFolder_WithOrWithoutMaps()
    {
        // Every other test reads the archive this compile produced, so a failed fixture compile
        // surfaces first here.
        Assert.Equal(0, tree.CompileExit);
        var bare = Path.Combine(tree.Dir, "bare");
        AssetTree.Piece(Path.Combine(bare, "effects/7"), false, ("play", null, 1));
        // This source holds only one effect piece, and its output sits in a nested folder "o" that
        // does not yet exist. Exit 0 shows compile creates the folder and needs no maps.
        Assert.Equal(0, CompileCommand.Run(["--source-dir", bare, "--output", Path.Combine(bare, "o/x.lrar")]));
        // Compile writes the skeleton next to the archive, at the archive path with ".skel"
        // appended.
        var skel = ArchiveSkeleton.FromSkelFile(tree.Archive + ".skel");
        Assert.Equal(ArchiveKind.Base, skel.Header.Kind);
        Assert.Contains(skel.Entries, e => e.Key == AssetKey.Map(1));
        Assert.Contains(skel.Entries, e => e.Key.Family == AssetFamily.EquipmentAnimation);
    }

    [Theory]
    [InlineData("maps/lod2.tem", """{"version":2,"dims":{"width":1,"height":1},"tiles":[]}""")]
    [InlineData("dyes/zero.json", """{"id":0,"colors":[[1,2,3]]}""")]
    [InlineData("effects/8/sprite.json", "{}")]
    [InlineData("items/masks/0001.png", "65")]
    public void Compile_FailsWithoutArchiveOnBadInput(string file, string text)
    {
        var src = Path.Combine(tree.Dir, "bad-" + Path.GetFileName(file));
        AssetTree.Piece(Path.Combine(src, "effects/7"), false, ("play", null, 1));
        // For the mask case a valid item image is written too, so only the mask value (text parsed
        // as a byte, here 65) is at fault.
        if (file.EndsWith(".png"))
        {
            AssetTree.Png(Path.Combine(src, "items/0001.png"), 1, 1, 1);
            AssetTree.Mask(Path.Combine(src, file), 1, 1, byte.Parse(text)); // dye slots are 1..64
        }
        else AssetTree.File(src, file, text);
        var output = Path.Combine(src, "x.lrar");
        // Each row's input is rejected with exit code 1, and no partial archive is left behind.
        Assert.Equal(1, CompileCommand.Run(["--source-dir", src, "--output", output]));
        Assert.False(File.Exists(output));
    }

    [Fact]
    public void Inspect_ReadsArchiveAndSkeleton_AndRejectsCorruptIndex()
    {
        Assert.Equal(0, InspectCommand.Run([tree.Archive]));
        Assert.Equal(0, InspectCommand.Run([tree.Archive + ".skel"]));
        var bad = Out("bad-index.lrar");
        var bytes = File.ReadAllBytes(tree.Archive);
        // Flips one byte just past the fixed header. Inspect then throws InvalidDataException
        // instead of returning an exit code.
        bytes[Magic.HeaderSize + 1] ^= 0xFF;
        File.WriteAllBytes(bad, bytes);
        Assert.Throws<InvalidDataException>(() => InspectCommand.Run([bad]));
    }

    [Fact]
    public void EmitSkel_MatchesTheSkeletonCompileWrote()
    {
        var skel = Out("emitted.skel");
        Assert.Equal(0, EmitSkelCommand.Run([tree.Archive, "--out", skel]));
        // The skeleton emitted from the archive must match compile's .skel file byte for byte.
        Assert.Equal(File.ReadAllBytes(tree.Archive + ".skel"), File.ReadAllBytes(skel));
    }

    [Fact]
    public void Subset_RefusesMissingKeys_UnlessAllowed()
    {
        var keys = KeyFile("missing.keys", AssetKey.Map(1), AssetKey.Map(99));
        var output = Out("partial.lrar");
        // Map 99 is not in the archive, so the subset exits with 2 and writes nothing.
        Assert.Equal(2, SubsetCommand.Run([tree.Archive, "--keys", keys, "--out", output]));
        Assert.False(File.Exists(output));
        // With --allow-missing the absent key is skipped. The result is an Overlay archive holding
        // only Map 1.
        Assert.Equal(0, SubsetCommand.Run([tree.Archive, "--keys", keys, "--out", output, "--allow-missing"]));
        using var reader = AssetArchiveReader.Open(output);
        Assert.Equal(ArchiveKind.Overlay, reader.Kind);
        Assert.Equal([AssetKey.Map(1)], reader.Keys.ToArray());
    }

    [Fact]
    public void Diff_ComparesTwoArchives()
    {
        var subset = Subset("diff.lrar", AssetKey.Map(1));
        Assert.Equal(0, DiffCommand.Run([tree.Archive, subset]));
        var report = ArchiveComparison.Compare(ArchiveSkeleton.FromLrarFile(tree.Archive), ArchiveSkeleton.FromLrarFile(subset));
        // The subset holds just Map 1, so the two archives share one blob and B has nothing of its
        // own. Everything else is only in A.
        Assert.Equal((1, 0), (report.SharedBlobCount, report.OnlyInB.Count));
        Assert.NotEmpty(report.OnlyInA);
    }

    [Fact]
    public void ValidateUnits_FlagsABodyWithoutItsAnimations()
    {
        // The full skeleton validates (0). A body frame without its animations fails (1). No
        // arguments at all gives usage exit 2.
        Assert.Equal(0, ValidateUnitsCommand.Run([tree.Archive + ".skel"]));
        var bodyOnly = Subset("body.lrar", AssetKey.AislingBody(1, Sex.Male, Direction.East, 0));
        Assert.Equal(1, ValidateUnitsCommand.Run([bodyOnly]));
        Assert.Equal(2, ValidateUnitsCommand.Run([]));
    }

    [Fact]
    public async Task Provider_ServesWhatWasCompiled()
    {
        using var p = ArchiveAssetProvider.Open(tree.Archive);
        var ct = CancellationToken.None;

        var map = await p.GetMapAsync(1, ct);
        Assert.Equal((ushort[])[5, 6], map.BackgroundTileIds);
        Assert.Equal((ushort[])[0, 0], map.LeftForegroundTileIds); // 3 is a sentinel
        Assert.Equal([true, false], map.WallTiles);
        // From the first torch: x 1, y 0, radius 2.5, "#FF8000" split into 255, 128, 0, intensity
        // 0.5, flicker. The second torch at 9,9 yields no light.
        Assert.Equal(new MapLightSource(1, 0, 2.5f, 255, 128, 0, 0.5f, true), Assert.Single(map.Lights));
        Assert.Equal(new MapWallSegment(0, 0, 1, 0), Assert.Single(map.Walls));

        var item = await p.GetItemSpriteAsync(1, 1, ct);
        Assert.Equal((byte[])[255, 0, 0, 255], item.RgbaPixels[..4]); // mask slot 1 = first dye colour
        // The dye ramp for id 1 is its two colours flattened into RGB triples.
        Assert.Equal((byte[])[255, 0, 0, 0, 255, 0], p.GetDyeRamp(1));
        // Skill icon 2 comes from icons/skill001/0002.png (3 wide). The HUD bar comes from
        // hud/1/health_bar.png (5 wide).
        Assert.Equal(3, (await p.GetSkillIconAsync(2, ct)).Width);
        Assert.Equal(5, (await p.GetHudImageAsync(HudElement.HealthBar, 1, ct)).Width);
        Assert.True((await p.GetForegroundTileAsync(100, ct)).ScreenBlend);
        // Asking for tile 6, the second tile of the animation, still returns the whole [5, 6]
        // sequence.
        Assert.Equal((ushort[])[5, 6], (await p.GetTileAnimationAsync(6, AlteTro.Client.Core.Assets.TileLayer.Background, ct))!.FrameTileIds);

        var effect = (await p.GetEffectAsync(7, ct))!;
        // Two frames from the "play" clip. The 80 ms comes from its per-frame durations and
        // Additive from the piece manifest.
        Assert.Equal((2, 80, EffectBlendMode.Additive), (effect.Frames.Length, effect.FrameIntervalMs, effect.BlendMode));

        // Body and gear walk phase 4 both come from walk frame 3 (body frame 10, gear frame 4).
        var body = await p.GetAislingBodyAsync(1, Gender.Male, Direction.East, 4, ct);
        var gear = (await p.GetEquipmentSpriteAsync(EquipmentLayer.ArmorTorso, 5, Gender.Male, 0, Direction.East, 4, ct))!;
        // 111 is the canvas width from the piece manifest, not the 10-pixel frame width.
        Assert.Equal(111, body.Width);
        Assert.Equal((11, 5), (Red(body), Red(gear)));
        // The armour piece only has Right clips, yet a West request still yields a sprite.
        Assert.NotNull(await p.GetEquipmentSpriteAsync(EquipmentLayer.ArmorTorso, 5, Gender.Male, 0, Direction.West, 0, ct));

        // The assail clip has two frames. Frame 1 is also served for West, and the direction-less
        // emote piece answers for both East and West.
        Assert.Equal(2, await p.GetAislingBodyAnimationFrameCountAsync(1, Gender.Male, BodyAnimationKind.Assail, ct));
        Assert.NotNull(await p.GetAislingBodyAnimationFrameAsync(1, Gender.Male, BodyAnimationKind.Assail, Direction.West, 1, ct));
        Assert.NotNull(await p.GetEmoteOverlayFrameAsync(Gender.Male, Direction.East, 0, ct));
        Assert.NotNull(await p.GetEmoteOverlayFrameAsync(Gender.Male, Direction.West, 0, ct));
    }

    // Red channel of the first opaque pixel: the frame index + 1 that the piece drew there.
    private static byte Red(SpriteData s) =>
        s.RgbaPixels.Chunk(4).First(px => px[3] != 0)[0];

    [Fact]
    public async Task Sync_RebuildsTargetFromOlderArchive()
    {
        // The old archive holds only Map 1 and item sprite 1. The plan splits the target's blobs
        // into ones copyable from it and ones that must be fetched.
        var old = Subset("old.lrar", AssetKey.Map(1), AssetKey.ItemSprite(1));
        var target = ArchiveSkeleton.FromLrarFile(tree.Archive);
        using var have = LrarBlobInventory.Open(old);
        var plan = ArchiveDiff.PlanUpdate(target, have);
        Assert.NotEmpty(plan.Reusable);
        Assert.NotEmpty(plan.Missing);

        var output = Out("rebuilt.lrar");
        await using (var builder = new IncrementalArchiveBuilder(output, plan))
        {
            foreach (var r in plan.Reusable) await builder.CopyReusableAsync(r.BlobHash);
            await using var source = File.OpenRead(tree.Archive);
            foreach (var m in plan.Missing)
            {
                // Missing blobs are read from the full archive at header payload offset plus the
                // entry's payload offset, for OnDiskLength bytes.
                source.Position = (long)(target.Header.PayloadOffset + m.TargetPayloadOffset);
                await builder.WriteMissingAsync(m.BlobHash, source, (int)m.OnDiskLength);
            }
            await builder.CommitAsync();
        }
        // Byte equality shows that reused and fetched blobs together rebuild the exact target
        // layout.
        Assert.Equal(File.ReadAllBytes(tree.Archive), File.ReadAllBytes(output));
    }

    [Fact]
    public void Reader_RejectsBlobThatFailsMerkleCheck()
    {
        var target = ArchiveSkeleton.FromLrarFile(tree.Archive);
        var entry = target.Entries.First(e => e.Key == AssetKey.Map(1));
        var bytes = File.ReadAllBytes(tree.Archive);
        // Corrupts the first byte of Map 1's blob. Open still succeeds, so the check only fires
        // when that blob is read.
        bytes[(int)(target.Header.PayloadOffset + entry.PayloadOffset)] ^= 0xFF;
        var bad = Out("bad-blob.lrar");
        File.WriteAllBytes(bad, bytes);
        using var reader = AssetArchiveReader.Open(bad);
        Assert.Throws<InvalidDataException>(() => reader.GetBlob(AssetKey.Map(1)));
    }
}
