using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Actions;

/// <summary>
/// <c>channel-message</c>: speak on a chat <b>channel</b>. Sends a single
/// verb envelope and waits for the gateway's echo, projecting refusals, rate
/// limits and notices the same way <see cref="ChatAction"/> does.
/// </summary>
public static class ChannelMessageAction
{
    /// <summary>
    /// There is no onRejected callback here. Rejections, rate limits and notices all go through
    /// ChatActionResult.Map, so every reply to this request becomes a result, not only the channel echo.
    /// </summary>
    public static Task<ChatActionResult> RunAsync(
        Session session, ChatReceived.Types.ChatChannel channel, string text, CancellationToken ct) =>
        VerbRunner.RunAsync(
            session,
            new ClientMessage { ChannelMessage = new ChannelMessage { Channel = channel, Text = text } },
            verb: "channel_message",
            onEvent: evt => ChatActionResult.Map(session, evt),
            ct: ct);
}
