namespace AlteTro.Assets.WorkingFormat.Validation;

/// <summary>What an asset family demands of its pieces beyond the format itself.</summary>
public sealed record SpritePieceConstraints(CanvasSize? FixedCanvas = null);
