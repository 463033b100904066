/*
 * Immutable records for a decoded effect animation: RGBA frames with center points, a frame
 * interval and a blend mode.
 */
namespace AlteTro.Client.Core.Assets;

public sealed record EffectFrame(
    int Width,
    int Height,
    byte[] RgbaPixels,
    int CenterX,
    int CenterY
);

public sealed record EffectAnimationData(
    EffectFrame[] Frames,
    int FrameIntervalMs,
    EffectBlendMode BlendMode
);
