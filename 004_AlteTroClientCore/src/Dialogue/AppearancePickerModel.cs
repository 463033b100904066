using System;
using System.Collections.Generic;
using System.Linq;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Dialogue;

/// <summary>
/// Selection state for the appearance picker, kept separate from the reboot
/// control: the view reads it and renders, but never owns what is true.
/// </summary>
/// <remarks>
/// This is plumbing for the FUTURE picker. In the current build no flow opens an APPEARANCE
/// step: every ported <c>SetAppearance</c> call site (DomainMenu cosmetics, RavarSmith,
/// CasperTheCatClaws, RecomposingNyx, GihongGilgaeng, Sleeper) is dormant behind an
/// operator gate the running server never sets, and <c>SwitchHair</c>/<c>SwitchBooth</c>
/// stay byte-package-only. So no widget constructs an <see cref="AppearancePickerModel"/>
/// yet — the prompt-area router opens <c>DIALOGUE_APPEARANCE_NOT_YET_PORTING</c> instead
/// and the descriptor decode stays proven less by <c>ScreenDescriptorTests</c>.
/// </remarks>
public sealed class AppearancePickerModel
{
    /// <summary>
    /// Kept in scan order once, at construction; every lookup by ordinal walks this list, so a
    /// duplicated ordinal resolves to whichever copy sorts first.
    /// </summary>
    private readonly List<AppearanceSwatch> _colors;
    /// <summary>
    /// Each group's style list is filled in wire order and never reordered afterwards.
    /// </summary>
    private readonly List<AppearanceStyleGroup> _groups;

    /// <summary>Order-bucket boundaries of <see cref="OrderForScanning"/>.</summary>
    private const int BucketNeutral = 0, BucketHue = 1, BucketMissing = 2;

    /// <summary>A ramp avg with chroma below this is a grey and sorts into the neutral
    /// strip, by lightness. 0.1 clearly separates the server's greys (r==g==b, chroma 0)
    /// from any hue (pure hues sit at 1.0; 8-bit rounding buys real margin).</summary>
    private const double NeutralMaxChroma = 0.1;

    /// <summary>Hue bands over the wheel.</summary>
    private const int HueBands = 12;

    /// <param name="payload">The opened catalog (its ordinals/groups define the picker).</param>
    /// <param name="resolveRamp">The catalogs carry only ORDINALS; this resolves each to
    /// its palette ramp (RGB565 values) from the <c>hpf.spf</c> atlas — which lives in the
    /// client (<c>HairColorPalette</c>), so the engine stays art-free.</param>
    public AppearancePickerModel(AppearancePayload payload, Func<uint, IReadOnlyList<byte>> resolveRamp)
    {
        // Both are needed before anything is read: the ramp resolver runs once per catalog colour
        // during construction.
        ArgumentNullException.ThrowIfNull(payload);
        ArgumentNullException.ThrowIfNull(resolveRamp);

        // The current ids are copied straight off the payload and are not checked against the
        // catalog, so the current style or colour may be missing from both lists.
        CurrentStyleId = payload.CurrentStyle;
        CurrentColorOrdinal = payload.CurrentColor;
        // A null ramp from the resolver becomes an empty one, so that swatch sorts into the
        // missing bucket and can never be selected.
        _colors = OrderForScanning(payload.Colors.Select(
                c => new AppearanceSwatch(c.Ordinal, c.Name ?? string.Empty,
                    resolveRamp(c.Ordinal) ?? Array.Empty<byte>(), c.Price, c.Currency)))
            .ToList();
        // A style with a null group joins the empty-key bucket instead of throwing.
        _groups = GroupStyles(payload.Styles);

        // Preselect the NPC's current hair — but only if it is one of the listed swatches
        // with a renderable ramp (a catalog colour off the picker's list, or one whose ramp
        // did not resolve, cannot be shown lit). Nothing listed → first listed, so a commit
        // never carries an ordinal the spec's decoder would reject as unknown.
        var current = _colors.FirstOrDefault(c => c.Ordinal == CurrentColorOrdinal);
        // With no renderable swatch at all this falls to 0, which CanCommit then refuses because
        // no swatch with a ramp can match it.
        SelectedColorOrdinal = current is not null && current.HasRamp
            ? CurrentColorOrdinal
            : _colors.FirstOrDefault(c => c.HasRamp)?.Ordinal ?? 0;
    }

