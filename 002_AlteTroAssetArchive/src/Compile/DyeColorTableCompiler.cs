namespace AlteTro.AssetArchive.Compile;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using AlteTro.AssetArchive.Format;

/// <summary>
/// Compiles the authored <c>dyes/&lt;id&gt;.json</c> color entries (each 1–64 RGB colors in
/// ramp order) into the archive's sparse <see cref="DyeColorTablePayload"/>.
///
/// <para>Validation: duplicate ids, ids out of [1, 255] (0 is "no dye"), and ramps whose length leaves
/// 1..64 are hard failures.</para>
/// </summary>
public static class DyeColorTableCompiler
{
    /// <summary>The fixed ramp width — 64 RGB entries per dye.</summary>
    public const int RampWidth = 64;

    /// <summary>
    /// Loads and validates every <c>dyes/*.json</c> under <paramref name="sourceDir"/>.
    /// Returns null when the root carries no dye files (the payload is optional).
    /// </summary>
    public static DyeColorTablePayload? TryLoad(string sourceDir)
    {
        string dyeDir = Path.Combine(sourceDir, "dyes");
        // A missing folder and an empty folder both mean no payload, not an error.
        if (!Directory.Exists(dyeDir)) return null;

        List<string> files = [.. Directory.EnumerateFiles(dyeDir, "*.json")];
        if (files.Count == 0) return null;

        List<DyeColorTableEntry> entries = new(files.Count);
        HashSet<int> ids = [];
        foreach (string file in files)
        {
            DyeEntryFile entry;
            try
            {
                using FileStream stream = File.OpenRead(file);
                // A file holding only JSON null deserializes to null and is reported as an empty
                // entry.
                entry = JsonSerializer.Deserialize<DyeEntryFile>(stream)
                    ?? throw new InvalidDataException(
                        $"Empty dye entry {file}.");
            }
            catch (JsonException ex)
            {
                // Parse errors are rethrown as InvalidDataException with the file path, so the
                // caller handles a single exception type.
                throw new InvalidDataException($"{file}: JSON parse failed — {ex.Message}", ex);
            }

            // Id 0 means "no dye" to the client and the table holds at most 255 entries, so ids are
            // 1..255; checked before the duplicate test, so an out-of-range id never enters the set.
            if (entry.Id is < 1 or > byte.MaxValue)
                throw new InvalidDataException(
                    $"{file}: dye id {entry.Id} out of [1, 255].");
            // The first file to claim an id wins. Because file enumeration order is not fixed, the
            // file named in the error can vary.
            if (!ids.Add(entry.Id))
                throw new InvalidDataException($"{file}: duplicate dye id {entry.Id} " +
                    "(another dyes/*.json already declared it).");
            if (entry.Colors.Count is < 1 or > RampWidth)
                throw new InvalidDataException(
                    $"{file}: {entry.Colors.Count} colors; expected 1..{RampWidth}.");

            // The ramp is always the full 192 bytes; a ramp shorter than 64 colors leaves its tail
            // as zero (black).
            byte[] ramp = new byte[RampWidth * 3];
            for (int i = 0; i < entry.Colors.Count; i++)
            {
                int[] color = entry.Colors[i];
                if (color is null || color.Length != 3)
                    throw new InvalidDataException(
                        $"{file}: color {i} is not a 3-element [r, g, b].");
                // Components are cast without a range check, so 300 stores 44 and -1 stores 255.
                ramp[i * 3 + 0] = (byte)color[0];
                ramp[i * 3 + 1] = (byte)color[1];
                ramp[i * 3 + 2] = (byte)color[2];
            }

            entries.Add(new DyeColorTableEntry(entry.Id, ramp));
        }

        // Entries are sorted by id, so the payload order does not depend on file enumeration
        // order.
        entries.Sort((a, b) => a.ColorIndex.CompareTo(b.ColorIndex));
        return new DyeColorTablePayload(RampWidth, entries.ToArray());
    }

    /// <summary>Adds a loaded payload to the writer; returns 1 when added, 0 when there
    /// is none.</summary>
    public static int AddTo(Writer.AssetArchiveWriter writer, DyeColorTablePayload? payload)
    {
        if (payload is null) return 0;
        writer.AddDyeColorTable(payload);
        return 1;
    }
}
