/*
 * State machine for the chat input that decides where a typed line goes: public, shout, whisper,
 * group, guild or team. ComposeRequested or ComposeTo enters whisper mode, possibly with
 * AwaitingTarget set, and ConfirmTarget resolves the typed target into a scope. Classify then
 * turns each submitted line into a ChatSubmitDecision, and NoteSubmitted resets to public after
 * anything but an exit. A short list of recent targets, plus a highlight index moved by
 * CycleTarget, supplies the default target. Chrome derives the pill label, colour and placeholder
 * from the current state and draft.
 */
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Chat;

public sealed class WhisperComposer
{
    /// <summary>
    /// Cancel, which runs after every non-exit submit, returns this to Public.
    /// </summary>
    public ChatScope Scope { get; private set; }

    public string Target { get; private set; } = "";

    /// <summary>
    /// While true, Classify sends every Enter, even on empty text, to target confirmation instead
    /// of sending a message.
    /// </summary>
    public bool AwaitingTarget { get; private set; }

    /// <summary>
    /// Set only by NoteInboundChat and left untouched by Cancel, so a reply target survives between
    /// messages.
    /// </summary>
    public string LastWhisperer { get; private set; } = "";

    /// <summary>
    /// These tokens only mean a scope when typed at the target prompt. GuildTarget shares the "!"
    /// of ShoutPrefix, but a shout is only recognised in public scope.
    /// </summary>
    public const string GroupTarget = "!!";

    public const string GuildTarget = "!";

    public const string TeamTarget = "^";

    public const string ShoutPrefix = "!";

    public const string WhisperPillColor = "#add8e6";

    public const string GroupPillColor = "#c8a2ff";

    public const string GuildPillColor = "#66cc66";

    public const string TeamPillColor = "#e8c15a";

    public const string ShoutPillColor = "#ffa64d";

    public const string PublicPillColor = "#b9a779";

    /// <summary>
    /// The list is kept newest first, with no case-insensitive duplicates, and holds at most this
    /// many names.
    /// </summary>
    public const int MaxRecentTargets = 5;

    private readonly List<string> _recentTargets = new();

    /// <summary>
    /// Reset to 0 (the newest target) by compose, cancel and remember.
    /// </summary>
    private int _recentIndex;

    public IReadOnlyList<string> RecentTargets => _recentTargets;

    // Shows in the prompt but is not committed to Target until the player
    // confirms; CycleTarget moves the highlight without committing either.
    public string DefaultTarget =>
        _recentIndex >= 0 && _recentIndex < _recentTargets.Count
            ? _recentTargets[_recentIndex]
            : "";

    // Clicking the input box while still choosing a target keeps the prompt
    // open rather than trying to send a message the player hasn't addressed.
    public void FocusRequested()
    {
        if (Scope == ChatScope.Whisper)
        {
            // The prompt reopens only when no target has been committed yet.
            AwaitingTarget = string.IsNullOrEmpty(Target);
        }
    }

    public void ComposeRequested(bool reply)
    {
        Scope = ChatScope.Whisper;
        _recentIndex = 0;
        // A reply with no remembered whisperer falls through to an open target prompt.
        if (reply && !string.IsNullOrEmpty(LastWhisperer))
        {
            Target = LastWhisperer;
            AwaitingTarget = false;
        }
        else
        {
            Target = "";
            AwaitingTarget = true;
        }
    }

    public void ComposeTo(string target)
    {
        Scope = ChatScope.Whisper;
        _recentIndex = 0;
        // A whitespace-only target trims to empty and opens the prompt.
        Target = target.Trim();
        AwaitingTarget = string.IsNullOrEmpty(Target);
    }

    public bool CycleTarget(int direction, string draft)
    {
        if (Scope != ChatScope.Whisper || !AwaitingTarget || _recentTargets.Count == 0)
        {
            return false;
        }
        // The draft has been typed over the shown default; let the player's own
        // text win rather than arrow-keys silently discarding it.
        if (!string.IsNullOrEmpty(draft) && draft != DefaultTarget)
        {
            return false;
        }
        int n = _recentTargets.Count;
        // Wraps both ways; with 3 targets, index 0 and direction -1 gives ((-1 % 3) + 3) % 3 = 2.
        _recentIndex = (((_recentIndex + direction) % n) + n) % n;
        return true;
    }

