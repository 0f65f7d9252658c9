using Welbetor.IA.iPCS.Platform.View.Graphic.Common.BrushExtension;
using Xunit;

namespace BrushExtension.Tests
{
    public class ColorPaletteTests
    {
        [Theory]
        // ranks 20 and 23: the average 21.5 lies outside the grey band and rounds down to 21
        [InlineData("#FFDAB5", "#FFAA55", "#FFCA95")]
        // ranks 170 and 173: the average 171.5 lies inside the grey band and rounds up to 172
        [InlineData("#7F7F7F", "#A5A5A5", "#999999")]
        // a colour given without '#' has the same rank
        [InlineData("FFDAB5", "#FFAA55", "#FFCA95")]
        // the last grey without '#' is found too, not taken for a colour past the end of the table
        [InlineData("F2F2F2", "#F2F2F2", "#F2F2F2")]
        // a colour that is not in the table gives no middle colour
        [InlineData("#123456", "#FF5555", "")]
        public void DetermineCentralColor_PicksTheTableColourBetweenTheRanks(string color1, string color2, string expected)
        {
            Assert.Equal(expected, ColorPalette.DetermineCentralColor(color1, color2));
        }
    }
}
