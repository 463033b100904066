namespace AlteTro.Client.Core.CharacterCreation;

public static class StyleIndex
{
    // Endless wrap in both directions. Non-positive counts collapse to 0.
    public static int Wrap(int index, int count)
    {
        if (count <= 0)
        {
            return 0;
        }
        return ((index % count) + count) % count;
    }

    // Clamps into range, holding at the last entry. Non-positive counts
    // collapse to 0.
    public static int ClampToTail(int index, int count)
    {
        if (count <= 0)
        {
            return 0;
        }
        if (index < 0)
        {
            return 0;
        }
        // Indexes past the end stay at count - 1, e.g. index 9 with count 4 gives 3.
        return index < count ? index : count - 1;
    }
}
