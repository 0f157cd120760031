extern alias bridge;
using System;
using System.Runtime.InteropServices;
using System.Text;
using Xunit;
using CListViewMatrixSort = bridge::CListViewMatrixSort;
using CListViewMatrixSortItem = bridge::CListViewMatrixSortItem;
using CStringVergleichMitUmlauten = bridge::CStringVergleichMitUmlauten;
using CWPFMatrixRowRef = bridge::CWPFMatrixRowRef;
using LessPredicate = bridge::LessPredicate;
using Module1 = bridge::Module1;
using NativeAtl = bridge::NativeAtl;
using std = bridge::std;

// The bridge reads native objects on a 32-bit layout; these tests lay out only what reads the same
// on 64 bits: bytes, ints and longs at their offsets, and pointers where the code reads a pointer.
public unsafe class StdTests
{
    private static readonly Encoding Latin1 = Encoding.Latin1;

    // The C runtime that std imports as ucrtbase.dll is the C library here.
    static StdTests()
    {
        NativeLibrary.SetDllImportResolver(typeof(Module1).Assembly, (name, assembly, path) => name == "ucrtbase.dll" ? NativeLibrary.Load("libc.so.6") : IntPtr.Zero);
    }

    private static byte* Alloc(int bytes)
    {
        byte* p = (byte*)Marshal.AllocHGlobal(bytes);
        new Span<byte>(p, bytes).Clear();
        return p;
    }

    private static sbyte* Chars(string s)
    {
        byte[] bytes = Latin1.GetBytes(s + "\0");
        byte* p = Alloc(bytes.Length);
        bytes.CopyTo(new Span<byte>(p, bytes.Length));
        return (sbyte*)p;
    }

    // A native string: a cell pointing at characters behind a header whose length sits at -12.
    private static NativeAtl.NativeString* NativeString(string s)
    {
        byte[] bytes = Latin1.GetBytes(s + "\0");
        byte* data = Alloc(16 + bytes.Length);
        *(int*)(data + 4) = s.Length;
        bytes.CopyTo(new Span<byte>(data + 16, bytes.Length));
        sbyte** cell = (sbyte**)Alloc(sizeof(void*));
        *cell = (sbyte*)(data + 16);
        return (NativeAtl.NativeString*)cell;
    }

    private static int Compare(CStringVergleichMitUmlauten* comparer, string left, string right)
    {
        return Math.Sign(Module1.CompareGermanStrings(comparer, Chars(left), Chars(right)));
    }

    // Weight table at 774 (flag at 1288): ä and Ä weigh as a and A.
    [Theory]
    [InlineData("Bär", "Bar", 0)]
    [InlineData("Äpfel", "Apfel", 0)]
    [InlineData("Bär", "Bas", -1)]
    [InlineData("Ab", "Abc", -1)]
    [InlineData("Abc", "Ab", 1)]
    public void CompareGermanStringsRanksByTheWeightTable(string left, string right, int expected)
    {
        byte* comparer = Alloc(1300);
        short* weights = (short*)(comparer + 774);
        for (int b = 1; b < 256; b++)
        {
            weights[b] = (short)(b * 2);
        }
        weights[0xE4] = weights['a'];
        weights[0xC4] = weights['A'];
        *(int*)(comparer + 1288) = 1;
        Assert.Equal(expected, Compare((CStringVergleichMitUmlauten*)comparer, left, right));
    }

    // Slow path (flag at 1292): bytes are mapped through the table at 0 first (here lower case to
    // upper case, Ä to ä); ä then stands for the pair "ae" from the table at 256.
    [Theory]
    [InlineData("abc", "ABC", 0)]
    [InlineData("Äpfel", "aepfel", 0)]
    [InlineData("Bär", "Baer", 0)]
    [InlineData("Bär", "Bad", 1)]
    [InlineData("Bär", "Bar", -1)]
    [InlineData("Ma", "Mas", -1)]
    public void CompareGermanStringsSlowPathMapsBytesFirst(string left, string right, int expected)
    {
        byte* comparer = Alloc(1300);
        for (int b = 0; b < 256; b++)
        {
            comparer[b] = (byte)(b >= 'a' && b <= 'z' ? b - 32 : b);
        }
        comparer[0xC4] = 0xE4;
        comparer[256 + 0xE4 * 2] = (byte)'A';
        comparer[257 + 0xE4 * 2] = (byte)'E';
        comparer[1292] = 1;
        Assert.Equal(expected, Compare((CStringVergleichMitUmlauten*)comparer, left, right));
    }

    [Theory]
    [InlineData("-1.234,5", -12345L)]
    [InlineData("12a3", 123L)]
    [InlineData("", 0L)]
    public void ParseSortNumberKeepsDigitsAndTheSign(string text, long expected)
    {
        long value = 99;
        Module1.ParseSortNumber((CListViewMatrixSort*)Alloc(1400), NativeString(text), &value);
        Assert.Equal(expected, value);
    }

    private static CListViewMatrixSortItem* SortItem(long number, string text)
    {
        byte* item = Alloc(40);
        *(long*)(item + 8) = number;
        *(void**)(item + 16) = *(void**)NativeString(text);
        *(void**)(item + 32) = *(void**)NativeString("");
        return (CListViewMatrixSortItem*)item;
    }