    // Empty input falls back to the highlighted recent target; with no target
    // at all it gives up rather than arming the composer on nothing.
    public TargetConfirmation ConfirmTarget(string raw)
    {
        // For example, "!!" resolves to Group scope with an empty Target, so later lines classify
        // as SendGroup.
        string resolved = raw.Trim();
        if (string.IsNullOrEmpty(resolved))
        {
            resolved = DefaultTarget;
        }
        if (string.IsNullOrEmpty(resolved))
        {
            // Resets fully to public scope, leaving nothing half-armed.
            Cancel();
            return TargetConfirmation.Cancelled;
        }
        Scope = ScopeForTarget(resolved);
        // Target is kept only for a real whisper; group, guild and team need no name.
        Target = Scope == ChatScope.Whisper ? resolved : "";
        AwaitingTarget = false;
        return TargetConfirmation.Confirmed;
    }

    public void NoteSubmitted(ChatSubmitDecision decision)
    {
        // An exit, such as a blank or bare "!" line, keeps the current scope; every other kind
        // resets to public.
        if (decision.Kind == ChatSubmitKind.Exit)
        {
            return;
        }
        Cancel();
    }

    public void RememberTarget(string target)
    {
        if (string.IsNullOrWhiteSpace(target))
        {
            return;
        }
        // With ["Ann", "bob"], remembering "BOB" gives ["BOB", "Ann"]; the new casing replaces the
        // old.
        _recentTargets.RemoveAll(t => string.Equals(t, target, StringComparison.OrdinalIgnoreCase));
        _recentTargets.Insert(0, target);
        if (_recentTargets.Count > MaxRecentTargets)
        {
            _recentTargets.RemoveRange(MaxRecentTargets, _recentTargets.Count - MaxRecentTargets);
        }
        _recentIndex = 0;
    }

    /// <summary>
    /// A token matches only when it is exact after trimming, so "!! x" is a whisper to that name.
    /// </summary>
    private static ChatScope ScopeForTarget(string target) => target.Trim() switch
    {
        GroupTarget => ChatScope.Group,
        GuildTarget => ChatScope.Guild,
        TeamTarget => ChatScope.Team,
        _ => ChatScope.Whisper,
    };

    public void Cancel()
    {
        Scope = ChatScope.Public;
        AwaitingTarget = false;
        Target = "";
        _recentIndex = 0;
    }

    public ChatSubmitDecision Classify(string text)
    {
        // This check comes first so that confirming a target never sends text.
        if (Scope == ChatScope.Whisper && AwaitingTarget)
        {
            return new ChatSubmitDecision(ChatSubmitKind.ConfirmTarget, Target, text);
        }
        if (string.IsNullOrWhiteSpace(text))
        {
            return new ChatSubmitDecision(ChatSubmitKind.Exit, Target, text);
        }
        // For "!   hi" the body is "hi" and a shout is sent; a bare "!" yields an empty body and
        // exits instead.
        if (Shouting(Scope, text))
        {
            string body = ShoutBody(text);
            return string.IsNullOrEmpty(body)
                ? new ChatSubmitDecision(ChatSubmitKind.Exit, Target, body)
                : new ChatSubmitDecision(ChatSubmitKind.SendShout, Target, body);
        }
        // In public scope, and in any scope not listed here, the line is sent as public chat.
        var kind = Scope switch
        {
            ChatScope.Whisper => ChatSubmitKind.SendWhisper,
            ChatScope.Group => ChatSubmitKind.SendGroup,
            ChatScope.Guild => ChatSubmitKind.SendGuild,
            ChatScope.Team => ChatSubmitKind.SendTeam,
            _ => ChatSubmitKind.SendPublic,
        };
        return new ChatSubmitDecision(kind, Target, text);
    }

