/*
 * Tests for the launcher's achievement search on GameViewModel and for NewsFeedParser. The search
 * filters by name or description, ignoring case, while keeping the list's sort order. The parser
 * skips a post with no title and rejects a feed with the wrong shape; each problem reports one
 * warning through a callback and never throws.
 */
using System.Text;
using AlteTro.Launcher.Observables;
using AlteTro.Launcher.Pipeline;
using AlteTro.Launcher.Utilities;
using AlteTro.Launcher.ViewModels;

namespace AlteTro.Tests.Launcher;

[Collection("Launcher")]
public class AchievementsAndNewsTests
{
    [Fact]
    public Task Achievement_search_matches_name_or_description_and_keeps_the_sort() => LauncherUi.Run(async () =>
    {
        var game = new GameViewModel(new RemoteUserProfile.UserProfile("1", "tester"), new AssembledLaunchPipeline());
        // The first load finds no achievements here and leaves the list empty.
        await LauncherUi.Until(() => !game.IsLoading);
        game.Achievements.Add(new AchievementItem { Id = 1, Name = "Dragon Slayer", Description = "Defeat the old wyrm", CurrentProgress = 1, TotalProgress = 4, DisplayOrder = 1 });
        game.Achievements.Add(new AchievementItem { Id = 2, Name = "Angler", Description = null, CurrentProgress = 3, TotalProgress = 4, DisplayOrder = 2 });
        // Angler has a null description and First Steps is completed, which covers both the null
        // case and the sort.
        game.Achievements.Add(new AchievementItem { Id = 3, Name = "First Steps", Description = "Meet the DRAGON keeper", CompletedAt = DateTime.UtcNow });

        game.AchievementSearchText = "dragon";
        // "dragon" matches entry 1 by name and entry 3 by its uppercase description, ignoring
        // case.
        await LauncherUi.Until(() => game.FilteredAchievements.Select(a => a.Id).SequenceEqual([1, 3]));

        game.AchievementSearchText = "";
        // The expected order 2, 1, 3 does not follow DisplayOrder. It puts the 3-of-4 entry before
        // the 1-of-4 one and the completed entry last, and the filtered list above kept the same
        // order.
        await LauncherUi.Until(() => game.FilteredAchievements.Select(a => a.Id).SequenceEqual([2, 1, 3]));
    });

    [Fact]
    public async Task News_feed_gives_its_posts_and_skips_one_without_a_title()
    {
        var warnings = new List<string>();
        // The middle post has no title and should be dropped with a single warning.
        var posts = await Parse("""
            {"posts":[{"title":"Patch 1.2","date":"2026-03-01","summary":"Fixes."},{"date":"2026-03-02"},{"title":"Event","date":"2026-03-05"}]}
            """, warnings);

        Assert.Equal(["Patch 1.2", "Event"], posts!.Select(p => p.Title));
        Assert.Equal(new DateTime(2026, 3, 1), posts![0].Date);
        Assert.Equal("Fixes.", NewsItem.FromPost(posts[0]).Summary);
        Assert.Single(warnings);
    }

    /// <summary>
    /// An HTML body, a "posts" value that is an object, and a root array must each give null with
    /// one warning.
    /// </summary>
    [Theory]
    [InlineData("<html>not json</html>")]
    [InlineData("""{"posts":{"title":"x"}}""")]
    [InlineData("""[{"title":"x","date":"2026-03-01"}]""")]
    public async Task Malformed_news_feed_gives_null_and_a_warning(string feed)
    {
        var warnings = new List<string>();
        Assert.Null(await Parse(feed, warnings));
        Assert.Single(warnings);
    }

    /// <summary>
    /// Feeds the JSON as UTF-8 bytes from memory and collects warnings through the list's Add
    /// method.
    /// </summary>
    private static Task<IReadOnlyList<NewsPost>?> Parse(string json, List<string> warnings) =>
        NewsFeedParser.ParseAsync(new MemoryStream(Encoding.UTF8.GetBytes(json)), warnings.Add, CancellationToken.None);
}
