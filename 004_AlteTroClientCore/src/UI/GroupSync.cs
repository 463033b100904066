/*
 * Value records for group tab presentation: toggles, a sync strip and level readouts.
 */
namespace AlteTro.Client.Core.UI;

/// <summary>Group solo/sync presentation — strip and toggles.</summary>
public readonly record struct GroupTabState(
    bool IsSolo,
    bool OpenToggleInteractive,
    bool SyncToggleInteractive,
    SyncStrip Strip);

public readonly record struct SyncStrip(string State, string Detail, bool On);

public readonly record struct LevelReadout(uint Earned, uint Played)
{
    /// <summary>
    /// True only when Played is below Earned, e.g. Earned 30, Played 25.
    /// </summary>
    public bool SyncedDown => Played < Earned;
}
