using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

/// <summary>A pure verdict on whether a spell may be cast right now.</summary>
/// <remarks>
/// The machine-readable <see cref="Refusal"/> carries the mapped wire
/// <see cref="CommandRejected.Types.Reason"/> plus a single human message. Target resolution needs
/// the snapshots' spell vocabulary, so the server remains authoritative; this stops a cast that
/// would be refused anyway.
/// </remarks>
public readonly record struct SpellCastPlan(
    SpellCastRefusal Refusal,
    string Name,
    uint CastLines,
    SpellTargetType TargetType,
    uint CooldownRemainingMs)
{
    /// <summary>Whether the cast may be requested.</summary>
    public bool Allowed => Refusal == SpellCastRefusal.None;

    /// <summary>Human-readable lock detail.</summary>
    public string LockDetail { get; init; } = string.Empty;

    /// <summary>The local spellbook prompt required before the request is sent.</summary>
    public SpellPromptKind PromptKind { get; init; } = SpellPromptKind.Unspecified;

    /// <summary>
    /// Only NotLoggedIn, OnCooldown and Locked have their own wire reason. UnknownSpell,
    /// WrongTargetType and None all fall through to InvalidRequest, so read this only when Allowed
    /// is false.
    /// </summary>
    public CommandRejected.Types.Reason RejectReason => Refusal switch
    {
        SpellCastRefusal.NotLoggedIn => CommandRejected.Types.Reason.NotLoggedIn,
        SpellCastRefusal.OnCooldown => CommandRejected.Types.Reason.OnCooldown,
        SpellCastRefusal.Locked => CommandRejected.Types.Reason.PreOccupied,
        _ => CommandRejected.Types.Reason.InvalidRequest,
    };

    /// <summary>
    /// Locked shows LockDetail, which stays empty unless set at construction. None yields an empty
    /// message.
    /// </summary>
    public string RejectDetail => Refusal switch
    {
        SpellCastRefusal.NotLoggedIn => "not logged in",
        SpellCastRefusal.UnknownSpell => "spell not known",
        SpellCastRefusal.OnCooldown => $"on cooldown for {CooldownRemainingMs}ms",
        SpellCastRefusal.Locked => LockDetail,
        SpellCastRefusal.WrongTargetType => $"spell is a {TargetType} spell",
        _ => string.Empty,
    };
}

public sealed record TradeActionResult
{
    public required bool Ok { get; init; }
    public CommandRejected.Types.Reason? RejectReason { get; init; }
    public string RejectDetail { get; init; }

    /// <summary>
    /// Only a TradeAck payload counts as success. Any other unexpected payload becomes a
    /// refusal with no RejectReason, so callers must not assume a reason accompanies Ok being
    /// false.
    /// </summary>
    internal static TradeActionResult Map(ServerEvent evt) => evt.PayloadCase switch
    {
        ServerEvent.PayloadOneofCase.CommandRejected => new TradeActionResult
        {
            Ok = false,
            RejectReason = evt.CommandRejected.Reason,
            RejectDetail = VerbRunner.RejectDetail(evt.CommandRejected),
        },
        ServerEvent.PayloadOneofCase.TradeAck => new TradeActionResult { Ok = true },
        _ => new TradeActionResult { Ok = false },
    };
}

public readonly record struct TradeOfferLine(uint Slot, uint Quantity = 0);
