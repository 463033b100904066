/*
 * Tests for ReleaseManifestLoader.LoadVerified against manifests signed in the test with a P-256
 * key. The envelope's "signed" member is the exact body text that was signed, an SHA-256 ECDSA
 * signature in DER form over its UTF-8 bytes, encoded as Base64. Valid manifests load with either
 * a key list or a single key, and each bad case must throw InvalidDataException with a message
 * naming the reason.
 */
using System.Security.Cryptography;
using System.Text;
using AlteTro.ContentManifest;

namespace AlteTro.Tests.ContentManifest;

public class ReleaseManifestLoaderTests
{
    /// <summary>
    /// A single static operator key is shared by every test in the class.
    /// </summary>
    private static readonly ECDsa Operator = ECDsa.Create(ECCurve.NamedCurves.nistP256);
    private static readonly byte[] OperatorKey = Operator.ExportSubjectPublicKeyInfo();
    /// <summary>
    /// 64 hex characters, the length of an SHA-256 digest written in hex.
    /// </summary>
    private static readonly string Hash = new('a', 64);

    /// <summary>
    /// Defaults give schema 5 and matching release and content versions of 7, with a content
    /// section.
    /// </summary>
    private static string Signed(ECDsa key, int version = 5, uint release = 7, uint content = 7, bool withContent = true)
    {
        var contentSection = withContent
            ? $$""","content":{"archiveUrl":"https://cdn.test/content.lrar","skeletonUrl":"https://cdn.test/content.lrar.skel","skeletonSha256":"{{Hash}}"}"""
            : "";
        // The appended "}" closes the client object; the optional content section follows, and the
        // final "}" closes the root.
        var body = $$$"""{"version":{{{version}}},"releaseVersion":{{{release}}},"contentVersion":{{{content}}},"client":{"version":"1.4.0","platforms":{"linux-x64":{"url":"https://cdn.test/client.zip","size":10,"sha256":"{{{Hash}}}","executable":"AlteTro.x86_64"}}""" + "}" + contentSection + "}";
        var signature = key.SignData(Encoding.UTF8.GetBytes(body), HashAlgorithmName.SHA256, DSASignatureFormat.Rfc3279DerSequence);
        // The body is placed in the envelope verbatim, so any edit to the text, such as the
        // tampered size, no longer matches the signature.
        return $$"""{"signed":{{body}},"signature":"{{Convert.ToBase64String(signature)}}"}""";
    }

    [Fact]
    public void ManifestSignedByATrustedKeyLoads()
    {
        var otherKey = ECDsa.Create(ECCurve.NamedCurves.nistP256).ExportSubjectPublicKeyInfo();
        // The operator key is second in the trusted list, and a minimum equal to the release
        // version, 7, is accepted.
        var manifest = ReleaseManifestLoader.LoadVerified(Signed(Operator), [otherKey, OperatorKey], minReleaseVersion: 7);
        Assert.Equal(10, manifest.Client.Platforms["linux-x64"].Size);
        Assert.Equal("https://cdn.test/content.lrar", manifest.Content.ArchiveUrl);
        Assert.Equal(7u, ReleaseManifestLoader.LoadVerified(Signed(Operator), OperatorKey).ReleaseVersion);
    }

    [Theory]
    [InlineData("tampered", "signature")]
    [InlineData("wrong-key", "signature")]
    [InlineData("newer-schema", "unsupported")]
    [InlineData("downgrade", "downgrade")]
    [InlineData("content-mismatch", "contentVersion")]
    [InlineData("no-content", "malformed")]
    public void UntrustworthyManifestIsRefused(string fault, string reason)
    {
        // Schema 6 is newer than the 5 produced by default. The mismatch case signs release 8 with
        // content 7. The downgrade case keeps release 7 but demands at least 8.
        var json = fault switch
        {
            "tampered" => Signed(Operator).Replace("\"size\":10", "\"size\":11"),
            "wrong-key" => Signed(ECDsa.Create(ECCurve.NamedCurves.nistP256)),
            "newer-schema" => Signed(Operator, version: 6),
            "content-mismatch" => Signed(Operator, release: 8, content: 7),
            "no-content" => Signed(Operator, withContent: false),
            _ => Signed(Operator),
        };
        var error = Assert.Throws<InvalidDataException>(() =>
            ReleaseManifestLoader.LoadVerified(json, OperatorKey, minReleaseVersion: fault == "downgrade" ? 8u : 7u));
        Assert.Contains(reason, error.Message);
    }
}
