using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.UI;

/// <summary>
/// Folds a <see cref="LearnableAbility"/>'s requirements and the player's live
/// state into the pure markup for one ability row.
///
/// Plain, no ImGui context, no platform service, the same contract as
/// <see cref="CarryLoad"/>, so it runs headless.
/// </summary>
public static class AbilityRequirementDisplay
{
    /// <summary>
    /// Milestone band for a spell or a skill's <see cref="AbilityStage"/>.
    /// Skills carry a Master/Grand Master mark on <see cref="AbilityStage"/>;
    /// otherwise the required level picks a circle (up to 10, 40, 70, 96,
    /// and above 96).
    /// </summary>
    public static string MilestoneLabel(uint requiredLevel, AbilityStage stage) => stage switch
    {
        AbilityStage.Master => "Master",
        AbilityStage.GrandMaster => "Grand Master",
        _ => requiredLevel switch
        {
            <= 10 => "Circle 1",
            <= 40 => "Circle 2",
            <= 70 => "Circle 3",
            <= 96 => "Circle 4",
            _ => "Circle 5",
        },
    };

    /// <summary>
    /// Names the player has already learned, by kind: the catalog's own
    /// <see cref="LearnableAbility.Learned"/> flag plus any extra names the
    /// caller folds in from state kept elsewhere (e.g. the trainer's
    /// known-skill/spell lists).
    /// </summary>
    public static (IReadOnlySet<string> KnownSkills, IReadOnlySet<string> KnownSpells) LearnedNames(
        IEnumerable<LearnableAbility> catalog,
        IEnumerable<string>? knownSkillNames = null,
        IEnumerable<string>? knownSpellNames = null)
    {
        // Both sets ignore case, so a catalog name and a trainer-list name that differ only in
        // casing count once, and lookups made later in Compute match either spelling.
        var skills = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var spells = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var ability in catalog)
        {
            // Unlearned catalog entries add nothing. Abilities of any kind other than Skill or
            // Spell are dropped even when learned.
            if (!ability.Learned)
            {
                continue;
            }
            if (ability.Kind == AbilityKind.Skill)
            {
                skills.Add(ability.Name);
            }
            else if (ability.Kind == AbilityKind.Spell)
            {
                spells.Add(ability.Name);
            }
        }
        // A null extra list is treated as empty. Duplicates here are harmless because HashSet.Add
        // ignores them.
        foreach (var name in knownSkillNames ?? Enumerable.Empty<string>())
        {
            skills.Add(name);
        }
        foreach (var name in knownSpellNames ?? Enumerable.Empty<string>())
        {
            spells.Add(name);
        }
        return (skills, spells);
    }

    /// <summary>
    /// A null attributes snapshot leaves every stat rule with a nonzero requirement unmet. Chips
    /// list required skills first and then spells, each in catalog order.
    /// </summary>
    public static AbilityRowDisplay Compute(
        LearnableAbility ability,
        AttributesSnapshot? attributes,
        IReadOnlySet<string> learnedSkills,
        IReadOnlySet<string> learnedSpells)
    {
        // The cell order is fixed as Str, Int, Wis, Con, Dex, and the row markup reads it by
        // position.
        var stats = new[]
        {
            StatCell(ability.RequiredStr, attributes?.Str),
            StatCell(ability.RequiredInt, attributes?.Intelligence),
            StatCell(ability.RequiredWis, attributes?.Wis),
            StatCell(ability.RequiredCon, attributes?.Con),
            StatCell(ability.RequiredDex, attributes?.Dex),
        };

        var chips = new List<AbilityRequirementChip>();
        foreach (var skill in ability.RequiredSkills)
        {
            // The chip is met only if the name is in the matching kind's set. A skill name found
            // only in the spell set does not count.
            chips.Add(new AbilityRequirementChip(skill, learnedSkills.Contains(skill)));
        }
        foreach (var spell in ability.RequiredSpells)
        {
            chips.Add(new AbilityRequirementChip(spell, learnedSpells.Contains(spell)));
        }

        return new AbilityRowDisplay(ability.Learned, stats, chips);
    }

    private static AbilityStatCell StatCell(uint required, uint? current)
    {
        // A requirement of zero means no rule: the cell is blank and counts as met whatever the
        // attributes are.
        if (required == 0)
        {
            return new AbilityStatCell(string.Empty, Required: false, Met: true);
        }
        // A lifted comparison with a null current yields false, so the rule reads unmet, not met.
        return new AbilityStatCell(required.ToString(), Required: true, Met: current >= required);
    }
}
