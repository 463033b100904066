namespace AlteTro.Client.Core.Assets;

/// <summary>A piece of HUD chrome art; its snake_case name is the source file name.</summary>
public enum HudElement
{
    HealthBar,
}
