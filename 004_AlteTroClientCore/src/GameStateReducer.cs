/*
 * Folds one decoded ServerEvent at a time into a mutable GameState by switching on the event's
 * payload case and writing fields, dictionaries and lists in place. Snapshot events rebuild a
 * whole collection and swap it in. Incremental events add, update or remove single entries keyed
 * by slot, ability id, icon or entity serial. Snapshot-style events are skipped when the caller
 * flags the event as stale, while incremental ones are applied either way. Server deadlines pass
 * through a ServerClock, and the only value handed back is a resume token taken from world-state
 * payloads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core;

/// <summary>
/// Holds no state of its own, so every effect lands on the GameState passed in. Because later
/// events overwrite what earlier ones wrote, events must be applied in the order they arrived.
/// </summary>
internal static class GameStateReducer
{
    /// <summary>
    /// NewResumeToken is non-null only when a non-stale WorldState or CharacterSnapshot carried a
    /// non-empty token. Every other event returns null, so null means no new token, not a cleared
    /// one.
    /// </summary>
    internal readonly record struct Result(string? NewResumeToken);

    /// <summary>
    /// isStaleViewEvent gates only the snapshot cases and Attributes. Login, disconnect, movement,
    /// chat, entity, effect, inventory, ability, animation, casting-cancel, map and dialogue events
    /// are applied regardless. suppressSelf matters only for EntityMoved and EntityTurned on the
    /// own character. A null clock falls back to ServerClock.Unanchored.
    /// </summary>
    internal static Result Apply(GameState state, ServerEvent evt, bool isStaleViewEvent, ServerClock? clock = null, bool suppressSelf = false)
    {
        var serverClock = clock ?? ServerClock.Unanchored;
        // Stays null unless one of the two world-state branches below assigns it.
        string? newResumeToken = null;

        // Payload cases not listed here fall out of the switch with no change to state and a null
        // token.
        switch (evt.PayloadCase)
        {
            case ServerEvent.PayloadOneofCase.LoginResult:
                // A failed login leaves LoggedIn as it was rather than forcing it to false.
                if (evt.LoginResult.Success)
                    state.LoggedIn = true;
                break;
            case ServerEvent.PayloadOneofCase.WorldState:
                // WorldState and CharacterSnapshot share ApplyWorldState, so both mark the session
                // logged in and can yield a resume token.
                if (!isStaleViewEvent) newResumeToken = ApplyWorldState(state, evt.WorldState);
                break;
            case ServerEvent.PayloadOneofCase.CharacterSnapshot:
                if (!isStaleViewEvent) newResumeToken = ApplyWorldState(state, evt.CharacterSnapshot.WorldState);
                break;
            case ServerEvent.PayloadOneofCase.StatsSnapshot:
                if (!isStaleViewEvent) ApplyStats(state, evt.StatsSnapshot.Attributes);
                break;
            case ServerEvent.PayloadOneofCase.InventorySnapshot:
                if (!isStaleViewEvent)
                {
                    // The dictionary is built fresh and assigned at the end, so slots missing from
                    // the snapshot disappear. If two entries share a slot number, the later one
                    // wins.
                    var rebuilt = new Dictionary<uint, InventorySlot>();
                    foreach (var slot in evt.InventorySnapshot.Slots)
                        rebuilt[slot.Slot] = MakeInventorySlot(slot);
                    state.Inventory = rebuilt;
                }
                break;
            case ServerEvent.PayloadOneofCase.SkillsSnapshot:
                if (!isStaleViewEvent)
                {
                    var rebuilt = new Dictionary<uint, AbilitySlot>();
                    foreach (var skill in evt.SkillsSnapshot.Slots)
                        rebuilt[skill.AbilityId] = CarryCooldown(state.Skills, MakeSkillSlot(skill));
                    state.Skills = rebuilt;
                }
                break;
            case ServerEvent.PayloadOneofCase.SpellsSnapshot:
                if (!isStaleViewEvent)
                {
                    var rebuilt = new Dictionary<uint, AbilitySlot>();
                    foreach (var spell in evt.SpellsSnapshot.Slots)
                        rebuilt[spell.AbilityId] = CarryCooldown(state.Spells, MakeSpellSlot(spell));
                    state.Spells = rebuilt;
                }
                break;
            case ServerEvent.PayloadOneofCase.EffectsSnapshot:
                if (!isStaleViewEvent)
                {
                    var rebuilt = new Dictionary<uint, StatusEffectSlot>();
                    foreach (var entry in evt.EffectsSnapshot.Entries)
                    {
                        // Color 0 marks an inactive effect, matching the single Effect event
                        // below, where color 0 removes the icon. Such entries are left out of the
                        // rebuilt map.
                        if (entry.Color == 0) continue;
                        rebuilt[entry.Icon] = EffectSlotFrom(entry, serverClock);
                    }
                    state.ActiveEffects = rebuilt;
                }
                break;
            case ServerEvent.PayloadOneofCase.ViewportSnapshot:
                if (!isStaleViewEvent) ApplyViewportSnapshot(state, evt.ViewportSnapshot);
                break;
            case ServerEvent.PayloadOneofCase.EquipmentSnapshot:
                if (!isStaleViewEvent)
                {
                    var rebuilt = new Dictionary<uint, EquipmentSlot>();
                    foreach (var slot in evt.EquipmentSnapshot.Slots)
                    {
                        // An entry with no name and sprite 0 counts as an empty slot and is left
                        // out, the same test EquipmentChanged uses to remove a slot.
                        if (string.IsNullOrEmpty(slot.Name) && slot.Sprite == 0) continue;
                        rebuilt[slot.Slot] = MakeEquipmentSlot(slot);
                    }
                    state.Equipment = rebuilt;
                }
                break;
            case ServerEvent.PayloadOneofCase.CastingSnapshot:
                if (!isStaleViewEvent)
                {
                    var snapshot = evt.CastingSnapshot;
                    // Casting is null whenever the snapshot says not casting, so readers test for
                    // null rather than for IsCasting being false.
                    state.Casting = snapshot.IsCasting
                        ? new CastingState { IsCasting = true, LinesRemaining = snapshot.LinesRemaining }
                        : null;
                }
                break;
            case ServerEvent.PayloadOneofCase.GroupState:
                if (!isStaleViewEvent)
                    ApplyGroupState(state, evt.GroupState, serverClock);
                break;
            case ServerEvent.PayloadOneofCase.GameSettingsState:
                if (!isStaleViewEvent)
                    ApplyGameSettings(state, evt.GameSettingsState);
                break;
            case ServerEvent.PayloadOneofCase.StatusIndicators:
                if (!isStaleViewEvent)
                    ApplyStatusIndicators(state, evt.StatusIndicators, serverClock);
                break;
            case ServerEvent.PayloadOneofCase.PanelsSnapshot:
                if (!isStaleViewEvent) ApplyPanels(state, evt.PanelsSnapshot);
                break;
            case ServerEvent.PayloadOneofCase.QuestLog:
                if (!isStaleViewEvent) ApplyQuests(state, evt.QuestLog, serverClock);
                break;
            case ServerEvent.PayloadOneofCase.Disconnected:
                // Only the reason and the login flag change here. Entities, inventory and the
                // other collections are kept as they were.
                state.DisconnectReason = evt.Disconnected.Reason;
                state.LoggedIn = false;
                break;
            case ServerEvent.PayloadOneofCase.OutdatedClientError:
                // Uses a fixed reason string instead of server text, and stores the client's
                // reported version, the expected version and the message alongside it.
                state.DisconnectReason = "incompatible_client_version";
                state.OutdatedClientReported = evt.OutdatedClientError.ClientVersion;
                state.OutdatedClientExpected = evt.OutdatedClientError.ExpectedVersion;
                state.OutdatedClientMessage = evt.OutdatedClientError.Message;
                state.LoggedIn = false;
                break;
            case ServerEvent.PayloadOneofCase.EntityMoved:
            {
                var m = evt.EntityMoved;
                // The own character's position lives in GameState's X, Y and Facing, so it is
                // matched by CharacterId before VisibleEntities is consulted. A move for a serial
                // that is neither the own character nor visible is dropped.
                if (m.Serial == state.CharacterId)
                {
                    if (!suppressSelf)
                    {
                        // A move without a To position still updates facing.
                        if (m.To is not null) { state.X = m.To.X; state.Y = m.To.Y; }
                        state.Facing = m.Facing;
                    }
                }
                else if (state.VisibleEntities.TryGetValue(m.Serial, out var entity))
                {
                    if (m.To is not null) { entity.X = m.To.X; entity.Y = m.To.Y; }
                    entity.Facing = m.Facing;
                }
                break;
            }
            case ServerEvent.PayloadOneofCase.EntityTurned:
            {
                var t = evt.EntityTurned;
                if (t.Serial == state.CharacterId)
                {
                    // With suppressSelf set, the own character's turn is ignored just as its moves
                    // are.
                    if (!suppressSelf) state.Facing = t.Facing;
                }
                else if (state.VisibleEntities.TryGetValue(t.Serial, out var entity))
                {
                    entity.Facing = t.Facing;
                }
                break;
            }
            case ServerEvent.PayloadOneofCase.ChatReceived:
            {
                var c = evt.ChatReceived;
                // Channel is stored as the protocol enum's name string, not as the enum value.
                state.AppendChat(new ChatMessage
                {
                    FromSerial = c.FromSerial,
                    FromCharacter = c.FromCharacter,
                    Channel = c.Channel.ToString(),
                    Text = c.Text,
                    ToCharacter = c.ToCharacter,
                    Shout = c.Shout,
                });
                break;
            }
            case ServerEvent.PayloadOneofCase.EntityAppeared:
                // A single appearance and each entity of a VisibleEntities batch go through the
                // same upsert. Unlike ViewportSnapshot, the batch adds or refreshes entities but
                // removes none.
                ApplyEntityAppeared(state, evt.EntityAppeared);
                break;
            case ServerEvent.PayloadOneofCase.VisibleEntities:
            {
                foreach (var entity in evt.VisibleEntities.Entities)
                    ApplyEntityAppeared(state, entity);
                break;
            }
            case ServerEvent.PayloadOneofCase.EntityDisappeared:
            {
                var de = evt.EntityDisappeared;
                // A death (as opposed to a walk-away) lingers as a corpse until the client's
                // own dissolve finishes, so the overlay can draw the animation after the server
                // has already forgotten the entity.
                if (de.Died && state.VisibleEntities.TryGetValue(de.Serial, out var departing))
                    state.DyingEntities[de.Serial] = new DyingEntity { Entity = departing };
                else
                    state.DyingEntities.Remove(de.Serial);
                // Reached on both paths, after any corpse copy has been taken from
                // VisibleEntities. The else branch above drops a corpse still lingering under this
                // serial, so a walk-away never leaves one behind. An unknown serial removes
                // nothing.
                state.VisibleEntities.Remove(de.Serial);
                break;
            }
            case ServerEvent.PayloadOneofCase.HealthBar:
            {
                var hb = evt.HealthBar;
                if (hb.Serial == state.CharacterId)
                {
                    // The own character's vitals go through SetSelfVitals so GameState and, when
                    // present, the Attributes snapshot stay in step. Only the HP fields change.
                    SetSelfVitals(state, currentHp: hb.CurrentHp, maxHp: hb.MaxHp);
                }
                else if (state.VisibleEntities.TryGetValue(hb.Serial, out var entity))
                {
                    entity.CurrentHp = hb.CurrentHp;
                    entity.MaxHp = hb.MaxHp;
                }
                break;
            }
            case ServerEvent.PayloadOneofCase.CurseEnabled:
            {
                var ce = evt.CurseEnabled;
                // Curse and element overlays apply only to entries in VisibleEntities; events for
                // any other serial are dropped.
                if (state.VisibleEntities.TryGetValue(ce.Serial, out var entity))
                    entity.CurseOverlayTier = ce.Tier;
                break;
            }
            case ServerEvent.PayloadOneofCase.CurseDisabled:
            {
                var cd = evt.CurseDisabled;
                if (state.VisibleEntities.TryGetValue(cd.Serial, out var entity))
                    entity.CurseOverlayTier = null;
                break;
            }
            case ServerEvent.PayloadOneofCase.ElementIdentified:
            {
                var ei = evt.ElementIdentified;
                if (state.VisibleEntities.TryGetValue(ei.Serial, out var entity))
                    entity.DefenseElementOverlay = ei.Element;
                break;
            }
            case ServerEvent.PayloadOneofCase.ElementCleared:
            {
                var ec = evt.ElementCleared;
                if (state.VisibleEntities.TryGetValue(ec.Serial, out var entity))
                    entity.DefenseElementOverlay = null;
                break;
            }
            case ServerEvent.PayloadOneofCase.Effect:
            {
                var e = evt.Effect;
                // Color 0 is the removal signal. Any other color inserts or replaces the icon's
                // slot with a freshly computed expiry.
                if (e.Color == 0)
                    state.ActiveEffects.Remove(e.Icon);
                else
                    state.ActiveEffects[e.Icon] = EffectSlotFrom(e, serverClock);
                break;
            }
            case ServerEvent.PayloadOneofCase.InventorySlotAdded:
            {
                var m = evt.InventorySlotAdded;
                // Add doubles as update: an existing slot number is overwritten.
                state.Inventory[m.Slot] = MakeInventorySlot(m);
                break;
            }
            case ServerEvent.PayloadOneofCase.InventorySlotRemoved:
                state.Inventory.Remove(evt.InventorySlotRemoved.Slot);
                break;
            case ServerEvent.PayloadOneofCase.SkillAdded:
            {
                var m = evt.SkillAdded;
                // Re-adding a known ability keeps its current cooldown expiry, because
                // CarryCooldown looks it up before the assignment replaces the entry.
                state.Skills[m.AbilityId] = CarryCooldown(state.Skills, MakeSkillSlot(m));
                break;
            }
            case ServerEvent.PayloadOneofCase.SkillRemoved:
                state.Skills.Remove(evt.SkillRemoved.AbilityId);
                break;
            case ServerEvent.PayloadOneofCase.SpellAdded:
            {
                var m = evt.SpellAdded;
                state.Spells[m.AbilityId] = CarryCooldown(state.Spells, MakeSpellSlot(m));
                break;
            }
            case ServerEvent.PayloadOneofCase.SpellRemoved:
                state.Spells.Remove(evt.SpellRemoved.AbilityId);
                break;
            case ServerEvent.PayloadOneofCase.SkillCooldown:
            {
                var m = evt.SkillCooldown;
                // A cooldown for an ability not yet in the dictionary is dropped, not queued.
                // CooldownMs is a remaining duration that the clock turns into an expiry.
                if (state.Skills.TryGetValue(m.AbilityId, out var skill))
                    skill.CooldownExpiresAtMs = serverClock.ExpiryFromRemaining(m.CooldownMs);
                break;
            }
            case ServerEvent.PayloadOneofCase.SpellCooldown:
            {
                var m = evt.SpellCooldown;
                if (state.Spells.TryGetValue(m.AbilityId, out var spell))
                    spell.CooldownExpiresAtMs = serverClock.ExpiryFromRemaining(m.CooldownMs);
                break;
            }
            case ServerEvent.PayloadOneofCase.Attributes:
                // A standalone Attributes event is handled like StatsSnapshot and is also skipped
                // when stale.
                if (!isStaleViewEvent) ApplyStats(state, evt.Attributes);
                break;
            case ServerEvent.PayloadOneofCase.Animation:
            {
                var m = evt.Animation;
                // The target effect anchors to its serial when that resolves, otherwise to the
                // event's Position. A zero effect id means there is no target effect.
                if (m.TargetEffect != 0)
                {
                    var entry = BuildAnimationEntry(state, m.TargetEffect, m.TargetSerial, m.Position);
                    if (entry is not null)
                        state.ActiveAnimations.Add(entry);
                }
                // The caster effect needs both a non-zero effect and a non-zero serial, and it
                // gets no tile fallback. It is dropped when the caster is neither the own
                // character nor visible.
                if (m.CasterEffect != 0 && m.CasterSerial != 0)
                {
                    var entry = BuildAnimationEntry(state, m.CasterEffect, m.CasterSerial, position: null);
                    if (entry is not null)
                        state.ActiveAnimations.Add(entry);
                }
                break;
            }
            case ServerEvent.PayloadOneofCase.EntityBodyAnimation:
            {
                var m = evt.EntityBodyAnimation;
                // Only visible entities qualify, and only when no body animation or emote is
                // already playing on them. A new request therefore never interrupts a running one;
                // it is discarded.
                if (state.VisibleEntities.TryGetValue(m.Serial, out var entity)
                    && entity.ActiveBodyAnimation is null
                    && entity.ActiveEmote is null)
                {
                    // Emote ids are tried as a pose first, then as a frame-range emote. If neither
                    // resolves, nothing is set.
                    if (Assets.EmoteOverlayCatalog.IsEmote(m.Animation))
                    {
                        if (Assets.EmoteOverlayCatalog.TryResolvePose(m.Animation, out var pose))
                            entity.ActiveBodyAnimation = new Assets.BodyAnimationOverlay
                            {
                                Kind = pose.Kind,
                                Speed = m.Speed,
                                Repeats = pose.Repeats,
                                FrameIntervalMsOverride = pose.FrameIntervalMs,
                            };
                        else if (Assets.EmoteOverlayCatalog.TryResolve(m.Animation, out var emote))
                            entity.ActiveEmote = new Assets.EmoteOverlay
                            {
                                StartFrame = emote.StartFrame,
                                FrameCount = emote.FrameCount,
                                DurationMs = emote.DurationMs,
                                CurrentFrame = emote.StartFrame,
                            };
                    }
                    else
                        entity.ActiveBodyAnimation = new Assets.BodyAnimationOverlay
                        {
                            Kind = MapBodyAnimation(m.Animation),
                            Speed = m.Speed,
                        };
                }
                break;
            }
            case ServerEvent.PayloadOneofCase.CastingCancelled:
                // Applied even for stale events, and clears casting whichever cast was running.
                state.Casting = null;
                break;
            case ServerEvent.PayloadOneofCase.EquipmentChanged:
            {
                var m = evt.EquipmentChanged;
                // Same empty-slot rule as EquipmentSnapshot: no name and sprite 0 removes the
                // slot, and anything else replaces it.
                if (string.IsNullOrEmpty(m.Name) && m.Sprite == 0)
                    state.Equipment.Remove(m.Slot);
                else
                    state.Equipment[m.Slot] = MakeEquipmentSlot(m);
                break;
            }
            case ServerEvent.PayloadOneofCase.MapChanged:
            {
                var m = evt.MapChanged;
                // This must be computed before MapId is overwritten on the next line. Example:
                // with state MapId 12, an event with MapId 12 gives false, so visible entities
                // survive a same-map refresh; MapId 13 gives true and clears them.
                var mapSwitched = m.MapId != state.MapId;
                state.MapId = m.MapId;
                state.MapName = m.MapName;
                // Position is optional; without it the own coordinates stay where they were.
                if (m.Position is not null) { state.X = m.Position.X; state.Y = m.Position.Y; }
                // The wire lighting value is cast straight through int onto AreaLightingMode, so
                // the two enums have to share numbering.
                state.AreaLighting = (AreaLightingMode)(int)m.LightingMode;
                state.AreaWeather = ToWeatherMode(m.WeatherType);
                // The value is clamped to 1439, the last minute of a 1440-minute day. A wire value
                // of 1500 becomes 1439, while 0 through 1439 pass through unchanged. The clamp
                // also keeps the uint-to-int cast in range.
                state.TimeOfDayMinute = (int)Math.Min(m.TimeOfDayMinute, 1439u);
                state.AllowOverlayMap = !m.OverlayMapDisabled;
                // Entities are cleared only on a real map switch. DyingEntities is not touched
                // here.
                if (mapSwitched)
                    state.VisibleEntities.Clear();
                // Any open world map is closed on every MapChanged, whether the map switched or
                // not.
                state.WorldMap = null;
                break;
            }
            case ServerEvent.PayloadOneofCase.WorldMapOpened:
            {
                // Each open replaces the previous world map snapshot whole, and nodes keep the
                // server's order.
                var snapshot = new WorldMapSnapshot();
                foreach (var n in evt.WorldMapOpened.Nodes)
                    snapshot.Nodes.Add(new WorldMapNodeSnapshot
                    {
                        DestinationAreaId = n.DestinationAreaId,
                        Name = n.Name,
                        ScreenX = n.ScreenX,
                        ScreenY = n.ScreenY,
                    });
                state.WorldMap = snapshot;
                break;
            }
            case ServerEvent.PayloadOneofCase.DialogueScreen:
            {
                // Each screen replaces the current dialogue outright, whatever its conversation
                // id.
                state.Dialogue = DialogueSnapshot.FromProto(evt.DialogueScreen);
                break;
            }
            case ServerEvent.PayloadOneofCase.DialogueClose:
            {
                // A close without a conversation id closes whatever dialogue is open.
                var closeId = evt.DialogueClose.ConversationId;
                // When a dialogue is open under a different id, nothing happens, so a late close
                // for an earlier conversation leaves the newer one alone.
                if (closeId == 0 || state.Dialogue is null || state.Dialogue.ConversationId == closeId)
                    state.Dialogue = null;
                break;
            }
            case ServerEvent.PayloadOneofCase.DialogueInvite:
            {
                var inv = evt.DialogueInvite;
                // A new invite overwrites any pending one, and missing strings become empty.
                // ExpiresInMs is stored as sent, without going through the clock.
                state.DialogueInvite = new DialogueInviteSnapshot
                {
                    InviteId = inv.InviteId,
                    FromPlayer = inv.FromPlayer ?? string.Empty,
                    Subject = inv.Subject ?? string.Empty,
                    ExpiresInMs = inv.ExpiresInMs,
                };
                break;
            }
            case ServerEvent.PayloadOneofCase.DialogueInviteClosed:
            {
                // A stale close for an invite we already replaced must not clear the current one.
                if (state.DialogueInvite?.InviteId == evt.DialogueInviteClosed.InviteId)
                    state.DialogueInvite = null;
                break;
            }
        }

        return new Result(newResumeToken);
    }

    /// <summary>
    /// Makes VisibleEntities match the snapshot: every listed entity is upserted, then every other
    /// serial is removed. Example: visible {5, 9, own id} plus snapshot {9, 11} leaves {9, 11, own
    /// id}. DyingEntities is not pruned here.
    /// </summary>
    private static void ApplyViewportSnapshot(GameState state, ViewportSnapshot snapshot)
    {
        var keep = new HashSet<uint>(snapshot.Entities.Count);
        foreach (var entity in snapshot.Entities)
        {
            keep.Add(entity.Serial);
            ApplyEntityAppeared(state, entity);
        }

        // Keep only the entities the server just supplied (and the player's own character);
        // everything else is stale.
        foreach (var serial in state.VisibleEntities.Keys.ToList())
        {
            // The loop walks a ToList copy of the keys, because removing from a Dictionary while
            // enumerating its live key collection throws. The own character's serial is exempt
            // even when the snapshot omits it.
            if (!keep.Contains(serial) && serial != state.CharacterId)
                state.VisibleEntities.Remove(serial);
        }
    }

    /// <summary>
    /// Upserts one entity by serial, replacing the whole VisibleEntity object. Every field comes
    /// from the event except AppearanceOrder and the running body animation and emote, which carry
    /// over from the previous object. A missing Position puts the entity at 0,0. An unspecified
    /// curse tier or a None element is stored as null.
    /// </summary>
    private static void ApplyEntityAppeared(GameState state, EntityAppeared ea)
    {
        // A reappearing serial cancels any corpse still dissolving for it.
        state.DyingEntities.Remove(ea.Serial);

        state.VisibleEntities.TryGetValue(ea.Serial, out var previous);
        // A new serial takes the next counter value and advances it, while a known serial keeps
        // its own. Example: with the counter at 7, a new serial gets 7 and the counter becomes 8;
        // re-sending that serial later still yields 7.
        var appearanceOrder = previous?.AppearanceOrder ?? state.NextAppearanceOrder++;

        state.VisibleEntities[ea.Serial] = new VisibleEntity
        {
            Serial = ea.Serial,
            Name = ea.Name,
            X = ea.Position?.X ?? 0,
            Y = ea.Position?.Y ?? 0,
            Facing = ea.Facing,
            Type = ea.Type,
            SpriteId = ea.SpriteId,
            ItemColor = ea.Color,
            AislingDisplay = ea.Aisling,
            AppearanceOrder = appearanceOrder,
            CurseOverlayTier = ea.CurseTier != CurseTier.Unspecified ? ea.CurseTier : null,
            DefenseElementOverlay = ea.ElementOverlay != DefenseElement.None ? ea.ElementOverlay : null,
            CurrentHp = ea.CurrentHp,
            MaxHp = ea.MaxHp,
            ActiveBodyAnimation = previous?.ActiveBodyAnimation,
            ActiveEmote = previous?.ActiveEmote,
        };
    }

    /// <summary>
    /// Copies identity, map, position, facing, HP and environment into GameState and marks the
    /// session logged in. Visible entities, inventory and the other collections are left untouched.
    /// Returns the resume token, or null when it is empty.
    /// </summary>
    private static string? ApplyWorldState(GameState state, WorldState ws)
    {
        state.LoggedIn = true;
        state.CharacterId = ws.CharacterId;
        state.CharacterName = ws.CharacterName;
        state.AccountId = ws.AccountId;
        state.AccountName = ws.AccountName;
        state.MapName = ws.MapName;
        state.MapId = ws.MapId;
        if (ws.Position is not null) { state.X = ws.Position.X; state.Y = ws.Position.Y; }
        state.Facing = ws.Facing;
        // Only HP is passed, so MP and level keep whatever the last stats event set.
        SetSelfVitals(state, currentHp: ws.Hp, maxHp: ws.MaxHp);
        state.AreaLighting = (AreaLightingMode)(int)ws.LightingMode;
        state.AreaWeather = ToWeatherMode(ws.WeatherType);
        // Same 1439 clamp as in MapChanged.
        state.TimeOfDayMinute = (int)Math.Min(ws.TimeOfDayMinute, 1439u);
        state.AllowOverlayMap = !ws.OverlayMapDisabled;
        return string.IsNullOrEmpty(ws.ResumeToken) ? null : ws.ResumeToken;
    }

    /// <summary>
    /// Overwrites the fields of the existing AttributesSnapshot in place and creates it on first
    /// use, so any reference to the snapshot sees the new values.
    /// </summary>
    private static void ApplyStats(GameState state, Attributes at)
    {
        state.Attributes ??= new AttributesSnapshot();
        var snap = state.Attributes;
        snap.Barrier = at.CurrentBarrier;
        snap.OffenseElement = MapElement(at.OffenseElement);
        snap.DefenseElement = MapElement(at.DefenseElement);
        snap.Str = at.Str;
        snap.Dex = at.Dex;
        snap.Con = at.Con;
        snap.Wis = at.Wis;
        snap.Intelligence = at.Intelligence;
        snap.UnspentStatPoints = at.UnspentStatPoints;
        snap.ArmorClass = at.ArmorClass;
        snap.Damage = at.Damage;
        snap.Hit = at.Hit;
        snap.MagicResistance = at.MagicResistance;
        snap.CurrentWeight = at.CurrentWeight;
        snap.MaxWeight = at.MaxWeight;
        snap.Gold = at.Gold;
        snap.GamePoints = at.GamePoints;
        snap.BankedGold = at.BankedGold;
        snap.Lazulite = at.Lazulite;
        // A missing RaidTokens message resets the tokens to the type's default rather than keeping
        // the old counts.
        snap.RaidTokens = at.RaidTokens is null
            ? default
            : new RaidTokensSnapshot(
                at.RaidTokens.Earth,
                at.RaidTokens.Wind,
                at.RaidTokens.Fire,
                at.RaidTokens.Water,
                at.RaidTokens.Spirit);
        snap.TotalExp = at.TotalExp;
        snap.ToNextLevel = at.ToNextLevel;
        snap.SessionMonsterExp = at.SessionMonsterExp;
        snap.HasUnreadMail = at.HasUnreadMail;
        snap.IsAdmin = at.IsAdmin;
        // WideOverlayMap is stored on GameState, not on the snapshot.
        state.WideOverlayMap = at.WideOverlayMap;
        // Called after snap exists, so SetSelfVitals writes the vitals to both GameState and the
        // snapshot.
        SetSelfVitals(
            state,
            currentHp: at.CurrentHp,
            maxHp: at.MaxHp,
            currentMp: at.CurrentMp,
            maxMp: at.MaxMp,
            level: at.Level);
        // Null when the message is absent, which clears any earlier resource.
        snap.SpecializationResource = at.SpecializationResource is null
            ? null
            : new SpecializationResourceSnapshot(
                at.SpecializationResource.Kind,
                at.SpecializationResource.Value,
                at.SpecializationResource.Max);
        // Settings and stat details are optional. When absent, the previous GameSettings and
        // StatDetails are kept.
        if (at.GameSettings is not null)
            ApplyGameSettings(state, at.GameSettings);
        if (at.StatDetails is not null)
            ApplyStatDetails(snap, at.StatDetails);
    }

    /// <summary>
    /// Writes each supplied vital to GameState and mirrors it into the Attributes snapshot when one
    /// exists. A null argument leaves that vital unchanged. Example: HealthBar passes only HP, so
    /// MP and level stay as they were.
    /// </summary>
    private static void SetSelfVitals(
        GameState state,
        uint? currentHp = null,
        uint? maxHp = null,
        uint? currentMp = null,
        uint? maxMp = null,
        uint? level = null)
    {
        var attrs = state.Attributes;

        if (currentHp is { } curHp)
        {
            state.CurrentHp = curHp;
            if (attrs is not null) attrs.CurrentHp = curHp;
        }

        if (maxHp is { } mHp)
        {
            state.MaxHp = mHp;
            if (attrs is not null) attrs.MaxHp = mHp;
        }

        if (currentMp is { } curMp)
        {
            state.CurrentMp = curMp;
            if (attrs is not null) attrs.CurrentMp = curMp;
        }

        if (maxMp is { } mMp)
        {
            state.MaxMp = mMp;
            if (attrs is not null) attrs.MaxMp = mMp;
        }

        if (level is { } lv)
        {
            state.Level = lv;
            if (attrs is not null) attrs.Level = lv;
        }
    }

    /// <summary>
    /// Replaces StatDetails whole with a new object built field by field from the message, pairing
    /// each base value with its full value.
    /// </summary>
    private static void ApplyStatDetails(AttributesSnapshot snap, StatDetails d)
    {
        snap.StatDetails = new StatDetailsSnapshot
        {
            BaseStr = d.BaseStr, FullStr = d.FullStr,
            BaseInt = d.BaseInt, FullInt = d.FullInt,
            BaseWis = d.BaseWis, FullWis = d.FullWis,
            BaseCon = d.BaseCon, FullCon = d.FullCon,
            BaseDex = d.BaseDex, FullDex = d.FullDex,
            BaseArmorClass = d.BaseArmorClass, FullArmorClass = d.FullArmorClass,
            BaseMagicResist = d.BaseMagicResist, FullMagicResist = d.FullMagicResist,
            BaseDmg = d.BaseDmg, FullDmg = d.FullDmg,
            BaseHit = d.BaseHit, FullHit = d.FullHit,
            BaseRegen = d.BaseRegen, FullRegen = d.FullRegen,
            BaseHaste = d.BaseHaste, FullHaste = d.FullHaste,
            BasePhysMitigation = d.BasePhysMitigation, FullPhysMitigation = d.FullPhysMitigation,
            BaseMagicMitigation = d.BaseMagicMitigation, FullMagicMitigation = d.FullMagicMitigation,
            BaseDodge = d.BaseDodge, FullDodge = d.FullDodge,
            BaseMaxHp = d.BaseMaxHp, FullMaxHp = d.FullMaxHp,
            BaseMaxMp = d.BaseMaxMp, FullMaxMp = d.FullMaxMp,
        };
    }

    /// <summary>
    /// Replaces the settings object rather than mutating it. It is reached both from
    /// GameSettingsState events and from Attributes that carry settings.
    /// </summary>
    private static void ApplyGameSettings(GameState state, GameSettingsState gs)
    {
        state.GameSettings = new GameSettingsSnapshot
        {
            HideHelmet = gs.HideHelmet,
            ListenToWhispers = gs.ListenToWhispers,
            ListenToGroup = gs.ListenToGroup,
        };
    }

    /// <summary>
    /// Rebuilds the whole group list and sync info from the event. Members keep the server's order,
    /// and each effect's expiry goes through the clock.
    /// </summary>
    private static void ApplyGroupState(GameState state, GroupState gs, ServerClock clock)
    {
        var members = new List<GroupMemberSnapshot>(gs.Members.Count);
        foreach (var m in gs.Members)
            members.Add(new GroupMemberSnapshot
            {
                Serial = m.Serial,
                Name = m.Name,
                Class = m.Class,
                Specialization = m.Specialization,
                Level = m.Level,
                BaseLevel = m.BaseLevel,
                CurrentHp = m.CurrentHp,
                MaxHp = m.MaxHp,
                CurrentMp = m.CurrentMp,
                MaxMp = m.MaxMp,
                Barrier = m.Barrier,
                IsLeader = m.IsLeader,
                IsSelf = m.IsSelf,
                IsGhost = m.IsGhost,
                AreaName = m.AreaName,
                Effects = m.Effects.Select(e => new GroupEffectSnapshot
                {
                    IconId = e.Icon,
                    Name = e.Name,
                    IsDebuff = e.IsDebuff,
                    IsSkulled = e.IsSkulled,
                    DurationSecs = e.DurationSecs,
                    ExpiresAtMs = clock.ExpiryFromDeadline(e.ExpiresAtUnixMs),
                }).ToList(),
            });
        // The list is assigned only after every member has been built.
        state.Group = members;
        state.GroupOpen = gs.Open;
        state.GroupSync = new GroupSyncSnapshot
        {
            Synced = gs.Synced,
            Level = gs.SyncLevel,
            DesigneeSerial = gs.SyncDesigneeSerial,
            DesyncPending = gs.DesyncPending,
        };
    }

    /// <summary>
    /// Rebuilds every panel. Unknown pane kinds are skipped, as are cells without a reference. A
    /// later pane or cell with the same kind or slot overwrites an earlier one.
    /// </summary>
    private static void ApplyPanels(GameState state, PanelsSnapshot snapshot)
    {
        var rebuilt = new Dictionary<HudPanel, PanelSnapshot>();
        foreach (var pane in snapshot.Panels)
        {
            var kind = PanelKindOf(pane.Pane);
            if (kind == HudPanel.None) continue;
            var panel = new PanelSnapshot { Kind = kind, Capacity = pane.Capacity };
            foreach (var cell in pane.Cells)
            {
                if (cell.Reference is null) continue;
                var reference = RefOf(cell.Reference);
                // An emote cell with no name from the server takes its name from EmoteCatalog by
                // id. All other cells use the server's name as given.
                reference.Name = reference.Kind == HudRefKind.Emote && string.IsNullOrEmpty(cell.Name)
                    ? EmoteCatalog.NameOf(reference.Id)
                    : cell.Name;
                reference.Sprite = cell.Sprite;
                panel.Cells[cell.Slot] = reference;
            }
            // Seen-but-unplaced references are converted without names or sprites.
            foreach (var reference in pane.SeenUnplaced)
                panel.SeenUnplaced.Add(RefOf(reference));
            rebuilt[kind] = panel;
        }
        state.Panels = rebuilt;
    }

    /// <summary>
    /// Rebuilds the quest list in server order. Each InMs field is the clock-converted deadline
    /// minus the clock's NowMs, floored at 0 by Math.Max. For example, a deadline converting to
    /// 9000 with NowMs 6000 gives 3000. A deadline of 0 means none and yields null.
    /// </summary>
    private static void ApplyQuests(GameState state, QuestLog log, ServerClock clock)
    {
        var quests = new List<QuestSnapshot>(log.Quests.Count);
        foreach (var entry in log.Quests)
        {
            var quest = new QuestSnapshot
            {
                Key = entry.Key,
                Name = entry.Name,
                Summary = entry.Summary,
                Status = QuestStatusOf(entry.Status),
                Category = QuestCategoryOf(entry.Category),
                Repeatable = entry.Repeatable,
                TimesCompleted = (int)entry.TimesCompleted,
                Unavailable = entry.Unavailable,
                AvailableAtUnixMs = entry.AvailableAtUnixMs,
                AvailableInMs = entry.AvailableAtUnixMs == 0
                    ? null
                    : Math.Max(0L, (long)(clock.ExpiryFromDeadline(entry.AvailableAtUnixMs) - clock.NowMs)),
                StartedAtUnixMs = entry.StartedAtUnixMs,
                LastEndedAtUnixMs = entry.LastEndedAtUnixMs,
                ExpiresAtUnixMs = entry.ExpiresAtUnixMs,
                ExpiresInMs = entry.ExpiresAtUnixMs == 0
                    ? null
                    : Math.Max(0L, (long)(clock.ExpiryFromDeadline(entry.ExpiresAtUnixMs) - clock.NowMs)),
            };
            // Steps, rewards and items keep the server's order. Each step gets its own
            // availability countdown, computed the same way as the quest's.
            foreach (var step in entry.Steps)
                quest.Steps.Add(new QuestStepSnapshot
                {
                    Id = step.Id,
                    Description = step.Description,
                    Hint = step.Hint,
                    State = QuestStepStateOf(step.State),
                    Progress = (int)step.Progress,
                    Target = (int)step.Target,
                    Objective = step.Objective,
                    Quarry = step.Quarry,
                    Rewards = step.Rewards.Select(QuestRewardOf).ToList(),
                    Items = step.Items.Select(QuestObjectiveItemOf).ToList(),
                    AvailableAtUnixMs = step.AvailableAtUnixMs,
                    AvailableInMs = step.AvailableAtUnixMs == 0
                        ? null
                        : Math.Max(0L, (long)(clock.ExpiryFromDeadline(step.AvailableAtUnixMs) - clock.NowMs)),
                });
            // Each reward alternative becomes its own list, so RewardAlternatives is a list of
            // reward lists.
            foreach (var set in entry.RewardAlternatives)
                quest.RewardAlternatives.Add(set.Rewards.Select(QuestRewardOf).ToList());
            quests.Add(quest);
        }
        state.Quests = quests;
    }

    /// <summary>
    /// A plain copy except for the kind, which maps through QuestRewardKindOf.
    /// </summary>
    private static QuestRewardSnapshot QuestRewardOf(QuestReward reward) =>
        new()
        {
            Text = reward.Text,
            Kind = QuestRewardKindOf(reward.Kind),
            Sprite = reward.Sprite,
            Cost = reward.Cost,
        };

    /// <summary>
    /// Reference is optional and is converted with RefOf only when present.
    /// </summary>
    private static QuestObjectiveItemSnapshot QuestObjectiveItemOf(QuestObjectiveItem item) =>
        new()
        {
            Name = item.Name,
            Quantity = item.Quantity,
            Sprite = item.Sprite,
            Reference = item.Reference is null ? null : RefOf(item.Reference),
            Consumed = item.Consumed,
        };

    /// <summary>
    /// Any value not listed maps to Unspecified.
    /// </summary>
    private static QuestRewardKind QuestRewardKindOf(AlteTro.Networking.Protocol.QuestRewardKind kind) => kind switch
    {
        AlteTro.Networking.Protocol.QuestRewardKind.QuestRewardItem => QuestRewardKind.Item,
        AlteTro.Networking.Protocol.QuestRewardKind.QuestRewardOther => QuestRewardKind.Other,
        AlteTro.Networking.Protocol.QuestRewardKind.QuestRewardGold => QuestRewardKind.Gold,
        AlteTro.Networking.Protocol.QuestRewardKind.QuestRewardExperience => QuestRewardKind.Experience,
        AlteTro.Networking.Protocol.QuestRewardKind.QuestRewardHealth => QuestRewardKind.Health,
        AlteTro.Networking.Protocol.QuestRewardKind.QuestRewardMana => QuestRewardKind.Mana,
        AlteTro.Networking.Protocol.QuestRewardKind.QuestRewardLegend => QuestRewardKind.Legend,
        AlteTro.Networking.Protocol.QuestRewardKind.QuestRewardSpell => QuestRewardKind.Spell,
        AlteTro.Networking.Protocol.QuestRewardKind.QuestRewardSkill => QuestRewardKind.Skill,
        _ => QuestRewardKind.Unspecified,
    };

    /// <summary>
    /// Any value not listed maps to Unspecified.
    /// </summary>
    private static QuestEntryStatus QuestStatusOf(AlteTro.Networking.Protocol.QuestEntryStatus status) => status switch
    {
        AlteTro.Networking.Protocol.QuestEntryStatus.QuestNotStarted => QuestEntryStatus.NotStarted,
        AlteTro.Networking.Protocol.QuestEntryStatus.QuestActive => QuestEntryStatus.Active,
        AlteTro.Networking.Protocol.QuestEntryStatus.QuestCompleted => QuestEntryStatus.Completed,
        _ => QuestEntryStatus.Unspecified,
    };

    /// <summary>
    /// Any value not listed maps to Unspecified.
    /// </summary>
    private static QuestEntryCategory QuestCategoryOf(AlteTro.Networking.Protocol.QuestEntryCategory category) => category switch
    {
        AlteTro.Networking.Protocol.QuestEntryCategory.QuestMain => QuestEntryCategory.Main,
        AlteTro.Networking.Protocol.QuestEntryCategory.QuestSide => QuestEntryCategory.Side,
        AlteTro.Networking.Protocol.QuestEntryCategory.QuestRepeatable => QuestEntryCategory.Repeatable,
        _ => QuestEntryCategory.Unspecified,
    };

    /// <summary>
    /// Any value not listed maps to Unspecified.
    /// </summary>
    private static QuestStepState QuestStepStateOf(AlteTro.Networking.Protocol.QuestStepState state) => state switch
    {
        AlteTro.Networking.Protocol.QuestStepState.QuestStepLocked => QuestStepState.Locked,
        AlteTro.Networking.Protocol.QuestStepState.QuestStepActive => QuestStepState.Active,
        AlteTro.Networking.Protocol.QuestStepState.QuestStepDone => QuestStepState.Done,
        // A closed branch is distinct from Done.
        AlteTro.Networking.Protocol.QuestStepState.QuestStepExcluded => QuestStepState.Excluded,
        _ => QuestStepState.Unspecified,
    };

    /// <summary>
    /// Any other pane maps to None, which ApplyPanels skips.
    /// </summary>
    private static HudPanel PanelKindOf(AlteTro.Networking.Protocol.PanelKind pane) => pane switch
    {
        AlteTro.Networking.Protocol.PanelKind.SkillBook => HudPanel.Skills,
        AlteTro.Networking.Protocol.PanelKind.SpellBook => HudPanel.Spells,
        AlteTro.Networking.Protocol.PanelKind.Favorites => HudPanel.Favorites,
        AlteTro.Networking.Protocol.PanelKind.FavoritesCtrl => HudPanel.FavoritesCtrl,
        AlteTro.Networking.Protocol.PanelKind.FavoritesAlt => HudPanel.FavoritesAlt,
        _ => HudPanel.None,
    };

    /// <summary>
    /// Any other reference kind maps to None. Name and Sprite are left for callers such as
    /// ApplyPanels to fill in.
    /// </summary>
    private static PanelRefSnapshot RefOf(AlteTro.Networking.Protocol.PanelRef reference) => new()
    {
        Kind = reference.Kind switch
        {
            AlteTro.Networking.Protocol.PanelRefKind.Skill => HudRefKind.Skill,
            AlteTro.Networking.Protocol.PanelRefKind.Spell => HudRefKind.Spell,
            AlteTro.Networking.Protocol.PanelRefKind.Item => HudRefKind.Item,
            AlteTro.Networking.Protocol.PanelRefKind.Equipment => HudRefKind.Equipment,
            AlteTro.Networking.Protocol.PanelRefKind.Emote => HudRefKind.Emote,
            _ => HudRefKind.None,
        },
        Id = reference.Id,
    };

    /// <summary>
    /// Rebuilds the indicator list in server order, keeping only the four known data cases. Each
    /// indicator carries Id and Label plus the fields of its kind, and a timer's expiry goes
    /// through the clock.
    /// </summary>
    private static void ApplyStatusIndicators(GameState state, StatusIndicators si, ServerClock clock)
    {
        var rebuilt = new List<StatusIndicatorSnapshot>(si.Indicators.Count);
        foreach (var ind in si.Indicators)
        {
            StatusIndicatorSnapshot? snap = ind.DataCase switch
            {
                StatusIndicator.DataOneofCase.Timer => new StatusIndicatorSnapshot
                {
                    Id = ind.Id,
                    Label = ind.Label,
                    Kind = StatusIndicatorKind.Timer,
                    ExpiresAtMs = clock.ExpiryFromDeadline(ind.Timer.ExpiresAtUnixMs),
                },
                StatusIndicator.DataOneofCase.Counter => new StatusIndicatorSnapshot
                {
                    Id = ind.Id,
                    Label = ind.Label,
                    Kind = StatusIndicatorKind.Counter,
                    Value = ind.Counter.Value,
                },
                StatusIndicator.DataOneofCase.Objective => new StatusIndicatorSnapshot
                {
                    Id = ind.Id,
                    Label = ind.Label,
                    Kind = StatusIndicatorKind.Objective,
                    Current = ind.Objective.Current,
                    Max = ind.Objective.Max,
                },
                StatusIndicator.DataOneofCase.Text => new StatusIndicatorSnapshot
                {
                    Id = ind.Id,
                    Label = ind.Label,
                    Kind = StatusIndicatorKind.Text,
                    Text = ind.Text.Body,
                },
                _ => null,
            };
            // Indicators with an unset or unlisted data case produce null and are dropped.
            if (snap is not null)
                rebuilt.Add(snap);
        }
        state.StatusIndicators = rebuilt;
    }

    /// <summary>
    /// Codes outside 1 through 9, including 0, map to Element.None.
    /// </summary>
    private static Element MapElement(uint element) => element switch
    {
        1 => Element.Fire,
        2 => Element.Water,
        3 => Element.Wind,
        4 => Element.Earth,
        5 => Element.Light,
        6 => Element.Dark,
        7 => Element.Random,
        8 => Element.Neutral,
        9 => Element.Pure,
        _ => Element.None,
    };

    /// <summary>The server owns one area weather at a time, and the client mirrors it exactly.</summary>
    private static AreaWeatherMode ToWeatherMode(uint weather) =>
        weather == 1u ? AreaWeatherMode.Stormy : AreaWeatherMode.Off;

    /// <summary>
    /// Builds an overlay entry from an Animation event: entity-followed when a serial resolves
    /// to the own character or a visible entity, otherwise a static one-shot at the fallback tile.
    /// </summary>
    private static EffectAnimation? BuildAnimationEntry(
        GameState state,
        uint effectId,
        uint serial,
        Position? position)
    {
        // Serial 0 skips the lookup and goes straight to the position fallback.
        var entityTile = serial != 0 ? ResolveEntityTile(state, serial) : null;
        if (entityTile is not null)
        {
            // The entity's current tile is stored as the fallback alongside the entity anchor.
            return new EffectAnimation
            {
                EffectId = effectId,
                Anchor = EffectAnchor.OnEntity(serial),
                FallbackTileX = entityTile.Value.X,
                FallbackTileY = entityTile.Value.Y,
            };
        }

        // With no resolvable entity and no position there is nothing to anchor, so the caller adds
        // no entry.
        if (position is null)
            return null;

        return new EffectAnimation
        {
            EffectId = effectId,
            Anchor = EffectAnchor.OnTile(position.X, position.Y),
            FallbackTileX = position.X,
            FallbackTileY = position.Y,
        };
    }

    /// <summary>
    /// The own character's tile comes from GameState's X and Y, ahead of any VisibleEntities entry
    /// under the same serial.
    /// </summary>
    private static (int X, int Y)? ResolveEntityTile(GameState state, uint serial)
    {
        if (serial == state.CharacterId)
            return (state.X, state.Y);
        if (state.VisibleEntities.TryGetValue(serial, out var entity))
            return (entity.X, entity.Y);
        return null;
    }

    /// <summary>
    /// Unmapped types fall back to Assail, so an unlisted animation still plays.
    /// </summary>
    private static Assets.BodyAnimationKind MapBodyAnimation(BodyAnimationType animation) => animation switch
    {
        BodyAnimationType.Assail => Assets.BodyAnimationKind.Assail,
        BodyAnimationType.HandsUp => Assets.BodyAnimationKind.HandsUp,
        BodyAnimationType.PriestCast => Assets.BodyAnimationKind.PriestCast,
        BodyAnimationType.TwoHandAtk => Assets.BodyAnimationKind.TwoHandAtk,
        BodyAnimationType.Jump => Assets.BodyAnimationKind.Jump,
        BodyAnimationType.Kick => Assets.BodyAnimationKind.Kick,
        BodyAnimationType.Punch => Assets.BodyAnimationKind.Punch,
        BodyAnimationType.RoundHouseKick => Assets.BodyAnimationKind.RoundHouseKick,
        BodyAnimationType.Stab => Assets.BodyAnimationKind.Stab,
        BodyAnimationType.DoubleStab => Assets.BodyAnimationKind.DoubleStab,
        BodyAnimationType.WizardCast => Assets.BodyAnimationKind.WizardCast,
        BodyAnimationType.PlayNotes => Assets.BodyAnimationKind.PlayNotes,
        BodyAnimationType.Swipe => Assets.BodyAnimationKind.Swipe,
        BodyAnimationType.HeavySwipe => Assets.BodyAnimationKind.HeavySwipe,
        BodyAnimationType.JumpAttack => Assets.BodyAnimationKind.JumpAttack,
        BodyAnimationType.BowShot => Assets.BodyAnimationKind.BowShot,
        BodyAnimationType.HeavyBowShot => Assets.BodyAnimationKind.HeavyBowShot,
        BodyAnimationType.LongBowShot => Assets.BodyAnimationKind.LongBowShot,
        BodyAnimationType.Summon => Assets.BodyAnimationKind.Summon,
        _ => Assets.BodyAnimationKind.Assail,
    };

    /// <summary>
    /// Copies the previous entry's cooldown expiry onto the new slot when the same ability id
    /// exists, and returns the new slot. It works when previous is the very dictionary being
    /// written, as in SkillAdded, because the lookup finishes before the caller assigns.
    /// </summary>
    private static AbilitySlot CarryCooldown(Dictionary<uint, AbilitySlot> previous, AbilitySlot rebuilt)
    {
        if (previous.TryGetValue(rebuilt.AbilityId, out var stale))
            rebuilt.CooldownExpiresAtMs = stale.CooldownExpiresAtMs;
        return rebuilt;
    }

    /// <summary>
    /// Shared by InventorySnapshot and InventorySlotAdded, so both build identical slots from the
    /// same message type.
    /// </summary>
    private static InventorySlot MakeInventorySlot(InventorySlotAdded m) => new()
    {
        Slot = m.Slot,
        Name = m.Name,
        Count = m.Count,
        Sprite = m.Sprite,
        Description = m.Description,
        Value = m.Value,
        Stackable = m.Stackable,
        CurrentDurability = m.CurrentDurability,
        MaxDurability = m.MaxDurability,
        Color = m.Color,
        Reference = m.Reference is null ? null : RefOf(m.Reference),
    };

    /// <summary>
    /// The expiry comes from the server's Unix-ms deadline through the clock. Slots from
    /// EffectsSnapshot and from single Effect events are built the same way.
    /// </summary>
    private static StatusEffectSlot EffectSlotFrom(Effect e, ServerClock clock) => new()
    {
        IconId = e.Icon,
        Color = e.Color,
        Name = e.Name,
        DurationSecs = e.DurationSecs,
        ExpiresAtMs = clock.ExpiryFromDeadline(e.ExpiresAtUnixMs),
        LocksMovement = e.LocksMovement,
    };

    /// <summary>
    /// No cooldown expiry is set here; CarryCooldown or a later SkillCooldown event supplies it.
    /// </summary>
    private static AbilitySlot MakeSkillSlot(SkillAdded m) => new()
    {
        AbilityId = m.AbilityId,
        Name = m.Name,
        Sprite = m.Sprite,
        Description = m.Description,
        CooldownMs = m.CooldownMs,
        Lock = m.LockReason,
        RequiredLevel = m.RequiredLevel,
        StandInFor = m.StandInFor,
    };

    /// <summary>
    /// As with skills, the cooldown expiry comes from CarryCooldown or a later SpellCooldown event.
    /// </summary>
    private static AbilitySlot MakeSpellSlot(SpellAdded m) => new()
    {
        AbilityId = m.AbilityId,
        Name = m.Name,
        Sprite = m.Sprite,
        Description = m.Description,
        CastLines = m.CastLines,
        ManaCost = m.ManaCost,
        // An unset value (0) decodes as Unspecified; that's never a meaningful target,
        // so fall back to NoTarget before letting it flow into the model.
        TargetType = m.TargetType == SpellTargetType.Unspecified ? SpellTargetType.NoTarget : m.TargetType,
        PromptKind = m.PromptKind,
        Lock = m.LockReason,
        RequiredLevel = m.RequiredLevel,
        StandInFor = m.StandInFor,
    };

    /// <summary>
    /// Shared by EquipmentSnapshot and EquipmentChanged, which both apply the empty-slot test
    /// before calling it.
    /// </summary>
    private static EquipmentSlot MakeEquipmentSlot(EquipmentChanged m) => new()
    {
        Slot = m.Slot,
        Name = m.Name,
        Sprite = m.Sprite,
        Color = m.Color,
        StandInFor = m.StandInFor,
        Inert = m.Inert,
    };

}
