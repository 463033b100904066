/*
 * Serializes a ServerEvent into the protocol buffers wire format by writing straight into a
 * Google.Protobuf WriteContext. Five header scalars come first, and each is skipped when it holds
 * its default. Then at most one payload message goes out, chosen by payloadCase_, followed by any
 * unknown fields kept from an earlier parse. Each value is preceded by a raw tag that packs the
 * field number and wire type, so these byte constants must stay in step with the schema any reader
 * decodes with. Fields are emitted in ascending field-number order.
 */
#pragma warning disable 1591

#region Designer generated code

using pb = global::Google.Protobuf;
namespace AlteTro.Networking.Protocol {

  /// <summary>
  /// Single outbound envelope. Every event the server pushes — responses,
  /// state snapshots, fan-out broadcasts — is a ServerEvent on the wire.
  /// </summary>
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed partial class ServerEvent : pb::IMessage<ServerEvent>
      , pb::IBufferMessage
  {
    /// <summary>
    /// This is an explicit IBufferMessage implementation, so Google.Protobuf reaches it through its
    /// buffer-writing path rather than through a direct call. The output is passed by ref because
    /// WriteContext is a struct whose buffer position must advance across every write here,
    /// including the nested WriteMessage calls.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalWriteTo(ref pb::WriteContext output) {
      // Proto3 scalars are written only when non-zero, so a reader that finds no field 1 sees 0,
      // and a ProtocolVersion of 0 reads back the same as an absent one. Tag 8 is (1 << 3) | 0,
      // meaning field 1 with varint wire type.
      if (ProtocolVersion != 0) {
        output.WriteRawTag(8);
        output.WriteUInt32(ProtocolVersion);
      }
      // Tag 16 is (2 << 3) | 0, field 2, varint. ServerSeq goes out as an unsigned 64-bit varint,
      // taking 1 byte for values under 128 and up to 10 bytes at the top of the range.
      if (ServerSeq != 0UL) {
        output.WriteRawTag(16);
        output.WriteUInt64(ServerSeq);
      }
      // Tag 24 is field 3, varint. A zero InReplyTo is not written, so on the reading side an
      // event with InReplyTo 0 cannot be told apart from one that never set it.
      if (InReplyTo != 0) {
        output.WriteRawTag(24);
        output.WriteUInt32(InReplyTo);
      }
      // The enum is compared with its Unspecified member rather than with a literal 0. Tag 32 is
      // field 4, varint. WriteEnum sends the underlying int, so the number, not the member name,
      // is what crosses the wire.
      if (ViewKind != global::AlteTro.Networking.Protocol.ViewKind.Unspecified) {
        output.WriteRawTag(32);
        output.WriteEnum((int) ViewKind);
      }
      // Tag 40 is field 5, varint. Like ServerSeq, this is an unsigned 64-bit value that is left
      // out when zero.
      if (ViewSeq != 0UL) {
        output.WriteRawTag(40);
        output.WriteUInt64(ViewSeq);
      }
      // From here on, each payload is a length-delimited message (wire type 2), and WriteMessage
      // writes the nested message's byte length as a varint before its contents. Tag 82 is (10 <<
      // 3) | 2, field 10. Each branch tests payloadCase_ against a different case, so at most one
      // of them writes anything. When no payload is set, none do, and only the header fields and
      // unknown fields go out.
      if (payloadCase_ == PayloadOneofCase.Pong) {
        output.WriteRawTag(82);
        output.WriteMessage(Pong);
      }
      // Single-byte tags step by 8, as in 82, 90, 98 and so on, because each next field number
      // adds 1 << 3 to the tag.
      if (payloadCase_ == PayloadOneofCase.HelloAccepted) {
        output.WriteRawTag(90);
        output.WriteMessage(HelloAccepted);
      }
      if (payloadCase_ == PayloadOneofCase.CommandRejected) {
        output.WriteRawTag(98);
        output.WriteMessage(CommandRejected);
      }
      if (payloadCase_ == PayloadOneofCase.ServerNotice) {
        output.WriteRawTag(106);
        output.WriteMessage(ServerNotice);
      }
      if (payloadCase_ == PayloadOneofCase.Disconnected) {
        output.WriteRawTag(114);
        output.WriteMessage(Disconnected);
      }
      // 122 is (15 << 3) | 2, field 15. This is the highest field number whose length-delimited
      // tag still fits in one byte, because a varint byte carries only 7 bits and 16 << 3 is 128.
      if (payloadCase_ == PayloadOneofCase.OutdatedClientError) {
        output.WriteRawTag(122);
        output.WriteMessage(OutdatedClientError);
      }
      // Field numbers from 16 upward need a two-byte varint tag, written low 7 bits first with the
      // high bit of the first byte set as a continuation flag. For LoginResult, 162 is 0x80 | 34
      // and the 6 contributes 6 << 7 = 768. The tag is therefore 802 = (100 << 3) | 2, meaning
      // field 100, wire type 2.
      if (payloadCase_ == PayloadOneofCase.LoginResult) {
        output.WriteRawTag(162, 6);
        output.WriteMessage(LoginResult);
      }
      // 170, 6 decodes to 42 + 768 = 810, which is field 101. Each following two-byte tag adds 8
      // to the first byte until that byte would pass 255.
      if (payloadCase_ == PayloadOneofCase.WorldState) {
        output.WriteRawTag(170, 6);
        output.WriteMessage(WorldState);
      }
      if (payloadCase_ == PayloadOneofCase.EntityMoved) {
        output.WriteRawTag(178, 6);
        output.WriteMessage(EntityMoved);
      }
      if (payloadCase_ == PayloadOneofCase.ChatReceived) {
        output.WriteRawTag(186, 6);
        output.WriteMessage(ChatReceived);
      }
      if (payloadCase_ == PayloadOneofCase.Attributes) {
        output.WriteRawTag(194, 6);
        output.WriteMessage(Attributes);
      }
      if (payloadCase_ == PayloadOneofCase.EntityTurned) {
        output.WriteRawTag(202, 6);
        output.WriteMessage(EntityTurned);
      }
      if (payloadCase_ == PayloadOneofCase.HealthBar) {
        output.WriteRawTag(210, 6);
        output.WriteMessage(HealthBar);
      }
      if (payloadCase_ == PayloadOneofCase.EntityAppeared) {
        output.WriteRawTag(218, 6);
        output.WriteMessage(EntityAppeared);
      }
      if (payloadCase_ == PayloadOneofCase.EntityDisappeared) {
        output.WriteRawTag(226, 6);
        output.WriteMessage(EntityDisappeared);
      }
      if (payloadCase_ == PayloadOneofCase.Animation) {
        output.WriteRawTag(234, 6);
        output.WriteMessage(Animation);
      }
      if (payloadCase_ == PayloadOneofCase.EntityBodyAnimation) {
        output.WriteRawTag(242, 6);
        output.WriteMessage(EntityBodyAnimation);
      }
      if (payloadCase_ == PayloadOneofCase.Effect) {
        output.WriteRawTag(250, 6);
        output.WriteMessage(Effect);
      }
      // The second byte increases when the first runs past 0x80 | 127. Effect at 250, 6 is 122 +
      // 768 = 890, field 111. Here 130, 7 is 2 + 896 = 898 = (112 << 3) | 2, field 112.
      if (payloadCase_ == PayloadOneofCase.CastingCancelled) {
        output.WriteRawTag(130, 7);
        output.WriteMessage(CastingCancelled);
      }
      if (payloadCase_ == PayloadOneofCase.MapChanged) {
        output.WriteRawTag(138, 7);
        output.WriteMessage(MapChanged);
      }
      if (payloadCase_ == PayloadOneofCase.InventorySlotAdded) {
        output.WriteRawTag(146, 7);
        output.WriteMessage(InventorySlotAdded);
      }
      if (payloadCase_ == PayloadOneofCase.InventorySlotRemoved) {
        output.WriteRawTag(154, 7);
        output.WriteMessage(InventorySlotRemoved);
      }
      if (payloadCase_ == PayloadOneofCase.SkillAdded) {
        output.WriteRawTag(162, 7);
        output.WriteMessage(SkillAdded);
      }
      if (payloadCase_ == PayloadOneofCase.SkillRemoved) {
        output.WriteRawTag(170, 7);
        output.WriteMessage(SkillRemoved);
      }
      if (payloadCase_ == PayloadOneofCase.SpellAdded) {
        output.WriteRawTag(178, 7);
        output.WriteMessage(SpellAdded);
      }
      if (payloadCase_ == PayloadOneofCase.SpellRemoved) {
        output.WriteRawTag(186, 7);
        output.WriteMessage(SpellRemoved);
      }
      if (payloadCase_ == PayloadOneofCase.EquipmentChanged) {
        output.WriteRawTag(194, 7);
        output.WriteMessage(EquipmentChanged);
      }
      if (payloadCase_ == PayloadOneofCase.SkillCooldown) {
        output.WriteRawTag(202, 7);
        output.WriteMessage(SkillCooldown);
      }
      if (payloadCase_ == PayloadOneofCase.SpellCooldown) {
        output.WriteRawTag(210, 7);
        output.WriteMessage(SpellCooldown);
      }
      if (payloadCase_ == PayloadOneofCase.PickupResult) {
        output.WriteRawTag(218, 7);
        output.WriteMessage(PickupResult);
      }
      if (payloadCase_ == PayloadOneofCase.DropItemResult) {
        output.WriteRawTag(226, 7);
        output.WriteMessage(DropItemResult);
      }
      if (payloadCase_ == PayloadOneofCase.UseItemResult) {
        output.WriteRawTag(234, 7);
        output.WriteMessage(UseItemResult);
      }
      if (payloadCase_ == PayloadOneofCase.EmotePlayed) {
        output.WriteRawTag(242, 7);
        output.WriteMessage(EmotePlayed);
      }
      if (payloadCase_ == PayloadOneofCase.VisibleEntities) {
        output.WriteRawTag(250, 7);
        output.WriteMessage(VisibleEntities);
      }
      // SoundEffect at 130, 8 is 2 + (8 << 7) = 1026, which is field 128 with wire type 2.
      if (payloadCase_ == PayloadOneofCase.SoundEffect) {
        output.WriteRawTag(130, 8);
        output.WriteMessage(SoundEffect);
      }
      if (payloadCase_ == PayloadOneofCase.BackgroundMusic) {
        output.WriteRawTag(138, 8);
        output.WriteMessage(BackgroundMusic);
      }
      if (payloadCase_ == PayloadOneofCase.UseSkillResult) {
        output.WriteRawTag(146, 8);
        output.WriteMessage(UseSkillResult);
      }
      if (payloadCase_ == PayloadOneofCase.BeginChantResult) {
        output.WriteRawTag(154, 8);
        output.WriteMessage(BeginChantResult);
      }
      if (payloadCase_ == PayloadOneofCase.UseSpellResult) {
        output.WriteRawTag(162, 8);
        output.WriteMessage(UseSpellResult);
      }
      if (payloadCase_ == PayloadOneofCase.ProfileResponse) {
        output.WriteRawTag(170, 8);
        output.WriteMessage(ProfileResponse);
      }
      if (payloadCase_ == PayloadOneofCase.ResumeAccepted) {
        output.WriteRawTag(178, 8);
        output.WriteMessage(ResumeAccepted);
      }
      if (payloadCase_ == PayloadOneofCase.ResumeRejected) {
        output.WriteRawTag(186, 8);
        output.WriteMessage(ResumeRejected);
      }
      if (payloadCase_ == PayloadOneofCase.AssailResult) {
        output.WriteRawTag(194, 8);
        output.WriteMessage(AssailResult);
      }
      if (payloadCase_ == PayloadOneofCase.DialogueScreen) {
        output.WriteRawTag(202, 8);
        output.WriteMessage(DialogueScreen);
      }
      if (payloadCase_ == PayloadOneofCase.DialogueClose) {
        output.WriteRawTag(210, 8);
        output.WriteMessage(DialogueClose);
      }
      if (payloadCase_ == PayloadOneofCase.CharacterSnapshot) {
        output.WriteRawTag(226, 8);
        output.WriteMessage(CharacterSnapshot);
      }
      if (payloadCase_ == PayloadOneofCase.StatsSnapshot) {
        output.WriteRawTag(234, 8);
        output.WriteMessage(StatsSnapshot);
      }
      if (payloadCase_ == PayloadOneofCase.InventorySnapshot) {
        output.WriteRawTag(242, 8);
        output.WriteMessage(InventorySnapshot);
      }
      if (payloadCase_ == PayloadOneofCase.EquipmentSnapshot) {
        output.WriteRawTag(250, 8);
        output.WriteMessage(EquipmentSnapshot);
      }
      if (payloadCase_ == PayloadOneofCase.SkillsSnapshot) {
        output.WriteRawTag(130, 9);
        output.WriteMessage(SkillsSnapshot);
      }
      if (payloadCase_ == PayloadOneofCase.SpellsSnapshot) {
        output.WriteRawTag(138, 9);
        output.WriteMessage(SpellsSnapshot);
      }
      if (payloadCase_ == PayloadOneofCase.ViewportSnapshot) {
        output.WriteRawTag(146, 9);
        output.WriteMessage(ViewportSnapshot);
      }
      if (payloadCase_ == PayloadOneofCase.EffectsSnapshot) {
        output.WriteRawTag(154, 9);
        output.WriteMessage(EffectsSnapshot);
      }
      if (payloadCase_ == PayloadOneofCase.CastingSnapshot) {
        output.WriteRawTag(162, 9);
        output.WriteMessage(CastingSnapshot);
      }
      // Field numbers need not be contiguous. CastingSnapshot at 162, 9 is (34 + 1152) >> 3 =
      // field 148, while UnequipResult at 194, 9 is (66 + 1152) >> 3 = field 152. Only these tag
      // constants fix which number each payload uses on the wire.
      if (payloadCase_ == PayloadOneofCase.UnequipResult) {
        output.WriteRawTag(194, 9);
        output.WriteMessage(UnequipResult);
      }
      if (payloadCase_ == PayloadOneofCase.LegendResponse) {
        output.WriteRawTag(202, 9);
        output.WriteMessage(LegendResponse);
      }
      if (payloadCase_ == PayloadOneofCase.RaiseStatResult) {
        output.WriteRawTag(210, 9);
        output.WriteMessage(RaiseStatResult);
      }
      if (payloadCase_ == PayloadOneofCase.GroupState) {
        output.WriteRawTag(218, 9);
        output.WriteMessage(GroupState);
      }
      if (payloadCase_ == PayloadOneofCase.AddToGroupResult) {
        output.WriteRawTag(226, 9);
        output.WriteMessage(AddToGroupResult);
      }
      if (payloadCase_ == PayloadOneofCase.RemoveFromGroupResult) {
        output.WriteRawTag(234, 9);
        output.WriteMessage(RemoveFromGroupResult);
      }
      if (payloadCase_ == PayloadOneofCase.SetGroupOpenResult) {
        output.WriteRawTag(242, 9);
        output.WriteMessage(SetGroupOpenResult);
      }
      if (payloadCase_ == PayloadOneofCase.WorldMapOpened) {
        output.WriteRawTag(250, 9);
        output.WriteMessage(WorldMapOpened);
      }
      if (payloadCase_ == PayloadOneofCase.WorldMapTravelResult) {
        output.WriteRawTag(130, 10);
        output.WriteMessage(WorldMapTravelResult);
      }
      if (payloadCase_ == PayloadOneofCase.ChangePasswordResult) {
        output.WriteRawTag(138, 10);
        output.WriteMessage(ChangePasswordResult);
      }
      if (payloadCase_ == PayloadOneofCase.CreateCharacterResult) {
        output.WriteRawTag(146, 10);
        output.WriteMessage(CreateCharacterResult);
      }
      if (payloadCase_ == PayloadOneofCase.OnlinePlayersList) {
        output.WriteRawTag(154, 10);
        output.WriteMessage(OnlinePlayersList);
      }
      if (payloadCase_ == PayloadOneofCase.StatusIndicators) {
        output.WriteRawTag(162, 10);
        output.WriteMessage(StatusIndicators);
      }
      if (payloadCase_ == PayloadOneofCase.LearnableAbilitiesResponse) {
        output.WriteRawTag(170, 10);
        output.WriteMessage(LearnableAbilitiesResponse);
      }
      if (payloadCase_ == PayloadOneofCase.MailboxResponse) {
        output.WriteRawTag(178, 10);
        output.WriteMessage(MailboxResponse);
      }
      if (payloadCase_ == PayloadOneofCase.ReadMailResponse) {
        output.WriteRawTag(186, 10);
        output.WriteMessage(ReadMailResponse);
      }
      if (payloadCase_ == PayloadOneofCase.SendMailResult) {
        output.WriteRawTag(194, 10);
        output.WriteMessage(SendMailResult);
      }
      if (payloadCase_ == PayloadOneofCase.DeleteMailResult) {
        output.WriteRawTag(202, 10);
        output.WriteMessage(DeleteMailResult);
      }
      if (payloadCase_ == PayloadOneofCase.CurseEnabled) {
        output.WriteRawTag(210, 10);
        output.WriteMessage(CurseEnabled);
      }
      if (payloadCase_ == PayloadOneofCase.CurseDisabled) {
        output.WriteRawTag(218, 10);
        output.WriteMessage(CurseDisabled);
      }
      if (payloadCase_ == PayloadOneofCase.ElementIdentified) {
        output.WriteRawTag(226, 10);
        output.WriteMessage(ElementIdentified);
      }
      if (payloadCase_ == PayloadOneofCase.ElementCleared) {
        output.WriteRawTag(234, 10);
        output.WriteMessage(ElementCleared);
      }
      if (payloadCase_ == PayloadOneofCase.ServerWindow) {
        output.WriteRawTag(242, 10);
        output.WriteMessage(ServerWindow);
      }
      if (payloadCase_ == PayloadOneofCase.DropGoldResult) {
        output.WriteRawTag(250, 10);
        output.WriteMessage(DropGoldResult);
      }
      // DamageNumber at 130, 11 is 2 + 1408 = 1410, field 176. The next branch, TradeAck at 146,
      // 11, is 1426, field 178.
      if (payloadCase_ == PayloadOneofCase.DamageNumber) {
        output.WriteRawTag(130, 11);
        output.WriteMessage(DamageNumber);
      }
      if (payloadCase_ == PayloadOneofCase.TradeAck) {
        output.WriteRawTag(146, 11);
        output.WriteMessage(TradeAck);
      }
      if (payloadCase_ == PayloadOneofCase.TradeSnapshot) {
        output.WriteRawTag(154, 11);
        output.WriteMessage(TradeSnapshot);
      }
      if (payloadCase_ == PayloadOneofCase.TradeClosed) {
        output.WriteRawTag(162, 11);
        output.WriteMessage(TradeClosed);
      }
      if (payloadCase_ == PayloadOneofCase.GameSettingsState) {
        output.WriteRawTag(170, 11);
        output.WriteMessage(GameSettingsState);
      }
      if (payloadCase_ == PayloadOneofCase.ListCharactersResult) {
        output.WriteRawTag(178, 11);
        output.WriteMessage(ListCharactersResult);
      }
      if (payloadCase_ == PayloadOneofCase.CommunityListsState) {
        output.WriteRawTag(186, 11);
        output.WriteMessage(CommunityListsState);
      }
      if (payloadCase_ == PayloadOneofCase.SyncAck) {
        output.WriteRawTag(194, 11);
        output.WriteMessage(SyncAck);
      }
      if (payloadCase_ == PayloadOneofCase.SweepAck) {
        output.WriteRawTag(202, 11);
        output.WriteMessage(SweepAck);
      }
      if (payloadCase_ == PayloadOneofCase.HelpNotification) {
        output.WriteRawTag(210, 11);
        output.WriteMessage(HelpNotification);
      }
      if (payloadCase_ == PayloadOneofCase.DeleteCharacterResult) {
        output.WriteRawTag(218, 11);
        output.WriteMessage(DeleteCharacterResult);
      }
      if (payloadCase_ == PayloadOneofCase.PanelsSnapshot) {
        output.WriteRawTag(226, 11);
        output.WriteMessage(PanelsSnapshot);
      }
      if (payloadCase_ == PayloadOneofCase.PlacePanelSlotResult) {
        output.WriteRawTag(234, 11);
        output.WriteMessage(PlacePanelSlotResult);
      }
      if (payloadCase_ == PayloadOneofCase.MoveSlotResult) {
        output.WriteRawTag(242, 11);
        output.WriteMessage(MoveSlotResult);
      }
      if (payloadCase_ == PayloadOneofCase.ClearPanelSlotResult) {
        output.WriteRawTag(250, 11);
        output.WriteMessage(ClearPanelSlotResult);
      }
      if (payloadCase_ == PayloadOneofCase.QuestLog) {
        output.WriteRawTag(130, 12);
        output.WriteMessage(QuestLog);
      }
      if (payloadCase_ == PayloadOneofCase.QuestProgress) {
        output.WriteRawTag(138, 12);
        output.WriteMessage(QuestProgress);
      }
      if (payloadCase_ == PayloadOneofCase.AchievementUnlocked) {
        output.WriteRawTag(146, 12);
        output.WriteMessage(AchievementUnlocked);
      }
      if (payloadCase_ == PayloadOneofCase.DialogueInvite) {
        output.WriteRawTag(154, 12);
        output.WriteMessage(DialogueInvite);
      }
      if (payloadCase_ == PayloadOneofCase.DialogueInviteClosed) {
        output.WriteRawTag(162, 12);
        output.WriteMessage(DialogueInviteClosed);
      }
      // This is the highest tag here: 170, 12 is 42 + 1536 = 1578, field 197. A payload numbered
      // 2048 or above would need a three-byte tag, because two varint bytes hold values only up to
      // 16383 and the field number is shifted left by 3.
      if (payloadCase_ == PayloadOneofCase.SetLevelSyncResult) {
        output.WriteRawTag(170, 12);
        output.WriteMessage(SetLevelSyncResult);
      }
      // Unknown fields are written last, after all known fields. Field data that this build of the
      // message did not recognise when it parsed the event therefore survives a parse-and-rewrite
      // instead of being dropped. When _unknownFields is null, nothing extra is written.
      if (_unknownFields != null) {
        _unknownFields.WriteTo(ref output);
      }
    }
  }
}

#endregion
