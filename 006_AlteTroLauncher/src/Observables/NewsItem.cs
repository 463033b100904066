namespace AlteTro.Launcher.Observables;

/// <summary>A news post as the characters tab lists it.</summary>
public sealed class NewsItem
{
    public string Title { get; init; } = "";
    public DateTime Date { get; init; }
    public string Summary { get; init; } = "";

    public static NewsItem FromPost(NewsPost post) => new() { Title = post.Title, Date = post.Date, Summary = post.Summary };
}
