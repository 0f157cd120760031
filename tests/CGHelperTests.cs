using System;
using allebex;
using Xunit;

public class CGHelperTests
{
    // 2016 falls in March; 2019 (d = 29) and 1954 (d = 28, a > 10) are the two corrections that
    // move Easter back a week in April.
    [Theory]
    [InlineData(2016, 3, 27)]
    [InlineData(2019, 4, 21)]
    [InlineData(1954, 4, 18)]
    public void OstersonntagIsEasterSundayOfTheYear(int year, int month, int day)
    {
        Assert.Equal(new DateTime(year, month, day), CGHelper.Ostersonntag(year));
    }

    // 2023: 22 November itself is a Wednesday; 2022: 23 November is a Wednesday and does not count.
    [Theory]
    [InlineData(2022, 16)]
    [InlineData(2023, 22)]
    [InlineData(2024, 20)]
    public void BussUndBettagIsTheWednesdayBefore23November(int year, int day)
    {
        Assert.Equal(new DateTime(year, 11, day), CGHelper.BussUndBettag(year));
    }
}
