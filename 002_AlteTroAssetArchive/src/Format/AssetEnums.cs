namespace AlteTro.AssetArchive.Format;

// Key enums: each is stored as one byte of the encoded AssetKey, so their values are part of the wire format.

public enum AssetFamily : byte
{
    BackgroundTile = 1,
    ForegroundTile,
    AislingBody,
    AislingBodyAnimation,
    MonsterSprite,
    MonsterMeta,
    ItemSprite,
    Icon,
    HudImage,
    SkillIcon,
    SpellIcon,
    LegendIcon,
    Map,
    EquipmentSprite,
    EquipmentAnimation,
    TileAnimation,
    Music,
    SoundEffect,
    Effect,
    DyeColorTable,
    EmoteOverlay,
    AislingEquipment,
    WeaponArt,
}

public enum Sex : byte { Male, Female }

public enum BodyAnim : byte
{
    Assail, WizardCast, PriestCast, PlayNotes, HandsUp, TwoHandAtk, JumpAttack, Swipe, HeavySwipe, Jump, Kick,
    Punch, RoundHouseKick, Stab, DoubleStab, BowShot, HeavyBowShot, LongBowShot, Summon, BlowKiss, Wave,
}

public enum MonsterAnim : byte { Standing, Walking, Attack, Attack2, Attack3 }

public enum TileLayer : byte { Background, Foreground }

public enum EffectBlend : byte { Normal, Additive, SelfAlpha }

/// <summary>One index row: the key and the blob it points at (offset relative to the payload region).</summary>
public sealed record IndexEntry(AssetKey Key, ulong PayloadOffset, uint UncompressedLength, uint CompressedLength, byte[] BlobHash);
