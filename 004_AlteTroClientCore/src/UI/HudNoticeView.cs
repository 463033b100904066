/*
 * Immutable value snapshot of one HUD notice: id, kind, three text parts, remaining milliseconds
 * and a held flag.
 */
namespace AlteTro.Client.Core.UI;

public readonly record struct HudNoticeView(
    long Id,
    HudNoticeKind Kind,
    string Header,
    string Body,
    string Detail,
    int RemainingMs,
    bool Held);
