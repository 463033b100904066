using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace AlteTro.Client.Core;

/// <summary>
/// One non-inventory panel window: an explicit cell projection (slot -> payload), so the empty/filled distinction is carried
/// explicitly rather than inferred from entry order.
/// </summary>
public sealed class PanelSnapshot
{
    [JsonPropertyName("kind")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public HudPanel Kind { get; set; }

    /// <summary>Grid capacity of the panel.</summary>
    [JsonPropertyName("capacity")] public uint Capacity { get; set; }

    /// <summary>Filled slot to payload entries.</summary>
    [JsonPropertyName("cells")] public Dictionary<uint, PanelRefSnapshot> Cells { get; set; } = new();

    /// <summary>Payloads that have no displayable slot.</summary>
    [JsonPropertyName("seenUnplaced")] public List<PanelRefSnapshot> SeenUnplaced { get; set; } = new();

    /// <summary>The first slot whose payload matches the reference, or 0 when no cell matches.</summary>
    public uint SlotOf(PanelRefSnapshot reference)
        => Cells.FirstOrDefault(kv => kv.Value.Matches(reference.Kind, reference.Id)).Key;

    public PanelSnapshot Clone() => new()
    {
        Kind = Kind,
        Capacity = Capacity,
        Cells = Cells.ToDictionary(kv => kv.Key, kv => kv.Value.Clone()),
        SeenUnplaced = SeenUnplaced.Select(r => r.Clone()).ToList(),
    };
}

/// <summary>One reward display row of a quest step.</summary>
public sealed class QuestRewardSnapshot
{
    [JsonPropertyName("text")] public required string Text { get; init; }
    [JsonPropertyName("kind")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public required QuestRewardKind Kind { get; init; }
    /// <summary>The display sprite of the row; 0 when none is known.</summary>
    [JsonPropertyName("sprite")] public uint Sprite { get; init; }
    /// <summary>True on the cost row.</summary>
    [JsonPropertyName("cost")] public bool Cost { get; init; }

    /// <summary>True for the reward kinds that carry a sprite.</summary>
    [JsonIgnore] public bool HasSprite => Kind is QuestRewardKind.Item or QuestRewardKind.Cost or QuestRewardKind.OneTime or QuestRewardKind.Stipend;

    /// <summary>
    /// A shallow copy is enough because every field is a string, enum, number or bool.
    /// </summary>
    public QuestRewardSnapshot Clone() => (QuestRewardSnapshot)MemberwiseClone();
}

/// <summary>One item row of a step objective; Reference is optional.</summary>
public sealed class QuestObjectiveItemSnapshot
{
    [JsonPropertyName("name")] public required string Name { get; init; }
    [JsonPropertyName("quantity")] public required uint Quantity { get; init; }
    [JsonPropertyName("sprite")] public uint Sprite { get; init; }
    [JsonPropertyName("reference")] public PanelRefSnapshot? Reference { get; set; }
    [JsonPropertyName("consumed")] public bool Consumed { get; init; }

