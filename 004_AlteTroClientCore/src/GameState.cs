/*
 * Holds one point-in-time view of the client's game state and serializes it to JSON under fixed
 * camelCase property names. Display-only data such as dying entities and running animations is
 * excluded from the JSON. The chat log is kept bounded through AppendChat. Clone builds an
 * independent copy by copying the scalar values and rebuilding each collection, calling each
 * element's own Clone. MovementLocked is not stored; it is recomputed from ActiveEffects every
 * time it is read.
 */
using AlteTro.Networking.Protocol;
using System.Text.Json.Serialization;

namespace AlteTro.Client.Core;

/// <summary>
/// The agent-exposed view of the game's state at one moment, in
/// machine-readable form.
///
/// <para>Status-IO-shaped fields (HP/MP/level) come from <c>HpMpInfoMessage</c>.
/// Readers should treat zero/empty as "not yet known" rather than
/// "definitely zero".</para>
/// </summary>
public sealed class GameState
{
    /// <summary>
    /// Cap that AppendChat enforces: after any append, the log keeps at most this many entries,
    /// always the newest ones.
    /// </summary>
    public const int MaxChatLogEntries = 100;


    [JsonPropertyName("connected")]
    public bool Connected { get; set; }

    [JsonPropertyName("loggedIn")]
    public bool LoggedIn { get; set; }

    [JsonPropertyName("characterId")]
    public uint CharacterId { get; set; }

    [JsonPropertyName("characterName")]
    public string CharacterName { get; set; } = "";

    [JsonPropertyName("accountId")]
    public ulong AccountId { get; set; }

    [JsonPropertyName("accountName")]
    public string AccountName { get; set; } = "";

    [JsonPropertyName("mapName")]
    public string MapName { get; set; } = "";

    [JsonPropertyName("mapId")]
    public uint MapId { get; set; }

    [JsonPropertyName("x")]
    public int X { get; set; }

    [JsonPropertyName("y")]
    public int Y { get; set; }

