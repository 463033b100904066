/*
 * Tests client-side dialogue and chat logic without a server. It checks which surface and footer
 * commit each dialogue payload gets, and the fields dialogue verbs place in responses. It also
 * covers hotkey, label and rejection-text helpers, and pending-verb timing. The appearance
 * picker's pricing is traced through a sequence of style and colour selections. The whisper
 * composer is driven through reply, shout, group and target-cycling states, where each call relies
 * on state left by the calls before it.
 */
using AlteTro.Client.Core;
using AlteTro.Client.Core.Chat;
using AlteTro.Client.Core.Dialogue;
using AlteTro.Networking.Protocol;

namespace AlteTro.Tests.ClientCore;

public class PresentationDialogueChatTests
{
    [Theory]
    [InlineData(DialogueScreen.PayloadOneofCase.None, DialogueSurface.Hud, "None")]
    [InlineData(DialogueScreen.PayloadOneofCase.TextChoice, DialogueSurface.Hud, "ListSelection")]
    [InlineData(DialogueScreen.PayloadOneofCase.Sell, DialogueSurface.Modal, "ListSelection")]
    [InlineData(DialogueScreen.PayloadOneofCase.NumberInput, DialogueSurface.Modal, "NumberSubmit")]
    [InlineData(DialogueScreen.PayloadOneofCase.TextInput, DialogueSurface.Modal, "TextSubmit")]
    [InlineData(DialogueScreen.PayloadOneofCase.Appearance, DialogueSurface.Modal, "AppearanceSelect")]
    public void Dialogue_RoutesSurfaceAndFooterCommit(DialogueScreen.PayloadOneofCase payload, DialogueSurface surface, string commit)
    {
        Assert.Equal(surface, DialogueSurfaceRouter.ForPayload(payload));
        Assert.Equal(commit, DialogueFooterCommit.For(payload).Kind.ToString());
    }

    [Fact]
    public void Dialogue_VerbsCarryRoutingAndHelpersResolveKeysAndText()
    {
        // Arguments map to screen token 7, NPC serial 3, conversation 11, style 2 and colour
        // ordinal 5, as the tuple below checks.
        var msg = DialogueVerbs.Appearance(7, 3, 11, styleId: 2, colorOrdinal: 5);
        var r = msg.DialogueResponse;
        Assert.Equal((7u, 3u, 11ul, 2u, 5u), (r.ScreenToken, r.NpcSerial, r.ConversationId, r.Appearance.StyleId, r.Appearance.ColorOrdinal));
        Assert.Equal("dialogue_response", WireTypeNames.Of(msg.PayloadCase));
        Assert.Equal(ChromeAction.ReturnToTop, DialogueVerbs.Chrome(1, 2, 3, ChromeAction.ReturnToTop).DialogueResponse.ChromeAction);

        var options = new[] { new Option(), new Option(), new Option { Hotkey = 1 } };
        // Only the third option carries Hotkey 1. Digit 1 resolves to no option (-1) and digit 2
        // to index 1.
        Assert.Equal((-1, 1), (DialogueHotkeys.IndexForDigit(options, 1), DialogueHotkeys.IndexForDigit(options, 2)));
        Assert.Equal("Return to Top", DialogueChromeLabel.For(ChromeAction.ReturnToTop));
        Assert.Equal("Couldn't start the conversation.",
            DialogueRejectionNotice.For(CommandRejected.Types.VerbTag.OpenDialogue, CommandRejected.Types.Reason.InvalidRequest));

        var pending = new AlteTro.Client.Core.UI.PendingVerb();
        // Committed with a one-second timeout, Tick first reports expiry at 1250 ms, not at 1249.
        pending.Commit(TimeSpan.FromSeconds(1));
        Assert.False(pending.Tick(TimeSpan.FromMilliseconds(1249)));
        Assert.True(pending.Tick(TimeSpan.FromMilliseconds(1250)));
        Assert.True(pending.Resolve() && !pending.Inert);
    }

