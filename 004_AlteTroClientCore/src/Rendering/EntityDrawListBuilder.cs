using System;
using System.Collections.Generic;
using AlteTro.Client.Core.Assets;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Rendering;

/// <summary>
/// Transform a <see cref="GameState"/> snapshot into the list of <see cref="Drawable"/>
/// instances the host paints for one frame. All genuinely pure; no Godot types in,
/// no Godot types out.
/// </summary>
public static class EntityDrawListBuilder
{
    /// <summary>
    /// Collect renderable entities from one snapshot.
    /// </summary>
    public static List<Drawable> CollectDrawables(GameState snap)
    {
        // One extra slot for the synthesized self entry.
        var drawables = new List<Drawable>(snap.VisibleEntities.Count + 1);

        // Self is synthesized as an Aisling so the local character always draws
        // even when the server has not placed us in VisibleEntities.
        //
        // Gate on TWO conditions:
        //   (a) CharacterId != 0            — pregame snapshot has none assigned
        //   (b) CharacterName not empty     — the serial check alone does not
        //                                     tell a pregame snapshot from an
        //                                     in-world one
        if (snap.CharacterId != 0 && !string.IsNullOrEmpty(snap.CharacterName))
        {
            // Apply the server-supplied gender and AislingDisplay when the entity is
            // present in the snapshot's VisibleEntities for self; synthetic self
            // (no echoed Aisling row yet) defaults to Male with no AislingDisplay.
            var selfGender = Gender.Male;
            AislingDisplay? selfAislingDisplay = null;
            BodyAnimationOverlay? selfBodyAnimation = null;
            EmoteOverlay? selfEmote = null;
            if (snap.VisibleEntities.TryGetValue(snap.CharacterId, out var selfEntity))
            {
                var display = selfEntity.AislingDisplay;
                if (display is not null)
                {
                    selfAislingDisplay = display;
                    // Unspecified keeps the Male default rather than passing Unspecified to the
                    // drawable.
                    if (display.Gender != Gender.Unspecified)
                    {
                        selfGender = display.Gender;
                    }
                }

                selfBodyAnimation = selfEntity.ActiveBodyAnimation;
                selfEmote = selfEntity.ActiveEmote;
            }

            drawables.Add(new Drawable(
                DrawableKind.Aisling,
                snap.CharacterId,
                snap.X,
                snap.Y,
                snap.Facing,
                snap.CharacterName,
                EntityType.Aisling,
                spriteId: 0,
                foregroundTileId: 0,
                foregroundSide: ForegroundSide.Left,
                gender: selfGender,
                aislingDisplay: selfAislingDisplay,
                activeBodyAnimation: selfBodyAnimation,
                activeEmote: selfEmote));
        }

        foreach (var (serial, e) in snap.VisibleEntities)
        {
            // Self was already added above from the snapshot position, so its row here would draw
            // it twice.
            if (serial == snap.CharacterId)
            {
                continue;
            }

            var drawable = MakeEntityDrawable(serial, e);
            if (drawable is not null)
            {
                drawables.Add(drawable.Value);
            }
        }

        // Linger a just-despawned entity at its last tile so its death frames
        // can finish instead of the sprite vanishing.
        foreach (var (serial, dying) in snap.DyingEntities)
        {
            // A serial that is both visible and dying draws once, from the live row.
            if (snap.VisibleEntities.ContainsKey(serial))
            {
                continue; // genuinely still present this frame
            }

            var drawable = MakeEntityDrawable(serial, dying.Entity);
            if (drawable is not null)
            {
                drawables.Add(drawable.Value);
            }
        }

        return drawables;
    }

