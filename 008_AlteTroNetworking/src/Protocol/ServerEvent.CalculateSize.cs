/*
 * Computes how many bytes a ServerEvent takes in the protocol buffer wire format by adding up the
 * encoded size of every field that will actually be written. Five scalar header fields are counted
 * only when they differ from their default value. Next, the single active member of the payload
 * oneof is found by comparing payloadCase_ against each case and counted. Any preserved unknown
 * fields are added last. Each counted field contributes its tag bytes plus its encoded value, and
 * nested messages also carry a length prefix.
 */
using pb = global::Google.Protobuf;

namespace AlteTro.Networking.Protocol {

public sealed partial class ServerEvent : pb::IMessage<ServerEvent>
    , pb::IBufferMessage

{

  /// <summary>Number of bytes needed to encode the current message as a protocol buffer.</summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
  public int CalculateSize() {
    // The running total starts at zero, so an event with every scalar at its default, no payload
    // case set and no unknown fields reports zero bytes, matching an empty encoding.
    int size = 0;
    // Proto3 scalars are left off the wire when they hold their default, so a zero version adds
    // nothing. The leading 1 is the tag byte: the field number and wire type packed into one
    // varint, which fits in one byte for field numbers up to 15. ComputeUInt32Size gives the
    // varint length of the value, from 1 to 5 bytes. For example, a version of 3 adds 1 + 1 = 2
    // bytes, and 200 adds 1 + 2 = 3.
    if (ProtocolVersion != 0) {
      size += 1 + pb::CodedOutputStream.ComputeUInt32Size(ProtocolVersion);
    }
    // The sequence is a 64-bit varint and takes 1 to 10 bytes. A value of 300 needs nine
    // significant bits, which split into two 7-bit groups, so this branch adds 1 + 2 = 3 bytes. A
    // value of zero is not written and adds nothing.
    if (ServerSeq != 0UL) {
      size += 1 + pb::CodedOutputStream.ComputeUInt64Size(ServerSeq);
    }
    // Same presence rule as the version: only a nonzero InReplyTo is counted, so a zero value and
    // an unset one encode identically.
    if (InReplyTo != 0) {
      size += 1 + pb::CodedOutputStream.ComputeUInt32Size(InReplyTo);
    }
    // An enum is written as a varint of its integer value and is skipped when it equals
    // Unspecified, the value this check treats as the default. The cast to int feeds
    // ComputeEnumSize, which sign-extends negative values, so a negative value would cost ten
    // bytes rather than one or two.
    if (ViewKind != global::AlteTro.Networking.Protocol.ViewKind.Unspecified) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ViewKind);
    }
    // ViewSeq follows the same 64-bit varint rule as ServerSeq.
    if (ViewSeq != 0UL) {
      size += 1 + pb::CodedOutputStream.ComputeUInt64Size(ViewSeq);
    }
    // The payload fields below form one oneof. payloadCase_ holds a single case at a time, so at
    // most one of these branches adds bytes, and none do when no case is set. Unlike the scalars,
    // a selected submessage is counted even when it is empty. ComputeMessageSize returns the
    // submessage's own CalculateSize plus the varint length prefix in front of it. A Pong whose
    // own size is zero therefore adds 1 tag byte + 1 prefix byte + 0 body = 2 bytes.
    if (payloadCase_ == PayloadOneofCase.Pong) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Pong);
    }
    if (payloadCase_ == PayloadOneofCase.HelloAccepted) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(HelloAccepted);
    }
    if (payloadCase_ == PayloadOneofCase.CommandRejected) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(CommandRejected);
    }
    if (payloadCase_ == PayloadOneofCase.ServerNotice) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(ServerNotice);
    }
    if (payloadCase_ == PayloadOneofCase.Disconnected) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Disconnected);
    }
    // These first six payload cases still use a one-byte tag, so their field numbers, like those
    // of the five header fields, lie in the 1 to 15 range that fits in one byte.
    if (payloadCase_ == PayloadOneofCase.OutdatedClientError) {
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(OutdatedClientError);
    }
    // From here on, every case uses a two-byte tag. Once the field number exceeds 15, the packed
    // field number and wire type need a second varint byte, which suffices for field numbers up to
    // 2047. A LoginResult with a 40-byte body adds 2 + 1 + 40 = 43 bytes, since a length under 128
    // takes a one-byte prefix. A 200-byte body needs a two-byte prefix and adds 2 + 2 + 200 = 204.
    if (payloadCase_ == PayloadOneofCase.LoginResult) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LoginResult);
    }
    if (payloadCase_ == PayloadOneofCase.WorldState) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(WorldState);
    }
    if (payloadCase_ == PayloadOneofCase.EntityMoved) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(EntityMoved);
    }
    if (payloadCase_ == PayloadOneofCase.ChatReceived) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ChatReceived);
    }
    if (payloadCase_ == PayloadOneofCase.Attributes) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Attributes);
    }
    if (payloadCase_ == PayloadOneofCase.EntityTurned) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(EntityTurned);
    }
    if (payloadCase_ == PayloadOneofCase.HealthBar) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(HealthBar);
    }
    if (payloadCase_ == PayloadOneofCase.EntityAppeared) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(EntityAppeared);
    }
    if (payloadCase_ == PayloadOneofCase.EntityDisappeared) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(EntityDisappeared);
    }
    if (payloadCase_ == PayloadOneofCase.Animation) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Animation);
    }
    if (payloadCase_ == PayloadOneofCase.EntityBodyAnimation) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(EntityBodyAnimation);
    }
    if (payloadCase_ == PayloadOneofCase.Effect) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(Effect);
    }
    if (payloadCase_ == PayloadOneofCase.CastingCancelled) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(CastingCancelled);
    }
    if (payloadCase_ == PayloadOneofCase.MapChanged) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(MapChanged);
    }
    if (payloadCase_ == PayloadOneofCase.InventorySlotAdded) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(InventorySlotAdded);
    }
    if (payloadCase_ == PayloadOneofCase.InventorySlotRemoved) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(InventorySlotRemoved);
    }
    if (payloadCase_ == PayloadOneofCase.SkillAdded) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(SkillAdded);
    }
    if (payloadCase_ == PayloadOneofCase.SkillRemoved) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(SkillRemoved);
    }
    if (payloadCase_ == PayloadOneofCase.SpellAdded) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(SpellAdded);
    }
    if (payloadCase_ == PayloadOneofCase.SpellRemoved) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(SpellRemoved);
    }
    if (payloadCase_ == PayloadOneofCase.EquipmentChanged) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(EquipmentChanged);
    }
    if (payloadCase_ == PayloadOneofCase.SkillCooldown) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(SkillCooldown);
    }
    if (payloadCase_ == PayloadOneofCase.SpellCooldown) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(SpellCooldown);
    }
    if (payloadCase_ == PayloadOneofCase.PickupResult) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(PickupResult);
    }
    if (payloadCase_ == PayloadOneofCase.DropItemResult) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(DropItemResult);
    }
    if (payloadCase_ == PayloadOneofCase.UseItemResult) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(UseItemResult);
    }
    if (payloadCase_ == PayloadOneofCase.EmotePlayed) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(EmotePlayed);
    }
    if (payloadCase_ == PayloadOneofCase.VisibleEntities) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(VisibleEntities);
    }
    if (payloadCase_ == PayloadOneofCase.SoundEffect) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(SoundEffect);
    }
    if (payloadCase_ == PayloadOneofCase.BackgroundMusic) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(BackgroundMusic);
    }
    if (payloadCase_ == PayloadOneofCase.UseSkillResult) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(UseSkillResult);
    }
    if (payloadCase_ == PayloadOneofCase.BeginChantResult) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(BeginChantResult);
    }
    if (payloadCase_ == PayloadOneofCase.UseSpellResult) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(UseSpellResult);
    }
    if (payloadCase_ == PayloadOneofCase.ProfileResponse) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ProfileResponse);
    }
    if (payloadCase_ == PayloadOneofCase.ResumeAccepted) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ResumeAccepted);
    }
    if (payloadCase_ == PayloadOneofCase.ResumeRejected) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ResumeRejected);
    }
    if (payloadCase_ == PayloadOneofCase.AssailResult) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(AssailResult);
    }
    if (payloadCase_ == PayloadOneofCase.DialogueScreen) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(DialogueScreen);
    }
    if (payloadCase_ == PayloadOneofCase.DialogueClose) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(DialogueClose);
    }
    if (payloadCase_ == PayloadOneofCase.DialogueInvite) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(DialogueInvite);
    }
    if (payloadCase_ == PayloadOneofCase.DialogueInviteClosed) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(DialogueInviteClosed);
    }
    // Each check compares against a different case, so the sum does not depend on the order of
    // these branches. A new payload case can go anywhere in the list, but it needs the tag width
    // that matches its field number: 1 for numbers up to 15, 2 for numbers up to 2047.
    if (payloadCase_ == PayloadOneofCase.CharacterSnapshot) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(CharacterSnapshot);
    }
    if (payloadCase_ == PayloadOneofCase.StatsSnapshot) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(StatsSnapshot);
    }
    if (payloadCase_ == PayloadOneofCase.InventorySnapshot) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(InventorySnapshot);
    }
    if (payloadCase_ == PayloadOneofCase.EquipmentSnapshot) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(EquipmentSnapshot);
    }
    if (payloadCase_ == PayloadOneofCase.SkillsSnapshot) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(SkillsSnapshot);
    }
    if (payloadCase_ == PayloadOneofCase.SpellsSnapshot) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(SpellsSnapshot);
    }
    if (payloadCase_ == PayloadOneofCase.ViewportSnapshot) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ViewportSnapshot);
    }
    if (payloadCase_ == PayloadOneofCase.EffectsSnapshot) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(EffectsSnapshot);
    }
    if (payloadCase_ == PayloadOneofCase.CastingSnapshot) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(CastingSnapshot);
    }
    if (payloadCase_ == PayloadOneofCase.UnequipResult) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(UnequipResult);
    }
    if (payloadCase_ == PayloadOneofCase.LegendResponse) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LegendResponse);
    }
    if (payloadCase_ == PayloadOneofCase.RaiseStatResult) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(RaiseStatResult);
    }
    if (payloadCase_ == PayloadOneofCase.GroupState) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(GroupState);
    }
    if (payloadCase_ == PayloadOneofCase.AddToGroupResult) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(AddToGroupResult);
    }
    if (payloadCase_ == PayloadOneofCase.RemoveFromGroupResult) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(RemoveFromGroupResult);
    }
    if (payloadCase_ == PayloadOneofCase.SetGroupOpenResult) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(SetGroupOpenResult);
    }
    if (payloadCase_ == PayloadOneofCase.SetLevelSyncResult) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(SetLevelSyncResult);
    }
    if (payloadCase_ == PayloadOneofCase.WorldMapOpened) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(WorldMapOpened);
    }
    if (payloadCase_ == PayloadOneofCase.WorldMapTravelResult) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(WorldMapTravelResult);
    }
    if (payloadCase_ == PayloadOneofCase.ChangePasswordResult) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ChangePasswordResult);
    }
    if (payloadCase_ == PayloadOneofCase.CreateCharacterResult) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(CreateCharacterResult);
    }
    if (payloadCase_ == PayloadOneofCase.ListCharactersResult) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ListCharactersResult);
    }
    if (payloadCase_ == PayloadOneofCase.DeleteCharacterResult) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(DeleteCharacterResult);
    }
    if (payloadCase_ == PayloadOneofCase.OnlinePlayersList) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(OnlinePlayersList);
    }
    if (payloadCase_ == PayloadOneofCase.StatusIndicators) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(StatusIndicators);
    }
    if (payloadCase_ == PayloadOneofCase.LearnableAbilitiesResponse) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(LearnableAbilitiesResponse);
    }
    if (payloadCase_ == PayloadOneofCase.MailboxResponse) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(MailboxResponse);
    }
    if (payloadCase_ == PayloadOneofCase.ReadMailResponse) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ReadMailResponse);
    }
    if (payloadCase_ == PayloadOneofCase.SendMailResult) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(SendMailResult);
    }
    if (payloadCase_ == PayloadOneofCase.DeleteMailResult) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(DeleteMailResult);
    }
    if (payloadCase_ == PayloadOneofCase.CurseEnabled) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(CurseEnabled);
    }
    if (payloadCase_ == PayloadOneofCase.CurseDisabled) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(CurseDisabled);
    }
    if (payloadCase_ == PayloadOneofCase.ElementIdentified) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ElementIdentified);
    }
    if (payloadCase_ == PayloadOneofCase.ElementCleared) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ElementCleared);
    }
    if (payloadCase_ == PayloadOneofCase.ServerWindow) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ServerWindow);
    }
    if (payloadCase_ == PayloadOneofCase.DropGoldResult) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(DropGoldResult);
    }
    if (payloadCase_ == PayloadOneofCase.DamageNumber) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(DamageNumber);
    }
    // ComputeMessageSize calls the submessage's CalculateSize on every pass, so nested sizes are
    // recomputed rather than cached here. A deeply nested payload costs a full walk of its tree
    // each time this method runs.
    if (payloadCase_ == PayloadOneofCase.TradeAck) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(TradeAck);
    }
    if (payloadCase_ == PayloadOneofCase.TradeSnapshot) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(TradeSnapshot);
    }
    if (payloadCase_ == PayloadOneofCase.TradeClosed) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(TradeClosed);
    }
    if (payloadCase_ == PayloadOneofCase.GameSettingsState) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(GameSettingsState);
    }
    if (payloadCase_ == PayloadOneofCase.CommunityListsState) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(CommunityListsState);
    }
    if (payloadCase_ == PayloadOneofCase.SyncAck) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(SyncAck);
    }
    if (payloadCase_ == PayloadOneofCase.SweepAck) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(SweepAck);
    }
    if (payloadCase_ == PayloadOneofCase.HelpNotification) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(HelpNotification);
    }
    if (payloadCase_ == PayloadOneofCase.PanelsSnapshot) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(PanelsSnapshot);
    }
    if (payloadCase_ == PayloadOneofCase.PlacePanelSlotResult) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(PlacePanelSlotResult);
    }
    if (payloadCase_ == PayloadOneofCase.MoveSlotResult) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(MoveSlotResult);
    }
    if (payloadCase_ == PayloadOneofCase.ClearPanelSlotResult) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(ClearPanelSlotResult);
    }
    if (payloadCase_ == PayloadOneofCase.QuestLog) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(QuestLog);
    }
    if (payloadCase_ == PayloadOneofCase.QuestProgress) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(QuestProgress);
    }
    if (payloadCase_ == PayloadOneofCase.AchievementUnlocked) {
      size += 2 + pb::CodedOutputStream.ComputeMessageSize(AchievementUnlocked);
    }
    // _unknownFields holds fields read during parsing that this type has no member for, and it
    // stays null when there were none. Adding their size lets a parsed event be serialized again
    // with those bytes kept. The set computes its own tags and lengths, so nothing else is added
    // here.
    if (_unknownFields != null) {
      size += _unknownFields.CalculateSize();
    }
    // The returned total must equal the number of bytes the message writes. The protobuf library
    // uses this value to allocate output and to write the length prefix when the event is nested
    // in another message.
    return size;
  }
}

}
