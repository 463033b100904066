namespace AlteTro.Client.Core.Rendering;

/// <summary>Walk tween state of one entity: from and to tile, start time and walk phase (0 at rest).</summary>
public struct EntityAnimState
{
    public int FromX { get; set; }
    public int FromY { get; set; }
    public int ToX { get; set; }
    public int ToY { get; set; }
    public ulong WalkStartMs { get; set; }
    public int WalkPhase { get; set; }
}
