/*
 * Wraps a string in paired bracket markup named by a SemanticTag constant. Each public helper
 * passes its own tag to Wrap, so every tag gets the same format.
 */
namespace AlteTro.TextStyling;

public static class Text
{
    public static string Name(string text) => Wrap(SemanticTag.Name, text);
    public static string Place(string text) => Wrap(SemanticTag.Place, text);
    public static string Item(string text) => Wrap(SemanticTag.Item, text);
    public static string Ability(string text) => Wrap(SemanticTag.Ability, text);
    public static string Quest(string text) => Wrap(SemanticTag.Quest, text);
    public static string Currency(string text) => Wrap(SemanticTag.Currency, text);

    public static string Highlight(string text) => Wrap(SemanticTag.Highlight, text);
    public static string Warning(string text) => Wrap(SemanticTag.Warning, text);

    public static string Water(string text) => Wrap(SemanticTag.Water, text);
    public static string Earth(string text) => Wrap(SemanticTag.Earth, text);
    public static string Fire(string text) => Wrap(SemanticTag.Fire, text);
    public static string Wind(string text) => Wrap(SemanticTag.Wind, text);

    public static string Emphasis(string text) => Wrap(SemanticTag.Emphasis, text);
    public static string Hint(string text) => Wrap(SemanticTag.Hint, text);
    public static string Narrative(string text) => Wrap(SemanticTag.Narrative, text);

    /// <summary>
    /// Null or empty input returns an empty string with no markers, so no bare tag pair appears.
    /// Otherwise, for example, Wrap("fire", "Blaze") yields "[fire]Blaze[/fire]". The text is
    /// inserted unchanged, so any brackets inside it are not escaped.
    /// </summary>
    private static string Wrap(string tag, string text)
    {
        return string.IsNullOrEmpty(text)
            ? string.Empty
            : $"[{tag}]{text}[/{tag}]";
    }
}
