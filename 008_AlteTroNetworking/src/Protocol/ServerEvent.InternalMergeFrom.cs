/*
 * Decodes one ServerEvent from protobuf wire data held in a ParseContext, merging what it reads
 * into this instance instead of clearing it first. A loop pulls tags until ReadTag reports the end
 * of the input or of the current length limit, and a switch sends each tag to one of five header
 * scalars (fields 1 to 5), to one member of the Payload oneof (fields 10 to 15 and 100 to 197),
 * or, for any other tag, into _unknownFields so the data is kept. Each oneof member is read into a
 * fresh instance that is first merged with the current payload only when payloadCase_ already
 * names that same member. The method shares payloadCase_ and _unknownFields with the rest of the
 * partial class and expects the input to be at the first tag of this message's body.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#region Designer generated code

using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Reflection;
using Google.Protobuf.Collections;
using Google.Protobuf.WellKnownTypes;

namespace AlteTro.Networking.Protocol {

  #region Messages
  /// <summary>
  /// =============================================================
  /// SERVER → CLIENT EVENTS
  /// =============================================================
  /// </summary>
  public sealed partial class ServerEvent : pb::IMessage<ServerEvent>
      , pb::IMessage
      , global::System.IEquatable<ServerEvent>
      , pb::IDeepCloneable<ServerEvent>
      , pb::IBufferMessage
  {

    /// <summary>
    /// Explicit IBufferMessage implementation, so it is reached through the interface by span-based
    /// parsing rather than called on ServerEvent directly; DebuggerNonUserCode makes the debugger
    /// step over it.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    void pb::IBufferMessage.InternalMergeFrom(ref pb::ParseContext input) {
    #pragma warning disable CS0162, CS0219, CS0612, CS1574, CS1587, CS1591, CS1573, CS8981, IDE0079
      // Holds the decoded tag, which packs the field number and wire type as (field << 3) |
      // wireType, so tag 8 is field 1 with wire type 0 (varint) and tag 82 is field 10 with wire
      // type 2 (length-delimited).
      uint tag;
      // ReadTag yields 0 when no bytes remain before the current limit, which ends the loop; for a
      // nested ServerEvent that limit is its own length prefix, so parsing stops at the end of
      // this message and not at the end of the whole buffer.
      while ((tag = input.ReadTag()) != 0) {
        // The low three bits are the wire type, and 4 is END_GROUP; returning here hands control
        // back to the caller, which checks that the group it opened is the one being closed.
        if ((tag & 7) == 4) {
          // Abort on any end group tag.
          return;
        }
        // Each case matches a field number and wire type together, so a known field sent with an
        // unexpected wire type gets a different tag and falls to default; for example field 1 sent
        // length-delimited arrives as tag 10, not 8.
        switch(tag) {
          // Tags not listed here, such as 1114 (field 139) or 1418 (field 177), are handled by
          // this branch.
          default:
            // MergeFieldFrom reads and stores the field according to its wire type and returns the
            // set to assign back, so _unknownFields can start out null and still end up holding
            // the field; keeping these fields lets a later write reproduce them.
            _unknownFields = pb::UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
            break;
          // Tag 8 is field 1, varint.
          case 8:
            // A repeated occurrence overwrites the earlier value, so the last ProtocolVersion on
            // the wire is the one kept.
            ProtocolVersion = input.ReadUInt32();
            break;
          // Tag 16 is field 2, varint (2 << 3 = 16).
          case 16: {
            // Read as a full 64-bit unsigned varint, so values up to ulong.MaxValue decode without
            // truncation; like the other scalars, the last occurrence wins.
            ServerSeq = input.ReadUInt64();
            break;
          }
          // Tag 24 is field 3, varint.
          case 24: {
            // ReadUInt32 takes the low 32 bits of the varint, so a larger number on the wire is
            // cut down to 32 bits rather than rejected.
            InReplyTo = input.ReadUInt32();
            break;
          }
          // Tag 32 is field 4, varint.
          case 32: {
            // ReadEnum returns the raw int and the cast keeps it even when it matches no named
            // ViewKind member, so an unrecognised number is preserved instead of being turned into
            // a default.
            ViewKind = (global::AlteTro.Networking.Protocol.ViewKind) input.ReadEnum();
            break;
          }
          // Tag 40 is field 5, varint (5 << 3 = 40).
          case 40: {
            // Last occurrence wins, as with ServerSeq.
            ViewSeq = input.ReadUInt64();
            break;
          }
          // Tag 82 is field 10, wire type 2 (10 × 8 + 2); the cases from here down all read the
          // length-delimited members of the Payload oneof and share one pattern.
          case 82: {
            // A new instance is built on every occurrence, so the existing payload object itself
            // is never written to by this method.
            global::AlteTro.Networking.Protocol.Pong oneofValue = new global::AlteTro.Networking.Protocol.Pong();
            // Only when the same member is already present is its content copied in first, which
            // follows the protobuf rule that repeated occurrences of one message field merge; if
            // payloadCase_ names a different member, the old payload's data is not carried over.
            if (payloadCase_ == PayloadOneofCase.Pong) {
              oneofValue.MergeFrom(Pong);
            }
            // ReadMessage reads the length prefix, limits parsing to that many bytes, parses the
            // nested message into oneofValue and restores the outer limit; truncated or malformed
            // data raises an exception and leaves this assignment undone.
            input.ReadMessage(oneofValue);
            // Assigned through the Pong property rather than a backing field, so the oneof's own
            // setter logic applies.
            Pong = oneofValue;
            break;
          }
          // Tag 90 is field 11, length-delimited.
          case 90: {
            // Same pattern as Pong: fresh instance, optional merge of the current HelloAccepted,
            // then ReadMessage.
            global::AlteTro.Networking.Protocol.HelloAccepted oneofValue = new global::AlteTro.Networking.Protocol.HelloAccepted();
            if (payloadCase_ == PayloadOneofCase.HelloAccepted) {
              oneofValue.MergeFrom(HelloAccepted);
            }
            input.ReadMessage(oneofValue);
            HelloAccepted = oneofValue;
            break;
          }
          // Tag 98 is field 12 (12 × 8 + 2).
          case 98: {
            global::AlteTro.Networking.Protocol.CommandRejected oneofValue = new global::AlteTro.Networking.Protocol.CommandRejected();
            if (payloadCase_ == PayloadOneofCase.CommandRejected) {
              oneofValue.MergeFrom(CommandRejected);
            }
            input.ReadMessage(oneofValue);
            CommandRejected = oneofValue;
            break;
          }
          // Tag 106 is field 13.
          case 106: {
            global::AlteTro.Networking.Protocol.ServerNotice oneofValue = new global::AlteTro.Networking.Protocol.ServerNotice();
            if (payloadCase_ == PayloadOneofCase.ServerNotice) {
              oneofValue.MergeFrom(ServerNotice);
            }
            input.ReadMessage(oneofValue);
            ServerNotice = oneofValue;
            break;
          }
          // Tag 114 is field 14.
          case 114: {
            global::AlteTro.Networking.Protocol.Disconnected oneofValue = new global::AlteTro.Networking.Protocol.Disconnected();
            if (payloadCase_ == PayloadOneofCase.Disconnected) {
              oneofValue.MergeFrom(Disconnected);
            }
            input.ReadMessage(oneofValue);
            Disconnected = oneofValue;
            break;
          }
          // Tag 122 is field 15; field numbers 16 to 99 have no case and reach default.
          case 122: {
            global::AlteTro.Networking.Protocol.OutdatedClientError oneofValue = new global::AlteTro.Networking.Protocol.OutdatedClientError();
            if (payloadCase_ == PayloadOneofCase.OutdatedClientError) {
              oneofValue.MergeFrom(OutdatedClientError);
            }
            input.ReadMessage(oneofValue);
            OutdatedClientError = oneofValue;
            break;
          }
          // Tag 802 is field 100 (100 × 8 + 2); from here on tags are at least 128, so each takes
          // two varint bytes on the wire (802 is 0xA2 0x06), while ReadTag returns the decoded
          // number that the switch compares.
          case 802: {
            // If two LoginResult fields arrive in one event, the second is merged onto a copy of
            // the first instead of replacing it.
            global::AlteTro.Networking.Protocol.LoginResult oneofValue = new global::AlteTro.Networking.Protocol.LoginResult();
            if (payloadCase_ == PayloadOneofCase.LoginResult) {
              oneofValue.MergeFrom(LoginResult);
            }
            input.ReadMessage(oneofValue);
            LoginResult = oneofValue;
            break;
          }
          // Tag 810 is field 101.
          case 810: {
            global::AlteTro.Networking.Protocol.WorldState oneofValue = new global::AlteTro.Networking.Protocol.WorldState();
            if (payloadCase_ == PayloadOneofCase.WorldState) {
              oneofValue.MergeFrom(WorldState);
            }
            input.ReadMessage(oneofValue);
            WorldState = oneofValue;
            break;
          }
          // Tag 818 is field 102.
          case 818: {
            global::AlteTro.Networking.Protocol.EntityMoved oneofValue = new global::AlteTro.Networking.Protocol.EntityMoved();
            if (payloadCase_ == PayloadOneofCase.EntityMoved) {
              oneofValue.MergeFrom(EntityMoved);
            }
            input.ReadMessage(oneofValue);
            EntityMoved = oneofValue;
            break;
          }
          // Tag 826 is field 103.
          case 826: {
            global::AlteTro.Networking.Protocol.ChatReceived oneofValue = new global::AlteTro.Networking.Protocol.ChatReceived();
            if (payloadCase_ == PayloadOneofCase.ChatReceived) {
              oneofValue.MergeFrom(ChatReceived);
            }
            input.ReadMessage(oneofValue);
            ChatReceived = oneofValue;
            break;
          }
          // Tag 834 is field 104.
          case 834: {
            global::AlteTro.Networking.Protocol.Attributes oneofValue = new global::AlteTro.Networking.Protocol.Attributes();
            if (payloadCase_ == PayloadOneofCase.Attributes) {
              oneofValue.MergeFrom(Attributes);
            }
            input.ReadMessage(oneofValue);
            Attributes = oneofValue;
            break;
          }
          // Tag 842 is field 105.
          case 842: {
            global::AlteTro.Networking.Protocol.EntityTurned oneofValue = new global::AlteTro.Networking.Protocol.EntityTurned();
            if (payloadCase_ == PayloadOneofCase.EntityTurned) {
              oneofValue.MergeFrom(EntityTurned);
            }
            input.ReadMessage(oneofValue);
            EntityTurned = oneofValue;
            break;
          }
          // Tag 850 is field 106.
          case 850: {
            global::AlteTro.Networking.Protocol.HealthBar oneofValue = new global::AlteTro.Networking.Protocol.HealthBar();
            if (payloadCase_ == PayloadOneofCase.HealthBar) {
              oneofValue.MergeFrom(HealthBar);
            }
            input.ReadMessage(oneofValue);
            HealthBar = oneofValue;
            break;
          }
          // Tag 858 is field 107.
          case 858: {
            global::AlteTro.Networking.Protocol.EntityAppeared oneofValue = new global::AlteTro.Networking.Protocol.EntityAppeared();
            if (payloadCase_ == PayloadOneofCase.EntityAppeared) {
              oneofValue.MergeFrom(EntityAppeared);
            }
            input.ReadMessage(oneofValue);
            EntityAppeared = oneofValue;
            break;
          }
          // Tag 866 is field 108.
          case 866: {
            global::AlteTro.Networking.Protocol.EntityDisappeared oneofValue = new global::AlteTro.Networking.Protocol.EntityDisappeared();
            if (payloadCase_ == PayloadOneofCase.EntityDisappeared) {
              oneofValue.MergeFrom(EntityDisappeared);
            }
            input.ReadMessage(oneofValue);
            EntityDisappeared = oneofValue;
            break;
          }
          // Tag 874 is field 109.
          case 874: {
            global::AlteTro.Networking.Protocol.Animation oneofValue = new global::AlteTro.Networking.Protocol.Animation();
            if (payloadCase_ == PayloadOneofCase.Animation) {
              oneofValue.MergeFrom(Animation);
            }
            input.ReadMessage(oneofValue);
            Animation = oneofValue;
            break;
          }
          // Tag 882 is field 110.
          case 882: {
            global::AlteTro.Networking.Protocol.EntityBodyAnimation oneofValue = new global::AlteTro.Networking.Protocol.EntityBodyAnimation();
            if (payloadCase_ == PayloadOneofCase.EntityBodyAnimation) {
              oneofValue.MergeFrom(EntityBodyAnimation);
            }
            input.ReadMessage(oneofValue);
            EntityBodyAnimation = oneofValue;
            break;
          }
          // Tag 890 is field 111.
          case 890: {
            global::AlteTro.Networking.Protocol.Effect oneofValue = new global::AlteTro.Networking.Protocol.Effect();
            if (payloadCase_ == PayloadOneofCase.Effect) {
              oneofValue.MergeFrom(Effect);
            }
            input.ReadMessage(oneofValue);
            Effect = oneofValue;
            break;
          }
          // Tag 898 is field 112.
          case 898: {
            global::AlteTro.Networking.Protocol.CastingCancelled oneofValue = new global::AlteTro.Networking.Protocol.CastingCancelled();
            if (payloadCase_ == PayloadOneofCase.CastingCancelled) {
              oneofValue.MergeFrom(CastingCancelled);
            }
            input.ReadMessage(oneofValue);
            CastingCancelled = oneofValue;
            break;
          }
          // Tag 906 is field 113.
          case 906: {
            global::AlteTro.Networking.Protocol.MapChanged oneofValue = new global::AlteTro.Networking.Protocol.MapChanged();
            if (payloadCase_ == PayloadOneofCase.MapChanged) {
              oneofValue.MergeFrom(MapChanged);
            }
            input.ReadMessage(oneofValue);
            MapChanged = oneofValue;
            break;
          }
          // Tag 914 is field 114.
          case 914: {
            global::AlteTro.Networking.Protocol.InventorySlotAdded oneofValue = new global::AlteTro.Networking.Protocol.InventorySlotAdded();
            if (payloadCase_ == PayloadOneofCase.InventorySlotAdded) {
              oneofValue.MergeFrom(InventorySlotAdded);
            }
            input.ReadMessage(oneofValue);
            InventorySlotAdded = oneofValue;
            break;
          }
          // Tag 922 is field 115.
          case 922: {
            global::AlteTro.Networking.Protocol.InventorySlotRemoved oneofValue = new global::AlteTro.Networking.Protocol.InventorySlotRemoved();
            if (payloadCase_ == PayloadOneofCase.InventorySlotRemoved) {
              oneofValue.MergeFrom(InventorySlotRemoved);
            }
            input.ReadMessage(oneofValue);
            InventorySlotRemoved = oneofValue;
            break;
          }
          // Tag 930 is field 116.
          case 930: {
            global::AlteTro.Networking.Protocol.SkillAdded oneofValue = new global::AlteTro.Networking.Protocol.SkillAdded();
            if (payloadCase_ == PayloadOneofCase.SkillAdded) {
              oneofValue.MergeFrom(SkillAdded);
            }
            input.ReadMessage(oneofValue);
            SkillAdded = oneofValue;
            break;
          }
          // Tag 938 is field 117.
          case 938: {
            global::AlteTro.Networking.Protocol.SkillRemoved oneofValue = new global::AlteTro.Networking.Protocol.SkillRemoved();
            if (payloadCase_ == PayloadOneofCase.SkillRemoved) {
              oneofValue.MergeFrom(SkillRemoved);
            }
            input.ReadMessage(oneofValue);
            SkillRemoved = oneofValue;
            break;
          }
          // Tag 946 is field 118.
          case 946: {
            global::AlteTro.Networking.Protocol.SpellAdded oneofValue = new global::AlteTro.Networking.Protocol.SpellAdded();
            if (payloadCase_ == PayloadOneofCase.SpellAdded) {
              oneofValue.MergeFrom(SpellAdded);
            }
            input.ReadMessage(oneofValue);
            SpellAdded = oneofValue;
            break;
          }
          // Tag 954 is field 119.
          case 954: {
            global::AlteTro.Networking.Protocol.SpellRemoved oneofValue = new global::AlteTro.Networking.Protocol.SpellRemoved();
            if (payloadCase_ == PayloadOneofCase.SpellRemoved) {
              oneofValue.MergeFrom(SpellRemoved);
            }
            input.ReadMessage(oneofValue);
            SpellRemoved = oneofValue;
            break;
          }
          // Tag 962 is field 120.
          case 962: {
            global::AlteTro.Networking.Protocol.EquipmentChanged oneofValue = new global::AlteTro.Networking.Protocol.EquipmentChanged();
            if (payloadCase_ == PayloadOneofCase.EquipmentChanged) {
              oneofValue.MergeFrom(EquipmentChanged);
            }
            input.ReadMessage(oneofValue);
            EquipmentChanged = oneofValue;
            break;
          }
          // Tag 970 is field 121.
          case 970: {
            global::AlteTro.Networking.Protocol.SkillCooldown oneofValue = new global::AlteTro.Networking.Protocol.SkillCooldown();
            if (payloadCase_ == PayloadOneofCase.SkillCooldown) {
              oneofValue.MergeFrom(SkillCooldown);
            }
            input.ReadMessage(oneofValue);
            SkillCooldown = oneofValue;
            break;
          }
          // Tag 978 is field 122.
          case 978: {
            global::AlteTro.Networking.Protocol.SpellCooldown oneofValue = new global::AlteTro.Networking.Protocol.SpellCooldown();
            if (payloadCase_ == PayloadOneofCase.SpellCooldown) {
              oneofValue.MergeFrom(SpellCooldown);
            }
            input.ReadMessage(oneofValue);
            SpellCooldown = oneofValue;
            break;
          }
          // Tag 986 is field 123.
          case 986: {
            global::AlteTro.Networking.Protocol.PickupResult oneofValue = new global::AlteTro.Networking.Protocol.PickupResult();
            if (payloadCase_ == PayloadOneofCase.PickupResult) {
              oneofValue.MergeFrom(PickupResult);
            }
            input.ReadMessage(oneofValue);
            PickupResult = oneofValue;
            break;
          }
          // Tag 994 is field 124.
          case 994: {
            global::AlteTro.Networking.Protocol.DropItemResult oneofValue = new global::AlteTro.Networking.Protocol.DropItemResult();
            if (payloadCase_ == PayloadOneofCase.DropItemResult) {
              oneofValue.MergeFrom(DropItemResult);
            }
            input.ReadMessage(oneofValue);
            DropItemResult = oneofValue;
            break;
          }
          // Tag 1002 is field 125.
          case 1002: {
            global::AlteTro.Networking.Protocol.UseItemResult oneofValue = new global::AlteTro.Networking.Protocol.UseItemResult();
            if (payloadCase_ == PayloadOneofCase.UseItemResult) {
              oneofValue.MergeFrom(UseItemResult);
            }
            input.ReadMessage(oneofValue);
            UseItemResult = oneofValue;
            break;
          }
          // Tag 1010 is field 126.
          case 1010: {
            global::AlteTro.Networking.Protocol.EmotePlayed oneofValue = new global::AlteTro.Networking.Protocol.EmotePlayed();
            if (payloadCase_ == PayloadOneofCase.EmotePlayed) {
              oneofValue.MergeFrom(EmotePlayed);
            }
            input.ReadMessage(oneofValue);
            EmotePlayed = oneofValue;
            break;
          }
          // Tag 1018 is field 127, the last number whose shifted value stays below 1024.
          case 1018: {
            global::AlteTro.Networking.Protocol.VisibleEntities oneofValue = new global::AlteTro.Networking.Protocol.VisibleEntities();
            if (payloadCase_ == PayloadOneofCase.VisibleEntities) {
              oneofValue.MergeFrom(VisibleEntities);
            }
            input.ReadMessage(oneofValue);
            VisibleEntities = oneofValue;
            break;
          }
          // Tag 1026 is field 128 (128 × 8 + 2); its varint bytes are 0x82 0x08, since the low
          // seven bits are 2 and 1026 >> 7 is 8.
          case 1026: {
            global::AlteTro.Networking.Protocol.SoundEffect oneofValue = new global::AlteTro.Networking.Protocol.SoundEffect();
            if (payloadCase_ == PayloadOneofCase.SoundEffect) {
              oneofValue.MergeFrom(SoundEffect);
            }
            input.ReadMessage(oneofValue);
            SoundEffect = oneofValue;
            break;
          }
          // Tag 1034 is field 129.
          case 1034: {
            global::AlteTro.Networking.Protocol.BackgroundMusic oneofValue = new global::AlteTro.Networking.Protocol.BackgroundMusic();
            if (payloadCase_ == PayloadOneofCase.BackgroundMusic) {
              oneofValue.MergeFrom(BackgroundMusic);
            }
            input.ReadMessage(oneofValue);
            BackgroundMusic = oneofValue;
            break;
          }
          // Tag 1042 is field 130.
          case 1042: {
            global::AlteTro.Networking.Protocol.UseSkillResult oneofValue = new global::AlteTro.Networking.Protocol.UseSkillResult();
            if (payloadCase_ == PayloadOneofCase.UseSkillResult) {
              oneofValue.MergeFrom(UseSkillResult);
            }
            input.ReadMessage(oneofValue);
            UseSkillResult = oneofValue;
            break;
          }
          // Tag 1050 is field 131.
          case 1050: {
            global::AlteTro.Networking.Protocol.BeginChantResult oneofValue = new global::AlteTro.Networking.Protocol.BeginChantResult();
            if (payloadCase_ == PayloadOneofCase.BeginChantResult) {
              oneofValue.MergeFrom(BeginChantResult);
            }
            input.ReadMessage(oneofValue);
            BeginChantResult = oneofValue;
            break;
          }
          // Tag 1058 is field 132.
          case 1058: {
            global::AlteTro.Networking.Protocol.UseSpellResult oneofValue = new global::AlteTro.Networking.Protocol.UseSpellResult();
            if (payloadCase_ == PayloadOneofCase.UseSpellResult) {
              oneofValue.MergeFrom(UseSpellResult);
            }
            input.ReadMessage(oneofValue);
            UseSpellResult = oneofValue;
            break;
          }
          // Tag 1066 is field 133.
          case 1066: {
            global::AlteTro.Networking.Protocol.ProfileResponse oneofValue = new global::AlteTro.Networking.Protocol.ProfileResponse();
            if (payloadCase_ == PayloadOneofCase.ProfileResponse) {
              oneofValue.MergeFrom(ProfileResponse);
            }
            input.ReadMessage(oneofValue);
            ProfileResponse = oneofValue;
            break;
          }
          // Tag 1074 is field 134.
          case 1074: {
            global::AlteTro.Networking.Protocol.ResumeAccepted oneofValue = new global::AlteTro.Networking.Protocol.ResumeAccepted();
            if (payloadCase_ == PayloadOneofCase.ResumeAccepted) {
              oneofValue.MergeFrom(ResumeAccepted);
            }
            input.ReadMessage(oneofValue);
            ResumeAccepted = oneofValue;
            break;
          }
          // Tag 1082 is field 135.
          case 1082: {
            global::AlteTro.Networking.Protocol.ResumeRejected oneofValue = new global::AlteTro.Networking.Protocol.ResumeRejected();
            if (payloadCase_ == PayloadOneofCase.ResumeRejected) {
              oneofValue.MergeFrom(ResumeRejected);
            }
            input.ReadMessage(oneofValue);
            ResumeRejected = oneofValue;
            break;
          }
          // Tag 1090 is field 136.
          case 1090: {
            global::AlteTro.Networking.Protocol.AssailResult oneofValue = new global::AlteTro.Networking.Protocol.AssailResult();
            if (payloadCase_ == PayloadOneofCase.AssailResult) {
              oneofValue.MergeFrom(AssailResult);
            }
            input.ReadMessage(oneofValue);
            AssailResult = oneofValue;
            break;
          }
          // Tag 1098 is field 137.
          case 1098: {
            global::AlteTro.Networking.Protocol.DialogueScreen oneofValue = new global::AlteTro.Networking.Protocol.DialogueScreen();
            if (payloadCase_ == PayloadOneofCase.DialogueScreen) {
              oneofValue.MergeFrom(DialogueScreen);
            }
            input.ReadMessage(oneofValue);
            DialogueScreen = oneofValue;
            break;
          }
          // Tag 1106 is field 138; the next case is 1122, so field 139 (tag 1114) goes to default.
          case 1106: {
            global::AlteTro.Networking.Protocol.DialogueClose oneofValue = new global::AlteTro.Networking.Protocol.DialogueClose();
            if (payloadCase_ == PayloadOneofCase.DialogueClose) {
              oneofValue.MergeFrom(DialogueClose);
            }
            input.ReadMessage(oneofValue);
            DialogueClose = oneofValue;
            break;
          }
          // Tag 1122 is field 140 (1120 + 2).
          case 1122: {
            // When a CharacterSnapshot is already the payload, a second occurrence is layered onto
            // a copy of it, so fields missing from the second one keep their earlier values.
            global::AlteTro.Networking.Protocol.CharacterSnapshot oneofValue = new global::AlteTro.Networking.Protocol.CharacterSnapshot();
            if (payloadCase_ == PayloadOneofCase.CharacterSnapshot) {
              oneofValue.MergeFrom(CharacterSnapshot);
            }
            input.ReadMessage(oneofValue);
            CharacterSnapshot = oneofValue;
            break;
          }
          // Tag 1130 is field 141.
          case 1130: {
            global::AlteTro.Networking.Protocol.StatsSnapshot oneofValue = new global::AlteTro.Networking.Protocol.StatsSnapshot();
            if (payloadCase_ == PayloadOneofCase.StatsSnapshot) {
              oneofValue.MergeFrom(StatsSnapshot);
            }
            input.ReadMessage(oneofValue);
            StatsSnapshot = oneofValue;
            break;
          }
          // Tag 1138 is field 142.
          case 1138: {
            global::AlteTro.Networking.Protocol.InventorySnapshot oneofValue = new global::AlteTro.Networking.Protocol.InventorySnapshot();
            if (payloadCase_ == PayloadOneofCase.InventorySnapshot) {
              oneofValue.MergeFrom(InventorySnapshot);
            }
            input.ReadMessage(oneofValue);
            InventorySnapshot = oneofValue;
            break;
          }
          // Tag 1146 is field 143.
          case 1146: {
            global::AlteTro.Networking.Protocol.EquipmentSnapshot oneofValue = new global::AlteTro.Networking.Protocol.EquipmentSnapshot();
            if (payloadCase_ == PayloadOneofCase.EquipmentSnapshot) {
              oneofValue.MergeFrom(EquipmentSnapshot);
            }
            input.ReadMessage(oneofValue);
            EquipmentSnapshot = oneofValue;
            break;
          }
          // Tag 1154 is field 144.
          case 1154: {
            global::AlteTro.Networking.Protocol.SkillsSnapshot oneofValue = new global::AlteTro.Networking.Protocol.SkillsSnapshot();
            if (payloadCase_ == PayloadOneofCase.SkillsSnapshot) {
              oneofValue.MergeFrom(SkillsSnapshot);
            }
            input.ReadMessage(oneofValue);
            SkillsSnapshot = oneofValue;
            break;
          }
          // Tag 1162 is field 145.
          case 1162: {
            global::AlteTro.Networking.Protocol.SpellsSnapshot oneofValue = new global::AlteTro.Networking.Protocol.SpellsSnapshot();
            if (payloadCase_ == PayloadOneofCase.SpellsSnapshot) {
              oneofValue.MergeFrom(SpellsSnapshot);
            }
            input.ReadMessage(oneofValue);
            SpellsSnapshot = oneofValue;
            break;
          }
          // Tag 1170 is field 146.
          case 1170: {
            global::AlteTro.Networking.Protocol.ViewportSnapshot oneofValue = new global::AlteTro.Networking.Protocol.ViewportSnapshot();
            if (payloadCase_ == PayloadOneofCase.ViewportSnapshot) {
              oneofValue.MergeFrom(ViewportSnapshot);
            }
            input.ReadMessage(oneofValue);
            ViewportSnapshot = oneofValue;
            break;
          }
          // Tag 1178 is field 147.
          case 1178: {
            global::AlteTro.Networking.Protocol.EffectsSnapshot oneofValue = new global::AlteTro.Networking.Protocol.EffectsSnapshot();
            if (payloadCase_ == PayloadOneofCase.EffectsSnapshot) {
              oneofValue.MergeFrom(EffectsSnapshot);
            }
            input.ReadMessage(oneofValue);
            EffectsSnapshot = oneofValue;
            break;
          }
          // Tag 1186 is field 148; fields 149 to 151 (tags 1194, 1202 and 1210) have no case and
          // are kept as unknown fields.
          case 1186: {
            global::AlteTro.Networking.Protocol.CastingSnapshot oneofValue = new global::AlteTro.Networking.Protocol.CastingSnapshot();
            if (payloadCase_ == PayloadOneofCase.CastingSnapshot) {
              oneofValue.MergeFrom(CastingSnapshot);
            }
            input.ReadMessage(oneofValue);
            CastingSnapshot = oneofValue;
            break;
          }
          // Tag 1218 is field 152 (152 × 8 + 2).
          case 1218: {
            global::AlteTro.Networking.Protocol.UnequipResult oneofValue = new global::AlteTro.Networking.Protocol.UnequipResult();
            if (payloadCase_ == PayloadOneofCase.UnequipResult) {
              oneofValue.MergeFrom(UnequipResult);
            }
            input.ReadMessage(oneofValue);
            UnequipResult = oneofValue;
            break;
          }
          // Tag 1226 is field 153.
          case 1226: {
            global::AlteTro.Networking.Protocol.LegendResponse oneofValue = new global::AlteTro.Networking.Protocol.LegendResponse();
            if (payloadCase_ == PayloadOneofCase.LegendResponse) {
              oneofValue.MergeFrom(LegendResponse);
            }
            input.ReadMessage(oneofValue);
            LegendResponse = oneofValue;
            break;
          }
          // Tag 1234 is field 154.
          case 1234: {
            global::AlteTro.Networking.Protocol.RaiseStatResult oneofValue = new global::AlteTro.Networking.Protocol.RaiseStatResult();
            if (payloadCase_ == PayloadOneofCase.RaiseStatResult) {
              oneofValue.MergeFrom(RaiseStatResult);
            }
            input.ReadMessage(oneofValue);
            RaiseStatResult = oneofValue;
            break;
          }
          // Tag 1242 is field 155.
          case 1242: {
            global::AlteTro.Networking.Protocol.GroupState oneofValue = new global::AlteTro.Networking.Protocol.GroupState();
            if (payloadCase_ == PayloadOneofCase.GroupState) {
              oneofValue.MergeFrom(GroupState);
            }
            input.ReadMessage(oneofValue);
            GroupState = oneofValue;
            break;
          }
          // Tag 1250 is field 156.
          case 1250: {
            global::AlteTro.Networking.Protocol.AddToGroupResult oneofValue = new global::AlteTro.Networking.Protocol.AddToGroupResult();
            if (payloadCase_ == PayloadOneofCase.AddToGroupResult) {
              oneofValue.MergeFrom(AddToGroupResult);
            }
            input.ReadMessage(oneofValue);
            AddToGroupResult = oneofValue;
            break;
          }
          // Tag 1258 is field 157.
          case 1258: {
            global::AlteTro.Networking.Protocol.RemoveFromGroupResult oneofValue = new global::AlteTro.Networking.Protocol.RemoveFromGroupResult();
            if (payloadCase_ == PayloadOneofCase.RemoveFromGroupResult) {
              oneofValue.MergeFrom(RemoveFromGroupResult);
            }
            input.ReadMessage(oneofValue);
            RemoveFromGroupResult = oneofValue;
            break;
          }
          // Tag 1266 is field 158.
          case 1266: {
            global::AlteTro.Networking.Protocol.SetGroupOpenResult oneofValue = new global::AlteTro.Networking.Protocol.SetGroupOpenResult();
            if (payloadCase_ == PayloadOneofCase.SetGroupOpenResult) {
              oneofValue.MergeFrom(SetGroupOpenResult);
            }
            input.ReadMessage(oneofValue);
            SetGroupOpenResult = oneofValue;
            break;
          }
          // Tag 1274 is field 159.
          case 1274: {
            global::AlteTro.Networking.Protocol.WorldMapOpened oneofValue = new global::AlteTro.Networking.Protocol.WorldMapOpened();
            if (payloadCase_ == PayloadOneofCase.WorldMapOpened) {
              oneofValue.MergeFrom(WorldMapOpened);
            }
            input.ReadMessage(oneofValue);
            WorldMapOpened = oneofValue;
            break;
          }
          // Tag 1282 is field 160.
          case 1282: {
            global::AlteTro.Networking.Protocol.WorldMapTravelResult oneofValue = new global::AlteTro.Networking.Protocol.WorldMapTravelResult();
            if (payloadCase_ == PayloadOneofCase.WorldMapTravelResult) {
              oneofValue.MergeFrom(WorldMapTravelResult);
            }
            input.ReadMessage(oneofValue);
            WorldMapTravelResult = oneofValue;
            break;
          }
          // Tag 1290 is field 161.
          case 1290: {
            global::AlteTro.Networking.Protocol.ChangePasswordResult oneofValue = new global::AlteTro.Networking.Protocol.ChangePasswordResult();
            if (payloadCase_ == PayloadOneofCase.ChangePasswordResult) {
              oneofValue.MergeFrom(ChangePasswordResult);
            }
            input.ReadMessage(oneofValue);
            ChangePasswordResult = oneofValue;
            break;
          }
          // Tag 1298 is field 162.
          case 1298: {
            global::AlteTro.Networking.Protocol.CreateCharacterResult oneofValue = new global::AlteTro.Networking.Protocol.CreateCharacterResult();
            if (payloadCase_ == PayloadOneofCase.CreateCharacterResult) {
              oneofValue.MergeFrom(CreateCharacterResult);
            }
            input.ReadMessage(oneofValue);
            CreateCharacterResult = oneofValue;
            break;
          }
          // Tag 1306 is field 163.
          case 1306: {
            global::AlteTro.Networking.Protocol.OnlinePlayersList oneofValue = new global::AlteTro.Networking.Protocol.OnlinePlayersList();
            if (payloadCase_ == PayloadOneofCase.OnlinePlayersList) {
              oneofValue.MergeFrom(OnlinePlayersList);
            }
            input.ReadMessage(oneofValue);
            OnlinePlayersList = oneofValue;
            break;
          }
          // Tag 1314 is field 164.
          case 1314: {
            global::AlteTro.Networking.Protocol.StatusIndicators oneofValue = new global::AlteTro.Networking.Protocol.StatusIndicators();
            if (payloadCase_ == PayloadOneofCase.StatusIndicators) {
              oneofValue.MergeFrom(StatusIndicators);
            }
            input.ReadMessage(oneofValue);
            StatusIndicators = oneofValue;
            break;
          }
          // Tag 1322 is field 165.
          case 1322: {
            global::AlteTro.Networking.Protocol.LearnableAbilitiesResponse oneofValue = new global::AlteTro.Networking.Protocol.LearnableAbilitiesResponse();
            if (payloadCase_ == PayloadOneofCase.LearnableAbilitiesResponse) {
              oneofValue.MergeFrom(LearnableAbilitiesResponse);
            }
            input.ReadMessage(oneofValue);
            LearnableAbilitiesResponse = oneofValue;
            break;
          }
          // Tag 1330 is field 166.
          case 1330: {
            global::AlteTro.Networking.Protocol.MailboxResponse oneofValue = new global::AlteTro.Networking.Protocol.MailboxResponse();
            if (payloadCase_ == PayloadOneofCase.MailboxResponse) {
              oneofValue.MergeFrom(MailboxResponse);
            }
            input.ReadMessage(oneofValue);
            MailboxResponse = oneofValue;
            break;
          }
          // Tag 1338 is field 167.
          case 1338: {
            global::AlteTro.Networking.Protocol.ReadMailResponse oneofValue = new global::AlteTro.Networking.Protocol.ReadMailResponse();
            if (payloadCase_ == PayloadOneofCase.ReadMailResponse) {
              oneofValue.MergeFrom(ReadMailResponse);
            }
            input.ReadMessage(oneofValue);
            ReadMailResponse = oneofValue;
            break;
          }
          // Tag 1346 is field 168.
          case 1346: {
            global::AlteTro.Networking.Protocol.SendMailResult oneofValue = new global::AlteTro.Networking.Protocol.SendMailResult();
            if (payloadCase_ == PayloadOneofCase.SendMailResult) {
              oneofValue.MergeFrom(SendMailResult);
            }
            input.ReadMessage(oneofValue);
            SendMailResult = oneofValue;
            break;
          }
          // Tag 1354 is field 169.
          case 1354: {
            global::AlteTro.Networking.Protocol.DeleteMailResult oneofValue = new global::AlteTro.Networking.Protocol.DeleteMailResult();
            if (payloadCase_ == PayloadOneofCase.DeleteMailResult) {
              oneofValue.MergeFrom(DeleteMailResult);
            }
            input.ReadMessage(oneofValue);
            DeleteMailResult = oneofValue;
            break;
          }
          // Tag 1362 is field 170.
          case 1362: {
            global::AlteTro.Networking.Protocol.CurseEnabled oneofValue = new global::AlteTro.Networking.Protocol.CurseEnabled();
            if (payloadCase_ == PayloadOneofCase.CurseEnabled) {
              oneofValue.MergeFrom(CurseEnabled);
            }
            input.ReadMessage(oneofValue);
            CurseEnabled = oneofValue;
            break;
          }
          // Tag 1370 is field 171.
          case 1370: {
            global::AlteTro.Networking.Protocol.CurseDisabled oneofValue = new global::AlteTro.Networking.Protocol.CurseDisabled();
            if (payloadCase_ == PayloadOneofCase.CurseDisabled) {
              oneofValue.MergeFrom(CurseDisabled);
            }
            input.ReadMessage(oneofValue);
            CurseDisabled = oneofValue;
            break;
          }
          // Tag 1378 is field 172.
          case 1378: {
            global::AlteTro.Networking.Protocol.ElementIdentified oneofValue = new global::AlteTro.Networking.Protocol.ElementIdentified();
            if (payloadCase_ == PayloadOneofCase.ElementIdentified) {
              oneofValue.MergeFrom(ElementIdentified);
            }
            input.ReadMessage(oneofValue);
            ElementIdentified = oneofValue;
            break;
          }
          // Tag 1386 is field 173.
          case 1386: {
            global::AlteTro.Networking.Protocol.ElementCleared oneofValue = new global::AlteTro.Networking.Protocol.ElementCleared();
            if (payloadCase_ == PayloadOneofCase.ElementCleared) {
              oneofValue.MergeFrom(ElementCleared);
            }
            input.ReadMessage(oneofValue);
            ElementCleared = oneofValue;
            break;
          }
          // Tag 1394 is field 174.
          case 1394: {
            global::AlteTro.Networking.Protocol.ServerWindow oneofValue = new global::AlteTro.Networking.Protocol.ServerWindow();
            if (payloadCase_ == PayloadOneofCase.ServerWindow) {
              oneofValue.MergeFrom(ServerWindow);
            }
            input.ReadMessage(oneofValue);
            ServerWindow = oneofValue;
            break;
          }
          // Tag 1402 is field 175.
          case 1402: {
            global::AlteTro.Networking.Protocol.DropGoldResult oneofValue = new global::AlteTro.Networking.Protocol.DropGoldResult();
            if (payloadCase_ == PayloadOneofCase.DropGoldResult) {
              oneofValue.MergeFrom(DropGoldResult);
            }
            input.ReadMessage(oneofValue);
            DropGoldResult = oneofValue;
            break;
          }
          // Tag 1410 is field 176; the next case is 1426, so field 177 (tag 1418) goes to default.
          case 1410: {
            global::AlteTro.Networking.Protocol.DamageNumber oneofValue = new global::AlteTro.Networking.Protocol.DamageNumber();
            if (payloadCase_ == PayloadOneofCase.DamageNumber) {
              oneofValue.MergeFrom(DamageNumber);
            }
            input.ReadMessage(oneofValue);
            DamageNumber = oneofValue;
            break;
          }
          // Tag 1426 is field 178 (1424 + 2).
          case 1426: {
            global::AlteTro.Networking.Protocol.TradeAck oneofValue = new global::AlteTro.Networking.Protocol.TradeAck();
            if (payloadCase_ == PayloadOneofCase.TradeAck) {
              oneofValue.MergeFrom(TradeAck);
            }
            input.ReadMessage(oneofValue);
            TradeAck = oneofValue;
            break;
          }
          // Tag 1434 is field 179.
          case 1434: {
            global::AlteTro.Networking.Protocol.TradeSnapshot oneofValue = new global::AlteTro.Networking.Protocol.TradeSnapshot();
            if (payloadCase_ == PayloadOneofCase.TradeSnapshot) {
              oneofValue.MergeFrom(TradeSnapshot);
            }
            input.ReadMessage(oneofValue);
            TradeSnapshot = oneofValue;
            break;
          }
          // Tag 1442 is field 180.
          case 1442: {
            global::AlteTro.Networking.Protocol.TradeClosed oneofValue = new global::AlteTro.Networking.Protocol.TradeClosed();
            if (payloadCase_ == PayloadOneofCase.TradeClosed) {
              oneofValue.MergeFrom(TradeClosed);
            }
            input.ReadMessage(oneofValue);
            TradeClosed = oneofValue;
            break;
          }
          // Tag 1450 is field 181.
          case 1450: {
            global::AlteTro.Networking.Protocol.GameSettingsState oneofValue = new global::AlteTro.Networking.Protocol.GameSettingsState();
            if (payloadCase_ == PayloadOneofCase.GameSettingsState) {
              oneofValue.MergeFrom(GameSettingsState);
            }
            input.ReadMessage(oneofValue);
            GameSettingsState = oneofValue;
            break;
          }
          // Tag 1458 is field 182.
          case 1458: {
            global::AlteTro.Networking.Protocol.ListCharactersResult oneofValue = new global::AlteTro.Networking.Protocol.ListCharactersResult();
            if (payloadCase_ == PayloadOneofCase.ListCharactersResult) {
              oneofValue.MergeFrom(ListCharactersResult);
            }
            input.ReadMessage(oneofValue);
            ListCharactersResult = oneofValue;
            break;
          }
          // Tag 1466 is field 183.
          case 1466: {
            global::AlteTro.Networking.Protocol.CommunityListsState oneofValue = new global::AlteTro.Networking.Protocol.CommunityListsState();
            if (payloadCase_ == PayloadOneofCase.CommunityListsState) {
              oneofValue.MergeFrom(CommunityListsState);
            }
            input.ReadMessage(oneofValue);
            CommunityListsState = oneofValue;
            break;
          }
          // Tag 1474 is field 184.
          case 1474: {
            global::AlteTro.Networking.Protocol.SyncAck oneofValue = new global::AlteTro.Networking.Protocol.SyncAck();
            if (payloadCase_ == PayloadOneofCase.SyncAck) {
              oneofValue.MergeFrom(SyncAck);
            }
            input.ReadMessage(oneofValue);
            SyncAck = oneofValue;
            break;
          }
          // Tag 1482 is field 185.
          case 1482: {
            global::AlteTro.Networking.Protocol.SweepAck oneofValue = new global::AlteTro.Networking.Protocol.SweepAck();
            if (payloadCase_ == PayloadOneofCase.SweepAck) {
              oneofValue.MergeFrom(SweepAck);
            }
            input.ReadMessage(oneofValue);
            SweepAck = oneofValue;
            break;
          }
          // Tag 1490 is field 186.
          case 1490: {
            global::AlteTro.Networking.Protocol.HelpNotification oneofValue = new global::AlteTro.Networking.Protocol.HelpNotification();
            if (payloadCase_ == PayloadOneofCase.HelpNotification) {
              oneofValue.MergeFrom(HelpNotification);
            }
            input.ReadMessage(oneofValue);
            HelpNotification = oneofValue;
            break;
          }
          // Tag 1498 is field 187.
          case 1498: {
            global::AlteTro.Networking.Protocol.DeleteCharacterResult oneofValue = new global::AlteTro.Networking.Protocol.DeleteCharacterResult();
            if (payloadCase_ == PayloadOneofCase.DeleteCharacterResult) {
              oneofValue.MergeFrom(DeleteCharacterResult);
            }
            input.ReadMessage(oneofValue);
            DeleteCharacterResult = oneofValue;
            break;
          }
          // Tag 1506 is field 188.
          case 1506: {
            global::AlteTro.Networking.Protocol.PanelsSnapshot oneofValue = new global::AlteTro.Networking.Protocol.PanelsSnapshot();
            if (payloadCase_ == PayloadOneofCase.PanelsSnapshot) {
              oneofValue.MergeFrom(PanelsSnapshot);
            }
            input.ReadMessage(oneofValue);
            PanelsSnapshot = oneofValue;
            break;
          }
          // Tag 1514 is field 189.
          case 1514: {
            global::AlteTro.Networking.Protocol.PlacePanelSlotResult oneofValue = new global::AlteTro.Networking.Protocol.PlacePanelSlotResult();
            if (payloadCase_ == PayloadOneofCase.PlacePanelSlotResult) {
              oneofValue.MergeFrom(PlacePanelSlotResult);
            }
            input.ReadMessage(oneofValue);
            PlacePanelSlotResult = oneofValue;
            break;
          }
          // Tag 1522 is field 190.
          case 1522: {
            global::AlteTro.Networking.Protocol.MoveSlotResult oneofValue = new global::AlteTro.Networking.Protocol.MoveSlotResult();
            if (payloadCase_ == PayloadOneofCase.MoveSlotResult) {
              oneofValue.MergeFrom(MoveSlotResult);
            }
            input.ReadMessage(oneofValue);
            MoveSlotResult = oneofValue;
            break;
          }
          // Tag 1530 is field 191.
          case 1530: {
            global::AlteTro.Networking.Protocol.ClearPanelSlotResult oneofValue = new global::AlteTro.Networking.Protocol.ClearPanelSlotResult();
            if (payloadCase_ == PayloadOneofCase.ClearPanelSlotResult) {
              oneofValue.MergeFrom(ClearPanelSlotResult);
            }
            input.ReadMessage(oneofValue);
            ClearPanelSlotResult = oneofValue;
            break;
          }
          // Tag 1538 is field 192.
          case 1538: {
            global::AlteTro.Networking.Protocol.QuestLog oneofValue = new global::AlteTro.Networking.Protocol.QuestLog();
            if (payloadCase_ == PayloadOneofCase.QuestLog) {
              oneofValue.MergeFrom(QuestLog);
            }
            input.ReadMessage(oneofValue);
            QuestLog = oneofValue;
            break;
          }
          // Tag 1546 is field 193.
          case 1546: {
            global::AlteTro.Networking.Protocol.QuestProgress oneofValue = new global::AlteTro.Networking.Protocol.QuestProgress();
            if (payloadCase_ == PayloadOneofCase.QuestProgress) {
              oneofValue.MergeFrom(QuestProgress);
            }
            input.ReadMessage(oneofValue);
            QuestProgress = oneofValue;
            break;
          }
          // Tag 1554 is field 194.
          case 1554: {
            global::AlteTro.Networking.Protocol.AchievementUnlocked oneofValue = new global::AlteTro.Networking.Protocol.AchievementUnlocked();
            if (payloadCase_ == PayloadOneofCase.AchievementUnlocked) {
              oneofValue.MergeFrom(AchievementUnlocked);
            }
            input.ReadMessage(oneofValue);
            AchievementUnlocked = oneofValue;
            break;
          }
          // Tag 1562 is field 195.
          case 1562: {
            global::AlteTro.Networking.Protocol.DialogueInvite oneofValue = new global::AlteTro.Networking.Protocol.DialogueInvite();
            if (payloadCase_ == PayloadOneofCase.DialogueInvite) {
              oneofValue.MergeFrom(DialogueInvite);
            }
            input.ReadMessage(oneofValue);
            DialogueInvite = oneofValue;
            break;
          }
          // Tag 1570 is field 196.
          case 1570: {
            global::AlteTro.Networking.Protocol.DialogueInviteClosed oneofValue = new global::AlteTro.Networking.Protocol.DialogueInviteClosed();
            if (payloadCase_ == PayloadOneofCase.DialogueInviteClosed) {
              oneofValue.MergeFrom(DialogueInviteClosed);
            }
            input.ReadMessage(oneofValue);
            DialogueInviteClosed = oneofValue;
            break;
          }
          // Tag 1578 is field 197, the highest handled here; like every tag in this switch it is
          // below 16384 and fits in two varint bytes, and anything above it goes to default.
          case 1578: {
            // As with every payload case, the member read last in the stream is the one assigned
            // last, whatever order the header fields came in.
            global::AlteTro.Networking.Protocol.SetLevelSyncResult oneofValue = new global::AlteTro.Networking.Protocol.SetLevelSyncResult();
            if (payloadCase_ == PayloadOneofCase.SetLevelSyncResult) {
              oneofValue.MergeFrom(SetLevelSyncResult);
            }
            input.ReadMessage(oneofValue);
            SetLevelSyncResult = oneofValue;
            break;
          }
        }
      }
    #pragma warning restore CS0162, CS0219, CS0612, CS1574, CS1587, CS1591, CS1573, CS8981, IDE0079
    }

  }

  #endregion
}

#endregion Designer generated code