    public QuestObjectiveItemSnapshot Clone()
    {
        var clone = (QuestObjectiveItemSnapshot)MemberwiseClone();
        // Reference is settable and mutable, so it is cloned, not shared with the original.
        clone.Reference = Reference?.Clone();
        return clone;
    }
}

/// <summary>One row of the quest tracker.</summary>
public sealed class QuestStepSnapshot
{
    [JsonPropertyName("id")] public required string Id { get; init; }
    [JsonPropertyName("description")] public required string Description { get; init; }
    /// <summary>Optional detail line under the description.</summary>
    [JsonPropertyName("hint")] public string Hint { get; init; } = string.Empty;
    [JsonPropertyName("state")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public required QuestStepState State { get; init; }
    [JsonPropertyName("progress")] public int Progress { get; init; }
    /// <summary>0 = a notification step with no count; > 0 = "(progress/target)".</summary>
    [JsonPropertyName("target")] public int Target { get; init; }

    /// <summary>A countable step: renders with a "(progress/target)" suffix. Notification steps (Target &lt;= 0) render the bare
    /// description.</summary>
    [JsonIgnore] public bool Counting => Target > 0;

    [JsonPropertyName("availableAtUnixMs")] public ulong AvailableAtUnixMs { get; init; }

    /// <summary>Omitted from JSON when null.</summary>
    [JsonPropertyName("availableInMs")] [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public long? AvailableInMs { get; init; }

    [JsonPropertyName("items")] public List<QuestObjectiveItemSnapshot> Items { get; init; } = new();

    [JsonPropertyName("objective")] public string Objective { get; init; } = string.Empty;

    [JsonPropertyName("quarry")] public string Quarry { get; init; } = string.Empty;

    [JsonPropertyName("rewards")] public List<QuestRewardSnapshot> Rewards { get; init; } = new();

    /// <summary>
    /// Rewards and Items are cloned one by one, so the copy shares no list or entry with this step.
    /// </summary>
    public QuestStepSnapshot Clone() => new()
    {
        Id = Id,
        Description = Description,
        Hint = Hint,
        State = State,
        Progress = Progress,
        Target = Target,
        AvailableAtUnixMs = AvailableAtUnixMs,
        AvailableInMs = AvailableInMs,
        Objective = Objective,
        Quarry = Quarry,
        Rewards = Rewards.Select(reward => reward.Clone()).ToList(),
        Items = Items.Select(item => item.Clone()).ToList(),
    };
}

/// <summary>The whole tracker entry of one quest: its steps with live states.</summary>
public sealed class QuestSnapshot
{
    [JsonPropertyName("key")] public required string Key { get; init; }
    [JsonPropertyName("name")] public required string Name { get; init; }
    [JsonPropertyName("summary")] public string Summary { get; init; } = string.Empty;
    [JsonPropertyName("status")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public required QuestEntryStatus Status { get; init; }
    [JsonPropertyName("category")]
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public required QuestEntryCategory Category { get; init; }
    [JsonPropertyName("repeatable")] public bool Repeatable { get; init; }
    [JsonPropertyName("timesCompleted")] public int TimesCompleted { get; init; }
    [JsonPropertyName("availableAtUnixMs")] public ulong AvailableAtUnixMs { get; init; }

    /// <summary>Omitted from JSON when null.</summary>
    [JsonPropertyName("availableInMs")] [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public long? AvailableInMs { get; init; }

    [JsonPropertyName("startedAtUnixMs")] public ulong StartedAtUnixMs { get; init; }
    [JsonPropertyName("lastEndedAtUnixMs")] public ulong LastEndedAtUnixMs { get; init; }
    [JsonPropertyName("expiresAtUnixMs")] public ulong ExpiresAtUnixMs { get; init; }
    /// <summary>Omitted from JSON when null.</summary>
    [JsonPropertyName("expiresInMs")] [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingNull)]
    public long? ExpiresInMs { get; init; }

    [JsonPropertyName("steps")] public List<QuestStepSnapshot> Steps { get; init; } = new();

    /// <summary>The first active step, or null when none is active.</summary>
    [JsonIgnore] public QuestStepSnapshot? ActiveStep => Steps.Find(step => step.State == QuestStepState.Active);

    [JsonPropertyName("unavailable")] public string Unavailable { get; init; } = string.Empty;

    [JsonPropertyName("rewardAlternatives")] public List<List<QuestRewardSnapshot>> RewardAlternatives { get; init; } = new();

    public QuestSnapshot Clone() => new()
    {
        Key = Key,
        Name = Name,
        Summary = Summary,
        Status = Status,
        Category = Category,
        Repeatable = Repeatable,
        TimesCompleted = TimesCompleted,
        Unavailable = Unavailable,
        AvailableAtUnixMs = AvailableAtUnixMs,
        AvailableInMs = AvailableInMs,
        StartedAtUnixMs = StartedAtUnixMs,
        LastEndedAtUnixMs = LastEndedAtUnixMs,
        ExpiresAtUnixMs = ExpiresAtUnixMs,
        ExpiresInMs = ExpiresInMs,
        Steps = Steps.Select(step => step.Clone()).ToList(),
        RewardAlternatives = RewardAlternatives.Select(arm => arm.Select(reward => reward.Clone()).ToList()).ToList(),
    };
}
