using System.Collections.Generic;

namespace AlteTro.Client.Core.UI;

/***
One footprint dimension beyond the name: a stat the ability requires,
its requirement, and, for a learned ability, the character's rating.
***/
public sealed record AbilityStatCell(string Value, bool Required, bool Met);
/// <summary>
/// One prerequisite capsule of an unlearned ability's prerequisite tree: the label shown on it and
/// whether the character meets it.
/// </summary>
public sealed record AbilityRequirementChip(string Label, bool Met);
/***
One row of the ability panel's bottom half: a learned ability's own
snapshot of its stat requirements, or an unlearned ability's
prerequisite tree.
***/
public sealed record AbilityRowDisplay(
    bool Learned,
    IReadOnlyList<AbilityStatCell> StatCells,
    IReadOnlyList<AbilityRequirementChip> Prerequisites);
