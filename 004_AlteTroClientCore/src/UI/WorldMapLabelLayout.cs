using System;
using System.Collections.Generic;

namespace AlteTro.Client.Core.UI;

/// <summary>
/// Whole-map collision-aware label layout for the world-map
/// marker names. Default placement is 14 px right of the
/// marker; near the map's east edge labels flip to open
/// leftward. A relaxation pass then pushes any overlapping
/// labels apart vertically and clamps every label inside
/// the map rectangle. Pure and deterministic.
/// </summary>
public static class WorldMapLabelLayout {
    /// <summary>
    /// Gap, in map-image pixels, between a marker centre and
    /// its name label: 14 px to either side.
    /// </summary>
    public const float DefaultOffset = 14f;

    /// <summary>
    /// Minimum clear gap between any two labels; the relaxation
    /// pass also adds it to every push.
    /// </summary>
    public const float DefaultGap = 4f;

    /// <summary>
    /// Fraction of the map width beyond which the label flips
    /// to open leftward of the marker rather than rightward:
    /// a label whose anchor sits in the rightmost 40% of the
    /// map (anchor.x &gt; 0.6 * mapWidth) prefers the left side.
    /// </summary>
    private const float FlipToLeftFraction = 0.6f;

    /// <summary>
    /// Maximum relaxation sweeps over all overlapping pairs;
    /// a safety cap on the loop.
    /// </summary>
    private const int MaxRelaxationPasses = 200;

    /// <summary>
    /// Inset, in pixels, that every label keeps from the map edges.
    /// </summary>
    private const float EdgeInset = 3f;

    /// <summary>
    /// Resolves one position per label. Output order matches
    /// the input order exactly (index i of the result is the
    /// placement of the i-th input label), so the caller can
    /// pair them back up with its own chips / text runs.
    /// </summary>
    /// <param name="labels">
    /// Each marker's anchor point and rendered label size, in
    /// map-image pixel space.
    /// </param>
    /// <param name="mapWidth">
    /// The map image width, in the same pixel space as the
    /// inputs. Labels are clamped to <c>x &gt;= 3</c> and
    /// <c>x + width &lt;= mapWidth - 3</c>.
    /// </param>
    /// <param name="mapHeight">
    /// The map image height. Labels are clamped to
    /// <c>y &gt;= 3</c> and <c>y + height &lt;= mapHeight - 3</c>.
    /// </param>
    public static List<WorldMapLabelPlacement> Resolve(
        IReadOnlyList<WorldMapLabelInput> labels,
        float mapWidth,
        float mapHeight) {
        int count = labels.Count;
        var results = new List<WorldMapLabelPlacement>(count);
        if (count == 0) {
            return results;
        }

        // Per-label working box: top-left corner plus the
        // measured size. Sizes ride along so the overlap test
        // and the edge clamp share one source of truth.
        float[] x = new float[count];
        float[] y = new float[count];
        float[] width = new float[count];
        float[] height = new float[count];

        // Default placement: 14 px right of the marker,
        // vertically centred on it; flip left near the east
        // edge.
        for (int i = 0; i < count; i++) {
            WorldMapLabelInput label = labels[i];
            width[i] = label.Width;
            height[i] = label.Height;

            // The flip uses the anchor, not the label's right edge. On an 800 px map, anchors past
            // x = 480 open leftward.
            bool flipLeft = label.AnchorX > mapWidth * FlipToLeftFraction;
            // A flipped label ends 14 px left of the anchor. Example: anchor 600, width 100 gives
            // x = 486, so the right edge sits at 586.
            x[i] = flipLeft
                ? label.AnchorX - DefaultOffset - label.Width
                : label.AnchorX + DefaultOffset;
            // The label is centred vertically on the anchor, so a 20 px label with anchor y 300
            // starts at y 290.
            y[i] = label.AnchorY - label.Height / 2f;
        }

        // The clamp runs before relaxation, so overlap is tested on positions that already sit
        // inside the map.
        ClampAll(x, y, width, height, mapWidth, mapHeight);

        // Relaxation: for every overlapping pair push the two
        // labels apart vertically (plus the default gap), then
        // re-clamp. Ends when a full sweep finds no overlap,
        // or after a bounded number of passes.
        for (int pass = 0; pass < MaxRelaxationPasses; pass++) {
            bool moved = false;

            for (int i = 0; i < count; i++) {
                for (int j = i + 1; j < count; j++) {
                    if (!Overlaps(
                            x[i], y[i], width[i], height[i],
                            x[j], y[j], width[j], height[j],
                            DefaultGap)) {
                        continue;
                    }

                    // Vertical overlap amount; push each
                    // label half of it (plus the gap) away
                    // from the other, in opposite
                    // directions.
                    float overlap = (MathF.Min(y[i] + height[i], y[j] + height[j])
                                     - MathF.Max(y[i], y[j])) / 2f + DefaultGap;

                    // On equal y, label i goes up and j goes down, so the outcome is
                    // deterministic.
                    if (y[i] <= y[j]) {
                        y[i] -= overlap;
                        y[j] += overlap;
                    } else {
                        y[i] += overlap;
                        y[j] -= overlap;
                    }

                    moved = true;
                }
            }

            // Re-clamping can push a label back into a neighbour, which the next sweep picks up.
            // The loop therefore relies on the pass cap to end.
            ClampAll(x, y, width, height, mapWidth, mapHeight);

            // The clamp runs before this exit test, so even the final sweep leaves every label
            // inside the map.
            if (!moved) {
                break;
            }
        }

        // Overlap can remain after the pass cap or when clamping pins labels together. The
        // positions are returned as they stand.
        for (int i = 0; i < count; i++) {
            results.Add(new WorldMapLabelPlacement(x[i], y[i]));
        }

        return results;
    }

