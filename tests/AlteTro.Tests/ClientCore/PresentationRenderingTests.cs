/*
 * Tests the client's rendering preparation without drawing anything. It checks the equipment layer
 * order for a dressed figure, dropping layers that have no art, and building and depth-sorting the
 * draw list from a game-state snapshot. It also covers round trips through the isometric
 * projection and walk tweening driven by a settable clock. Two further checks map wire body
 * animations to poses or emotes and convert legacy colour markup to BBCode. Each test builds its
 * own state, and TestClock lets the animator test step time exactly.
 */
using AlteTro.Client.Core;
using AlteTro.Client.Core.Assets;
using AlteTro.Client.Core.Rendering;
using AlteTro.Networking.Protocol;

namespace AlteTro.Tests.ClientCore;

public class PresentationRenderingTests
{
    private sealed class TestClock : IClock
    {
        public ulong NowMs { get; set; }
    }

    /// <summary>
    /// A female figure with a dyed head (5, colour 2), armour 1005 in colour 3, boots, weapon,
    /// shield and one accessory.
    /// </summary>
    private static AislingDisplay Dressed() => new()
    {
        Gender = Gender.Female,
        Head = new DyedSprite { SpriteId = 5, Color = 2 },
        Armor = new DyedSprite { SpriteId = 1005, Color = 3 },
        Boots = new DyedSprite { SpriteId = 7 },
        WeaponSpriteId = 9,
        ShieldSpriteId = 4,
        Accessory1 = new DyedSprite { SpriteId = 8 },
    };

    [Fact]
    public void ComposeLayers_OrdersBackViewAndFoldsOvercoatBand()
    {
        var layers = AislingCompositor.ComposeLayers(Dressed(), Direction.South);

        Assert.Equal(new[]
        {
            EquipmentLayer.HeadBackDetail, EquipmentLayer.AccessoryBack, EquipmentLayer.Head, EquipmentLayer.Boots,
            EquipmentLayer.Head, EquipmentLayer.Overcoat, EquipmentLayer.OvercoatArms, EquipmentLayer.HeadFrontDetail,
            EquipmentLayer.Weapon, EquipmentLayer.WeaponParry, EquipmentLayer.Shield, EquipmentLayer.AccessoryFront,
        }, layers.Select(l => l.Layer));
        // The third layer is the body even though its Layer value reads Head. The real head layer
        // comes two entries later.
        Assert.Equal(AislingLayerKind.Body, layers[2].Kind);
        // Armour 1005 in colour 3 is drawn as the Overcoat layer with sprite 5 and the same dye 3.
        Assert.Equal((5u, 3u), (layers[5].SpriteId, layers[5].DyeColor));

        var ghost = AislingCompositor.ComposeLayers(new AislingDisplay { BodyForm = BodyForm.Ghost }, Direction.North);
        // A ghost draws only one layer, the ghost body, whatever else is worn.
        Assert.Equal(AislingCompositor.GhostBodyId, Assert.Single(ghost).SpriteId);
    }

    [Fact]
    public void FigureDraw_DropsMissingEquipmentButNeverDrawsWithoutBody()
    {
        var layers = AislingCompositor.ComposeLayers(Dressed(), Direction.North);

        var noShield = AislingFigureDraw.Resolve(layers, l => l.Layer == EquipmentLayer.Shield ? null : l.Layer.ToString());
        // A null lookup removes only that layer. A null for the body layer empties the whole
        // result.
        Assert.Equal(layers.Count - 1, noShield.Count);
        Assert.Empty(AislingFigureDraw.Resolve(layers, l => l.Kind == AislingLayerKind.Body ? null : "x"));
        Assert.Equal(HorizontalShiftMode.HandHeld, EquipmentLayerSchema.ShiftModeFor(EquipmentLayer.WeaponParry));
    }

    [Fact]
    public void CollectDrawables_SynthesizesSelfLingersDyingAndSortsByDepth()
    {
        static VisibleEntity E(uint serial, EntityType type, int x, int y, long order = 0) =>
            new() { Serial = serial, Name = "e" + serial, Type = type, X = x, Y = y, AppearanceOrder = order };
        // The player's own drawable is built from CharacterId, name and position 2,2, taking its
        // display from visible entity 1.
        var snap = new GameState { CharacterId = 1, CharacterName = "Me", X = 2, Y = 2 };
        snap.VisibleEntities[1] = new VisibleEntity { Serial = 1, Name = "Me", Type = EntityType.Aisling, AislingDisplay = Dressed() };
        snap.VisibleEntities[5] = E(5, EntityType.Monster, 3, 3);
        snap.VisibleEntities[6] = E(6, EntityType.Item, 3, 3);
        snap.VisibleEntities[8] = E(8, EntityType.DeathPile, 1, 1);
        // Dying serial 9 is drawn as a Monster. The dying copy of serial 5 adds nothing because
        // serial 5 is still visible.
        snap.DyingEntities[9] = new DyingEntity { Entity = E(9, EntityType.SummonedCreature, 0, 0) };
        snap.DyingEntities[5] = new DyingEntity { Entity = E(5, EntityType.Monster, 0, 0) };
        snap.ActiveAnimations.Add(new EffectAnimation { Anchor = EffectAnchor.OnTile(1, 1) });
        // Only the tile-anchored effect becomes a ground effect. The one anchored to entity 5 is
        // not added here.
        snap.ActiveAnimations.Add(new EffectAnimation { Anchor = EffectAnchor.OnEntity(5) });

        var list = EntityDrawListBuilder.CollectDrawables(snap);
        EntityDrawListBuilder.CollectGroundEffects(snap, list);
        list.Add(EntityDrawListBuilder.MakeForegroundDrawable(3, 3, 20001, ForegroundSide.Left));
        list.Sort(EntityDrawListBuilder.CompareDepth);

        Assert.Equal(
            new[] { DrawableKind.Monster, DrawableKind.GroundEffect, DrawableKind.Aisling, DrawableKind.Item, DrawableKind.Monster, DrawableKind.ForegroundTile },
            list.Select(d => d.Kind));
        // Sorted order: dying 9 at 0,0, the ground effect at 1,1, self at 2,2, then at 3,3 the
        // item 6, monster 5 and the foreground tile. The death pile at 1,1 is not in the list.
        Assert.Equal(new uint[] { 9, 0, 1, 6, 5, 0 }, list.Select(d => d.Serial));
        Assert.Equal(Gender.Female, list[2].Gender);
        Assert.Equal(SpriteKind.Item, list[3].ItemIcon.Kind);
    }

