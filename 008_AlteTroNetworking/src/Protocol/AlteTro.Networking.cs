#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pbr = global::Google.Protobuf.Reflection;
namespace AlteTro.Networking.Protocol {

  #region Enums
  /// <summary>
  /// Unspecified = 0 is also the value of a field that was never set, because a C# enum defaults to
  /// 0. Receivers can therefore tell a missing entity type apart from Aisling = 1.
  /// </summary>
  public enum EntityType {
    /// <summary>
    /// The OriginalName string is the text form of the value. For example, JSON output for
    /// EntityType.DownedPlayer shows "ENTITY_TYPE_DOWNED_PLAYER", not "DownedPlayer", and JSON
    /// parsing accepts that string.
    /// </summary>
    [pbr::OriginalName("ENTITY_TYPE_UNSPECIFIED")] Unspecified = 0,
    [pbr::OriginalName("ENTITY_TYPE_AISLING")] Aisling = 1,
    [pbr::OriginalName("ENTITY_TYPE_MONSTER")] Monster = 2,
    [pbr::OriginalName("ENTITY_TYPE_MUNDANE")] Mundane = 3,
    [pbr::OriginalName("ENTITY_TYPE_ITEM")] Item = 4,
    [pbr::OriginalName("ENTITY_TYPE_MONEY")] Money = 5,
    [pbr::OriginalName("ENTITY_TYPE_DOWNED_PLAYER")] DownedPlayer = 6,
    [pbr::OriginalName("ENTITY_TYPE_DEATH_PILE")] DeathPile = 7,
    [pbr::OriginalName("ENTITY_TYPE_SUMMONED_CREATURE")] SummonedCreature = 8,
  }

  public enum GameSetting {
    [pbr::OriginalName("GAME_SETTING_UNSPECIFIED")] Unspecified = 0,
    [pbr::OriginalName("GAME_SETTING_HIDE_HELMET")] HideHelmet = 1,
    [pbr::OriginalName("GAME_SETTING_LISTEN_TO_WHISPERS")] ListenToWhispers = 2,
    [pbr::OriginalName("GAME_SETTING_LISTEN_TO_GROUP")] ListenToGroup = 3,
  }

  public enum Gender {
    [pbr::OriginalName("GENDER_UNSPECIFIED")] Unspecified = 0,
    [pbr::OriginalName("GENDER_MALE")] Male = 1,
    [pbr::OriginalName("GENDER_FEMALE")] Female = 2,
  }

  public enum ItemKind {
    /// <summary>
    /// ItemKind has no Unspecified member, so 0 means Item. A message whose item kind was never set
    /// reads back as Item, and there is no way to tell "unset" apart from a real item.
    /// </summary>
    [pbr::OriginalName("ITEM_KIND_ITEM")] Item = 0,
    [pbr::OriginalName("ITEM_KIND_EQUIPMENT")] Equipment = 1,
  }

  public enum MailFolder {
    /// <summary>
    /// As with ItemKind, zero is a real folder here, so an unset folder field reads as Inbox.
    /// </summary>
    [pbr::OriginalName("MAIL_FOLDER_INBOX")] Inbox = 0,
    [pbr::OriginalName("MAIL_FOLDER_SENT")] Sent = 1,
  }

  public enum MasteryStage {
    [pbr::OriginalName("MASTERY_STAGE_UNSPECIFIED")] Unspecified = 0,
    [pbr::OriginalName("MASTERY_STAGE_PREMASTER")] Premaster = 1,
    [pbr::OriginalName("MASTERY_STAGE_MASTER")] Master = 2,
    [pbr::OriginalName("MASTERY_STAGE_GRAND_MASTER")] GrandMaster = 3,
  }

