/*
 * Provides hashing, a debug string and serialization for ServerEvent messages. GetHashCode
 * combines five header scalars, the single payload selected by payloadCase_, the case number
 * itself and any recorded unknown fields into one int using XOR. ToString renders the message as
 * diagnostic JSON through the protobuf JsonFormatter, and WriteTo passes the whole message to a
 * CodedOutputStream. All three only read the message's current state and change nothing on it.
 */
using pb = global::Google.Protobuf;

namespace AlteTro.Networking.Protocol;

public sealed partial class ServerEvent : pb::IMessage<ServerEvent>
    , pb::IBufferMessage
{
    /// <summary>
    /// Starts from 1 and XORs in each contribution, so the order of the checks below does not
    /// affect the result. For example, with only ServerSeq set to 5 and no payload, the ulong hash
    /// of 5 is 5, 1 ^ 5 gives 4, and XOR with the None case value of 0 leaves 4.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override int GetHashCode() {
      int hash = 1;
      // Header scalars contribute only when they differ from their default, so a field explicitly
      // set to zero hashes the same as a field that was never set.
      if (ProtocolVersion != 0) hash ^= ProtocolVersion.GetHashCode();
      // ServerSeq and ViewSeq are ulong values whose hash folds their high 32 bits into the low
      // 32, so sequence numbers beyond int range still change the result.
      if (ServerSeq != 0UL) hash ^= ServerSeq.GetHashCode();
      if (InReplyTo != 0) hash ^= InReplyTo.GetHashCode();
      // For the enum, the default that is skipped is the Unspecified member rather than a numeric
      // zero check; any other member adds the enum's own hash.
      if (ViewKind != global::AlteTro.Networking.Protocol.ViewKind.Unspecified) hash ^= ViewKind.GetHashCode();
      if (ViewSeq != 0UL) hash ^= ViewSeq.GetHashCode();
      // payloadCase_ holds exactly one case at a time, so at most one of the following payload
      // checks is true. Only that payload's message hash is mixed in, and payloads of inactive
      // cases are never read.
      if (payloadCase_ == PayloadOneofCase.Pong) hash ^= Pong.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.HelloAccepted) hash ^= HelloAccepted.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.CommandRejected) hash ^= CommandRejected.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.ServerNotice) hash ^= ServerNotice.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.Disconnected) hash ^= Disconnected.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.OutdatedClientError) hash ^= OutdatedClientError.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.LoginResult) hash ^= LoginResult.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.WorldState) hash ^= WorldState.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.EntityMoved) hash ^= EntityMoved.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.ChatReceived) hash ^= ChatReceived.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.Attributes) hash ^= Attributes.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.EntityTurned) hash ^= EntityTurned.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.HealthBar) hash ^= HealthBar.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.EntityAppeared) hash ^= EntityAppeared.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.EntityDisappeared) hash ^= EntityDisappeared.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.Animation) hash ^= Animation.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.EntityBodyAnimation) hash ^= EntityBodyAnimation.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.Effect) hash ^= Effect.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.CastingCancelled) hash ^= CastingCancelled.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.MapChanged) hash ^= MapChanged.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.InventorySlotAdded) hash ^= InventorySlotAdded.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.InventorySlotRemoved) hash ^= InventorySlotRemoved.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.SkillAdded) hash ^= SkillAdded.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.SkillRemoved) hash ^= SkillRemoved.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.SpellAdded) hash ^= SpellAdded.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.SpellRemoved) hash ^= SpellRemoved.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.EquipmentChanged) hash ^= EquipmentChanged.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.SkillCooldown) hash ^= SkillCooldown.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.SpellCooldown) hash ^= SpellCooldown.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.PickupResult) hash ^= PickupResult.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.DropItemResult) hash ^= DropItemResult.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.UseItemResult) hash ^= UseItemResult.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.EmotePlayed) hash ^= EmotePlayed.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.VisibleEntities) hash ^= VisibleEntities.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.SoundEffect) hash ^= SoundEffect.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.BackgroundMusic) hash ^= BackgroundMusic.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.UseSkillResult) hash ^= UseSkillResult.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.BeginChantResult) hash ^= BeginChantResult.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.UseSpellResult) hash ^= UseSpellResult.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.ProfileResponse) hash ^= ProfileResponse.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.ResumeAccepted) hash ^= ResumeAccepted.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.ResumeRejected) hash ^= ResumeRejected.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.AssailResult) hash ^= AssailResult.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.DialogueScreen) hash ^= DialogueScreen.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.DialogueClose) hash ^= DialogueClose.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.DialogueInvite) hash ^= DialogueInvite.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.DialogueInviteClosed) hash ^= DialogueInviteClosed.GetHashCode();
      // Snapshot payloads are hashed the same way as every other case. Adding a new case to the
      // payload needs a matching check in this list, or only its case number will affect the hash
      // and its contents will not.
      if (payloadCase_ == PayloadOneofCase.CharacterSnapshot) hash ^= CharacterSnapshot.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.StatsSnapshot) hash ^= StatsSnapshot.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.InventorySnapshot) hash ^= InventorySnapshot.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.EquipmentSnapshot) hash ^= EquipmentSnapshot.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.SkillsSnapshot) hash ^= SkillsSnapshot.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.SpellsSnapshot) hash ^= SpellsSnapshot.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.ViewportSnapshot) hash ^= ViewportSnapshot.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.EffectsSnapshot) hash ^= EffectsSnapshot.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.CastingSnapshot) hash ^= CastingSnapshot.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.UnequipResult) hash ^= UnequipResult.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.LegendResponse) hash ^= LegendResponse.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.RaiseStatResult) hash ^= RaiseStatResult.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.GroupState) hash ^= GroupState.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.AddToGroupResult) hash ^= AddToGroupResult.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.RemoveFromGroupResult) hash ^= RemoveFromGroupResult.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.SetGroupOpenResult) hash ^= SetGroupOpenResult.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.SetLevelSyncResult) hash ^= SetLevelSyncResult.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.WorldMapOpened) hash ^= WorldMapOpened.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.WorldMapTravelResult) hash ^= WorldMapTravelResult.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.ChangePasswordResult) hash ^= ChangePasswordResult.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.CreateCharacterResult) hash ^= CreateCharacterResult.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.ListCharactersResult) hash ^= ListCharactersResult.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.DeleteCharacterResult) hash ^= DeleteCharacterResult.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.OnlinePlayersList) hash ^= OnlinePlayersList.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.StatusIndicators) hash ^= StatusIndicators.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.LearnableAbilitiesResponse) hash ^= LearnableAbilitiesResponse.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.MailboxResponse) hash ^= MailboxResponse.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.ReadMailResponse) hash ^= ReadMailResponse.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.SendMailResult) hash ^= SendMailResult.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.DeleteMailResult) hash ^= DeleteMailResult.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.CurseEnabled) hash ^= CurseEnabled.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.CurseDisabled) hash ^= CurseDisabled.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.ElementIdentified) hash ^= ElementIdentified.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.ElementCleared) hash ^= ElementCleared.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.ServerWindow) hash ^= ServerWindow.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.DropGoldResult) hash ^= DropGoldResult.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.DamageNumber) hash ^= DamageNumber.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.TradeAck) hash ^= TradeAck.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.TradeSnapshot) hash ^= TradeSnapshot.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.TradeClosed) hash ^= TradeClosed.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.GameSettingsState) hash ^= GameSettingsState.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.CommunityListsState) hash ^= CommunityListsState.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.SyncAck) hash ^= SyncAck.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.SweepAck) hash ^= SweepAck.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.HelpNotification) hash ^= HelpNotification.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.PanelsSnapshot) hash ^= PanelsSnapshot.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.PlacePanelSlotResult) hash ^= PlacePanelSlotResult.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.MoveSlotResult) hash ^= MoveSlotResult.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.ClearPanelSlotResult) hash ^= ClearPanelSlotResult.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.QuestLog) hash ^= QuestLog.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.QuestProgress) hash ^= QuestProgress.GetHashCode();
      if (payloadCase_ == PayloadOneofCase.AchievementUnlocked) hash ^= AchievementUnlocked.GetHashCode();
      // Mixing in the case number lets the active case change the hash even when two different
      // payload messages happen to hash alike. With no payload, the None case adds nothing.
      hash ^= (int) payloadCase_;
      // The unknown-field set is null when none were recorded, and then it adds nothing. Otherwise
      // its hash is folded in, so messages that differ only in unrecognized data can hash
      // differently.
      if (_unknownFields != null) {
        hash ^= _unknownFields.GetHashCode();
      }
      return hash;
    }

    /// <summary>Gets a diagnostic string representation of this message</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public override string ToString() {
      // Produces JSON meant for logs and debugging, not for exchange between peers. It reflects
      // the current field values, including whichever payload case is active.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Writes the message's fields to the stream with no leading length prefix, so whoever reads
    /// them must know where the message ends, for example from the surrounding framing or the end
    /// of the buffer. Because the type implements IBufferMessage, WriteRawMessage can write through
    /// the stream's buffer path directly.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void WriteTo(pb::CodedOutputStream output) {
      output.WriteRawMessage(this);
    }
}
