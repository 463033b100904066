/*
 * Defines protobuf enums for appearance, body animations, body form, dialogue and community
 * options, and facing direction; OriginalName holds each .proto name used by Google.Protobuf's
 * reflection and JSON. A number received that no member names still reaches code as that integer
 * cast to the enum, so switches over these types need a default branch.
 */
#pragma warning disable CS0612, CS1591, CS3021, CS8981, IDE0079
#region Designer generated code

using pbr = global::Google.Protobuf.Reflection;

namespace AlteTro.Networking.Protocol;

#region Enums
/// <summary>
/// Hair is the only appearance kind besides the zero default.
/// </summary>
public enum AppearanceKind {
  [pbr::OriginalName("APPEARANCE_KIND_UNSPECIFIED")] Unspecified = 0,
  [pbr::OriginalName("APPEARANCE_KIND_HAIR")] Hair = 1,
}

/// <summary>
/// Values are not contiguous: members run 0 to 44 with gaps and 128 to 145 without gaps, so code
/// must not index arrays by these values or assume every number in range is a member.
/// </summary>
public enum BodyAnimationType {
  [pbr::OriginalName("BODY_ANIMATION_TYPE_NONE")] None = 0,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_ASSAIL")] Assail = 1,
  /// <summary>
  /// HandsUp is 6 and HandsUp2 is 138; they are separate members.
  /// </summary>
  [pbr::OriginalName("BODY_ANIMATION_TYPE_HANDS_UP")] HandsUp = 6,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_SMILE")] Smile = 9,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_CRY")] Cry = 10,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_FROWN")] Frown = 11,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_WINK")] Wink = 12,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_SURPRISE")] Surprise = 13,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_TONGUE")] Tongue = 14,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_PLEASANT")] Pleasant = 15,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_SNORE")] Snore = 16,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_MOUTH")] Mouth = 17,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_BLOW_KISS")] BlowKiss = 21,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_WAVE")] Wave = 22,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_ROCK_ON")] RockOn = 23,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_PEACE")] Peace = 24,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_STOP")] Stop = 25,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_OUCH")] Ouch = 26,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_IMPATIENT")] Impatient = 27,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_SHOCK")] Shock = 28,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_PLEASURE")] Pleasure = 29,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_LOVE")] Love = 30,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_SWEAT_DROP")] SweatDrop = 31,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_WHISTLE")] Whistle = 32,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_IRRITATION")] Irritation = 33,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_SILLY")] Silly = 34,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_CUTE")] Cute = 35,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_YELLING")] Yelling = 36,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_MISCHIEVOUS")] Mischievous = 37,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_EVIL")] Evil = 38,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_HORROR")] Horror = 39,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_PUPPY_DOG")] PuppyDog = 40,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_STONE_FACED")] StoneFaced = 41,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_TEARS")] Tears = 42,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_FIRED_UP")] FiredUp = 43,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_CONFUSED")] Confused = 44,
  /// <summary>
  /// From here the numbering jumps to 128; numbers 45 to 127 name no member.
  /// </summary>
  [pbr::OriginalName("BODY_ANIMATION_TYPE_PRIEST_CAST")] PriestCast = 128,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_TWO_HAND_ATK")] TwoHandAtk = 129,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_JUMP")] Jump = 130,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_KICK")] Kick = 131,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_PUNCH")] Punch = 132,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_ROUND_HOUSE_KICK")] RoundHouseKick = 133,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_STAB")] Stab = 134,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_DOUBLE_STAB")] DoubleStab = 135,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_WIZARD_CAST")] WizardCast = 136,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_PLAY_NOTES")] PlayNotes = 137,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_HANDS_UP2")] HandsUp2 = 138,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_SWIPE")] Swipe = 139,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_HEAVY_SWIPE")] HeavySwipe = 140,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_JUMP_ATTACK")] JumpAttack = 141,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_BOW_SHOT")] BowShot = 142,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_HEAVY_BOW_SHOT")] HeavyBowShot = 143,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_LONG_BOW_SHOT")] LongBowShot = 144,
  [pbr::OriginalName("BODY_ANIMATION_TYPE_SUMMON")] Summon = 145,
}

/// <summary>
/// Normal is the zero default, so a form that is never sent reads as Normal.
/// </summary>
public enum BodyForm {
  [pbr::OriginalName("BODY_FORM_NORMAL")] Normal = 0,
  [pbr::OriginalName("BODY_FORM_GHOST")] Ghost = 1,
}

/// <summary>
/// Unspecified is zero, so an action that is never set reads as neither return, close nor cancel.
/// </summary>
public enum ChromeAction {
  [pbr::OriginalName("CHROME_ACTION_UNSPECIFIED")] Unspecified = 0,
  [pbr::OriginalName("CHROME_ACTION_RETURN_TO_TOP")] ReturnToTop = 1,
  [pbr::OriginalName("CHROME_ACTION_CLOSE")] Close = 2,
  [pbr::OriginalName("CHROME_ACTION_CANCEL")] Cancel = 3,
}

/// <summary>
/// An unset reason reads as Unspecified, distinct from Completed, Cancelled and Error.
/// </summary>
public enum CloseReason {
  [pbr::OriginalName("CLOSE_REASON_UNSPECIFIED")] Unspecified = 0,
  [pbr::OriginalName("CLOSE_REASON_COMPLETED")] Completed = 1,
  [pbr::OriginalName("CLOSE_REASON_CANCELLED")] Cancelled = 2,
  [pbr::OriginalName("CLOSE_REASON_ERROR")] Error = 3,
}

/// <summary>
/// CommunityList picks which list is meant, Friends or Ignore, while CommunityRelationship states a
/// relation, Friend or Ignored; both keep 0 as Unspecified.
/// </summary>
public enum CommunityList {
  [pbr::OriginalName("COMMUNITY_LIST_UNSPECIFIED")] Unspecified = 0,
  [pbr::OriginalName("COMMUNITY_LIST_FRIENDS")] Friends = 1,
  [pbr::OriginalName("COMMUNITY_LIST_IGNORE")] Ignore = 2,
}

public enum CommunityRelationship {
  [pbr::OriginalName("COMMUNITY_RELATIONSHIP_UNSPECIFIED")] Unspecified = 0,
  [pbr::OriginalName("COMMUNITY_RELATIONSHIP_FRIEND")] Friend = 1,
  [pbr::OriginalName("COMMUNITY_RELATIONSHIP_IGNORED")] Ignored = 2,
}

/// <summary>
/// Waiting is the only value besides the zero default.
/// </summary>
public enum DialogueInteraction {
  [pbr::OriginalName("DIALOGUE_INTERACTION_UNSPECIFIED")] Unspecified = 0,
  [pbr::OriginalName("DIALOGUE_INTERACTION_WAITING")] Waiting = 1,
}

/// <summary>
/// Unlike the other enums here, Direction's .proto names are plain mixed-case words with no prefix,
/// so their JSON text is a bare word such as North.
/// </summary>
public enum Direction {
  /// <summary>
  /// Zero stands for no facing, so code that treats a direction as one of four must handle it
  /// separately.
  /// </summary>
  [pbr::OriginalName("Unspecified")] Unspecified = 0,
  [pbr::OriginalName("North")] North = 1,
  [pbr::OriginalName("East")] East = 2,
  [pbr::OriginalName("South")] South = 3,
  [pbr::OriginalName("West")] West = 4,
}

#endregion

#endregion Designer generated code
