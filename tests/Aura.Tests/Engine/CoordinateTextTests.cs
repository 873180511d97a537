using System.Text;
using Aura2.PostProcessors;

namespace Aura.Tests.Engine;

public class CoordinateTextTests
{
    [Theory]
    [InlineData(12.3456, "12.346")]
    [InlineData(-0.0004, "0.000")]
    public void Coordinates_are_written_with_three_decimals_a_dot_and_no_negative_zero(double value, string expected)
    {
        var text = new StringBuilder();

        ModelMoveNormalizer.AppendCoordinate(text, value, 3);

        Assert.Equal(expected, text.ToString());
    }
}