    /// <summary>
    /// Classify + build one non-self <see cref="Drawable"/> from a visible entity,
    /// or <c>null</c> when its <see cref="EntityType"/> is unrenderable. Shared by
    /// the live <see cref="GameState.VisibleEntities"/> path and the
    /// <see cref="GameState.DyingEntities"/> death-linger path so both classify
    /// (and so resolve sprites) identically.
    /// </summary>
    private static Drawable? MakeEntityDrawable(uint serial, VisibleEntity e)
    {
        var kind = ClassifyEntityType(e.Type);
        if (kind is null)
        {
            return null;
        }

        var gender = Gender.Male;
        AislingDisplay? aislingDisplay = null;

        // Non-self Aislings still carry their AislingDisplay so they render with
        // their server-supplied appearance.
        if (kind == DrawableKind.Aisling && e.AislingDisplay is { } display)
        {
            aislingDisplay = display;
            if (display.Gender != Gender.Unspecified)
            {
                gender = display.Gender;
            }
        }

        return new Drawable(
            kind.Value,
            serial,
            e.X,
            e.Y,
            e.Facing,
            e.Name,
            e.Type,
            e.SpriteId,
            foregroundTileId: 0,
            foregroundSide: ForegroundSide.Left,
            gender: gender,
            aislingDisplay: aislingDisplay,
            activeBodyAnimation: e.ActiveBodyAnimation,
            activeEmote: e.ActiveEmote,
            appearanceOrder: e.AppearanceOrder,
            itemColor: e.ItemColor);
    }

    /// <summary>
    /// Map an <see cref="EntityType"/> wire tag to one of the depth-sortable render buckets.
    /// Returns <c>null</c> for any tag outside the aisling, monster-like and item groups —
    /// the host should drop the entity rather than render it as a mystery.
    /// </summary>
    public static DrawableKind? ClassifyEntityType(EntityType type) => type switch
    {
        EntityType.Unspecified or EntityType.Aisling => DrawableKind.Aisling,
        _ when IsMonsterLike(type) => DrawableKind.Monster,
        EntityType.Item or EntityType.Money => DrawableKind.Item,
        _ => null,
    };

    /// <summary>
    /// Whether an entity type belongs to the monster render bucket — creatures, monsters,
    /// mundanes, downed players and the remaining mobile tags. <see cref="ClassifyEntityType"/>
    /// routes through this so both share one source of truth.
    /// </summary>
    public static bool IsMonsterLike(EntityType type) =>
        type is EntityType.SummonedCreature or EntityType.Mundane or EntityType.DownedPlayer or EntityType.Monster;

    /// <summary>
    /// Layer-order tiebreak for the depth sort (<see cref="CompareDepth"/>).
    ///
    /// Within one depth band a dropped <em>item</em> renders before any creature
    /// standing on it; aislings and monsters share the mobile band and only differ
    /// by screen X; foreground tiles draw after every entity; ground effects draw
    /// last. Unknown kinds take the mobile band.
    /// </summary>
    public static int LayerOrder(DrawableKind kind) => kind switch
    {
        DrawableKind.Item => 0,
        DrawableKind.Aisling or DrawableKind.Monster => 1,
        DrawableKind.ForegroundTile => 2,
        DrawableKind.GroundEffect => 3,
        _ => 1,
    };

    /// <summary>
    /// Comparer implementing the full draw-order contract for
    /// <c>IOrderedEnumerable.ThenBy</c>: isometric depth (<see cref="IsometricProjection.DepthKey"/>)
    /// primary, layer band (<see cref="LayerOrder"/>) secondary, tile X tertiary
    /// (higher X renders later), insertion order (<see cref="Drawable.AppearanceOrder"/>)
    /// quaternary. The depth key is an integer so the comparator does not allocate.
    /// </summary>
    public static int CompareDepth(Drawable a, Drawable b)
    {
        var aDepth = IsometricProjection.DepthKey(a.X, a.Y);
        var bDepth = IsometricProjection.DepthKey(b.X, b.Y);
        if (aDepth != bDepth)
        {
            return aDepth.CompareTo(bDepth);
        }

        int aLayer = LayerOrder(a.Kind), bLayer = LayerOrder(b.Kind);
        if (aLayer != bLayer)
        {
            return aLayer.CompareTo(bLayer);
        }

        if (a.X != b.X)
        {
            return a.X.CompareTo(b.X);
        }

        // Equal on every key falls to appearance order, so ties keep a stable order whatever sort
        // algorithm the host uses.
        return a.AppearanceOrder.CompareTo(b.AppearanceOrder);
    }

    /// <summary>
    /// Whether a foreground tile id is client-rendered rather than server-baked
    /// into the ground — the gate that keeps the two from double-drawing.
    /// </summary>
    public static bool IsRenderedTileIndex(int id) => id > 10012 || id % 10000 > 12;

