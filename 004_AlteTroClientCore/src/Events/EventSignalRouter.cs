/*
 * Translates each incoming server event into the list of UI signals frontends should react to, by
 * switching on the event's payload case and packing selected payload fields into each emission's
 * arguments. Route is stateless and reads only the event it is given. The only shared data is the
 * cached StateChanged-only array, which several cases reuse. An empty list means the event needs
 * no UI reaction; this covers unlisted payload cases and some sub-kinds of quest progress and
 * command rejections. When a case yields two signals, the specific signal comes first and
 * StateChanged second.
 */
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Events;

/// <summary>
/// Event data for a session state transition. Both states are required members and must be set in
/// the object initializer, while Reason may stay null.
/// </summary>
public sealed class ConnectionStateChangedEventArgs : EventArgs
{
    public required SessionState PreviousState { get; init; }
    public required SessionState NewState { get; init; }
    public string? Reason { get; init; }
}

/// <summary>
/// Centralized <see cref="ServerEvent"/> → <see cref="UiSignal"/> routing, so every
/// frontend gets the same behavior without each one rebuilding this switch.
/// </summary>
public static class EventSignalRouter
{
    /// <summary>
    /// Returns the emissions in the order frontends should raise them, and every arm yields a list
    /// rather than null, so callers can iterate the result directly. Several arms return the same
    /// array instance, so the returned list should be treated as read-only.
    /// </summary>
    public static IReadOnlyList<UiSignalEmission> Route(ServerEvent evt)
    {
        // Flags are packed as ints (IsCritical true gives 1, false gives 0), enums are cast to
        // their int value, and the chat channel is sent by its name. Optional strings fall back to
        // empty strings. TTL values are capped at int.MaxValue before the int cast, so an
        // oversized TTL becomes int.MaxValue instead of wrapping. EquipmentSnapshot reports slot
        // 0u. QuestProgress emits only for QuestCompleted and AchievementAwarded. CommandRejected
        // goes to DialogueRejected for dialogue verbs, to StateChanged for Attack or SetFacing,
        // and otherwise to nothing.
        return evt.PayloadCase switch
        {
            ServerEvent.PayloadOneofCase.MapChanged or
            ServerEvent.PayloadOneofCase.EntityAppeared or
            ServerEvent.PayloadOneofCase.EntityDisappeared or
            ServerEvent.PayloadOneofCase.Animation or
            ServerEvent.PayloadOneofCase.EntityBodyAnimation
                => StateChangedOnly,
            ServerEvent.PayloadOneofCase.CastingCancelled => [UiSignalEmission.Of(UiSignal.CastingCancelled), UiSignalEmission.Of(UiSignal.StateChanged)],
            ServerEvent.PayloadOneofCase.HealthBar => [UiSignalEmission.Of(UiSignal.HealthBarChanged, evt.HealthBar.Serial, evt.HealthBar.CurrentHp, evt.HealthBar.MaxHp), UiSignalEmission.Of(UiSignal.StateChanged)],
            ServerEvent.PayloadOneofCase.DamageNumber
                => [UiSignalEmission.Of(UiSignal.DamageNumberReceived, evt.DamageNumber.Serial, evt.DamageNumber.Amount, evt.DamageNumber.IsCritical ? 1 : 0, evt.DamageNumber.Passive ? 1 : 0)],
            ServerEvent.PayloadOneofCase.ChatReceived
                => [UiSignalEmission.Of(UiSignal.ChatReceived, evt.ChatReceived.FromSerial, evt.ChatReceived.FromCharacter, evt.ChatReceived.Channel.ToString(), evt.ChatReceived.Text, evt.ChatReceived.ToCharacter, evt.ChatReceived.Shout)],
            ServerEvent.PayloadOneofCase.Effect
                => [UiSignalEmission.Of(UiSignal.EffectArrived, evt.Effect.Icon, evt.Effect.Color)],
            ServerEvent.PayloadOneofCase.InventorySlotAdded or
            ServerEvent.PayloadOneofCase.InventorySlotRemoved
                => [UiSignalEmission.Of(UiSignal.InventoryChanged)],
            ServerEvent.PayloadOneofCase.EquipmentChanged
                => [UiSignalEmission.Of(UiSignal.EquipmentChanged, evt.EquipmentChanged.Slot)],
            ServerEvent.PayloadOneofCase.EquipmentSnapshot
                => [UiSignalEmission.Of(UiSignal.EquipmentChanged, 0u)],
            ServerEvent.PayloadOneofCase.SkillAdded or
            ServerEvent.PayloadOneofCase.SkillCooldown or
            ServerEvent.PayloadOneofCase.SkillRemoved or
            ServerEvent.PayloadOneofCase.SkillsSnapshot
                => [UiSignalEmission.Of(UiSignal.SkillsChanged)],
            ServerEvent.PayloadOneofCase.SpellAdded or
            ServerEvent.PayloadOneofCase.SpellCooldown or
            ServerEvent.PayloadOneofCase.SpellRemoved or
            ServerEvent.PayloadOneofCase.SpellsSnapshot
                => [UiSignalEmission.Of(UiSignal.SpellsChanged)],
            ServerEvent.PayloadOneofCase.PanelsSnapshot
                => [UiSignalEmission.Of(UiSignal.PanelsChanged)],
            ServerEvent.PayloadOneofCase.QuestLog
                => [UiSignalEmission.Of(UiSignal.QuestsChanged)],
            ServerEvent.PayloadOneofCase.Attributes or
            ServerEvent.PayloadOneofCase.StatsSnapshot
                => [UiSignalEmission.Of(UiSignal.AttributesChanged), UiSignalEmission.Of(UiSignal.StateChanged)],
            ServerEvent.PayloadOneofCase.GroupState
                => [UiSignalEmission.Of(UiSignal.GroupChanged), UiSignalEmission.Of(UiSignal.StateChanged)],
            ServerEvent.PayloadOneofCase.BackgroundMusic
                => [UiSignalEmission.Of(UiSignal.BackgroundMusic, evt.BackgroundMusic.SoundId)],
            ServerEvent.PayloadOneofCase.SoundEffect
                => [UiSignalEmission.Of(UiSignal.SoundEffect, evt.SoundEffect.SoundId, evt.SoundEffect.Serial)],
            ServerEvent.PayloadOneofCase.StatusIndicators
                => [UiSignalEmission.Of(UiSignal.StatusIndicatorsChanged)],
            ServerEvent.PayloadOneofCase.WorldMapOpened
                => [UiSignalEmission.Of(UiSignal.WorldMapOpenedReceived)],
            ServerEvent.PayloadOneofCase.DialogueScreen
                => [UiSignalEmission.Of(UiSignal.DialogueScreenReceived)],
            ServerEvent.PayloadOneofCase.DialogueClose
                => [UiSignalEmission.Of(UiSignal.DialogueClosed, (int)evt.DialogueClose.Reason)],
            ServerEvent.PayloadOneofCase.DialogueInvite
                => [UiSignalEmission.Of(UiSignal.DialogueInviteReceived)],
            ServerEvent.PayloadOneofCase.DialogueInviteClosed
                => [UiSignalEmission.Of(UiSignal.DialogueInviteClosed)],
            ServerEvent.PayloadOneofCase.TradeSnapshot
                => [UiSignalEmission.Of(UiSignal.TradeUpdated)],
            ServerEvent.PayloadOneofCase.TradeClosed
                => [UiSignalEmission.Of(UiSignal.TradeClosed, (int)evt.TradeClosed.Reason)],
            ServerEvent.PayloadOneofCase.ServerWindow
                => [UiSignalEmission.Of(UiSignal.ServerWindowReceived, evt.ServerWindow.Text ?? string.Empty)],
            ServerEvent.PayloadOneofCase.HelpNotification
                => [UiSignalEmission.Of(UiSignal.HelpNotificationReceived, evt.HelpNotification.Header ?? string.Empty, evt.HelpNotification.Body ?? string.Empty, (int)Math.Min(evt.HelpNotification.TtlMs, int.MaxValue))],
            ServerEvent.PayloadOneofCase.QuestProgress
                => evt.QuestProgress.Kind is QuestProgress.Types.Kind.QuestCompleted or QuestProgress.Types.Kind.AchievementAwarded
                    ? [UiSignalEmission.Of(UiSignal.QuestProgressReceived, (int)evt.QuestProgress.Kind, evt.QuestProgress.Quest ?? string.Empty, evt.QuestProgress.Completed ?? string.Empty, evt.QuestProgress.Next ?? string.Empty, evt.QuestProgress.Payout ?? string.Empty, (int)Math.Min(evt.QuestProgress.TtlMs, int.MaxValue))]
                    : [],
            ServerEvent.PayloadOneofCase.AchievementUnlocked
                => [UiSignalEmission.Of(UiSignal.AchievementUnlockedReceived, evt.AchievementUnlocked.Achievement ?? string.Empty, evt.AchievementUnlocked.Detail ?? string.Empty, (int)Math.Min(evt.AchievementUnlocked.TtlMs, int.MaxValue))],
            ServerEvent.PayloadOneofCase.CommandRejected
                => RoutesToDialogueRejected(evt.CommandRejected.Verb)
                    ? [UiSignalEmission.Of(UiSignal.DialogueRejected, (int)evt.CommandRejected.Verb, (int)evt.CommandRejected.Reason, evt.CommandRejected.Detail ?? string.Empty)]
                    : evt.CommandRejected.Verb is CommandRejected.Types.VerbTag.Attack or CommandRejected.Types.VerbTag.SetFacing
                        ? StateChangedOnly
                        : [],
            _ => []
        };
    }

    /// <summary>
    /// Built once and returned by every arm that only needs a generic redraw, so those events reuse
    /// it instead of building a new list.
    /// </summary>
    private static readonly UiSignalEmission[] StateChangedOnly = [UiSignalEmission.Of(UiSignal.StateChanged)];

    /// <summary>
    /// Rejections of character creation, login and dialogue choices go to the dialogue UI with
    /// their reason and detail. Adding a verb here moves it out of the StateChanged-or-nothing
    /// branches.
    /// </summary>
    private static bool RoutesToDialogueRejected(CommandRejected.Types.VerbTag verb) => verb
        is CommandRejected.Types.VerbTag.ReplyCreateCharacter
        or CommandRejected.Types.VerbTag.ReplyLogin
        or CommandRejected.Types.VerbTag.DialogueChoice;
}
