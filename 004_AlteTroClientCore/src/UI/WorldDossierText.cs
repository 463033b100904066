using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.UI;

/// <summary>
/// What the Who Is dossier says, as pure functions over protocol values.
/// </summary>
public static class WorldDossierText
{
    /// <summary>
    /// The mastery mark as the document spells it, empty below Master.
    /// </summary>
    public static string MasteryMark(MasteryStage stage) => stage switch
    {
        MasteryStage.Master => "Master",
        MasteryStage.GrandMaster => "Grand Master",
        _ => string.Empty,
    };

    /// <summary>
    /// The identity line: class, mastery mark and level, separated by middle dots, with
    /// the mark left out when there is none.
    /// </summary>
    public static string IdentityLine(CharacterClass cls, Specialization spec, MasteryStage stage, int level)
    {
        string classDisplay = ClassDisplay.Display(cls, spec);
        string mark = MasteryMark(stage);
        // The mark and its separator are left out together, so no doubled dot appears.
        return mark.Length == 0
            ? $"{classDisplay} · Level {level}"
            : $"{classDisplay} · {mark} · Level {level}";
    }

    /// <summary>
    /// What a roster row shows after every name: class and level, without the mastery mark.
    /// </summary>
    public static string RosterTrailing(CharacterClass cls, Specialization spec, int level)
    {
        return $"{ClassDisplay.Display(cls, spec)} · {level}";
    }

    /// <summary>
    /// Where the subject stands against the viewer, relative rather than absolute, and
    /// whether it is within the viewer's range. Empty when no viewer level is known.
    /// </summary>
    public static string RelativeStanding(int? viewerLevel, int playerLevel)
    {
        // A null viewer level gives an empty string before any delta is computed.
        if (viewerLevel is not int ours) return string.Empty;

        int delta = playerLevel - ours;
        string relation = delta switch
        {
            > 1 => $"{delta} levels above you",
            1 => "1 level above you",
            0 => "The same level as you",
            -1 => "1 level below you",
            _ => $"{-delta} levels below you",
        };

        // The same verdict the roster dims rows with.
        string band = WorldListRowStyle.InRange(ours, playerLevel)
            ? "within your range"
            : "outside your range";
        return $"{relation} · {band}";
    }

    /// <summary>What the relationship earns at the foot of the document, if anything.</summary>
    public static string RelationshipLabel(bool isGameMaster, CommunityRelationship relationship)
    {
        // The game master label overrides any friend or ignored relationship.
        if (isGameMaster) return "Game master";
        return relationship switch
        {
            CommunityRelationship.Friend => "Friend",
            CommunityRelationship.Ignored => "Ignored",
            _ => string.Empty,
        };
    }
}
