using System.Collections.Generic;
using AlteTro.Client.Core.Assets;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Rendering;

/// <summary>
/// Derives the ordered art layer stack for a remote aisling from its
/// <see cref="AislingDisplay"/>. Pure (no SDL / filesystem): the shell
/// probes each spec and skips unresolved layers.
///
/// For the default body the head layers are interleaved around the
/// body/equipment sheets, in an order that depends on the facing.
/// Armor / overcoat art is emitted as a torso layer followed by its arms
/// layer. A wire sprite id of <c>&gt;= OvercoatImageBand</c> selects the
/// overcoat sheet.
/// </summary>
public static class AislingCompositor {
    /// <summary>
    /// The default standing body sheet.
    /// </summary>
    public const uint DefaultBodyId = 1;

    /// <summary>
    /// The body sheet of a dead player.
    /// </summary>
    public const uint GhostBodyId = 2;

    // The sprite id of the pants panel; the pants colour is its dye.
    private const uint PantsSpriteId = 1;

    /// <summary>
    /// Sprite ids at or above this value resolve against the overcoat
    /// image, offset by the band. Below the band the id names an Armor
    /// frame.
    /// </summary>
    private const uint OvercoatImageBand = 1000;

    /// <summary>
    /// The torso garment that wins the torso slot: the layer pair, the
    /// sprite id within its image and the dye colour.
    /// </summary>
    public readonly record struct TorsoGarment(
        EquipmentLayer TorsoLayer,
        EquipmentLayer ArmsLayer,
        uint SpriteId,
        uint DyeColor);

    /// <summary>
    /// The aisling body sheet a display wears: <see cref="GhostBodyId"/>
    /// while her body form is the death form, else
    /// <see cref="DefaultBodyId"/>.
    /// </summary>
    public static uint ResolveBodyId(AislingDisplay? display) {
        // A null display is never treated as dead and gets the default body.
        if (display?.BodyForm == BodyForm.Ghost) {
            return GhostBodyId;
        }

        return DefaultBodyId;
    }

    /// <summary>
    /// The ordered layers for one remote aisling. The default-body
    /// stack depends on <paramref name="facing"/>:
    /// <list type="bullet">
    /// <item><description>
    /// South / West draw the back head detail and back accessories
    /// first, then body, pants and boots, the head, the torso garment,
    /// the front head detail, weapon, shield and front accessories.
    /// </description></item>
    /// <item><description>
    /// North / East draw back accessories and the shield first, then
    /// body, pants, boots and the torso garment, then the head layers
    /// on top, followed by weapon and front accessories.
    /// </description></item>
    /// </list>
    /// </summary>
    public static IReadOnlyList<AislingLayerSpec> ComposeLayers(
        AislingDisplay? display,
        Direction facing) {
        // The capacity of 18 only presizes the list and does not limit the number of layers.
        var result = new List<AislingLayerSpec>(18);
        uint bodyId = ResolveBodyId(display);

        // Non-default bodies draw flat: one body sheet, no body-worn gear
        // composition.
        if (bodyId != DefaultBodyId) {
            // The ghost body is emitted with the Head layer slot and no dye. Gear, head and
            // accessories are all dropped.
            result.Add(new AislingLayerSpec(
                AislingLayerKind.Body,
                EquipmentLayer.Head,
                bodyId,
                0));
            return result;
        }

        // South and West are treated as seeing the back. The back head detail and back accessories
        // are drawn first, so everything else covers them.
        bool seeBack = facing == Direction.South || facing == Direction.West;

        if (seeBack) {
            EmitHead(result, display, EquipmentLayer.HeadBackDetail);
            EmitAccessories(result, display, EquipmentLayer.AccessoryBack);
            EmitBody(result);
            EmitPants(result, display);
            EmitBoots(result, display);
            EmitHead(result, display, EquipmentLayer.Head);
            EmitArmorOrOvercoatPair(result, display);
            EmitHead(result, display, EquipmentLayer.HeadFrontDetail);
            EmitWeaponPair(result, display);
            EmitShield(result, display);
            EmitAccessories(result, display, EquipmentLayer.AccessoryFront);
        }
        else {
            // In the North/East stack the shield is drawn before the body so the figure covers it.
            // The head layers come after the torso garment, so they sit on top.
            EmitAccessories(result, display, EquipmentLayer.AccessoryBack);
            EmitShield(result, display);
            EmitBody(result);
            EmitPants(result, display);
            EmitBoots(result, display);
            EmitArmorOrOvercoatPair(result, display);
            EmitHead(result, display, EquipmentLayer.HeadFrontDetail);
            // The order here is HeadFrontDetail, Head, HeadBackDetail, which is the reverse of the
            // South/West stack.
            EmitHead(result, display, EquipmentLayer.Head);
            EmitHead(result, display, EquipmentLayer.HeadBackDetail);
            EmitWeaponPair(result, display);
            EmitAccessories(result, display, EquipmentLayer.AccessoryFront);
        }

        return result;
    }

    private static void EmitBody(List<AislingLayerSpec> result) {
        // Exactly one Body-kind layer is emitted per default stack. AislingFigureDraw treats the
        // figure as unresolved when that layer fails to resolve.
        result.Add(new AislingLayerSpec(
            AislingLayerKind.Body,
            EquipmentLayer.Head,
            DefaultBodyId,
            0));
    }

