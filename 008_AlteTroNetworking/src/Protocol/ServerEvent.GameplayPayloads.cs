/*
 * Exposes every payload a server event can carry as a typed property over one shared slot, so a
 * ServerEvent holds at most one payload at a time. All the properties read and write the same two
 * fields, payload_ and payloadCase_. A getter returns payload_ cast to its own type only while
 * payloadCase_ names that property, and null otherwise. A setter stores the value and records the
 * matching case, or PayloadOneofCase.None for null. Because the slot is shared, the last
 * assignment wins, and readers find out which payload is present from payloadCase_ rather than
 * from the properties.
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
      , pb::IBufferMessage
  {
    /// <summary>
    /// DebuggerNonUserCode makes debuggers step over this accessor by default, and GeneratedCode
    /// records the tool that produced it; every payload property below carries the same pair.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.EntityBodyAnimation EntityBodyAnimation {
      // The cast runs only while payloadCase_ equals EntityBodyAnimation, and the setter below
      // records that case only together with a non-null EntityBodyAnimation, so the cast matches
      // what was stored; any other case, None included, yields null.
      get { return payloadCase_ == PayloadOneofCase.EntityBodyAnimation ? (global::AlteTro.Networking.Protocol.EntityBodyAnimation) payload_ : null; }
      set {
        // Overwrites the one shared slot whichever case held it, so a payload set earlier through
        // any other property is dropped and that property reads null from here on.
        payload_ = value;
        // Null maps to None and not to the previous case, so assigning null clears the event's
        // payload even when another property was active: setting Effect and then
        // EntityBodyAnimation = null leaves Effect null too.
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.EntityBodyAnimation;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.Effect Effect {
      // Trace: after Effect = e, payloadCase_ is Effect, so this getter returns e, while the
      // EntityBodyAnimation getter, which compares against its own case, returns null.
      get { return payloadCase_ == PayloadOneofCase.Effect ? (global::AlteTro.Networking.Protocol.Effect) payload_ : null; }
      set {
        // Assigning the same instance twice leaves both fields exactly as they were after the
        // first assignment, so a repeated set has no further effect.
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.Effect;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.CastingCancelled CastingCancelled {
      // Hands back the stored reference itself, not a copy, so mutating the returned
      // CastingCancelled changes this event's payload in place.
      get { return payloadCase_ == PayloadOneofCase.CastingCancelled ? (global::AlteTro.Networking.Protocol.CastingCancelled) payload_ : null; }
      set {
        // Only a reference is stored, so the same instance assigned to several ServerEvent objects
        // is shared by all of them, and a change made through one shows in the others.
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.CastingCancelled;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.MapChanged MapChanged {
      // A null result cannot tell "no payload" apart from "a different payload"; payloadCase_
      // makes that distinction, reading None in the first case and another member in the second.
      get { return payloadCase_ == PayloadOneofCase.MapChanged ? (global::AlteTro.Networking.Protocol.MapChanged) payload_ : null; }
      set {
        payload_ = value;
        // The case is derived from the incoming value and not from payload_, although both refer
        // to the same object once the line above has run.
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.MapChanged;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.InventorySlotAdded InventorySlotAdded {
      // InventorySlotAdded and InventorySlotRemoved share the slot like every other payload, so
      // one event reports only one of them, and reporting both takes two ServerEvent instances.
      get { return payloadCase_ == PayloadOneofCase.InventorySlotAdded ? (global::AlteTro.Networking.Protocol.InventorySlotAdded) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.InventorySlotAdded;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.InventorySlotRemoved InventorySlotRemoved {
      // Trace: InventorySlotAdded = a, then InventorySlotRemoved = r. The slot now holds r, the
      // case is InventorySlotRemoved, and reading InventorySlotAdded returns null.
      get { return payloadCase_ == PayloadOneofCase.InventorySlotRemoved ? (global::AlteTro.Networking.Protocol.InventorySlotRemoved) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.InventorySlotRemoved;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.SkillAdded SkillAdded {
      // Reading has no side effects: the getter changes neither payloadCase_ nor payload_, so
      // reading a property that is not active returns null and leaves the active payload in place.
      get { return payloadCase_ == PayloadOneofCase.SkillAdded ? (global::AlteTro.Networking.Protocol.SkillAdded) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.SkillAdded;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.SkillRemoved SkillRemoved {
      get { return payloadCase_ == PayloadOneofCase.SkillRemoved ? (global::AlteTro.Networking.Protocol.SkillRemoved) payload_ : null; }
      set {
        payload_ = value;
        // This line does not check which case is active, so SkillRemoved = null also wipes a
        // SkillAdded or any other payload; clearing only this payload needs a prior check that
        // payloadCase_ is SkillRemoved.
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.SkillRemoved;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.SpellAdded SpellAdded {
      // Worked sequence: SpellAdded = x sets the case to SpellAdded, and this getter returns x. A
      // later SpellAdded = null sets the case to None, and both the slot and this getter read
      // null.
      get { return payloadCase_ == PayloadOneofCase.SpellAdded ? (global::AlteTro.Networking.Protocol.SpellAdded) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.SpellAdded;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.SpellRemoved SpellRemoved {
      // The getter matches the exact enum member, so a payload stored under SpellAdded never shows
      // up here; the cast is not even attempted unless the case is SpellRemoved.
      get { return payloadCase_ == PayloadOneofCase.SpellRemoved ? (global::AlteTro.Networking.Protocol.SpellRemoved) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.SpellRemoved;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.EquipmentChanged EquipmentChanged {
      // Because only the case value gates each cast, code that needs to know which payload arrived
      // can switch once on the case instead of null-checking each of these properties in turn.
      get { return payloadCase_ == PayloadOneofCase.EquipmentChanged ? (global::AlteTro.Networking.Protocol.EquipmentChanged) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.EquipmentChanged;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.SkillCooldown SkillCooldown {
      // SkillCooldown and SpellCooldown are separate cases with separate types, so a cooldown
      // stored through one always reads null through the other.
      get { return payloadCase_ == PayloadOneofCase.SkillCooldown ? (global::AlteTro.Networking.Protocol.SkillCooldown) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.SkillCooldown;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.SpellCooldown SpellCooldown {
      // The setter's parameter type fixes what may be stored under SpellCooldown, which is what
      // keeps the getter's cast consistent with the recorded case.
      get { return payloadCase_ == PayloadOneofCase.SpellCooldown ? (global::AlteTro.Networking.Protocol.SpellCooldown) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.SpellCooldown;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.PickupResult PickupResult {
      // Result payloads such as PickupResult share the slot with update payloads, so a result and,
      // for example, a VisibleEntities update cannot travel in one event.
      get { return payloadCase_ == PayloadOneofCase.PickupResult ? (global::AlteTro.Networking.Protocol.PickupResult) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.PickupResult;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.DropItemResult DropItemResult {
      // Trace: PickupResult = p, then DropItemResult = d. The case becomes DropItemResult,
      // PickupResult reads null, and p stays usable only through references the caller already
      // holds.
      get { return payloadCase_ == PayloadOneofCase.DropItemResult ? (global::AlteTro.Networking.Protocol.DropItemResult) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.DropItemResult;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.UseItemResult UseItemResult {
      // The getter performs one enum comparison and one reference cast, with no allocation, so
      // reading it repeatedly costs next to nothing.
      get { return payloadCase_ == PayloadOneofCase.UseItemResult ? (global::AlteTro.Networking.Protocol.UseItemResult) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.UseItemResult;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.EmotePlayed EmotePlayed {
      // Getter and setter must name the same enum member; if they differed, a value set through
      // EmotePlayed could never be read back through it.
      get { return payloadCase_ == PayloadOneofCase.EmotePlayed ? (global::AlteTro.Networking.Protocol.EmotePlayed) payload_ : null; }
      set {
        payload_ = value;
        // The null test checks only the reference: an EmotePlayed with every field left at its
        // default is still non-null and still selects this case.
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.EmotePlayed;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.VisibleEntities VisibleEntities {
      get { return payloadCase_ == PayloadOneofCase.VisibleEntities ? (global::AlteTro.Networking.Protocol.VisibleEntities) payload_ : null; }
      set {
        // The setter does not inspect the contents of the VisibleEntities it receives; only the
        // property's type restricts what ends up in the slot.
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.VisibleEntities;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.SoundEffect SoundEffect {
      get { return payloadCase_ == PayloadOneofCase.SoundEffect ? (global::AlteTro.Networking.Protocol.SoundEffect) payload_ : null; }
      set {
        // Replacing the payload with a SoundEffect does not touch the previous object, but that
        // object is no longer reachable through this event.
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.SoundEffect;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.BackgroundMusic BackgroundMusic {
      get { return payloadCase_ == PayloadOneofCase.BackgroundMusic ? (global::AlteTro.Networking.Protocol.BackgroundMusic) payload_ : null; }
      set {
        // A reference read from any getter before this assignment keeps pointing at the old
        // object, even though the event now carries BackgroundMusic instead.
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.BackgroundMusic;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.UseSkillResult UseSkillResult {
      get { return payloadCase_ == PayloadOneofCase.UseSkillResult ? (global::AlteTro.Networking.Protocol.UseSkillResult) payload_ : null; }
      set {
        payload_ = value;
        // UseSkillResult, BeginChantResult and UseSpellResult each take their own case, so the
        // three outcomes are mutually exclusive on a single event.
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.UseSkillResult;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.BeginChantResult BeginChantResult {
      get { return payloadCase_ == PayloadOneofCase.BeginChantResult ? (global::AlteTro.Networking.Protocol.BeginChantResult) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.BeginChantResult;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.UseSpellResult UseSpellResult {
      // Trace: BeginChantResult = b, then UseSpellResult = u. The case is UseSpellResult,
      // BeginChantResult reads null, and u is the only payload left.
      get { return payloadCase_ == PayloadOneofCase.UseSpellResult ? (global::AlteTro.Networking.Protocol.UseSpellResult) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.UseSpellResult;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.ProfileResponse ProfileResponse {
      get { return payloadCase_ == PayloadOneofCase.ProfileResponse ? (global::AlteTro.Networking.Protocol.ProfileResponse) payload_ : null; }
      set {
        payload_ = value;
        // Setting ProfileResponse to null resets the case to None, not to whichever payload was
        // active before ProfileResponse was set; earlier payloads are not restored.
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.ProfileResponse;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.ResumeAccepted ResumeAccepted {
      // ResumeAccepted and ResumeRejected cannot both be set: storing one replaces the other, so
      // an event never reports both outcomes.
      get { return payloadCase_ == PayloadOneofCase.ResumeAccepted ? (global::AlteTro.Networking.Protocol.ResumeAccepted) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.ResumeAccepted;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.ResumeRejected ResumeRejected {
      get { return payloadCase_ == PayloadOneofCase.ResumeRejected ? (global::AlteTro.Networking.Protocol.ResumeRejected) payload_ : null; }
      set {
        payload_ = value;
        // Clearing through ResumeRejected = null also clears a ResumeAccepted that happens to be
        // active, because the slot is shared and the case becomes None.
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.ResumeRejected;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.AssailResult AssailResult {
      get { return payloadCase_ == PayloadOneofCase.AssailResult ? (global::AlteTro.Networking.Protocol.AssailResult) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.AssailResult;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.DialogueScreen DialogueScreen {
      // The four dialogue payloads (screen, close, invite, invite closed) follow the same
      // single-slot rule, so each dialogue step needs its own event.
      get { return payloadCase_ == PayloadOneofCase.DialogueScreen ? (global::AlteTro.Networking.Protocol.DialogueScreen) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.DialogueScreen;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.DialogueClose DialogueClose {
      get { return payloadCase_ == PayloadOneofCase.DialogueClose ? (global::AlteTro.Networking.Protocol.DialogueClose) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.DialogueClose;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.DialogueInvite DialogueInvite {
      get { return payloadCase_ == PayloadOneofCase.DialogueInvite ? (global::AlteTro.Networking.Protocol.DialogueInvite) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.DialogueInvite;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.DialogueInviteClosed DialogueInviteClosed {
      // Trace: DialogueInvite = i, then DialogueInviteClosed = c. Only c remains, and
      // DialogueInvite reads null even though i was never set to null.
      get { return payloadCase_ == PayloadOneofCase.DialogueInviteClosed ? (global::AlteTro.Networking.Protocol.DialogueInviteClosed) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.DialogueInviteClosed;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.CharacterSnapshot CharacterSnapshot {
      get { return payloadCase_ == PayloadOneofCase.CharacterSnapshot ? (global::AlteTro.Networking.Protocol.CharacterSnapshot) payload_ : null; }
      set {
        payload_ = value;
        // Each snapshot kind is a separate case, so carrying a CharacterSnapshot and a
        // StatsSnapshot together takes two ServerEvent instances.
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.CharacterSnapshot;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.StatsSnapshot StatsSnapshot {
      get { return payloadCase_ == PayloadOneofCase.StatsSnapshot ? (global::AlteTro.Networking.Protocol.StatsSnapshot) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.StatsSnapshot;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.InventorySnapshot InventorySnapshot {
      get { return payloadCase_ == PayloadOneofCase.InventorySnapshot ? (global::AlteTro.Networking.Protocol.InventorySnapshot) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.InventorySnapshot;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.EquipmentSnapshot EquipmentSnapshot {
      // Reading EquipmentSnapshot while the case is InventorySnapshot returns null rather than
      // throwing, because the case check runs before the cast.
      get { return payloadCase_ == PayloadOneofCase.EquipmentSnapshot ? (global::AlteTro.Networking.Protocol.EquipmentSnapshot) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.EquipmentSnapshot;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.SkillsSnapshot SkillsSnapshot {
      get { return payloadCase_ == PayloadOneofCase.SkillsSnapshot ? (global::AlteTro.Networking.Protocol.SkillsSnapshot) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.SkillsSnapshot;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.SpellsSnapshot SpellsSnapshot {
      get { return payloadCase_ == PayloadOneofCase.SpellsSnapshot ? (global::AlteTro.Networking.Protocol.SpellsSnapshot) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.SpellsSnapshot;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.ViewportSnapshot ViewportSnapshot {
      // The conditional returns null without touching payload_ when the case differs, so no cast
      // is attempted on a value of another type.
      get { return payloadCase_ == PayloadOneofCase.ViewportSnapshot ? (global::AlteTro.Networking.Protocol.ViewportSnapshot) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.ViewportSnapshot;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.EffectsSnapshot EffectsSnapshot {
      get { return payloadCase_ == PayloadOneofCase.EffectsSnapshot ? (global::AlteTro.Networking.Protocol.EffectsSnapshot) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.EffectsSnapshot;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.CastingSnapshot CastingSnapshot {
      get { return payloadCase_ == PayloadOneofCase.CastingSnapshot ? (global::AlteTro.Networking.Protocol.CastingSnapshot) payload_ : null; }
      set {
        payload_ = value;
        // CastingSnapshot and CastingCancelled use different cases, so one cannot stand in for the
        // other when reading.
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.CastingSnapshot;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.UnequipResult UnequipResult {
      get { return payloadCase_ == PayloadOneofCase.UnequipResult ? (global::AlteTro.Networking.Protocol.UnequipResult) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.UnequipResult;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.LegendResponse LegendResponse {
      // Worked example: LegendResponse = l makes the case LegendResponse; assigning
      // RaiseStatResult = r afterwards turns this getter's result into null.
      get { return payloadCase_ == PayloadOneofCase.LegendResponse ? (global::AlteTro.Networking.Protocol.LegendResponse) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.LegendResponse;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.RaiseStatResult RaiseStatResult {
      get { return payloadCase_ == PayloadOneofCase.RaiseStatResult ? (global::AlteTro.Networking.Protocol.RaiseStatResult) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.RaiseStatResult;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.GroupState GroupState {
      get { return payloadCase_ == PayloadOneofCase.GroupState ? (global::AlteTro.Networking.Protocol.GroupState) payload_ : null; }
      set {
        payload_ = value;
        // GroupState, AddToGroupResult, RemoveFromGroupResult and SetGroupOpenResult are exclusive
        // on one event, like every other payload here.
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.GroupState;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.AddToGroupResult AddToGroupResult {
      get { return payloadCase_ == PayloadOneofCase.AddToGroupResult ? (global::AlteTro.Networking.Protocol.AddToGroupResult) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.AddToGroupResult;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.RemoveFromGroupResult RemoveFromGroupResult {
      get { return payloadCase_ == PayloadOneofCase.RemoveFromGroupResult ? (global::AlteTro.Networking.Protocol.RemoveFromGroupResult) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.RemoveFromGroupResult;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.SetGroupOpenResult SetGroupOpenResult {
      get { return payloadCase_ == PayloadOneofCase.SetGroupOpenResult ? (global::AlteTro.Networking.Protocol.SetGroupOpenResult) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.SetGroupOpenResult;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.SetLevelSyncResult SetLevelSyncResult {
      get { return payloadCase_ == PayloadOneofCase.SetLevelSyncResult ? (global::AlteTro.Networking.Protocol.SetLevelSyncResult) payload_ : null; }
      set {
        payload_ = value;
        // As with every property here, null selects None, and any non-null SetLevelSyncResult
        // selects this case, whatever its field values are.
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.SetLevelSyncResult;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.WorldMapOpened WorldMapOpened {
      get { return payloadCase_ == PayloadOneofCase.WorldMapOpened ? (global::AlteTro.Networking.Protocol.WorldMapOpened) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.WorldMapOpened;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.WorldMapTravelResult WorldMapTravelResult {
      // Trace: WorldMapOpened = o, then WorldMapTravelResult = t. The case is
      // WorldMapTravelResult, and WorldMapOpened reads null.
      get { return payloadCase_ == PayloadOneofCase.WorldMapTravelResult ? (global::AlteTro.Networking.Protocol.WorldMapTravelResult) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.WorldMapTravelResult;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.ChangePasswordResult ChangePasswordResult {
      get { return payloadCase_ == PayloadOneofCase.ChangePasswordResult ? (global::AlteTro.Networking.Protocol.ChangePasswordResult) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.ChangePasswordResult;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.CreateCharacterResult CreateCharacterResult {
      get { return payloadCase_ == PayloadOneofCase.CreateCharacterResult ? (global::AlteTro.Networking.Protocol.CreateCharacterResult) payload_ : null; }
      set {
        payload_ = value;
        // A freshly built CreateCharacterResult that has none of its fields set still counts as
        // present once assigned, because only the null check decides the case.
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.CreateCharacterResult;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.ListCharactersResult ListCharactersResult {
      get { return payloadCase_ == PayloadOneofCase.ListCharactersResult ? (global::AlteTro.Networking.Protocol.ListCharactersResult) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.ListCharactersResult;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.DeleteCharacterResult DeleteCharacterResult {
      // DeleteCharacterResult replaces any ListCharactersResult that was set earlier on the same
      // event, so a listing and a deletion outcome travel separately.
      get { return payloadCase_ == PayloadOneofCase.DeleteCharacterResult ? (global::AlteTro.Networking.Protocol.DeleteCharacterResult) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.DeleteCharacterResult;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.OnlinePlayersList OnlinePlayersList {
      get { return payloadCase_ == PayloadOneofCase.OnlinePlayersList ? (global::AlteTro.Networking.Protocol.OnlinePlayersList) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.OnlinePlayersList;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.StatusIndicators StatusIndicators {
      // Like every getter here, StatusIndicators returns the stored object only when the case is
      // exactly StatusIndicators; otherwise it returns null.
      get { return payloadCase_ == PayloadOneofCase.StatusIndicators ? (global::AlteTro.Networking.Protocol.StatusIndicators) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.StatusIndicators;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.LearnableAbilitiesResponse LearnableAbilitiesResponse {
      get { return payloadCase_ == PayloadOneofCase.LearnableAbilitiesResponse ? (global::AlteTro.Networking.Protocol.LearnableAbilitiesResponse) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.LearnableAbilitiesResponse;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.MailboxResponse MailboxResponse {
      // MailboxResponse and ReadMailResponse share the slot, so setting one clears the other.
      get { return payloadCase_ == PayloadOneofCase.MailboxResponse ? (global::AlteTro.Networking.Protocol.MailboxResponse) payload_ : null; }
      set {
        payload_ = value;
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.MailboxResponse;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute, global::System.CodeDom.Compiler.GeneratedCode("protoc", null)]
    public global::AlteTro.Networking.Protocol.ReadMailResponse ReadMailResponse {
      get { return payloadCase_ == PayloadOneofCase.ReadMailResponse ? (global::AlteTro.Networking.Protocol.ReadMailResponse) payload_ : null; }
      set {
        payload_ = value;
        // Once any setter in this set returns, exactly one case is recorded, with a matching
        // non-null payload, or else the case is None and payload_ is null.
        payloadCase_ = value == null ? PayloadOneofCase.None : PayloadOneofCase.ReadMailResponse;
      }
    }
  }

  #endregion
}

#endregion Designer generated code
