using System.Text.Json.Serialization;

namespace AlteTro.Launcher.Utilities;

/// <summary>The signed-in account, fetched with the stored sign-in: GraphQL <c>query GetProfile { self { id username } }</c>.</summary>
public static class RemoteUserProfile
{
    private const string ProfileQuery = "query GetProfile { self { id username } }";

    public sealed record UserProfile(string Id, string Username);

    /// <summary>Throws <see cref="Token.RefreshTokenUnavailableException"/> when no sign-in is stored,
    /// <see cref="Token.InvalidRefreshToken"/> when the server refuses it, HttpRequestException when it can't be reached.</summary>
    public static async Task<UserProfile> FetchAsync()
    {
        // Surfaces the sign-in failures as their own exceptions before the query, which would only see a missing token.
        await Token.GetAccessTokenAsync().ConfigureAwait(false);
        var response = await GraphqlClient.QueryAsync<ProfileResponse>(ProfileQuery).ConfigureAwait(false);
        return response?.Data?.Self is { Username: { Length: > 0 } } self
            ? self
            : throw new InvalidDataException("The account service returned no profile for this sign-in.");
    }

    private sealed record ProfileResponse([property: JsonPropertyName("data")] ProfileData? Data);

    private sealed record ProfileData([property: JsonPropertyName("self")] UserProfile? Self);
}
