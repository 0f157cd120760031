/*
 * Connects native objects to WPF controls. The vector routines work on a three-field header: begin
 * at offset 0, end at 4 and capacity end at 8, with four-byte elements. Resizes and range
 * assignments compare the request against size and capacity, then either work in place or pick a
 * grown capacity, allocate, and re-point the header. Set-up of text blocks, labels and text boxes
 * stores the owning window at offset 36, creates the control in the reference at 28, names it from
 * the native string at 24 and sets the byte at 40. The later getters and setters read the control
 * back from offset 28. Time helpers keep a 64-bit seconds count, and an exit hook runs native
 * clean-up when the process ends.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Controls;
using allebex;
using NativeAtl;
using std;

internal partial class Module1
{
	/// <summary>
	/// Passes the dialog address on as a param box, so the native side receives the same pointer
	/// typed as CWPFParamBox. BindParamBox takes the name first and the box second.
	/// </summary>
	internal unsafe static void BindDialogParamBox(CWPFDialog* dialog, NativeString* name, ParamCallback method)
	{
		BindParamBox(name, (CWPFParamBox*)dialog, method);
	}

	/// <summary>
	/// Resizes a vector of four-byte unsigned values. Shrinking only moves the end field, an equal
	/// size does nothing, and growth fills new slots with *_Val, either in place or after a
	/// reallocation. For example, size 3, capacity 8 and _Newsize 5 fill two slots starting at the
	/// old end, and end becomes begin + 20.
	/// </summary>
	internal unsafe static void ResizeUIntVector(NativeBitVector* vector, uint _Newsize, uint* _Val)
	{
		// Size is (end - begin) / 4, read from the header fields at offsets 4 and 0.
		uint size = (uint)(*(int*)((long)vector + 4L) - *(int*)(nint)vector >> 2);
		// Shrinking moves end back to begin + _Newsize * 4, and nothing is done with the dropped
		// values.
		if (_Newsize < size)
		{
			*(int*)((long)vector + 4L) = (int)_Newsize * 4 + *(int*)(nint)vector;
			return;
		}
		// After the shrink branch, this holds only when the size is unchanged.
		if (_Newsize <= size)
		{
			return;
		}
		// Growing past the capacity goes through GrowAndFillUIntVector, which reallocates. Otherwise the new
		// elements are filled in place after the current end.
		if (_Newsize > (uint)(*(int*)((long)vector + 8L) - *(int*)(nint)vector >> 2))
		{
			GrowAndFillUIntVector(vector, _Newsize, _Val);
			return;
		}
		// The end field points at the first unused slot, which is where filling begins.
		uint* last = (uint*)(*(int*)((long)vector + 4L));
		uint added = _Newsize - size;
		NativeBitReference* allocator = (NativeBitReference*)vector;
		*(int*)((long)vector + 4L) = (int)(nint)FillUIntRange(last, added, _Val, allocator);
	}

	/// <summary>
	/// Picks a capacity for growing to _Newsize: the current capacity plus half of it, raised to
	/// _Newsize if that is larger, and capped at 1073741823 elements. For example, capacity 10
	/// gives 15, and with _Newsize 20 it gives 20. Capacity 0 gives a half of 0, so the result is
	/// _Newsize.
	/// </summary>
	internal unsafe static uint ComputeGrownCapacity(NativeTextBoxVector* vector, uint _Newsize)
	{
		uint capacity = (uint)(*(int*)((long)vector + 8L) - *(int*)(nint)vector >> 2);
		uint maxSize = 1073741823u;
		uint half = capacity >> 1;
		// Comparing capacity with maxSize - half avoids forming a sum beyond the cap. For capacity
		// 800000000, half is 400000000, maxSize - half is 673741823, and the cap itself is
		// returned.
		if (capacity > maxSize - half)
		{
			return maxSize;
		}
		uint grown = half + capacity;
		if (grown < _Newsize)
		{
			grown = _Newsize;
		}
		return grown;
	}

	/// <summary>
	/// Counts above 1073741823 would overflow count * 4, so ThrowBadAlloc is called before the
	/// multiplication.
	/// </summary>
	internal unsafe static WpfLabeledTextBox** AllocateTextBoxPointers(std.TextBoxPointerAllocator* allocator, uint _Count)
	{
		if (_Count > 1073741823u)
		{
			ThrowBadAlloc();
		}
		uint bytes = _Count * 4;
		// Zero elements give a null pointer with no allocation. Requests under 4096 bytes go to
		// @new, and larger ones go to AllocateAligned.
		void* result = ((bytes < 4096) ? ((bytes != 0) ? @new(bytes) : null) : AllocateAligned(bytes));
		return (WpfLabeledTextBox**)result;
	}

	/// <summary>
	/// Applies the same half-again growth rule and cap as ComputeGrownCapacity, reading a text
	/// block vector's header.
	/// </summary>
	internal unsafe static uint ComputeGrownCapacityForTextBlocks(NativeTextBlockVector* vector, uint _Newsize)
	{
		uint capacity = (uint)(*(int*)((long)vector + 8L) - *(int*)(nint)vector >> 2);
		uint maxSize = 1073741823u;
		uint half = capacity >> 1;
		if (capacity > maxSize - half)
		{
			return maxSize;
		}
		uint grown = half + capacity;
		if (grown < _Newsize)
		{
			grown = _Newsize;
		}
		return grown;
	}

	/// <summary>
	/// Allocates room for _Count four-byte text block pointers, with the same count limit and size
	/// split as AllocateTextBoxPointers.
	/// </summary>
	internal unsafe static WpfTextBlock** AllocateTextBlockPointers(std.TextBlockPointerAllocator* allocator, uint _Count)
	{
		if (_Count > 1073741823u)
		{
			ThrowBadAlloc();
		}
		uint bytes = _Count * 4;
		void* result = ((bytes < 4096) ? ((bytes != 0) ? @new(bytes) : null) : AllocateAligned(bytes));
		return (WpfTextBlock**)result;
	}

	/// <summary>
	/// Applies the same growth rule to a grid vector's header; the result never exceeds 1073741823.
	/// </summary>
	internal unsafe static uint ComputeGrownCapacityForGrids(NativeGridVector* vector, uint _Newsize)
	{
		uint capacity = (uint)(*(int*)((long)vector + 8L) - *(int*)(nint)vector >> 2);
		uint maxSize = 1073741823u;
		uint half = capacity >> 1;
		if (capacity > maxSize - half)
		{
			return maxSize;
		}
		uint grown = half + capacity;
		if (grown < _Newsize)
		{
			grown = _Newsize;
		}
		return grown;
	}

	/// <summary>
	/// Allocates grid pointer slots, four bytes each, with the same count check and size split.
	/// </summary>
	internal unsafe static CWPFGrid** AllocateGridPointers(std.GridPointerAllocator* allocator, uint _Count)
	{
		if (_Count > 1073741823u)
		{
			ThrowBadAlloc();
		}
		uint bytes = _Count * 4;
		void* result = ((bytes < 4096) ? ((bytes != 0) ? @new(bytes) : null) : AllocateAligned(bytes));
		return (CWPFGrid**)result;
	}

	/// <summary>
	/// Applies the same growth rule to a check box vector's header.
	/// </summary>
	internal unsafe static uint ComputeGrownCapacityForCheckBoxes(NativeCheckBoxVector* vector, uint _Newsize)
	{
		uint capacity = (uint)(*(int*)((long)vector + 8L) - *(int*)(nint)vector >> 2);
		uint maxSize = 1073741823u;
		uint half = capacity >> 1;
		if (capacity > maxSize - half)
		{
			return maxSize;
		}
		uint grown = half + capacity;
		if (grown < _Newsize)
		{
			grown = _Newsize;
		}
		return grown;
	}

	/// <summary>
	/// Allocates check box pointer slots, four bytes each, with the same count check and size
	/// split.
	/// </summary>
	internal unsafe static CheckBoxHandle** AllocateCheckBoxPointers(std.CheckBoxPointerAllocator* allocator, uint _Count)
	{
		if (_Count > 1073741823u)
		{
			ThrowBadAlloc();
		}
		uint bytes = _Count * 4;
		void* result = ((bytes < 4096) ? ((bytes != 0) ? @new(bytes) : null) : AllocateAligned(bytes));
		return (CheckBoxHandle**)result;
	}

	/// <summary>
	/// Applies the same growth rule to a button vector's header.
	/// </summary>
	internal unsafe static uint ComputeGrownCapacityForButtons(NativeButtonVector* vector, uint _Newsize)
	{
		uint capacity = (uint)(*(int*)((long)vector + 8L) - *(int*)(nint)vector >> 2);
		uint maxSize = 1073741823u;
		uint half = capacity >> 1;
		if (capacity > maxSize - half)
		{
			return maxSize;
		}
		uint grown = half + capacity;
		if (grown < _Newsize)
		{
			grown = _Newsize;
		}
		return grown;
	}

	/// <summary>
	/// Allocates button pointer slots, four bytes each, with the same count check and size split.
	/// </summary>
	internal unsafe static ButtonHandle** AllocateButtonPointers(std.ButtonPointerAllocator* allocator, uint _Count)
	{
		if (_Count > 1073741823u)
		{
			ThrowBadAlloc();
		}
		uint bytes = _Count * 4;
		void* result = ((bytes < 4096) ? ((bytes != 0) ? @new(bytes) : null) : AllocateAligned(bytes));
		return (ButtonHandle**)result;
	}

	/// <summary>
	/// Applies the same growth rule to a string vector's header; used by
	/// ClearAndReserveStringVector.
	/// </summary>
	internal unsafe static uint ComputeGrownCapacityForStrings(ColumnIndexVector* vector, uint _Newsize)
	{
		uint capacity = (uint)(*(int*)((long)vector + 8L) - *(int*)(nint)vector >> 2);
		uint maxSize = 1073741823u;
		uint half = capacity >> 1;
		if (capacity > maxSize - half)
		{
			return maxSize;
		}
		uint grown = half + capacity;
		if (grown < _Newsize)
		{
			grown = _Newsize;
		}
		return grown;
	}

	/// <summary>
	/// Each NativeString element takes four bytes here, so the same byte arithmetic as the pointer
	/// buffers applies.
	/// </summary>
	internal unsafe static NativeString* AllocateStringBuffer(std.StringAllocator* allocator, uint _Count)
	{
		if (_Count > 1073741823u)
		{
			ThrowBadAlloc();
		}
		uint bytes = _Count * 4;
		void* result = ((bytes < 4096) ? ((bytes != 0) ? @new(bytes) : null) : AllocateAligned(bytes));
		return (NativeString*)result;
	}

	/// <summary>
	/// Replaces a string vector's contents with copies of [_First, _Last). Existing elements are
	/// assigned over, extra sources are copy-constructed past the end, and surplus old elements are
	/// freed. For example, with size 2, capacity 4 and three sources, there are two assignments and
	/// one construction at the old end, and end becomes begin + 12.
	/// </summary>
	internal unsafe static void AssignStringRange(ColumnIndexVector* vector, NativeString* _First, NativeString* _Last, std.forward_iterator_tag tag)
	{
		// count is the number of four-byte source elements.
		uint count = (uint)(int)((nint)_Last - (nint)_First >> 2);
		int begin = *(int*)(nint)vector;
		uint size = (uint)(*(int*)((long)vector + 4L) - begin >> 2);
		// When there are more sources than live elements, the first size sources are assigned and
		// the rest are constructed into the raw slots after end.
		if (count > size)
		{
			if (count > (uint)(*(int*)((long)vector + 8L) - begin >> 2))
			{
				// ClearAndReserveStringVector reallocates, and size is reset to 0 so that every element is then built by
				// ConstructStringCopies rather than assigned.
				ClearAndReserveStringVector(vector, count);
				size = 0u;
			}
			// middle marks the first source that has no live destination. With size 0 it equals
			// _First, so the assignment loop is skipped.
			NativeString* middle = (NativeString*)((int)(size * 4u) + (nint)_First);
			NativeString* dest = (NativeString*)(*(int*)(nint)vector);
			NativeString* source = _First;
			if (_First != middle)
			{
				do
				{
					AssignNativeString(dest, source);
					dest = (NativeString*)((long)dest + 4L);
					source = (NativeString*)((long)source + 4L);
				}
				while (source != middle);
			}
			// Construction starts at the current end field. After a reallocation this is the new
			// buffer's begin, because ReallocateStringBuffer sets end equal to begin.
			NativeString* oldEnd = (NativeString*)(*(int*)((long)vector + 4L));
			*(int*)((long)vector + 4L) = (int)(nint)ConstructStringCopies(middle, _Last, oldEnd, (std.StringAllocator*)vector);
			return;
		}
		// Otherwise the vector shrinks or keeps its size. All count elements are assigned over,
		// and the old elements from newEnd up to end are freed.
		NativeString* newEnd = (NativeString*)((int)(count * 4u) + begin);
		NativeString* target = (NativeString*)begin;
		NativeString* current = _First;
		if (_First != _Last)
		{
			do
			{
				AssignNativeString(target, current);
				target = (NativeString*)((long)target + 4L);
				current = (NativeString*)((long)current + 4L);
			}
			while (current != _Last);
		}
		NativeString* end = (NativeString*)(*(int*)((long)vector + 4L));
		NativeString* surplus = newEnd;
		// When count equals size, newEnd equals end and nothing is freed.
		if (newEnd != end)
		{
			do
			{
				DeleteBufferAndFree(surplus, 0u);
			}
			while ((surplus = (NativeString*)((long)surplus + 4)) != end);
		}
		*(int*)((long)vector + 4L) = (int)(nint)newEnd;
	}

	/// <summary>
	/// Replaces a uint vector's contents with a raw byte copy of [_First, _Last). For three values,
	/// 12 bytes are copied and end becomes begin + 12. An empty range copies nothing and sets end
	/// to begin.
	/// </summary>
	internal unsafe static void AssignUIntRange(NativeBitVector* vector, uint* _First, uint* _Last, std.forward_iterator_tag tag)
	{
		int byteCount = (int)((nint)_Last - (nint)_First);
		uint count = (uint)(byteCount >> 2);
		// The end field's address is derived from the vector pointer itself, so it stays valid
		// across the reallocation below.
		nint endField = (nint)vector + 4;
		// ClearAndReserveUIntVector reallocates when the capacity is too small. begin is read only afterwards, because
		// reallocation changes it.
		if (count > (uint)(*(int*)((long)vector + 8L) - *(int*)(nint)vector >> 2))
		{
			ClearAndReserveUIntVector(vector, count);
		}
		int begin = *(int*)(nint)vector;
		uint bytes = (uint)byteCount;
		memmove((void*)begin, _First, bytes);
		*(int*)endField = (int)(nint)((long)(uint)byteCount + (long)begin);
	}

	/// <summary>
	/// Copies a range of pointers as raw bytes and returns the address just past the last copy; a
	/// 12-byte range returns _Dest + 12.
	/// </summary>
	internal unsafe static WpfLabeledTextBox** CopyTextBoxPointers(WpfLabeledTextBox** _First, WpfLabeledTextBox** _Last, WpfLabeledTextBox** _Dest, std.TextBoxPointerAllocator* _Al)
	{
		int byteCount = (int)((nint)_Last - (nint)_First);
		memmove(_Dest, _First, (uint)byteCount);
		// (byteCount >> 2) * 4 rounds down to whole four-byte elements, which for a pointer range
		// equals byteCount.
		return (WpfLabeledTextBox**)((byteCount >> 2) * 4 + (nint)_Dest);
	}

	/// <summary>
	/// Raw copy of text block pointers; returns _Dest plus the copied byte count.
	/// </summary>
	internal unsafe static WpfTextBlock** CopyTextBlockPointers(WpfTextBlock** _First, WpfTextBlock** _Last, WpfTextBlock** _Dest, std.TextBlockPointerAllocator* _Al)
	{
		int byteCount = (int)((nint)_Last - (nint)_First);
		memmove(_Dest, _First, (uint)byteCount);
		return (WpfTextBlock**)((byteCount >> 2) * 4 + (nint)_Dest);
	}

	/// <summary>
	/// Raw copy of grid pointers; returns _Dest plus the copied byte count.
	/// </summary>
	internal unsafe static CWPFGrid** CopyGridPointers(CWPFGrid** _First, CWPFGrid** _Last, CWPFGrid** _Dest, std.GridPointerAllocator* _Al)
	{
		int byteCount = (int)((nint)_Last - (nint)_First);
		memmove(_Dest, _First, (uint)byteCount);
		return (CWPFGrid**)((byteCount >> 2) * 4 + (nint)_Dest);
	}

	/// <summary>
	/// Raw copy of check box pointers; returns _Dest plus the copied byte count.
	/// </summary>
	internal unsafe static CheckBoxHandle** CopyCheckBoxPointers(CheckBoxHandle** _First, CheckBoxHandle** _Last, CheckBoxHandle** _Dest, std.CheckBoxPointerAllocator* _Al)
	{
		int byteCount = (int)((nint)_Last - (nint)_First);
		memmove(_Dest, _First, (uint)byteCount);
		return (CheckBoxHandle**)((byteCount >> 2) * 4 + (nint)_Dest);
	}

	/// <summary>
	/// Raw copy of button pointers; returns _Dest plus the copied byte count.
	/// </summary>
	internal unsafe static ButtonHandle** CopyButtonPointers(ButtonHandle** _First, ButtonHandle** _Last, ButtonHandle** _Dest, std.ButtonPointerAllocator* _Al)
	{
		int byteCount = (int)((nint)_Last - (nint)_First);
		memmove(_Dest, _First, (uint)byteCount);
		return (ButtonHandle**)((byteCount >> 2) * 4 + (nint)_Dest);
	}

	/// <summary>
	/// Frees each four-byte string element from the range's begin field (offset 0) up to its end
	/// field (offset 4). An empty range does nothing, and the range's own fields are left
	/// unchanged.
	/// </summary>
	internal unsafe static void DestroyStringRange(std.StringRange* range)
	{
		NativeString* last = (NativeString*)(*(int*)((long)range + 4L));
		NativeString* current = (NativeString*)(*(int*)(nint)range);
		if (current != last)
		{
			do
			{
				DeleteBufferAndFree(current, 0u);
			}
			while ((current = (NativeString*)((long)current + 4)) != last);
		}
	}

	internal unsafe static void EmptyCleanup(std.gf* value)
	{
	}

	/// <summary>
	/// The same growth rule for the uint vector, used by GrowAndFillUIntVector and
	/// ClearAndReserveUIntVector.
	/// </summary>
	internal unsafe static uint ComputeGrownUIntCapacity(NativeBitVector* vector, uint _Newsize)
	{
		uint capacity = (uint)(*(int*)((long)vector + 8L) - *(int*)(nint)vector >> 2);
		uint maxSize = 1073741823u;
		uint half = capacity >> 1;
		if (capacity > maxSize - half)
		{
			return maxSize;
		}
		uint grown = half + capacity;
		if (grown < _Newsize)
		{
			grown = _Newsize;
		}
		return grown;
	}

	/// <summary>
	/// Allocates _Count four-byte values, returning null for zero and switching to AllocateAligned
	/// at 4096 bytes.
	/// </summary>
	internal unsafe static uint* AllocateUIntBuffer(NativeBitReference* allocator, uint _Count)
	{
		if (_Count > 1073741823u)
		{
			ThrowBadAlloc();
		}
		uint bytes = _Count * 4;
		void* result = ((bytes < 4096) ? ((bytes != 0) ? @new(bytes) : null) : AllocateAligned(bytes));
		return (uint*)result;
	}

	/// <summary>
	/// Points all three header fields at a new buffer of _Newcapacity elements, leaving the vector
	/// empty: begin and end equal the buffer, and capacity end is buffer + capacity * 4. The old
	/// buffer is not released here, which is why ClearAndReserveUIntVector calls TidyVector first.
	/// </summary>
	internal unsafe static void ReallocateUIntBuffer(NativeBitVector* vector, uint _Newcapacity)
	{
		uint* buffer = AllocateUIntBuffer((NativeBitReference*)vector, _Newcapacity);
		*(int*)(nint)vector = (int)(nint)buffer;
		*(int*)((long)vector + 4L) = (int)(nint)buffer;
		*(int*)((long)vector + 8L) = (int)_Newcapacity * 4 + (int)(nint)buffer;
	}

	/// <summary>
	/// Installs a fresh, empty string buffer in the same way; ClearAndReserveStringVector runs
	/// DestroyStringVector before calling it.
	/// </summary>
	internal unsafe static void ReallocateStringBuffer(ColumnIndexVector* vector, uint _Newcapacity)
	{
		NativeString* buffer = AllocateStringBuffer((std.StringAllocator*)vector, _Newcapacity);
		*(int*)(nint)vector = (int)(nint)buffer;
		*(int*)((long)vector + 4L) = (int)(nint)buffer;
		*(int*)((long)vector + 8L) = (int)_Newcapacity * 4 + (int)(nint)buffer;
	}

	/// <summary>
	/// Raw copy of uint values; returns _Dest plus the copied byte count.
	/// </summary>
	internal unsafe static uint* CopyUIntPointers(uint* _First, uint* _Last, uint* _Dest, NativeBitReference* _Al)
	{
		int byteCount = (int)((nint)_Last - (nint)_First);
		memmove(_Dest, _First, (uint)byteCount);
		return (uint*)((byteCount >> 2) * 4 + (nint)_Dest);
	}

	/// <summary>
	/// Returns the raw 64-bit count, which SetTimeSpanFromParts fills in seconds.
	/// </summary>
	internal unsafe static long GetTimeSpanTicks(NativeAtl.CTimeSpan* timeSpan)
	{
		return *(long*)(nint)timeSpan;
	}

	/// <summary>
	/// Divides the stored seconds by 60, truncating toward zero: 119 gives 1 and -119 gives -1.
	/// </summary>
	internal unsafe static long GetTimeSpanTotalMinutes(NativeAtl.CTimeSpan* timeSpan)
	{
		return *(long*)(nint)timeSpan / 60;
	}

	/// <summary>
	/// Stores time as given and returns the same pointer, so calls can be chained.
	/// </summary>
	internal unsafe static NativeAtl.CTimeSpan* SetTimeSpanTicks(NativeAtl.CTimeSpan* timeSpan, long time)
	{
		*(long*)(nint)timeSpan = time;
		return timeSpan;
	}

	/// <summary>
	/// Reads a 32-bit window handle from offset 32 of the native window and posts the message to
	/// it. Returns PostMessageA's result, which is nonzero on success.
	/// </summary>
	internal unsafe static int PostWindowMessage(NativeWindow* window, uint message, uint wParam, int lParam)
	{
		return PostMessageA(*(int*)((long)window + 32L), message, wParam, lParam);
	}

	/// <summary>
	/// Folds the parts into seconds using 64-bit arithmetic. For example, 1 day, 2 hours, 3 minutes
	/// and 4 seconds gives ((24 + 2) * 60 + 3) * 60 + 4 = 93784. The parts are not range-checked,
	/// so 90 minutes simply adds 5400 seconds.
	/// </summary>
	internal unsafe static NativeAtl.CTimeSpan* SetTimeSpanFromParts(NativeAtl.CTimeSpan* timeSpan, int lDays, int nHours, int nMins, int nSecs)
	{
		*(long*)(nint)timeSpan = ((lDays * 24L + nHours) * 60 + nMins) * 60 + nSecs;
		return timeSpan;
	}

	internal unsafe static NativeAtl.CTime* ClearTime(NativeAtl.CTime* time)
	{
		*(long*)(nint)time = 0L;
		return time;
	}

	internal unsafe static void ReleaseDataObject(COleDataObject* dataObject)
	{
		ReleaseOleDataObject(dataObject);
	}

	/// <summary>
	/// _time64 called with a null pointer returns the current calendar time in seconds, and that
	/// value is stored.
	/// </summary>
	internal unsafe static NativeAtl.CTime* SetTimeToNow(NativeAtl.CTime* time)
	{
		*(long*)(nint)time = _time64(0);
		return time;
	}

	internal unsafe static int DispatchMessage(tagMSG* lpMsg)
	{
		return DispatchMessageA(lpMsg);
	}

	/// <summary>
	/// Maps an HRESULT to a native exception. The one value tested here goes to
	/// AfxThrowMemoryException, and any other value goes to AfxThrowOleException. There is no test
	/// for success, so callers pass only failed results.
	/// </summary>
	internal static void ThrowOnFailedHResult(int hr)
	{
		if (hr == -2147024882)
		{
			AfxThrowMemoryException();
		}
		AfxThrowOleException(hr);
	}

	/// <summary>
	/// Hooks OnNativeExit to process exit through _atexit_m. Each call adds another handler, so two
	/// calls would run the native clean-up twice.
	/// </summary>
	internal unsafe static void RegisterExitHandler()
	{
		_atexit_m(&OnNativeExit);
	}

	/// <summary>
	/// Sets up a native text block. It records the owning window at offset 36, creates a
	/// CGTextBlock in the control reference at 28, names it from the native string at 24, and sets
	/// the byte at 40 to 1. It always returns true, and every accessor for this object reads the
	/// control back from offset 28.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool InitializeTextBlock(WpfTextBlock* textBlock, CWPFWndBase* wnd)
	{
		*(int*)((long)textBlock + 36L) = (int)(nint)wnd;
		WpfTextBlock* controlRef = (WpfTextBlock*)((long)textBlock + 28L);
		// The control must be stored before netFrameworkElement_get reads it back to set the name.
		netFrameworkElement_set((NativeControlRef*)controlRef, new CGTextBlock());
		System.Windows.FrameworkElement frameworkElement = netFrameworkElement_get((NativeControlRef*)controlRef);
		string name = GetCachedString(new string(GetNativeStringChars((NativeString2*)((long)textBlock + 24L))));
		frameworkElement.Name = name;
		*(sbyte*)((long)textBlock + 40L) = 1;
		return true;
	}

	/// <summary>
	/// Text is applied through CGHelper.SetTextBlockText rather than the Text property.
	/// </summary>
	internal unsafe static void SetTextBlockContent(WpfTextBlock* textBlock, NativeString* value)
	{
		string text = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
		CGHelper.SetTextBlockText(netFrameworkElement_get((NativeControlRef*)((long)textBlock + 28L)) as CGTextBlock, text);
	}

	/// <summary>
	/// The WPF TextWrapping value is cast by number, so CgTextWrapping must share WPF's numbering.
	/// </summary>
	internal unsafe static CgTextWrapping GetTextBlockWrapping(WpfTextBlock* textBlock)
	{
		return (CgTextWrapping)(netFrameworkElement_get((NativeControlRef*)((long)textBlock + 28L)) as CGTextBlock).TextWrapping;
	}

	internal unsafe static void SetTextBlockWrapping(WpfTextBlock* textBlock, CgTextWrapping value)
	{
		(netFrameworkElement_get((NativeControlRef*)((long)textBlock + 28L)) as CGTextBlock).TextWrapping = (System.Windows.TextWrapping)value;
	}

	/// <summary>
	/// The numeric cast relies on AlignmentMode values matching WPF TextAlignment.
	/// </summary>
	internal unsafe static void SetTextBlockAlignment(WpfTextBlock* textBlock, AlignmentMode value)
	{
		(netFrameworkElement_get((NativeControlRef*)((long)textBlock + 28L)) as CGTextBlock).TextAlignment = (System.Windows.TextAlignment)value;
	}

	/// <summary>
	/// The kind is cast to CGFontStyle.FontStyleKind and mapped to a WPF FontStyle by GetFontStyle.
	/// </summary>
	internal unsafe static void SetTextBlockFontStyle(WpfTextBlock* textBlock, FontStyleKind value)
	{
		System.Windows.FontStyle fontStyle = GetFontStyle((CGFontStyle.FontStyleKind)value);
		(netFrameworkElement_get((NativeControlRef*)((long)textBlock + 28L)) as CGTextBlock).FontStyle = fontStyle;
	}

	/// <summary>
	/// value is an OpenType weight. WPF's FromOpenTypeWeight accepts 1 to 999 (400 is normal, 700
	/// is bold) and throws outside that range.
	/// </summary>
	internal unsafe static void SetTextBlockFontWeight(WpfTextBlock* textBlock, int value)
	{
		System.Windows.FontWeight fontWeight = System.Windows.FontWeight.FromOpenTypeWeight(value);
		(netFrameworkElement_get((NativeControlRef*)((long)textBlock + 28L)) as CGTextBlock).FontWeight = fontWeight;
	}

	/// <summary>
	/// Picks the font family resource by flag: true looks up CGFontFamilyMonospace and false looks
	/// up CGFontFamily. TryFindResource yields null when the key is not found in scope.
	/// </summary>
	internal unsafe static void SetTextBlockMonospace(WpfTextBlock* textBlock, [MarshalAs(UnmanagedType.U1)] bool value)
	{
		CGTextBlock control = (netFrameworkElement_get((NativeControlRef*)((long)textBlock + 28L)) as CGTextBlock);
		control.FontFamily = (System.Windows.Media.FontFamily)((System.Windows.FrameworkElement)control).TryFindResource(value ? "CGFontFamilyMonospace" : "CGFontFamily");
	}

	/// <summary>
	/// The mode is cast by number into the control's CGFontSize property.
	/// </summary>
	internal unsafe static void SetTextBlockFontSize(WpfTextBlock* textBlock, FontSizeMode value)
	{
		(netFrameworkElement_get((NativeControlRef*)((long)textBlock + 28L)) as CGTextBlock).CGFontSize = (CGFontSize)value;
	}

	/// <summary>
	/// The color kind is cast to the CGColor enum and turned into a brush by CGHelper.GetCGColor.
	/// </summary>
	internal unsafe static void SetTextBlockForeground(WpfTextBlock* textBlock, ColorKind value)
	{
		CGTextBlock control = (netFrameworkElement_get((NativeControlRef*)((long)textBlock + 28L)) as CGTextBlock);
		System.Windows.Media.Brush brush = CGHelper.GetCGColor((allebex.CGColor)value);
		control.Foreground = brush;
	}

	/// <summary>
	/// Applies the same color-to-brush mapping to Background.
	/// </summary>
	internal unsafe static void SetTextBlockBackground(WpfTextBlock* textBlock, ColorKind value)
	{
		CGTextBlock control = (netFrameworkElement_get((NativeControlRef*)((long)textBlock + 28L)) as CGTextBlock);
		System.Windows.Media.Brush brush = CGHelper.GetCGColor((allebex.CGColor)value);
		control.Background = brush;
	}

	/// <summary>
	/// Clears by assigning an empty string directly to Text, bypassing CGHelper.SetTextBlockText.
	/// </summary>
	internal unsafe static void ClearTextBlockText(WpfTextBlock* textBlock)
	{
		(netFrameworkElement_get((NativeControlRef*)((long)textBlock + 28L)) as CGTextBlock).Text = "";
	}

	/// <summary>
	/// Sets up a labeled text block as InitializeTextBlock does, then copies the optional text at
	/// offset 44 and the label at offset 48 into the control. Empty strings are skipped, so the
	/// control keeps its own defaults. It always returns true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool InitializeLabeledTextBlock(CWPFCGLTextBlock* textBlock, CWPFWndBase* wnd)
	{
		*(int*)((long)textBlock + 36L) = (int)(nint)wnd;
		CWPFCGLTextBlock* controlRef = (CWPFCGLTextBlock*)((long)textBlock + 28L);
		netFrameworkElement_set((NativeControlRef*)controlRef, new CGLTextBlock());
		System.Windows.FrameworkElement frameworkElement = netFrameworkElement_get((NativeControlRef*)controlRef);
		string name = GetCachedString(new string(GetNativeStringChars((NativeString2*)((long)textBlock + 24L))));
		frameworkElement.Name = name;
		*(sbyte*)((long)textBlock + 40L) = 1;
		// This hard cast throws if the stored element is not a CGLTextBlock, whereas the later as
		// casts would yield null.
		CGLTextBlock control = (CGLTextBlock)netFrameworkElement_get((NativeControlRef*)controlRef);
		CWPFCGLTextBlock* textField = (CWPFCGLTextBlock*)((long)textBlock + 44L);
		if (!IsNativeStringEmpty((NativeString2*)textField))
		{
			string text = GetCachedString(new string(GetNativeStringChars((NativeString2*)textField)));
			control.Text = text;
		}
		CWPFCGLTextBlock* labelField = (CWPFCGLTextBlock*)((long)textBlock + 48L);
		if (!IsNativeStringEmpty((NativeString2*)labelField))
		{
			string label = GetCachedString(new string(GetNativeStringChars((NativeString2*)labelField)));
			control.LabelText = label;
		}
		return true;
	}

	/// <summary>
	/// An empty native string sets LabelText to null rather than to an empty string.
	/// </summary>
	internal unsafe static void SetLabeledTextBlockLabel(CWPFCGLTextBlock* textBlock, NativeString* value)
	{
		if (IsNativeStringEmpty((NativeString2*)value))
		{
			(netFrameworkElement_get((NativeControlRef*)((long)textBlock + 28L)) as CGLTextBlock).LabelText = null;
			return;
		}
		string text = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
		(netFrameworkElement_get((NativeControlRef*)((long)textBlock + 28L)) as CGLTextBlock).LabelText = text;
	}

	internal unsafe static void SetLabeledTextBlockContent(CWPFCGLTextBlock* textBlock, NativeString* value)
	{
		string text = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
		CGHelper.SetTextBlockText(netFrameworkElement_get((NativeControlRef*)((long)textBlock + 28L)) as CGLTextBlock, text);
	}

	/// <summary>
	/// Foreground is assigned through the Control base type, after the same color mapping as the
	/// plain text block.
	/// </summary>
	internal unsafe static void SetLabeledTextBlockForeground(CWPFCGLTextBlock* textBlock, ColorKind value)
	{
		CGLTextBlock control = (netFrameworkElement_get((NativeControlRef*)((long)textBlock + 28L)) as CGLTextBlock);
		System.Windows.Media.Brush brush = CGHelper.GetCGColor((allebex.CGColor)value);
		((System.Windows.Controls.Control)control).Foreground = brush;
	}

	internal unsafe static void SetLabeledTextBlockBackground(CWPFCGLTextBlock* textBlock, ColorKind value)
	{
		CGLTextBlock control = (netFrameworkElement_get((NativeControlRef*)((long)textBlock + 28L)) as CGLTextBlock);
		System.Windows.Media.Brush brush = CGHelper.GetCGColor((allebex.CGColor)value);
		((System.Windows.Controls.Control)control).Background = brush;
	}

	internal unsafe static void ClearLabeledTextBlockText(CWPFCGLTextBlock* textBlock)
	{
		(netFrameworkElement_get((NativeControlRef*)((long)textBlock + 28L)) as CGLTextBlock).Text = "";
	}

	/// <summary>
	/// Sets up a label in the same way, using a CGLabel. The content string at offset 44 is applied
	/// only when it is non-empty. It always returns true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool InitializeLabel(WpfLabel* label, CWPFWndBase* wnd)
	{
		*(int*)((long)label + 36L) = (int)(nint)wnd;
		WpfLabel* controlRef = (WpfLabel*)((long)label + 28L);
		netFrameworkElement_set((NativeControlRef*)controlRef, new CGLabel());
		System.Windows.FrameworkElement frameworkElement = netFrameworkElement_get((NativeControlRef*)controlRef);
		string name = GetCachedString(new string(GetNativeStringChars((NativeString2*)((long)label + 24L))));
		frameworkElement.Name = name;
		*(sbyte*)((long)label + 40L) = 1;
		WpfLabel* contentField = (WpfLabel*)((long)label + 44L);
		if (!IsNativeStringEmpty((NativeString2*)contentField))
		{
			string content = GetCachedString(new string(GetNativeStringChars((NativeString2*)contentField)));
			((ContentControl)netFrameworkElement_get((NativeControlRef*)controlRef)).Content = content;
		}
		return true;
	}

	/// <summary>
	/// Reads the target's WPF element from offset 28 of value, so value must share that layout. WPF
	/// moves focus to a label's Target when the label's access key is pressed.
	/// </summary>
	internal unsafe static void SetLabelTarget(WpfLabel* label, CWPFFrameworkElement* value)
	{
		System.Windows.FrameworkElement frameworkElement = netFrameworkElement_get((NativeControlRef*)((long)value + 28L));
		(netFrameworkElement_get((NativeControlRef*)((long)label + 28L)) as CGLabel).Target = frameworkElement;
	}

	/// <summary>
	/// Sets up a labeled text box in the same way, using a CGLTextBox. The label string at offset
	/// 44 is applied only when it is non-empty. It always returns true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool InitializeTextBox(WpfLabeledTextBox* textBox, CWPFWndBase* wnd)
	{
		*(int*)((long)textBox + 36L) = (int)(nint)wnd;
		WpfLabeledTextBox* controlRef = (WpfLabeledTextBox*)((long)textBox + 28L);
		netFrameworkElement_set((NativeControlRef*)controlRef, new CGLTextBox());
		System.Windows.FrameworkElement frameworkElement = netFrameworkElement_get((NativeControlRef*)controlRef);
		string name = GetCachedString(new string(GetNativeStringChars((NativeString2*)((long)textBox + 24L))));
		frameworkElement.Name = name;
		*(sbyte*)((long)textBox + 40L) = 1;
		WpfLabeledTextBox* labelField = (WpfLabeledTextBox*)((long)textBox + 44L);
		if (!IsNativeStringEmpty((NativeString2*)labelField))
		{
			CGLTextBox control = (netFrameworkElement_get((NativeControlRef*)controlRef) as CGLTextBox);
			string label = GetCachedString(new string(GetNativeStringChars((NativeString2*)labelField)));
			control.LabelText = label;
		}
		return true;
	}

	/// <summary>
	/// Empty input sets LabelText to null, as SetLabeledTextBlockLabel does.
	/// </summary>
	internal unsafe static void SetTextBoxLabel(WpfLabeledTextBox* textBox, NativeString* value)
	{
		if (IsNativeStringEmpty((NativeString2*)value))
		{
			(netFrameworkElement_get((NativeControlRef*)((long)textBox + 28L)) as CGLTextBox).LabelText = null;
			return;
		}
		string text = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
		(netFrameworkElement_get((NativeControlRef*)((long)textBox + 28L)) as CGLTextBox).LabelText = text;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsTextBoxMandatory(WpfLabeledTextBox* textBox)
	{
		return (netFrameworkElement_get((NativeControlRef*)((long)textBox + 28L)) as CGLTextBox).IsMandatory;
	}

	internal unsafe static void SetTextBoxMandatory(WpfLabeledTextBox* textBox, [MarshalAs(UnmanagedType.U1)] bool value)
	{
		(netFrameworkElement_get((NativeControlRef*)((long)textBox + 28L)) as CGLTextBox).IsMandatory = value;
	}

	internal unsafe static TextClassKind GetTextBoxTextClass(WpfLabeledTextBox* textBox)
	{
		return (TextClassKind)(netFrameworkElement_get((NativeControlRef*)((long)textBox + 28L)) as CGLTextBox).TextClass;
	}

	internal unsafe static void SetTextBoxTextClass(WpfLabeledTextBox* textBox, TextClassKind value)
	{
		(netFrameworkElement_get((NativeControlRef*)((long)textBox + 28L)) as CGLTextBox).TextClass = (allebex.CGTextClass)value;
	}

	/// <summary>
	/// The native string goes to the control's Data property, not to Text.
	/// </summary>
	internal unsafe static void SetTextBoxData(WpfLabeledTextBox* textBox, NativeString* value)
	{
		CGLTextBox control = (netFrameworkElement_get((NativeControlRef*)((long)textBox + 28L)) as CGLTextBox);
		string cachedString = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
		control.Data = cachedString;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool IsTextBoxReadOnly(WpfLabeledTextBox* textBox)
	{
		return (netFrameworkElement_get((NativeControlRef*)((long)textBox + 28L)) as CGLTextBox).IsReadOnly;
	}

	internal unsafe static void SetTextBoxReadOnly(WpfLabeledTextBox* textBox, [MarshalAs(UnmanagedType.U1)] bool value)
	{
		(netFrameworkElement_get((NativeControlRef*)((long)textBox + 28L)) as CGLTextBox).IsReadOnly = value;
	}

	internal unsafe static CgTextWrapping GetTextBoxWrapping(WpfLabeledTextBox* textBox)
	{
		return (CgTextWrapping)(netFrameworkElement_get((NativeControlRef*)((long)textBox + 28L)) as CGLTextBox).TextWrapping;
	}

	internal unsafe static void SetTextBoxWrapping(WpfLabeledTextBox* textBox, CgTextWrapping value)
	{
		(netFrameworkElement_get((NativeControlRef*)((long)textBox + 28L)) as CGLTextBox).TextWrapping = (System.Windows.TextWrapping)value;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal unsafe static bool AcceptsTextBoxReturn(WpfLabeledTextBox* textBox)
	{
		return (netFrameworkElement_get((NativeControlRef*)((long)textBox + 28L)) as CGLTextBox).AcceptsReturn;
	}

	internal unsafe static void SetTextBoxAcceptsReturn(WpfLabeledTextBox* textBox, [MarshalAs(UnmanagedType.U1)] bool value)
	{
		(netFrameworkElement_get((NativeControlRef*)((long)textBox + 28L)) as CGLTextBox).AcceptsReturn = value;
	}

	internal unsafe static void SetTextBoxHorizontalScrollBar(WpfLabeledTextBox* textBox, CgScrollBarVisibility value)
	{
		(netFrameworkElement_get((NativeControlRef*)((long)textBox + 28L)) as CGLTextBox).HorizontalScrollBarVisibility = (ScrollBarVisibility)value;
	}

	internal unsafe static void SetTextBoxVerticalScrollBar(WpfLabeledTextBox* textBox, CgScrollBarVisibility value)
	{
		(netFrameworkElement_get((NativeControlRef*)((long)textBox + 28L)) as CGLTextBox).VerticalScrollBarVisibility = (ScrollBarVisibility)value;
	}

	/// <summary>
	/// For a WPF TextBox, a MaxLength of 0 means no limit.
	/// </summary>
	internal unsafe static int GetTextBoxMaxLength(WpfLabeledTextBox* textBox)
	{
		return (netFrameworkElement_get((NativeControlRef*)((long)textBox + 28L)) as CGLTextBox).MaxLength;
	}

	internal unsafe static void SetTextBoxMaxLength(WpfLabeledTextBox* textBox, int value)
	{
		(netFrameworkElement_get((NativeControlRef*)((long)textBox + 28L)) as CGLTextBox).MaxLength = value;
	}

	/// <summary>
	/// The native string becomes the control's Watermark after passing through GetCachedString.
	/// </summary>
	internal unsafe static void SetTextBoxWatermark(WpfLabeledTextBox* textBox, NativeString* value)
	{
		CGLTextBox control = (netFrameworkElement_get((NativeControlRef*)((long)textBox + 28L)) as CGLTextBox);
		string cachedString = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
		control.Watermark = cachedString;
	}

	internal unsafe static int GetTextBoxLineCount(WpfLabeledTextBox* textBox)
	{
		return (netFrameworkElement_get((NativeControlRef*)((long)textBox + 28L)) as CGLTextBox).LineCount;
	}

	/// <summary>
	/// Caret and selection positions are character offsets into the text.
	/// </summary>
	internal unsafe static int GetTextBoxCaretIndex(WpfLabeledTextBox* textBox)
	{
		return (netFrameworkElement_get((NativeControlRef*)((long)textBox + 28L)) as CGLTextBox).CaretIndex;
	}

	internal unsafe static void SetTextBoxCaretIndex(WpfLabeledTextBox* textBox, int value)
	{
		(netFrameworkElement_get((NativeControlRef*)((long)textBox + 28L)) as CGLTextBox).CaretIndex = value;
	}

	internal unsafe static int GetTextBoxSelectionStart(WpfLabeledTextBox* textBox)
	{
		return (netFrameworkElement_get((NativeControlRef*)((long)textBox + 28L)) as CGLTextBox).SelectionStart;
	}

	internal unsafe static void SetTextBoxSelectionStart(WpfLabeledTextBox* textBox, int value)
	{
		(netFrameworkElement_get((NativeControlRef*)((long)textBox + 28L)) as CGLTextBox).SelectionStart = value;
	}

	internal unsafe static int GetTextBoxSelectionLength(WpfLabeledTextBox* textBox)
	{
		return (netFrameworkElement_get((NativeControlRef*)((long)textBox + 28L)) as CGLTextBox).SelectionLength;
	}

	internal unsafe static void SetTextBoxSelectionLength(WpfLabeledTextBox* textBox, int value)
	{
		(netFrameworkElement_get((NativeControlRef*)((long)textBox + 28L)) as CGLTextBox).SelectionLength = value;
	}

	/// <summary>
	/// Replaces the current selection with the given text through the TextBox base property.
	/// </summary>
	internal unsafe static void SetTextBoxSelectedText(WpfLabeledTextBox* textBox, NativeString* value)
	{
		CGLTextBox control = (netFrameworkElement_get((NativeControlRef*)((long)textBox + 28L)) as CGLTextBox);
		string cachedString = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
		((TextBox)control).SelectedText = cachedString;
	}

	internal unsafe static int GetTextBoxMaxLineLength(WpfLabeledTextBox* textBox)
	{
		return (netFrameworkElement_get((NativeControlRef*)((long)textBox + 28L)) as CGLTextBox).MaxLineLength;
	}

	internal unsafe static void SetTextBoxMaxLineLength(WpfLabeledTextBox* textBox, int value)
	{
		(netFrameworkElement_get((NativeControlRef*)((long)textBox + 28L)) as CGLTextBox).MaxLineLength = value;
	}

	internal unsafe static int GetTextBoxMaxLineCount(WpfLabeledTextBox* textBox)
	{
		return (netFrameworkElement_get((NativeControlRef*)((long)textBox + 28L)) as CGLTextBox).MaxLineCount;
	}

	/// <summary>
	/// Window handles are passed as 32-bit ints, matching the value PostWindowMessage reads at
	/// offset 32.
	/// </summary>
	[DllImport("user32.dll")]
	internal static extern int PostMessageA(int hWnd, uint Msg, uint wParam, int lParam);

	[DllImport("user32.dll")]
	internal unsafe static extern int PostMessageA(WindowHandle* hWnd, uint Msg, uint wParam, int lParam);

	[DllImport("user32.dll")]
	internal unsafe static extern int DispatchMessageA(tagMSG* lpMsg);

	/// <summary>
	/// Cdecl matches the C runtime. The argument is an optional output pointer, and 0 passes none.
	/// </summary>
	[DllImport("ucrtbase.dll", CallingConvention = CallingConvention.Cdecl)]
	internal static extern long _time64(nint timer);

	[DllImport("cgwpfcpp.dll", EntryPoint = "AfxThrowMemoryException", CallingConvention = CallingConvention.Cdecl)]
	internal static extern void AfxThrowMemoryException();

	[DllImport("cgwpfcpp.dll", EntryPoint = "AfxThrowOleException", CallingConvention = CallingConvention.Cdecl)]
	internal static extern void AfxThrowOleException(int sc);

	/// <summary>
	/// Binds a named callback to a param box in the native library; BindDialogParamBox forwards
	/// here.
	/// </summary>
	[DllImport("cgwpfcpp.dll", EntryPoint = "CWPFParamBox_Bind", CallingConvention = CallingConvention.Cdecl)]
	internal unsafe static extern void BindParamBox(NativeString* name, CWPFParamBox* paramBox, ParamCallback method);

	[DllImport("cgwpfcpp.dll", EntryPoint = "COleDataObject_Release", CallingConvention = CallingConvention.Cdecl)]
	internal unsafe static extern void ReleaseOleDataObject(COleDataObject* dataObject);

	/// <summary>
	/// The native program's clean-up at exit.
	/// </summary>
	[DllImport("cgwpfcpp.dll", EntryPoint = "OnExit", CallingConvention = CallingConvention.Cdecl)]
	internal static extern void OnNativeExit();

	/// <summary>
	/// Runs func when the process ends.
	/// </summary>
	internal unsafe static int _atexit_m(delegate*<void> func)
	{
		// The function pointer is held as an IntPtr in the closure and cast back when ProcessExit
		// fires.
		IntPtr pointer = (IntPtr)func;
		AppDomain.CurrentDomain.ProcessExit += (sender, e) => ((delegate*<void>)pointer)();
		// Always returns 0.
		return 0;
	}

	/// <summary>
	/// Resizes past the capacity: the elements move to a buffer grown by half, and the new ones are
	/// filled with *_Val.
	/// </summary>
	internal unsafe static void GrowAndFillUIntVector(NativeBitVector* vector, uint _Newsize, uint* _Val)
	{
		// size is read from the old header before the move to the new buffer.
		uint size = (uint)(*(int*)((long)vector + 4L) - *(int*)(nint)vector >> 2);
		uint capacity = ComputeGrownUIntCapacity(vector, _Newsize);
		// The new buffer holds capacity elements, which is capacity * 4 bytes.
		MoveToBuffer(vector, AllocateUIntBuffer((NativeBitReference*)vector, capacity), capacity * 4u);
		*(int*)((long)vector + 4L) = (int)(nint)FillUIntRange((uint*)(*(int*)((long)vector + 4L)), _Newsize - size, _Val, (NativeBitReference*)vector);
	}

	/// <summary>
	/// Writes *_Val into _Count consecutive slots and returns the slot after them; a _Count of 0
	/// returns _First unchanged.
	/// </summary>
	internal unsafe static uint* FillUIntRange(uint* _First, uint _Count, uint* _Val, NativeBitReference* _Al)
	{
		for (uint index = 0u; index < _Count; index++)
		{
			_First[index] = *_Val;
		}
		return _First + _Count;
	}

	/// <summary>
	/// Constructs copies of [_First, _Last) in the raw memory at _Dest and returns the end of the
	/// copies.
	/// </summary>
	internal unsafe static NativeString* ConstructStringCopies(NativeString* _First, NativeString* _Last, NativeString* _Dest, std.StringAllocator* _Al)
	{
		for (; _First != _Last; _First++, _Dest++)
		{
			CopyConstructNativeString(_Dest, _First);
		}
		return _Dest;
	}

	/// <summary>
	/// Empties the vector and gives it a fresh buffer for at least count elements, grown by half.
	/// </summary>
	internal unsafe static void ClearAndReserveUIntVector(NativeBitVector* vector, uint count)
	{
		uint capacity = ComputeGrownUIntCapacity(vector, count);
		TidyVector(vector);
		ReallocateUIntBuffer(vector, capacity);
	}

	/// <summary>
	/// Capacity is computed from the old header first, then DestroyStringVector runs, and then the
	/// fresh buffer is installed. This leaves the vector empty with room for at least count
	/// strings.
	/// </summary>
	internal unsafe static void ClearAndReserveStringVector(ColumnIndexVector* vector, uint count)
	{
		uint capacity = ComputeGrownCapacityForStrings(vector, count);
		DestroyStringVector(vector);
		ReallocateStringBuffer(vector, capacity);
	}
}
