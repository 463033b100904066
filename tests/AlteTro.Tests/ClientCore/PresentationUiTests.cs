/*
 * Tests for the client's presentation helpers, which are pure functions of their inputs with no
 * session or rendering behind them. They cover the HUD notice stack's lifetime rules, world-map
 * label placement, trade snapshot mapping and exchange status, status-effect timer bands, the
 * currency ledger and merchant balances, and floating combat number text. Every input is built
 * inline, and each assertion pins the exact values the helper must produce.
 */
using AlteTro.Client.Core;
using AlteTro.Client.Core.Dialogue;
using AlteTro.Client.Core.Rendering;
using AlteTro.Client.Core.UI;
using AlteTro.Networking.Protocol;

namespace AlteTro.Tests.ClientCore;

public class PresentationUiTests
{
    [Fact]
    public void HudNotices_EvictSoonestExpiringAndExpireOnDeadline()
    {
        // Every notice here is pushed at time 0 unless a later time is given, so a deadline is the
        // start time plus the lifetime the stack settled on.
        var stack = new HudNoticeStack();
        var a = stack.Push(HudNoticeKind.Help, "h", "b", null, 5000, 0).Note;
        var b = stack.Push(HudNoticeKind.QuestComplete, "q", "done", null, 200, 0).Note;
        stack.Push(HudNoticeKind.AchievementUnlocked, "a", "x", null, 90_000, 0);
        // The requested lifetimes are clamped at both ends: the 200 ms quest notice is expected to
        // end at 1000, and the 90 000 ms achievement keeps only 60 000.
        Assert.Equal((1000L, 60_000), (b.ExpiresAtMs, stack.Visible[2].TtlMs));

        // A fourth push at 10 ms is expected to displace b, because its deadline of 1000 is the
        // earliest of 5000, 1000 and 60 000.
        Assert.Equal(b.Id, stack.Push(HudNoticeKind.Help, "h2", "b2", null, 8000, 10).Displaced);
        // The deadline counts as inclusive: at 4999 nothing has expired, and at exactly 5000 the
        // notice a, pushed at 0 with 5000 ms, expires.
        Assert.Empty(stack.Expire(4999));
        Assert.Equal(new[] { a.Id }, stack.Expire(5000));

        // A deferred notice starts its clock when it is released rather than when it is pushed, so
        // release at 12 000 plus 5000 ms gives 17 000.
        var held = stack.Push(HudNoticeKind.Help, "d", "d", null, 5000, 0, defer: true).Note;
        stack.Release(12_000);
        Assert.Equal(17_000, stack.Visible.Single(n => n.Id == held.Id).ExpiresAtMs);

        // A quest-complete note is expected to become a splash banner whose bright text is the
        // notice's body, "done".
        var splash = ProgressNotice.For(b);
        Assert.Equal((ProgressNotice.QuestBanner, "done", true), (splash.Banner, splash.Bright, splash.Splash));
    }

    [Fact]
    public void WorldMapLabels_SeparateCollidingLabelsInsideMap()
    {
        // The first two labels are 60 by 16 and anchored 2 and 4 pixels apart, so they overlap;
        // the third sits near the top-right corner of the 800 by 600 map.
        var placed = WorldMapLabelLayout.Resolve(new[]
        {
            new WorldMapLabelInput(100, 100, 60, 16),
            new WorldMapLabelInput(102, 104, 60, 16),
            new WorldMapLabelInput(700, 5, 60, 16),
        }, 800, 600);

        // The second label must be pushed below the first by at least the label height plus the
        // default gap.
        Assert.True(placed[0].Y + 16 + WorldMapLabelLayout.DefaultGap <= placed[1].Y);
        // The label anchored at x 700 is expected to the anchor's left, at 700 minus the default
        // offset minus its 60 width.
        Assert.Equal(700 - WorldMapLabelLayout.DefaultOffset - 60, placed[2].X);
        // The label anchored at y 5 must not be moved above the top edge.
        Assert.True(placed[2].Y >= 0);
    }

