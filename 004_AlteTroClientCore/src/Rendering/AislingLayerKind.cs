namespace AlteTro.Client.Core.Rendering;

/// <summary>Whether a figure layer decodes from the body archive or an equipment layer.</summary>
public enum AislingLayerKind
{
    Body,
    Equipment,
}