    // A map shout is keyed off a literal leading "!" on public text.
    public static bool Shouting(ChatScope scope, string text) =>
        scope == ChatScope.Public && text.StartsWith(ShoutPrefix, StringComparison.Ordinal);

    private static string ShoutBody(string text) =>
        text[ShoutPrefix.Length..].TrimStart();

    // The body, not the raw line: a bare "!" with nothing after it should not
    // restyle the prompt as a shout channel that sends nothing.
    private bool ShoutingWithBody(string draft) =>
        Shouting(Scope, draft) && !string.IsNullOrEmpty(ShoutBody(draft));

    // Only whispers from someone else with a name are remembered as the
    // reply-to target.
    public void NoteInboundChat(bool whisper, string fromCharacter, bool fromSelf)
    {
        // Lines that are not whispers, lines from the player themselves, and nameless senders
        // leave the reply target alone.
        if (!whisper || string.IsNullOrEmpty(fromCharacter) || fromSelf)
        {
            return;
        }
        LastWhisperer = fromCharacter;
    }

    /// <summary>
    /// Whisper, public and shout kinds return null here; SentOn maps them afterwards.
    /// </summary>
    public static ChatReceived.Types.ChatChannel? ChannelFor(ChatSubmitKind kind) => kind switch
    {
        ChatSubmitKind.SendGroup => ChatReceived.Types.ChatChannel.Party,
        ChatSubmitKind.SendGuild => ChatReceived.Types.ChatChannel.Guild,
        ChatSubmitKind.SendTeam => ChatReceived.Types.ChatChannel.Team,
        _ => null,
    };

    // The channel a submitted line resolved to.
    public static ChatReceived.Types.ChatChannel SentOn(ChatSubmitKind kind) =>
        ChannelFor(kind) ?? (kind == ChatSubmitKind.SendWhisper
            ? ChatReceived.Types.ChatChannel.Whisper
            : ChatReceived.Types.ChatChannel.Public);

    /// <summary>
    /// While a target is still being typed, the pill previews the scope the draft would select,
    /// e.g. "!!" shows Group.
    /// </summary>
    public ScopeChrome Chrome(string draft) => Scope switch
    {
        ChatScope.Public when ShoutingWithBody(draft) =>
            new ScopeChrome("Shout", ShoutPillColor, "shout to the map...  (Esc to exit)"),
        ChatScope.Whisper when AwaitingTarget => PromptChrome(ScopeForTarget(draft)),
        ChatScope.Whisper => new ScopeChrome("→ " + Target, WhisperPillColor, "message " + Target + "...  (Esc to exit)"),
        ChatScope.Group => new ScopeChrome("Group", GroupPillColor, "message your group...  (Esc to exit)"),
        ChatScope.Guild => new ScopeChrome("Guild", GuildPillColor, "message your guild...  (Esc to exit)"),
        ChatScope.Team => new ScopeChrome("Team", TeamPillColor, "message your team...  (Esc to exit)"),
        _ => new ScopeChrome("Public", PublicPillColor, "press Enter to chat..."),
    };

    /// <summary>
    /// Every prompt shares the same hint listing the three tokens; only the label and colour
    /// change.
    /// </summary>
    private static ScopeChrome PromptChrome(ChatScope pending) => pending switch
    {
        ChatScope.Group => new ScopeChrome("Group", GroupPillColor, "whisper to whom?  (" + GroupTarget + " group · " + GuildTarget + " guild · " + TeamTarget + " team)"),
        ChatScope.Guild => new ScopeChrome("Guild", GuildPillColor, "whisper to whom?  (" + GroupTarget + " group · " + GuildTarget + " guild · " + TeamTarget + " team)"),
        ChatScope.Team => new ScopeChrome("Team", TeamPillColor, "whisper to whom?  (" + GroupTarget + " group · " + GuildTarget + " guild · " + TeamTarget + " team)"),
        _ => new ScopeChrome("Whisper", WhisperPillColor, "whisper to whom?  (" + GroupTarget + " group · " + GuildTarget + " guild · " + TeamTarget + " team)"),
    };
}
