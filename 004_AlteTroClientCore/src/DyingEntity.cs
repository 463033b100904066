namespace AlteTro.Client.Core;

/// <summary>An entity that died and lingers while its dissolve plays.</summary>
public sealed class DyingEntity
{
    public required VisibleEntity Entity { get; init; }
    public float ElapsedMs { get; set; }

    public DyingEntity Clone() => new() { Entity = Entity.Clone(), ElapsedMs = ElapsedMs };
}