    // The number decides first, the text (German order) on a tie; 'd' turns both round, and a
    // blank second key leaves equal items unordered.
    [Fact]
    public void CompareSortItemsOrdersByNumberThenText()
    {
        byte* sort = Alloc(1400);
        sort[17] = (byte)'a';
        sort[18] = (byte)' ';
        var sorter = (CListViewMatrixSort*)sort;
        Assert.True(Module1.CompareSortItems(sorter, SortItem(1, "Zeh"), SortItem(2, "Arm")));
        Assert.False(Module1.CompareSortItems(sorter, SortItem(2, "Arm"), SortItem(1, "Zeh")));
        Assert.True(Module1.CompareSortItems(sorter, SortItem(5, "Arm"), SortItem(5, "Bein")));
        Assert.False(Module1.CompareSortItems(sorter, SortItem(5, "Bein"), SortItem(5, "Bein")));
        sort[17] = (byte)'d';
        Assert.True(Module1.CompareSortItems(sorter, SortItem(2, "Arm"), SortItem(1, "Zeh")));
        Assert.True(Module1.CompareSortItems(sorter, SortItem(5, "Bein"), SortItem(5, "Arm")));
    }

    // A column past the data types (string at 1328, one reference, room for 8) pads them with
    // '1' and then takes its own type: "12" with '5' at column 4 gives "12115".
    [Fact]
    public void ColumnDataTypeForANewColumnLengthensTheTypes()
    {
        byte* sort = Alloc(1400);
        sbyte* types = *(sbyte**)NativeString("12");
        *(int*)(types - 8) = 8;
        *(int*)(types - 4) = 1;
        *(sbyte**)(sort + 1328) = types;
        Module1.SetColumnDataType((CListViewMatrixSort*)sort, 4, (sbyte)'5');
        Assert.Equal("12115", new string(types, 0, *(int*)(types - 12)));
    }

    // Capacity is (end - first) / 4; it grows by half, to the request if larger, and stops at the
    // largest count of 4-byte elements.
    [Theory]
    [InlineData(10u, 11u, 15u)]
    [InlineData(10u, 20u, 20u)]
    [InlineData(0u, 1u, 1u)]
    [InlineData(1000000000u, 1000000001u, 1073741823u)]
    public void VectorsGrowByHalf(uint capacity, uint request, uint expected)
    {
        int* vector = (int*)Alloc(12);
        vector[0] = 0x100000;
        vector[2] = 0x100000 + (int)(capacity * 4u);
        Assert.Equal(expected, Module1.GrowCapacityFor((std.IntVectorBase*)vector, request));
    }

    // The comparison's callable: rows point at int keys.
    [UnmanagedCallersOnly]
    private static byte RowLess(void* impl, NativeAtl.NativeString** left, NativeAtl.NativeString** right)
    {
        return (byte)(*(int*)*left < *(int*)*right ? 1 : 0);
    }

    // 100 rows with repeated keys, sorted through a std::function-like comparison (callable at 36,
    // call entry in vtable slot 2): ascending, and rows with equal keys keep their order. A buffer
    // for half the rows sorts the halves in it; with a smaller one the sort recurses and merges by
    // splitting and rotating (LowerBound, UpperBound, RotateWithBuffer), through the buffer where a part fits it.
    [Theory]
    [InlineData(50)]
    [InlineData(10)]
    public void MergeSortOrdersRowsStably(int capacity)
    {
        const int count = 100;
        int* keys = (int*)Alloc(count * sizeof(int));
        var rows = (NativeAtl.NativeString**)Alloc(count * sizeof(void*));
        for (int i = 0; i < count; i++)
        {
            keys[i] = i * 37 % 23;
            rows[i] = (NativeAtl.NativeString*)(keys + i);
        }
        void** vtable = (void**)Alloc(6 * sizeof(void*));
        vtable[2] = (delegate* unmanaged<void*, NativeAtl.NativeString**, NativeAtl.NativeString**, byte>)&RowLess;
        void** impl = (void**)Alloc(sizeof(void*));
        *impl = vtable;
        byte* function = Alloc(64);
        *(void**)(function + 36) = impl;
        LessPredicate predicate;
        predicate.m_Fn = (std.NativeFormatter*)function;
        var buffer = (NativeAtl.NativeString**)Alloc(capacity * sizeof(void*));
        Module1.MergeSortRecursive(rows, rows + count, count, buffer, capacity, predicate);
        for (int i = 1; i < count; i++)
        {
            int previous = *(int*)rows[i - 1];
            int current = *(int*)rows[i];
            Assert.True(previous < current || previous == current && rows[i - 1] < rows[i], $"row {i}");
        }
    }

    // A row as BuildRow lays it out, its column count in the word before its cells: enumerating
    // it starts at column 0.
    [Fact]
    public void RowEnumerationStartsAtColumnZero()
    {
        byte* block = Alloc(4 + sizeof(void*));
        *(int*)block = 1;
        var row = (NativeAtl.NativeString*)(block + 4);
        *(void**)row = *(void**)NativeString("Meier");
        var cells = new CWPFMatrixRowRef(row).GetEnumerator();
        Assert.True(cells.MoveNext());
        Assert.Equal("Meier", cells.Current);
        Assert.False(cells.MoveNext());
    }
}
