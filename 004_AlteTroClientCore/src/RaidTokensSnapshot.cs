namespace AlteTro.Client.Core;

/// <summary>Raid-point wallets, one per element.</summary>
public sealed record RaidTokensSnapshot(uint Earth, uint Wind, uint Fire, uint Water, uint Spirit);
