/*
 * Pairs a sprite clip with a flag saying whether it is mirrored.
 */
namespace AlteTro.Assets.WorkingFormat;

public sealed record ResolvedClip(SpriteClip Clip, bool Mirrored);