    /// <summary>
    /// Convert the snapshot's per-frame effect list into ground-effect drawables.
    /// Effects without a tile anchor are skipped. Returns drawables of
    /// <see cref="DrawableKind.GroundEffect"/> kind, which the depth comparer
    /// places after the other layers of the same depth.
    /// </summary>
    public static void CollectGroundEffects(GameState snap, List<Drawable> drawables)
    {
        var anims = snap.ActiveAnimations;
        for (int i = 0; i < anims.Count; i++)
        {
            var anim = anims[i];
            var anchor = anim.Anchor;
            // Only tile-anchored effects get a drawable; the null coordinates default to 0 only as
            // a fallback.
            if (!anchor.IsTileAnchored)
            {
                continue;
            }

            drawables.Add(new Drawable(
                DrawableKind.GroundEffect,
                serial: 0u,
                x: anchor.TileX.GetValueOrDefault(),
                y: anchor.TileY.GetValueOrDefault(),
                facing: Direction.South,
                name: null,
                type: EntityType.Unspecified,
                spriteId: 0,
                foregroundTileId: 0,
                foregroundSide: ForegroundSide.Left,
                gender: Gender.Male,
                appearanceOrder: i,
                effectAnimation: anim));
        }
    }

    /// <summary>
    /// Build one foreground tile drawable. The render path picks the matching
    /// atlas tile from <see cref="Drawable.ForegroundTileId"/>
    /// and <see cref="Drawable.ForegroundSide"/>.
    /// </summary>
    public static Drawable MakeForegroundDrawable(int x, int y, int id, ForegroundSide side) =>
        new(
            DrawableKind.ForegroundTile,
            serial: 0u,
            x: x,
            y: y,
            facing: Direction.South,
            name: null,
            type: EntityType.Unspecified,
            spriteId: 0,
            foregroundTileId: id,
            foregroundSide: side,
            gender: Gender.Male);

    /// <summary>
    /// Pixel-position resolver for the host's per-frame <c>_Draw()</c>. Walking
    /// entities are mid-tween between two tile grid positions; everything else
    /// sits on its authoritative tile.
    ///
    /// <paramref name="zoomX"/> / <paramref name="zoomY"/> are forwarded to
    /// <see cref="PixelGrid.Quantize(double, double)"/> so tween pixel positions
    /// snap to the nearest screen-pixel boundary instead of wobbling mid-pixel.
    /// </summary>
    public static (float ScreenX, float ScreenY) ResolveRenderPosition(
        EntityAnimState state, ulong now, int tweenDurationMs, double zoomX, double zoomY, bool smoothMovement = true)
    {
        var (x, y) = ResolveRenderPositionF(state, now, tweenDurationMs, smoothMovement);
        return ((float)PixelGrid.Quantize(x, zoomX), (float)PixelGrid.Quantize(y, zoomY));
    }

    /// <summary>
    /// Fractional, un-quantized body of <see cref="ResolveRenderPosition"/>.
    /// </summary>
    /// <remarks>
    /// <c>smoothMovement</c> selects between two walk animations:
    /// <list type="bullet">
    /// <item><description><c>true</c> — the screen position is interpolated linearly
    /// over the elapsed part of <paramref name="tweenDurationMs"/>.</description></item>
    /// <item><description><c>false</c> — the screen position advances in steps that
    /// follow the walk phase: one quarter of the tile per completed phase.</description></item>
    /// </list>
    /// </remarks>
    public static (double ScreenX, double ScreenY) ResolveRenderPositionF(
        EntityAnimState state, ulong now, int tweenDurationMs, bool smoothMovement = true)
    {
        // At rest the sprite sits on the target tile, whatever the from tile holds.
        if (state.WalkPhase == 0)
        {
            return IsometricProjection.TileToScreenCenter(state.ToX, state.ToY);
        }

        double pace;
        if (smoothMovement)
        {
            var elapsed = (long)(now - state.WalkStartMs);
            // An elapsed time at or past the duration pins pace to 1, so a tween not yet ended by
            // AdvanceTweens still stops on the target.
            pace = elapsed >= tweenDurationMs ? 1.0 : (double)elapsed / tweenDurationMs;
        }
        else
        {
            // WalkPhase runs 1..WalkPhaseCount, so pace equals the steps completed
            // so far (0, 0.25, 0.5, 0.75).
            pace = (state.WalkPhase - 1) / (double)EntityAnimator.WalkPhaseCount;
        }

        return IsometricProjection.LerpTilePositionF(state.FromX, state.FromY, state.ToX, state.ToY, pace);
    }
}
