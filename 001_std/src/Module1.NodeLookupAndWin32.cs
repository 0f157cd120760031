/*
 * Bridges native structures and WPF: it exports an OxyPlot chart to a PNG file, keeps managed
 * objects reachable from native memory through GCHandle values stored as 32-bit integers, finds
 * named WPF elements through a per-parent cache and sets their enabled state, visibility, tooltip,
 * text and image, looks up Xceed DataGrid columns and binds grids to matrix rows, and copies and
 * compares inline-or-heap character strings. Handle slots follow one order: Alloc creates a handle
 * with no target, Set fills it, Get reads it, and Free releases it and zeroes the slot.
 */
using System;
using System.Runtime.InteropServices;

internal partial class Module1 {
	/// <summary>
	/// Writes the plot model as a PNG of nWidth by nHeight pixels, with the model's background
	/// switched to white for the export and set back once the file has been saved.
	/// </summary>
	internal static unsafe void SavePlotAsPng(PlotControlHandle* a, NativeAtl.NativeString* sPath, int nWidth, int nHeight) {
		System.IO.FileStream o_Stream = null;

		// DeleteFileA is called on the path on each of 30 passes; on every pass where the file
		// still exists, the wait cursor is shown and the thread sleeps one second, so a file that
		// stays in place holds this call for up to 30 seconds.
		int nCounter = 30;
		do {
			DeleteFileA(GetNativeStringChars((NativeAtl.NativeString2*)sPath));
			if (FileExists(sPath)) {
				System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
				Sleep(1000);
			}
		} while (-- nCounter > 0);
		// Clears the cursor override, whatever state the loop left it in.
		System.Windows.Input.Mouse.OverrideCursor = null;

		// The element behind the plot handle is cast with as, so it must be the plot view class;
		// for any other element the cast gives null and reading Model throws.
		var model = (netFrameworkElement_get(&a->m_Plot) as allebex.CGPlot).Model;

		// The original background is kept here so the white one used for export can be swapped
		// back after saving.
		OxyPlot.OxyColor background = model.Background;
		model.Background = OxyPlot.OxyColors.White;

		OxyPlot.Wpf.PngExporter exporter = new OxyPlot.Wpf.PngExporter();

		exporter.Width = nWidth;
		exporter.Height = nHeight;
		exporter.Resolution = 200;

		// The model is rendered to a bitmap at the size set above, and that bitmap becomes the
		// single frame of the PNG encoder.
		System.Windows.Media.Imaging.BitmapSource image = exporter.ExportToBitmap(model);

		System.Windows.Media.Imaging.PngBitmapEncoder encoder = new System.Windows.Media.Imaging.PngBitmapEncoder();
		encoder.Frames.Add(System.Windows.Media.Imaging.BitmapFrame.Create(image));

		// FileMode.Create truncates or replaces any file the delete loop left behind; the path is
		// built from the native characters and passed through GetCachedString.
		System.IO.FileStream o_FileStream = new System.IO.FileStream(GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)sPath))), System.IO.FileMode.Create, System.IO.FileAccess.Write);
		try {
			o_Stream = o_FileStream;
			encoder.Save(o_Stream);
			o_Stream.Close();
			model.Background = background;
		} finally {
			// Disposes the stream even when Save throws; on the normal path it was already closed
			// above, and disposing a closed FileStream has no further effect.
			if (o_Stream != null) {
				o_Stream.Dispose();
			}
		}
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe OxyPlot.ElementCollection<OxyPlot.Series.Series> GetSeriesCollection(SeriesHandle* a) {
		// The first four bytes at a hold a GCHandle as an int; it is turned back into a handle and
		// its target cast to the series collection. A zeroed slot makes FromIntPtr throw.
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)a));
		return (OxyPlot.ElementCollection<OxyPlot.Series.Series>)handle.Target;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void FreeSeriesHandle(SeriesHandle* a) {
		// Frees the handle and then zeroes the slot, so a later Get on this slot throws instead of
		// reaching a released handle.
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)a));
		handle.Free();
		*(int*)a = 0;
	}

	/// <summary>
	/// Allocates a normal handle with no target and writes it into the slot at a; the target is
	/// filled in later. Returns a so the call can be chained.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecuritySafeCritical]
	internal static unsafe SeriesHandle* AllocSeriesHandle(SeriesHandle* a) {
		*(int*)a = (int)GCHandle.ToIntPtr(GCHandle.Alloc(null));
		return a;
	}

	/// <summary>
	/// Replaces the malloc'ed C string at *str with its environment-expanded form. The first call
	/// with a null buffer returns the size needed; one byte more is allocated. On a zero size or a
	/// failed second call, *str is left as it was and the new buffer is freed. *str must come from
	/// malloc, since it is passed to free.
	/// </summary>
	internal static unsafe void ExpandEnvironmentString(sbyte** str) {
		sbyte* expanded;
		uint requiredSize = ExpandEnvironmentStringsA(*str, null, 0);
		if (requiredSize > 0U) {
			uint bufferSize = requiredSize + 1U;
			expanded = (sbyte*)malloc(bufferSize);
			if (ExpandEnvironmentStringsA(*str, expanded, bufferSize) != 0U) {
				free(*str);
				*str = expanded;
				return;
			}
			free(expanded);
		}
	}

	/// <summary>
	/// Brings hwnd to the foreground and gives it keyboard focus. While the call runs, the input of
	/// the thread owning the current foreground window is joined to this thread's input, then split
	/// again.
	/// </summary>
	internal static unsafe void ActivateWindow(WindowHandle* hwnd) {
		uint currentThreadId = GetCurrentThreadId();
		// This is the id of the thread that owns the current foreground window, not a process
		// id.
		uint foregroundThreadId = GetWindowThreadProcessId(GetForegroundWindow(), null);
		// Attaching is skipped when this thread already owns the foreground window, and the detach
		// below tests the same condition, so every attach has exactly one matching detach.
		if (foregroundThreadId != currentThreadId) {
			AttachThreadInput(foregroundThreadId, currentThreadId, 1);
		}
		SetForegroundWindow(hwnd);
		SetFocus(hwnd);
		if (foregroundThreadId != currentThreadId) {
			AttachThreadInput(foregroundThreadId, currentThreadId, 0);
		}
	}

	/// <summary>
	/// With exact set, only the version codes 19, 20 and 21 returned by the native query count as
	/// supported; without it, any code of 19 or above does. All four arguments are passed as zero.
	/// </summary>
	internal static bool IsWindowsVersionSupported(bool exact) {
		int versionCode = GetWindowsVersion(0, 0, 0, 0);
		if (exact) {
			switch (versionCode) {
				case 19:
				case 20:
				case 21:
					return true;
			}
			return false;
		}
		return versionCode >= 19;
	}

	/// <summary>
	/// Same scheme as IsWindowsVersionSupported: exact accepts 25 through 29 and 31, so 30 is
	/// rejected, while the non-exact test accepts any code from 25 up.
	/// </summary>
	internal static bool IsWindowsVersionRecent(bool exact) {
		int versionCode = GetWindowsVersion(0, 0, 0, 0);
		if (exact) {
			switch (versionCode) {
				case 25:
				case 26:
				case 27:
				case 28:
				case 29:
				case 31:
					return true;
			}
			return false;
		}
		return versionCode >= 25;
	}

	/// <summary>
	/// Gives the element's Name, or an empty string when sender is null or not a FrameworkElement.
	/// </summary>
	internal static string GetName(object sender) {
		System.Windows.FrameworkElement element = sender as System.Windows.FrameworkElement;
		if (element != null) {
			return element.Name;
		}
		return "";
	}

	/// <summary>
	/// Loads icon resource id from hInstance and wraps it as a WPF bitmap at the icon's own size;
	/// null when the icon cannot be loaded. The id is narrowed to 16 bits and passed as an integer
	/// resource identifier.
	/// </summary>
	internal static unsafe System.Windows.Media.Imaging.BitmapSource LoadIconSource(HINSTANCE__* hInstance, uint id) {
		System.Windows.Media.Imaging.BitmapSource result = null;
		HICON__* icon = LoadIconA(hInstance, (ushort)id);
		if (icon != null) {
			result = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(new IntPtr(icon), System.Windows.Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
			DeleteObject(icon);
		}
		return result;
	}

	/// <summary>
	/// Italic and Oblique map directly; every other kind, including values outside the enum, gives
	/// Normal.
	/// </summary>
	internal static System.Windows.FontStyle GetFontStyle(CGFontStyle.FontStyleKind value) {
		switch (value) {
		case CGFontStyle.FontStyleKind.Italic:
			return System.Windows.FontStyles.Italic;
		case CGFontStyle.FontStyleKind.Oblique:
			return System.Windows.FontStyles.Oblique;
		default:
			return System.Windows.FontStyles.Normal;
		}
	}

	internal static unsafe string UTF8ToS(NativeAtl.NativeString* s) {
		// An empty native string yields "". Otherwise exactly GetNativeStringLength bytes are copied and decoded as
		// UTF-8, with no terminator assumed.
		if (!IsNativeStringEmpty((NativeAtl.NativeString2*)s)) {
			int byteCount = GetNativeStringLength((NativeAtl.NativeString2*)s);
			byte[] bytes = new byte[byteCount];
			IntPtr chars = new IntPtr(GetNativeStringChars((NativeAtl.NativeString2*)s));
			// Marshal.Copy reads byteCount raw bytes from native memory; the UTF-8 decoder then
			// merges multi-byte sequences, so the result can have fewer chars than byteCount.
			System.Runtime.InteropServices.Marshal.Copy(chars, bytes, 0, byteCount);
			return System.Text.Encoding.UTF8.GetString(bytes);
		}
		return "";
	}

	/// <summary>
	/// Computes the new text without changing the box: with a selection, insert replaces the
	/// selected span, otherwise it goes in at the caret. The positions come from textbox but index
	/// into text, so text must be long enough or Substring throws. Example: text "abcdef",
	/// selection start 2, length 2, insert "X" gives "abXef".
	/// </summary>
	internal static string InsertTextAtCaret(System.Windows.Controls.TextBox textbox, string text, string insert) {
		if (textbox.SelectionLength > 0) {
			string afterSelection = text.Substring(textbox.SelectionStart + textbox.SelectionLength);
			return text.Substring(0, textbox.SelectionStart) + insert + afterSelection;
		}
		string afterCaret = text.Substring(textbox.CaretIndex);
		return text.Substring(0, textbox.CaretIndex) + insert + afterCaret;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe System.Collections.Generic.List<string>[] GetStringListArray(StringListArrayHandle* a) {
		// Reads the array of string lists held by the handle in the slot at a.
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)a));
		return (System.Collections.Generic.List<string>[])handle.Target;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe StringListArrayHandle* SetStringListArray(StringListArrayHandle* a, System.Collections.Generic.List<string>[] t) {
		// Replaces the target of a handle that already exists, so the slot must have been filled
		// by AllocStringListArrayHandle first.
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)a));
		handle.Target = t;
		return a;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe void FreeStringListArrayHandle(StringListArrayHandle* a) {
		// Releases the handle and zeroes the slot, as FreeSeriesHandle does.
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)a));
		handle.Free();
		*(int*)a = 0;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecuritySafeCritical]
	internal static unsafe StringListArrayHandle* AllocStringListArrayHandle(StringListArrayHandle* a) {
		*(int*)a = (int)GCHandle.ToIntPtr(GCHandle.Alloc(null));
		return a;
	}

	internal static unsafe void ReleaseAllocator(std.az* a) {
	}

	/// <summary>
	/// Copies the characters of _Right into a. A capacity of 16 or more means the characters sit in
	/// a heap block at m_Ptr; below that they sit inline at the start of the object itself.
	/// </summary>
	internal static unsafe void AssignString(std.basic_string* a, std.basic_string* _Right, std.NativeIteratorCategory tag) {
		sbyte* chars = (sbyte*)_Right;
		uint size = (uint)_Right->m_Text.m_Size;
		if (16U <= (uint)_Right->m_Text.m_Res) {
			chars = _Right->m_Text.m_Bx.m_Ptr;
		}
		AssignStringChars(a, chars, size);
	}

	internal static unsafe void ReleaseBuffer(std._String_val._Bxty* a) {
	}

	internal static unsafe uint GetMaxStringSize(std.basic_string* a) {
		return 2147483647U;
	}

	/// <summary>
	/// Compares a with the C string _Ptr byte by byte through CompareCharRanges, giving negative,
	/// zero or positive. Example: a holding "ab" against "abc" gives -1.
	/// </summary>
	internal static unsafe int CompareCString(std.basic_string* a, sbyte* _Ptr) {
		sbyte* end = _Ptr;
		// Counts bytes up to the terminator, not including it. An empty C string counts 0 bytes.
		if (*_Ptr != 0) {
			do {
				end++;
			}
			while (*end != 0);
		}
		int length = (int)(end - _Ptr);
		uint size = (uint)a->m_Text.m_Size;
		sbyte* chars = (sbyte*)a;
		// Same inline-or-heap choice as in AssignString.
		if (16U <= (uint)a->m_Text.m_Res) {
			chars = a->m_Text.m_Bx.m_Ptr;
		}
		return CompareCharRanges(chars, size, _Ptr, (uint)length);
	}

	/// <summary>
	/// Looks up name under parent in a two-level cache keyed by parent, then by name, and falls
	/// back to a tree search. Only found nodes are stored, so a name with no match is searched
	/// again on every call. A new parent gets its inner dictionary before the search, so later
	/// names under that parent reuse it.
	/// </summary>
	internal static unsafe object FindCachedNode(CWPFNodeCache* a, System.Windows.FrameworkElement parent, string name) {
		System.Collections.Generic.Dictionary<string, object> dictionary = null;
		if (GetNodeCacheDictionary(&a->m_Cache).TryGetValue(parent, out dictionary)) {
			object cached = null;
			if (dictionary.TryGetValue(name, out cached)) {
				return cached;
			}
		} else {
			dictionary = new System.Collections.Generic.Dictionary<string, object>();
			GetNodeCacheDictionary(&a->m_Cache).Add(parent, dictionary);
		}
		// Reached only on a cache miss; dictionary is then either the existing one for parent or
		// the one just added, never null.
		object node = allebex.CGHelper.FindNode(parent, name);
		if (node != null) {
			dictionary.Add(name, node);
		}
		return node;
	}

	/// <summary>
	/// Example: scale 1.5 enlarges the target by half in both directions, and layout measures the
	/// content at that enlarged size.
	/// </summary>
	internal static unsafe void ApplyLayoutScale(CWPFWndBase* a, double scale) {
		System.Windows.FrameworkElement root = GetWindowRefFromHandle(&a->m_Wnd).GetRoot();
		// A window takes no transform; a dialog's content is scaled in its place.
		System.Windows.FrameworkElement target = (root as System.Windows.Window)?.Content as System.Windows.FrameworkElement ?? root;
		target.LayoutTransform = new System.Windows.Media.ScaleTransform(scale, scale);
	}

	/// <summary>
	/// Enabled state and visibility move together: true enables the button and makes it Visible,
	/// false disables it and collapses it so it takes no layout space.
	/// </summary>
	internal static unsafe void SetButtonVisible(CWPFWndBase* a, CGButtonClass.ButtonClass bc, bool show) {
		SetButtonEnabled(a, bc, show);
		SetButtonVisibility(a, bc, (!show) ? CGVisibility.Kind.Collapsed : CGVisibility.Kind.Visible);
	}

	/// <summary>
	/// Searches the whole root tree for a button of class bc each time; the node cache is not used.
	/// </summary>
	internal static unsafe bool HasButton(CWPFWndBase* a, CGButtonClass.ButtonClass bc) {
		return allebex.CGHelper.FindCGButton(GetWindowRefFromHandle(&a->m_Wnd).GetRoot(), (allebex.CGButtonClass)bc) != null;
	}

	/// <summary>
	/// False when no node is found under parent. The node must be a UIElement, since with the as
	/// cast any other type gives null and reading IsEnabled throws.
	/// </summary>
	internal static unsafe bool IsNodeEnabled(CWPFWndBase* a, System.Windows.FrameworkElement parent, string name) {
		object node = FindCachedNode(&a->m_Cache, parent, name);
		return node != null && (node as System.Windows.UIElement).IsEnabled;
	}

	/// <summary>
	/// Two lookups in turn: a CGButton of class bc anywhere under the root, then, if there is none,
	/// the control name listed for bc in the names table, through the cache. A null entry in the
	/// table gives false.
	/// </summary>
	internal static unsafe bool IsButtonEnabled(CWPFWndBase* a, CGButtonClass.ButtonClass bc) {
		allebex.CGButton cgbutton = allebex.CGHelper.FindCGButton(GetWindowRefFromHandle(&a->m_Wnd).GetRoot(), (allebex.CGButtonClass)bc);
		if (cgbutton != null) {
			return cgbutton.IsEnabled;
		}
		string controlName = allebex.CGButtonContent.Names[(int)bc];
		return controlName != null && IsNodeEnabled(a, GetWindowRefFromHandle(&a->m_Wnd).GetRoot(), controlName);
	}

	/// <summary>
	/// Uses only the name-table path, unlike IsButtonEnabled; a class with no name or a name with
	/// no node changes nothing.
	/// </summary>
	internal static unsafe void SetButtonEnabled(CWPFWndBase* a, CGButtonClass.ButtonClass bc, bool value) {
		string controlName = allebex.CGButtonContent.Names[(int)bc];
		if (controlName != null) {
			System.Windows.FrameworkElement root = GetWindowRefFromHandle(&a->m_Wnd).GetRoot();
			object node = FindCachedNode(&a->m_Cache, root, controlName);
			if (node != null) {
				(node as System.Windows.UIElement).IsEnabled = value;
			}
		}
	}

	/// <summary>
	/// Converts the native name to a managed string and checks that node under the window root.
	/// </summary>
	internal static unsafe bool IsNodeEnabled(CWPFWndBase* a, NativeAtl.NativeString* name) {
		string cachedString = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)name)));
		return IsNodeEnabled(a, GetWindowRefFromHandle(&a->m_Wnd).GetRoot(), cachedString);
	}

	/// <summary>
	/// A name with no matching node is ignored.
	/// </summary>
	internal static unsafe void SetNodeEnabled(CWPFWndBase* a, NativeAtl.NativeString* name, bool value) {
		string cachedString = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)name)));
		System.Windows.FrameworkElement root = GetWindowRefFromHandle(&a->m_Wnd).GetRoot();
		object node = FindCachedNode(&a->m_Cache, root, cachedString);
		if (node != null) {
			(node as System.Windows.UIElement).IsEnabled = value;
		}
	}

	/// <summary>
	/// Falls back in the same order as IsButtonEnabled, and reports Collapsed when neither lookup
	/// finds a control. Values pass between the two visibility enums by their numbers.
	/// </summary>
	internal static unsafe CGVisibility.Kind GetButtonVisibility(CWPFWndBase* a, CGButtonClass.ButtonClass bc) {
		allebex.CGButton cgbutton = allebex.CGHelper.FindCGButton(GetWindowRefFromHandle(&a->m_Wnd).GetRoot(), (allebex.CGButtonClass)bc);
		if (cgbutton != null) {
			return (CGVisibility.Kind)cgbutton.Visibility;
		}
		string controlName = allebex.CGButtonContent.Names[(int)bc];
		if (controlName != null) {
			System.Windows.FrameworkElement root = GetWindowRefFromHandle(&a->m_Wnd).GetRoot();
			object node = FindCachedNode(&a->m_Cache, root, controlName);
			if (node != null) {
				return (CGVisibility.Kind)((node as System.Windows.UIElement).Visibility);
			}
		}
		return CGVisibility.Kind.Collapsed;
	}

	/// <summary>
	/// The kind's number is taken as the WPF Visibility value through a byte cast; in WPF, 0 is
	/// Visible, 1 Hidden and 2 Collapsed.
	/// </summary>
	internal static unsafe void SetButtonVisibility(CWPFWndBase* a, CGButtonClass.ButtonClass bc, CGVisibility.Kind value) {
		string controlName = allebex.CGButtonContent.Names[(int)bc];
		if (controlName != null) {
			System.Windows.FrameworkElement root = GetWindowRefFromHandle(&a->m_Wnd).GetRoot();
			object node = FindCachedNode(&a->m_Cache, root, controlName);
			if (node != null) {
				(node as System.Windows.UIElement).Visibility = (System.Windows.Visibility)(byte)value;
			}
		}
	}

	/// <summary>
	/// A name with no matching node reads as Collapsed.
	/// </summary>
	internal static unsafe CGVisibility.Kind GetNodeVisibility(CWPFWndBase* a, NativeAtl.NativeString* name) {
		string cachedString = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)name)));
		System.Windows.FrameworkElement root = GetWindowRefFromHandle(&a->m_Wnd).GetRoot();
		object node = FindCachedNode(&a->m_Cache, root, cachedString);
		if (node != null) {
			return (CGVisibility.Kind)((node as System.Windows.UIElement).Visibility);
		}
		return CGVisibility.Kind.Collapsed;
	}

	/// <summary>
	/// Visibility goes through the same byte cast as in SetButtonVisibility; an unknown name
	/// changes nothing.
	/// </summary>
	internal static unsafe void SetNodeVisibility(CWPFWndBase* a, NativeAtl.NativeString* name, CGVisibility.Kind value) {
		string cachedString = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)name)));
		System.Windows.FrameworkElement root = GetWindowRefFromHandle(&a->m_Wnd).GetRoot();
		object node = FindCachedNode(&a->m_Cache, root, cachedString);
		if (node != null) {
			(node as System.Windows.UIElement).Visibility = (System.Windows.Visibility)(byte)value;
		}
	}

	/// <summary>
	/// The node is cast directly, so a node that is not a FrameworkElement throws; the native value
	/// becomes the tooltip string.
	/// </summary>
	internal static unsafe void SetNodeToolTip(CWPFWndBase* a, System.Windows.FrameworkElement parent, string name, NativeAtl.NativeString* value) {
		object node = FindCachedNode(&a->m_Cache, parent, name);
		if (node != null) {
			System.Windows.FrameworkElement frameworkElement = (System.Windows.FrameworkElement)node;
			frameworkElement.ToolTip = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)value)));
		}
	}

	/// <summary>
	/// The named node must be a CGButton, as the direct cast throws otherwise; the native value
	/// becomes its Image string.
	/// </summary>
	internal static unsafe void SetButtonImage(CWPFWndBase* a, System.Windows.FrameworkElement parent, string name, NativeAtl.NativeString* value) {
		object node = FindCachedNode(&a->m_Cache, parent, name);
		if (node != null) {
			allebex.CGButton cgbutton = (allebex.CGButton)node;
			cgbutton.Image = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)value)));
		}
	}

	/// <summary>
	/// Same as SetButtonImage, but the native value is written to the button's Text.
	/// </summary>
	internal static unsafe void SetButtonText(CWPFWndBase* a, System.Windows.FrameworkElement parent, string name, NativeAtl.NativeString* value) {
		object node = FindCachedNode(&a->m_Cache, parent, name);
		if (node != null) {
			allebex.CGButton cgbutton = (allebex.CGButton)node;
			cgbutton.Text = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)value)));
		}
	}

	/// <summary>
	/// The whole tree under the window root is checked by the helper in one call.
	/// </summary>
	internal static unsafe bool HasValidationErrors(CWPFWndBase* a) {
		System.Windows.FrameworkElement root = GetWindowRefFromHandle(&a->m_Wnd).GetRoot();
		return allebex.CGHelper.HasValidationErrors(root);
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe void FreeNodeCacheHandle(ComponentRootHost* a) {
		// Same slot scheme as FreeSeriesHandle, for the component root host.
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)a));
		handle.Free();
		*(int*)a = 0;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecuritySafeCritical]
	internal static unsafe ComponentRootHost* AllocNodeCacheHandle(ComponentRootHost* a) {
		*(int*)a = (int)GCHandle.ToIntPtr(GCHandle.Alloc(null));
		return a;
	}

	[System.Security.SecuritySafeCritical]
	internal static unsafe CWPFNodeCacheRef GetNodeCacheDictionary(NodeCacheRefHandle* a) {
		// Returns the parent-keyed dictionary that FindCachedNode reads and adds to.
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)a));
		return (CWPFNodeCacheRef)handle.Target;
	}

	[System.Security.SecurityCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe NodeCacheRefHandle* SetNodeCacheTarget(NodeCacheRefHandle* a, CWPFNodeCacheRef t) {
		// Sets the cache object as the target of a handle made earlier by AllocNodeCacheRefHandle.
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)a));
		handle.Target = t;
		return a;
	}

	[System.Diagnostics.DebuggerStepThrough]
	[System.Security.SecurityCritical]
	internal static unsafe void FreeNodeCacheRefHandle(NodeCacheRefHandle* a) {
		GCHandle handle = GCHandle.FromIntPtr(new IntPtr(*(int*)a));
		handle.Free();
		*(int*)a = 0;
	}

	[System.Security.SecuritySafeCritical]
	[System.Diagnostics.DebuggerStepThrough]
	internal static unsafe NodeCacheRefHandle* AllocNodeCacheRefHandle(NodeCacheRefHandle* a) {
		*(int*)a = (int)GCHandle.ToIntPtr(GCHandle.Alloc(null));
		return a;
	}

	/// <summary>
	/// Wraps the native callbacks and opens the workflow designer modally; ShowDialog returns only
	/// when the dialog is closed.
	/// </summary>
	internal static unsafe void Z1WPFWorkflow(SWPFWorkflowCallbacks* callbacks) {
		new allebex.Workflow.CGWFDesigner(new CWorkflowCallbacksRef(callbacks)).ShowDialog();
	}

	/// <summary>
	/// Returns the first column whose FieldName equals name by case-sensitive ordinal comparison,
	/// or null when none matches.
	/// </summary>
	internal static Xceed.Wpf.DataGrid.ColumnBase FindColumn(Xceed.Wpf.DataGrid.ColumnCollection cols, string name) {
		foreach (Xceed.Wpf.DataGrid.ColumnBase columnBase in cols) {
			if (columnBase.FieldName.Equals(name)) {
				return columnBase;
			}
		}
		return null;
	}

	/// <summary>
	/// Searches the columns under each merged header, headers in order, and returns the first
	/// match.
	/// </summary>
	internal static Xceed.Wpf.DataGrid.ColumnBase FindColumn(Xceed.Wpf.DataGrid.MergedHeaderCollection headers, string name) {
		foreach (Xceed.Wpf.DataGrid.MergedHeader mergedHeader in headers) {
			foreach (Xceed.Wpf.DataGrid.ColumnBase columnBase in mergedHeader.MergedColumns) {
				if (columnBase.FieldName.Equals(name)) {
					return columnBase;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// Depth-first: for each configuration, its own columns, then its nested configurations
	/// recursively, then its merged headers are searched before the next sibling.
	/// </summary>
	internal static Xceed.Wpf.DataGrid.ColumnBase FindColumn(Xceed.Wpf.DataGrid.DetailConfigurationCollection details, string name) {
		foreach (Xceed.Wpf.DataGrid.DetailConfiguration detailConfiguration in details) {
			Xceed.Wpf.DataGrid.ColumnBase columnBase = FindColumn(detailConfiguration.Columns, name);
			if (columnBase != null) {
				return columnBase;
			}
			Xceed.Wpf.DataGrid.ColumnBase columnBase2 = FindColumn(detailConfiguration.DetailConfigurations, name);
			if (columnBase2 != null) {
				return columnBase2;
			}
			Xceed.Wpf.DataGrid.ColumnBase columnBase3 = FindColumn(detailConfiguration.MergedHeaders, name);
			if (columnBase3 != null) {
				return columnBase3;
			}
		}
		return null;
	}

	/// <summary>
	/// The search order is grid columns, then detail configurations, then merged headers; the first
	/// match wins, so a field name used in several places resolves to the grid's own column.
	/// </summary>
	internal static Xceed.Wpf.DataGrid.ColumnBase FindColumn(Xceed.Wpf.DataGrid.DataGridControl datagrid, string name) {
		Xceed.Wpf.DataGrid.ColumnBase columnBase = FindColumn(datagrid.Columns, name);
		if (columnBase == null) {
			columnBase = FindColumn(datagrid.DetailConfigurations, name);
			if (columnBase == null) {
				columnBase = FindColumn(datagrid.MergedHeaders, name);
			}
		}
		return columnBase;
	}

	/// <summary>
	/// Only the first merged header is used. When there is none, add set creates one and returns
	/// its empty column list; add clear returns null.
	/// </summary>
	internal static Xceed.Wpf.DataGrid.MergedColumnCollection GetMergedColumns(Xceed.Wpf.DataGrid.DataGridControl @ref, bool add) {
		Xceed.Wpf.DataGrid.MergedHeaderCollection headers = @ref.MergedHeaders;
		if (headers.Count == 0) {
			if (add) {
				headers.Add(new Xceed.Wpf.DataGrid.MergedHeader());
			} else {
				return null;
			}
		}
		return headers[0].MergedColumns;
	}

	/// <summary>
	/// Depth-first: a configuration whose RelationName matches is returned before its children are
	/// searched.
	/// </summary>
	internal static Xceed.Wpf.DataGrid.DetailConfiguration FindDetailConfiguration(Xceed.Wpf.DataGrid.DetailConfigurationCollection dcs, string name) {
		foreach (Xceed.Wpf.DataGrid.DetailConfiguration detailConfiguration in dcs) {
			if (detailConfiguration.RelationName.Equals(name)) {
				return detailConfiguration;
			}
			Xceed.Wpf.DataGrid.DetailConfiguration childConfiguration = FindDetailConfiguration(detailConfiguration.DetailConfigurations, name);
			if (childConfiguration != null) {
				return childConfiguration;
			}
		}
		return null;
	}

	/// <summary>
	/// Declares a string-typed item property named after the column's field; a null source or
	/// column does nothing.
	/// </summary>
	internal static void AddItemProperty(Xceed.Wpf.DataGrid.DataGridCollectionView source, Xceed.Wpf.DataGrid.Column column) {
		if (source != null && column != null) {
			Xceed.Wpf.DataGrid.DataGridItemProperty item = new Xceed.Wpf.DataGrid.DataGridItemProperty(column.FieldName, typeof(string));
			source.ItemProperties.Add(item);
		}
	}

	/// <summary>
	/// Creates the grid control, names it from the layout id, marks it visible, and sets the label
	/// only when the native label text is non-empty. The result is always true.
	/// </summary>
	internal static unsafe bool InitializeXceedDataGrid(CWPFCGLXceedDataGrid* a, CWPFWndBase* wnd) {
		a->m_Base1.m_Wnd = wnd;
		netFrameworkElement_set(&a->m_Base0, new allebex.CGLXceedDataGrid());
		netFrameworkElement_get(&a->m_Base0).Name = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)&a->m_Base1.m_LayoutId)));
		a->m_Base1.m_IsVisible = true;
		if (!IsNativeStringEmpty((NativeAtl.NativeString2*)&a->m_LabelText)) {
			(netFrameworkElement_get(&a->m_Base0) as allebex.CGLXceedDataGrid).LabelText = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)&a->m_LabelText)));
		}
		return true;
	}

	/// <summary>
	/// Rebinds the grid to the rows of matrix. Any edit in progress is cancelled first; a null
	/// matrix clears both the grid's source and the stored matrix.
	/// </summary>
	internal static unsafe void BindDataGrid(CWPFCGLXceedDataGrid* a, CWPFMatrixBase* matrix, NativeAtl.NativeString* groupby) {
		allebex.CGLXceedDataGrid cglxceedDataGrid = netFrameworkElement_get(&a->m_Base0) as allebex.CGLXceedDataGrid;
		allebex.CGLXceedDataGrid.SafeCancelEdit(cglxceedDataGrid);
		if (matrix == null) {
			a->m_BindMatrix = null;
			cglxceedDataGrid.ItemsSource = null;
			return;
		}
		Xceed.Wpf.DataGrid.DataGridCollectionView dataGridCollectionView = new Xceed.Wpf.DataGrid.DataGridCollectionView(GetRowsEnumerable(matrix));
		// Every grid column gets a string item property; each column must be a Column, since it is
		// cast directly.
		using (System.Collections.Generic.IEnumerator<Xceed.Wpf.DataGrid.ColumnBase> enumerator = cglxceedDataGrid.Columns.GetEnumerator()) {
			while (enumerator.MoveNext()) {
				Xceed.Wpf.DataGrid.Column column = (Xceed.Wpf.DataGrid.Column)enumerator.Current;
				AddItemProperty(dataGridCollectionView, column);
			}
		}
		// An empty groupby leaves the view ungrouped; otherwise the rows are grouped by that one
		// property.
		if (!IsNativeStringEmpty((NativeAtl.NativeString2*)groupby)) {
			System.Collections.ObjectModel.ObservableCollection<System.ComponentModel.GroupDescription> groupDescriptions = dataGridCollectionView.GroupDescriptions;
			Xceed.Wpf.DataGrid.DataGridGroupDescription item = new Xceed.Wpf.DataGrid.DataGridGroupDescription(GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)groupby))));
			groupDescriptions.Add(item);
		}
		// Creating, committing and cancelling new rows are all routed to the row object of matrix.
		dataGridCollectionView.CreatingNewItem += new EventHandler<Xceed.Wpf.DataGrid.DataGridCreatingNewItemEventArgs>(GetRowsRef(matrix).OnCreatingNewItem);
		dataGridCollectionView.CommittingNewItem += new EventHandler<Xceed.Wpf.DataGrid.DataGridCommittingNewItemEventArgs>(GetRowsRef(matrix).OnCommittingNewItem);
		dataGridCollectionView.CancelingNewItem += new EventHandler<Xceed.Wpf.DataGrid.DataGridItemHandledEventArgs>(GetRowsRef(matrix).OnCancelingNewItem);
		// The matrix pointer is stored only after the new source is in place.
		cglxceedDataGrid.ItemsSource = dataGridCollectionView;
		a->m_BindMatrix = matrix;
	}
	/// <summary>
	/// Returns the number of characters needed including the terminator, or 0 on failure.
	/// </summary>
	[DllImport("kernel32.dll")]
	internal static extern unsafe uint ExpandEnvironmentStringsA(sbyte* lpSrc, sbyte* lpDst, uint nSize);

	[DllImport("ucrtbase.dll", CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe void* malloc(uint size);

	[DllImport("ucrtbase.dll", CallingConvention = CallingConvention.Cdecl)]
	internal static extern unsafe void free(void* memblock);

	[DllImport("kernel32.dll")]
	internal static extern uint GetCurrentThreadId();

	/// <summary>
	/// Returns the thread id of the window's owner; a null second argument skips the process id.
	/// </summary>
	[DllImport("user32.dll")]
	internal static extern unsafe uint GetWindowThreadProcessId(WindowHandle* hWnd, uint* lpdwProcessId);

	[DllImport("user32.dll")]
	internal static extern unsafe WindowHandle* GetForegroundWindow();

	/// <summary>
	/// fAttach 1 joins the two threads' input, 0 separates it again.
	/// </summary>
	[DllImport("user32.dll")]
	internal static extern int AttachThreadInput(uint idAttach, uint idAttachTo, int fAttach);

	[DllImport("user32.dll")]
	internal static extern unsafe int SetForegroundWindow(WindowHandle* hWnd);

	[DllImport("user32.dll")]
	internal static extern unsafe WindowHandle* SetFocus(WindowHandle* hWnd);

	/// <summary>
	/// lpIconName carries a small integer resource id as a pointer-sized value.
	/// </summary>
	[DllImport("user32.dll")]
	internal static extern unsafe HICON__* LoadIconA(HINSTANCE__* hInstance, nint lpIconName);

	[DllImport("gdi32.dll")]
	internal static extern unsafe int DeleteObject(void* ho);

	[DllImport("kernel32.dll")]
	internal static extern unsafe int DeleteFileA(sbyte* lpFileName);

	[DllImport("kernel32.dll")]
	internal static extern void Sleep(uint dwMilliseconds);

	/// <summary>
	/// The native program's code for the Windows version it runs on.
	/// </summary>
	[DllImport("cgwpfcpp.dll", EntryPoint = "GetWindowsVersion", CallingConvention = CallingConvention.Cdecl)]
	internal static extern int GetWindowsVersion(int a, int b, int c, int d);

	/// <summary>
	/// Uses managed File.Exists, which returns false instead of throwing for an empty or malformed
	/// path.
	/// </summary>
	internal static unsafe bool FileExists(NativeAtl.NativeString* path) {
		return System.IO.File.Exists(new string(GetNativeStringChars((NativeAtl.NativeString2*)path)));
	}

	/// <summary>
	/// Assigns count characters at chars. Up to capacity 15 they sit inside the object; beyond it the
	/// string gets a block grown by half, of at least count | 15 characters.
	/// </summary>
	internal static unsafe std.basic_string* AssignStringChars(std.basic_string* a, sbyte* chars, uint count) {
		// m_Res is the capacity without the terminator; 16 or more means the text lives in a heap
		// block.
		uint capacity = a->m_Text.m_Res;
		sbyte* data = 16U <= capacity ? a->m_Text.m_Bx.m_Ptr : (sbyte*)a;
		// Growth example: capacity 15 and count 20 give max(20|15 = 31, 15+7 = 22) = 31, so a
		// 32-byte block; capacity 40 and count 50 give max(63, 60) = 63.
		if (count > capacity) {
			uint grown = Math.Max(count | 15U, capacity + capacity / 2U);
			// Blocks of 4096 bytes or more come from the aligned allocator, smaller ones from
			// @new.
			sbyte* block = (sbyte*)(grown + 1U >= 4096U ? AllocateAligned(grown + 1U) : @new(grown + 1U));
			// The copy happens before the old block is freed, so chars may point into a's own
			// text.
			memmove(block, chars, count);
			// Only a previous heap block is released, with its full size; the inline buffer is
			// never freed.
			if (16U <= capacity) {
				Deallocate(data, capacity + 1U);
			}
			a->m_Text.m_Bx.m_Ptr = block;
			a->m_Text.m_Res = grown;
			data = block;
		} else {
			memmove(data, chars, count);
		}
		a->m_Text.m_Size = count;
		// The terminator goes right after count characters; the capacity always leaves one byte
		// for it.
		data[count] = 0;
		return a;
	}

	/// <summary>
	/// Compares like memcmp over the shorter length; then the shorter string is the smaller.
	/// </summary>
	internal static unsafe int CompareCharRanges(sbyte* left, uint leftSize, sbyte* right, uint rightSize) {
		// Example: "abc" against "abd" differs at index 2 and gives -1; bytes compare unsigned, so
		// 0x80 sorts above 0x7F.
		for (uint index = 0U; index < leftSize && index < rightSize; index++) {
			if (left[index] != right[index]) {
				return (byte)left[index] < (byte)right[index] ? -1 : 1;
			}
		}
		// With an equal common prefix, length decides: "ab" against "abc" gives -1, and equal
		// lengths give 0.
		return leftSize < rightSize ? -1 : leftSize > rightSize ? 1 : 0;
	}
}
