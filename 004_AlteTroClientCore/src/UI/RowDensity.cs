/*
 * Row spacing option; Compact is the default value 0.
 */
namespace AlteTro.Client.Core.UI;

public enum RowDensity
{
    Compact,
    Comfortable,
}
