/*
 * Tests of CGData, which turns typed entry into stored text with ConvertBack (null when the entry
 * is invalid) and stored text into display text with Convert, per CGTextClass. The constructor
 * fixes the culture, and the default year is shared state that each test setting it must reset.
 */
using System;
using System.Globalization;
using allebex;
using Xunit;

public class CGDataTests
{
    public CGDataTests()
    {
        // xUnit builds a new instance for every test, so each one starts in de-DE, with the comma
        // as decimal separator, even after a test switches to de-CH.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
    }

    [Fact]
    public void AmountDecodesToItsValueAndMarkerAndCodesBackToTheSameText()
    {
        double value;
        char marker;
        // The trailing letter is split off as the marker and the amount keeps two decimals, so
        // coding 1234.5 with 'e' gives back "1234,50e".
        CGData.DecodeBetrag("1234,50e", CGTextClass.Vz7Betrag, out value, out marker);
        Assert.Equal(1234.5, value);
        Assert.Equal('e', marker);
        Assert.Equal("1234,50e", CGData.CodeBetrag(value, marker, CGTextClass.Vz7Betrag));
        // Empty text decodes to zero with a blank marker; a letter among the digits throws instead
        // of giving null.
        CGData.DecodeBetrag("", CGTextClass.P7Betrag, out value, out marker);
        Assert.Equal(0.0, value);
        Assert.Equal(' ', marker);
        Assert.Throws<FormatException>(() => CGData.DecodeBetrag("12a", CGTextClass.P7Betrag, out value, out marker));
    }

    [Fact]
    public void AmountIsStoredWithPeriodAndShownInTheCulture()
    {
        // Stored amounts use a period and two decimals: "19,5e" becomes "19.50e", and Convert
        // shows it with the culture's comma.
        Assert.Equal("19.50e", CGData.ConvertBack(CGTextClass.P7Betrag, "19,5e"));
        Assert.Equal("19,50e", CGData.Convert(CGTextClass.P7Betrag, "19.50e"));
        // P7Betrag refuses a minus sign and P4Betrag refuses 10000, while Vz7Betrag accepts "-1"
        // and stores "-1.00".
        Assert.Null(CGData.ConvertBack(CGTextClass.P7Betrag, "-1,00"));
        Assert.Null(CGData.ConvertBack(CGTextClass.P4Betrag, "10000"));
        Assert.Equal("-1.00", CGData.ConvertBack(CGTextClass.Vz7Betrag, "-1"));
        // Under de-CH, IsSchweiz is true and the display keeps the period as stored.
        CultureInfo.CurrentCulture = new CultureInfo("de-CH");
        Assert.True(CGData.IsSchweiz());
        Assert.Equal("19.50e", CGData.Convert(CGTextClass.P7Betrag, "19.50e"));
    }

    [Fact]
    public void IntegerClassesRefuseLettersAndDecimals()
    {
        // Int refuses letters and a decimal comma but keeps the minus sign; UInt refuses it.
        // Number keeps leading zeros, so "0815" stays text.
        Assert.Null(CGData.ConvertBack(CGTextClass.Int, "12a"));
        Assert.Null(CGData.ConvertBack(CGTextClass.Int, "1,5"));
        Assert.Equal("-12", CGData.ConvertBack(CGTextClass.Int, "-12"));
        Assert.Null(CGData.ConvertBack(CGTextClass.UInt, "-12"));
        Assert.Null(CGData.ConvertBack(CGTextClass.Card2, "123"));
        Assert.Null(CGData.ConvertBack(CGTextClass.Number, "08x"));
        Assert.Equal("0815", CGData.ConvertBack(CGTextClass.Number, "0815"));
        Assert.True(CGData.IsInteger(CGTextClass.Card3));
        Assert.False(CGData.IsInteger(CGTextClass.Fix2));
    }

    [Fact]
    public void FixedClassesRoundHalfAwayFromZeroToTheirDecimals()
    {
        // "2,345" is stored as "2.35", rounded to two decimals; ConvertFormat gives the .NET
        // format string that Convert uses, which pads Fix2 to "3,50".
        Assert.Equal("2.35", CGData.ConvertBack(CGTextClass.Fix2, "2,345"));
        Assert.Equal("3,50", CGData.Convert(CGTextClass.Fix2, "3.5"));
        Assert.Equal("3,50", 3.5.ToString(CGData.ConvertFormat(CGTextClass.Fix2)));
        Assert.Equal("19,5", 19.5.ToString(CGData.ConvertFormat(CGTextClass.Prozent)));
    }

