/*
 * Turns a news JSON stream into a list of posts without throwing on malformed content. Invalid
 * JSON or a wrong root shape produces a warning and null. A bad post is warned about and skipped.
 * Fields that are present but not strings count as missing. Cancellation and stream errors are not
 * caught and reach the caller.
 */
using System.Text.Json;

namespace AlteTro.Launcher.Observables;

public sealed record NewsPost(string Title, DateTime Date, string Summary);

/// <summary>
/// Reads news/news.json: <c>{"posts":[{"title":"…","date":"2026-01-31","summary":"…"}]}</c>.
/// A post without a title or a valid date is skipped with a warning; a feed that is not this shape
/// gives null after a warning.
/// </summary>
public static class NewsFeedParser
{
    public static async Task<IReadOnlyList<NewsPost>?> ParseAsync(Stream stream, Action<string> warn, CancellationToken cancellationToken)
    {
        JsonDocument document;
        try
        {
            // Only JsonException is handled; an OperationCanceledException from the token
            // propagates.
            document = await JsonDocument.ParseAsync(stream, default, cancellationToken).ConfigureAwait(false);
        }
        catch (JsonException ex)
        {
            warn("News feed is not valid JSON: " + ex.Message);
            return null;
        }

        // Disposing the document returns its pooled buffers once the strings have been copied out.
        using (document)
        {
            if (document.RootElement.ValueKind != JsonValueKind.Object
                || !document.RootElement.TryGetProperty("posts", out JsonElement posts)
                || posts.ValueKind != JsonValueKind.Array)
            {
                warn("News feed has no \"posts\" array.");
                return null;
            }

            List<NewsPost> result = [];
            foreach (JsonElement post in posts.EnumerateArray())
            {
                string? title = Text(post, "title");
                if (string.IsNullOrWhiteSpace(title) || Text(post, "date") is not { } dateText
                    || !DateTime.TryParse(dateText, AppConfig.Culture, System.Globalization.DateTimeStyles.None, out DateTime date))
                {
                    warn($"News post #{result.Count + 1} skipped: it needs a title and a date.");
                    continue;
                }
                // A missing or non-string summary becomes an empty string.
                result.Add(new NewsPost(title, date, Text(post, "summary") ?? ""));
            }
            return result;
        }
    }

    /// <summary>
    /// Returns null if the post is not an object, lacks the key, or holds a non-string value such
    /// as 5 or null.
    /// </summary>
    private static string? Text(JsonElement post, string name) =>
        post.ValueKind == JsonValueKind.Object && post.TryGetProperty(name, out JsonElement value) && value.ValueKind == JsonValueKind.String
            ? value.GetString()
            : null;
}
