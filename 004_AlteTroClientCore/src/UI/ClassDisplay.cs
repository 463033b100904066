using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.UI;

/// <summary>
/// The display name of a character's current stage: the core class, or the specialization once
/// chosen.
/// </summary>
public static class ClassDisplay
{
    /// <summary>Display name of a core class ("Warrior", not "warrior").</summary>
    public static string ClassName(CharacterClass cls) => cls switch
    {
        CharacterClass.Peasant => "Peasant",
        CharacterClass.Warrior => "Warrior",
        CharacterClass.Rogue => "Rogue",
        CharacterClass.Wizard => "Wizard",
        CharacterClass.Priest => "Priest",
        CharacterClass.Monk => "Monk",
        _ => "",
    };

    /// <summary>Display name of a specialization ("Rune Weaver", "Geomancer").</summary>
    public static string SpecializationName(Specialization spec) => spec switch
    {
        Specialization.Berserker => "Berserker",
        Specialization.DivineKnight => "Divine Knight",
        Specialization.Assassin => "Assassin",
        Specialization.Trickster => "Trickster",
        Specialization.RuneWeaver => "Rune Weaver",
        Specialization.Martialist => "Martialist",
        Specialization.Shaman => "Shaman",
        Specialization.Seer => "Seer",
        Specialization.Witch => "Witch",
        Specialization.Geomancer => "Geomancer",
        Specialization.Cleric => "Cleric",
        _ => "",
    };

    /// <summary>
    /// A character's current class for display: its specialization once chosen, else its core
    /// class.
    /// </summary>
    public static string Display(CharacterClass cls, Specialization spec) =>
        spec != Specialization.None ? SpecializationName(spec) : ClassName(cls);
}
