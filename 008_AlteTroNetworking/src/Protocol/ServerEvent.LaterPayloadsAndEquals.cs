/*
 * Gives ServerEvent typed read and write access to a group of its payload variants, and defines
 * value equality for the whole event. Each accessor here reads and writes the same two fields:
 * payload_ holds the object and payloadCase_ records which variant it is. Because of this, the
 * event holds at most one variant at a time, and setting one discards the previous one.
 * PayloadCase exposes that tag for dispatch, and ClearPayload resets both fields together. Equals
 * compares the header values, then each variant accessor, then the tag, and last the unknown
 * fields, returning false at the first mismatch.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace AlteTro.Networking.Protocol {

#region Messages
/// <summary>
/// Tagged union over every server-initiated wire event.
/// </summary>
public sealed partial class ServerEvent : pb::IMessage<ServerEvent>
    , pb::IBufferMessage
{
  /// <summary>
  /// The getter returns the stored object only while payloadCase_ says SendMailResult. Under any
  /// other case, including None, it returns null without attempting the cast, so reading a variant
  /// that is not active does not throw.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::AlteTro.Networking.Protocol.SendMailResult SendMailResult {
    get { return payloadCase_ == PayloadOneofCase.SendMailResult ? (global::AlteTro.Networking.Protocol.SendMailResult) payload_ : null; }
    set {
      // The reference is stored as given, not copied, so later changes made through that
      // SendMailResult object show up in this event.
      payload_ = value;
      // Assigning null resets the tag to None as well as clearing payload_, so null empties the
      // union whatever variant was active. For example, if TradeAck held a value, SendMailResult =
      // null leaves TradeAck returning null too.
      payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.SendMailResult;
    }
  }

  /// <summary>
  /// Setting DeleteMailResult after SendMailResult overwrites both payload_ and the tag.
  /// SendMailResult then reads null and PayloadCase reports DeleteMailResult, so the two results
  /// are never held together.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::AlteTro.Networking.Protocol.DeleteMailResult DeleteMailResult {
    get { return payloadCase_ == PayloadOneofCase.DeleteMailResult ? (global::AlteTro.Networking.Protocol.DeleteMailResult) payload_ : null; }
    set {
      payload_ = value;
      payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.DeleteMailResult;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::AlteTro.Networking.Protocol.CurseEnabled CurseEnabled {
    // The tag test comes before the cast. With CurseDisabled active, payload_ holds a
    // CurseDisabled object, and this check makes the getter return null instead of casting that
    // object to CurseEnabled.
    get { return payloadCase_ == PayloadOneofCase.CurseEnabled ? (global::AlteTro.Networking.Protocol.CurseEnabled) payload_ : null; }
    set {
      payload_ = value;
      payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.CurseEnabled;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::AlteTro.Networking.Protocol.CurseDisabled CurseDisabled {
    get { return payloadCase_ == PayloadOneofCase.CurseDisabled ? (global::AlteTro.Networking.Protocol.CurseDisabled) payload_ : null; }
    set {
      payload_ = value;
      payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.CurseDisabled;
    }
  }

  /// <summary>
  /// ElementIdentified and ElementCleared are separate variants of the one union, so a single event
  /// carries at most one of them; switching on PayloadCase tells which one is present.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::AlteTro.Networking.Protocol.ElementIdentified ElementIdentified {
    get { return payloadCase_ == PayloadOneofCase.ElementIdentified ? (global::AlteTro.Networking.Protocol.ElementIdentified) payload_ : null; }
    set {
      payload_ = value;
      payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.ElementIdentified;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::AlteTro.Networking.Protocol.ElementCleared ElementCleared {
    get { return payloadCase_ == PayloadOneofCase.ElementCleared ? (global::AlteTro.Networking.Protocol.ElementCleared) payload_ : null; }
    set {
      payload_ = value;
      // Assigning null here while ElementIdentified is active also drops ElementIdentified,
      // because the setter writes None without checking which variant it is replacing.
      payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.ElementCleared;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::AlteTro.Networking.Protocol.ServerWindow ServerWindow {
    get { return payloadCase_ == PayloadOneofCase.ServerWindow ? (global::AlteTro.Networking.Protocol.ServerWindow) payload_ : null; }
    set {
      payload_ = value;
      payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.ServerWindow;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::AlteTro.Networking.Protocol.DropGoldResult DropGoldResult {
    get { return payloadCase_ == PayloadOneofCase.DropGoldResult ? (global::AlteTro.Networking.Protocol.DropGoldResult) payload_ : null; }
    set {
      payload_ = value;
      payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.DropGoldResult;
    }
  }

  /// <summary>
  /// Example: after DamageNumber is assigned a non-null message, PayloadCase reads DamageNumber,
  /// this getter returns that same reference, and every other accessor in this group returns null.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::AlteTro.Networking.Protocol.DamageNumber DamageNumber {
    get { return payloadCase_ == PayloadOneofCase.DamageNumber ? (global::AlteTro.Networking.Protocol.DamageNumber) payload_ : null; }
    set {
      payload_ = value;
      payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.DamageNumber;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::AlteTro.Networking.Protocol.TradeAck TradeAck {
    get { return payloadCase_ == PayloadOneofCase.TradeAck ? (global::AlteTro.Networking.Protocol.TradeAck) payload_ : null; }
    set {
      payload_ = value;
      payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.TradeAck;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::AlteTro.Networking.Protocol.TradeSnapshot TradeSnapshot {
    get { return payloadCase_ == PayloadOneofCase.TradeSnapshot ? (global::AlteTro.Networking.Protocol.TradeSnapshot) payload_ : null; }
    set {
      payload_ = value;
      payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.TradeSnapshot;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::AlteTro.Networking.Protocol.TradeClosed TradeClosed {
    // The getter hands back the stored reference itself, so two reads of TradeClosed return the
    // same instance and a change made through one is seen through the other.
    get { return payloadCase_ == PayloadOneofCase.TradeClosed ? (global::AlteTro.Networking.Protocol.TradeClosed) payload_ : null; }
    set {
      payload_ = value;
      payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.TradeClosed;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::AlteTro.Networking.Protocol.GameSettingsState GameSettingsState {
    get { return payloadCase_ == PayloadOneofCase.GameSettingsState ? (global::AlteTro.Networking.Protocol.GameSettingsState) payload_ : null; }
    set {
      payload_ = value;
      payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.GameSettingsState;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::AlteTro.Networking.Protocol.CommunityListsState CommunityListsState {
    get { return payloadCase_ == PayloadOneofCase.CommunityListsState ? (global::AlteTro.Networking.Protocol.CommunityListsState) payload_ : null; }
    set {
      payload_ = value;
      payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.CommunityListsState;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::AlteTro.Networking.Protocol.SyncAck SyncAck {
    // SyncAck and SweepAck share the tag with all the rest. Reading SweepAck while SyncAck is
    // active returns null even though payload_ is not null.
    get { return payloadCase_ == PayloadOneofCase.SyncAck ? (global::AlteTro.Networking.Protocol.SyncAck) payload_ : null; }
    set {
      payload_ = value;
      payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.SyncAck;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::AlteTro.Networking.Protocol.SweepAck SweepAck {
    get { return payloadCase_ == PayloadOneofCase.SweepAck ? (global::AlteTro.Networking.Protocol.SweepAck) payload_ : null; }
    set {
      payload_ = value;
      payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.SweepAck;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::AlteTro.Networking.Protocol.HelpNotification HelpNotification {
    get { return payloadCase_ == PayloadOneofCase.HelpNotification ? (global::AlteTro.Networking.Protocol.HelpNotification) payload_ : null; }
    set {
      payload_ = value;
      payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.HelpNotification;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::AlteTro.Networking.Protocol.PanelsSnapshot PanelsSnapshot {
    get { return payloadCase_ == PayloadOneofCase.PanelsSnapshot ? (global::AlteTro.Networking.Protocol.PanelsSnapshot) payload_ : null; }
    set {
      payload_ = value;
      payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.PanelsSnapshot;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::AlteTro.Networking.Protocol.PlacePanelSlotResult PlacePanelSlotResult {
    // PlacePanelSlotResult, MoveSlotResult and ClearPanelSlotResult are distinct variants, so a
    // handler tells them apart by PayloadCase rather than by testing each getter for null.
    get { return payloadCase_ == PayloadOneofCase.PlacePanelSlotResult ? (global::AlteTro.Networking.Protocol.PlacePanelSlotResult) payload_ : null; }
    set {
      payload_ = value;
      payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.PlacePanelSlotResult;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::AlteTro.Networking.Protocol.MoveSlotResult MoveSlotResult {
    get { return payloadCase_ == PayloadOneofCase.MoveSlotResult ? (global::AlteTro.Networking.Protocol.MoveSlotResult) payload_ : null; }
    set {
      payload_ = value;
      payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.MoveSlotResult;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::AlteTro.Networking.Protocol.ClearPanelSlotResult ClearPanelSlotResult {
    get { return payloadCase_ == PayloadOneofCase.ClearPanelSlotResult ? (global::AlteTro.Networking.Protocol.ClearPanelSlotResult) payload_ : null; }
    set {
      payload_ = value;
      payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.ClearPanelSlotResult;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::AlteTro.Networking.Protocol.QuestLog QuestLog {
    get { return payloadCase_ == PayloadOneofCase.QuestLog ? (global::AlteTro.Networking.Protocol.QuestLog) payload_ : null; }
    set {
      payload_ = value;
      // Replacing a QuestLog with another QuestLog keeps the tag and swaps only the stored
      // reference; the earlier object is no longer reachable through this event.
      payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.QuestLog;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::AlteTro.Networking.Protocol.QuestProgress QuestProgress {
    get { return payloadCase_ == PayloadOneofCase.QuestProgress ? (global::AlteTro.Networking.Protocol.QuestProgress) payload_ : null; }
    set {
      payload_ = value;
      payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.QuestProgress;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public global::AlteTro.Networking.Protocol.AchievementUnlocked AchievementUnlocked {
    get { return payloadCase_ == PayloadOneofCase.AchievementUnlocked ? (global::AlteTro.Networking.Protocol.AchievementUnlocked) payload_ : null; }
    set {
      payload_ = value;
      payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.AchievementUnlocked;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public PayloadOneofCase PayloadCase {
    // Returns the stored tag directly. It is None after ClearPayload or after any accessor here is
    // assigned null; otherwise it names the variant whose setter last received a non-null value.
    get { return payloadCase_; }
  }

  /// <summary>
  /// Has the same effect as assigning null to any variant accessor: the tag becomes None and the
  /// stored object is dropped, so every accessor in this group reads null afterwards.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public void ClearPayload() {
    payloadCase_ = PayloadOneofCase.None;
    // Clearing the tag alone would already hide the object from the getters; nulling payload_ also
    // releases this event's reference to it.
    payload_ = null;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public override bool Equals(object other) {
    // The as cast yields null for a null argument or for any object that is not a ServerEvent, and
    // the typed overload then returns false. Comparing with a string or another message type
    // therefore gives false rather than an exception.
    return Equals(other as ServerEvent);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public bool Equals(ServerEvent other) {
    // A null argument is never equal. This check must come before any other.field access below,
    // which would otherwise throw.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    // An event always equals itself, so the per-field walk is skipped when both references are the
    // same object.
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Header values are compared with != before any payload is looked at. Example: two events that
    // differ only in ServerSeq, 7 against 8, fail at the next line, and no payload is examined.
    if (ProtocolVersion != other.ProtocolVersion) return false;
    if (ServerSeq != other.ServerSeq) return false;
    if (InReplyTo != other.InReplyTo) return false;
    if (ViewKind != other.ViewKind) return false;
    if (ViewSeq != other.ViewSeq) return false;
    // object.Equals returns true for two nulls and false when only one side is null; otherwise it
    // defers to the payload message's own Equals. For a variant that neither event holds, both
    // accessors read null and the check passes, so in practice only the held variant is compared
    // by content.
    if (!object.Equals(Pong, other.Pong)) return false;
    if (!object.Equals(HelloAccepted, other.HelloAccepted)) return false;
    if (!object.Equals(CommandRejected, other.CommandRejected)) return false;
    if (!object.Equals(ServerNotice, other.ServerNotice)) return false;
    if (!object.Equals(Disconnected, other.Disconnected)) return false;
    if (!object.Equals(OutdatedClientError, other.OutdatedClientError)) return false;
    if (!object.Equals(LoginResult, other.LoginResult)) return false;
    if (!object.Equals(WorldState, other.WorldState)) return false;
    if (!object.Equals(EntityMoved, other.EntityMoved)) return false;
    if (!object.Equals(ChatReceived, other.ChatReceived)) return false;
    if (!object.Equals(Attributes, other.Attributes)) return false;
    if (!object.Equals(EntityTurned, other.EntityTurned)) return false;
    if (!object.Equals(HealthBar, other.HealthBar)) return false;
    if (!object.Equals(EntityAppeared, other.EntityAppeared)) return false;
    if (!object.Equals(EntityDisappeared, other.EntityDisappeared)) return false;
    if (!object.Equals(Animation, other.Animation)) return false;
    if (!object.Equals(EntityBodyAnimation, other.EntityBodyAnimation)) return false;
    if (!object.Equals(Effect, other.Effect)) return false;
    if (!object.Equals(CastingCancelled, other.CastingCancelled)) return false;
    if (!object.Equals(MapChanged, other.MapChanged)) return false;
    if (!object.Equals(InventorySlotAdded, other.InventorySlotAdded)) return false;
    if (!object.Equals(InventorySlotRemoved, other.InventorySlotRemoved)) return false;
    if (!object.Equals(SkillAdded, other.SkillAdded)) return false;
    if (!object.Equals(SkillRemoved, other.SkillRemoved)) return false;
    if (!object.Equals(SpellAdded, other.SpellAdded)) return false;
    if (!object.Equals(SpellRemoved, other.SpellRemoved)) return false;
    if (!object.Equals(EquipmentChanged, other.EquipmentChanged)) return false;
    if (!object.Equals(SkillCooldown, other.SkillCooldown)) return false;
    if (!object.Equals(SpellCooldown, other.SpellCooldown)) return false;
    if (!object.Equals(PickupResult, other.PickupResult)) return false;
    if (!object.Equals(DropItemResult, other.DropItemResult)) return false;
    if (!object.Equals(UseItemResult, other.UseItemResult)) return false;
    if (!object.Equals(EmotePlayed, other.EmotePlayed)) return false;
    if (!object.Equals(VisibleEntities, other.VisibleEntities)) return false;
    if (!object.Equals(SoundEffect, other.SoundEffect)) return false;
    if (!object.Equals(BackgroundMusic, other.BackgroundMusic)) return false;
    if (!object.Equals(UseSkillResult, other.UseSkillResult)) return false;
    if (!object.Equals(BeginChantResult, other.BeginChantResult)) return false;
    if (!object.Equals(UseSpellResult, other.UseSpellResult)) return false;
    if (!object.Equals(ProfileResponse, other.ProfileResponse)) return false;
    if (!object.Equals(ResumeAccepted, other.ResumeAccepted)) return false;
    if (!object.Equals(ResumeRejected, other.ResumeRejected)) return false;
    if (!object.Equals(AssailResult, other.AssailResult)) return false;
    if (!object.Equals(DialogueScreen, other.DialogueScreen)) return false;
    if (!object.Equals(DialogueClose, other.DialogueClose)) return false;
    if (!object.Equals(DialogueInvite, other.DialogueInvite)) return false;
    if (!object.Equals(DialogueInviteClosed, other.DialogueInviteClosed)) return false;
    if (!object.Equals(CharacterSnapshot, other.CharacterSnapshot)) return false;
    if (!object.Equals(StatsSnapshot, other.StatsSnapshot)) return false;
    if (!object.Equals(InventorySnapshot, other.InventorySnapshot)) return false;
    if (!object.Equals(EquipmentSnapshot, other.EquipmentSnapshot)) return false;
    if (!object.Equals(SkillsSnapshot, other.SkillsSnapshot)) return false;
    if (!object.Equals(SpellsSnapshot, other.SpellsSnapshot)) return false;
    if (!object.Equals(ViewportSnapshot, other.ViewportSnapshot)) return false;
    if (!object.Equals(EffectsSnapshot, other.EffectsSnapshot)) return false;
    if (!object.Equals(CastingSnapshot, other.CastingSnapshot)) return false;
    if (!object.Equals(UnequipResult, other.UnequipResult)) return false;
    if (!object.Equals(LegendResponse, other.LegendResponse)) return false;
    if (!object.Equals(RaiseStatResult, other.RaiseStatResult)) return false;
    if (!object.Equals(GroupState, other.GroupState)) return false;
    if (!object.Equals(AddToGroupResult, other.AddToGroupResult)) return false;
    if (!object.Equals(RemoveFromGroupResult, other.RemoveFromGroupResult)) return false;
    if (!object.Equals(SetGroupOpenResult, other.SetGroupOpenResult)) return false;
    if (!object.Equals(SetLevelSyncResult, other.SetLevelSyncResult)) return false;
    if (!object.Equals(WorldMapOpened, other.WorldMapOpened)) return false;
    if (!object.Equals(WorldMapTravelResult, other.WorldMapTravelResult)) return false;
    if (!object.Equals(ChangePasswordResult, other.ChangePasswordResult)) return false;
    if (!object.Equals(CreateCharacterResult, other.CreateCharacterResult)) return false;
    if (!object.Equals(ListCharactersResult, other.ListCharactersResult)) return false;
    if (!object.Equals(DeleteCharacterResult, other.DeleteCharacterResult)) return false;
    if (!object.Equals(OnlinePlayersList, other.OnlinePlayersList)) return false;
    if (!object.Equals(StatusIndicators, other.StatusIndicators)) return false;
    if (!object.Equals(LearnableAbilitiesResponse, other.LearnableAbilitiesResponse)) return false;
    if (!object.Equals(MailboxResponse, other.MailboxResponse)) return false;
    if (!object.Equals(ReadMailResponse, other.ReadMailResponse)) return false;
    // Example: this event holds a SendMailResult and the other holds a DeleteMailResult. Here
    // this.SendMailResult is non-null and other.SendMailResult is null, so the method returns
    // false before reaching the DeleteMailResult line.
    if (!object.Equals(SendMailResult, other.SendMailResult)) return false;
    if (!object.Equals(DeleteMailResult, other.DeleteMailResult)) return false;
    if (!object.Equals(CurseEnabled, other.CurseEnabled)) return false;
    if (!object.Equals(CurseDisabled, other.CurseDisabled)) return false;
    if (!object.Equals(ElementIdentified, other.ElementIdentified)) return false;
    if (!object.Equals(ElementCleared, other.ElementCleared)) return false;
    if (!object.Equals(ServerWindow, other.ServerWindow)) return false;
    if (!object.Equals(DropGoldResult, other.DropGoldResult)) return false;
    if (!object.Equals(DamageNumber, other.DamageNumber)) return false;
    if (!object.Equals(TradeAck, other.TradeAck)) return false;
    if (!object.Equals(TradeSnapshot, other.TradeSnapshot)) return false;
    if (!object.Equals(TradeClosed, other.TradeClosed)) return false;
    if (!object.Equals(GameSettingsState, other.GameSettingsState)) return false;
    if (!object.Equals(CommunityListsState, other.CommunityListsState)) return false;
    if (!object.Equals(SyncAck, other.SyncAck)) return false;
    if (!object.Equals(SweepAck, other.SweepAck)) return false;
    if (!object.Equals(HelpNotification, other.HelpNotification)) return false;
    if (!object.Equals(PanelsSnapshot, other.PanelsSnapshot)) return false;
    if (!object.Equals(PlacePanelSlotResult, other.PlacePanelSlotResult)) return false;
    if (!object.Equals(MoveSlotResult, other.MoveSlotResult)) return false;
    if (!object.Equals(ClearPanelSlotResult, other.ClearPanelSlotResult)) return false;
    if (!object.Equals(QuestLog, other.QuestLog)) return false;
    if (!object.Equals(QuestProgress, other.QuestProgress)) return false;
    // A variant accessor that has no line in this sequence is compared only through PayloadCase
    // below, not by content.
    if (!object.Equals(AchievementUnlocked, other.AchievementUnlocked)) return false;
    // The tag is compared separately, after all accessor checks. Events that agree on every
    // accessor above but report different tags are still unequal.
    if (PayloadCase != other.PayloadCase) return false;
    // Unknown fields hold wire data that the message type did not recognize when it was parsed.
    // They take part in equality, so two events with identical known content but different
    // unrecognized data are unequal, while two events with no unknown fields, both null, compare
    // equal.
    return object.Equals(_unknownFields, other._unknownFields);
  }
}

#endregion

}

#endregion
