using System.Globalization;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Dialogue;

/// <summary>
/// Wallet display names and amount formatting (currencies are distinct wallets).
/// Codex candidates (aisling.codex.json is NEVER guessed at from here):
/// the unit names below mirror the screenplay's WRITER's names (InterReward.WarpTabMenu's
/// <c>RewardType</c>) and the "per WRP"/"per FRP" price wording.
/// </summary>
public static class CurrencyFormat
{
    /// <summary>The wallet's unit name ("gold", "ERP", ...); empty for
    /// <see cref="CurrencyType.Unspecified"/>.</summary>
    public static string Unit(CurrencyType currency) => currency switch
    {
        CurrencyType.Gold => "gold",
        CurrencyType.EarthRaidPoints => "ERP",
        CurrencyType.WindRaidPoints => "WRP",
        CurrencyType.FireRaidPoints => "FRP",
        CurrencyType.WaterRaidPoints => "WaRP",
        CurrencyType.SpiritRaidPoints => "SRP",
        CurrencyType.GamePoints => "Ancient Coins",
        CurrencyType.Lazulite => "Lazulite",
        _ => string.Empty,
    };

    /// <summary>The amount in the original game's own format: thousands separators
    /// ("165,000"). That one format backs the wallet line, the itemized purchase line and
    /// the stall prices alike.</summary>
    public static string Amount(ulong amount) => amount.ToString("N0", CultureInfo.InvariantCulture);

    /// <summary>"165,000 gold" — empty for a zero amount (free); the bare amount for an
    /// unspecified wallet.</summary>
    public static string Describe(uint amount, CurrencyType currency)
    {
        // A zero amount is treated as free and prints nothing, whatever the wallet is.
        if (amount == 0)
        {
            return string.Empty;
        }

        // An unmapped wallet still shows the bare number, so a price is never hidden just because
        // its unit is unknown.
        var unit = Unit(currency);
        return string.IsNullOrEmpty(unit) ? Amount(amount) : $"{Amount(amount)} {unit}";
    }
}