    /// <summary>Swatches in <see cref="OrderForScanning"/> visual order.</summary>
    public IReadOnlyList<AppearanceSwatch> Colors => _colors;

    /// <summary>
    /// Styles in <see cref="CharacterCatalogs.DecodeAppearance"/> order (gender ascending,
    /// stock beauties before the unlockable set) bucketed by their
    /// shared <see cref="StyleOption.Group"/>, one flat list per bucket.
    /// </summary>
    /// <remarks>
    /// Labels and the gender display NAMES are aisling.codex.json — ours to choose —
    /// while the TIER names "Beauty 1".."7" / "Winter Beauty 1".."7" are the original
    /// game's own, mapped 1:1 onto the server's hair values 1..7 (which ride the wire and
    /// the ledger). Buckets arrive from the server; the names do too.
    /// </remarks>
    public IReadOnlyList<AppearanceStyleGroup> Groups => _groups;

    /// <summary>The NPC's current hair (descriptor <c>appearance_selection.current_style</c>).</summary>
    public uint CurrentStyleId { get; }

    /// <summary>The NPC's current hair color (descriptor
    /// <c>appearance_selection.current_color</c>).</summary>
    public uint CurrentColorOrdinal { get; }

    /// <summary>The currently selected hair color (preselect: the NPC's current one).</summary>
    public uint SelectedColorOrdinal { get; private set; }

    /// <summary>The currently selected hair style. NOT PRESELECTED: the client holds
    /// only the 0-6 KIND (the server's ledger does not persist the tier; <c>Lookface</c>
    /// decays the gender by 10), so the style ROW — a per-tier id — is a choice the player
    /// makes, season-scoped. Null until a style is chosen, so a commit
    /// is always an explicit choice.</summary>
    public uint? SelectedStyleId { get; private set; }

    /// <summary>
    /// Whether a finished selection may be SENT (a style is gameplay
    /// input, so a client that may not send it must not render a pickable row).
    /// </summary>
    public bool CanCommit => SelectedStyleId.HasValue && (SelectedSwatch?.HasRamp ?? false);

    /// <summary>Selects a catalog color; refuses an unknown or ramp-less ordinal (such a
    /// swatch cannot be LAID unlit — the view forbids the gesture).</summary>
    public bool SelectColor(uint ordinal)
    {
        // Matches the first swatch carrying this ordinal; a swatch without a ramp is refused even
        // when it is the one currently worn.
        var swatch = _colors.FirstOrDefault(c => c.Ordinal == ordinal);
        if (swatch is null || !swatch.HasRamp)
        {
            return false;
        }

        // Only the colour changes here; a style picked earlier stays selected.
        SelectedColorOrdinal = ordinal;
        return true;
    }

    /// <summary>Selects a catalog style by id; refuses one not in the catalog.</summary>
    public bool SelectStyle(uint styleId)
    {
        // Searches every group, so a style id is valid no matter which bucket holds it.
        if (!_groups.Any(g => g.Styles.Any(s => s.StyleId == styleId)))
        {
            return false;
        }

        // There is no way back to null, so once a style is picked the model can only switch to
        // another style.
        SelectedStyleId = styleId;
        return true;
    }

    /// <summary>
    /// The beauty CHARGE of the staged selection: the style's price when the player picks
    /// hair they do NOT already wear; 0 for the current style (re-laying it is free) and
    /// while no style is chosen.
    /// </summary>
    public uint StyleCharge
        => SelectedStyleId is { } id && id != CurrentStyleId ? SelectedStyle?.Price ?? 0 : 0;

