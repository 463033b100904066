/*
 * Merges one ServerEvent into another following protobuf's proto3 rules, either from a message
 * already built in memory or from a wire-format stream. The object overload copies each header
 * scalar only when the source value is not its default. It then takes the source's single active
 * payload and merges it into a payload of the same kind on this message, first creating that
 * payload when this message holds a different kind or none. Last, it combines the source's
 * unrecognized wire fields with this message's own so they are kept on re-serialization. The
 * stream overload passes this instance to the input stream to parse into, so both overloads add to
 * the current state instead of resetting it.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace AlteTro.Networking.Protocol {

#region Messages
public sealed partial class ServerEvent : pb::IMessage<ServerEvent>
    , pb::IMessage
    , global::System.IEquatable<ServerEvent>
    , pb::IDeepCloneable<ServerEvent>
    , pb::IBufferMessage
{
    /// <summary>
    /// Changes this message in place. The header scalars, the payload oneof and the unknown fields
    /// are three separate steps that do not depend on each other. A source that carries only a
    /// payload leaves every header value here as it was, and a source that carries only header
    /// values leaves this message's payload as it was.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(ServerEvent other) {
        // A null source does nothing and raises no error, so callers can pass an optional event
        // without checking it first. In that case nothing is changed, the unknown fields included.
        if (other == null) {
            return;
        }
        // Zero is the proto3 default and means not set, so it never overwrites. Example: this
        // message has ProtocolVersion 3; merging a source with 0 keeps 3, and merging a source
        // with 4 gives 4. A merge therefore cannot reset this field to 0; assign it directly for
        // that.
        if (other.ProtocolVersion != 0U) {
            ProtocolVersion = other.ProtocolVersion;
        }
        // ServerSeq uses the same test on an unsigned 64-bit value. A source with ServerSeq 0
        // keeps this message's sequence. Any non-zero value replaces it outright, whether it is
        // larger or smaller, because no ordering check is made here.
        if (other.ServerSeq != 0UL) {
            ServerSeq = other.ServerSeq;
        }
        // InReplyTo uses the same non-zero test. If this message has InReplyTo 12 and the source
        // has 0, the result still carries 12 even though the source was not a reply. A merged
        // event can therefore keep a reply link from an earlier message.
        if (other.InReplyTo != 0U) {
            InReplyTo = other.InReplyTo;
        }
        // Unspecified is treated as the unset value, so it never overwrites. ViewKind and ViewSeq are
        // checked separately. An event with a new ViewKind but ViewSeq 0 takes the new kind and
        // keeps this message's earlier ViewSeq, so the pair can end up coming from two different
        // events.
        if (other.ViewKind != global::AlteTro.Networking.Protocol.ViewKind.Unspecified) {
            ViewKind = other.ViewKind;
        }
        // Example of the split the other way: this message has some kind K with ViewSeq 9, and the
        // source has Unspecified with ViewSeq 10. The result is kind K with ViewSeq 10, a sequence
        // that was never sent together with K.
        if (other.ViewSeq != 0UL) {
            ViewSeq = other.ViewSeq;
        }
        // Only the source's active case is examined, and at most one arm can match. A source with
        // no payload matches no arm, because the switch has no default, so this message keeps
        // whatever payload it had. Example: this message holds WorldState and the source holds no
        // payload; after the merge this message still holds the same WorldState object.
        switch (other.PayloadCase) {
            // Every arm follows one pattern. In protoc-generated C#, a oneof property reads as
            // null unless its case is the active one, and assigning it makes that case active and
            // drops the previous payload. The null test therefore does two jobs: it avoids calling
            // MergeFrom on null, which would throw, and it switches this message over to the
            // source's payload kind.
            case PayloadOneofCase.Pong:
                if (Pong == null) {
                    Pong = new global::AlteTro.Networking.Protocol.Pong();
                }
                // When this message already holds a Pong, the source's Pong is merged into that
                // existing object field by field and does not replace it. When this message held
                // some other kind or none, the merge starts from the new empty Pong assigned just
                // above.
                Pong.MergeFrom(other.Pong);
                break;
            // Trace for a change of kind: this message holds Pong and the source holds
            // HelloAccepted. HelloAccepted reads as null here, so a new HelloAccepted is assigned,
            // which drops the Pong. The source's values are then merged into the new object, and
            // the result carries only HelloAccepted.
            case PayloadOneofCase.HelloAccepted:
                if (HelloAccepted == null) {
                    HelloAccepted = new global::AlteTro.Networking.Protocol.HelloAccepted();
                }
                HelloAccepted.MergeFrom(other.HelloAccepted);
                break;
            // The kind carries over even when the source's payload has nothing set. The new
            // instance is assigned before the nested merge runs, so this message's active case is
            // already CommandRejected whatever that merge adds.
            case PayloadOneofCase.CommandRejected:
                if (CommandRejected == null) {
                    CommandRejected = new global::AlteTro.Networking.Protocol.CommandRejected();
                }
                CommandRejected.MergeFrom(other.CommandRejected);
                break;
            case PayloadOneofCase.ServerNotice:
                if (ServerNotice == null) {
                    ServerNotice = new global::AlteTro.Networking.Protocol.ServerNotice();
                }
                ServerNotice.MergeFrom(other.ServerNotice);
                break;
            // Disconnected runs through the same steps as every other arm, and nothing here gives
            // any kind precedence. Merging a later event over a Disconnected payload replaces it
            // just as it would replace any other kind.
            case PayloadOneofCase.Disconnected:
                if (Disconnected == null) {
                    Disconnected = new global::AlteTro.Networking.Protocol.Disconnected();
                }
                Disconnected.MergeFrom(other.Disconnected);
                break;
            // ProtocolVersion is merged above, separately from this arm. A merged
            // OutdatedClientError event can therefore carry the ProtocolVersion of an earlier
            // message when the source's version is 0.
            case PayloadOneofCase.OutdatedClientError:
                if (OutdatedClientError == null) {
                    OutdatedClientError = new global::AlteTro.Networking.Protocol.OutdatedClientError();
                }
                OutdatedClientError.MergeFrom(other.OutdatedClientError);
                break;
            // Merging two LoginResult events combines the two payloads and does not keep the later
            // one whole. If the later result must win outright, assign it rather than merging.
            case PayloadOneofCase.LoginResult:
                if (LoginResult == null) {
                    LoginResult = new global::AlteTro.Networking.Protocol.LoginResult();
                }
                LoginResult.MergeFrom(other.LoginResult);
                break;
            // Arms are chosen by enum value, so their order in the text has no effect on the
            // result. What matters is that each arm pairs an enum member with the property of the
            // same payload, because the arm reads and writes only that one property.
            case PayloadOneofCase.WorldState:
                if (WorldState == null) {
                    WorldState = new global::AlteTro.Networking.Protocol.WorldState();
                }
                WorldState.MergeFrom(other.WorldState);
                break;
            // EntityMoved and EntityTurned below are separate cases of the same oneof. Merging a
            // turn into a message that holds a move drops the move and does not combine the two.
            case PayloadOneofCase.EntityMoved:
                if (EntityMoved == null) {
                    EntityMoved = new global::AlteTro.Networking.Protocol.EntityMoved();
                }
                EntityMoved.MergeFrom(other.EntityMoved);
                break;
            case PayloadOneofCase.ChatReceived:
                if (ChatReceived == null) {
                    ChatReceived = new global::AlteTro.Networking.Protocol.ChatReceived();
                }
                ChatReceived.MergeFrom(other.ChatReceived);
                break;
            case PayloadOneofCase.Attributes:
                if (Attributes == null) {
                    Attributes = new global::AlteTro.Networking.Protocol.Attributes();
                }
                Attributes.MergeFrom(other.Attributes);
                break;
            case PayloadOneofCase.EntityTurned:
                if (EntityTurned == null) {
                    EntityTurned = new global::AlteTro.Networking.Protocol.EntityTurned();
                }
                EntityTurned.MergeFrom(other.EntityTurned);
                break;
            case PayloadOneofCase.HealthBar:
                if (HealthBar == null) {
                    HealthBar = new global::AlteTro.Networking.Protocol.HealthBar();
                }
                HealthBar.MergeFrom(other.HealthBar);
                break;
            // EntityAppeared and EntityDisappeared are separate kinds of one oneof, so a merged
            // message never holds both. Merging an EntityDisappeared source into a message that
            // holds EntityAppeared leaves only EntityDisappeared.
            case PayloadOneofCase.EntityAppeared:
                if (EntityAppeared == null) {
                    EntityAppeared = new global::AlteTro.Networking.Protocol.EntityAppeared();
                }
                EntityAppeared.MergeFrom(other.EntityAppeared);
                break;
            case PayloadOneofCase.EntityDisappeared:
                if (EntityDisappeared == null) {
                    EntityDisappeared = new global::AlteTro.Networking.Protocol.EntityDisappeared();
                }
                EntityDisappeared.MergeFrom(other.EntityDisappeared);
                break;
            // Animation and EntityBodyAnimation are distinct cases even though they are adjacent.
            // A source holding one of them replaces the other here; it is not merged into it.
            case PayloadOneofCase.Animation:
                if (Animation == null) {
                    Animation = new global::AlteTro.Networking.Protocol.Animation();
                }
                Animation.MergeFrom(other.Animation);
                break;
            case PayloadOneofCase.EntityBodyAnimation:
                if (EntityBodyAnimation == null) {
                    EntityBodyAnimation = new global::AlteTro.Networking.Protocol.EntityBodyAnimation();
                }
                EntityBodyAnimation.MergeFrom(other.EntityBodyAnimation);
                break;
            case PayloadOneofCase.Effect:
                if (Effect == null) {
                    Effect = new global::AlteTro.Networking.Protocol.Effect();
                }
                Effect.MergeFrom(other.Effect);
                break;
            case PayloadOneofCase.CastingCancelled:
                if (CastingCancelled == null) {
                    CastingCancelled = new global::AlteTro.Networking.Protocol.CastingCancelled();
                }
                CastingCancelled.MergeFrom(other.CastingCancelled);
                break;
            // MapChanged goes through the same steps as every other arm, and nothing here clears
            // view or entity state. The header's ViewKind and ViewSeq follow only their own
            // non-default rules above.
            case PayloadOneofCase.MapChanged:
                if (MapChanged == null) {
                    MapChanged = new global::AlteTro.Networking.Protocol.MapChanged();
                }
                MapChanged.MergeFrom(other.MapChanged);
                break;
            // The add and remove arms for inventory slots, skills and spells work in pairs the
            // same way. The later kind replaces the earlier one, and two events of the same kind
            // are merged into a single payload.
            case PayloadOneofCase.InventorySlotAdded:
                if (InventorySlotAdded == null) {
                    InventorySlotAdded = new global::AlteTro.Networking.Protocol.InventorySlotAdded();
                }
                InventorySlotAdded.MergeFrom(other.InventorySlotAdded);
                break;
            case PayloadOneofCase.InventorySlotRemoved:
                if (InventorySlotRemoved == null) {
                    InventorySlotRemoved = new global::AlteTro.Networking.Protocol.InventorySlotRemoved();
                }
                InventorySlotRemoved.MergeFrom(other.InventorySlotRemoved);
                break;
            case PayloadOneofCase.SkillAdded:
                if (SkillAdded == null) {
                    SkillAdded = new global::AlteTro.Networking.Protocol.SkillAdded();
                }
                SkillAdded.MergeFrom(other.SkillAdded);
                break;
            case PayloadOneofCase.SkillRemoved:
                if (SkillRemoved == null) {
                    SkillRemoved = new global::AlteTro.Networking.Protocol.SkillRemoved();
                }
                SkillRemoved.MergeFrom(other.SkillRemoved);
                break;
            case PayloadOneofCase.SpellAdded:
                if (SpellAdded == null) {
                    SpellAdded = new global::AlteTro.Networking.Protocol.SpellAdded();
                }
                SpellAdded.MergeFrom(other.SpellAdded);
                break;
            case PayloadOneofCase.SpellRemoved:
                if (SpellRemoved == null) {
                    SpellRemoved = new global::AlteTro.Networking.Protocol.SpellRemoved();
                }
                SpellRemoved.MergeFrom(other.SpellRemoved);
                break;
            case PayloadOneofCase.EquipmentChanged:
                if (EquipmentChanged == null) {
                    EquipmentChanged = new global::AlteTro.Networking.Protocol.EquipmentChanged();
                }
                EquipmentChanged.MergeFrom(other.EquipmentChanged);
                break;
            // SkillCooldown and SpellCooldown are distinct cases, so merging one over the other
            // switches the kind and does not combine values.
            case PayloadOneofCase.SkillCooldown:
                if (SkillCooldown == null) {
                    SkillCooldown = new global::AlteTro.Networking.Protocol.SkillCooldown();
                }
                SkillCooldown.MergeFrom(other.SkillCooldown);
                break;
            case PayloadOneofCase.SpellCooldown:
                if (SpellCooldown == null) {
                    SpellCooldown = new global::AlteTro.Networking.Protocol.SpellCooldown();
                }
                SpellCooldown.MergeFrom(other.SpellCooldown);
                break;
            // Each of the result arms from here on touches only its own property and the oneof
            // case. None of them reads the header or any other payload.
            case PayloadOneofCase.PickupResult:
                if (PickupResult == null) {
                    PickupResult = new global::AlteTro.Networking.Protocol.PickupResult();
                }
                PickupResult.MergeFrom(other.PickupResult);
                break;
            case PayloadOneofCase.DropItemResult:
                if (DropItemResult == null) {
                    DropItemResult = new global::AlteTro.Networking.Protocol.DropItemResult();
                }
                DropItemResult.MergeFrom(other.DropItemResult);
                break;
            case PayloadOneofCase.UseItemResult:
                if (UseItemResult == null) {
                    UseItemResult = new global::AlteTro.Networking.Protocol.UseItemResult();
                }
                UseItemResult.MergeFrom(other.UseItemResult);
                break;
            case PayloadOneofCase.EmotePlayed:
                if (EmotePlayed == null) {
                    EmotePlayed = new global::AlteTro.Networking.Protocol.EmotePlayed();
                }
                EmotePlayed.MergeFrom(other.EmotePlayed);
                break;
            // VisibleEntities, like the snapshot arms further down, is merged and not replaced
            // when this message already holds the same kind. To get only the source's content,
            // assign the payload or use a fresh message instead of merging.
            case PayloadOneofCase.VisibleEntities:
                if (VisibleEntities == null) {
                    VisibleEntities = new global::AlteTro.Networking.Protocol.VisibleEntities();
                }
                VisibleEntities.MergeFrom(other.VisibleEntities);
                break;
            // SoundEffect and BackgroundMusic are separate cases, so one merged event carries at
            // most one of them.
            case PayloadOneofCase.SoundEffect:
                if (SoundEffect == null) {
                    SoundEffect = new global::AlteTro.Networking.Protocol.SoundEffect();
                }
                SoundEffect.MergeFrom(other.SoundEffect);
                break;
            case PayloadOneofCase.BackgroundMusic:
                if (BackgroundMusic == null) {
                    BackgroundMusic = new global::AlteTro.Networking.Protocol.BackgroundMusic();
                }
                BackgroundMusic.MergeFrom(other.BackgroundMusic);
                break;
            case PayloadOneofCase.UseSkillResult:
                if (UseSkillResult == null) {
                    UseSkillResult = new global::AlteTro.Networking.Protocol.UseSkillResult();
                }
                UseSkillResult.MergeFrom(other.UseSkillResult);
                break;
            case PayloadOneofCase.BeginChantResult:
                if (BeginChantResult == null) {
                    BeginChantResult = new global::AlteTro.Networking.Protocol.BeginChantResult();
                }
                BeginChantResult.MergeFrom(other.BeginChantResult);
                break;
            case PayloadOneofCase.UseSpellResult:
                if (UseSpellResult == null) {
                    UseSpellResult = new global::AlteTro.Networking.Protocol.UseSpellResult();
                }
                UseSpellResult.MergeFrom(other.UseSpellResult);
                break;
            case PayloadOneofCase.ProfileResponse:
                if (ProfileResponse == null) {
                    ProfileResponse = new global::AlteTro.Networking.Protocol.ProfileResponse();
                }
                ProfileResponse.MergeFrom(other.ProfileResponse);
                break;
            // ResumeAccepted and ResumeRejected exclude each other through the oneof. Whichever of
            // them the source holds is the one left after the merge.
            case PayloadOneofCase.ResumeAccepted:
                if (ResumeAccepted == null) {
                    ResumeAccepted = new global::AlteTro.Networking.Protocol.ResumeAccepted();
                }
                ResumeAccepted.MergeFrom(other.ResumeAccepted);
                break;
            case PayloadOneofCase.ResumeRejected:
                if (ResumeRejected == null) {
                    ResumeRejected = new global::AlteTro.Networking.Protocol.ResumeRejected();
                }
                ResumeRejected.MergeFrom(other.ResumeRejected);
                break;
            case PayloadOneofCase.AssailResult:
                if (AssailResult == null) {
                    AssailResult = new global::AlteTro.Networking.Protocol.AssailResult();
                }
                AssailResult.MergeFrom(other.AssailResult);
                break;
            // The four dialogue arms are four independent cases. Merging a DialogueClose over a
            // DialogueScreen drops the screen payload and keeps only the close.
            case PayloadOneofCase.DialogueScreen:
                if (DialogueScreen == null) {
                    DialogueScreen = new global::AlteTro.Networking.Protocol.DialogueScreen();
                }
                DialogueScreen.MergeFrom(other.DialogueScreen);
                break;
            case PayloadOneofCase.DialogueClose:
                if (DialogueClose == null) {
                    DialogueClose = new global::AlteTro.Networking.Protocol.DialogueClose();
                }
                DialogueClose.MergeFrom(other.DialogueClose);
                break;
            case PayloadOneofCase.DialogueInvite:
                if (DialogueInvite == null) {
                    DialogueInvite = new global::AlteTro.Networking.Protocol.DialogueInvite();
                }
                DialogueInvite.MergeFrom(other.DialogueInvite);
                break;
            case PayloadOneofCase.DialogueInviteClosed:
                if (DialogueInviteClosed == null) {
                    DialogueInviteClosed = new global::AlteTro.Networking.Protocol.DialogueInviteClosed();
                }
                DialogueInviteClosed.MergeFrom(other.DialogueInviteClosed);
                break;
            // Each snapshot kind below is its own case. Merging a StatsSnapshot over a
            // CharacterSnapshot replaces it, while merging two CharacterSnapshots goes into the
            // one existing object.
            case PayloadOneofCase.CharacterSnapshot:
                if (CharacterSnapshot == null) {
                    CharacterSnapshot = new global::AlteTro.Networking.Protocol.CharacterSnapshot();
                }
                CharacterSnapshot.MergeFrom(other.CharacterSnapshot);
                break;
            case PayloadOneofCase.StatsSnapshot:
                if (StatsSnapshot == null) {
                    StatsSnapshot = new global::AlteTro.Networking.Protocol.StatsSnapshot();
                }
                StatsSnapshot.MergeFrom(other.StatsSnapshot);
                break;
            case PayloadOneofCase.InventorySnapshot:
                if (InventorySnapshot == null) {
                    InventorySnapshot = new global::AlteTro.Networking.Protocol.InventorySnapshot();
                }
                InventorySnapshot.MergeFrom(other.InventorySnapshot);
                break;
            case PayloadOneofCase.EquipmentSnapshot:
                if (EquipmentSnapshot == null) {
                    EquipmentSnapshot = new global::AlteTro.Networking.Protocol.EquipmentSnapshot();
                }
                EquipmentSnapshot.MergeFrom(other.EquipmentSnapshot);
                break;
            case PayloadOneofCase.SkillsSnapshot:
                if (SkillsSnapshot == null) {
                    SkillsSnapshot = new global::AlteTro.Networking.Protocol.SkillsSnapshot();
                }
                SkillsSnapshot.MergeFrom(other.SkillsSnapshot);
                break;
            case PayloadOneofCase.SpellsSnapshot:
                if (SpellsSnapshot == null) {
                    SpellsSnapshot = new global::AlteTro.Networking.Protocol.SpellsSnapshot();
                }
                SpellsSnapshot.MergeFrom(other.SpellsSnapshot);
                break;
            case PayloadOneofCase.ViewportSnapshot:
                if (ViewportSnapshot == null) {
                    ViewportSnapshot = new global::AlteTro.Networking.Protocol.ViewportSnapshot();
                }
                ViewportSnapshot.MergeFrom(other.ViewportSnapshot);
                break;
            case PayloadOneofCase.EffectsSnapshot:
                if (EffectsSnapshot == null) {
                    EffectsSnapshot = new global::AlteTro.Networking.Protocol.EffectsSnapshot();
                }
                EffectsSnapshot.MergeFrom(other.EffectsSnapshot);
                break;
            case PayloadOneofCase.CastingSnapshot:
                if (CastingSnapshot == null) {
                    CastingSnapshot = new global::AlteTro.Networking.Protocol.CastingSnapshot();
                }
                CastingSnapshot.MergeFrom(other.CastingSnapshot);
                break;
            case PayloadOneofCase.UnequipResult:
                if (UnequipResult == null) {
                    UnequipResult = new global::AlteTro.Networking.Protocol.UnequipResult();
                }
                UnequipResult.MergeFrom(other.UnequipResult);
                break;
            case PayloadOneofCase.LegendResponse:
                if (LegendResponse == null) {
                    LegendResponse = new global::AlteTro.Networking.Protocol.LegendResponse();
                }
                LegendResponse.MergeFrom(other.LegendResponse);
                break;
            case PayloadOneofCase.RaiseStatResult:
                if (RaiseStatResult == null) {
                    RaiseStatResult = new global::AlteTro.Networking.Protocol.RaiseStatResult();
                }
                RaiseStatResult.MergeFrom(other.RaiseStatResult);
                break;
            // The group arms follow the identical pattern. A GroupState source replaces any group
            // result payload held here, and a result source in turn replaces a GroupState.
            case PayloadOneofCase.GroupState:
                if (GroupState == null) {
                    GroupState = new global::AlteTro.Networking.Protocol.GroupState();
                }
                GroupState.MergeFrom(other.GroupState);
                break;
            case PayloadOneofCase.AddToGroupResult:
                if (AddToGroupResult == null) {
                    AddToGroupResult = new global::AlteTro.Networking.Protocol.AddToGroupResult();
                }
                AddToGroupResult.MergeFrom(other.AddToGroupResult);
                break;
            case PayloadOneofCase.RemoveFromGroupResult:
                if (RemoveFromGroupResult == null) {
                    RemoveFromGroupResult = new global::AlteTro.Networking.Protocol.RemoveFromGroupResult();
                }
                RemoveFromGroupResult.MergeFrom(other.RemoveFromGroupResult);
                break;
            case PayloadOneofCase.SetGroupOpenResult:
                if (SetGroupOpenResult == null) {
                    SetGroupOpenResult = new global::AlteTro.Networking.Protocol.SetGroupOpenResult();
                }
                SetGroupOpenResult.MergeFrom(other.SetGroupOpenResult);
                break;
            case PayloadOneofCase.SetLevelSyncResult:
                if (SetLevelSyncResult == null) {
                    SetLevelSyncResult = new global::AlteTro.Networking.Protocol.SetLevelSyncResult();
                }
                SetLevelSyncResult.MergeFrom(other.SetLevelSyncResult);
                break;
            case PayloadOneofCase.WorldMapOpened:
                if (WorldMapOpened == null) {
                    WorldMapOpened = new global::AlteTro.Networking.Protocol.WorldMapOpened();
                }
                WorldMapOpened.MergeFrom(other.WorldMapOpened);
                break;
            case PayloadOneofCase.WorldMapTravelResult:
                if (WorldMapTravelResult == null) {
                    WorldMapTravelResult = new global::AlteTro.Networking.Protocol.WorldMapTravelResult();
                }
                WorldMapTravelResult.MergeFrom(other.WorldMapTravelResult);
                break;
            // The account-level results, such as ChangePasswordResult and the create, list and
            // delete character results, follow the same pattern. No check of ProtocolVersion or
            // InReplyTo is made before the payload is merged.
            case PayloadOneofCase.ChangePasswordResult:
                if (ChangePasswordResult == null) {
                    ChangePasswordResult = new global::AlteTro.Networking.Protocol.ChangePasswordResult();
                }
                ChangePasswordResult.MergeFrom(other.ChangePasswordResult);
                break;
            case PayloadOneofCase.CreateCharacterResult:
                if (CreateCharacterResult == null) {
                    CreateCharacterResult = new global::AlteTro.Networking.Protocol.CreateCharacterResult();
                }
                CreateCharacterResult.MergeFrom(other.CreateCharacterResult);
                break;
            case PayloadOneofCase.ListCharactersResult:
                if (ListCharactersResult == null) {
                    ListCharactersResult = new global::AlteTro.Networking.Protocol.ListCharactersResult();
                }
                ListCharactersResult.MergeFrom(other.ListCharactersResult);
                break;
            case PayloadOneofCase.DeleteCharacterResult:
                if (DeleteCharacterResult == null) {
                    DeleteCharacterResult = new global::AlteTro.Networking.Protocol.DeleteCharacterResult();
                }
                DeleteCharacterResult.MergeFrom(other.DeleteCharacterResult);
                break;
            case PayloadOneofCase.OnlinePlayersList:
                if (OnlinePlayersList == null) {
                    OnlinePlayersList = new global::AlteTro.Networking.Protocol.OnlinePlayersList();
                }
                OnlinePlayersList.MergeFrom(other.OnlinePlayersList);
                break;
            case PayloadOneofCase.StatusIndicators:
                if (StatusIndicators == null) {
                    StatusIndicators = new global::AlteTro.Networking.Protocol.StatusIndicators();
                }
                StatusIndicators.MergeFrom(other.StatusIndicators);
                break;
            case PayloadOneofCase.LearnableAbilitiesResponse:
                if (LearnableAbilitiesResponse == null) {
                    LearnableAbilitiesResponse = new global::AlteTro.Networking.Protocol.LearnableAbilitiesResponse();
                }
                LearnableAbilitiesResponse.MergeFrom(other.LearnableAbilitiesResponse);
                break;
            // The mailbox, read, send and delete mail arms are four separate cases. Merging a read
            // response into a message that holds a mailbox response leaves only the read response.
            case PayloadOneofCase.MailboxResponse:
                if (MailboxResponse == null) {
                    MailboxResponse = new global::AlteTro.Networking.Protocol.MailboxResponse();
                }
                MailboxResponse.MergeFrom(other.MailboxResponse);
                break;
            case PayloadOneofCase.ReadMailResponse:
                if (ReadMailResponse == null) {
                    ReadMailResponse = new global::AlteTro.Networking.Protocol.ReadMailResponse();
                }
                ReadMailResponse.MergeFrom(other.ReadMailResponse);
                break;
            case PayloadOneofCase.SendMailResult:
                if (SendMailResult == null) {
                    SendMailResult = new global::AlteTro.Networking.Protocol.SendMailResult();
                }
                SendMailResult.MergeFrom(other.SendMailResult);
                break;
            case PayloadOneofCase.DeleteMailResult:
                if (DeleteMailResult == null) {
                    DeleteMailResult = new global::AlteTro.Networking.Protocol.DeleteMailResult();
                }
                DeleteMailResult.MergeFrom(other.DeleteMailResult);
                break;
            // CurseEnabled and CurseDisabled are different cases and do not cancel each other out.
            // The later kind is the one left, with its payload merged from the source.
            case PayloadOneofCase.CurseEnabled:
                if (CurseEnabled == null) {
                    CurseEnabled = new global::AlteTro.Networking.Protocol.CurseEnabled();
                }
                CurseEnabled.MergeFrom(other.CurseEnabled);
                break;
            case PayloadOneofCase.CurseDisabled:
                if (CurseDisabled == null) {
                    CurseDisabled = new global::AlteTro.Networking.Protocol.CurseDisabled();
                }
                CurseDisabled.MergeFrom(other.CurseDisabled);
                break;
            case PayloadOneofCase.ElementIdentified:
                if (ElementIdentified == null) {
                    ElementIdentified = new global::AlteTro.Networking.Protocol.ElementIdentified();
                }
                ElementIdentified.MergeFrom(other.ElementIdentified);
                break;
            case PayloadOneofCase.ElementCleared:
                if (ElementCleared == null) {
                    ElementCleared = new global::AlteTro.Networking.Protocol.ElementCleared();
                }
                ElementCleared.MergeFrom(other.ElementCleared);
                break;
            case PayloadOneofCase.ServerWindow:
                if (ServerWindow == null) {
                    ServerWindow = new global::AlteTro.Networking.Protocol.ServerWindow();
                }
                ServerWindow.MergeFrom(other.ServerWindow);
                break;
            case PayloadOneofCase.DropGoldResult:
                if (DropGoldResult == null) {
                    DropGoldResult = new global::AlteTro.Networking.Protocol.DropGoldResult();
                }
                DropGoldResult.MergeFrom(other.DropGoldResult);
                break;
            case PayloadOneofCase.DamageNumber:
                if (DamageNumber == null) {
                    DamageNumber = new global::AlteTro.Networking.Protocol.DamageNumber();
                }
                DamageNumber.MergeFrom(other.DamageNumber);
                break;
            // TradeAck, TradeSnapshot and TradeClosed are separate cases. Merging a TradeClosed
            // source over a message that holds a TradeSnapshot leaves only TradeClosed.
            case PayloadOneofCase.TradeAck:
                if (TradeAck == null) {
                    TradeAck = new global::AlteTro.Networking.Protocol.TradeAck();
                }
                TradeAck.MergeFrom(other.TradeAck);
                break;
            case PayloadOneofCase.TradeSnapshot:
                if (TradeSnapshot == null) {
                    TradeSnapshot = new global::AlteTro.Networking.Protocol.TradeSnapshot();
                }
                TradeSnapshot.MergeFrom(other.TradeSnapshot);
                break;
            case PayloadOneofCase.TradeClosed:
                if (TradeClosed == null) {
                    TradeClosed = new global::AlteTro.Networking.Protocol.TradeClosed();
                }
                TradeClosed.MergeFrom(other.TradeClosed);
                break;
            case PayloadOneofCase.GameSettingsState:
                if (GameSettingsState == null) {
                    GameSettingsState = new global::AlteTro.Networking.Protocol.GameSettingsState();
                }
                GameSettingsState.MergeFrom(other.GameSettingsState);
                break;
            case PayloadOneofCase.CommunityListsState:
                if (CommunityListsState == null) {
                    CommunityListsState = new global::AlteTro.Networking.Protocol.CommunityListsState();
                }
                CommunityListsState.MergeFrom(other.CommunityListsState);
                break;
            // SyncAck and SweepAck use the same steps. An acknowledgement merged over any other
            // payload replaces that payload.
            case PayloadOneofCase.SyncAck:
                if (SyncAck == null) {
                    SyncAck = new global::AlteTro.Networking.Protocol.SyncAck();
                }
                SyncAck.MergeFrom(other.SyncAck);
                break;
            case PayloadOneofCase.SweepAck:
                if (SweepAck == null) {
                    SweepAck = new global::AlteTro.Networking.Protocol.SweepAck();
                }
                SweepAck.MergeFrom(other.SweepAck);
                break;
            case PayloadOneofCase.HelpNotification:
                if (HelpNotification == null) {
                    HelpNotification = new global::AlteTro.Networking.Protocol.HelpNotification();
                }
                HelpNotification.MergeFrom(other.HelpNotification);
                break;
            // The panel snapshot and the panel slot result arms that follow are each their own
            // case. PlacePanelSlotResult, MoveSlotResult and ClearPanelSlotResult replace one
            // another when merged.
            case PayloadOneofCase.PanelsSnapshot:
                if (PanelsSnapshot == null) {
                    PanelsSnapshot = new global::AlteTro.Networking.Protocol.PanelsSnapshot();
                }
                PanelsSnapshot.MergeFrom(other.PanelsSnapshot);
                break;
            case PayloadOneofCase.PlacePanelSlotResult:
                if (PlacePanelSlotResult == null) {
                    PlacePanelSlotResult = new global::AlteTro.Networking.Protocol.PlacePanelSlotResult();
                }
                PlacePanelSlotResult.MergeFrom(other.PlacePanelSlotResult);
                break;
            case PayloadOneofCase.MoveSlotResult:
                if (MoveSlotResult == null) {
                    MoveSlotResult = new global::AlteTro.Networking.Protocol.MoveSlotResult();
                }
                MoveSlotResult.MergeFrom(other.MoveSlotResult);
                break;
            case PayloadOneofCase.ClearPanelSlotResult:
                if (ClearPanelSlotResult == null) {
                    ClearPanelSlotResult = new global::AlteTro.Networking.Protocol.ClearPanelSlotResult();
                }
                ClearPanelSlotResult.MergeFrom(other.ClearPanelSlotResult);
                break;
            case PayloadOneofCase.QuestLog:
                if (QuestLog == null) {
                    QuestLog = new global::AlteTro.Networking.Protocol.QuestLog();
                }
                QuestLog.MergeFrom(other.QuestLog);
                break;
            case PayloadOneofCase.QuestProgress:
                if (QuestProgress == null) {
                    QuestProgress = new global::AlteTro.Networking.Protocol.QuestProgress();
                }
                QuestProgress.MergeFrom(other.QuestProgress);
                break;
            case PayloadOneofCase.AchievementUnlocked:
                if (AchievementUnlocked == null) {
                    AchievementUnlocked = new global::AlteTro.Networking.Protocol.AchievementUnlocked();
                }
                // A payload kind with no arm in this switch matches nothing and is left out of the
                // merge, because there is no default. Each new oneof member therefore needs its
                // own arm of this same shape.
                AchievementUnlocked.MergeFrom(other.AchievementUnlocked);
                break;
        }
        // Fields read from the wire that this class has no member for are held in _unknownFields.
        // Combining the source's set with this one keeps them when the merged message is written
        // out again. This step runs whether or not the source has a payload.
        _unknownFields = pb::UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
    }

    /// <summary>
    /// Parses wire-format data from input into this existing instance. Because parsing adds to what
    /// is already here, reusing a message that holds values gives a mix of old and new fields, not
    /// a fresh event. Use a new instance for a clean parse.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    [global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public void MergeFrom(pb::CodedInputStream input) {
        // The stream reads the fields and writes them into this instance through the library's
        // parsing path. This method adds no checks of its own before or after that call.
        input.ReadRawMessage(this);
    }
}
#endregion

}

#endregion Designer generated code
