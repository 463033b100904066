namespace AlteTro.Client.Core.UI;

/// <summary>Which standing rows a nameplate shows, and what text they carry. A row is present
/// only when it carries something: <see cref="HasGuild"/> without a name would render "« »".
/// Pure data so unit tests cover the rule without a scene tree.</summary>
public readonly record struct NameplateStandingState(
    bool HasTitle,
    string Title,
    bool HasNation,
    string Nation,
    bool HasGuild,
    string GuildLine,
    bool GuildIsTopRank,
    string GuildRank,
    bool Any);

/// <summary>Builds the status rows the selected-entity nameplate shows under a creature's name.
///
/// Kept off the nameplate control so "which rows exist and what do they read" can be pinned
/// with a test.</summary>
public static class NameplateStanding
{
    /// <param name="guildRank">Rank as text; upper-cased here so senders keep their own casing
    /// and the plate owns its own.</param>
    public static NameplateStandingState Compute(string? title, string? nation, string? guildName, string? guildRank)
    {
        var hasTitle = !string.IsNullOrEmpty(title);
        var hasNation = !string.IsNullOrEmpty(nation);
        var hasGuild = !string.IsNullOrEmpty(guildName);
        // A rank with no guild still fills GuildRank, but GuildIsTopRank stays false without a
        // guild.
        var hasGuildRank = !string.IsNullOrEmpty(guildRank);
        return new NameplateStandingState(
            hasTitle,
            title ?? string.Empty,
            hasNation,
            nation ?? string.Empty,
            hasGuild,
            hasGuild ? "« " + guildName + " »" : string.Empty,
            hasGuild && hasGuildRank,
            hasGuildRank ? guildRank!.ToUpperInvariant() : string.Empty,
            hasTitle || hasNation || hasGuild);
    }
}
