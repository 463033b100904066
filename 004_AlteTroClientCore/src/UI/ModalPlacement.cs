namespace AlteTro.Client.Core.UI;

/// <summary>
/// Placement math for the in-world modal shell. These helpers keep a modal's envelope inside
/// the viewport wherever it fits.
///
/// Pure math, no engine types, so <c>dotnet test</c> covers it in isolation.
/// </summary>
public static class ModalPlacement
{
    /// <summary>Centres a <paramref name="modalWidth"/> x <paramref name="modalHeight"/> panel in a
    /// <paramref name="viewWidth"/> x <paramref name="viewHeight"/> viewport. Floors the result so
    /// the panel edge lands on a whole pixel.</summary>
    public static (float X, float Y) Center(float viewWidth, float viewHeight, float modalWidth, float modalHeight)
    {
        // The offset goes negative when the modal is larger than the view. Example: view 800,
        // modal 1000 gives -100.
        return (
            MathF.Floor((viewWidth - modalWidth) / 2f),
            MathF.Floor((viewHeight - modalHeight) / 2f));
    }

    /// <summary>Clamps a modal's top-left position so every edge stays inside the viewport.
    /// When the footprint is wider or taller than the viewport on that axis the only valid position
    /// is centered (<c>(view - size) / 2</c>), so the result may be negative there.</summary>
    public static (float X, float Y) Clamp(float viewWidth, float viewHeight, float modalWidth, float modalHeight, float posX, float posY)
    {
        return (
            ClampAxis(viewWidth, modalWidth, posX),
            ClampAxis(viewHeight, modalHeight, posY));
    }

    /// <summary>Shrinks a requested footprint to the viewport on either axis, for a sub-view
    /// hosted inside an already-placed shell.</summary>
    public static (float Width, float Height) FitToView(float viewWidth, float viewHeight, float width, float height)
    {
        return (MathF.Min(width, viewWidth), MathF.Min(height, viewHeight));
    }

    private static float ClampAxis(float view, float size, float pos)
    {
        // The panel cannot fit on this axis, so it is centred and overflows evenly on both sides.
        // pos is ignored.
        if (size > view)
        {
            return (view - size) / 2f;
        }

        // Example: view 800, size 300, pos 650 clamps to 500, so the right edge lands exactly at
        // 800.
        return Math.Clamp(pos, 0f, view - size);
    }
}
