namespace AlteTro.Client.Core.UI;

/// <summary>The quest log section a quest is listed under.</summary>
public enum QuestBand
{
    Active,
    Available,
    Repeatable,
    Completed,
}

/// <summary>What an objective checklist row asks for.</summary>
public enum QuestChecklistKind
{
    Turnin,
    Have,
    Slay,
}