    [Fact]
    public void DateIsStoredYyyyMMddAndShownDdMMyyyy()
    {
        // Stored dates are yyyyMMdd; DDMMYY shows only the last two digits of the year.
        Assert.Equal("15.03.2024", CGData.Convert(CGTextClass.DateDDMMYYYY, "20240315"));
        Assert.Equal("15.03.24", CGData.Convert(CGTextClass.DateDDMMYY, "20240315"));
        // Entry may use dots, eight digits (ddMMyyyy), six digits (ddMMyy) or one-digit day and
        // month; DateMMYY stores yyyyMM.
        Assert.Equal("20240315", CGData.ConvertBack(CGTextClass.DateDDMMYYYY, "15.03.2024"));
        Assert.Equal("20240315", CGData.ConvertBack(CGTextClass.DateDDMMYYYY, "15032024"));
        Assert.Equal("20240315", CGData.ConvertBack(CGTextClass.DateDDMMYYYY, "150324"));
        Assert.Equal("20110201", CGData.ConvertBack(CGTextClass.DateDDMMYYYY, "1.2.2011"));
        Assert.Equal("202503", CGData.ConvertBack(CGTextClass.DateMMYY, "03.25"));
    }

    [Fact]
    public void DateTypedWithoutYearTakesTheDefaultYear()
    {
        CGData.SetDefaultYear(2023);
        try
        {
            Assert.Equal("20230315", CGData.ConvertBack(CGTextClass.DateDDMMYYYY, "15.03."));
            Assert.Equal("20230315", CGData.ConvertBack(CGTextClass.DateDDMM, "1503"));
            Assert.Equal("15.03.", CGData.Convert(CGTextClass.DateDDMM, "20230315"));
        }
        finally
        {
            CGData.SetDefaultYear(0);
        }
        Assert.Equal(DateTime.Today.Year + "0315", CGData.ConvertBack(CGTextClass.DateDDMMYYYY, "15.03"));
    }

    [Fact]
    public void BirthdayWithTwoDigitYearLiesInThePast()
    {
        // yy is next year's two digits. For a birthday that year must lie in the past, so it maps
        // a century back: in 2024, "25" gives 1925 = 2024 - 99.
        string yy = DateTime.Today.AddYears(1).ToString("yy");
        Assert.Equal((DateTime.Today.Year - 99) + "0101", CGData.ConvertBack(CGTextClass.BirthdayDDMMYYYY, "01.01." + yy));
    }

    [Fact]
    public void TimeIsStoredHHmmAndShownHH_mm()
    {
        // A one-digit hour is padded ("9:05" gives "0905"), a bare hour gets minutes "00", and
        // 24:00 is refused.
        Assert.Equal("0905", CGData.ConvertBack(CGTextClass.TimeHHMM, "9:05"));
        Assert.Equal("1400", CGData.ConvertBack(CGTextClass.TimeHHMM, "14"));
        Assert.Equal("09:05", CGData.Convert(CGTextClass.TimeHHMM, "0905"));
        Assert.Equal("143005", CGData.ConvertBack(CGTextClass.TimeHHMMSS, "14:30:05"));
        Assert.Null(CGData.ConvertBack(CGTextClass.TimeHHMM, "24:00"));
    }

    [Fact]
    public void InvalidEntryGivesNullAndEmptyStaysEmpty()
    {
        // An impossible date, a lone day or a non-number gives null, but empty entry stays "" and
        // Convert turns null into "".
        Assert.Null(CGData.ConvertBack(CGTextClass.DateDDMMYYYY, "31.02.2024"));
        Assert.Null(CGData.ConvertBack(CGTextClass.DateDDMMYYYY, "15"));
        Assert.Null(CGData.ConvertBack(CGTextClass.Fix2, "abc"));
        Assert.Equal("", CGData.ConvertBack(CGTextClass.DateDDMMYYYY, ""));
        Assert.Equal("", CGData.Convert(CGTextClass.Fix2, null));
    }

    [Fact]
    public void LetterClassesSetTheCase()
    {
        // FirstBigAlpha raises only the first letter, including an umlaut; Tooth keeps the text as
        // typed.
        Assert.Equal("ABC", CGData.ConvertBack(CGTextClass.BigAlpha, "aBc"));
        Assert.Equal("abc", CGData.ConvertBack(CGTextClass.SmallAlpha, "aBc"));
        Assert.Equal("Müller", CGData.ConvertBack(CGTextClass.FirstBigAlpha, "müller"));
        Assert.Equal("OK,35,41-43", CGData.ConvertBack(CGTextClass.Tooth, "OK,35,41-43"));
    }
}
