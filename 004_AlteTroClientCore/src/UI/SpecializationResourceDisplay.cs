/*
 * Decides whether a specialization resource row appears and supplies its label and "lit / max"
 * text. A null resource, an unspecified kind or a max of zero hides it.
 */
using AlteTro.Networking.Protocol;

namespace AlteTro.Client.Core.UI;

public static class SpecializationResourceDisplay
{
    public static bool ShouldShow(SpecializationResourceSnapshot? resource)
    {
        return resource is not null
            && resource.Value.Kind != SpecializationResourceKind.Unspecified
            && resource.Value.Max > 0;
    }

    public static string Label(SpecializationResourceKind kind) => kind switch
    {
        SpecializationResourceKind.Rage => "Rage",
        SpecializationResourceKind.SoulFragments => "Soul Fragments",
        _ => string.Empty,
    };

    public static string ValueText(SpecializationResourceSnapshot? resource)
    {
        if (!ShouldShow(resource)) return string.Empty;
        // Dereferencing the value is sound here because ShouldShow has already rejected null.
        SpecializationResourceSnapshot r = resource!.Value;
        return $"{r.LitCount} / {r.Max}";
    }
}
