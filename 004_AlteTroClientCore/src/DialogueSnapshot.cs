/*
 * Turns a decoded DialogueScreen protocol message into a plain read model that can be serialised
 * to JSON, and makes deep copies of that model. FromProto fills the header fields (NPC, body,
 * conversation, participants, transcript). It then switches on the payload case and flattens each
 * variant's wire rows into one shared DialogueRowSnapshot shape, whose Select object carries the
 * identifier used for that row. NumberInput, TextInput and Appearance payloads go into their own
 * nested snapshots instead of Rows. Wire enums are stored by their ToString names and null wire
 * strings become empty strings. The Clone methods give a copy whose lists, rows and nested
 * snapshots can be changed without touching the source.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core;

/// <summary>One live dialogue screen, read off the wire. Plain
/// properties with <c>System.Text.Json</c> attributes only, so no
/// wire type appears on this read model.</summary>
public sealed class DialogueSnapshot
{
    /// <summary>
    /// Copied straight from the wire screen. Because it is required, every object initializer that
    /// builds a snapshot, including Clone, must set it.
    /// </summary>
    [JsonPropertyName("screenToken")]
    public required uint ScreenToken { get; init; }

    /// <summary>
    /// FromProto stores 0 here when the screen has no NPC, so 0 also stands for a missing NPC.
    /// </summary>
    [JsonPropertyName("npcSerial")]
    public required uint NpcSerial { get; init; }

    /// <summary>The NPC's printed name.</summary>
    [JsonPropertyName("npcName")]
    public required string NpcName { get; init; }

    /// <summary>The NPC's sprite id from the wire. 0 = unknown.</summary>
    [JsonPropertyName("npcSpriteId")]
    public uint NpcSpriteId { get; init; }

    /// <summary>
    /// Defaults to empty rather than null, and FromProto also maps a null wire title to empty.
    /// </summary>
    [JsonPropertyName("conversationTitle")]
    public string ConversationTitle { get; init; } = string.Empty;

    [JsonPropertyName("body")]
    public required string Body { get; init; }

    /// <summary>The wire payload variant: one of the
    /// <c>DialogueScreen.PayloadOneofCase</c> names, so a
    /// renderer can switch on it without sniffing which list is
    /// populated.</summary>
    [JsonPropertyName("kind")]
    public required string Kind { get; init; }

    /// <summary>
    /// Filled only by the list-style payloads in FromProto, which append to it after the
    /// initializer runs. It stays empty for NumberInput, TextInput, Appearance and unrecognised
    /// payloads.
    /// </summary>
    [JsonPropertyName("rows")]
    public List<DialogueRowSnapshot> Rows { get; set; } = new();

    /// <summary>
    /// Holds the wire chrome enum values as their names, in wire order.
    /// </summary>
    [JsonPropertyName("chrome")]
    public List<string> Chrome { get; set; } = new();

    /// <summary>Buy/deposit only: the screen's currency.</summary>
    [JsonPropertyName("currency")]
    public string Currency { get; set; } = "Unspecified";

    /// <summary>Deposit only: the fee per deposited item.</summary>
    [JsonPropertyName("feePerItem")]
    public uint FeePerItem { get; set; }

    /// <summary>Player picker only: which roster this is.</summary>
    [JsonPropertyName("playerScope")]
    public string PlayerScope { get; set; } = "Unspecified";

    /// <summary>Non-null only for the NumberInput payload
    /// variant: its bounds and default value.</summary>
    [JsonPropertyName("numberInput")]
    public DialogueNumberInputSnapshot? NumberInput { get; set; }

    /// <summary>Non-null only for the TextInput screen.</summary>
    [JsonPropertyName("textInput")]
    public DialogueTextInputSnapshot? TextInput { get; set; }

    /// <summary>Non-null only for the dye payload variant: one
    /// kind, its two catalogues, and the character's current
    /// style/colour marks.</summary>
    [JsonPropertyName("appearance")]
    public DialogueAppearanceSnapshot? Appearance { get; set; }

    /// <summary>The screen's conversation: its id, interaction,
    /// participants, turn holder, viewer and transcript.</summary>
    [JsonPropertyName("conversationId")]
    public ulong ConversationId { get; init; }

    /// <summary>
    /// Holds the wire interaction's enum name, or the literal "Unspecified" when a snapshot is
    /// built some other way.
    /// </summary>
    [JsonPropertyName("interaction")]
    public string Interaction { get; init; } = "Unspecified";

    [JsonPropertyName("participants")]
    public List<DialogueParticipantSnapshot> Participants { get; init; } = new();

    [JsonPropertyName("turnHolderPlayerId")]
    public uint TurnHolderPlayerId { get; init; }

    [JsonPropertyName("viewerPlayerId")]
    public uint ViewerPlayerId { get; init; }

    /// <summary>
    /// Each wire transcript line becomes one entry, in order; a null speaker or line text is stored
    /// as empty.
    /// </summary>
    [JsonPropertyName("transcript")]
    public List<TranscriptLineSnapshot> Transcript { get; init; } = new();

    /// <summary>Reads the decoded proto variant into the snapshot.
    /// An unrecognized or unset payload still yields a valid
    /// snapshot with an empty Rows list.</summary>
    public static DialogueSnapshot FromProto(DialogueScreen screen)
    {
        // The header goes in one object initializer because five properties are required, and the
        // compiler rejects a construction that leaves them out. Null-conditional chains cover a
        // missing NPC or sprite: with no NPC, the serial and sprite become 0 and the name becomes
        // empty.
        DialogueSnapshot snapshot = new()
        {
            ScreenToken = screen.ScreenToken,
            ConversationId = screen.ConversationId,
            NpcSerial = screen.Npc?.Id ?? 0,
            NpcName = screen.Npc?.Name ?? string.Empty,
            NpcSpriteId = screen.Npc?.Sprite?.Id ?? 0,
            ConversationTitle = screen.ConversationTitle ?? string.Empty,
            Body = screen.Body ?? string.Empty,
            Kind = screen.PayloadCase.ToString(),
            Chrome = screen.Chrome.Select(c => c.ToString()).ToList(),
            Interaction = screen.Interaction.ToString(),
            TurnHolderPlayerId = screen.TurnHolderPlayerId,
            ViewerPlayerId = screen.ViewerPlayerId,
            Participants = screen.Participants
                .Select(p => new DialogueParticipantSnapshot
                {
                    PlayerId = p.PlayerId,
                    Name = p.Name ?? string.Empty,
                    Role = p.Role ?? string.Empty,
                })
                .ToList(),
            Transcript = screen.Transcript
                .Select(line => new TranscriptLineSnapshot
                {
                    Speaker = line.Speaker ?? string.Empty,
                    Line = line.Line ?? string.Empty,
                    FromPlayer = line.FromPlayer,
                    Answer = line.Answer,
                })
                .ToList(),
        };
        // Only the branch for the active payload reads its sub-message. Each branch fills just its
        // own fields, and every other payload-specific property keeps its default.
        switch (screen.PayloadCase)
        {
            case DialogueScreen.PayloadOneofCase.TextChoice:
                // Each option becomes a row whose Select carries only OptionId. Serialised, a
                // select with OptionId "a" is written as {"optionId":"a"}, because null fields are
                // skipped.
                foreach (Option option in screen.TextChoice.Options)
                {
                    snapshot.Rows.Add(new DialogueRowSnapshot
                    {
                        Label = option.Label ?? string.Empty,
                        Hotkey = option.Hotkey,
                        Select = new DialogueSelectSnapshot
                        {
                            OptionId = option.Id ?? string.Empty,
                        },
                    });
                }

                break;
            case DialogueScreen.PayloadOneofCase.Buy:
                // Buy sets the currency once at screen level and copies that same value into every
                // row, so all buy rows share one currency. Sell rows instead read their currency
                // row by row.
                snapshot.Currency = screen.Buy.Currency.ToString();
                foreach (BuyRow row in screen.Buy.Items)
                {
                    // Buy rows select by item template, not by slot or instance; SelectFor gives
                    // an empty select when a row has no item.
                    DialogueRowSnapshot rowSnapshot = new()
                    {
                        Label = row.DisplayName ?? string.Empty,
                        Group = row.Group ?? string.Empty,
                        Cost = row.UnitPrice,
                        Currency = screen.Buy.Currency.ToString(),
                        StockLimit = row.StockLimit,
                        LevelRequired = row.LevelRequired,
                        Select = SelectFor(row.Item),
                    };
                    // Applied after the initializer; a null sprite leaves the row at its sprite
                    // defaults.
                    rowSnapshot.ApplySprite(row.Sprite);
                    snapshot.Rows.Add(rowSnapshot);
                }

                break;
            case DialogueScreen.PayloadOneofCase.Sell:
                // Sell rows identify the item by inventory slot and each carries its own quantity
                // and currency, so rows on one screen may differ in currency.
                foreach (SellRow row in screen.Sell.Items)
                {
                    DialogueRowSnapshot rowSnapshot = new()
                    {
                        Label = row.DisplayName ?? string.Empty,
                        Group = row.Group ?? string.Empty,
                        Quantity = row.Quantity,
                        Cost = row.UnitPrice,
                        Currency = row.Currency.ToString(),
                        Select = new DialogueSelectSnapshot
                        {
                            InventorySlot = row.InventorySlot,
                        },
                    };
                    rowSnapshot.ApplySprite(row.Sprite);
                    snapshot.Rows.Add(rowSnapshot);
                }

                break;
            case DialogueScreen.PayloadOneofCase.Deposit:
                // Deposit keeps its currency and per-item fee on the snapshot only. Its rows get
                // no Cost or Currency, so they keep 0 and "Unspecified".
                snapshot.Currency = screen.Deposit.Currency.ToString();
                snapshot.FeePerItem = screen.Deposit.FeePerItem;
                foreach (DepositRow row in screen.Deposit.Items)
                {
                    DialogueRowSnapshot rowSnapshot = new()
                    {
                        Label = row.DisplayName ?? string.Empty,
                        Group = row.Group ?? string.Empty,
                        Quantity = row.Quantity,
                        Select = new DialogueSelectSnapshot
                        {
                            InventorySlot = row.InventorySlot,
                        },
                    };
                    rowSnapshot.ApplySprite(row.Sprite);
                    snapshot.Rows.Add(rowSnapshot);
                }

                break;
            case DialogueScreen.PayloadOneofCase.Withdraw:
                // Withdraw rows are picked by InstanceId rather than by inventory slot, so their
                // select fills only that field.
                foreach (WithdrawRow row in screen.Withdraw.Items)
                {
                    DialogueRowSnapshot rowSnapshot = new()
                    {
                        Label = row.DisplayName ?? string.Empty,
                        Group = row.Group ?? string.Empty,
                        Quantity = row.Quantity,
                        Select = new DialogueSelectSnapshot
                        {
                            InstanceId = row.InstanceId,
                        },
                    };
                    rowSnapshot.ApplySprite(row.Sprite);
                    snapshot.Rows.Add(rowSnapshot);
                }

                break;
            case DialogueScreen.PayloadOneofCase.Repair:
                // Repair is the only payload that sets DurabilityPct; on every other row it stays
                // null.
                foreach (RepairRow row in screen.Repair.Items)
                {
                    DialogueRowSnapshot rowSnapshot = new()
                    {
                        Label = row.DisplayName ?? string.Empty,
                        Group = row.Group ?? string.Empty,
                        Cost = row.RepairCost,
                        Currency = row.Currency.ToString(),
                        DurabilityPct = row.DurabilityPct,
                        Select = new DialogueSelectSnapshot
                        {
                            InstanceId = row.InstanceId,
                        },
                    };
                    rowSnapshot.ApplySprite(row.Sprite);
                    snapshot.Rows.Add(rowSnapshot);
                }

                break;
            // The four learn/forget variants share AddAbilityRows because spells and skills arrive
            // as the same AbilityRow shape; only the list that is read differs.
            case DialogueScreen.PayloadOneofCase.LearnSpell:
                snapshot.AddAbilityRows(screen.LearnSpell.Spells);
                break;
            case DialogueScreen.PayloadOneofCase.ForgetSpell:
                snapshot.AddAbilityRows(screen.ForgetSpell.Spells);
                break;
            case DialogueScreen.PayloadOneofCase.LearnSkill:
                snapshot.AddAbilityRows(screen.LearnSkill.Skills);
                break;
            case DialogueScreen.PayloadOneofCase.ForgetSkill:
                snapshot.AddAbilityRows(screen.ForgetSkill.Skills);
                break;
            case DialogueScreen.PayloadOneofCase.PlayerPicker:
                // The roster scope is stored at screen level. Each player row carries a level and
                // class, and its select holds only SelectedPlayerId.
                snapshot.PlayerScope = screen.PlayerPicker.Scope.ToString();
                foreach (PlayerRow player in screen.PlayerPicker.Players)
                {
                    DialogueRowSnapshot rowSnapshot = new()
                    {
                        Label = player.Name ?? string.Empty,
                        Level = player.Level,
                        ClassName = player.ClassName ?? string.Empty,
                        Select = new DialogueSelectSnapshot
                        {
                            SelectedPlayerId = player.PlayerId,
                        },
                    };
                    rowSnapshot.ApplySprite(player.Sprite);
                    snapshot.Rows.Add(rowSnapshot);
                }

                break;
            case DialogueScreen.PayloadOneofCase.NumberInput:
                // NumberInput adds no rows. Its bounds and default are copied as given into
                // NumberInput, which stays null for every other payload.
                snapshot.NumberInput = new DialogueNumberInputSnapshot
                {
                    Min = screen.NumberInput.MinValue,
                    Max = screen.NumberInput.MaxValue,
                    Default = screen.NumberInput.DefaultValue,
                };
                break;
            case DialogueScreen.PayloadOneofCase.TextInput:
                // TextInput likewise leaves Rows empty and fills only TextInput, mapping a null
                // placeholder to empty.
                snapshot.TextInput = new DialogueTextInputSnapshot
                {
                    MaxLength = screen.TextInput.MaxLength,
                    Placeholder = screen.TextInput.Placeholder ?? string.Empty,
                    Multiline = screen.TextInput.Multiline,
                };
                break;
            case DialogueScreen.PayloadOneofCase.Appearance:
                // The dye payload carries both a style catalogue and a colour catalogue, so it
                // gets its own snapshot with two row lists instead of using Rows.
                DialogueAppearanceSnapshot appearance = new()
                {
                    Kind = screen.Appearance.Kind.ToString(),
                    CurrentStyle = screen.Appearance.CurrentStyle,
                    CurrentColor = screen.Appearance.CurrentColor,
                };
                // Style rows select by StyleId. No sprite is applied, so Sprite stays 0 and
                // SpriteKind stays "Unspecified".
                foreach (StyleOption style in screen.Appearance.Styles)
                {
                    appearance.Styles.Add(new DialogueRowSnapshot
                    {
                        Label = style.Name ?? string.Empty,
                        Group = style.Group ?? string.Empty,
                        Cost = style.Price,
                        Currency = style.Currency.ToString(),
                        Select = new DialogueSelectSnapshot
                        {
                            StyleId = style.StyleId,
                        },
                    });
                }

                foreach (ColorOption color in screen.Appearance.Colors)
                {
                    // A colour row stores its ordinal twice, as the row's Color and as the
                    // select's ColorOrdinal: ordinal 4 gives Color 4 and {"colorOrdinal":4}.
                    appearance.Colors.Add(new DialogueRowSnapshot
                    {
                        Label = color.Name ?? string.Empty,
                        Cost = color.Price,
                        Currency = color.Currency.ToString(),
                        Color = color.Ordinal,
                        Select = new DialogueSelectSnapshot
                        {
                            ColorOrdinal = color.Ordinal,
                        },
                    });
                }

                // Assigned only after both catalogues are filled, so Appearance is either null or
                // complete.
                snapshot.Appearance = appearance;
                break;
            // An unset or unrecognised payload adds nothing: Rows stays empty, and Kind still
            // holds the case name set in the header.
            default:
                break;
        }

        return snapshot;
    }

    /// <summary>
    /// Appends one row per ability to this snapshot's Rows, in input order. Each row carries
    /// description, cost, currency and level requirement, and selects by AbilityId alone.
    /// </summary>
    private void AddAbilityRows(IEnumerable<AbilityRow> rows)
    {
        foreach (AbilityRow ability in rows)
        {
            DialogueRowSnapshot rowSnapshot = new()
            {
                Label = ability.DisplayName ?? string.Empty,
                Description = ability.Description ?? string.Empty,
                Cost = ability.Cost,
                Currency = ability.Currency.ToString(),
                LevelRequired = ability.LevelRequired,
                Select = new DialogueSelectSnapshot
                {
                    AbilityId = ability.AbilityId,
                },
            };
            rowSnapshot.ApplySprite(ability.Sprite);
            Rows.Add(rowSnapshot);
        }
    }

    /// <summary>
    /// A null item reference gives a select with every field null, which serialises as an empty
    /// object. Otherwise the select holds the item kind's name and the item id.
    /// </summary>
    private static DialogueSelectSnapshot SelectFor(ItemTemplateRef? item) =>
        item is null
            ? new DialogueSelectSnapshot()
            : new DialogueSelectSnapshot
            {
                ItemKind = item.Kind.ToString(),
                ItemId = item.Id,
            };

    /// <summary>
    /// Clones rows one by one, together with their selects, and clones the nested input and
    /// appearance snapshots, so edits to the copy's rows or nested objects leave the source intact.
    /// Chrome, Participants and Transcript get new lists, so adding or removing entries in one
    /// snapshot does not change the other.
    /// </summary>
    public DialogueSnapshot Clone() =>
        new()
        {
            ScreenToken = ScreenToken,
            NpcSerial = NpcSerial,
            NpcName = NpcName,
            NpcSpriteId = NpcSpriteId,
            ConversationTitle = ConversationTitle,
            Body = Body,
            Kind = Kind,
            Rows = Rows.Select(r => r.Clone()).ToList(),
            Chrome = new List<string>(Chrome),
            Currency = Currency,
            FeePerItem = FeePerItem,
            PlayerScope = PlayerScope,
            NumberInput = NumberInput?.Clone(),
            TextInput = TextInput?.Clone(),
            Appearance = Appearance?.Clone(),
            ConversationId = ConversationId,
            Interaction = Interaction,
            Participants = new List<DialogueParticipantSnapshot>(Participants),
            TurnHolderPlayerId = TurnHolderPlayerId,
            ViewerPlayerId = ViewerPlayerId,
            Transcript = new List<TranscriptLineSnapshot>(Transcript),
        };
}

/// <summary>
/// One flattened line of any list payload. Fields that a payload does not use keep their defaults
/// (0, empty or "Unspecified"), so a renderer reads only the fields that its Kind fills.
/// </summary>
public sealed class DialogueRowSnapshot
{
    [JsonPropertyName("label")]
    public string Label { get; set; } = string.Empty;

    /// <summary>
    /// Starts as an empty select; FromProto replaces it with a select carrying the one identifier
    /// that payload uses for the row.
    /// </summary>
    [JsonPropertyName("select")]
    public DialogueSelectSnapshot Select { get; set; } = new();

    [JsonPropertyName("hotkey")]
    public uint Hotkey { get; set; }

    [JsonPropertyName("description")]
    public string Description { get; set; } = string.Empty;

    [JsonPropertyName("cost")]
    public uint Cost { get; set; }

    [JsonPropertyName("quantity")]
    public uint Quantity { get; set; }

    [JsonPropertyName("group")]
    public string Group { get; set; } = string.Empty;

    [JsonPropertyName("currency")]
    public string Currency { get; set; } = "Unspecified";

    [JsonPropertyName("levelRequired")]
    public uint LevelRequired { get; set; }

    /// <summary>
    /// Nullable because only repair rows set it: null marks a row from another payload, while 0 is
    /// a real reading.
    /// </summary>
    [JsonPropertyName("durabilityPct")]
    public uint? DurabilityPct { get; set; }

    [JsonPropertyName("stockLimit")]
    public uint StockLimit { get; set; }

    /// <summary>
    /// Set only through ApplySprite from a wire sprite; it is 0 when the row had none.
    /// </summary>
    [JsonPropertyName("sprite")]
    public uint Sprite { get; set; }

    [JsonPropertyName("spriteKind")]
    public string SpriteKind { get; set; } = "Unspecified";

    /// <summary>The sprite's colour, or the colour ordinal on a
    /// dye catalogue row.</summary>
    [JsonPropertyName("color")]
    public uint Color { get; set; }

    /// <summary>The picker row's player level (0 = not applicable).</summary>
    [JsonPropertyName("level")]
    public uint Level { get; set; }

    [JsonPropertyName("className")]
    public string ClassName { get; set; } = string.Empty;

    /// <summary>Reads a wire sprite ref into the flattened
    /// Sprite/SpriteKind/Color shape this snapshot uses. A missing
    /// sprite leaves the defaults (0 / Unspecified).</summary>
    internal void ApplySprite(SpriteRef? sprite)
    {
        // With no sprite, all three fields keep the values they already hold; they are not reset.
        if (sprite is null)
        {
            return;
        }

        Sprite = sprite.Id;
        SpriteKind = sprite.Kind.ToString();
        Color = sprite.Color;
    }

    public DialogueRowSnapshot Clone()
    {
        // MemberwiseClone copies every scalar and string field. Select is the only mutable object
        // a row holds, so it is cloned separately; otherwise the copy and the source would share
        // one select.
        DialogueRowSnapshot copy = (DialogueRowSnapshot)MemberwiseClone();
        copy.Select = Select.Clone();
        return copy;
    }
}

/// <summary>
/// Holds the identifier used to choose a row. FromProto sets one field per row, for example only
/// InventorySlot for sell and deposit and only InstanceId for withdraw and repair; it never sets
/// Chrome, NumberValue or TextValue. Each field is nullable and left out of the JSON when null, so
/// only the identifiers that are set appear.
/// </summary>
public sealed class DialogueSelectSnapshot
{
    [JsonPropertyName("chrome")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? Chrome { get; set; }

    [JsonPropertyName("optionId")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? OptionId { get; set; }

    [JsonPropertyName("abilityId")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public uint? AbilityId { get; set; }

    [JsonPropertyName("inventorySlot")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public uint? InventorySlot { get; set; }

    [JsonPropertyName("instanceId")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public ulong? InstanceId { get; set; }

    [JsonPropertyName("itemKind")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? ItemKind { get; set; }

    [JsonPropertyName("itemId")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public uint? ItemId { get; set; }

    [JsonPropertyName("numberValue")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public uint? NumberValue { get; set; }

    [JsonPropertyName("textValue")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public string? TextValue { get; set; }

    [JsonPropertyName("selectedPlayerId")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public uint? SelectedPlayerId { get; set; }

    [JsonPropertyName("styleId")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public uint? StyleId { get; set; }

    [JsonPropertyName("colorOrdinal")]
    [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public uint? ColorOrdinal { get; set; }

    /// <summary>
    /// Bundles all twelve fields into one value tuple so that Equals and GetHashCode compare the
    /// same set. A field added to the class must also be added here, or both methods will ignore
    /// it.
    /// </summary>
    private (
            string? Chrome,
            string? OptionId,
            uint? AbilityId,
            uint? InventorySlot,
            ulong? InstanceId,
            string? ItemKind,
            uint? ItemId,
            uint? NumberValue,
            string? TextValue,
            uint? SelectedPlayerId,
            uint? StyleId,
            uint? ColorOrdinal
        ) Fields =>
        (
            Chrome,
            OptionId,
            AbilityId,
            InventorySlot,
            InstanceId,
            ItemKind,
            ItemId,
            NumberValue,
            TextValue,
            SelectedPlayerId,
            StyleId,
            ColorOrdinal
        );

    /// <summary>
    /// Value equality over all twelve fields, position by position. Two selects with InventorySlot
    /// 3 and every other field null are equal; InventorySlot 3 and InstanceId 3 are not, since they
    /// sit in different tuple slots.
    /// </summary>
    public override bool Equals(object? obj) => obj is DialogueSelectSnapshot other && Fields.Equals(other.Fields);

    /// <summary>
    /// Hashes the same tuple, so selects that compare equal always give the same hash.
    /// </summary>
    public override int GetHashCode() => Fields.GetHashCode();

    /// <summary>
    /// A memberwise copy is a full copy here, because every field is a string or a nullable number.
    /// </summary>
    public DialogueSelectSnapshot Clone() => (DialogueSelectSnapshot)MemberwiseClone();
}

/// <summary>Bounds and default value for a NumberInput payload.
/// Lives under the public snapshot, so no wire type may appear
/// here.</summary>
public sealed class DialogueNumberInputSnapshot
{
    [JsonPropertyName("min")]
    public uint Min { get; set; }

    [JsonPropertyName("max")]
    public uint Max { get; set; }

    [JsonPropertyName("default")]
    public uint Default { get; set; }

    /// <summary>
    /// The class holds only numeric fields, so a memberwise copy is independent of the source.
    /// </summary>
    public DialogueNumberInputSnapshot Clone() =>
        (DialogueNumberInputSnapshot)MemberwiseClone();
}

/// <summary>Bounds and presentation for a TextInput payload:
/// its character cap, placeholder, and single/multiline flag.
/// Lives under the public snapshot, so no wire type may
/// appear here.</summary>
public sealed class DialogueTextInputSnapshot
{
    [JsonPropertyName("maxLength")]
    public uint MaxLength { get; set; }

    [JsonPropertyName("placeholder")]
    public string Placeholder { get; set; } = string.Empty;

    [JsonPropertyName("multiline")]
    public bool Multiline { get; set; }

    /// <summary>
    /// The class holds only a number, a string and a flag, so a memberwise copy is independent of
    /// the source.
    /// </summary>
    public DialogueTextInputSnapshot Clone() =>
        (DialogueTextInputSnapshot)MemberwiseClone();
}

/// <summary>The Appearance payload: which dye kind is open (style
/// vs colour), both catalogues, and the character's current
/// style and colour.</summary>
public sealed class DialogueAppearanceSnapshot
{
    /// <summary>
    /// Holds the wire dye kind's enum name; it stays "Unspecified" until FromProto sets it.
    /// </summary>
    [JsonPropertyName("kind")]
    public string Kind { get; set; } = "Unspecified";

    [JsonPropertyName("styles")]
    public List<DialogueRowSnapshot> Styles { get; set; } = new();

    [JsonPropertyName("colors")]
    public List<DialogueRowSnapshot> Colors { get; set; } = new();

    [JsonPropertyName("currentStyle")]
    public uint CurrentStyle { get; set; }

    [JsonPropertyName("currentColor")]
    public uint CurrentColor { get; set; }

    public DialogueAppearanceSnapshot Clone()
    {
        DialogueAppearanceSnapshot copy = (DialogueAppearanceSnapshot)MemberwiseClone();
        // MemberwiseClone alone would leave both copies sharing the Styles and Colors lists, so
        // each list is rebuilt from cloned rows.
        copy.Styles = Styles.Select(s => s.Clone()).ToList();
        copy.Colors = Colors.Select(c => c.Clone()).ToList();
        return copy;
    }
}