    /// <summary>
    /// JsonStringEnumConverter writes the enum member's name as a string instead of its numeric
    /// value, and reads it back the same way.
    /// </summary>
    [JsonPropertyName("facing")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public AlteTro.Networking.Protocol.Direction Facing { get; set; }

    [JsonPropertyName("currentHp")]
    public uint CurrentHp { get; set; }

    [JsonPropertyName("maxHp")]
    public uint MaxHp { get; set; }

    [JsonPropertyName("currentMp")]
    public uint CurrentMp { get; set; }

    [JsonPropertyName("maxMp")]
    public uint MaxMp { get; set; }

    [JsonPropertyName("level")]
    public uint Level { get; set; }

    /// <summary>
    /// Add entries through AppendChat so the cap holds; adding to the list directly or assigning a
    /// new list skips the trimming until the next AppendChat call.
    /// </summary>
    [JsonPropertyName("chatLog")]
    public List<ChatMessage> ChatLog { get; set; } = new();

    /// <summary>
    /// System.Text.Json writes the uint keys as JSON property-name strings, so this appears as an
    /// object rather than an array.
    /// </summary>
    [JsonPropertyName("visibleEntities")]
    public Dictionary<uint, VisibleEntity> VisibleEntities { get; set; } = new();

    /// <summary>
    /// Entities whose <c>RemoveEntity</c> has arrived but whose fade/burst
    /// animation hasn't finished. Display-only.
    /// </summary>
    [JsonIgnore]
    public Dictionary<uint, DyingEntity> DyingEntities { get; set; } = new();

    /// <summary>
    /// Status effects the character is currently under, keyed by effect id.
    /// </summary>
    [JsonPropertyName("activeEffects")]
    public Dictionary<uint, StatusEffectSlot> ActiveEffects { get; set; } = new();

    /// <summary>
    /// Excluded from JSON output, but Clone copies it, so a cloned state continues from the same
    /// counter value.
    /// </summary>
    [JsonIgnore]
    public long NextAppearanceOrder { get; set; }

    /// <summary>
    /// Excluded from JSON, yet Clone copies it element by element through each animation's Clone.
    /// </summary>
    [JsonIgnore]
    public List<EffectAnimation> ActiveAnimations { get; set; } = new();

    [JsonPropertyName("wideOverlayMap")]
    public bool WideOverlayMap { get; set; }

    [JsonPropertyName("groupOpen")]
    public bool GroupOpen { get; set; }

    /// <summary>Group roster entries. Empty when not grouped.</summary>
    [JsonPropertyName("group")]
    public List<GroupMemberSnapshot> Group { get; set; } = new();

    /// <summary>
    /// Starts as a non-null instance, and Clone calls GroupSync.Clone() with no null check, so this
    /// property must never be set to null.
    /// </summary>
    [JsonPropertyName("groupSync")]
    public GroupSyncSnapshot GroupSync { get; set; } = new();

    /// <summary>
    /// Like GroupSync, Clone calls Clone() on this without a null check, so it must stay non-null.
    /// </summary>
    [JsonPropertyName("gameSettings")]
    public GameSettingsSnapshot GameSettings { get; set; } = new();

    /// <summary>
    /// Serialized by enum name through JsonStringEnumConverter, the same as AreaWeather below.
    /// </summary>
    [JsonPropertyName("areaLighting")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public AreaLightingMode AreaLighting { get; set; }

    [JsonPropertyName("areaWeather")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public AreaWeatherMode AreaWeather { get; set; }

    /// <summary>Minutes since midnight, range 0..1439.</summary>
    [JsonPropertyName("timeOfDayMinute")]
    public int TimeOfDayMinute { get; set; }

    /// <summary>
    /// This field, the two that follow and DisconnectReason are omitted from the JSON while they
    /// hold null, their default, so they appear only once something sets them.
    /// </summary>
    [JsonPropertyName("outdatedClientReported")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public string? OutdatedClientReported { get; set; }

    [JsonPropertyName("outdatedClientExpected")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public string? OutdatedClientExpected { get; set; }

    [JsonPropertyName("outdatedClientMessage")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public string? OutdatedClientMessage { get; set; }

    [JsonPropertyName("disconnectReason")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
    public string? DisconnectReason { get; set; }

    /// <summary>
    /// Attribute snapshot. Null until the first message lands.
    /// </summary>
    [JsonPropertyName("attributes")]
    public AttributesSnapshot? Attributes { get; set; }

    /// <summary>
    /// Clone rebuilds this dictionary with the same keys and a cloned value for each slot, as it
    /// does for Spells, Equipment and Inventory.
    /// </summary>
    [JsonPropertyName("skills")]
    public Dictionary<uint, AbilitySlot> Skills { get; set; } = new();

    /// <summary>
    /// Spells the player currently knows.
    /// </summary>
    [JsonPropertyName("spells")]
    public Dictionary<uint, AbilitySlot> Spells { get; set; } = new();


    /// <summary>
    /// Has no setter, so it is computed on every read and cannot be assigned. It is true if at
    /// least one active effect locks movement and false when ActiveEffects is empty. Clone does not
    /// copy it, but a clone returns the same value because it receives a copy of ActiveEffects.
    /// </summary>
    [JsonPropertyName("movementLocked")]
    public bool MovementLocked { get => ActiveEffects.Values.Any(e => e.LocksMovement); }

    /// <summary>
    /// In-progress cast; null when nothing is casting.
    /// </summary>
    [JsonPropertyName("casting")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public CastingState? Casting { get; set; }

    /// <summary>
    /// The player's equipment slots. Absence of a slot means the
    /// player has nothing equipped there.
    /// </summary>
    [JsonPropertyName("equipment")]
    public Dictionary<uint, EquipmentSlot> Equipment { get; set; } = new();


    /// <summary>
    /// Player's character inventory, keyed by slot id.
    /// </summary>
    [JsonPropertyName("inventory")]
    public Dictionary<uint, InventorySlot> Inventory { get; set; } = new();

    /// <summary>
    /// Defaults to true, unlike the other flags, so a freshly created state allows the overlay map
    /// until something turns it off.
    /// </summary>
    [JsonPropertyName("allowOverlayMap")]
    public bool AllowOverlayMap { get; set; } = true;

    /// <summary>
    /// Has no JsonPropertyName, so its JSON name is the property name unless the serializer options
    /// apply a naming policy; Dialogue and DialogueInvite are the same.
    /// </summary>
    public WorldMapSnapshot? WorldMap { get; set; }

    public DialogueSnapshot? Dialogue { get; set; }

    /// <summary>
    /// Clone assigns this reference directly instead of cloning it, so the original and the copy
    /// share one DialogueInvite object.
    /// </summary>
    public DialogueInviteSnapshot? DialogueInvite { get; set; }

    [JsonPropertyName("statusIndicators")]
    public List<StatusIndicatorSnapshot> StatusIndicators { get; set; } = new();

    [JsonPropertyName("panels")]
    public Dictionary<HudPanel, PanelSnapshot> Panels { get; set; } = new();

    /// <summary>Quest list. <c>null</c> indicates "not yet pushed".</summary>
    [JsonPropertyName("quests")]
    public List<QuestSnapshot>? Quests { get; set; }

    /// <summary>Appends a chat message, dropping the oldest entries beyond
    /// <see cref="MaxChatLogEntries"/>.</summary>
    public void AppendChat(ChatMessage message)
    {
        // The entry is appended first and trimmed afterwards, so the new message is always kept
        // and the oldest entries are the ones dropped.
        ChatLog.Add(message);
        // The check runs after every append. With 100 entries, the count reaches 101 and one entry
        // is removed, so the list returns to 100.
        if (ChatLog.Count > MaxChatLogEntries)
        {
            // Removes the surplus from the front of the list in one call. For example, if the log
            // was assigned 150 entries, the next append makes 151 and removes the first 51,
            // leaving the newest 100.
            ChatLog.RemoveRange(0, ChatLog.Count - MaxChatLogEntries);
        }
    }

    /// <summary>Clones this instance, deep-cloning every tracked collection.</summary>
    public GameState Clone() => new()
    {
        Connected = Connected,
        LoggedIn = LoggedIn,
        CharacterId = CharacterId,
        CharacterName = CharacterName,
        AccountId = AccountId,
        AccountName = AccountName,
        MapName = MapName,
        MapId = MapId,
        X = X,
        Y = Y,
        Facing = Facing,
        CurrentHp = CurrentHp,
        MaxHp = MaxHp,
        CurrentMp = CurrentMp,
        MaxMp = MaxMp,
        Level = Level,
        DisconnectReason = DisconnectReason,
        OutdatedClientReported = OutdatedClientReported,
        OutdatedClientExpected = OutdatedClientExpected,
        OutdatedClientMessage = OutdatedClientMessage,
        ChatLog = new List<ChatMessage>(ChatLog),
        NextAppearanceOrder = NextAppearanceOrder,
        VisibleEntities = VisibleEntities.ToDictionary(kv => kv.Key, kv => kv.Value.Clone()),
        DyingEntities = DyingEntities.ToDictionary(kv => kv.Key, kv => kv.Value.Clone()),
        ActiveEffects = ActiveEffects.ToDictionary(kv => kv.Key, kv => kv.Value.Clone()),
        Inventory = Inventory.ToDictionary(kv => kv.Key, kv => kv.Value.Clone()),
        Skills = Skills.ToDictionary(kv => kv.Key, kv => kv.Value.Clone()),
        Spells = Spells.ToDictionary(kv => kv.Key, kv => kv.Value.Clone()),
        Equipment = Equipment.ToDictionary(kv => kv.Key, kv => kv.Value.Clone()),
        Casting = Casting?.Clone(),
        Attributes = Attributes?.Clone(),
        AreaLighting = AreaLighting,
        AreaWeather = AreaWeather,
        TimeOfDayMinute = TimeOfDayMinute,
        AllowOverlayMap = AllowOverlayMap,
        WideOverlayMap = WideOverlayMap,
        Group = Group.Select(m => m.Clone()).ToList(),
        GroupOpen = GroupOpen,
        GroupSync = GroupSync.Clone(),
        GameSettings = GameSettings.Clone(),
        ActiveAnimations = ActiveAnimations.Select(a => a.Clone()).ToList(),
        WorldMap = WorldMap?.Clone(),
        Dialogue = Dialogue?.Clone(),
        DialogueInvite = DialogueInvite,
        StatusIndicators = StatusIndicators.Select(s => s.Clone()).ToList(),
        Panels = Panels.ToDictionary(kv => kv.Key, kv => kv.Value.Clone()),
        Quests = Quests?.Select(quest => quest.Clone()).ToList(),
    };
}