  /// <summary>
  /// The numbers are what peers exchange, so they must stay fixed; the gaps at 3 and 5 are part of
  /// that. A PanelKind variable can still hold 3 or 5, since any C# enum can hold any int. For such
  /// a value, ToString gives "3" and no named case in a switch matches it.
  /// </summary>
  public enum PanelKind {
    [pbr::OriginalName("PANEL_KIND_UNSPECIFIED")] Unspecified = 0,
    [pbr::OriginalName("PANEL_KIND_INVENTORY")] Inventory = 1,
    [pbr::OriginalName("PANEL_KIND_SKILL_BOOK")] SkillBook = 2,
    [pbr::OriginalName("PANEL_KIND_SPELL_BOOK")] SpellBook = 4,
    [pbr::OriginalName("PANEL_KIND_FAVORITES")] Favorites = 6,
    [pbr::OriginalName("PANEL_KIND_FAVORITES_CTRL")] FavoritesCtrl = 7,
    [pbr::OriginalName("PANEL_KIND_FAVORITES_ALT")] FavoritesAlt = 8,
  }

  public enum PanelRefKind {
    [pbr::OriginalName("PANEL_REF_KIND_UNSPECIFIED")] Unspecified = 0,
    [pbr::OriginalName("PANEL_REF_KIND_SKILL")] Skill = 1,
    [pbr::OriginalName("PANEL_REF_KIND_SPELL")] Spell = 2,
    [pbr::OriginalName("PANEL_REF_KIND_ITEM")] Item = 3,
    [pbr::OriginalName("PANEL_REF_KIND_EQUIPMENT")] Equipment = 4,
    [pbr::OriginalName("PANEL_REF_KIND_EMOTE")] Emote = 5,
  }

  public enum PlayerListScope {
    [pbr::OriginalName("PLAYER_LIST_SCOPE_UNSPECIFIED")] Unspecified = 0,
    [pbr::OriginalName("PLAYER_LIST_SCOPE_NEARBY")] Nearby = 1,
    [pbr::OriginalName("PLAYER_LIST_SCOPE_GROUP")] Group = 2,
    [pbr::OriginalName("PLAYER_LIST_SCOPE_GUILD")] Guild = 3,
    [pbr::OriginalName("PLAYER_LIST_SCOPE_GLOBAL")] Global = 4,
  }

  /// <summary>
  /// The C# members keep a Quest prefix, while the OriginalName strings use short QUEST_ names.
  /// Text matching must therefore use "QUEST_MAIN", not a name built from the enum's own name such
  /// as "QUEST_ENTRY_CATEGORY_MAIN".
  /// </summary>
  public enum QuestEntryCategory {
    [pbr::OriginalName("QUEST_CATEGORY_UNSPECIFIED")] QuestCategoryUnspecified = 0,
    [pbr::OriginalName("QUEST_MAIN")] QuestMain = 1,
    [pbr::OriginalName("QUEST_SIDE")] QuestSide = 2,
    [pbr::OriginalName("QUEST_REPEATABLE")] QuestRepeatable = 3,
  }

  public enum QuestEntryStatus {
    [pbr::OriginalName("QUEST_STATUS_UNSPECIFIED")] QuestStatusUnspecified = 0,
    [pbr::OriginalName("QUEST_NOT_STARTED")] QuestNotStarted = 1,
    [pbr::OriginalName("QUEST_ACTIVE")] QuestActive = 2,
    [pbr::OriginalName("QUEST_COMPLETED")] QuestCompleted = 3,
  }

  /// <summary>
  /// Only the zero member marks an absent reward kind. QuestRewardOther = 1 is a real kind, so code
  /// that checks for "no reward kind" should compare against 0 only.
  /// </summary>
  public enum QuestRewardKind {
    [pbr::OriginalName("QUEST_REWARD_UNSPECIFIED")] QuestRewardUnspecified = 0,
    [pbr::OriginalName("QUEST_REWARD_OTHER")] QuestRewardOther = 1,
    [pbr::OriginalName("QUEST_REWARD_ITEM")] QuestRewardItem = 2,
    [pbr::OriginalName("QUEST_REWARD_GOLD")] QuestRewardGold = 3,
    [pbr::OriginalName("QUEST_REWARD_EXPERIENCE")] QuestRewardExperience = 4,
    [pbr::OriginalName("QUEST_REWARD_HEALTH")] QuestRewardHealth = 5,
    [pbr::OriginalName("QUEST_REWARD_MANA")] QuestRewardMana = 6,
    [pbr::OriginalName("QUEST_REWARD_LEGEND")] QuestRewardLegend = 7,
    [pbr::OriginalName("QUEST_REWARD_SPELL")] QuestRewardSpell = 8,
    [pbr::OriginalName("QUEST_REWARD_SKILL")] QuestRewardSkill = 9,
  }

