namespace AlteTro.Client.Core.UI;

/// <summary>Renderer-free label composition for item descriptions that carry a stack count.</summary>
public static class LegendItemFormatting
{
    public static string DescribeWithCount(string description, uint count)
    {
        // Zero and one both show no count, so a single item reads as the plain description.
        if (count <= 1)
        {
            return description;
        }

        return $"{description} ({count})";
    }
}