    /// <summary>
    /// The color CHARGE of the staged selection: a ramp other than the one already worn.
    /// Color prices are currency-tagged too (the picker line names the wallet).
    /// </summary>
    public uint ColorCharge
        => SelectedColorOrdinal == CurrentColorOrdinal ? 0 : SelectedSwatch?.Price ?? 0;

    /// <summary>The charge the player is steering toward — <see cref="StyleCharge"/> plus
    /// <see cref="ColorCharge"/> — and therefore the itemized commit line's amount when
    /// non-zero.</summary>
    public uint PendingCharge => StyleCharge + ColorCharge;

    /// <summary>The wallet a non-zero <see cref="PendingCharge"/> is denominated in — the
    /// currency the player is steering toward (the commit line names it).
    /// Null when the charge is zero, and also when the NPC prices style and color in
    /// DIFFERENT wallets and both are charged, since the commit line has one currency slot.</summary>
    public CurrencyType? PendingCurrency
    {
        get
        {
            // A zero charge adds no currency, so a free half never voids the other half's wallet.
            var styleCurrency = StyleCharge > 0 ? SelectedStyle?.Currency : null;
            var colorCurrency = ColorCharge > 0 ? SelectedSwatch?.Currency : null;
            if (styleCurrency.HasValue && colorCurrency.HasValue)
            {
                // With both halves charged in different wallets the result is null, even though
                // PendingCharge still holds their summed amount.
                return styleCurrency == colorCurrency ? styleCurrency : null;
            }

            // With neither half charged both are null, matching a zero PendingCharge.
            return styleCurrency ?? colorCurrency;
        }
    }

    /// <summary>The selected hair color swatch.</summary>
    public AppearanceSwatch? SelectedSwatch
        => _colors.FirstOrDefault(c => c.Ordinal == SelectedColorOrdinal);

    /// <summary>The selected hair style option.</summary>
    public StyleOption? SelectedStyle
    {
        get
        {
            // Before any style is chosen this is null, which keeps StyleCharge at 0.
            if (SelectedStyleId is not { } id)
            {
                return null;
            }

            return _groups.SelectMany(g => g.Styles).FirstOrDefault(s => s.StyleId == id);
        }
    }

    /// <summary>
    /// Styles → buckets by their already-sorted shared group name (<see cref="StyleOption.Group"/>,
    /// produced by <see cref="CharacterCatalogs.DecodeAppearance"/> via the hair contract's
    /// group derivation — the client no longer derives gender from ids, so no 2ⁿ−1 bitmask
    /// leaks in). Order is the descriptor's own (gender ascending → Male, Female, Unisex),
    /// first-occurrence, so a one-gender wire yields one group.
    /// </summary>
    private static List<AppearanceStyleGroup> GroupStyles(IEnumerable<StyleOption> styles)
    {
        // Groups are split on changes of key between neighbouring styles, not by lookup. Input
        // A,A,B,A gives three groups: A, B, A.
        var groups = new List<AppearanceStyleGroup>();
        List<StyleOption>? current = null;
        string? currentKey = null;
        foreach (var style in styles)
        {
            // A null group and an empty string share a key, so the two merge into one bucket.
            var key = style.Group ?? string.Empty;
            if (current is null || key != currentKey)
            {
                current = new List<StyleOption>();
                currentKey = key;
                groups.Add(new AppearanceStyleGroup(key, current));
            }

            current.Add(style);
        }

        return groups;
    }

    /// <summary>
    /// Rearranges the palette into a scan that moves eyes logically: greys first
    /// (saturation 0) across the top in ONE row, EVERY grey a Lightness variation — lightest
    /// to darkest — and then every hue the server offers, walked around the wheel (hue
    /// ascending). Which hues appear is the server's data: every hair hue is offered ACROSS
    /// the lightness ramp, and lightness and saturation are one axis not three — the stock
    /// numbering simply places every neutral on the far end of that axis, so "grey" is the
    /// low-saturation zone of the same spectrum. The wheel is built as
    /// AISLES, one per hue band, each a top-to-bottom light→dark column; reading the grid
    /// rows across crosses every aisle at the same shade, and in the stock set every cross
    /// is a near-grey — the wheel's centre line — which is why the picker shows them as a
    /// NEUTRAL strip over the top of the wheel rather than as a grid row. Anything with no
    /// renderable ramp sorts last.
    /// </summary>
    private static IEnumerable<AppearanceSwatch> OrderForScanning(IEnumerable<AppearanceSwatch> colors)
        => colors
            .Select(c => (Swatch: c, Key: SortKey(c)))
            .OrderBy(x => x.Key.Bucket)
            .ThenBy(x => x.Key.Key1)
            .ThenBy(x => x.Key.Key2)
            .ThenBy(x => x.Swatch.Ordinal)
            .Select(x => x.Swatch);

