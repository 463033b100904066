/*
 * Holds the lowercase tag names that Text writes between square brackets.
 */
namespace AlteTro.TextStyling;


public static class SemanticTag
{
    /// <summary>
    /// Each value names both the opening and the closing marker, so changing one string changes
    /// both.
    /// </summary>
    public const string Name = "name";
    public const string Place = "place";
    public const string Item = "item";
    public const string Ability = "ability";
    public const string Quest = "quest";
    public const string Currency = "currency";

    public const string Highlight = "highlight";
    public const string Warning = "warning";

    public const string Water = "water";
    public const string Earth = "earth";
    public const string Fire = "fire";
    public const string Wind = "wind";

    public const string Emphasis = "emphasis";
    public const string Hint = "hint";
    public const string Narrative = "narrative";
}
