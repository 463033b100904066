namespace AlteTro.Client.Core.UI;

/// <summary>What a stat row shows: its label, the base value, the full value, the delta
/// between them and the sign of that delta.</summary>
public readonly record struct StatRowDisplay(string Label, string BaseText, string FullText, string DeltaText, StatDeltaSign DeltaSign);
