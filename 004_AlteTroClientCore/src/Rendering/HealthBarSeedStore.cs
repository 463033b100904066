using System.Collections.Generic;

namespace AlteTro.Client.Core.Rendering;

/// <summary>
/// Per-entity tween seeds for the health bar's sticky anchor — a thin keyed
/// map from entity serial to the last displayed fill fraction, so a fresh bar
/// resumes from where the previous one left off instead of snapping.
/// </summary>
/// <remarks>
/// Keyed by the entity's <b>server serial</b>, its permanent identity. The store
/// grows one entry per entity recorded until <see cref="Clear"/> is called.
/// </remarks>
public sealed class HealthBarSeedStore
{
    /// <summary>
    /// Used when an entity has no recorded seed, so a first sighting starts full.
    /// </summary>
    public const float FirstSightingAnchor = 1f;

    /// <summary>
    /// Entries are never removed one at a time; only Clear shrinks the store.
    /// </summary>
    private readonly Dictionary<uint, float> _lastFraction = new();

    /// <summary>
    /// The sticky input for this serial — the last value <see cref="Record"/> wrote,
    /// or <see cref="FirstSightingAnchor"/> when none was recorded.
    /// </summary>
    public float ResolveAnchorSeed(uint serial) =>
        _lastFraction.TryGetValue(serial, out var last) ? last : FirstSightingAnchor;

    /// <summary>
    /// Store the fraction displayed for this serial.
    /// </summary>
    public void Record(uint serial, float fraction) => _lastFraction[serial] = fraction;

    /// <summary>Drop every recorded seed.</summary>
    public void Clear() => _lastFraction.Clear();

    /// <summary>Entries currently held.</summary>
    public int Count => _lastFraction.Count;
}
