/*
 * Immutable record pairing a tile animation's frame tile ids with one duration shared by every
 * frame.
 */
namespace AlteTro.Client.Core.Assets;

public sealed record TileAnimation(
    ushort[] FrameTileIds,
    TimeSpan FrameDuration
);