    /// <summary>
    /// True when the two label boxes overlap once each is
    /// grown by <paramref name="gap"/> (the minimum clear
    /// distance between any two labels).
    /// </summary>
    private static bool Overlaps(
        float ax,
        float ay,
        float aw,
        float ah,
        float bx,
        float by,
        float bw,
        float bh,
        float gap) {
        // Grown-rectangle AABB test: overlap on an axis means
        // each box's start lies before the other's end.
        bool openX = ax < bx + bw + gap
                     && ax + aw + gap > bx;
        // A label that only touches another within the 4 px gap still counts as overlapping, so
        // the relaxation keeps that gap clear.
        bool openY = ay < by + bh + gap
                     && ay + ah + gap > by;
        return openX && openY;
    }

    /// <summary>
    /// Clamps every label inside
    /// <c>x &gt;= 3</c> / <c>y &gt;= 3</c> /
    /// <c>x + width &lt;= mapWidth - 3</c> /
    /// <c>y + height &lt;= mapHeight - 3</c>.
    /// When a label is wider or taller than the available
    /// interior the leading edge wins, so text never clips
    /// the low/left side.
    /// </summary>
    private static void ClampAll(
        float[] x,
        float[] y,
        float[] width,
        float[] height,
        float mapWidth,
        float mapHeight) {
        for (int i = 0; i < x.Length; i++) {
            // The Max keeps maxX no lower than the inset. A label wider than the interior
            // therefore pins at x = 3 instead of getting a bound below the minimum.
            float maxX = MathF.Max(EdgeInset, mapWidth - width[i] - EdgeInset);
            float maxY = MathF.Max(EdgeInset, mapHeight - height[i] - EdgeInset);

            x[i] = Clamp(x[i], EdgeInset, maxX);
            y[i] = Clamp(y[i], EdgeInset, maxY);
        }
    }

    private static float Clamp(float v, float lo, float hi) {
        if (v < lo) return lo;
        if (v > hi) return hi;
        return v;
    }
}