    [Fact]
    public void AppearancePicker_ChargesOnlyChangedHalvesAndMixedWalletsHaveNoCurrency()
    {
        var payload = new AppearancePayload
        {
            CurrentStyle = 1,
            CurrentColor = 2,
            Colors =
            {
                new ColorOption { Ordinal = 2, Price = 10, Currency = CurrencyType.Gold },
                new ColorOption { Ordinal = 3, Price = 100, Currency = CurrencyType.Gold },
                new ColorOption { Ordinal = 4, Price = 50, Currency = CurrencyType.GamePoints },
                new ColorOption { Ordinal = 5, Price = 1 },
            },
            Styles =
            {
                new StyleOption { StyleId = 1, Price = 20, Currency = CurrencyType.Gold },
                new StyleOption { StyleId = 2, Price = 30, Currency = CurrencyType.Gold },
            },
        };
        // The colour-preview function returns null for ordinal 5 and three bytes scaled by ordinal
        // for the rest.
        var picker = new AppearancePickerModel(payload, o => o == 5 ? null! : new byte[] { (byte)(o * 40), 0, 0 });

        // The picker starts at the current colour 2 with nothing to pay, so there is nothing to
        // commit.
        Assert.Equal((2u, false, 0u), (picker.SelectedColorOrdinal, picker.CanCommit, picker.PendingCharge));
        // Colour 5 has no price currency and no preview, yet it stays in the list, though
        // selecting it fails below.
        Assert.Equal(5u, picker.Colors[^1].Ordinal);
        Assert.True(picker.SelectStyle(2) && picker.SelectColor(3));
        // 130 = style 2 at 30 + colour 3 at 100, both Gold. Unchanged halves would add nothing.
        Assert.Equal((130u, CurrencyType.Gold, true), (picker.PendingCharge, picker.PendingCurrency, picker.CanCommit));
        Assert.True(picker.SelectColor(4));
        // Style 2 in Gold plus colour 4 in GamePoints mixes wallets, so no single currency is
        // reported.
        Assert.Null(picker.PendingCurrency);
        Assert.False(picker.SelectColor(5) || picker.SelectStyle(99));
        Assert.True(picker.SelectStyle(1) && picker.SelectColor(2));
        // Returning to the current style 1 and colour 2 makes the charge 0 again.
        Assert.Equal(0u, picker.PendingCharge);
    }

    [Fact]
    public void Whisper_ComposerDecidesSendKindAndScope()
    {
        var c = new WhisperComposer();
        // A whisper from another player, Ann, becomes the reply target.
        c.NoteInboundChat(whisper: true, "Ann", fromSelf: false);
        c.ComposeRequested(reply: true);
        var sent = c.Classify("hi");
        Assert.Equal((ChatSubmitKind.SendWhisper, "Ann"), (sent.Kind, sent.Target));
        Assert.Equal(ChatReceived.Types.ChatChannel.Whisper, WhisperComposer.SentOn(sent.Kind));

        c.NoteSubmitted(sent);
        // After a whisper is sent, the scope drops back to Public.
        Assert.Equal(ChatScope.Public, c.Scope);
        // A leading "! " marks a shout and is removed from the text. A lone "!" exits.
        Assert.Equal((ChatSubmitKind.SendShout, "hello"), (c.Classify("! hello").Kind, c.Classify("! hello").Text));
        Assert.Equal(ChatSubmitKind.Exit, c.Classify("!").Kind);
        Assert.Equal(ChatSubmitKind.SendPublic, c.Classify("yo").Kind);

        c.ComposeRequested(reply: false);
        // In a non-reply compose, "!!" asks for target confirmation. Once confirmed, later text
        // goes to the group, which is sent on the Party channel.
        Assert.Equal(ChatSubmitKind.ConfirmTarget, c.Classify("!!").Kind);
        Assert.Equal(TargetConfirmation.Confirmed, c.ConfirmTarget("!!"));
        Assert.Equal(ChatSubmitKind.SendGroup, c.Classify("x").Kind);
        Assert.Equal(ChatReceived.Types.ChatChannel.Party, WhisperComposer.ChannelFor(ChatSubmitKind.SendGroup));

        c.ComposeRequested(reply: false);
        // A blank target cancels the confirmation.
        Assert.Equal(TargetConfirmation.Cancelled, c.ConfirmTarget(" "));
        c.RememberTarget("Bo");
        c.RememberTarget("Cy");
        c.ComposeRequested(reply: false);
        // With Bo and Cy remembered, cycling by 1 from an empty entry lands on Bo. Confirming an
        // empty entry then keeps Bo and switches the scope to Whisper.
        Assert.True(c.CycleTarget(1, ""));
        c.ConfirmTarget("");
        Assert.Equal(("Bo", ChatScope.Whisper), (c.Target, c.Scope));
    }
}
