/*
 * Checks ConvertRgbToHsv: hue is in degrees, and saturation and value run from 0 to 1, so grey 128
 * gives value 128/255 ≈ 0.502 with hue and saturation 0.
 */
using allebex;
using Xunit;

public class ColorUtilitiesTests
{
    [Theory]
    [InlineData(255, 0, 0, 0, 1, 1)]
    [InlineData(0, 128, 255, 209.88, 1, 1)]
    [InlineData(255, 0, 128, 329.88, 1, 1)]
    [InlineData(128, 128, 128, 0, 0, 0.502)]
    [InlineData(0, 0, 0, 0, 0, 0)]
    public void RgbGivesHueInDegreesAndSaturationAndValueFromZeroToOne(int r, int g, int b, double h, double s, double v)
    {
        HsvColor hsv = ColorUtilities.ConvertRgbToHsv(r, g, b);
        Assert.Equal(h, hsv.H, 2);
        Assert.Equal(s, hsv.S, 3);
        Assert.Equal(v, hsv.V, 3);
    }
}
