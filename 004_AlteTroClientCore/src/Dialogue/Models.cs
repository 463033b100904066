namespace AlteTro.Client.Core.Dialogue;

using System.Collections.Generic;
using AlteTro.Networking.Protocol;
using AlteTro.Client.Core.Rendering;

/// <summary>
/// An appearance option as the client renders it for a picker: its ordinal, display name, the flat
/// <see cref="Ramp"/> of dye colours, and its price in a given currency.
/// </summary>
public sealed record AppearanceSwatch(uint Ordinal, string Name, IReadOnlyList<byte> Ramp, uint Price, CurrencyType Currency)
{
    /// <summary>Whether the server supplied enough colour data to render this option.</summary>
    public bool HasRamp => Ramp.Count >= 3;

    /// <summary>The swatch's average colour.</summary>
    public (byte R, byte G, byte B) Average => DyeRamp.Average(Ramp);
}

/// <summary>
/// A labelled group of style options.
/// </summary>
public sealed record AppearanceStyleGroup(string Label, IReadOnlyList<StyleOption> Styles);
