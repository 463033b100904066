/*
 * Checks that the text helpers wrap a value in its semantic tag pair, and that null or empty input
 * yields an empty string, not an empty tag pair.
 */
using AlteTro.TextStyling;

namespace AlteTro.Tests.TextStyling;

public class TextTests
{
    [Fact]
    public void HelperWrapsTextInItsSemanticTag() =>
        Assert.Equal("Meet [name]Ember[/name] in [place]Town One[/place].",
            $"Meet {Text.Name("Ember")} in {Text.Place("Town One")}.");

    [Theory]
    [InlineData(null)]
    [InlineData("")]
    public void AbsentTextGivesNoTagPair(string? text) => Assert.Equal("", Text.Name(text!));
}
