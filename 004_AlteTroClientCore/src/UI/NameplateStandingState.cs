/*
 * Immutable nameplate state that pairs the title, nation, guild name and guild rank texts each
 * with its own visibility flag, plus a divider flag.
 */
namespace AlteTro.Client.Core.UI;

public readonly record struct NameplateStandingState(
    bool TitleVisible,
    string TitleText,
    bool NationVisible,
    string NationText,
    bool GuildVisible,
    string GuildNameText,
    bool GuildRankVisible,
    string GuildRankText,
    bool DividerVisible);