    /// <summary>One swatch's place in the scan: (bucket, key1, key2), ordered
    /// bucket → key1 → key2. <c>BucketNeutral</c>: ordered by lightness (light → dark) across
    /// the top strip. <c>BucketHue</c>: <c>key1</c> is the hue band (so bands stay CONTIGUOUS
    /// — the aisles) and <c>key2</c> is −lightness, so each aisle reads light → dark down its
    /// own column. <c>BucketMissing</c>: after everything renderable.</summary>
    private static (int Bucket, double Key1, double Key2) SortKey(AppearanceSwatch swatch)
    {
        // A swatch without a ramp has no average colour to analyse; all such swatches tie here and
        // end up ordered by ordinal.
        if (!swatch.HasRamp)
        {
            return (BucketMissing, 0, 0);
        }

        // The hue, chroma and lightness come from the ramp's average colour, not from either end
        // of the ramp.
        var (r, g, b) = swatch.Average;
        var (hue, chroma, lightness) = Analyse(r, g, b);

        // Lightness is negated so that ascending order runs light to dark. For a hue, 0.95 × 12 =
        // 11.4 gives band 11. The modulo folds a hue of exactly 1.0 (band 12) back onto band 0.
        return chroma < NeutralMaxChroma
            ? (BucketNeutral, -lightness, 0)
            : (BucketHue, (int)(hue * HueBands) % HueBands, -lightness);
    }

    /// <summary>
    /// HSL analysis of an 8-bit triple: hue in [0,1], saturation (chroma) and lightness both
    /// 0..1. The standard max/min formulation — chosen because lightness is the screenplay's
    /// own definition of it (the ramp's bright end, <c>HairColorPalette.Shade</c>): on the
    /// spf ramps lightness = (max + min) / 2 holds to within ±1/255, since the built-in ramps
    /// keep R:G:B at the base hue's ratios across the lightness axis (measured). An ACHROMATIC
    /// triple gets hue 0, chroma 0.
    /// </summary>
    private static (double Hue, double Chroma, double Lightness) Analyse(byte r, byte g, byte b)
    {
        // Each channel is scaled to 0..1. For example, (255,128,0) gives max 1, min 0, lightness
        // 0.5 and chroma 1.
        double rn = r / 255.0, gn = g / 255.0, bn = b / 255.0;
        var max = Math.Max(rn, Math.Max(gn, bn));
        var min = Math.Min(rn, Math.Min(gn, bn));
        var lightness = (max + min) / 2;
        var chroma = max - min;
        // This guards the divisions below; for a grey the hue would be undefined anyway.
        if (chroma < 1e-9)
        {
            return (0, 0, lightness);
        }

        double h;
        if (Math.Abs(max - rn) < 1e-9)
        {
            // Adding 6 when green is below blue keeps the red sector from going negative, so the
            // hue after dividing by 6 stays in [0,1).
            h = (gn - bn) / chroma + (gn < bn ? 6 : 0);
        }
        else if (Math.Abs(max - gn) < 1e-9)
        {
            h = (bn - rn) / chroma + 2;
        }
        else
        {
            h = (rn - gn) / chroma + 4;
        }

        // For (255,128,0): h = (0.502 − 0) / 1 = 0.502, then 0.502 / 6 gives a hue of about 0.084,
        // which falls in band 1.
        return (h / 6, chroma, lightness);
    }
}
