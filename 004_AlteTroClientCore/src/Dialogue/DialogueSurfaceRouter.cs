using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.Dialogue;

/// <summary>
/// Pure content→surface rules: which surface a dialogue payload renders in —
/// the bottom-left hand (<see cref="DialogueSurface.Hud"/>) or <see cref="DialogueSurface.Modal"/>.
/// </summary>
public static class DialogueSurfaceRouter
{
    /// <summary>The surface a payload must render in: <see cref="DialogueSurface.Hud"/> for an
    /// empty payload and a screenplay (text choice); <see cref="DialogueSurface.Modal"/> for every other
    /// payload shape.</summary>
    public static DialogueSurface ForPayload(DialogueScreen.PayloadOneofCase payload)
        => payload == DialogueScreen.PayloadOneofCase.None ||
           payload == DialogueScreen.PayloadOneofCase.TextChoice
            ? DialogueSurface.Hud
            : DialogueSurface.Modal;
}
