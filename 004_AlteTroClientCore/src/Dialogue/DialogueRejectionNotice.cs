using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Dialogue;

/// <summary>
/// Player-facing notices for rejected dialogue verbs: verb-framed and deliberately VAGUE
/// (a rejection never teaches gated content through its error text).
/// </summary>
internal static class DialogueRejectionNotice
{
    /// <summary>The notice text for a rejected dialogue verb. The TEXT is not reason-aware;
    /// the FRAMING is verb-aware: a failed surface open says "Couldn't start the
    /// conversation." (there's nothing to continue), while any other verb says "Couldn't
    /// continue the conversation." (something was underway). Empty for
    /// <see cref="CommandRejected.Types.Reason.FieldCompletion"/>, which shows no notice.</summary>
    internal static string For(CommandRejected.Types.VerbTag verb, CommandRejected.Types.Reason reason) => reason switch
    {
        CommandRejected.Types.Reason.FieldCompletion => string.Empty,
        _ when verb is CommandRejected.Types.VerbTag.OpenDialogue or CommandRejected.Types.VerbTag.OpenVirtualDialogue => "Couldn't start the conversation.",
        _ => "Couldn't continue the conversation.",
    };
}