    [Fact]
    public void Trade_MapsSnapshotAndDerivesExchangeStatus()
    {
        // The partner's name carries surrounding spaces, and its one item gives no quantity.
        var snapshot = new TradeSnapshot
        {
            TradeId = 4,
            You = new TradeParticipant { Name = "Me", OutOfRoom = true },
            Them = new TradeParticipant { Serial = 9, Name = " Bob ", Accepted = true, Items = { new TradeOfferItem { Name = "Axe" } } },
        };
        var state = TradeSnapshotMapping.FromProto(snapshot);
        // The mapping is expected to read the missing quantity as 1 and to turn OutOfRoom on the
        // own side into CanReceive false.
        Assert.Equal((9u, 1u, false), (state.PartnerSerial, state.View.Partner.Items[0].Quantity, state.View.Self.CanReceive));

        var status = ExchangeStatus.Compute(state.View);
        // The warning uses the trimmed partner name, "Bob" rather than " Bob ".
        Assert.Equal("You don't have room for everything Bob is offering.", status.RoomWarning);
        Assert.Equal(("Bob accepted", true, ExchangeStage.Negotiating), (status.PartnerStatusText, status.AcceptButtonDisabled, status.Stage));

        // The same view with the own side also accepted is expected to move to Executing and
        // enable the button.
        var both = ExchangeStatus.Compute(state.View with { Self = state.View.Self with { Accepted = true } });
        Assert.Equal((ExchangeStage.Executing, false), (both.Stage, both.AcceptButtonDisabled));
        // An empty snapshot has no partner acceptance, so the status text is the waiting message.
        Assert.Equal("Waiting for your partner…", ExchangeStatus.Compute(TradeSnapshotMapping.FromProto(new TradeSnapshot()).View).PartnerStatusText);
    }

    /// <summary>
    /// 60 000 ms is the boundary between White and Red. The fill matches remaining time over 60 000
    /// capped at 1: 30 000 gives 0.5 and 15 000 gives 0.25.
    /// </summary>
    [Theory]
    [InlineData(60_001ul, StatusEffectBand.White, 1f)]
    [InlineData(60_000ul, StatusEffectBand.Red, 1f)]
    [InlineData(30_000ul, StatusEffectBand.Green, 0.5f)]
    [InlineData(15_000ul, StatusEffectBand.Blue, 0.25f)]
    public void StatusEffects_BandAndFillByRemainingTime(ulong ms, StatusEffectBand band, float fill)
    {
        Assert.Equal(band, StatusEffectBar.Band(ms));
        Assert.Equal(fill, StatusEffectBar.Fill(ms));
    }

    [Fact]
    public void CurrencyLedger_FormatsWalletsAndReadsMissingRaidTokensAsZero()
    {
        // RaidTokens is left unset here, so every raid currency must read as zero rather than
        // fail.
        var attributes = new AttributesSnapshot { Gold = 165_000, BankedGold = 2_500_000 };

        var sections = CurrencyLedger.Build(attributes);
        // The account section, which holds banked gold, comes before the character section.
        Assert.Equal(new[] { CurrencyLedger.AccountSection, CurrencyLedger.CharacterSection }, sections.Select(s => s.Title));
        Assert.Equal("2,500,000", sections[0].Rows[0].Amount);
        // The first three character rows are gold followed by two zero amounts, formatted with
        // thousands separators.
        Assert.Equal(new[] { "165,000", "0", "0" }, sections[1].Rows.Take(3).Select(r => r.Amount));
        Assert.Equal(0u, MerchantPurse.Balance(attributes, CurrencyType.EarthRaidPoints));

        // The expected readings place Water raid points at the fourth value, 4, and the last
        // character row at the fifth, 1200.
        attributes.RaidTokens = new RaidTokensSnapshot(1, 2, 3, 4, 1200);
        Assert.Equal("1,200", CurrencyLedger.Build(attributes)[1].Rows[^1].Amount);
        Assert.Equal(4u, MerchantPurse.Balance(attributes, CurrencyType.WaterRaidPoints));
    }

    /// <summary>
    /// Damage keeps its minus sign, heals gain a plus, and a critical hit appends "!".
    /// </summary>
    [Theory]
    [InlineData(-3210, true, "-3210!")]
    [InlineData(-1840, false, "-1840")]
    [InlineData(220, true, "+220!")]
    public void FloatingNumbers_SignDamageAndHeals(int amount, bool crit, string text) =>
        Assert.Equal(text, FloatingNumberStack.FormatText(amount, crit));
}
