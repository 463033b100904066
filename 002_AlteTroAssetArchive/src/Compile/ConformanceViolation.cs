namespace AlteTro.AssetArchive.Compile;

/// <summary>
/// An asset that could be decoded but does not conform to its format.
/// </summary>
/// <param name="Family">The asset family the violation belongs to.</param>
/// <param name="AssetId">Identifier of the asset that carries the violation.</param>
/// <param name="Rule">Short, stable key for what was violated.</param>
/// <param name="Detail">Human-readable specifics.</param>
public sealed record ConformanceViolation(string Family, string AssetId, string Rule, string Detail)
{
    /// <summary>
    /// Replaces the record's generated member listing, so "Sprite", "42", "size", "odd width"
    /// prints as "Sprite[42] size: odd width".
    /// </summary>
    public override string ToString() => $"{Family}[{AssetId}] {Rule}: {Detail}";
}
