using AlteTro.Launcher.Models;

namespace AlteTro.Launcher.Observables;

/// <summary>A character row of the characters tab.</summary>
public sealed class CharacterItem
{
    public string Name { get; init; } = "";
    public int Level { get; init; }
    /// <summary>Where the character stands now (the location's name).</summary>
    public string ServerName { get; init; } = "";
    public CharacterDetails Details { get; init; } = new("");

    public sealed record CharacterDetails(string ClassName);

    /// <summary>Null for a character without a name, which the list leaves out.</summary>
    public static CharacterItem? FromModel(Character model) =>
        string.IsNullOrWhiteSpace(model.Name)
            ? null
            : new CharacterItem
            {
                Name = model.Name,
                Level = model.Level,
                ServerName = model.Location?.Name ?? "",
                Details = new CharacterDetails(model.Class ?? ""),
            };
}
