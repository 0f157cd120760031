/*
 * Bridges a native dialog and list-view program to .NET by reading and writing native objects at
 * fixed byte offsets, with every pointer kept in a 4-byte field. A list-view sort orders 40-byte
 * items by two keys. It builds on a byte-string comparer that can weigh, map or expand characters.
 * The items live in vectors laid out as first, last and end pointers. Native strings are
 * reference-counted and keep their header in front of their characters, and vector buffers come
 * from malloc, with blocks of 4096 bytes or more aligned and freed through the raw pointer kept
 * before them. DataSet, DataTable, DataRow and DataView objects are reached through GCHandle
 * values stored in native fields, and static fields hold the scale factor, the owner window and a
 * once-only assembly-resolve registration.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using allebex;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("tests")]
[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("host")]

internal partial class Module1 {
    /// <summary>
    /// Frees a block that came from malloc, through the C runtime free bound below as delete.
    /// </summary>
    internal static unsafe void FreeMemory(void* p) {
        delete(p);
    }
    /// <summary>
    /// SerializeObject, ResetObject, DumpObject and ExchangeWindowData have empty bodies, so a call
    /// leaves the object and its other argument untouched.
    /// </summary>
    internal static unsafe void SerializeObject(CObject* obj, CArchive* ar) {
    }
    internal static unsafe void ResetObject(CObject* obj) {
    }
    internal static unsafe void DumpObject(CObject* obj, CDumpContext* dc) {
    }
    internal static unsafe void ExchangeWindowData(NativeWindow* window, CDataExchange* pDX) {
    }
    /// <summary>
    /// The window handle is the 4-byte field at offset 32, the same field GetWindowHandle returns;
    /// EnableWindow gets 0 here and 1 in EnableWindowHandle.
    /// </summary>
    internal static unsafe void DisableWindowHandle(NativeWindow* window) {
        EnableWindow((WindowHandle*)*(int*)((nint)window + 32), 0);
    }
    internal static unsafe void EnableWindowHandle(NativeWindow* window) {
        EnableWindow((WindowHandle*)*(int*)((nint)window + 32), 1);
    }
    /// <summary>
    /// The id travels inside the template-name pointer, truncated to 16 bits and cast as the Win32
    /// convention for integer resource ids does, so CreateDialogFromTemplate receives an id and not
    /// a string.
    /// </summary>
    internal static unsafe int CreateDialogFromResourceId(CDialog* dialog, uint nIDTemplate, NativeWindow* pParentWnd) {
        return CreateDialogFromTemplate(dialog, (sbyte*)(ushort)nIDTemplate, pParentWnd);
    }
    /// <summary>
    /// Reads the 4-byte field at offset 180 of the dialog and returns it unsigned.
    /// </summary>
    internal static unsafe uint GetSelectedColor(CColorDialog* dialog) {
        return (uint)(*(int*)((nint)dialog + 180));
    }
    /// <summary>
    /// A null window gives null instead of reading offset 32 of address zero.
    /// </summary>
    internal static unsafe WindowHandle* GetWindowHandle(NativeWindow* window) {
        WindowHandle* handle;
        if (window == null) {
            handle = null;
        } else {
            handle = (WindowHandle*)*(int*)((nint)window + 32);
        }
        return handle;
    }
    /// <summary>
    /// Returns -1, 0 or 1 for two zero-terminated byte strings, using tables inside the comparer. A
    /// nonzero byte at 1292 hands the work to CompareGermanStringsSlow. Otherwise a nonzero int at
    /// 1288 selects weight mode, and if it is zero, expansion mode runs, where one byte can stand
    /// for two.
    /// </summary>
    internal static unsafe int CompareGermanStrings(CStringVergleichMitUmlauten* comparer, sbyte* ps1, sbyte* ps2) {
        if (*(byte*)((nint)comparer + 1292) != 0) {
            return CompareGermanStringsSlow(comparer, ps1, ps2);
        }
        sbyte left, right;
        byte current, expandedRight, expandedLeft;
        // Weight mode: each byte indexes a table of signed 16-bit weights at offset 774, two bytes
        // per entry. Bytes that differ but weigh the same count as equal, and the first unequal
        // weight returns its sign.
        if (*(int*)((nint)comparer + 1288) != 0) {
            int difference;
            byte other;
            // Only ps1 advances; the right byte is read at the fixed distance between the two
            // pointers, which keeps both strings at the same index.
            int offset = (int)((nint)ps2 - (nint)ps1);
            while (true) {
                left = *ps1;
                other = (byte)(*(sbyte*)(offset + (nint)ps1));
                if (left != (sbyte)other) {
                    difference = *(short*)((byte)left * 2 + (nint)comparer + 774) - *(short*)(other * 2 + (nint)comparer + 774);
                    if (difference < 0) {
                        return -1;
                    }
                    if (difference > 0) {
                        return 1;
                    }
                }
                // The loop stops at the end of the left string. A longer right string has its next
                // byte weighed against the terminator first, so the result is 0 only when those
                // two weights are equal.
                if (left == 0) {
                    return 0;
                }
                ps1 = (sbyte*)((nint)ps1 + 1);
            }
        }
        // Expansion mode first skips the common prefix; identical strings return 0 here without
        // touching the comparer's state bytes.
        left = *ps1;
        while (left == *ps2) {
            if (left == 0) {
                return 0;
            }
            ps1 = (sbyte*)((nint)ps1 + 1);
            ps2 = (sbyte*)((nint)ps2 + 1);
            left = *ps1;
        }
        *(sbyte*)((nint)comparer + 768) = 0;
        *(sbyte*)((nint)comparer + 769) = 0;
        *(sbyte*)((nint)comparer + 770) = 0;
        *(sbyte*)((nint)comparer + 771) = 0;
        // Bytes 768 and 769 hold the left side's current byte and its pending second byte, 770 and
        // 771 the right side's; all four were just zeroed, so each side starts by fetching.
        while (true) {
            left = *ps1;
            // A side fetches only when its current byte is used up (zero) and its string has bytes
            // left. The expansion table at 256 holds two bytes per input byte: a zero first byte
            // means the byte stands for itself, otherwise the pair replaces it and the second byte
            // waits as pending.
            if (left != 0 && *(byte*)((nint)comparer + 768) == 0) {
                expandedLeft = *(byte*)((byte)left * 2 + (nint)comparer + 256);
                if (expandedLeft == 0) {
                    *(byte*)((nint)comparer + 768) = (byte)left;
                    *(sbyte*)((nint)comparer + 769) = 0;
                } else {
                    *(byte*)((nint)comparer + 768) = expandedLeft;
                    *(byte*)((nint)comparer + 769) = *(byte*)(*(byte*)ps1 * 2 + (nint)comparer + 257);
                }
                // The pointer moves on only after the pending byte was read from the same table
                // entry, and only when a byte was consumed; a side at its terminator stays put and
                // keeps offering zero.
                ps1 = (sbyte*)((nint)ps1 + 1);
            }
            right = *ps2;
            if (right != 0 && *(byte*)((nint)comparer + 770) == 0) {
                expandedRight = *(byte*)((byte)right * 2 + (nint)comparer + 256);
                if (expandedRight == 0) {
                    *(byte*)((nint)comparer + 770) = (byte)right;
                    *(sbyte*)((nint)comparer + 771) = 0;
                } else {
                    *(byte*)((nint)comparer + 770) = expandedRight;
                    *(byte*)((nint)comparer + 771) = *(byte*)(*(byte*)ps2 * 2 + (nint)comparer + 257);
                }
                ps2 = (sbyte*)((nint)ps2 + 1);
            }
            // Example: if byte X expands to the pair (A, B), X against the string AB goes left A
            // with B pending, right A; equal, so the pending bytes shift in, left B and right 0;
            // the right side fetches B; equal again; both reach 0 and the result is 0.
            current = *(byte*)((nint)comparer + 768);
            if (current != *(byte*)((nint)comparer + 770)) {
                int result = -1;
                // The current bytes differ here, so >= acts as >: a larger unsigned left byte
                // gives 1, a smaller one -1.
                if ((uint)(*(byte*)((nint)comparer + 768)) >= (uint)(*(byte*)((nint)comparer + 770))) {
                    result = -result;
                }
                return result;
            }
            // Equal zeros mean both strings and their pending bytes are exhausted. Otherwise the
            // pending bytes move into the current slots and the pending slots clear, so the second
            // byte of an expansion is compared before anything new is fetched.
            if (current == 0) {
                break;
            }
            *(byte*)((nint)comparer + 768) = *(byte*)((nint)comparer + 769);
            *(sbyte*)((nint)comparer + 769) = 0;
            *(byte*)((nint)comparer + 770) = *(byte*)((nint)comparer + 771);
            *(sbyte*)((nint)comparer + 771) = 0;
        }
        return 0;
    }
    /// <summary>
    /// Gives the same three-way result with the same two modes as CompareGermanStrings, but each
    /// byte is first mapped through the 256-entry byte table at offset 0 of the comparer, and the
    /// mapped bytes are weighed or expanded. Bytes 772 and 773 receive the mapped left and right
    /// byte.
    /// </summary>
    internal static unsafe int CompareGermanStringsSlow(CStringVergleichMitUmlauten* comparer, sbyte* ps1, sbyte* ps2) {
        byte mappedLeft, leading, mappedRight, current, expandedRight, expandedLeft;
        if (*(int*)((nint)comparer + 1288) != 0) {
            int difference;
            byte other, mapped;
            int offset;
            // Points at byte 773, where each mapped right byte is stored.
            CStringVergleichMitUmlauten* rightSlot = (CStringVergleichMitUmlauten*)((nint)comparer + 773);
            offset = (int)((nint)ps2 - (nint)ps1);
            while (true) {
                *(byte*)((nint)comparer + 772) = *(byte*)(*(byte*)ps1 + (nint)comparer);
                // The right byte is reached through the fixed distance between the pointers, as in
                // the faster loop.
                mapped = *(byte*)(*(byte*)(offset + (nint)ps1) + (nint)comparer);
                other = mapped;
                *(byte*)rightSlot = mapped;
                mappedLeft = *(byte*)((nint)comparer + 772);
                // Bytes that map to the same value are equal without a weight lookup; different
                // mapped bytes compare by their 16-bit weights at 774.
                if (mappedLeft != other) {
                    difference = *(short*)(mappedLeft * 2 + (nint)comparer + 774) - *(short*)(other * 2 + (nint)comparer + 774);
                    if (difference < 0) {
                        return -1;
                    }
                    if (difference > 0) {
                        return 1;
                    }
                }
                // The end test uses the raw left byte, not the mapped one, so in weight mode a
                // byte mapped to zero does not end the string.
                if (*ps1 == 0) {
                    return 0;
                }
                ps1 = (sbyte*)((nint)ps1 + 1);
            }
        }
        // The prefix skip compares raw bytes before any mapping; identical strings return 0.
        leading = (byte)(*ps1);
        while ((sbyte)leading == *ps2) {
            if ((sbyte)leading == 0) {
                return 0;
            }
            ps1 = (sbyte*)((nint)ps1 + 1);
            ps2 = (sbyte*)((nint)ps2 + 1);
            leading = (byte)(*ps1);
        }
        *(sbyte*)((nint)comparer + 768) = 0;
        *(sbyte*)((nint)comparer + 769) = 0;
        *(sbyte*)((nint)comparer + 770) = 0;
        *(sbyte*)((nint)comparer + 771) = 0;
        // Both mappings are computed on every pass, even when a side keeps its current byte, but a
        // pointer advances only when its side fetches.
        while (true) {
            *(byte*)((nint)comparer + 772) = *(byte*)(*(byte*)ps1 + (nint)comparer);
            *(byte*)((nint)comparer + 773) = *(byte*)(*(byte*)ps2 + (nint)comparer);
            mappedLeft = *(byte*)((nint)comparer + 772);
            // A mapped byte of zero leaves the side idle, so in expansion mode a byte the table
            // maps to zero ends that side's input.
            if (mappedLeft != 0 && *(byte*)((nint)comparer + 768) == 0) {
                expandedLeft = *(byte*)(mappedLeft * 2 + (nint)comparer + 256);
                if (expandedLeft == 0) {
                    *(byte*)((nint)comparer + 768) = mappedLeft;
                    *(sbyte*)((nint)comparer + 769) = 0;
                } else {
                    *(byte*)((nint)comparer + 768) = expandedLeft;
                    *(byte*)((nint)comparer + 769) = *(byte*)(mappedLeft * 2 + (nint)comparer + 257);
                }
                ps1 = (sbyte*)((nint)ps1 + 1);
            }
            mappedRight = *(byte*)((nint)comparer + 773);
            if (mappedRight != 0 && *(byte*)((nint)comparer + 770) == 0) {
                expandedRight = *(byte*)(mappedRight * 2 + (nint)comparer + 256);
                if (expandedRight == 0) {
                    *(byte*)((nint)comparer + 770) = mappedRight;
                    *(sbyte*)((nint)comparer + 771) = 0;
                } else {
                    *(byte*)((nint)comparer + 770) = expandedRight;
                    *(byte*)((nint)comparer + 771) = *(byte*)(*(byte*)((nint)comparer + 773) * 2 + (nint)comparer + 257);
                }
                ps2 = (sbyte*)((nint)ps2 + 1);
            }
            // Ordering works as in the faster loop: the unsigned current bytes decide -1 or 1, and
            // 0 comes once both sides are zero.
            current = *(byte*)((nint)comparer + 768);
            if (current != *(byte*)((nint)comparer + 770)) {
                int result = -1;
                if ((uint)(*(byte*)((nint)comparer + 768)) >= (uint)(*(byte*)((nint)comparer + 770))) {
                    result = -result;
                }
                return result;
            }
            if (current == 0) {
                break;
            }
            *(byte*)((nint)comparer + 768) = *(byte*)((nint)comparer + 769);
            *(sbyte*)((nint)comparer + 769) = 0;
            *(byte*)((nint)comparer + 770) = *(byte*)((nint)comparer + 771);
            *(sbyte*)((nint)comparer + 771) = 0;
        }
        return 0;
    }
    /// <summary>
    /// Writes the flag into byte 0 of the sort as a one-byte bool; SetSortFlagB uses byte 1 and
    /// SetSortFlagC byte 1316.
    /// </summary>
    internal static unsafe void SetSortFlagA(CListViewMatrixSort* sort, [MarshalAs(UnmanagedType.U1)] bool value) {
        *(bool*)sort = value;
    }
    internal static unsafe void SetSortFlagB(CListViewMatrixSort* sort, [MarshalAs(UnmanagedType.U1)] bool bLikeAEOEUE) {
        *(bool*)((nint)sort + 1) = bLikeAEOEUE;
    }
    internal static unsafe void SetSortFlagC(CListViewMatrixSort* sort, [MarshalAs(UnmanagedType.U1)] bool value) {
        *(bool*)((nint)sort + 1316) = value;
    }
    /// <summary>
    /// Stores the list view and matrix pointers in the 4-byte fields at 1320 and 1324 and the
    /// column vector index at 1332. It then copies the data-type text into the native string at
    /// 1328. SortByLastColumn and FindColumnIndex count columns from the matrix kept at 1324.
    /// </summary>
    internal static unsafe void InitializeSort(CListViewMatrixSort* sort, NativeListViewWrapper* pListView, CWPFMatrixBase* pMatrix, int nColVectorIndex, sbyte* sDatatypes) {
        *(int*)((nint)sort + 1320) = (int)pListView;
        *(int*)((nint)sort + 1324) = (int)pMatrix;
        *(int*)((nint)sort + 1332) = nColVectorIndex;
        AssignNativeString((NativeAtl.NativeString*)((nint)sort + 1328), sDatatypes);
    }
    /// <summary>
    /// Replaces the whole data-type string at 1328, the one SetColumnDataType edits per column.
    /// </summary>
    internal static unsafe void SetSortDataTypes(CListViewMatrixSort* sort, sbyte* sDataTypes) {
        AssignNativeString((NativeAtl.NativeString*)((nint)sort + 1328), sDataTypes);
    }
    /// <summary>
    /// Pads the data-type string with '1' until its length is greater than col, then sets position col.
    /// So a new column defaults to type '1'.
    /// </summary>
    internal static unsafe void SetColumnDataType(CListViewMatrixSort* sort, int col, sbyte DataType) {
        // Example: with types "12" and col 3 the loop appends twice to get "1211", then position 3
        // is overwritten with DataType.
        CListViewMatrixSort* dataTypes = (CListViewMatrixSort*)((nint)sort + 1328);
        if (GetNativeStringLength((NativeAtl.NativeString2*)dataTypes) <= col) {
            do {
                AppendNativeChar((NativeAtl.NativeString*)dataTypes, (sbyte)49);
            } while (GetNativeStringLength((NativeAtl.NativeString2*)dataTypes) <= col);
        }
        // SetNativeStringChar does not check the index; the padding above is what keeps col inside
        // the string.
        SetNativeStringChar((NativeAtl.NativeString2*)dataTypes, col, DataType);
    }
    /// <summary>
    /// Fields used: current column at 4, its direction byte at 8 (passed as ascending), previous
    /// column at 12 and its direction at 16. A negative column does nothing.
    /// </summary>
    internal static unsafe void ToggleSortColumn(CListViewMatrixSort* sort, int nColMatrix) {
        if (nColMatrix >= 0) {
            CListViewMatrixSort* ascending;
            int currentColumn = *(int*)((nint)sort + 4);
            // Choosing the current column again only flips its direction.
            if (nColMatrix == currentColumn) {
                ascending = (CListViewMatrixSort*)((nint)sort + 8);
                int toggled = *(byte*)ascending == 0 ? 1 : 0;
                *(sbyte*)ascending = (sbyte)toggled;
            } else {
                *(int*)((nint)sort + 12) = currentColumn;
                // A new column demotes the current one, with its direction, to the second key and
                // starts ascending. Example: sorted by 2 ascending, choosing 5 sorts by 5
                // ascending then 2 ascending; choosing 5 again sorts by 5 descending then 2
                // ascending.
                ascending = (CListViewMatrixSort*)((nint)sort + 8);
                *(byte*)((nint)sort + 16) = *(byte*)ascending;
                *(int*)((nint)sort + 4) = nColMatrix;
                *(sbyte*)ascending = 1;
            }
            // The fields are re-read after the update, so both branches pass the same four current
            // values.
            SortByTwoColumns(sort, *(int*)((nint)sort + 4), *(byte*)ascending != 0, *(int*)((nint)sort + 12), *(byte*)((nint)sort + 16) != 0);
        }
    }
    /// <summary>
    /// Frees the buffer through TidyVector, which destroys no elements.
    /// </summary>
    internal static unsafe void ClearSortCache(std.NativeBuffer* buffer) {
        TidyVector(buffer);
    }
    /// <summary>
    /// An empty matrix gives -1 and nothing is sorted; otherwise the last column is passed as both
    /// the first and the second sort column.
    /// </summary>
    internal static unsafe void SortByLastColumn(CListViewMatrixSort* sort) {
        int lastColumn = GetElementCount((CWPFMatrixBase*)*(int*)((nint)sort + 1324)) - 1;
        if (lastColumn >= 0) {
            SortColumns(sort, lastColumn, lastColumn);
        }
    }
    /// <summary>
    /// Linear search for the column whose vector index, from the native GetVectorIndex, equals
    /// VectorIndex; the column count is re-read on each pass. A negative index or no match gives
    /// -1.
    /// </summary>
    internal static unsafe int FindColumnIndex(CListViewMatrixSort* sort, int VectorIndex) {
        if (VectorIndex >= 0) {
            int column = 0;
            while (column < GetElementCount((CWPFMatrixBase*)*(int*)((nint)sort + 1324))) {
                if (GetVectorIndex(sort, column) == VectorIndex) {
                    return column;
                }
                column = column + 1;
            }
        }
        return -1;
    }
    /// <summary>
    /// Subtracting 49 turns type codes '1' to '5' into 0 to 4: '1' copies the text, '2' parses a
    /// whole number, '3' to '5' go to the native conversions. Any other code writes neither output.
    /// </summary>
    internal static unsafe void CopySortValue(CListViewMatrixSort* sort, NativeAtl.NativeString* sText, sbyte cDataTypeSrt, long* nVal, NativeAtl.NativeString* sVal) {
        switch (cDataTypeSrt - 49) {
        case 0:
            AssignNativeString(sVal, sText);
            break;
        case 1:
            ParseSortNumber(sort, sText, nVal);
            break;
        case 2:
            CopySortValueType3(sort, sText, nVal);
            break;
        case 3:
            CopySortValueType4(sort, sText, sVal);
            break;
        case 4:
            CopySortValueType5(sort, sText, sVal);
            break;
        }
    }
    internal static unsafe void CopySortText(CListViewMatrixSort* sort, NativeAtl.NativeString* sText, NativeAtl.NativeString* sVal) {
        AssignNativeString(sVal, sText);
    }
    /// <summary>
    /// Collects every decimal digit in order and skips all other characters, so separators do not
    /// stop it. A '-' anywhere, even after the digits, makes the result negative. Example: "1.234-"
    /// gives -1234, and an empty string gives 0.
    /// </summary>
    internal static unsafe void ParseSortNumber(CListViewMatrixSort* sort, NativeAtl.NativeString* sText, long* nVal) {
        *nVal = 0L;
        sbyte character;
        sbyte* cursor;
        bool negative = false;
        cursor = GetNativeStringChars((NativeAtl.NativeString2*)sText);
        character = *cursor;
        if (character != 0) {
            do {
                if (48 <= character && character <= 57) {
                    *nVal = *nVal * 10L;
                    *nVal = *nVal + (*cursor - 48);
                } else {
                    bool isMinus;
                    if (character != 45) {
                        isMinus = negative;
                    } else {
                        isMinus = true;
                    }
                    negative = isMinus;
                }
                cursor = (sbyte*)((nint)cursor + 1);
                character = *cursor;
            } while (character != 0);
            if (negative) {
                *nVal = -*nVal;
            }
        }
    }
    /// <summary>
    /// Strict less-than for the sort: true only when left must come before right. An item holds a
    /// number at 8 and a string at 16 for the first key, a number at 24 and a string at 32 for the
    /// second; byte 17 of the sort selects the first key's order and byte 18 the second's.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CompareSortItems(CListViewMatrixSort* sort, CListViewMatrixSortItem* left, CListViewMatrixSortItem* right) {
        // Code 97 puts smaller numbers first and 100 larger numbers first. Equal numbers fall back
        // to the strings, compared in the same direction by the comparer at offset 20 of the sort,
        // and any other code skips the first key.
        sbyte primaryOrder = *(sbyte*)((nint)sort + 17);
        if (primaryOrder == 97) {
            long leftNumber = *(long*)((nint)left + 8);
            long rightNumber = *(long*)((nint)right + 8);
            if (leftNumber < rightNumber) {
                return true;
            }
            if (leftNumber > rightNumber) {
                return false;
            }
            sbyte* rightText = GetNativeStringChars((NativeAtl.NativeString2*)((nint)right + 16));
            sbyte* leftText = GetNativeStringChars((NativeAtl.NativeString2*)((nint)left + 16));
            int textOrder = CompareGermanStrings((CStringVergleichMitUmlauten*)((nint)sort + 20), leftText, rightText);
            if (textOrder < 0) {
                return true;
            }
            if (textOrder > 0) {
                return false;
            }
        } else if (primaryOrder == 100) {
            long leftNumber = *(long*)((nint)left + 8);
            long rightNumber = *(long*)((nint)right + 8);
            if (leftNumber > rightNumber) {
                return true;
            }
            if (leftNumber < rightNumber) {
                return false;
            }
            sbyte* rightText = GetNativeStringChars((NativeAtl.NativeString2*)((nint)right + 16));
            sbyte* leftText = GetNativeStringChars((NativeAtl.NativeString2*)((nint)left + 16));
            int textOrder = CompareGermanStrings((CStringVergleichMitUmlauten*)((nint)sort + 20), leftText, rightText);
            if (textOrder > 0) {
                return true;
            }
            if (textOrder < 0) {
                return false;
            }
        }
        // Only a full tie on the first key reaches here. Code 32 returns false, so items tied on
        // the first key are never less than each other.
        sbyte secondaryOrder = *(sbyte*)((nint)sort + 18);
        if (secondaryOrder == 32) {
            return false;
        }
        // The second key follows the same rules on the fields at 24 and 32, and a tie on it also
        // returns false, which keeps the predicate strict: an item is never less than itself.
        if (secondaryOrder == 97) {
            long leftNumber = *(long*)((nint)left + 24);
            long rightNumber = *(long*)((nint)right + 24);
            if (leftNumber < rightNumber) {
                return true;
            }
            if (leftNumber > rightNumber) {
                return false;
            }
            sbyte* rightText = GetNativeStringChars((NativeAtl.NativeString2*)((nint)right + 32));
            sbyte* leftText = GetNativeStringChars((NativeAtl.NativeString2*)((nint)left + 32));
            int textOrder = CompareGermanStrings((CStringVergleichMitUmlauten*)((nint)sort + 20), leftText, rightText);
            if (textOrder < 0) {
                return true;
            }
        } else if (secondaryOrder == 100) {
            long leftNumber = *(long*)((nint)left + 24);
            long rightNumber = *(long*)((nint)right + 24);
            if (leftNumber > rightNumber) {
                return true;
            }
            if (leftNumber < rightNumber) {
                return false;
            }
            sbyte* rightText = GetNativeStringChars((NativeAtl.NativeString2*)((nint)right + 32));
            sbyte* leftText = GetNativeStringChars((NativeAtl.NativeString2*)((nint)left + 32));
            int textOrder = CompareGermanStrings((CStringVergleichMitUmlauten*)((nint)sort + 20), leftText, rightText);
            if (textOrder > 0) {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Capacity is (end - first) / 4, from the fields at 8 and 0. Only a larger request moves the
    /// elements; 1073741823 is the largest count whose byte size fits in 32 bits, and above it the
    /// native length error is raised.
    /// </summary>
    internal static unsafe void ReserveItems(std.IntVectorBase* vector, uint _Newcapacity) {
        if (_Newcapacity > (uint)(*(int*)((nint)vector + 8) - *(int*)vector >> 2)) {
            if (_Newcapacity > 1073741823u) {
                ThrowVectorTooLong();
            }
            MoveToNewIntBuffer(vector, _Newcapacity);
        }
    }
    internal static unsafe void ClearBuffer(std.IntVectorBase* vector) {
        TidyVector(vector);
    }
    /// <summary>
    /// The same check for 40-byte sort items, where 107374182 is the largest count whose byte size,
    /// count * 40, fits in 32 bits.
    /// </summary>
    internal static unsafe void ReserveSortItems(std.SortItemVectorBase* vector, uint _Newcapacity) {
        if (_Newcapacity > (uint)((*(int*)((nint)vector + 8) - *(int*)vector) / 40)) {
            if (_Newcapacity > 107374182u) {
                ThrowVectorTooLong();
            }
            MoveToNewSortItemBuffer(vector, _Newcapacity);
        }
    }
    /// <summary>
    /// If last differs from end there is spare capacity, and the item is copied in place by
    /// AppendSortItemInPlace. Otherwise GrowAndAppendSortItem gets the end position to grow the vector.
    /// </summary>
    internal static unsafe CListViewMatrixSortItem* AppendSortItem(std.SortItemVectorBase* vector, CListViewMatrixSortItem* item) {
        uint last = (uint)(*(int*)((nint)vector + 4));
        if ((int)last != *(int*)((nint)vector + 8)) {
            return AppendSortItemInPlace(vector, item);
        }
        // The end position serves as the insertion point, and GrowAndAppendSortItem derives the
        // current size from it.
        int position = (int)last;
        return GrowAndAppendSortItem(vector, (CListViewMatrixSortItem*)position, item);
    }
    internal static unsafe CListViewMatrixSortItem* AppendSortItemInPlace(std.SortItemVectorBase* vector, CListViewMatrixSortItem* item) {
        // Copy-constructs into the raw slot at last, which holds no live strings, so nothing is
        // released first; then last moves one 40-byte item on and the slot's address is returned.
        ConstructSortItemCopy((CListViewMatrixSortItem*)*(int*)((nint)vector + 4), item);
        int last = *(int*)((nint)vector + 4);
        int inserted = last;
        *(int*)((nint)vector + 4) = last + 40;
        return (CListViewMatrixSortItem*)inserted;
    }
    internal static unsafe void ClearSortItems(std.SortItemVectorBase* vector) {
        DestroySortItems(vector);
    }
    /// <summary>
    /// Both casts only change the pointer's type; the vector fields are read through the same
    /// address.
    /// </summary>
    internal static unsafe std.IntVector* AsBufferBase(std.IntVectorBase* vector) {
        return (std.IntVector*)vector;
    }
    internal static unsafe std.SortItemVector* AsItemBase(std.SortItemVectorBase* vector) {
        return (std.SortItemVector*)vector;
    }
    /// <summary>
    /// Has nothing to do, because ints in a range need no destruction.
    /// </summary>
    internal static unsafe void NoOpIntRange(std.IntVectorBase* vector, int* _First, int* _Last) {
    }
    /// <summary>
    /// Rejects counts whose byte size would overflow 32 bits, then picks the allocator by size:
    /// 4096 bytes or more get an aligned block, so Deallocate must later be given the same byte
    /// count to find the raw pointer. Zero bytes give null without allocating.
    /// </summary>
    internal static unsafe int* AllocateIntBuffer(std.IntVector* vector, uint _Count) {
        if (_Count > 1073741823u) {
            ThrowBadAlloc();
        }
        uint bytes = _Count * 4u;
        void* memory;
        if (bytes >= 4096u) {
            memory = AllocateAligned(bytes);
        } else if (bytes != 0u) {
            memory = @new(bytes);
        } else {
            memory = null;
        }
        return (int*)memory;
    }
    /// <summary>
    /// Same rule for 40-byte sort items; the count bound keeps count * 40 within 32 bits.
    /// </summary>
    internal static unsafe CListViewMatrixSortItem* AllocateSortItems(std.SortItemVector* vector, uint _Count) {
        if (_Count > 107374182u) {
            ThrowBadAlloc();
        }
        uint bytes = _Count * 40u;
        void* memory;
        if (bytes >= 4096u) {
            memory = AllocateAligned(bytes);
        } else if (bytes != 0u) {
            memory = @new(bytes);
        } else {
            memory = null;
        }
        return (CListViewMatrixSortItem*)memory;
    }
    /// <summary>
    /// Moves the ints bytewise, with overlap allowed by memmove, and returns the destination just
    /// past the last moved element. Example: 3 ints are 12 bytes, and the result is _Dest plus 12
    /// bytes.
    /// </summary>
    internal static unsafe int* MoveIntRange(int* _First, int* _Last, int* _Dest, std.IntVector* _Al) {
        int byteCount = (int)((nint)_Last - (nint)_First);
        memmove((void*)_Dest, (void*)_First, (uint)byteCount);
        return (int*)((byteCount >> 2) * 4 + (nint)_Dest);
    }
    /// <summary>
    /// Grows by half the current capacity, or to _Newsize if that is larger. The first test guards
    /// the addition: when capacity plus half would pass the maximum count, the maximum is returned.
    /// Example: capacity 10 with _Newsize 11 gives 15; with _Newsize 20 it gives 20.
    /// </summary>
    internal static unsafe uint GrowCapacityFor(std.IntVectorBase* vector, uint _Newsize) {
        uint capacity = (uint)(*(int*)((nint)vector + 8) - *(int*)vector >> 2);
        uint grown;
        uint half = capacity >> 1;
        if (capacity > 1073741823u - half) {
            return 1073741823u;
        }
        grown = half + capacity;
        uint result;
        if (grown >= _Newsize) {
            result = grown;
        } else {
            result = _Newsize;
        }
        return result;
    }
    /// <summary>
    /// Same growth rule for 40-byte items, capped at 107374182.
    /// </summary>
    internal static unsafe uint GrowItemCapacity(std.SortItemVectorBase* vector, uint _Newsize) {
        uint capacity = (uint)((*(int*)((nint)vector + 8) - *(int*)vector) / 40);
        uint grown;
        uint half = capacity >> 1;
        if (capacity > 107374182u - half) {
            return 107374182u;
        }
        grown = half + capacity;
        uint result;
        if (grown >= _Newsize) {
            result = grown;
        } else {
            result = _Newsize;
        }
        return result;
    }
    /// <summary>
    /// Over-allocates 35 bytes: up to 31 to reach a 32-byte boundary and 4 to keep the raw pointer
    /// just before the block. Example: raw 0x1008 plus 35 is 0x102B, rounded down to 0x1020, and
    /// raw is stored at 0x101C. Rounding down from raw + 35 always leaves at least 4 bytes in front
    /// and keeps the block's end inside the allocation.
    /// </summary>
    internal static unsafe void* AllocateAligned(uint _Bytes) {
        void* raw;
        void* aligned;
        uint padded = _Bytes + 35u;
        // When adding 35 wraps around 32 bits, the sum is not greater than _Bytes, and the request
        // fails as a bad allocation.
        if (padded <= _Bytes) {
            ThrowBadAlloc();
        }
        raw = @new(padded);
        if (raw != null) {
            aligned = (void*)((nint)raw + 35 & ~(nint)31);
            *(int*)((nint)aligned - 4) = (int)raw;
            return aligned;
        }
        // A null from malloc goes to the C runtime's invalid-parameter handler, which does not
        // return.
        _invalid_parameter_noinfo_noreturn();
        return null;
    }
    /// <summary>
    /// Copies the key, both numbers and both strings field by field. The strings go through AssignNativeString, so
    /// the target keeps its own string objects.
    /// </summary>
    internal static unsafe CListViewMatrixSortItem* CopySortItem(CListViewMatrixSortItem* target, CListViewMatrixSortItem* source) {
        *(int*)target = *(int*)source;
        *(long*)((nint)target + 8) = *(long*)((nint)source + 8);
        // Assignment rather than construction, because the target's strings are live and must
        // release their old characters.
        AssignNativeString((NativeAtl.NativeString*)((nint)target + 16), (NativeAtl.NativeString*)((nint)source + 16));
        *(long*)((nint)target + 24) = *(long*)((nint)source + 24);
        AssignNativeString((NativeAtl.NativeString*)((nint)target + 32), (NativeAtl.NativeString*)((nint)source + 32));
        return target;
    }
    /// <summary>
    /// _First, _Mid and _Last are all items and all get compared. count is the item distance from
    /// _First to _Last; above 40, eighth = (count + 1) / 8 and three spread triples are ordered,
    /// then their middles. Example: count 80 gives eighth 10, triples at 0, 10, 20, at _Mid - 10,
    /// _Mid, _Mid + 10 and at 60, 70, 80 from _First, then _First + 10, _Mid and _Last - 10.
    /// </summary>
    internal static unsafe void SortPartition(CListViewMatrixSortItem* _First, CListViewMatrixSortItem* _Mid, CListViewMatrixSortItem* _Last, n.__l2.SortItemLess _Pred) {
        int step;
        CListViewMatrixSortItem* lastStart;
        int doubleStep, eighth;
        int count = (int)(((nint)_Last - (nint)_First) / 40);
        if (40 < count) {
            eighth = count + 1 >> 3;
            doubleStep = (eighth << 1) * 40;
            step = eighth * 40;
            OrderThreeSortItems(_First, (CListViewMatrixSortItem*)((nint)_First + step), (CListViewMatrixSortItem*)(doubleStep + (nint)_First), _Pred);
            OrderThreeSortItems((CListViewMatrixSortItem*)((nint)_Mid - step), _Mid, (CListViewMatrixSortItem*)(step + (nint)_Mid), _Pred);
            lastStart = (CListViewMatrixSortItem*)((nint)_Last - step);
            OrderThreeSortItems((CListViewMatrixSortItem*)((nint)_Last - doubleStep), lastStart, _Last, _Pred);
            OrderThreeSortItems((CListViewMatrixSortItem*)((nint)_First + step), _Mid, lastStart, _Pred);
        } else {
            OrderThreeSortItems(_First, _Mid, _Last, _Pred);
        }
    }
    /// <summary>
    /// Both return their first argument unchanged; the second is not read.
    /// </summary>
    internal static unsafe CWPFApplication* ReturnApplication(CWPFApplication* application, CWPFApplication* other) {
        return application;
    }
    internal static unsafe CWPFApplication* ReturnApplicationCopy(CWPFApplication* application, CWPFApplication* other) {
        return application;
    }
    /// <summary>
    /// Converts the zero-terminated bytes to a .NET string and interns it, so equal texts share one
    /// instance.
    /// </summary>
    internal static unsafe string ConvertToCachedString(sbyte* s) {
        return GetCachedString(new string(s));
    }
    /// <summary>
    /// Both event wrappers pass the event to DispatchNativeEvent as its base event type.
    /// </summary>
    internal static unsafe void HandleKeyEvent(CWPFKeyEvent* keyEvent) {
        DispatchNativeEvent((CWPFEvent*)keyEvent);
    }
    internal static unsafe void HandleRoutedEvent(CWPFRoutedEvent* routedEvent) {
        DispatchNativeEvent((CWPFEvent*)routedEvent);
    }
    /// <summary>
    /// A plain cast between the library's theme value and the native enum, so both must keep the
    /// same numeric values.
    /// </summary>
    internal static CGTheme.CGThemeKind GetCGTheme() {
        return (CGTheme.CGThemeKind)allebex.CGHelper.Theme;
    }
    // The assembly-resolve handler is registered (xs), the scale factor (xt), the host's owner
    // window (xv).
    internal static bool xs;
    internal static double xt;
    internal static unsafe WindowHandle* xv;
    /// <summary>
    /// GetScaleFactor and SetScaleFactor only read and write xt.
    /// </summary>
    internal static double GetScaleFactor() {
        return xt;
    }
    internal static void SetScaleFactor(double value) {
        xt = value;
    }
    internal static void DisableTabletSupport() {
        allebex.CGHelper.DisableWPFTabletSupport();
    }
    /// <summary>
    /// uint.MaxValue, all bits set, means no color and resets the library color; any other value is
    /// converted by COLORREF2Color and set.
    /// </summary>
    internal static void SetCGColorValue(CGColor.ColorKind color, uint rgb) {
        if (rgb == uint.MaxValue) {
            allebex.CGHelper.ResetCGColor((allebex.CGColor)color);
        } else {
            System.Windows.Media.Color value = COLORREF2Color(rgb, false);
            allebex.CGHelper.SetCGColor((allebex.CGColor)color, value);
        }
    }
    /// <summary>
    /// CRect keeps left, top, right and bottom at 0, 4, 8 and 12, while Rect wants x, y, width and
    /// height. Example: 10, 20, 110, 70 become a Rect at (10, 20) of size 100 by 50. A right edge
    /// left of the left edge gives a negative width, which the Rect constructor rejects with an
    /// exception.
    /// </summary>
    internal static unsafe void SetMainWindowRect(CRect* r) {
        int left;
        int top = *(int*)((nint)r + 4);
        left = *(int*)r;
        System.Windows.Rect rect = new System.Windows.Rect((double)left, (double)top, (double)(*(int*)((nint)r + 8) - left), (double)(*(int*)((nint)r + 12) - top));
        allebex.CGWindow.MainRect = rect;
    }
    /// <summary>
    /// xs makes the registration happen once: the cache dictionary is created and MyHandler
    /// subscribed to AppDomain.AssemblyResolve only while xs is false, so later calls neither add a
    /// second handler nor replace the cache.
    /// </summary>
    internal static void WPFCGSetAssemblyResolveHander() {
        if (!xs) {
            CWPFAssemblyResolveHander.ResolveCache = new System.Collections.Generic.Dictionary<string, System.Reflection.Assembly>();
            System.AppDomain domain = System.AppDomain.CurrentDomain;
            System.ResolveEventHandler handler = new System.ResolveEventHandler(CWPFAssemblyResolveHander.MyHandler);
            domain.AssemblyResolve += handler;
            xs = true;
        }
    }
    /// <summary>
    /// CompactOnce asks the runtime to compact the large object heap at the next blocking full
    /// collection, GC.Collect forces that collection at once, and the setting then falls back to
    /// its default.
    /// </summary>
    internal static void CompactLargeObjectHeap() {
        System.Runtime.GCSettings.LargeObjectHeapCompactionMode = System.Runtime.GCLargeObjectHeapCompactionMode.CompactOnce;
        System.GC.Collect();
    }
    internal static void SetDefaultYear(int year) {
        allebex.CGData.SetDefaultYear(year);
    }
    /// <summary>
    /// True once SetOwnerWindowHandle has stored a non-null window, and false again if null is
    /// stored.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetInitializedFlag() {
        return xv != null;
    }
    internal static unsafe void SetOwnerWindowHandle(WindowHandle* wnd) {
        xv = wnd;
    }
    /// <summary>
    /// Interns the tooltip text before handing it to the marker at index i.
    /// </summary>
    internal static unsafe void SetMarkerToolTip(int i, NativeAtl.NativeString* tooltip) {
        sbyte* text = GetNativeStringChars((NativeAtl.NativeString2*)tooltip);
        allebex.CGIndexMarker.InitMarkerToolTip(i, GetCachedString(new string(text)));
    }
    /// <summary>
    /// True when the string contains both '&lt;' and '&gt;' anywhere, in any order: "&gt;x&lt;"
    /// counts, "&lt;x" does not.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool ContainsXmlTags(NativeAtl.NativeString* xml) {
        int found;
        if (FindNativeChar(xml, (sbyte)60, 0) >= 0 && FindNativeChar(xml, (sbyte)62, 0) >= 0) {
            found = 1;
        } else {
            found = 0;
        }
        return (byte)found != 0;
    }
    internal static unsafe void ClearStringVector(std.StringVector* vector) {
        DestroyStringVector((std.ColumnIndexVector*)vector);
    }
    /// <summary>
    /// Moves the three pointers of _Right into target and zeroes them in _Right, so the buffer ends
    /// with one owner and _Right is left empty. Each field is read before it is cleared, so a call
    /// with target equal to _Right keeps its values.
    /// </summary>
    internal static unsafe std.StringVector* MoveAssignVector(std.StringVector* target, std.StringVector* _Right) {
        int first, last;
        int end = *(int*)((nint)_Right + 8);
        *(int*)((nint)_Right + 8) = 0;
        last = *(int*)((nint)_Right + 4);
        *(int*)((nint)_Right + 4) = 0;
        first = *(int*)_Right;
        *(int*)_Right = 0;
        *(int*)target = first;
        *(int*)((nint)target + 4) = last;
        *(int*)((nint)target + 8) = end;
        return target;
    }
    /// <summary>
    /// The managed row is found through the handle 4 bytes into the native row, and the value goes
    /// into column col as an interned string; SetDataRowViewValue does the same for a row view.
    /// </summary>
    internal static unsafe void SetDataRowValue(CWPFDataRow* row, int col, sbyte* value) {
        System.Data.DataRow dataRow = GetDataRow((DataRowHandle*)((nint)row + 4));
        string text = GetCachedString(new string(value));
        dataRow[col] = (object)text;
    }
    internal static unsafe void SetDataRowViewValue(CWPFDataRowView* rowView, int col, sbyte* value) {
        System.Data.DataRowView dataRowView = GetDataRowView((DataRowViewHandle*)((nint)rowView + 4));
        string text = GetCachedString(new string(value));
        dataRowView[col] = (object)text;
    }
    /// <summary>
    /// BeginLoadData turns off notifications, index maintenance and constraints while rows load;
    /// byte 4 of the native table records that a load is open.
    /// </summary>
    internal static unsafe void BeginDataTableLoad(CWPFDataTable* table) {
        GetDataTable((DataTableHandle*)table).BeginLoadData();
        *(sbyte*)((nint)table + 4) = 1;
    }
    /// <summary>
    /// Clears the flag, then AcceptChanges marks every row unchanged before EndLoadData turns
    /// constraints and indexes back on, so the loaded rows count as original data and not as
    /// additions.
    /// </summary>
    internal static unsafe void EndDataTableLoad(CWPFDataTable* table) {
        *(sbyte*)((nint)table + 4) = 0;
        GetDataTable((DataTableHandle*)table).AcceptChanges();
        GetDataTable((DataTableHandle*)table).EndLoadData();
    }
    internal static unsafe int GetRowCount(CWPFDataTable* table) {
        return GetDataTable((DataTableHandle*)table).Rows.Count;
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsTableEmpty(CWPFDataTable* table) {
        return (byte)(GetDataTable((DataTableHandle*)table).Rows.Count == 0 ? 1 : 0) != 0;
    }
    /// <summary>
    /// The columns arrive as a vector of native strings, 4 bytes each, naming table columns. An
    /// empty vector removes the primary key by setting it to null; otherwise each name is looked up
    /// through Columns[name] in order and the array becomes the key.
    /// </summary>
    internal static unsafe void SetPrimaryKeyColumns(CWPFDataTable* table, std.ColumnIndexVector* columns) {
        uint index;
        System.Data.DataColumn[] keyColumns;
        int count;
        uint last;
        int first = *(int*)columns;
        last = (uint)(*(int*)((nint)columns + 4));
        if ((byte)(first == (int)last ? 1 : 0) != 0) {
            GetDataTable((DataTableHandle*)table).PrimaryKey = (System.Data.DataColumn[])null;
        } else {
            // count = (last - first) / 4 entries. Example: a vector spanning 8 bytes gives two key
            // columns.
            count = (int)last - first >> 2;
            keyColumns = new System.Data.DataColumn[count];
            index = 0u;
            if (0u < (uint)count) {
                do {
                    System.Data.DataColumnCollection tableColumns = GetDataTable((DataTableHandle*)table).Columns;
                    System.Data.DataColumn column;
                    string columnName = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)((int)(index * 4u) + *(int*)columns))));
                    column = tableColumns[columnName];
                    keyColumns[(int)index] = column;
                    index = index + 1u;
                } while (index < (uint)(*(int*)((nint)columns + 4) - *(int*)columns >> 2));
            }
            GetDataTable((DataTableHandle*)table).PrimaryKey = keyColumns;
        }
    }
    /// <summary>
    /// DataView.Sort takes a list of column names, each with an optional ASC or DESC; the native
    /// text is passed through unchanged.
    /// </summary>
    internal static unsafe void SetDefaultViewSort(CWPFDataTable* table, NativeAtl.NativeString* sort) {
        System.Data.DataView view = GetDataTable((DataTableHandle*)table).DefaultView;
        string sortText = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)sort)));
        view.Sort = sortText;
    }
    /// <summary>
    /// IndexOf gives the row's position in the table's Rows, or -1 when the row is not in this
    /// table.
    /// </summary>
    internal static unsafe int GetRowIndex(CWPFDataTable* table, CWPFDataRow* row) {
        System.Data.DataRowCollection rows = GetDataTable((DataTableHandle*)table).Rows;
        System.Data.DataRow dataRow = GetDataRow((DataRowHandle*)((nint)row + 4));
        return rows.IndexOf(dataRow);
    }
    internal static unsafe System.Data.DataTable GetDataTable(CWPFDataTable* table) {
        return GetDataTable((DataTableHandle*)table);
    }
    /// <summary>
    /// DisposeDataView disposes the view and clears the handle's target.
    /// </summary>
    internal static unsafe void ClearDataView(CWPFDataView* view) {
        DisposeDataView((DataViewHandle*)view);
    }
    internal static unsafe int GetDataViewCount(CWPFDataView* view) {
        return GetDataView((DataViewHandle*)view).Count;
    }
    /// <summary>
    /// Tables.Add(name) creates a new table in the data set, and the native table's handle is then
    /// pointed at it, replacing its previous target.
    /// </summary>
    internal static unsafe void AddDataTable(CWPFDataSet* dataSet, NativeAtl.NativeString* name, CWPFDataTable* table) {
        System.Data.DataTableCollection tables = GetDataSetFromHandle((DataSetHandle*)dataSet).Tables;
        System.Data.DataTable added;
        string tableName = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)name)));
        added = tables.Add(tableName);
        SetDataTable((DataTableHandle*)table, added);
    }
    /// <summary>
    /// Clears the constraints of every table, unique and foreign-key alike, and then all relations.
    /// The enumerator is disposed in finally when it is disposable, as a foreach would do.
    /// </summary>
    internal static unsafe void ClearDataSetConstraints(CWPFDataSet* dataSet) {
        System.Collections.IEnumerator enumerator = GetDataSetFromHandle((DataSetHandle*)dataSet).Tables.GetEnumerator();
        try {
            while (enumerator.MoveNext()) {
                ((System.Data.DataTable)enumerator.Current).Constraints.Clear();
            }
        } finally {
            System.IDisposable disposable = (object)enumerator as System.IDisposable;
            if (disposable != null) {
                disposable.Dispose();
            }
        }
        GetDataSetFromHandle((DataSetHandle*)dataSet).Relations.Clear();
    }
    internal static unsafe CWPFDataRow* AppendDataRow(std.DataRowVector* vector, CWPFDataRow* row) {
        uint last = (uint)(*(int*)((nint)vector + 4));
        // Same fast/slow split as AppendSortItem: with spare capacity AppendDataRowInPlace appends in place,
        // otherwise GrowAndAppendDataRow gets the end position.
        if ((int)last != *(int*)((nint)vector + 8)) {
            return AppendDataRowInPlace(vector, row);
        }
        int position = (int)last;
        return GrowAndAppendDataRow(vector, (CWPFDataRow*)position, row);
    }
    /// <summary>
    /// Counts the 4-byte entries between first and last.
    /// </summary>
    internal static unsafe uint GetColumnCount(std.ColumnIndexVector* vector) {
        return (uint)(*(int*)((nint)vector + 4) - *(int*)vector >> 2);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsColumnListEmpty(std.ColumnIndexVector* vector) {
        return (byte)(*(int*)vector == *(int*)((nint)vector + 4) ? 1 : 0) != 0;
    }
    /// <summary>
    /// The native field holds a GCHandle value in 4 bytes; converting it back gives the handle
    /// whose Target is the data set. GetDataSetFromHandleSecure does exactly the same.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static unsafe System.Data.DataSet GetDataSetFromHandle(DataSetHandle* handle) {
        System.IntPtr pointer = new System.IntPtr(*(int*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        return (System.Data.DataSet)gcHandle.Target;
    }
    [System.Security.SecuritySafeCritical]
    internal static unsafe System.Data.DataSet GetDataSetFromHandleSecure(DataSetHandle* handle) {
        System.IntPtr pointer = new System.IntPtr(*(int*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        return (System.Data.DataSet)gcHandle.Target;
    }
    /// <summary>
    /// Replaces the handle's target in place; the handle value stored in the native field stays the
    /// same.
    /// </summary>
    [System.Security.SecurityCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe DataSetHandle* SetDataSetHandle(DataSetHandle* handle, System.Data.DataSet t) {
        System.IntPtr pointer = new System.IntPtr(*(int*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        gcHandle.Target = (object)t;
        return handle;
    }
    /// <summary>
    /// Frees the GCHandle and zeroes the field; the stored handle must not be used again
    /// afterwards.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough]
    [System.Security.SecurityCritical]
    internal static unsafe void FreeDataSetHandle(DataSetHandle* handle) {
        System.IntPtr pointer = new System.IntPtr(*(int*)handle);
        System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle)pointer;
        gcHandle.Free();
        *(int*)handle = 0;
    }
    /// <summary>
    /// Allocates a normal GCHandle with no target yet, for SetDataSetHandle to fill. Each handle
    /// made here needs one FreeDataSetHandle, or it stays allocated.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    [System.Diagnostics.DebuggerStepThrough]
    internal static unsafe DataSetHandle* AllocateDataSetHandle(DataSetHandle* handle) {
        System.IntPtr pointer = (System.IntPtr)System.Runtime.InteropServices.GCHandle.Alloc((object)null);
        *(int*)handle = (int)pointer.ToPointer();
        return handle;
    }

    [DllImport("ucrtbase.dll", EntryPoint = "malloc", CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe void* @new(uint size);
    [DllImport("ucrtbase.dll", EntryPoint = "free", CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe void delete(void* p);
    internal static unsafe void delete(void* p, uint size) {
        delete(p);
    }
    [DllImport("ucrtbase.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe void* memmove(void* dest, void* src, uint count);
    /// <summary>
    /// Reports an invalid parameter through the C runtime and ends the process without returning.
    /// </summary>
    [DllImport("ucrtbase.dll", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void _invalid_parameter_noinfo_noreturn();
    /// <summary>
    /// Bind to the C++ runtime helpers that throw std::bad_alloc and std::length_error;
    /// ThrowVectorTooLong passes the message for the latter.
    /// </summary>
    [DllImport("msvcp140.dll", EntryPoint = "?_Xbad_alloc@std@@YAXXZ", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void ThrowBadAlloc();
    [DllImport("msvcp140.dll", EntryPoint = "?_Xlength_error@std@@YAXPBD@Z", CallingConvention = CallingConvention.Cdecl)]
    internal static extern void _Xlength_error([MarshalAs(UnmanagedType.LPStr)] string message);
    internal static void ThrowVectorTooLong() {
        _Xlength_error("vector too long");
    }
    /// <summary>
    /// Receives either a template name or an integer id packed into the pointer, as
    /// CreateDialogFromResourceId passes it.
    /// </summary>
    [DllImport("cgwpfcpp.dll", EntryPoint = "CDialog_Create", CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe int CreateDialogFromTemplate(CDialog* dialog, sbyte* lpszTemplateName, NativeWindow* pParentWnd);
    // The list view sort's own members in the native program: sort by two columns, sort by a
    // column pair, a column's vector index, and the conversions of type codes '3', '4' and '5'.
    [DllImport("cgwpfcpp.dll", EntryPoint = "CListViewMatrixSort_Sort", CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe void SortByTwoColumns(CListViewMatrixSort* sort, int nColMatrix, [MarshalAs(UnmanagedType.U1)] bool ascending, int nColMatrix2, [MarshalAs(UnmanagedType.U1)] bool ascending2);
    [DllImport("cgwpfcpp.dll", EntryPoint = "CListViewMatrixSort_SortColumns", CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe void SortColumns(CListViewMatrixSort* sort, int nColMatrix, int nColMatrix2);
    [DllImport("cgwpfcpp.dll", EntryPoint = "CListViewMatrixSort_GetVectorIndex", CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe int GetVectorIndex(CListViewMatrixSort* sort, int nColMatrix);
    [DllImport("cgwpfcpp.dll", EntryPoint = "CListViewMatrixSort_CopyValue3", CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe void CopySortValueType3(CListViewMatrixSort* sort, NativeAtl.NativeString* sText, long* nVal);
    [DllImport("cgwpfcpp.dll", EntryPoint = "CListViewMatrixSort_CopyValue4", CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe void CopySortValueType4(CListViewMatrixSort* sort, NativeAtl.NativeString* sText, NativeAtl.NativeString* sVal);
    [DllImport("cgwpfcpp.dll", EntryPoint = "CListViewMatrixSort_CopyValue5", CallingConvention = CallingConvention.Cdecl)]
    internal static extern unsafe void CopySortValueType5(CListViewMatrixSort* sort, NativeAtl.NativeString* sText, NativeAtl.NativeString* sVal);
    /// <summary>
    /// A native string points to its characters. Before them stand the string manager (-16), the
    /// length (-12), the allocated length (-8) and the reference count (-4).
    /// </summary>
    internal static unsafe sbyte* GetNativeStringChars(NativeAtl.NativeString2* s) {
        return *(sbyte**)s;
    }
    /// <summary>
    /// The length is the int 12 bytes before the characters, so it is read without scanning for the
    /// terminator.
    /// </summary>
    internal static unsafe int GetNativeStringLength(NativeAtl.NativeString2* s) {
        return *(int*)(GetNativeStringChars(s) - 12);
    }
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool IsNativeStringEmpty(NativeAtl.NativeString2* s) {
        return GetNativeStringLength(s) == 0;
    }
    /// <summary>
    /// string.Intern returns the one shared instance for equal text, adding it to the intern pool
    /// on first use.
    /// </summary>
    internal static string GetCachedString(string s) {
        return string.Intern(s);
    }
    /// <summary>
    /// Scans from start up to the stored length, so a zero byte inside the string is searched past;
    /// a start at or beyond the length gives -1.
    /// </summary>
    internal static unsafe int FindNativeChar(NativeAtl.NativeString* s, sbyte ch, int start) {
        sbyte* chars = GetNativeStringChars((NativeAtl.NativeString2*)s);
        for (int i = start; i < GetNativeStringLength((NativeAtl.NativeString2*)s); i++) {
            if (chars[i] == ch) {
                return i;
            }
        }
        return -1;
    }
    /// <summary>
    /// Like strcmp: the bytes are compared unsigned up to the first difference.
    /// </summary>
    internal static unsafe int CompareNativeStrings(NativeAtl.NativeString* s, sbyte* psz) {
        byte* left = (byte*)GetNativeStringChars((NativeAtl.NativeString2*)s);
        byte* right = (byte*)psz;
        while (*left == *right && *left != 0) {
            left++;
            right++;
        }
        return *left - *right;
    }
    /// <summary>
    /// Copy construction shares the characters and counts one more reference.
    /// </summary>
    internal static unsafe NativeAtl.NativeString* CopyConstructNativeString(NativeAtl.NativeString* target, NativeAtl.NativeString* source) {
        sbyte* chars = GetNativeStringChars((NativeAtl.NativeString2*)source);
        System.Threading.Interlocked.Increment(ref *(int*)(chars - 4));
        *(sbyte**)target = chars;
        return target;
    }
    /// <summary>
    /// The last reference gives the characters back to their string manager (vtable slot 1, Free).
    /// </summary>
    internal static unsafe void ReleaseNativeObject(NativeAtl.NativeString* s) {
        // data points at the 16-byte header: data[0] is the string manager and data[3] the
        // reference count. The decrement is atomic, so strings shared across threads count right,
        // and only the call that takes it to zero or below frees the block.
        int* data = (int*)GetNativeStringChars((NativeAtl.NativeString2*)s) - 4;
        if (System.Threading.Interlocked.Decrement(ref data[3]) <= 0) {
            void* manager = (void*)data[0];
            ((delegate* unmanaged[Thiscall]<void*, void*, void>)(*(void***)manager)[1])(manager, data);
        }
    }
    /// <summary>
    /// Assigning from a string that shares the same characters does nothing; without this check,
    /// releasing first could free the only block before it is copied from.
    /// </summary>
    internal static unsafe void AssignNativeString(NativeAtl.NativeString* target, NativeAtl.NativeString* source) {
        if (GetNativeStringChars((NativeAtl.NativeString2*)target) != GetNativeStringChars((NativeAtl.NativeString2*)source)) {
            ReleaseNativeObject(target);
            CopyConstructNativeString(target, source);
        }
    }
    /// <summary>
    /// A null source assigns the empty string.
    /// </summary>
    internal static unsafe void AssignNativeString(NativeAtl.NativeString* target, sbyte* source) {
        // Counts the bytes up to the terminator; a null source stops at length 0, and memmove then
        // copies nothing.
        int length = 0;
        while (source != null && source[length] != 0) {
            length++;
        }
        // PrepareNativeString returns an unshared block with room for length characters but keeps
        // the old length, so the length field and terminator are written here.
        sbyte* chars = PrepareNativeString(target, length);
        memmove(chars, source, (uint)length);
        *(int*)(chars - 12) = length;
        chars[length] = 0;
    }
    /// <summary>
    /// Makes room for one more character, stores it after the old last one, then raises the length
    /// and writes the terminator. Example: "12" becomes "121" with length 3.
    /// </summary>
    internal static unsafe void AppendNativeChar(NativeAtl.NativeString* s, sbyte ch) {
        int length = GetNativeStringLength((NativeAtl.NativeString2*)s);
        sbyte* chars = PrepareNativeString(s, length + 1);
        chars[length] = ch;
        *(int*)(chars - 12) = length + 1;
        chars[length + 1] = 0;
    }
    /// <summary>
    /// Preparing with the current length changes no size but detaches a shared block, so the write
    /// does not show through other strings sharing it.
    /// </summary>
    internal static unsafe void SetNativeStringChar(NativeAtl.NativeString2* s, int index, sbyte ch) {
        PrepareNativeString((NativeAtl.NativeString*)s, GetNativeStringLength(s))[index] = ch;
    }
    /// <summary>
    /// Before a write the string needs characters of its own with room for length of them. Shared
    /// or too short characters are copied into a block from the same string manager (vtable slot
    /// 0, Allocate), and the old block loses a reference.
    /// </summary>
    internal static unsafe sbyte* PrepareNativeString(NativeAtl.NativeString* s, int length) {
        // A block must be copied when it is shared (count above 1) or its allocated length,
        // data[2], is below length.
        int* data = (int*)GetNativeStringChars((NativeAtl.NativeString2*)s) - 4;
        if (data[3] > 1 || data[2] < length) {
            void* manager = (void*)data[0];
            // The copy keeps min(old length, length) characters plus a terminator, and the caller
            // sets the final length. Example: "abc" shared by two strings and prepared for 5 gives
            // an own block holding "abc" with length 3, and the old block drops to one reference.
            int* copy = (int*)((delegate* unmanaged[Thiscall]<void*, int, int, void*>)(*(void***)manager)[0])(manager, length, 1);
            if (copy == null) {
                // A null from the manager raises the MFC memory exception.
                AfxThrowMemoryException();
            }
            copy[1] = data[1] < length ? data[1] : length;
            memmove(copy + 4, data + 4, (uint)copy[1]);
            *((sbyte*)(copy + 4) + copy[1]) = 0;
            ReleaseNativeObject(s);
            *(sbyte**)s = (sbyte*)(copy + 4);
        }
        return GetNativeStringChars((NativeAtl.NativeString2*)s);
    }
    /// <summary>
    /// Blocks of 4096 bytes or more came from AllocateAligned, which keeps the raw pointer in the
    /// four bytes before the block.
    /// </summary>
    internal static unsafe void Deallocate(void* memory, uint bytes) {
        if (bytes >= 4096u) {
            memory = (void*)*(int*)((nint)memory - 4);
        }
        // The sized delete ignores bytes and frees through free.
        delete(memory, bytes);
    }
    /// <summary>
    /// Frees a vector's buffer (first, last and end at 0, 4 and 8) and leaves it empty. The
    /// elements need no destruction.
    /// </summary>
    internal static unsafe void TidyVector(void* vector) {
        // A vector with no buffer (first 0) is left as it is. The size freed is end - first, the
        // capacity, which Deallocate needs to tell aligned blocks from plain ones.
        int first = *(int*)vector;
        if (first != 0) {
            Deallocate((void*)first, (uint)(*(int*)((nint)vector + 8) - first));
            *(int*)vector = 0;
            *(int*)((nint)vector + 4) = 0;
            *(int*)((nint)vector + 8) = 0;
        }
    }
    /// <summary>
    /// Moves a vector's elements to the start of buffer, a block of bytes bytes, and frees the old
    /// buffer.
    /// </summary>
    internal static unsafe void MoveToBuffer(void* vector, void* buffer, uint bytes) {
        // used is last - first in bytes, and only those are copied. The old buffer is freed
        // through TidyVector before the new pointers are written, since TidyVector zeroes all
        // three fields.
        int first = *(int*)vector;
        int used = *(int*)((nint)vector + 4) - first;
        memmove(buffer, (void*)first, (uint)used);
        TidyVector(vector);
        *(int*)vector = (int)buffer;
        *(int*)((nint)vector + 4) = (int)buffer + used;
        *(int*)((nint)vector + 8) = (int)buffer + (int)bytes;
    }
    /// <summary>
    /// Ints survive a bytewise move unchanged.
    /// </summary>
    internal static unsafe void MoveToNewIntBuffer(std.IntVectorBase* vector, uint _Newcapacity) {
        MoveToBuffer(vector, AllocateIntBuffer((std.IntVector*)vector, _Newcapacity), _Newcapacity * 4u);
    }
    /// <summary>
    /// Sort items move bytewise, so their string pointers go along unchanged; TidyVector frees the
    /// old block without releasing them, and each string keeps exactly its one reference.
    /// </summary>
    internal static unsafe void MoveToNewSortItemBuffer(std.SortItemVectorBase* vector, uint _Newcapacity) {
        MoveToBuffer(vector, AllocateSortItems((std.SortItemVector*)vector, _Newcapacity), _Newcapacity * 40u);
    }
    /// <summary>
    /// The vector is full: it moves to a buffer grown by half before the item is copied in.
    /// </summary>
    internal static unsafe CListViewMatrixSortItem* GrowAndAppendSortItem(std.SortItemVectorBase* vector, CListViewMatrixSortItem* position, CListViewMatrixSortItem* item) {
        // position is the old end, so (position - first) / 40 is the current size and the request
        // is that size plus one. Example: a full vector of 10 items grows to 15.
        uint capacity = GrowItemCapacity(vector, (uint)(((nint)position - *(int*)vector) / 40) + 1u);
        MoveToNewSortItemBuffer(vector, capacity);
        // The item is copied after the move, into the first free slot of the new buffer.
        return AppendSortItemInPlace(vector, item);
    }
    /// <summary>
    /// Copy construction of a sort item into raw memory: as CopySortItem, with the strings
    /// constructed instead of assigned.
    /// </summary>
    internal static unsafe CListViewMatrixSortItem* ConstructSortItemCopy(CListViewMatrixSortItem* target, CListViewMatrixSortItem* source) {
        *(int*)target = *(int*)source;
        *(long*)((nint)target + 8) = *(long*)((nint)source + 8);
        CopyConstructNativeString((NativeAtl.NativeString*)((nint)target + 16), (NativeAtl.NativeString*)((nint)source + 16));
        *(long*)((nint)target + 24) = *(long*)((nint)source + 24);
        CopyConstructNativeString((NativeAtl.NativeString*)((nint)target + 32), (NativeAtl.NativeString*)((nint)source + 32));
        return target;
    }
    /// <summary>
    /// Each item owns two native strings, at 16 and 32, and both are released before the buffer is
    /// freed, since TidyVector alone would leave their reference counts unchanged.
    /// </summary>
    internal static unsafe void DestroySortItems(std.SortItemVectorBase* vector) {
        for (int item = *(int*)vector; item != *(int*)((nint)vector + 4); item += 40) {
            ReleaseNativeObject((NativeAtl.NativeString*)(item + 16));
            ReleaseNativeObject((NativeAtl.NativeString*)(item + 32));
        }
        TidyVector(vector);
    }
    /// <summary>
    /// Orders three sort items (median of three), swapping whole 40-byte items.
    /// </summary>
    internal static unsafe void OrderThreeSortItems(CListViewMatrixSortItem* _First, CListViewMatrixSortItem* _Mid, CListViewMatrixSortItem* _Last, n.__l2.SortItemLess _Pred) {
        // Afterwards, under CompareSortItems, _Mid is not less than _First and _Last not less than
        // _Mid. The first swap orders _First and _Mid; a _Last smaller than the new _Mid moves
        // down, and the last test lets it pass _First too.
        if (CompareSortItems(_Pred.m_This, _Mid, _First)) {
            SwapSortItems(_Mid, _First);
        }
        if (CompareSortItems(_Pred.m_This, _Last, _Mid)) {
            SwapSortItems(_Last, _Mid);
            if (CompareSortItems(_Pred.m_This, _Mid, _First)) {
                SwapSortItems(_Mid, _First);
            }
        }
    }
    /// <summary>
    /// Swaps ten 4-byte words; raw swapping carries each string pointer with its item, so no
    /// reference count changes.
    /// </summary>
    internal static unsafe void SwapSortItems(CListViewMatrixSortItem* left, CListViewMatrixSortItem* right) {
        for (int offset = 0; offset < 40; offset += 4) {
            int value = *(int*)((nint)left + offset);
            *(int*)((nint)left + offset) = *(int*)((nint)right + offset);
            *(int*)((nint)right + offset) = value;
        }
    }
    /// <summary>
    /// A data row is copied into the slot at last: its first word as it is, its row handle as a new
    /// handle to the same row.
    /// </summary>
    internal static unsafe CWPFDataRow* AppendDataRowInPlace(std.DataRowVector* vector, CWPFDataRow* row) {
        int last = *(int*)((nint)vector + 4);
        *(int*)last = *(int*)row;
        CopyDataRowHandle((DataRowHandle*)(last + 4), (DataRowHandle*)((nint)row + 4));
        *(int*)((nint)vector + 4) = last + 8;
        return (CWPFDataRow*)last;
    }
    /// <summary>
    /// A data row takes 8 bytes: position - first shifted right by 3 is the current size, the
    /// request is one more, and the new buffer holds capacity * 8 bytes.
    /// </summary>
    internal static unsafe CWPFDataRow* GrowAndAppendDataRow(std.DataRowVector* vector, CWPFDataRow* position, CWPFDataRow* row) {
        uint capacity = DataRowVectorCalculateGrowth(vector, (uint)((nint)position - *(int*)vector >> 3) + 1u);
        MoveToBuffer(vector, NativeRowVectorAllocate((NativeRowVector*)vector, capacity), capacity * 8u);
        return AppendDataRowInPlace(vector, row);
    }
    /// <summary>
    /// The ?. skips Dispose when the handle holds no view; the handle is cleared in both cases.
    /// </summary>
    internal static unsafe void DisposeDataView(DataViewHandle* a) {
        GetDataView(a)?.Dispose();
        SetDataView(a, null);
    }
}
