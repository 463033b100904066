/*
 * AssetKey identifies one asset by a family tag, a 32-bit id and per-family qualifiers such as
 * sex, direction, animation and frame, and converts that identity to and from a fixed 16-byte
 * big-endian form. The static builders set only the fields a family uses and leave the rest at the
 * constructor defaults, so the same request always yields equal keys and identical bytes. EncodeTo
 * writes the layout into a caller's span, Encode wraps it in a new array, and Decode reads it back
 * while ignoring the three reserved bytes.
 */
using System.Buffers.Binary;

using AlteTro.Client.Core.Assets;
using AlteTro.Networking.Protocol;

namespace AlteTro.AssetArchive.Format;

/// <summary>
/// Composite asset key — the unit of identity on the wire and in the cache.
///
/// 16-byte fixed encoding (big-endian):
///   byte  0        : AssetFamily (1)
///   bytes 1..4     : Id (u32 BE)
///   byte  5        : Sex
///   byte  6        : Direction
///   bytes 7        : EquipmentLayer
///   bytes 8        : BodyAnim
///   byte  9        : MonsterAnim
///   byte  10       : TileLayer
///   byte  11       : Theme
///   byte  12       : Phase
///   bytes 13..15   : reserved
///
/// Per-family wire shape: fields not definitional to a given family stay at their defaults.
/// </summary>
public readonly record struct AssetKey
{
    /// <summary>
    /// Both EncodeTo and Decode check spans against this size. Longer spans are accepted, and only
    /// their first 16 bytes are touched.
    /// </summary>
    public const int EncodedLength = 16;

    public AssetFamily Family { get; init; }
    public uint Id { get; init; }
    public Sex Sex { get; init; }
    public Direction Direction { get; init; }
    public byte Phase { get; init; }
    public MonsterAnim Anim { get; init; }
    public TileLayer Layer { get; init; }
    public EquipmentLayer EquipmentLayer { get; init; }
    public BodyAnim BodyAnim { get; init; }
    public byte Theme { get; init; }

    /// <summary>
    /// Every qualifier has a default so that builders can name only what their family needs. Decode
    /// supplies all of them explicitly from the bytes.
    /// </summary>
    public AssetKey(
        AssetFamily Family,
        uint Id,
        Sex Sex = Sex.Male,
        Direction Direction = Direction.North,
        byte Phase = 0,
        MonsterAnim Anim = MonsterAnim.Standing,
        TileLayer Layer = TileLayer.Background,
        EquipmentLayer EquipmentLayer = EquipmentLayer.Shield,
        BodyAnim BodyAnim = BodyAnim.Assail,
        byte Theme = 0)
    {
        this.Family = Family;
        this.Id = Id;
        this.Sex = Sex;
        this.Direction = Direction;
        this.Phase = Phase;
        this.Anim = Anim;
        this.Layer = Layer;
        this.EquipmentLayer = EquipmentLayer;
        this.BodyAnim = BodyAnim;
        this.Theme = Theme;
    }

    // ---- Per-family key builders ----

    public static AssetKey BackgroundTile(uint tileId) =>
        new(AssetFamily.BackgroundTile, tileId);

    public static AssetKey ForegroundTile(uint tileId) =>
        new(AssetFamily.ForegroundTile, tileId);

    /// <summary>
    /// The int phase goes through a checked byte cast, so a value below 0 or above 255, such as
    /// 300, throws OverflowException instead of wrapping to 44. The other builders that take phase
    /// or frameIndex follow the same rule.
    /// </summary>
    public static AssetKey AislingBody(uint bodyId, Sex sex, Direction dir, int phase) =>
        new(AssetFamily.AislingBody, bodyId, Sex: sex, Direction: dir, Phase: checked((byte)phase));

    public static AssetKey AislingBodyAnimation(uint bodyId, Sex sex, BodyAnim anim, Direction dir, int frameIndex) =>
        new(AssetFamily.AislingBodyAnimation, bodyId, Sex: sex, BodyAnim: anim, Direction: dir, Phase: checked((byte)frameIndex));

    public static AssetKey MonsterSprite(uint spriteId, MonsterAnim anim, int phase, Direction dir) =>
        new(AssetFamily.MonsterSprite, spriteId, Direction: dir, Anim: anim, Phase: checked((byte)phase));

    public static AssetKey ItemSprite(uint spriteId) =>
        new(AssetFamily.ItemSprite, spriteId);

    public static AssetKey Icon(uint id) =>
        new(AssetFamily.Icon, id);

    /// <summary>
    /// The element's numeric value becomes the Id, and theme is stored in byte 11.
    /// </summary>
    public static AssetKey Hud(HudElement element, byte theme) =>
        new(AssetFamily.HudImage, (uint)element, Theme: theme);

    public static AssetKey SkillIcon(uint iconId) =>
        new(AssetFamily.SkillIcon, iconId);

    public static AssetKey SpellIcon(uint iconId) =>
        new(AssetFamily.SpellIcon, iconId);

    public static AssetKey LegendIcon(uint iconId) =>
        new(AssetFamily.LegendIcon, iconId);

    public static AssetKey Map(uint mapId) =>
        new(AssetFamily.Map, mapId);

    public static AssetKey MonsterMeta(uint spriteId) =>
        new(AssetFamily.MonsterMeta, spriteId);

    public static AssetKey EquipmentSprite(EquipmentLayer layer, uint spriteId, Sex sex, Direction dir, int phase) =>
        new(AssetFamily.EquipmentSprite, spriteId, Sex: sex, Direction: dir, Phase: checked((byte)phase), EquipmentLayer: layer);

    public static AssetKey EquipmentAnimation(EquipmentLayer layer, uint spriteId, Sex sex, BodyAnim anim, Direction dir, int frameIndex) =>
        new(AssetFamily.EquipmentAnimation, spriteId, Sex: sex, BodyAnim: anim, Direction: dir, Phase: checked((byte)frameIndex), EquipmentLayer: layer);

    public static AssetKey TileAnimation(uint tileId, TileLayer layer) =>
        new(AssetFamily.TileAnimation, tileId, Layer: layer);

    public static AssetKey Music(uint trackId) =>
        new(AssetFamily.Music, trackId);

    public static AssetKey SoundEffect(uint soundId) =>
        new(AssetFamily.SoundEffect, soundId);

    public static AssetKey Effect(uint effectId) =>
        new(AssetFamily.Effect, effectId);

    /// <summary>
    /// This builder takes no argument, so every dye table key is the same key: family DyeColorTable
    /// with Id 0.
    /// </summary>
    public static AssetKey DyeColorTable() =>
        new(AssetFamily.DyeColorTable, 0);

    /// <summary>
    /// Unlike the animation builders, this one stores the frame index as the Id rather than in
    /// Phase, so Phase stays 0. Sex and dir bind by position to the constructor's third and fourth
    /// parameters.
    /// </summary>
    public static AssetKey EmoteOverlay(uint frameIndex, Sex sex, Direction dir) =>
        new(AssetFamily.EmoteOverlay, frameIndex, sex, dir);

    // ---- Byte encoding ----

    public void EncodeTo(Span<byte> dest)
    {
        // A short span is rejected before any byte is written, so a failed call leaves dest
        // unchanged.
        if (dest.Length < EncodedLength)
            throw new ArgumentException($"AssetKey encoding needs {EncodedLength} bytes; got {dest.Length}.", nameof(dest));

        dest[0]  = (byte)Family;
        // The Id is written big-endian, so 0x01020304 lands as bytes 01 02 03 04 at offsets 1 to
        // 4.
        BinaryPrimitives.WriteUInt32BigEndian(dest.Slice(1, 4), Id);
        dest[5]  = (byte)Sex;
        dest[6]  = (byte)Direction;
        dest[7]  = (byte)EquipmentLayer;
        dest[8]  = (byte)BodyAnim;
        dest[9]  = (byte)Anim;
        dest[10] = (byte)Layer;
        dest[11] = Theme;
        dest[12] = Phase;
        // The reserved bytes are zeroed explicitly because the caller's span may still hold old
        // data.
        dest[13] = 0; // reserved
        dest[14] = 0;
        dest[15] = 0;
    }

    /// <summary>
    /// This form allocates a new 16-byte array on every call.
    /// </summary>
    public byte[] Encode()
    {
        byte[] bytes = new byte[EncodedLength];
        EncodeTo(bytes);
        return bytes;
    }

    /// <summary>
    /// Each byte is cast straight to its enum with no check that it names a defined member, so an
    /// unknown family or direction byte decodes without error.
    /// </summary>
    public static AssetKey Decode(ReadOnlySpan<byte> src)
    {
        if (src.Length < EncodedLength)
            throw new ArgumentException($"AssetKey decoding needs {EncodedLength} bytes; got {src.Length}.", nameof(src));

        return new AssetKey(
            Family: (AssetFamily)src[0],
            Id: BinaryPrimitives.ReadUInt32BigEndian(src.Slice(1, 4)),
            Sex: (Sex)src[5],
            Direction: (Direction)src[6],
            EquipmentLayer: (EquipmentLayer)src[7],
            BodyAnim: (BodyAnim)src[8],
            Anim: (MonsterAnim)src[9],
            Layer: (TileLayer)src[10],
            Theme: src[11],
            Phase: src[12]);
    }
}
