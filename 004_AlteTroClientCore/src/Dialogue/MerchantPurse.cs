using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Dialogue;

/// <summary>The purse sub-line the HUD shows on a BUY page ("165,000 gold").</summary>
public readonly record struct PurseReadout(string Label, string Text);

/// <summary>
/// The purse READOUT the BUY page shows: the player's balance of
/// the shop's marked wallet, read from the live attributes the server streams
/// (<see cref="AttributesSnapshot"/>). A display convenience — the server revalidates the
/// wallet balance at commit, so a stale readout can mislead but never
/// produce a false chargeable commit. Wallet↔AttributesSnapshot mapping:
///
/// <list type="bullet">
///   <item><see cref="CurrencyType.Gold"/> → <see cref="AttributesSnapshot.Gold"/></item>
///   <item><see cref="CurrencyType.EarthRaidPoints"/> → <see cref="RaidTokensSnapshot.Earth"/></item>
///   <item><see cref="CurrencyType.WindRaidPoints"/> → <see cref="RaidTokensSnapshot.Wind"/></item>
///   <item><see cref="CurrencyType.FireRaidPoints"/> → <see cref="RaidTokensSnapshot.Fire"/></item>
///   <item><see cref="CurrencyType.WaterRaidPoints"/> → <see cref="RaidTokensSnapshot.Water"/></item>
///   <item><see cref="CurrencyType.SpiritRaidPoints"/> → <see cref="RaidTokensSnapshot.Spirit"/></item>
///   <item><see cref="CurrencyType.GamePoints"/> → <see cref="AttributesSnapshot.GamePoints"/></item>
///   <item><see cref="CurrencyType.Lazulite"/> → <see cref="AttributesSnapshot.Lazulite"/></item>
/// </list>
/// </summary>
public static class MerchantPurse
{
    /// <summary>The player's balance of <paramref name="currency"/>; null when the snapshot is
    /// absent or the wallet is unspecified/unknown.</summary>
    public static uint? Balance(AttributesSnapshot? attributes, CurrencyType currency)
    {
        // With no snapshot the balance is unknown rather than zero. Affordable treats unknown as
        // affordable.
        if (attributes is null)
        {
            return null;
        }

        // Raid-point wallets are read through the nested RaidTokens message.
        return currency switch
        {
            CurrencyType.Gold => attributes.Gold,
            CurrencyType.GamePoints => attributes.GamePoints,
            CurrencyType.Lazulite => attributes.Lazulite,
            CurrencyType.EarthRaidPoints => attributes.RaidTokens?.Earth ?? 0,
            CurrencyType.WindRaidPoints => attributes.RaidTokens?.Wind ?? 0,
            CurrencyType.FireRaidPoints => attributes.RaidTokens?.Fire ?? 0,
            CurrencyType.WaterRaidPoints => attributes.RaidTokens?.Water ?? 0,
            CurrencyType.SpiritRaidPoints => attributes.RaidTokens?.Spirit ?? 0,
            _ => null,
        };
    }

    /// <summary>
    /// "PURSE 165,000 gold" — null when there is nothing true to print: no snapshot, or an
    /// unspecified/unknown wallet.
    /// </summary>
    public static PurseReadout? Describe(AttributesSnapshot? attributes, CurrencyType currency)
    {
        // Only a null balance prints nothing. A real zero balance still prints, as "0 gold".
        if (Balance(attributes, currency) is not { } amount)
        {
            return null;
        }

        // This formats a ulong amount and so cannot share Describe, which returns empty for a zero
        // amount. A purse should show an empty wallet rather than hide it.
        var unit = CurrencyFormat.Unit(currency);
        var text = string.IsNullOrEmpty(unit)
            ? CurrencyFormat.Amount(amount)
            : $"{CurrencyFormat.Amount(amount)} {unit}";
        // The label is fixed as "PURSE"; only the text varies with the wallet.
        return new PurseReadout("PURSE", text);
    }

    /// <summary>
    /// Whether unit <paramref name="unitPrice"/> fits the balance — the cap and
    /// insufficient rows look BUT do not answer commit. True when the balance is unknown:
    /// the server stays the verdict.
    /// </summary>
    public static bool Affordable(AttributesSnapshot? attributes, CurrencyType currency, uint unitPrice)
        => Balance(attributes, currency) is not { } amount || unitPrice <= amount;
}
