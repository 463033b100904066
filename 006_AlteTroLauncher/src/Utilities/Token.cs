using System.Net;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using AlteTro.Launcher.Core;

namespace AlteTro.Launcher.Utilities;

/// <summary>
/// The stored refresh token (kept by <see cref="LauncherCredential"/>) and the account service's token calls.
/// Each call POSTs <c>{"refresh_token":"…"}</c>: <see cref="AppConfig.TokenRefreshUrl"/> answers
/// <c>{"access_token":"…"}</c>, <see cref="AppConfig.TokenRevokeUrl"/> any 2xx, <see cref="AppConfig.TokenRevokeAllUrl"/>
/// <c>{"revoked":n}</c>. 400 or 401 means the refresh token is no longer accepted.
/// </summary>
public static class Token
{
    /// <summary>No refresh token is stored: the player has to sign in.</summary>
    public sealed class RefreshTokenUnavailableException() : Exception("No sign-in is stored on this computer.");

    /// <summary>The account service refused the stored refresh token.</summary>
    public sealed class InvalidRefreshToken(HttpStatusCode status)
        : Exception($"The account service refused the stored sign-in ({(int)status} {status}).");

    /// <summary>Stores a freshly issued token; an unwritable store throws (UnauthorizedAccessException included).</summary>
    public static void WriteRefreshToken(string refreshToken) => LauncherCredential.Default.Write(refreshToken);

    public static void DeleteRefreshToken() => LauncherCredential.Default.Delete();

    /// <summary>A fresh access token, or null when none is stored or the stored one is refused.</summary>
    public static async Task<string?> TryGetAccessTokenAsync()
    {
        try
        {
            return await GetAccessTokenAsync().ConfigureAwait(false);
        }
        catch (Exception ex) when (ex is RefreshTokenUnavailableException or InvalidRefreshToken)
        {
            return null;
        }
    }

    /// <summary>Throws <see cref="RefreshTokenUnavailableException"/>, <see cref="InvalidRefreshToken"/> or
    /// <see cref="HttpRequestException"/> instead of returning null.</summary>
    public static async Task<string> GetAccessTokenAsync()
    {
        using var response = await PostAsync(AppConfig.TokenRefreshUrl).ConfigureAwait(false);
        var body = await response.Content.ReadFromJsonAsync<AccessTokenResponse>().ConfigureAwait(false);
        return body?.AccessToken is { Length: > 0 } token
            ? token
            : throw new HttpRequestException("The account service answered without an access token.");
    }

    /// <summary>Ends this device's session on the server and always forgets it here. False when the server
    /// did not confirm.</summary>
    public static async Task<bool> RevokeAndDeleteRefreshTokenAsync()
    {
        try
        {
            using var response = await PostAsync(AppConfig.TokenRevokeUrl).ConfigureAwait(false);
            return true;
        }
        catch (RefreshTokenUnavailableException)
        {
            return true;
        }
        catch (Exception ex)
        {
            App.Logger?.Log($"Refresh-token revocation failed: {ex.Message}", Services.LogLevel.Warning);
            return false;
        }
        finally
        {
            DeleteRefreshToken();
        }
    }

    /// <summary>Ends every session of the account; forgets the token here only once the server confirmed.
    /// Returns how many sessions the server ended.</summary>
    public static async Task<int> SignOutEverywhereAsync()
    {
        using var response = await PostAsync(AppConfig.TokenRevokeAllUrl).ConfigureAwait(false);
        var body = await response.Content.ReadFromJsonAsync<RevokeAllResponse>().ConfigureAwait(false);
        DeleteRefreshToken();
        return body?.Revoked ?? 0;
    }

    private static async Task<HttpResponseMessage> PostAsync(string url)
    {
        var refreshToken = LauncherCredential.Default.TryRead() ?? throw new RefreshTokenUnavailableException();
        using var http = HttpClientFactory.Create(TimeSpan.FromSeconds(30));
        // A sized body rather than a streamed one, which every server reads.
        var body = new StringContent(JsonSerializer.Serialize(new { refresh_token = refreshToken }), Encoding.UTF8, "application/json");
        var response = await http.PostAsync(url, body).ConfigureAwait(false);
        if (response.StatusCode is HttpStatusCode.BadRequest or HttpStatusCode.Unauthorized)
        {
            response.Dispose();
            throw new InvalidRefreshToken(response.StatusCode);
        }
        try
        {
            return response.EnsureSuccessStatusCode();
        }
        catch
        {
            response.Dispose();
            throw;
        }
    }

    private sealed record AccessTokenResponse([property: JsonPropertyName("access_token")] string? AccessToken);

    private sealed record RevokeAllResponse([property: JsonPropertyName("revoked")] int Revoked);
}
