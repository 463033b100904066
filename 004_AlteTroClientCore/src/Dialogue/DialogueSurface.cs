namespace AlteTro.Client.Core.Dialogue;

/// <summary>Where a dialogue renders: the HUD hand or a modal.</summary>
public enum DialogueSurface
{
    Hud,
    Modal,
}
