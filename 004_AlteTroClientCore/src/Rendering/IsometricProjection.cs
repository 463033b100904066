using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace AlteTro.Client.Core.Rendering;

/// <summary>
/// Pure isometric-grid arithmetic for the playfield. All functions are
/// Godot-free — every Godot consumer wraps the returned numeric tuples with
/// its own <c>Vector2I</c> / <c>Vector2</c> where it needs the strongly-typed form.
/// </summary>
public static class IsometricProjection
{
    /// <summary>Diamond width of one floor tile in screen pixels.</summary>
    public const int TileWidth = 56;

    /// <summary>Diamond height of one floor tile in screen pixels (edge-slope stack height).</summary>
    public const int TileHeight = 27;

    /// <summary>Half of <see cref="TileWidth"/> — the screen-X delta per single grid-X step.</summary>
    public const int HalfWidth = TileWidth / 2;

    /// <summary>Half of <see cref="TileHeight"/>, rounded up — the screen-Y delta per single grid-Y step and the downward offset from diamond top to center.</summary>
    public const int HalfHeight = 14;

    /// <summary>
    /// Tile-rect expansion on all four sides when computing the visible-tile
    /// window. Lets props that visually extend past a single tile cell still draw
    /// when their center projects just outside the visible rect.
    /// </summary>
    public const int CullMargin = 3;

    /// <summary>
    /// Tile-to-screen translation:
    /// <code>
    /// screenX = (x - y) * 28
    /// screenY = (x + y) * 14
    /// </code>
    /// <para>
    /// One unit in X advances <c>(+28, +14)</c>; one unit in Y advances
    /// <c>(-28, +14)</c>.
    /// </para>
    /// </summary>
    /// <remarks>
    /// Returns the <b>tile origin</b> (not the diamond center). Use
    /// <see cref="TileToScreenCenter"/> when you need the diamond center.
    /// </remarks>
    public static (int X, int Y) TileToScreen(int x, int y)
    {
        // Example: tile (3, 1) gives (56, 56); tile (1, 3) gives (-56, 56).
        var sx = (x - y) * HalfWidth;
        var sy = (x + y) * HalfHeight;
        return (sx, sy);
    }

    /// <summary>
    /// Diamond center of an iso tile — the screen position the renderer pins
    /// most assets against. Computed as the diamond top
    /// (<see cref="TileToScreen"/>) plus <see cref="HalfHeight"/>.
    /// </summary>
    public static (int X, int Y) TileToScreenCenter(int x, int y)
    {
        var (sx, sy) = TileToScreen(x, y);
        // HalfHeight is 14, one more than half of 27, so the center is on the whole-pixel grid the
        // projection uses.
        return (sx, sy + HalfHeight);
    }

    /// <summary>
    /// Depth-sort key the draw-order contract in
    /// <see cref="EntityDrawListBuilder.CompareDepth"/> sorts on. Entities with a
    /// higher <c>x + y</c> draw later so their lower edges paint over anything
    /// they overlap.
    /// </summary>
    public static int DepthKey(int x, int y) => x + y;

