/*
 * Defines a Google.Protobuf message for server events: a header of five scalar fields (protocol
 * version, server sequence, reply-to id, view kind, view sequence) plus at most one payload chosen
 * from a large oneof. The payload is held in one untyped object field paired with a case tag. Each
 * typed payload property reads that object only when the tag names it, and writes the object and
 * the tag together, so assigning one payload replaces whatever payload was there. Clone goes
 * through the copy constructor, which copies the header values, clones whichever payload is active
 * and clones the unknown-field set. Parser and Descriptor tie the type to the protobuf runtime,
 * and the field-number constants fix each field's wire tag.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace AlteTro.Networking.Protocol {

  #region Messages
  [global::System.Diagnostics.DebuggerDisplayAttribute("{ToString(),nq}")]
  public sealed partial class ServerEvent : pb::IMessage<ServerEvent>
      , pb::IBufferMessage
  {
    /// <summary>
    /// Keeps fields that parsing met but this message does not declare, so they survive a round
    /// trip; the copy constructor clones this set rather than sharing it with the source.
    /// </summary>
    private pb::UnknownFieldSet _unknownFields;

    /// <summary>
    /// Entry point for turning encoded bytes into a ServerEvent; it returns the single static
    /// _parser instance, so every caller shares one parser object.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pb::MessageParser<ServerEvent> Parser { get { return _parser; } }

    /// <summary>
    /// Looks up this message's schema by position in the reflection class's MessageTypes list, so
    /// the index only stays correct while this message keeps its place in that list.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::AlteTro.Networking.Protocol.AltetroReflection.Descriptor.MessageTypes[1]; }
    }

    /// <summary>
    /// Explicit IMessage implementation that forwards to the static Descriptor, so code holding the
    /// message only through the interface sees the same schema object.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Leaves every header field at its zero default and payload_ null, so every payload getter
    /// returns null until a payload is assigned.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ServerEvent() {
    }

    /// <summary>
    /// Copy constructor behind Clone; it chains to the parameterless constructor first, so the new
    /// instance starts empty before any field is copied.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ServerEvent(ServerEvent other) : this() {
      // The five header fields are numbers and an enum, so plain assignment gives the copy its own
      // values; changing them on either instance later does not touch the other.
      protocolVersion_ = other.protocolVersion_;
      serverSeq_ = other.serverSeq_;
      inReplyTo_ = other.inReplyTo_;
      viewKind_ = other.viewKind_;
      viewSeq_ = other.viewSeq_;
      // Branches on the source's active case so only the one payload that is set is copied; when
      // the source has no payload, no branch matches and the copy keeps none.
      switch (other.PayloadCase) {
        case PayloadOneofCase.Pong:
          // Goes through the Pong setter, which sets both payload_ and payloadCase_, so the copy's
          // tag always matches the object it holds; the same holds for every branch below.
          Pong = other.Pong.Clone();
          break;
        case PayloadOneofCase.HelloAccepted:
          HelloAccepted = other.HelloAccepted.Clone();
          break;
        case PayloadOneofCase.CommandRejected:
          CommandRejected = other.CommandRejected.Clone();
          break;
        case PayloadOneofCase.ServerNotice:
          ServerNotice = other.ServerNotice.Clone();
          break;
        case PayloadOneofCase.Disconnected:
          Disconnected = other.Disconnected.Clone();
          break;
        case PayloadOneofCase.OutdatedClientError:
          OutdatedClientError = other.OutdatedClientError.Clone();
          break;
        case PayloadOneofCase.LoginResult:
          LoginResult = other.LoginResult.Clone();
          break;
        case PayloadOneofCase.WorldState:
          WorldState = other.WorldState.Clone();
          break;
        // Example: if the source holds an EntityMoved payload, only this branch runs, and the copy
        // ends with payloadCase_ EntityMoved and payload_ set to EntityMoved's Clone result.
        case PayloadOneofCase.EntityMoved:
          EntityMoved = other.EntityMoved.Clone();
          break;
        case PayloadOneofCase.ChatReceived:
          ChatReceived = other.ChatReceived.Clone();
          break;
        case PayloadOneofCase.Attributes:
          Attributes = other.Attributes.Clone();
          break;
        case PayloadOneofCase.EntityTurned:
          EntityTurned = other.EntityTurned.Clone();
          break;
        case PayloadOneofCase.HealthBar:
          HealthBar = other.HealthBar.Clone();
          break;
        case PayloadOneofCase.EntityAppeared:
          EntityAppeared = other.EntityAppeared.Clone();
          break;
        case PayloadOneofCase.EntityDisappeared:
          EntityDisappeared = other.EntityDisappeared.Clone();
          break;
        case PayloadOneofCase.Animation:
          Animation = other.Animation.Clone();
          break;
        case PayloadOneofCase.EntityBodyAnimation:
          EntityBodyAnimation = other.EntityBodyAnimation.Clone();
          break;
        case PayloadOneofCase.Effect:
          Effect = other.Effect.Clone();
          break;
        case PayloadOneofCase.CastingCancelled:
          CastingCancelled = other.CastingCancelled.Clone();
          break;
        case PayloadOneofCase.MapChanged:
          MapChanged = other.MapChanged.Clone();
          break;
        case PayloadOneofCase.InventorySlotAdded:
          InventorySlotAdded = other.InventorySlotAdded.Clone();
          break;
        case PayloadOneofCase.InventorySlotRemoved:
          InventorySlotRemoved = other.InventorySlotRemoved.Clone();
          break;
        case PayloadOneofCase.SkillAdded:
          SkillAdded = other.SkillAdded.Clone();
          break;
        case PayloadOneofCase.SkillRemoved:
          SkillRemoved = other.SkillRemoved.Clone();
          break;
        case PayloadOneofCase.SpellAdded:
          SpellAdded = other.SpellAdded.Clone();
          break;
        case PayloadOneofCase.SpellRemoved:
          SpellRemoved = other.SpellRemoved.Clone();
          break;
        case PayloadOneofCase.EquipmentChanged:
          EquipmentChanged = other.EquipmentChanged.Clone();
          break;
        case PayloadOneofCase.SkillCooldown:
          SkillCooldown = other.SkillCooldown.Clone();
          break;
        case PayloadOneofCase.SpellCooldown:
          SpellCooldown = other.SpellCooldown.Clone();
          break;
        case PayloadOneofCase.PickupResult:
          PickupResult = other.PickupResult.Clone();
          break;
        case PayloadOneofCase.DropItemResult:
          DropItemResult = other.DropItemResult.Clone();
          break;
        case PayloadOneofCase.UseItemResult:
          UseItemResult = other.UseItemResult.Clone();
          break;
        case PayloadOneofCase.EmotePlayed:
          EmotePlayed = other.EmotePlayed.Clone();
          break;
        case PayloadOneofCase.VisibleEntities:
          VisibleEntities = other.VisibleEntities.Clone();
          break;
        case PayloadOneofCase.SoundEffect:
          SoundEffect = other.SoundEffect.Clone();
          break;
        case PayloadOneofCase.BackgroundMusic:
          BackgroundMusic = other.BackgroundMusic.Clone();
          break;
        case PayloadOneofCase.UseSkillResult:
          UseSkillResult = other.UseSkillResult.Clone();
          break;
        case PayloadOneofCase.BeginChantResult:
          BeginChantResult = other.BeginChantResult.Clone();
          break;
        case PayloadOneofCase.UseSpellResult:
          UseSpellResult = other.UseSpellResult.Clone();
          break;
        case PayloadOneofCase.ProfileResponse:
          ProfileResponse = other.ProfileResponse.Clone();
          break;
        case PayloadOneofCase.ResumeAccepted:
          ResumeAccepted = other.ResumeAccepted.Clone();
          break;
        case PayloadOneofCase.ResumeRejected:
          ResumeRejected = other.ResumeRejected.Clone();
          break;
        case PayloadOneofCase.AssailResult:
          AssailResult = other.AssailResult.Clone();
          break;
        case PayloadOneofCase.DialogueScreen:
          DialogueScreen = other.DialogueScreen.Clone();
          break;
        case PayloadOneofCase.DialogueClose:
          DialogueClose = other.DialogueClose.Clone();
          break;
        case PayloadOneofCase.DialogueInvite:
          DialogueInvite = other.DialogueInvite.Clone();
          break;
        case PayloadOneofCase.DialogueInviteClosed:
          DialogueInviteClosed = other.DialogueInviteClosed.Clone();
          break;
        // Snapshot payloads such as CharacterSnapshot are copied the same way as the small event
        // payloads; the switch does not care which field-number range a case belongs to.
        case PayloadOneofCase.CharacterSnapshot:
          CharacterSnapshot = other.CharacterSnapshot.Clone();
          break;
        case PayloadOneofCase.StatsSnapshot:
          StatsSnapshot = other.StatsSnapshot.Clone();
          break;
        case PayloadOneofCase.InventorySnapshot:
          InventorySnapshot = other.InventorySnapshot.Clone();
          break;
        case PayloadOneofCase.EquipmentSnapshot:
          EquipmentSnapshot = other.EquipmentSnapshot.Clone();
          break;
        case PayloadOneofCase.SkillsSnapshot:
          SkillsSnapshot = other.SkillsSnapshot.Clone();
          break;
        case PayloadOneofCase.SpellsSnapshot:
          SpellsSnapshot = other.SpellsSnapshot.Clone();
          break;
        case PayloadOneofCase.ViewportSnapshot:
          ViewportSnapshot = other.ViewportSnapshot.Clone();
          break;
        case PayloadOneofCase.EffectsSnapshot:
          EffectsSnapshot = other.EffectsSnapshot.Clone();
          break;
        case PayloadOneofCase.CastingSnapshot:
          CastingSnapshot = other.CastingSnapshot.Clone();
          break;
        case PayloadOneofCase.UnequipResult:
          UnequipResult = other.UnequipResult.Clone();
          break;
        case PayloadOneofCase.LegendResponse:
          LegendResponse = other.LegendResponse.Clone();
          break;
        case PayloadOneofCase.RaiseStatResult:
          RaiseStatResult = other.RaiseStatResult.Clone();
          break;
        case PayloadOneofCase.GroupState:
          GroupState = other.GroupState.Clone();
          break;
        case PayloadOneofCase.AddToGroupResult:
          AddToGroupResult = other.AddToGroupResult.Clone();
          break;
        case PayloadOneofCase.RemoveFromGroupResult:
          RemoveFromGroupResult = other.RemoveFromGroupResult.Clone();
          break;
        case PayloadOneofCase.SetGroupOpenResult:
          SetGroupOpenResult = other.SetGroupOpenResult.Clone();
          break;
        case PayloadOneofCase.SetLevelSyncResult:
          SetLevelSyncResult = other.SetLevelSyncResult.Clone();
          break;
        case PayloadOneofCase.WorldMapOpened:
          WorldMapOpened = other.WorldMapOpened.Clone();
          break;
        case PayloadOneofCase.WorldMapTravelResult:
          WorldMapTravelResult = other.WorldMapTravelResult.Clone();
          break;
        case PayloadOneofCase.ChangePasswordResult:
          ChangePasswordResult = other.ChangePasswordResult.Clone();
          break;
        case PayloadOneofCase.CreateCharacterResult:
          CreateCharacterResult = other.CreateCharacterResult.Clone();
          break;
        case PayloadOneofCase.ListCharactersResult:
          ListCharactersResult = other.ListCharactersResult.Clone();
          break;
        case PayloadOneofCase.DeleteCharacterResult:
          DeleteCharacterResult = other.DeleteCharacterResult.Clone();
          break;
        case PayloadOneofCase.OnlinePlayersList:
          OnlinePlayersList = other.OnlinePlayersList.Clone();
          break;
        case PayloadOneofCase.StatusIndicators:
          StatusIndicators = other.StatusIndicators.Clone();
          break;
        case PayloadOneofCase.LearnableAbilitiesResponse:
          LearnableAbilitiesResponse = other.LearnableAbilitiesResponse.Clone();
          break;
        case PayloadOneofCase.MailboxResponse:
          MailboxResponse = other.MailboxResponse.Clone();
          break;
        case PayloadOneofCase.ReadMailResponse:
          ReadMailResponse = other.ReadMailResponse.Clone();
          break;
        case PayloadOneofCase.SendMailResult:
          SendMailResult = other.SendMailResult.Clone();
          break;
        case PayloadOneofCase.DeleteMailResult:
          DeleteMailResult = other.DeleteMailResult.Clone();
          break;
        case PayloadOneofCase.CurseEnabled:
          CurseEnabled = other.CurseEnabled.Clone();
          break;
        case PayloadOneofCase.CurseDisabled:
          CurseDisabled = other.CurseDisabled.Clone();
          break;
        case PayloadOneofCase.ElementIdentified:
          ElementIdentified = other.ElementIdentified.Clone();
          break;
        case PayloadOneofCase.ElementCleared:
          ElementCleared = other.ElementCleared.Clone();
          break;
        case PayloadOneofCase.ServerWindow:
          ServerWindow = other.ServerWindow.Clone();
          break;
        case PayloadOneofCase.DropGoldResult:
          DropGoldResult = other.DropGoldResult.Clone();
          break;
        case PayloadOneofCase.DamageNumber:
          DamageNumber = other.DamageNumber.Clone();
          break;
        case PayloadOneofCase.TradeAck:
          TradeAck = other.TradeAck.Clone();
          break;
        case PayloadOneofCase.TradeSnapshot:
          TradeSnapshot = other.TradeSnapshot.Clone();
          break;
        case PayloadOneofCase.TradeClosed:
          TradeClosed = other.TradeClosed.Clone();
          break;
        case PayloadOneofCase.GameSettingsState:
          GameSettingsState = other.GameSettingsState.Clone();
          break;
        case PayloadOneofCase.CommunityListsState:
          CommunityListsState = other.CommunityListsState.Clone();
          break;
        case PayloadOneofCase.SyncAck:
          SyncAck = other.SyncAck.Clone();
          break;
        case PayloadOneofCase.SweepAck:
          SweepAck = other.SweepAck.Clone();
          break;
        case PayloadOneofCase.HelpNotification:
          HelpNotification = other.HelpNotification.Clone();
          break;
        case PayloadOneofCase.PanelsSnapshot:
          PanelsSnapshot = other.PanelsSnapshot.Clone();
          break;
        case PayloadOneofCase.PlacePanelSlotResult:
          PlacePanelSlotResult = other.PlacePanelSlotResult.Clone();
          break;
        case PayloadOneofCase.MoveSlotResult:
          MoveSlotResult = other.MoveSlotResult.Clone();
          break;
        case PayloadOneofCase.ClearPanelSlotResult:
          ClearPanelSlotResult = other.ClearPanelSlotResult.Clone();
          break;
        case PayloadOneofCase.QuestLog:
          QuestLog = other.QuestLog.Clone();
          break;
        case PayloadOneofCase.QuestProgress:
          QuestProgress = other.QuestProgress.Clone();
          break;
        case PayloadOneofCase.AchievementUnlocked:
          // This branch is the switch's last case; a new payload member needs its own branch here
          // or the copy constructor will not carry it over to the clone.
          AchievementUnlocked = other.AchievementUnlocked.Clone();
          break;
      }

      // Unknown fields are copied last, once the payload is settled; the pb::UnknownFieldSet.Clone
      // helper gives the copy its own set instead of the source's reference.
      _unknownFields = pb::UnknownFieldSet.Clone(other._unknownFields);
    }

    /// <summary>
    /// Public copy method that callers use before changing an event they do not want shared; it
    /// only delegates to the copy constructor.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ServerEvent Clone() {
      return new ServerEvent(this);
    }

    /// <summary>Field number for the "protocol_version" field.</summary>
    public const int ProtocolVersionFieldNumber = 1;
    /// <summary>
    /// Backing store for field 1; as an unsigned 32-bit value it cannot hold a negative version.
    /// </summary>
    private uint protocolVersion_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public uint ProtocolVersion {
      get { return protocolVersion_; }
      set {
        // Stores the value as given, with no range or compatibility check; any decision based on
        // the version has to happen in the code that reads this property.
        protocolVersion_ = value;
      }
    }

    /// <summary>Field number for the "server_seq" field.</summary>
    public const int ServerSeqFieldNumber = 2;
    /// <summary>
    /// Field 2 uses a 64-bit unsigned type, wider than the reply-to id in field 3, so its values
    /// can go far beyond what a uint can count.
    /// </summary>
    private ulong serverSeq_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong ServerSeq {
      get { return serverSeq_; }
      set {
        serverSeq_ = value;
      }
    }

    /// <summary>Field number for the "in_reply_to" field.</summary>
    public const int InReplyToFieldNumber = 3;
    /// <summary>
    /// Field 3 is a 32-bit unsigned value; zero is also what a fresh instance holds, so code
    /// reading it cannot tell an unset id from one set to zero by value alone.
    /// </summary>
    private uint inReplyTo_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public uint InReplyTo {
      get { return inReplyTo_; }
      set {
        inReplyTo_ = value;
      }
    }

    /// <summary>Field number for the "view_kind" field.</summary>
    public const int ViewKindFieldNumber = 4;
    /// <summary>
    /// Header field 4, typed as the ViewKind enum; a new instance holds that enum's zero value.
    /// </summary>
    private global::AlteTro.Networking.Protocol.ViewKind viewKind_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.ViewKind ViewKind {
      get { return viewKind_; }
      set {
        // Takes any ViewKind value without checking it, including a numeric value that has no
        // named member, because C# enums permit such values.
        viewKind_ = value;
      }
    }

    /// <summary>Field number for the "view_seq" field.</summary>
    public const int ViewSeqFieldNumber = 5;
    /// <summary>
    /// Field 5, another 64-bit unsigned counter kept separate from server_seq; its setter likewise
    /// stores the value unchecked.
    /// </summary>
    private ulong viewSeq_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public ulong ViewSeq {
      get { return viewSeq_; }
      set {
        viewSeq_ = value;
      }
    }

    /// <summary>Field number for the "pong" field.</summary>
    public const int PongFieldNumber = 10;
    /// <summary>
    /// First payload member of the oneof; it and every payload property that follows share payload_
    /// and payloadCase_ instead of having a backing field of their own.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.Pong Pong {
      // Checks the tag before casting, so reading Pong while another payload is active gives null
      // instead of an invalid cast exception.
      get { return payloadCase_ == PayloadOneofCase.Pong ? (global::AlteTro.Networking.Protocol.Pong) payload_ : null; }
      set {
        // The object is written before the tag; the two assignments together keep the invariant
        // that payloadCase_ names the type stored in payload_.
        payload_ = value;
        // Assigning null clears the whole oneof to None whatever was active: setting Pong = null
        // while HelloAccepted is set drops the HelloAccepted payload too.
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.Pong;
      }
    }

    /// <summary>Field number for the "hello_accepted" field.</summary>
    public const int HelloAcceptedFieldNumber = 11;
    /// <summary>
    /// Same pattern as Pong at field 11; example: after Pong = p then HelloAccepted = h, payload_
    /// is h, the tag is HelloAccepted and Pong returns null.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.HelloAccepted HelloAccepted {
      get { return payloadCase_ == PayloadOneofCase.HelloAccepted ? (global::AlteTro.Networking.Protocol.HelloAccepted) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.HelloAccepted;
      }
    }

    /// <summary>Field number for the "command_rejected" field.</summary>
    public const int CommandRejectedFieldNumber = 12;
    /// <summary>
    /// Field 12; setting it replaces any earlier payload, so a single event never carries both a
    /// rejection and another payload at once.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.CommandRejected CommandRejected {
      get { return payloadCase_ == PayloadOneofCase.CommandRejected ? (global::AlteTro.Networking.Protocol.CommandRejected) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.CommandRejected;
      }
    }

    /// <summary>Field number for the "server_notice" field.</summary>
    public const int ServerNoticeFieldNumber = 13;
    /// <summary>
    /// Field 13, the same read-if-tag-matches and write-both pattern; null input resets the case to
    /// None.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.ServerNotice ServerNotice {
      get { return payloadCase_ == PayloadOneofCase.ServerNotice ? (global::AlteTro.Networking.Protocol.ServerNotice) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.ServerNotice;
      }
    }

    /// <summary>Field number for the "disconnected" field.</summary>
    public const int DisconnectedFieldNumber = 14;
    /// <summary>
    /// Field 14 payload; like the others, the getter returns null unless payloadCase_ is
    /// Disconnected.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.Disconnected Disconnected {
      get { return payloadCase_ == PayloadOneofCase.Disconnected ? (global::AlteTro.Networking.Protocol.Disconnected) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.Disconnected;
      }
    }

    /// <summary>Field number for the "outdated_client_error" field.</summary>
    public const int OutdatedClientErrorFieldNumber = 15;
    /// <summary>
    /// Field 15, the last member below 100; fields 10 through 15 and the game payloads numbered
    /// from 100 all sit in the same oneof, so only one of them can be set at a time.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.OutdatedClientError OutdatedClientError {
      get { return payloadCase_ == PayloadOneofCase.OutdatedClientError ? (global::AlteTro.Networking.Protocol.OutdatedClientError) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.OutdatedClientError;
      }
    }

    /// <summary>Field number for the "login_result" field.</summary>
    public const int LoginResultFieldNumber = 100;
    /// <summary>
    /// First payload at field 100; like every payload property, reading it never throws, it returns
    /// null when a different case is active.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.LoginResult LoginResult {
      get { return payloadCase_ == PayloadOneofCase.LoginResult ? (global::AlteTro.Networking.Protocol.LoginResult) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.LoginResult;
      }
    }

    /// <summary>Field number for the "world_state" field.</summary>
    public const int WorldStateFieldNumber = 101;
    /// <summary>
    /// Field 101; the cast is safe because only this setter stores a WorldState together with the
    /// WorldState tag.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.WorldState WorldState {
      get { return payloadCase_ == PayloadOneofCase.WorldState ? (global::AlteTro.Networking.Protocol.WorldState) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.WorldState;
      }
    }

    /// <summary>Field number for the "entity_moved" field.</summary>
    public const int EntityMovedFieldNumber = 102;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.EntityMoved EntityMoved {
      get { return payloadCase_ == PayloadOneofCase.EntityMoved ? (global::AlteTro.Networking.Protocol.EntityMoved) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.EntityMoved;
      }
    }

    /// <summary>Field number for the "chat_received" field.</summary>
    public const int ChatReceivedFieldNumber = 103;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.ChatReceived ChatReceived {
      get { return payloadCase_ == PayloadOneofCase.ChatReceived ? (global::AlteTro.Networking.Protocol.ChatReceived) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.ChatReceived;
      }
    }

    /// <summary>Field number for the "attributes" field.</summary>
    public const int AttributesFieldNumber = 104;
    /// <summary>
    /// Field 104; the property type is the Attributes message from this namespace, spelled out
    /// fully qualified.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.Attributes Attributes {
      get { return payloadCase_ == PayloadOneofCase.Attributes ? (global::AlteTro.Networking.Protocol.Attributes) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.Attributes;
      }
    }

    /// <summary>Field number for the "entity_turned" field.</summary>
    public const int EntityTurnedFieldNumber = 105;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.EntityTurned EntityTurned {
      get { return payloadCase_ == PayloadOneofCase.EntityTurned ? (global::AlteTro.Networking.Protocol.EntityTurned) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.EntityTurned;
      }
    }

    /// <summary>Field number for the "health_bar" field.</summary>
    public const int HealthBarFieldNumber = 106;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.HealthBar HealthBar {
      get { return payloadCase_ == PayloadOneofCase.HealthBar ? (global::AlteTro.Networking.Protocol.HealthBar) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.HealthBar;
      }
    }

    /// <summary>Field number for the "entity_appeared" field.</summary>
    public const int EntityAppearedFieldNumber = 107;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.EntityAppeared EntityAppeared {
      get { return payloadCase_ == PayloadOneofCase.EntityAppeared ? (global::AlteTro.Networking.Protocol.EntityAppeared) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.EntityAppeared;
      }
    }

    /// <summary>Field number for the "entity_disappeared" field.</summary>
    public const int EntityDisappearedFieldNumber = 108;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.EntityDisappeared EntityDisappeared {
      get { return payloadCase_ == PayloadOneofCase.EntityDisappeared ? (global::AlteTro.Networking.Protocol.EntityDisappeared) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.EntityDisappeared;
      }
    }

    /// <summary>Field number for the "animation" field.</summary>
    public const int AnimationFieldNumber = 109;
    /// <summary>
    /// Field 109; setting it to a non-null value switches the oneof to Animation and drops any
    /// payload set before it.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.Animation Animation {
      get { return payloadCase_ == PayloadOneofCase.Animation ? (global::AlteTro.Networking.Protocol.Animation) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.Animation;
      }
    }

    /// <summary>
    /// From here the constants list the wire tags of the remaining payload members; a tag is what
    /// identifies a field in encoded data, so changing or reusing one breaks decoding between peers
    /// built from different definitions.
    /// </summary>
    public const int EntityBodyAnimationFieldNumber = 110;
    public const int EffectFieldNumber = 111;
    public const int CastingCancelledFieldNumber = 112;
    public const int MapChangedFieldNumber = 113;
    public const int InventorySlotAddedFieldNumber = 114;
    public const int InventorySlotRemovedFieldNumber = 115;
    public const int SkillAddedFieldNumber = 116;
    public const int SkillRemovedFieldNumber = 117;
    public const int SpellAddedFieldNumber = 118;
    public const int SpellRemovedFieldNumber = 119;
    public const int EquipmentChangedFieldNumber = 120;
    public const int SkillCooldownFieldNumber = 121;
    public const int SpellCooldownFieldNumber = 122;
    public const int PickupResultFieldNumber = 123;
    public const int DropItemResultFieldNumber = 124;
    public const int UseItemResultFieldNumber = 125;
    public const int EmotePlayedFieldNumber = 126;
    public const int VisibleEntitiesFieldNumber = 127;
    public const int SoundEffectFieldNumber = 128;
    public const int BackgroundMusicFieldNumber = 129;
    public const int UseSkillResultFieldNumber = 130;
    public const int BeginChantResultFieldNumber = 131;
    public const int UseSpellResultFieldNumber = 132;
    public const int ProfileResponseFieldNumber = 133;
    public const int ResumeAcceptedFieldNumber = 134;
    public const int ResumeRejectedFieldNumber = 135;
    public const int AssailResultFieldNumber = 136;
    public const int DialogueScreenFieldNumber = 137;
    public const int DialogueCloseFieldNumber = 138;
    /// <summary>
    /// The constants are not in numeric order: DialogueInvite and DialogueInviteClosed use 195 and
    /// 196 while sitting beside 137 and 138, so check the number itself, not the position, when
    /// picking a free tag.
    /// </summary>
    public const int DialogueInviteFieldNumber = 195;
    public const int DialogueInviteClosedFieldNumber = 196;
    public const int CharacterSnapshotFieldNumber = 140;
    public const int StatsSnapshotFieldNumber = 141;
    public const int InventorySnapshotFieldNumber = 142;
    public const int EquipmentSnapshotFieldNumber = 143;
    public const int SkillsSnapshotFieldNumber = 144;
    public const int SpellsSnapshotFieldNumber = 145;
    public const int ViewportSnapshotFieldNumber = 146;
    public const int EffectsSnapshotFieldNumber = 147;
    public const int CastingSnapshotFieldNumber = 148;
    public const int UnequipResultFieldNumber = 152;
    public const int LegendResponseFieldNumber = 153;
    public const int RaiseStatResultFieldNumber = 154;
    public const int GroupStateFieldNumber = 155;
    public const int AddToGroupResultFieldNumber = 156;
    public const int RemoveFromGroupResultFieldNumber = 157;
    public const int SetGroupOpenResultFieldNumber = 158;
    /// <summary>
    /// SetLevelSyncResult uses 197 although it sits among the 150s group results; it is currently
    /// the highest tag in this list.
    /// </summary>
    public const int SetLevelSyncResultFieldNumber = 197;
    public const int WorldMapOpenedFieldNumber = 159;
    public const int WorldMapTravelResultFieldNumber = 160;
    public const int ChangePasswordResultFieldNumber = 161;
    public const int CreateCharacterResultFieldNumber = 162;
    /// <summary>
    /// ListCharactersResult and DeleteCharacterResult use 182 and 187, placed beside the character
    /// results at 162 rather than in number order.
    /// </summary>
    public const int ListCharactersResultFieldNumber = 182;
    public const int DeleteCharacterResultFieldNumber = 187;
    public const int OnlinePlayersListFieldNumber = 163;
    public const int StatusIndicatorsFieldNumber = 164;
    public const int LearnableAbilitiesResponseFieldNumber = 165;
    public const int MailboxResponseFieldNumber = 166;
    public const int ReadMailResponseFieldNumber = 167;
    public const int SendMailResultFieldNumber = 168;
    public const int DeleteMailResultFieldNumber = 169;
    public const int CurseEnabledFieldNumber = 170;
    public const int CurseDisabledFieldNumber = 171;
    public const int ElementIdentifiedFieldNumber = 172;
    public const int ElementClearedFieldNumber = 173;
    public const int ServerWindowFieldNumber = 174;
    public const int DropGoldResultFieldNumber = 175;
    public const int DamageNumberFieldNumber = 176;
    /// <summary>
    /// Tag 177 is skipped between DamageNumber at 176 and TradeAck at 178; no constant in this list
    /// uses it.
    /// </summary>
    public const int TradeAckFieldNumber = 178;
    public const int TradeSnapshotFieldNumber = 179;
    public const int TradeClosedFieldNumber = 180;
    public const int GameSettingsStateFieldNumber = 181;
    public const int CommunityListsStateFieldNumber = 183;
    public const int SyncAckFieldNumber = 184;
    public const int SweepAckFieldNumber = 185;
    public const int HelpNotificationFieldNumber = 186;
    public const int PanelsSnapshotFieldNumber = 188;
    public const int PlacePanelSlotResultFieldNumber = 189;
    public const int MoveSlotResultFieldNumber = 190;
    public const int ClearPanelSlotResultFieldNumber = 191;
    public const int QuestLogFieldNumber = 192;
    public const int QuestProgressFieldNumber = 193;
    /// <summary>
    /// AchievementUnlocked at 194 is the last entry in this list but not the highest tag, since 195
    /// to 197 appear earlier.
    /// </summary>
    public const int AchievementUnlockedFieldNumber = 194;

    /// <summary>
    /// Single slot shared by every payload member; it holds at most one object at a time, and only
    /// the payload setters write it, always together with payloadCase_.
    /// </summary>
    private object payload_;
    /// <summary>
    /// Tag naming which payload type payload_ holds; the payload getters compare against it before
    /// casting, and a null assignment through any payload setter resets it to None.
    /// </summary>
    private PayloadOneofCase payloadCase_;
  }
  #endregion
}
#endregion
