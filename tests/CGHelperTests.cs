using System;
using System.Collections;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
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

    // A grid row read as std's CWPFMatrixRowRef: TryGetMember reads column "n" (an empty cell as
    // null); this enumerator passes column 0, so a read through it would show.
    private class MatrixRow : DynamicObject, IEnumerable
    {
        private readonly string[] m_Cells = { "A\tB", "X", "" };

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            string cell = m_Cells[Convert.ToInt32(binder.Name)];
            result = cell == "" ? null : cell;
            return true;
        }

        public IEnumerator GetEnumerator()
        {
            return m_Cells.Skip(1).GetEnumerator();
        }
    }

    // The combo lists and text blocks in grids read the column that the binding path reads.
    [Theory]
    [InlineData(0, "A\tB")]
    [InlineData(2, "")]
    public void GetFromEnumerableReadsTheRowsColumnAtIndex(int index, string expected)
    {
        Assert.Equal(expected, CGHelper.GetFromEnumerable(new MatrixRow(), index));
    }

    private static IEnumerable<string> Letters()
    {
        yield return "a";
        yield return "b";
    }

    [Fact]
    public void GetFromEnumerableStepsAPlainEnumerableToIndex()
    {
        Assert.Equal("b", CGHelper.GetFromEnumerable(Letters(), 1));
    }
}
