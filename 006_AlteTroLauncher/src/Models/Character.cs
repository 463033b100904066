/*
 * Mutable models for one character list entry. Class, Location, Location.Name and Position may
 * each be null, so reading nested fields needs null checks. Name defaults to empty.
 */
namespace AlteTro.Launcher.Models;

/// <summary>One of the account's characters as <c>GetCharacterList</c> returns it.</summary>
public sealed class Character
{
    public string Name { get; set; } = "";
    public string? Class { get; set; }
    public int Level { get; set; }
    public CharacterLocation? Location { get; set; }
}

public sealed class CharacterLocation
{
    public string? Name { get; set; }
    public MapPosition? Position { get; set; }
}

public sealed class MapPosition
{
    public int X { get; set; }
    public int Y { get; set; }
}
