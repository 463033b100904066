/*
 * Titled groups of currency rows, all held as display strings.
 */
namespace AlteTro.Client.Core.UI;

public sealed record CurrencyRow(string Label, string Source, string Amount);

public sealed record CurrencySection(string Title, IReadOnlyList<CurrencyRow> Rows);
