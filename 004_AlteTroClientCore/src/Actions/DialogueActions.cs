/*
 * Sends dialogue messages, either opening an NPC conversation or answering a screen, and turns the
 * server's reaction into a JSON-serialisable DialogueActionResult. SendAndAwaitAsync records the
 * current screen token, subscribes, sends with a fresh request id, and waits up to five seconds
 * for a screen, a close, or a rejection of that request. SettleScreenAsync then handles a screen
 * by waiting briefly for a close that may trail it. It also compares screen tokens to tell whether
 * the dialogue moved on.
 */
using System.Threading.Channels;
using AlteTro.Client.Core.Dialogue;
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

public sealed class DialogueActionResult
{
    [System.Text.Json.Serialization.JsonPropertyName("responded")]
    public required bool Responded { get; init; }

    [System.Text.Json.Serialization.JsonPropertyName("dialogue")]
    public DialogueSnapshot? Dialogue { get; init; }

    [System.Text.Json.Serialization.JsonPropertyName("closed")]
    public required bool Closed { get; init; }

    /// <summary>
    /// True when a different screen or a close came back; a rejection leaves it false.
    /// </summary>
    [System.Text.Json.Serialization.JsonPropertyName("advanced")]
    public required bool Advanced { get; init; }

    [System.Text.Json.Serialization.JsonPropertyName("closeReason")]
    public string? CloseReason { get; init; }

    [System.Text.Json.Serialization.JsonPropertyName("rejectReason")]
    public string? RejectReason { get; init; }

    [System.Text.Json.Serialization.JsonPropertyName("rejectDetail")]
    public string? RejectDetail { get; init; }

    [System.Text.Json.Serialization.JsonPropertyName("snapshot")]
    public GameState? GameState { get; init; }
}

public static class DialogueActions
{
    /// <summary>
    /// Limit on the wait for the first screen, close or rejection after a send.
    /// </summary>
    private static readonly TimeSpan Timeout = TimeSpan.FromSeconds(5);

    /// <summary>
    /// Short extra wait after a screen, used only to catch a DialogueClose that follows it.
    /// </summary>
    private static readonly TimeSpan SettleWindow = TimeSpan.FromMilliseconds(250);

    public static Task<DialogueActionResult> OpenAsync(Session session, uint npcSerial, CancellationToken ct)
        => SendAndAwaitAsync(session, DialogueVerbs.Open(npcSerial), "OpenDialogue", ct);

    public static Task<DialogueActionResult> RespondAsync(
        Session session,
        ClientMessage response,
        CancellationToken ct)
        => SendAndAwaitAsync(session, response, $"DialogueResponse({response.DialogueResponse?.SelectionCase})", ct);

    private static async Task<DialogueActionResult> SendAndAwaitAsync(
        Session session,
        ClientMessage message,
        string label,
        CancellationToken ct)
    {
        // This is read before the send, so it holds the screen being answered, or null if no
        // dialogue was open.
        var priorScreenToken = session.Snapshot().Dialogue?.ScreenToken;
        var (reader, sub) = session.Subscribe();
        using var _ = sub;

        var requestId = session.NextRequestId();
        message.RequestId = requestId;
        await session.SendAsync(message, ct);

        // Screens and closes are accepted whatever request they answer. A rejection, however, must
        // carry this requestId, so a failure from some other command cannot end the wait.
        var e = await SessionEventStream.AwaitFirstAsync(
     reader,
     ev =>
         ev.PayloadCase is ServerEvent.PayloadOneofCase.DialogueScreen or ServerEvent.PayloadOneofCase.DialogueClose ||
         (ev.PayloadCase == ServerEvent.PayloadOneofCase.CommandRejected && ev.InReplyTo == requestId),
     Timeout,
     label,
     ct);

        switch (e.PayloadCase)
        {
            case ServerEvent.PayloadOneofCase.DialogueScreen:
                return await SettleScreenAsync(session, reader, e.DialogueScreen, priorScreenToken, ct);

            case ServerEvent.PayloadOneofCase.DialogueClose:
                return new DialogueActionResult
                {
                    Responded = true,
                    Closed = true,
                    Advanced = true,
                    CloseReason = e.DialogueClose.Reason.ToString(),
                    GameState = session.Snapshot()
                };

            // Given the predicate above, only a CommandRejected with this requestId reaches here.
            // An empty Detail becomes null.
            default:
                return new DialogueActionResult
                {
                    Responded = false,
                    Closed = false,
                    Advanced = false,
                    RejectReason = e.CommandRejected.Reason.ToString(),
                    RejectDetail = string.IsNullOrEmpty(e.CommandRejected.Detail) ? null : e.CommandRejected.Detail,
                    GameState = session.Snapshot()
                };
        }
    }

    private static async Task<DialogueActionResult> SettleScreenAsync(
        Session session,
        ChannelReader<ServerEvent> reader,
        DialogueScreen screen,
        uint? priorScreenToken,
        CancellationToken ct)
    {
        // Example: with no prior dialogue (null token), advanced is true. With prior token 7 and a
        // new screen token of 7, it is false, because the same screen came back.
        var advanced = priorScreenToken is not { } p || screen.ScreenToken != p;
        try
        {
            // This uses the same reader, so events after the screen are seen in arrival order. A
            // close within 250 ms marks the result closed while it still carries the last screen.
            var evt = await SessionEventStream.AwaitFirstAsync(
       reader,
       e => e.PayloadCase == ServerEvent.PayloadOneofCase.DialogueClose,
       SettleWindow,
       "trailing DialogueClose",
       ct);
            return new DialogueActionResult
            {
                Responded = true,
                Closed = true,
                Advanced = advanced,
                CloseReason = evt.DialogueClose.Reason.ToString(),
                Dialogue = DialogueSnapshot.FromProto(screen),
                GameState = session.Snapshot()
            };
        }
        catch (TimeoutException)
        {
            // No close arrived in the window, so whether the dialogue is closed is read from the
            // snapshot's Dialogue being null.
            var state = session.Snapshot();
            return new DialogueActionResult
            {
                Responded = true,
                Closed = state.Dialogue == null,
                Advanced = advanced,
                Dialogue = DialogueSnapshot.FromProto(screen),
                GameState = state
            };
        }
    }
}
