using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace AlteTro.ContentManifest;

/// <summary>
/// The release description served as <see cref="ContentChannelPaths.ReleaseManifestFileName"/>:
/// <c>{"signed": {version, releaseVersion, contentVersion, client, content}, "signature": "&lt;base64&gt;"}</c>.
/// The signature is ECDSA P-256 with SHA-256, DER-encoded (RFC 3279, as OpenSSL writes it), over
/// exactly the UTF-8 bytes of the "signed" value as they stand in the document, from its opening
/// '{' to its matching '}' (nothing is re-serialised or canonicalised). Operator public keys are
/// DER SubjectPublicKeyInfo bytes.
/// </summary>
public sealed class ReleaseManifest
{
    private static readonly JsonSerializerOptions Options = new() { PropertyNamingPolicy = JsonNamingPolicy.CamelCase };

    private byte[] _signedBytes = [];
    private byte[] _signature = [];

    /// <summary>Schema version of the "signed" body.</summary>
    public int Version { get; init; }
    public uint ReleaseVersion { get; init; }
    public uint ContentVersion { get; init; }
    public ReleaseClient Client { get; init; } = null!;
    public ReleaseContent Content { get; init; } = null!;

    /// <summary>Unverified: parses the document and keeps the signed bytes for <see cref="Verify(ReadOnlySpan{byte})"/>.</summary>
    public static ReleaseManifest Parse(string json)
    {
        try
        {
            using var document = JsonDocument.Parse(json);
            var signed = document.RootElement.GetProperty("signed");
            var manifest = signed.Deserialize<ReleaseManifest>(Options)
                ?? throw new InvalidDataException("release manifest has a null \"signed\" body.");
            manifest._signedBytes = Encoding.UTF8.GetBytes(signed.GetRawText());
            if (document.RootElement.TryGetProperty("signature", out var signature))
                manifest._signature = Convert.FromBase64String(signature.GetString() ?? "");
            return manifest;
        }
        catch (Exception e) when (e is JsonException or KeyNotFoundException or InvalidOperationException or FormatException)
        {
            throw new InvalidDataException($"release manifest is not readable: {e.Message}", e);
        }
    }

    /// <summary>Throws <see cref="InvalidDataException"/> when a section the launcher needs is missing or incomplete.</summary>
    public void EnsureWellFormed()
    {
        var badPlatform = Client?.Platforms?.FirstOrDefault(p => p.Value is null || !IsUrl(p.Value.Url)
            || p.Value.Size <= 0 || !IsSha256(p.Value.Sha256) || string.IsNullOrWhiteSpace(p.Value.Executable)).Key;
        var fault =
            _signature.Length == 0 ? "it carries no signature" :
            Client is null || string.IsNullOrWhiteSpace(Client.Version) || Client.Platforms is not { Count: > 0 }
                ? "the client section is missing or lists no platform" :
            badPlatform is not null ? $"client platform '{badPlatform}' needs a url, a positive size, a sha256 and an executable" :
            Content is null || !IsUrl(Content.ArchiveUrl) || !IsUrl(Content.SkeletonUrl) || !IsSha256(Content.SkeletonSha256)
                ? "the content section needs archiveUrl, skeletonUrl and skeletonSha256" : null;
        if (fault is not null)
            throw new InvalidDataException($"release manifest is malformed: {fault}.");
    }

    /// <summary>True when <paramref name="publicKey"/> (SubjectPublicKeyInfo) verifies the signature.</summary>
    public bool Verify(ReadOnlySpan<byte> publicKey)
    {
        try
        {
            using var key = ECDsa.Create();
            key.ImportSubjectPublicKeyInfo(publicKey, out _);
            return key.VerifyData(_signedBytes, _signature, HashAlgorithmName.SHA256, DSASignatureFormat.Rfc3279DerSequence);
        }
        catch (CryptographicException)
        {
            return false;
        }
    }

    /// <summary>True when any of the keys verifies the signature.</summary>
    public bool Verify(IReadOnlyList<byte[]> publicKeys) => publicKeys.Any(k => Verify(k));

    private static bool IsUrl(string? url) =>
        Uri.TryCreate(url, UriKind.Absolute, out var uri) && (uri.Scheme == Uri.UriSchemeHttps || uri.Scheme == Uri.UriSchemeHttp);

    private static bool IsSha256(string? hex) => hex is { Length: 64 } && hex.All(Uri.IsHexDigit);
}

/// <summary>The game client build, one zip per platform key (linux-x64, win-x64, osx-arm64, …).</summary>
public sealed record ReleaseClient(string Version, IReadOnlyDictionary<string, ReleaseClientPlatform> Platforms);

/// <summary>One platform's client zip: where it is, its exact size and SHA-256 (hex), and the executable inside.</summary>
public sealed record ReleaseClientPlatform(string Url, long Size, string Sha256, string Executable);

/// <summary>The content archive (.lrar, fetched by byte ranges) and its skeleton (.skel), pinned by SHA-256 (hex).</summary>
public sealed record ReleaseContent(string ArchiveUrl, string SkeletonUrl, string SkeletonSha256);