  /// <summary>
  /// QuestStepExcluded = 4 follows Done in number, so ordering comparisons on this enum, such as
  /// value &gt;= QuestStepDone, would also include Excluded steps.
  /// </summary>
  public enum QuestStepState {
    [pbr::OriginalName("QUEST_STEP_UNSPECIFIED")] QuestStepUnspecified = 0,
    [pbr::OriginalName("QUEST_STEP_LOCKED")] QuestStepLocked = 1,
    [pbr::OriginalName("QUEST_STEP_ACTIVE")] QuestStepActive = 2,
    [pbr::OriginalName("QUEST_STEP_DONE")] QuestStepDone = 3,
    [pbr::OriginalName("QUEST_STEP_EXCLUDED")] QuestStepExcluded = 4,
  }

  /// <summary>
  /// The zero member here is None rather than Unspecified, so an unset specialization reads as
  /// None. Apart from SPECIALIZATION_NONE, the OriginalName strings carry no prefix, for example
  /// "RUNE_WEAVER" for RuneWeaver = 5.
  /// </summary>
  public enum Specialization {
    [pbr::OriginalName("SPECIALIZATION_NONE")] None = 0,
    [pbr::OriginalName("BERSERKER")] Berserker = 1,
    [pbr::OriginalName("DIVINE_KNIGHT")] DivineKnight = 2,
    [pbr::OriginalName("ASSASSIN")] Assassin = 3,
    [pbr::OriginalName("TRICKSTER")] Trickster = 4,
    [pbr::OriginalName("RUNE_WEAVER")] RuneWeaver = 5,
    [pbr::OriginalName("MARTIALIST")] Martialist = 6,
    [pbr::OriginalName("SHAMAN")] Shaman = 7,
    [pbr::OriginalName("SEER")] Seer = 8,
    [pbr::OriginalName("WITCH")] Witch = 9,
    [pbr::OriginalName("GEOMANCER")] Geomancer = 10,
    [pbr::OriginalName("CLERIC")] Cleric = 11,
  }

  public enum SpecializationResourceKind {
    [pbr::OriginalName("SPECIALIZATION_RESOURCE_KIND_UNSPECIFIED")] Unspecified = 0,
    [pbr::OriginalName("SPECIALIZATION_RESOURCE_KIND_RAGE")] Rage = 1,
    [pbr::OriginalName("SPECIALIZATION_RESOURCE_KIND_SOUL_FRAGMENTS")] SoulFragments = 2,
  }

  public enum SpellPromptKind {
    [pbr::OriginalName("SPELL_PROMPT_KIND_UNSPECIFIED")] Unspecified = 0,
    [pbr::OriginalName("SPELL_PROMPT_KIND_NAME")] Name = 1,
    [pbr::OriginalName("SPELL_PROMPT_KIND_MESSAGE")] Message = 2,
  }

  /// <summary>
  /// The numbers do not follow digit count: FourDigit = 3, ThreeDigit = 4, TwoDigit = 6, OneDigit =
  /// 7, with NoTarget = 5 between them. A digit count cannot be derived from the number by
  /// arithmetic, so each member has to be mapped explicitly.
  /// </summary>
  public enum SpellTargetType {
    [pbr::OriginalName("SPELL_TARGET_TYPE_UNSPECIFIED")] Unspecified = 0,
    [pbr::OriginalName("SPELL_TARGET_TYPE_PROMPT")] Prompt = 1,
    [pbr::OriginalName("SPELL_TARGET_TYPE_CHOOSE_TARGET")] ChooseTarget = 2,
    [pbr::OriginalName("SPELL_TARGET_TYPE_FOUR_DIGIT")] FourDigit = 3,
    [pbr::OriginalName("SPELL_TARGET_TYPE_THREE_DIGIT")] ThreeDigit = 4,
    [pbr::OriginalName("SPELL_TARGET_TYPE_NO_TARGET")] NoTarget = 5,
    [pbr::OriginalName("SPELL_TARGET_TYPE_TWO_DIGIT")] TwoDigit = 6,
    [pbr::OriginalName("SPELL_TARGET_TYPE_ONE_DIGIT")] OneDigit = 7,
  }

