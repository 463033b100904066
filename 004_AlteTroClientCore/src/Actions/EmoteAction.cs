/*
 * Plays a body-animation emote by sending Emote through VerbRunner. It reports the animation the
 * server echoed in EmotePlayed, or the rejection that came back instead, each with a session
 * snapshot.
 */
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

public static class EmoteAction
{
    /// <summary>
    /// The optional requestId is forwarded unchanged as VerbRunner's last argument, a parameter the
    /// drop actions do not pass.
    /// </summary>
    public static Task<EmoteActionResult> RunAsync(
        Session session,
        uint bodyAnimation,
        CancellationToken ct,
        uint? requestId = null)
        => VerbRunner.RunAsync(
            session,
            new ClientMessage { Emote = new Emote { BodyAnimation = bodyAnimation } },
            "emote",
            (evt, s) => evt.PayloadCase != ServerEvent.PayloadOneofCase.EmotePlayed
                ? null
                : new EmoteActionResult
                {
                    Played = true,
                    BodyAnimation = evt.EmotePlayed.BodyAnimation,
                    GameState = s.Snapshot()
                },
            (s, cr) => new EmoteActionResult
            {
                Played = false,
                RejectReason = cr?.Reason,
                RejectDetail = VerbRunner.RejectDetail(cr),
                GameState = s.Snapshot()
            },
            ct,
            requestId);
}

public sealed class EmoteActionResult
{
    public required bool Played { get; init; }
    /// <summary>
    /// Comes from the server's EmotePlayed, not the requested value, and stays 0 on failure.
    /// </summary>
    public uint BodyAnimation { get; init; }
    public CommandRejected.Types.Reason? RejectReason { get; init; }
    public string? RejectDetail { get; init; }
    public required GameState GameState { get; init; }
}
