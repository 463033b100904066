using System;

namespace AlteTro.Client.Core.UI;

/// <summary>
/// Pure styling rules for the World-tab player list: which tint a
/// row's name takes, and whether a row's level is "in range".
/// Decided here so they can be unit-tested without a window.
/// </summary>
public static class WorldListRowStyle {
    /// <summary>
    /// ±levels around the viewer that count as "in range".
    /// </summary>
    public const int InRangeLevels = 19;

    /// <summary>
    /// <c>True</c> when the player's level lies inside the viewer's
    /// band. Equal levels are inside the band; an unknown viewer
    /// level keeps every row out of range.
    /// </summary>
    public static bool InRange(int? viewerLevel, int playerLevel) {
        // A null viewer level fails the pattern match, so every row falls to Normal. Example:
        // viewer 40 covers players 21 through 59 inclusive.
        return viewerLevel is { } level
            && Math.Abs(level - playerLevel) <= InRangeLevels;
    }

    /// <summary>
    /// Name tint for one world-list row, in priority order: Game
    /// Master over Ignored over Friend over In-Range over Normal.
    /// A GM / ignored / friend row keeps its status colour
    /// regardless of level band.
    /// </summary>
    public static WorldListRowTint ResolveNameTint(
        bool isGameMaster,
        bool isIgnored,
        bool isFriend,
        int? viewerLevel,
        int playerLevel)
    {
        // The checks run in priority order, so a GM who is also ignored or a friend still tints as
        // GameMaster.
        if (isGameMaster)
        {
            return WorldListRowTint.GameMaster;
        }

        if (isIgnored)
        {
            return WorldListRowTint.Ignored;
        }

        if (isFriend)
        {
            return WorldListRowTint.Friend;
        }

        // Only rows with no status flag reach the level band test.
        return InRange(viewerLevel, playerLevel)
            ? WorldListRowTint.InRange
            : WorldListRowTint.Normal;
    }
}
