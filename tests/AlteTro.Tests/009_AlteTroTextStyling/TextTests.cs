using AlteTro.TextStyling;

namespace AlteTro.Tests.TextStyling;

public class TextTests
{
    [Fact]
    public void HelperWrapsTextInItsSemanticTag() =>
        Assert.Equal("Meet [name]Ember[/name] in [place]Mileth[/place].",
            $"Meet {Text.Name("Ember")} in {Text.Place("Mileth")}.");

    [Theory]
    [InlineData(null)]
    [InlineData("")]
    public void AbsentTextGivesNoTagPair(string? text) => Assert.Equal("", Text.Name(text!));
}
