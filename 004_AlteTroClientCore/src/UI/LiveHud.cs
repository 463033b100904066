namespace AlteTro.Client.Core.UI;

/// <summary>HUD notifications with a time to live.</summary>
public readonly record struct LiveHudNotice(
    long Id,
    HudNoticeKind Kind,
    string Header,
    string Body,
    string Detail,
    int TtlMs,
    long ExpiresAtMs);

/// <summary>
/// EvictedId is null when adding this notice pushed out no older one.
/// </summary>
public readonly record struct HudNoticePush(LiveHudNotice Added, long? EvictedId);