    /// <summary>
    /// Converts a screen-space viewport rectangle into the inclusive
    /// <c>(x, y)</c> tile indices whose 56×27 diamond could touch it, clamped
    /// to the map's <paramref name="mapWidth"/> × <paramref name="mapHeight"/>.
    /// </summary>
    /// <remarks>
    /// The four corners of the screen rect are inverted to tile space, producing
    /// the tile-rect that bounds them; the returned window is that bounds expanded
    /// by <see cref="CullMargin"/> tiles on every side, further expanded by
    /// <paramref name="extraTopRows"/> on the minimum X and Y sides, then clipped
    /// to the map.
    /// </remarks>
    public static IEnumerable<(int X, int Y)> ScreenRectToVisibleTiles(
        double camLeft,
        double camTop,
        double camRight,
        double camBottom,
        int mapWidth,
        int mapHeight,
        int extraTopRows = 0)
    {
        // An empty map or an empty or inverted rect yields no tiles.
        if (mapWidth <= 0 || mapHeight <= 0)
        {
            yield break;
        }

        if (camRight <= camLeft || camBottom <= camTop)
        {
            yield break;
        }

        // Clamp extraTopRows non-negative so a caller passing a negative value can't
        // shrink the window past the base CullMargin.
        if (extraTopRows < 0)
        {
            extraTopRows = 0;
        }

        // Inverse of TileToScreen:
        //
        //   tileX = (px/28 + py/14) / 2
        //   tileY = (py/14 - px/28) / 2
        static (double TileX, double TileY) ProjectScreenToTile(double px, double py)
        {
            // 28 = HalfWidth (28), 14 = HalfHeight (14).
            var halfPx = px / HalfWidth;
            var halfPy = py / HalfHeight;
            var tileX = (halfPx + halfPy) / 2d;
            var tileY = (halfPy - halfPx) / 2d;
            return (tileX, tileY);
        }

        // All four corners are needed because the iso axes are diagonal on screen; the extreme
        // tile X and Y each come from different corners.
        var (tlx, tly) = ProjectScreenToTile(camLeft, camTop);
        var (trx, tryy) = ProjectScreenToTile(camRight, camTop);
        var (blx, bly) = ProjectScreenToTile(camLeft, camBottom);
        var (brx, bry) = ProjectScreenToTile(camRight, camBottom);

        // Compute the union of four-corner bounds.
        var xCandidates = new[] { tlx, trx, blx, brx };
        var yCandidates = new[] { tly, tryy, bly, bry };

        var xMinD = Math.Floor(Math.Min(Math.Min(xCandidates[0], xCandidates[1]), Math.Min(xCandidates[2], xCandidates[3])));
        var xMaxD = Math.Ceiling(Math.Max(Math.Max(xCandidates[0], xCandidates[1]), Math.Max(xCandidates[2], xCandidates[3])));
        var yMinD = Math.Floor(Math.Min(Math.Min(yCandidates[0], yCandidates[1]), Math.Min(yCandidates[2], yCandidates[3])));
        var yMaxD = Math.Ceiling(Math.Max(Math.Max(yCandidates[0], yCandidates[1]), Math.Max(yCandidates[2], yCandidates[3])));

        // Floor and Ceiling before the margin round outward, so a partly covered tile is kept.
        var xMin = (int)xMinD - CullMargin;
        var xMax = (int)xMaxD + CullMargin;
        var yMin = (int)yMinD - CullMargin;

        // CullMargin only on the maximum side; `extraTopRows` applies to the minimum side.
        var yMax = (int)yMaxD + CullMargin;

        // The extra rows widen only the low X and low Y sides, which lie toward the top of the
        // screen.
        xMin -= extraTopRows;
        yMin -= extraTopRows;

        // Clipping can invert the window when the camera is off the map, which the check below
        // stops.
        xMin = Math.Max(0, xMin);
        yMin = Math.Max(0, yMin);
        xMax = Math.Min(mapWidth - 1, xMax);
        yMax = Math.Min(mapHeight - 1, yMax);

        if (xMin > xMax || yMin > yMax)
        {
            yield break;
        }

        // Tiles are yielded row by row, Y outer and X inner.
        for (var y = yMin; y <= yMax; y++)
        {
            for (var x = xMin; x <= xMax; x++)
            {
                yield return (x, y);
            }
        }
    }

    /// <summary>
    /// Inverse projection: maps a screen-space point back to the tile whose
    /// 56×27 diamond contains it. Returns null when the point projects outside
    /// the <paramref name="mapWidth"/> × <paramref name="mapHeight"/> envelope.
    /// </summary>
    /// <remarks>
    /// The point is first shifted up by <see cref="HalfHeight"/> so it is measured
    /// from the diamond center, then un-projected and rounded to the nearest tile.
    /// </remarks>
    public static (int X, int Y)? ScreenToTile(double px, double py, int mapWidth, int mapHeight)
    {
        if (mapWidth <= 0 || mapHeight <= 0)
        {
            return null;
        }

        // Un-offset the diamond-center shift before the un-projection math
        // so the inverse pairs cleanly with TileToScreenCenter's forward path.
        var adjustedPy = py - HalfHeight;

        // Inverse of TileToScreen x = (x - y) * 28 and y = (x + y) * 14.
        // udTx = px / 28 = x - y
        // udTy = py / 14 = x + y
        // Sum/diff of udTx and udTy gives 2*x and 2*y.
        var udTx = px / HalfWidth;
        // Example: screen point (0, 14) is tile (0, 0)'s center and gives raw (0, 0); point (28,
        // 28) gives raw (1, 0).
        var udTy = adjustedPy / HalfHeight;

        var rawX = (udTx + udTy) / 2d;
        var rawY = (udTy - udTx) / 2d;

        // Math.Round = round-half-to-even.
        var tileX = (int)Math.Round(rawX);
        var tileY = (int)Math.Round(rawY);

        // Points left of or above the map give negative tiles and return null instead of clamping.
        if (tileX < 0 || tileY < 0 || tileX >= mapWidth || tileY >= mapHeight)
        {
            return null;
        }

        return (tileX, tileY);
    }

    /// <summary>
    /// Pixel position interpolated between a walker's "from" tile and
    /// "to" tile, where <paramref name="t"/> is the linear pace over the
    /// walk's duration (0 at "from", 1 at "to", clamped). Returns the
    /// <b>double-precision</b> interpolated position
    /// <c>px = from.X + (to.X - from.X) * t</c>,
    /// <c>py = from.Y + (to.Y - from.Y) * t</c>
    /// where each diamond center comes from <see cref="TileToScreenCenter"/>.
    /// </summary>
    public static (double X, double Y) LerpTilePositionF(int fromX, int fromY, int toX, int toY, double t)
    {
        var clamped = Math.Clamp(t, 0d, 1d);
        var (fromPxX, fromPyY) = TileToScreenCenter(fromX, fromY);
        var (toPxX, toPyY) = TileToScreenCenter(toX, toY);
        // Example: tile (0, 0) to (1, 0) at t 0.5 gives (14, 21).
        return (
            fromPxX + ((toPxX - fromPxX) * clamped),
            fromPyY + ((toPyY - fromPyY) * clamped));
    }
}
