using System;
using System.Collections.Generic;
using System.IO;

namespace AlteTro.ContentManifest;

/// <summary>
/// Every path into a trusted manifest runs the same order: parse and schema gate, structural
/// checks, signature, then rollback floor and version coupling.
/// </summary>
public static class ReleaseManifestLoader
{
    /// <summary>
    /// The mandatory way to turn a downloaded release manifest into a trusted
    /// one. Always verifies the signature and only hands back a manifest that
    /// is signed and well-formed, never the bare, unverified
    /// <see cref="ReleaseManifest.Parse"/>.
    ///
    /// <paramref name="minReleaseVersion"/> is the anti-downgrade gate: a
    /// release manifest whose <see cref="ReleaseManifest.ReleaseVersion"/> is
    /// lower than the highest the launcher has already accepted is refused,
    /// so a caller that passes its persisted watermark can only ever move
    /// forward.
    /// </summary>
    public static ReleaseManifest LoadVerified(
        string json, ReadOnlySpan<byte> publicKey, uint minReleaseVersion = 0)
    {
        // Parsing and structural checks happen before verification, so a malformed or
        // unknown-schema document fails with its own message instead of a signature error.
        var manifest = ParseAndGateVersion(json);
        if (!manifest.Verify(publicKey))
            throw new InvalidDataException(
                "release manifest signature verification failed — refusing to use it.");
        return ValidateTrusted(manifest, minReleaseVersion);
    }

    /// <summary>
    /// The key-ring form of <see cref="LoadVerified(string, ReadOnlySpan{byte}, uint)"/>:
    /// trusts the manifest if ANY operator key in <paramref name="publicKeys"/>
    /// verifies its signature, so a launcher can publish the next key ahead of
    /// time (dual-trust overlap).
    /// </summary>
    public static ReleaseManifest LoadVerified(
        string json, IReadOnlyList<byte[]> publicKeys, uint minReleaseVersion = 0)
    {
        var manifest = ParseAndGateVersion(json);
        // One matching key is enough; an empty key list matches none and so always throws.
        if (!manifest.Verify(publicKeys))
            throw new InvalidDataException(
                "release manifest signature verification failed against every trusted operator key — refusing to use it.");
        return ValidateTrusted(manifest, minReleaseVersion);
    }

    /// <summary>
    /// Shared, unverified prologue for both public entry points: parse, refuse a
    /// schema this build doesn't know, and enforce the structural invariants.
    /// </summary>
    private static ReleaseManifest ParseAndGateVersion(string json)
    {
        var manifest = ReleaseManifest.Parse(json);
        // Only newer schemas are refused here; any version up to 5 passes this gate.
        if (manifest.Version > 5)
            throw new InvalidDataException(
                $"unsupported release-manifest version {manifest.Version}; this build understands " +
                $"up to {5}.");
        manifest.EnsureWellFormed();
        return manifest;
    }

    /// <summary>
    /// Post-verify gating shared by both public entry points: the rollback
    /// floor and the content/release version coupling. Signature checking is
    /// already done by the caller, against a specific key or a key ring.
    /// </summary>
    private static ReleaseManifest ValidateTrusted(ReleaseManifest manifest, uint minReleaseVersion)
    {
        // The floor is inclusive: a release equal to the watermark is accepted, so reloading the
        // current release still works. The default of 0 lets every release through.
        if (manifest.ReleaseVersion < minReleaseVersion)
            throw new InvalidDataException(
                $"release-manifest releaseVersion {manifest.ReleaseVersion} is older than the last " +
                $"accepted ({minReleaseVersion}) — refusing a downgrade.");

        // The content version must match the release version.
        if (manifest.ContentVersion != manifest.ReleaseVersion)
            throw new InvalidDataException(
                $"release-manifest contentVersion {manifest.ContentVersion} != releaseVersion {manifest.ReleaseVersion} — refusing a release whose content baseline does " +
                "not match its version.");
        return manifest;
    }
}