  public enum SpriteKind {
    [pbr::OriginalName("SPRITE_KIND_UNSPECIFIED")] Unspecified = 0,
    [pbr::OriginalName("SPRITE_KIND_ITEM")] Item = 1,
    [pbr::OriginalName("SPRITE_KIND_EQUIPMENT")] Equipment = 2,
    [pbr::OriginalName("SPRITE_KIND_SPELL_ICON")] SpellIcon = 3,
    [pbr::OriginalName("SPRITE_KIND_SKILL_ICON")] SkillIcon = 4,
    [pbr::OriginalName("SPRITE_KIND_NPC")] Npc = 5,
    [pbr::OriginalName("SPRITE_KIND_AISLING_BODY")] AislingBody = 6,
    [pbr::OriginalName("SPRITE_KIND_LEGEND_ICON")] LegendIcon = 7,
  }

  /// <summary>
  /// Only Completed = 1 marks a finished trade. Every other non-zero value is a closing without
  /// completion, so code that treats any close as success would misread values 2 through 5.
  /// </summary>
  public enum TradeCloseReason {
    [pbr::OriginalName("TRADE_CLOSE_REASON_UNSPECIFIED")] Unspecified = 0,
    [pbr::OriginalName("TRADE_CLOSE_REASON_COMPLETED")] Completed = 1,
    [pbr::OriginalName("TRADE_CLOSE_REASON_CANCELLED_BY_YOU")] CancelledByYou = 2,
    [pbr::OriginalName("TRADE_CLOSE_REASON_CANCELLED_BY_PARTNER")] CancelledByPartner = 3,
    [pbr::OriginalName("TRADE_CLOSE_REASON_PARTNER_LEFT")] PartnerLeft = 4,
    [pbr::OriginalName("TRADE_CLOSE_REASON_FAILED")] Failed = 5,
  }

  public enum TradeStage {
    [pbr::OriginalName("TRADE_STAGE_UNSPECIFIED")] Unspecified = 0,
    [pbr::OriginalName("TRADE_STAGE_PENDING")] Pending = 1,
    [pbr::OriginalName("TRADE_STAGE_BOTH_ACCEPTED")] BothAccepted = 2,
  }

  /// <summary>
  /// As in Specialization, only the zero member keeps a prefix. The other OriginalName strings are
  /// bare words, so Stats = 2 appears as "STATS" in text form.
  /// </summary>
  public enum ViewKind {
    [pbr::OriginalName("VIEW_KIND_UNSPECIFIED")] Unspecified = 0,
    [pbr::OriginalName("CHARACTER")] Character = 1,
    [pbr::OriginalName("STATS")] Stats = 2,
    [pbr::OriginalName("INVENTORY")] Inventory = 3,
    [pbr::OriginalName("EQUIPMENT")] Equipment = 4,
    [pbr::OriginalName("SKILLS")] Skills = 5,
    [pbr::OriginalName("SPELLS")] Spells = 6,
    [pbr::OriginalName("VIEWPORT")] Viewport = 7,
    [pbr::OriginalName("EFFECTS")] Effects = 8,
    [pbr::OriginalName("CASTING")] Casting = 9,
    [pbr::OriginalName("SOCIAL")] Social = 10,
    [pbr::OriginalName("STATUS")] Status = 11,
    [pbr::OriginalName("PANELS")] Panels = 12,
    [pbr::OriginalName("QUESTS")] Quests = 13,
  }

  /// <summary>
  /// SupportDesk = 1 is the only named kind, so any other non-zero number held in this enum has no
  /// name.
  /// </summary>
  public enum VirtualDialogueKind {
    [pbr::OriginalName("VIRTUAL_DIALOGUE_KIND_UNSPECIFIED")] Unspecified = 0,
    [pbr::OriginalName("VIRTUAL_DIALOGUE_KIND_SUPPORT_DESK")] SupportDesk = 1,
  }

  #endregion

}

#endregion Designer generated code
