using System.Collections.ObjectModel;

using AlteTro.Launcher.Core;
using AlteTro.Launcher.Observables;
using AlteTro.Launcher.Services;

namespace AlteTro.Launcher.Utilities
{
	/// <summary>
	/// Fetches the news feed from <see cref="AppConfig.NewsFeedUrl"/>, parses it, and returns the
	/// post list, or <c>null</c> when the feed cannot be fetched or parsed.
	/// </summary>
	public static class NewsLoader
	{
		/// <summary>
		/// Upper bound on one news-feed request.
		/// </summary>
		private static readonly TimeSpan RequestTimeout = TimeSpan.FromSeconds(15);

		/// <summary>
		/// Downloads and parses the configured news feed.
		/// </summary>
		/// <returns>
		/// The parsed <see cref="NewsItem"/>s, or <c>null</c> (with an issue logged) when the feed
		/// cannot be fetched or parsed.
		/// </returns>
		public static async Task<ObservableCollection<NewsItem>?> LoadNewsAsync()
		{
			string                url = AppConfig.NewsFeedUrl;
			using CancellationTokenSource cts = new(RequestTimeout);

			// One token bounds the download and the parse together, so a slow stream after the
			// headers still ends within the 15 seconds; expiry surfaces as an exception and is
			// logged below.
			try
			{
				using HttpClient client = HttpClientFactory.Create(RequestTimeout);
				using Stream stream = await client.GetStreamAsync(url, cts.Token);
				IReadOnlyList<NewsPost>? posts = await NewsFeedParser.ParseAsync(stream, message => App.Logger.Log($"{message} (feed: {url})", LogLevel.Warning), cts.Token);
				// A null result means the parser already logged why through the callback, so no
				// second message is written here.
				if (posts is null)
					return null;

				ObservableCollection<NewsItem> items = [];
				foreach (NewsPost post in posts)
					items.Add(NewsItem.FromPost(post));
				return items;
			}
			catch (Exception ex)
			{
				// Every failure, including timeout, becomes null so the caller can show fallback
				// content instead of an error.
				App.Logger.Log($"Error fetching news feed from {url}: {ex.Message}", LogLevel.Error);
				return null;
			}
		}
	}
}
