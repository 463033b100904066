using AlteTro.Client.Core.Dialogue;

namespace AlteTro.Client.Core.UI;

/// <summary>
/// The currency screen's content: every balance grouped by where it lives — the account pool
/// first, then what the character holds.
/// </summary>
/// <remarks>
/// <para>
/// Lazulite and banked gold are <i>account</i> wallets, so the same figures show for every
/// character on the account. Gold on hand is the character's own.
/// </para>
/// <para>
/// Amounts are formatted through <see cref="CurrencyFormat"/>.
/// </para>
/// </remarks>
public static class CurrencyLedger
{
    /// <summary>
    /// Section titles are public constants, so other code can match a section by its title.
    /// </summary>
    public const string AccountSection = "ACCOUNT";
    public const string CharacterSection = "THIS CHARACTER";

    /// <summary>
    /// The account section is listed before the character section, matching the screen's order;
    /// each row shows a label, where the currency comes from, and its formatted amount.
    /// </summary>
    public static IReadOnlyList<CurrencySection> Build(AttributesSnapshot attributes)
    {
        // Raid tokens are read once and reused for the five raid rows.
        var tokens = attributes.RaidTokens ?? new RaidTokensSnapshot(0, 0, 0, 0, 0);
        return new[]
        {
            new CurrencySection(AccountSection, new[]
            {
                Row("Banked Gold", "Deposited at a bank teller; marketplace sales land here",
                    attributes.BankedGold),
                Row("Lazulite", "Bought from Rook in Nobis", attributes.Lazulite),
            }),
            new CurrencySection(CharacterSection, new[]
            {
                Row("Gold on hand", "Looted from monsters and earned selling to shops", attributes.Gold),
                Row("Ancient Coins", "Dropped by monsters in the Kasmanium Mines", attributes.GamePoints),
                Row("Earth Raid Points", "Awarded for completing the earth raid", tokens.Earth),
                Row("Wind Raid Points", "Awarded for completing the wind raid", tokens.Wind),
                Row("Fire Raid Points", "Awarded for completing the fire raid", tokens.Fire),
                Row("Water Raid Points", "Awarded for completing the water raid", tokens.Water),
                Row("Spirit Raid Points", "Awarded for completing the spirit raid", tokens.Spirit),
            }),
        };
    }

    /// <summary>
    /// Every amount goes through CurrencyFormat.Amount, so the grouping and format are the same on
    /// every row.
    /// </summary>
    private static CurrencyRow Row(string label, string source, ulong amount) =>
        new(label, source, CurrencyFormat.Amount(amount));
}