    [Theory]
    [InlineData(0, 0)]
    [InlineData(3, 1)]
    [InlineData(7, 12)]
    public void Projection_TileCenterRoundTrips(int x, int y)
    {
        var (sx, sy) = IsometricProjection.TileToScreenCenter(x, y);
        Assert.Equal((x, y), IsometricProjection.ScreenToTile(sx, sy, 20, 20));
        // With the third argument equal to x, the same point yields null, so that bound is
        // exclusive.
        Assert.Null(IsometricProjection.ScreenToTile(sx, sy, x, 20));
    }

    [Fact]
    public void Animator_TweensOneTileStepThroughPhasesAndSnapsJumps()
    {
        var clock = new TestClock { NowMs = 1000 };
        // A walk tween lasts 200 ms on this clock.
        var animator = new EntityAnimator(clock, 200);
        var snap = new GameState { CharacterId = 1, CharacterName = "Me", MapId = 3 };
        Drawable At(int x, int y) => EntityDrawListBuilder.CollectDrawables(new GameState { CharacterId = 1, CharacterName = "Me", X = x, Y = y })[0];

        animator.Reconcile(snap, new[] { At(0, 0) });
        // A one-tile step at time 1000 sets the self walk deadline to 1000 + 200.
        Assert.Equal(1200ul, animator.Reconcile(snap, new[] { At(1, 0) }).SelfWalkDeadlineMs);

        clock.NowMs = 1100;
        Assert.True(animator.AdvanceTweens());
        Assert.True(animator.TryGetState(1, out var mid));
        // Halfway through the step (100 of 200 ms) the walk phase is 3, and the render position
        // lies between the two tiles.
        Assert.Equal(3, mid.WalkPhase);
        Assert.Equal((14.0, 21.0), EntityDrawListBuilder.ResolveRenderPositionF(mid, clock.NowMs, 200));

        clock.NowMs = 1200;
        animator.AdvanceTweens();
        animator.TryGetState(1, out var rest);
        Assert.Equal(0, rest.WalkPhase);
        // Once the step completes, the phase returns to 0 and no tween is left to advance.
        Assert.False(animator.AdvanceTweens());

        Assert.Null(animator.Reconcile(snap, new[] { At(3, 0) }).SelfWalkDeadlineMs);
        animator.TryGetState(1, out var jumped);
        // A three-tile move is not tweened. It sets no deadline and snaps From and To to 3.
        Assert.Equal((0, 3, 3), (jumped.WalkPhase, jumped.FromX, jumped.ToX));
    }

    [Theory]
    [InlineData(BodyAnimationType.BlowKiss, BodyAnimationKind.BlowKiss)]
    [InlineData(BodyAnimationType.Wave, BodyAnimationKind.Wave)]
    [InlineData(BodyAnimationType.TwoHandAtk, BodyAnimationKind.TwoHandAtk)]
    [InlineData(BodyAnimationType.Ouch, null)]
    public void BodyAnimation_PosesWireEmotesOverlaysTheRestAndMapsAttacks(BodyAnimationType wire, BodyAnimationKind? pose)
    {
        var state = new GameState();
        state.VisibleEntities[4] = new VisibleEntity { Serial = 4, Name = "a" };
        ClientView.Apply(state, new ServerEvent { EntityBodyAnimation = new EntityBodyAnimation { Serial = 4, Animation = wire } }, new ServerClock());
        Assert.Equal(pose, state.VisibleEntities[4].ActiveBodyAnimation?.Kind);
        // Wire emotes with a matching kind become body poses. Ouch has no pose and shows as an
        // emote overlay instead.
        Assert.Equal(pose is null, state.VisibleEntities[4].ActiveEmote is not null);
    }

    /// <summary>
    /// "[" is escaped as "[lb]". "{=b" and "{=c" open colours and each closes the one before. "{=z"
    /// closes without opening a new one, and a trailing "{=" stays as written.
    /// </summary>
    [Theory]
    [InlineData("plain [x]", "plain [lb]x]")]
    [InlineData("{=bHot{=cWarm", "[color=#ff3c52]Hot[/color][color=#ffe73b]Warm[/color]")]
    [InlineData("{=bRed{=zoff", "[color=#ff3c52]Red[/color]off")]
    [InlineData("tail {=", "tail {=")]
    public void LegacyText_BecomesBbcode(string source, string expected) =>
        Assert.Equal(expected, LegacyTextRenderer.ToBbcode(source));
}
