/*
 * Bundles one carry-load reading for display as a fill amount, a tier and tooltip text.
 */
namespace AlteTro.Client.Core.UI;

public readonly record struct CarryLoadView(float Fill, CarryLoadTier Tier, string Tooltip);
