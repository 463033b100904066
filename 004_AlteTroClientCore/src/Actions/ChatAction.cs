using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

/// <summary>
/// <c>chat</c>: speak publicly, or shout. Sends a single verb
/// envelope and waits for either a <c>ChatReceived</c> echo (the gateway's
/// broadcast back to everyone in earshot, including the speaker), a
/// <c>CommandRejected</c> or a <c>ServerNotice</c>:
/// <list type="bullet">
///   <item><description><c>CommandRejected</c>: a hard refusal; the reason code is
///   surfaced as <see cref="ChatActionResult.RejectReason"/>.</description></item>
///   <item><description>Rejected with <c>RateLimited</c>: the caller is hammering the
///   speech bucket. The action surfaces a <see cref="ChatActionResult.RateLimited"/>
///   flag plus the gateway's <c>RetryAfterMs</c> hint so the shell can back off cleanly
///   instead of treating this as a hard refusal.</description></item>
///   <item><description><c>ServerNotice</c> (rejection-as-text, e.g. the muted refusal):
///   the action surfaces <see cref="ChatActionResult.NoticeText"/> so the shell renders
///   the gateway's own words instead of swallowing them.</description></item>
/// </list>
/// Only a reply to this request ends the wait, so another speaker's line does not.
/// </summary>
public static class ChatAction
{
    /// <summary>
    /// The shout parameter defaults to false, which makes a plain say. Because Map returns a result
    /// for every event, the first reply to this request resolves the call, whatever its kind.
    /// </summary>
    public static Task<ChatActionResult> RunAsync(
        Session session, string text, CancellationToken ct, bool shout = false) =>
        VerbRunner.RunAsync(
            session,
            new ClientMessage { PublicMessage = new PublicMessage { Text = text, Shout = shout } },
            verb: "chat",
            onEvent: evt => ChatActionResult.Map(session, evt),
            ct: ct);
}

/// <summary>
/// Outcome of a <c>chat</c> round-trip. Terminal shapes:
/// echoed (your line came back on your console), rateLimited (your own
/// speech bucket refused — back off <see cref="RetryAfterMs"/>), rejected (hard
/// refusal), or a notice from the gateway.
/// </summary>
public sealed class ChatActionResult
{
    /// <summary>True iff the gateway's broadcast arrived back as a ChatReceived envelope.</summary>
    public required bool Echoed { get; init; }

    /// <summary>Sender's board serial when <see cref="Echoed"/> is true. Zero otherwise.</summary>
    public uint FromSerial { get; init; }

    /// <summary>Sender's display name when <see cref="Echoed"/> is true. Empty otherwise.</summary>
    public string FromCharacter { get; init; } = "";

    /// <summary>Echoed text body.</summary>
    public string Text { get; init; } = "";

    /// <summary>Whisper recipient name. Empty otherwise.</summary>
    public string ToCharacter { get; init; } = "";

    /// <summary>True when the broadcast was a shout rather than a say.</summary>
    public bool Shout { get; init; }

    /// <summary>True when the gateway rejected the call with <c>RateLimited</c>. The shell
    /// should respect <see cref="RetryAfterMs"/> before retrying.</summary>
    public bool RateLimited { get; init; }

    /// <summary>The gateway's hint about when to retry, in milliseconds. Zero on the non-
    /// rate-limited paths.</summary>
    public uint RetryAfterMs { get; init; }

    /// <summary>Rejection reason code when neither echoed nor rate-limited. Populated when
    /// the round-trip ended on a CommandRejected envelope that isn't <c>RateLimited</c>.</summary>
    public CommandRejected.Types.Reason? RejectReason { get; init; }

    /// <summary>Informational notice text the gateway sent in place of an echo (the
    /// notice path — e.g. the muted refusal). Populated when the round-trip ended on a
    /// <c>ServerNotice</c>; the shell renders it verbatim. Null on the normal echo.</summary>
    public string? NoticeText { get; init; }

    /// <summary>The character's state after the round-trip.</summary>
    public required GameState GameState { get; init; }

    /// <summary>Maps one terminal event to the round-trip outcome (echo / rate-limit /
    /// rejection / notice). Shared by <see cref="ChatAction"/> and
    /// <see cref="ChannelMessageAction"/> — channel speech uses the same terminals.</summary>
    internal static ChatActionResult Map(Session session, ServerEvent evt)
    {
        // Every branch of this switch returns a non-null result. When used as onEvent, that means
        // the first event seen always ends the round-trip.
        switch (evt.PayloadCase)
        {
            case ServerEvent.PayloadOneofCase.CommandRejected:
            {
                var cr = evt.CommandRejected;
                // RateLimited is split out so callers back off for RetryAfterMs instead of
                // treating it as a hard refusal. RejectReason stays null on this path.
                if (cr.Reason == CommandRejected.Types.Reason.RateLimited)
                {
                    return new ChatActionResult
                    {
                        Echoed = false,
                        RateLimited = true,
                        RetryAfterMs = cr.RetryAfterMs,
                        GameState = session.Snapshot(),
                    };
                }
                // Unlike the other actions, this path copies only the reason code. No refusal
                // wording is kept.
                return new ChatActionResult
                {
                    Echoed = false,
                    RejectReason = cr.Reason,
                    GameState = session.Snapshot(),
                };
            }
            // The notice text is passed through unchanged for the shell to render. Echoed is
            // false, and RejectReason stays null.
            case ServerEvent.PayloadOneofCase.ServerNotice:
            {
                // Rejection-as-text: the gateway answered in words.
                // Renderable, never a reconnect trigger.
                return new ChatActionResult
                {
                    Echoed = false,
                    NoticeText = evt.ServerNotice.Text,
                    GameState = session.Snapshot(),
                };
            }
            case ServerEvent.PayloadOneofCase.ChatReceived:
            {
                // The ChatReceived that replies to this request: the speaker's own echo.
                var cr = evt.ChatReceived;
                return new ChatActionResult
                {
                    Echoed = true,
                    FromSerial = cr.FromSerial,
                    FromCharacter = cr.FromCharacter,
                    Text = cr.Text,
                    ToCharacter = cr.ToCharacter,
                    Shout = cr.Shout,
                    GameState = session.Snapshot(),
                };
            }
            // Anything that is not a rejection, notice or echo still ends the wait. It yields
            // Echoed=false with no reason, text or notice, so callers cannot tell it apart from
            // other causes except by the snapshot.
            default:
                // Anything else is treated as a non-echo terminal so the caller's
                // await still resolves with a snapshot for diagnostics.
                return new ChatActionResult
                {
                    Echoed = false,
                    GameState = session.Snapshot(),
                };
        }
    }
}
