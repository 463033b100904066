/*
 * Lists the kinds of UI refresh a server event can trigger. Values are implicit, from StateChanged
 * = 0 upward, so only members appended at the end keep the existing numbers unchanged.
 */
namespace AlteTro.Client.Core.Events;

/// <summary>What the UI should refresh or show after a server event.</summary>
public enum UiSignal
{
    StateChanged, CastingCancelled, HealthBarChanged, DamageNumberReceived, ChatReceived, EffectArrived,
    InventoryChanged, EquipmentChanged, SkillsChanged, SpellsChanged, PanelsChanged, QuestsChanged,
    AttributesChanged, GroupChanged, BackgroundMusic, SoundEffect, StatusIndicatorsChanged,
    WorldMapOpenedReceived, DialogueScreenReceived, DialogueClosed, DialogueInviteReceived, DialogueInviteClosed,
    TradeUpdated, TradeClosed, ServerWindowReceived, HelpNotificationReceived, QuestProgressReceived,
    AchievementUnlockedReceived, DialogueRejected,
}