    /// <summary>
    /// The pants panel: sprite id <see cref="PantsSpriteId"/> on the
    /// <see cref="EquipmentLayer.Pants"/> layer, dyed with the player's
    /// pants colour.
    /// </summary>
    private static void EmitPants(List<AislingLayerSpec> result, AislingDisplay? display) {
        // The pants colour is used as the dye value. The sprite id is always PantsSpriteId.
        uint pantsColor = display?.PantsColor ?? 0;
        if (pantsColor == 0) {
            // No pants colour: the pants layer is not drawn.
            return;
        }

        // A nonzero pants colour is enough for the pants layer. No sprite id comes from the
        // display.
        result.Add(new AislingLayerSpec(
            AislingLayerKind.Equipment,
            EquipmentLayer.Pants,
            PantsSpriteId,
            pantsColor));
    }

    private static void EmitHead(
        List<AislingLayerSpec> result,
        AislingDisplay? display,
        EquipmentLayer layer) {
        // The same head sprite and colour are emitted on each head layer slot. A zero sprite id
        // skips all three.
        if (display?.Head is not { } head || head.SpriteId == 0) {
            return;
        }
        result.Add(new AislingLayerSpec(
            AislingLayerKind.Equipment,
            layer,
            head.SpriteId,
            head.Color));
    }

    private static void EmitBoots(List<AislingLayerSpec> result, AislingDisplay? display) {
        if (display?.Boots is not { } boots || boots.SpriteId == 0) {
            return;
        }
        result.Add(new AislingLayerSpec(
            AislingLayerKind.Equipment,
            EquipmentLayer.Boots,
            boots.SpriteId,
            boots.Color));
    }

    /// <summary>
    /// The torso garment layer followed by its arms layer, both with the
    /// same sprite id and dye, so the arms art lands after the torso in
    /// every facing stack.
    /// </summary>
    private static void EmitArmorOrOvercoatPair(
        List<AislingLayerSpec> result,
        AislingDisplay? display) {
        // The arms layer is always emitted right after the torso layer, so no other layer can come
        // between them.
        if (ResolveTorsoGarment(display) is not { } torso) {
            return;
        }

        result.Add(new AislingLayerSpec(
            AislingLayerKind.Equipment,
            torso.TorsoLayer,
            torso.SpriteId,
            torso.DyeColor));
        result.Add(new AislingLayerSpec(
            AislingLayerKind.Equipment,
            torso.ArmsLayer,
            torso.SpriteId,
            torso.DyeColor));
    }

    /// <summary>
    /// Which torso garment wins the torso slot: the overcoat beats the
    /// armour; ids at or above <see cref="OvercoatImageBand"/> fold onto
    /// the overcoat image.
    /// </summary>
    public static TorsoGarment? ResolveTorsoGarment(AislingDisplay? display) {
        // The overcoat wins the slot whenever its sprite id is nonzero. The armour is used only as
        // a fallback, and a zero id on both means no torso layers.
        DyedSprite? source = display?.Overcoat is { SpriteId: not 0 } overcoat
            ? overcoat
            : display?.Armor is { SpriteId: not 0 } armor
                ? armor
                : null;
        if (source is null) {
            return null;
        }

        // The band is decided by the chosen sprite's id, not by which slot it came from. An armour
        // id of 1005 draws overcoat frame 5, and an overcoat id of 12 draws armour frame 12.
        return source.SpriteId >= OvercoatImageBand
            ? new TorsoGarment(
                EquipmentLayer.Overcoat,
                EquipmentLayer.OvercoatArms,
                source.SpriteId - OvercoatImageBand,
                source.Color)
            : new TorsoGarment(
                EquipmentLayer.ArmorTorso,
                EquipmentLayer.ArmorArms,
                source.SpriteId,
                source.Color);
    }

    private static void EmitWeaponPair(List<AislingLayerSpec> result, AislingDisplay? display) {
        uint weapon = display?.WeaponSpriteId ?? 0;
        if (weapon == 0) {
            return;
        }

        // Weapon and parry layers share the sprite id, carry no dye, and are always emitted
        // together.
        result.Add(new AislingLayerSpec(
            AislingLayerKind.Equipment,
            EquipmentLayer.Weapon,
            weapon,
            0));
        result.Add(new AislingLayerSpec(
            AislingLayerKind.Equipment,
            EquipmentLayer.WeaponParry,
            weapon,
            0));
    }

    private static void EmitShield(List<AislingLayerSpec> result, AislingDisplay? display) {
        uint shield = display?.ShieldSpriteId ?? 0;
        if (shield == 0) {
            return;
        }

        result.Add(new AislingLayerSpec(
            AislingLayerKind.Equipment,
            EquipmentLayer.Shield,
            shield,
            0));
    }

    private static void EmitAccessories(
        List<AislingLayerSpec> result,
        AislingDisplay? display,
        EquipmentLayer layer) {
        if (display is null) {
            return;
        }

        // Accessories are emitted in slot order 1, 2, 3. Each nonzero one goes on the layer passed
        // in, which is the back or front accessory layer.
        TryEmitAccessory(result, display.Accessory1, layer);
        TryEmitAccessory(result, display.Accessory2, layer);
        TryEmitAccessory(result, display.Accessory3, layer);
    }

    private static void TryEmitAccessory(
        List<AislingLayerSpec> result,
        DyedSprite? accessory,
        EquipmentLayer layer) {
        if (accessory is null || accessory.SpriteId == 0) {
            return;
        }

        result.Add(new AislingLayerSpec(
            AislingLayerKind.Equipment,
            layer,
            accessory.SpriteId,
            accessory.Color));
    }
}
