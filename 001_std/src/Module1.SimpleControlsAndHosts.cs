/*
 * Creates WPF controls for native control structs and forwards property reads, writes and events
 * between the two sides. Each Create method stores the struct's window pointer, builds a WPF
 * control and stores it with netFrameworkElement_set, then reads it back with
 * netFrameworkElement_get. It copies the native name into Name, sets bNameSet, applies any
 * optional native fields and returns true. The getters and setters read the element back and cast
 * it with `as` to one concrete type, so they only work on a struct whose matching Create method
 * has run. Each Bind method calls RegisterEventHandler before attaching a binder's OnEvent
 * delegate. The HwndHost part hands window handles to user32 imports.
 */
using System;

internal unsafe partial class Module1
{
	internal static bool CreateRadioButton(CWPFRadioButton* a, CWPFWndBase* wnd)
	{
		a->_wnd = wnd;
		
		NativeControlRef* o = &a->_o;
		
		netFrameworkElement_set(o, new System.Windows.Controls.RadioButton());
		
		// The control is read back through netFrameworkElement_get rather than kept in a local.
		// Every later getter and setter gets it the same way, so this is the single path to the
		// stored RadioButton.
		System.Windows.FrameworkElement rb = netFrameworkElement_get(o);
		
		// The name is copied unconditionally, even when the native string is empty, and passes
		// through GetCachedString like every string taken from native memory in this file.
		rb.Name = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)&a->_name)));
		
		a->bNameSet = true;
		
		// The `as` cast cannot yield null here because a RadioButton was stored a few lines
		// earlier.
		System.Windows.Controls.RadioButton cs_rb = netFrameworkElement_get(o) as System.Windows.Controls.RadioButton;
		
		// if the user of the API didn't set the content, we shouldn't try to
		NativeAtl.NativeString* content = &a->_content;
		if (!IsNativeStringEmpty((NativeAtl.NativeString2*)content))
		{
			cs_rb.Content = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)content)));
		}

		NativeAtl.NativeString* group = &a->_group;
		// WPF treats radio buttons that share a GroupName as mutually exclusive. With no group
		// set, exclusivity falls back to buttons under the same parent.
		if (!IsNativeStringEmpty((NativeAtl.NativeString2*)group))
		{
			// The sbyte* cast selects the string constructor that reads a null-terminated sequence
			// of bytes.
			sbyte* pText = (sbyte*) GetNativeStringChars((NativeAtl.NativeString2*)group);

			cs_rb.GroupName = GetCachedString(new string(pText));
		}
				
		return true;
	}

	/// <summary>
	/// Assigns IsChecked only when the value differs from what IsToggleButtonChecked reports, so a matching value
	/// leaves the control untouched.
	/// </summary>
	internal static void SetRadioButtonCheckedValue(CWPFRadioButton* a, bool value)
	{
		if (value != IsToggleButtonChecked(a))
		{
			(netFrameworkElement_get(&a->_o) as System.Windows.Controls.RadioButton).IsChecked = new System.Nullable<bool> (value);
		}
	}

	internal static bool IsRadioButtonIndeterminate(CWPFRadioButton* a)
	{
		// A null IsChecked is the indeterminate state, so this returns true only when the control
		// holds neither true nor false.
		return !(netFrameworkElement_get(&a->_o) as System.Windows.Controls.RadioButton).IsChecked.HasValue;
		
	}

	internal static void SetRadioButtonCheckedOrIndeterminate(CWPFRadioButton* a, bool value)
	{
		// True maps to the indeterminate state and false to unchecked; this method never checks
		// the button. For example, value = true gives IsChecked = null, and
		// IsRadioButtonIndeterminate then returns true.
		if (value)
		{
			(netFrameworkElement_get(&a->_o) as System.Windows.Controls.RadioButton).IsChecked = null;
		}
		else
		{
			(netFrameworkElement_get(&a->_o) as System.Windows.Controls.RadioButton).IsChecked = new System.Nullable<bool>(false);
		}
	}

	internal static void SetRadioButtonCheckState(CWPFRadioButton* a, CGToggleButtonState.ToggleButtonStateKind value)
	{
		// The native kind maps to the three WPF states: Checked gives true, Indeterminate gives
		// null, and any other kind falls to default and gives false.
		switch(value)
		{
			case CGToggleButtonState.ToggleButtonStateKind.Checked:
				(netFrameworkElement_get(&a->_o) as System.Windows.Controls.RadioButton).IsChecked = new System.Nullable<bool>(true);
				break;
			case CGToggleButtonState.ToggleButtonStateKind.Indeterminate:
				(netFrameworkElement_get(&a->_o) as System.Windows.Controls.RadioButton).IsChecked = null;
				break;
			default:
				(netFrameworkElement_get(&a->_o) as System.Windows.Controls.RadioButton).IsChecked = new System.Nullable<bool>(false);
				break;
		}		
	}

	internal static bool GetRadioButtonIsThreeState(CWPFRadioButton* a)
	{
		return (netFrameworkElement_get(&a->_o) as System.Windows.Controls.RadioButton).IsThreeState;
		
	}

	internal static void SetRadioButtonIsThreeState(CWPFRadioButton* a, bool value)
	{
		(netFrameworkElement_get(&a->_o) as System.Windows.Controls.RadioButton).IsThreeState = value;
	}

	/// <summary>
	/// The bool is boxed and written to the attached property through SetValue. WPF validates the
	/// boxed value against the property's registered type and throws if they differ.
	/// </summary>
	internal static void SetRadioButtonUncheckOnClick(CWPFRadioButton* a, bool value)
	{
		(netFrameworkElement_get(&a->_o) as System.Windows.Controls.RadioButton).SetValue(
			allebex.RadioButtonUncheckBehaviour.HandleUncheckOnClickProperty,
			value);
	}

	
	internal static bool CreateExpander(CWPFExpander* a, CWPFWndBase* wnd)
	{
		a->_wnd = wnd;
		NativeControlRef* o = &a->_o;
		
		// The Expander follows the same create, read back and name sequence as the radio button
		// above.
		netFrameworkElement_set(o, new System.Windows.Controls.Expander());
		
		System.Windows.FrameworkElement e = netFrameworkElement_get(o);
		
		e.Name = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)&a->_name)));
		
		a->bNameSet = true;

		NativeAtl.NativeString* header = &a->_header;
		// if the user of the API didn't set the header, we shouldn't try to
		if (!IsNativeStringEmpty((NativeAtl.NativeString2*)header))
		{
			// When the header string is empty, Header is left at the WPF default.
			System.Windows.Controls.Expander ce = netFrameworkElement_get(o) as System.Windows.Controls.Expander;
			ce.Header = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)header)));
		}
		
		return true;
	}
	
	internal static bool GetExpanderIsExpanded(CWPFExpander* a)
	{
		return (netFrameworkElement_get(&a->_o) as System.Windows.Controls.Expander).IsExpanded;
	}
	
	internal static void SetExpanderIsExpanded(CWPFExpander* a, bool value)
	{
		(netFrameworkElement_get(&a->_o) as System.Windows.Controls.Expander).IsExpanded = value;
	}
	
	/// <summary>
	/// The cast maps by underlying number, so each CGExpandDirection value must equal the WPF
	/// ExpandDirection with the same meaning. For example, 0 is Down in WPF.
	/// </summary>
	internal static void SetExpanderDirection(CWPFExpander* a, CGExpandDirection.ExpandDirection value)
	{
		(netFrameworkElement_get(&a->_o) as System.Windows.Controls.Expander).ExpandDirection = (System.Windows.Controls.ExpandDirection) value;
	}

	/// <summary>
	/// Registers the handler with RegisterEventHandler before attaching it to the control. The same delegate
	/// instance goes to both, so anything RegisterEventHandler keeps refers to the handler that is actually
	/// attached.
	/// </summary>
	internal static void BindExpandedEvent(CWPFExpander* a, NativeRoutedEventSource* @event)
	{	
		System.Windows.RoutedEventHandler d = new RoutedEventBinder(@event).OnEvent;
		
		RegisterEventHandler((CWPFEventHandler*)a, (void*)@event, System.Windows.Controls.Expander.ExpandedEvent, d);
		
		System.Windows.Controls.Expander cs_button = netFrameworkElement_get(&a->_o) as System.Windows.Controls.Expander;
		
		System.Windows.RoutedEvent cs_event = System.Windows.Controls.Expander.ExpandedEvent;
		
		cs_button.AddHandler(cs_event, d);
	}
	
	internal static void BindExpandedEvent(CWPFExpander* a, NativeExpanderEvent* @event)
	{	
		// ExpanderEventBinder receives the native expander pointer as well as the callback, unlike
		// RoutedEventBinder, which gets only the event source. The same delegate h goes to both
		// RegisterEventHandler and AddHandler.
		System.Windows.RoutedEventHandler h = new ExpanderEventBinder(a, @event).OnEvent;
		
		RegisterEventHandler((CWPFEventHandler*)a, (void*)@event, System.Windows.Controls.Expander.ExpandedEvent, h);
		
		System.Windows.Controls.Expander cs_button = netFrameworkElement_get(&a->_o) as System.Windows.Controls.Expander;
		
		System.Windows.RoutedEvent cs_event = System.Windows.Controls.Expander.ExpandedEvent;
		
		cs_button.AddHandler(cs_event, h);
	}
	
	internal static void BindExpandedEvent(NativeAtl.NativeString* name, CWPFDialog* dialog, NativeRoutedEventSource* @event)
	{
	
		// In this overload the delegate is built before the expander is looked up by name.
		System.Windows.RoutedEventHandler d = new RoutedEventBinder(@event).OnEvent;
	
		// If FindNodeByName does not return an Expander, the `as` cast gives null. That null is
		// passed to RegisterEventHandler, and AddHandler below then throws NullReferenceException.
		System.Windows.Controls.Expander cs_expander = FindNodeByName((CWPFWndBase*) dialog, name) as System.Windows.Controls.Expander;
		// Registration is made on the dialog's handler field, not on a control struct, and the
		// found expander is passed as an extra argument.
		RegisterEventHandler((CWPFEventHandler*)(&dialog->_eventHadler), (void*)@event, System.Windows.Controls.Expander.ExpandedEvent, d, cs_expander);

		System.Windows.RoutedEvent cs_event = System.Windows.Controls.Expander.ExpandedEvent;
		
		cs_expander.AddHandler(cs_event, d);
	}
	
	/// <summary>
	/// This mirrors the Expanded overloads but uses CollapsedEvent. The registration and the
	/// attached handler must name the same routed event.
	/// </summary>
	internal static void BindCollapsedEvent(CWPFExpander* a, NativeRoutedEventSource* @event)
	{	
		System.Windows.RoutedEventHandler d = new RoutedEventBinder(@event).OnEvent;
		
		RegisterEventHandler((CWPFEventHandler*)a, (void*)@event, System.Windows.Controls.Expander.CollapsedEvent, d);
		
		System.Windows.Controls.Expander cs_button = netFrameworkElement_get(&a->_o) as System.Windows.Controls.Expander;
		
		System.Windows.RoutedEvent cs_event = System.Windows.Controls.Expander.CollapsedEvent;
		
		cs_button.AddHandler(cs_event, d);
	}
	
	internal static void BindCollapsedEvent(CWPFExpander* a, NativeExpanderEvent* @event)
	{	
		// As with the Expanded overload, the binder gets the expander pointer, and a single
		// delegate instance is both registered and attached.
		System.Windows.RoutedEventHandler h = new ExpanderEventBinder(a, @event).OnEvent;
		
		RegisterEventHandler((CWPFEventHandler*)a, (void*)@event, System.Windows.Controls.Expander.CollapsedEvent, h);
		
		System.Windows.Controls.Expander cs_button = netFrameworkElement_get(&a->_o) as System.Windows.Controls.Expander;
		
		System.Windows.RoutedEvent cs_event = System.Windows.Controls.Expander.CollapsedEvent;
		
		cs_button.AddHandler(cs_event, h);
	}
	
	internal static void BindCollapsedEvent(NativeAtl.NativeString* name, CWPFDialog* dialog, NativeRoutedEventSource* @event)
	{
	
		System.Windows.RoutedEventHandler d = new RoutedEventBinder(@event).OnEvent;
	
		// The name must resolve to an Expander inside the dialog, or the AddHandler call below
		// runs on null after registration has already happened.
		System.Windows.Controls.Expander cs_expander = FindNodeByName((CWPFWndBase*) dialog, name) as System.Windows.Controls.Expander;
		RegisterEventHandler((CWPFEventHandler*)(&dialog->_eventHadler), (void*)@event, System.Windows.Controls.Expander.CollapsedEvent, d, cs_expander);

		System.Windows.RoutedEvent cs_event = System.Windows.Controls.Expander.CollapsedEvent;
		
		cs_expander.AddHandler(cs_event, d);
	}
	
	internal static bool CreateGroupBox(NativeGroupBox* a, CWPFWndBase* wnd)
	{
		a->_wnd = wnd;
		NativeControlRef* o = &a->_o;
		
		netFrameworkElement_set(o, new System.Windows.Controls.GroupBox());
		
		System.Windows.FrameworkElement gb = netFrameworkElement_get(o);
		
		gb.Name = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)&a->_name)));
		
		a->bNameSet = true;

		NativeAtl.NativeString* header = &a->_header;
		// if the user of the API didn't set the header, we shouldn't try to
		if (!IsNativeStringEmpty((NativeAtl.NativeString2*)header))
		{
			System.Windows.Controls.GroupBox cs_gb = netFrameworkElement_get(o) as System.Windows.Controls.GroupBox;
			cs_gb.Header = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)header)));
		}
		
		return true;
	}
	
	internal static void SetGroupBoxBackground(NativeGroupBox* a, uint value)
	{
		System.Windows.Controls.GroupBox cs_gb = netFrameworkElement_get(&a->_o) as System.Windows.Controls.GroupBox;
		// Each call creates a new brush that replaces the previous Background. How the uint
		// becomes a color is decided by CreateSolidColorBrush.
		System.Windows.Media.Brush brush = CreateSolidColorBrush(value);

		cs_gb.Background = brush;
	}
	

	internal static bool CreateToolBarTray(CWPFToolBarTray* a, CWPFWndBase* wnd)
	{
		a->_wnd = wnd;
		NativeControlRef* o = &a->_o;
		
		netFrameworkElement_set(o, new System.Windows.Controls.ToolBarTray());
		
		System.Windows.FrameworkElement bt = netFrameworkElement_get(o);
		
		bt.Name = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)&a->_name)));

		a->bNameSet = true;

		return true;
	}
	
	
	internal static void ClearToolBarTrayState(CWPFToolBarTray* a)
	{
		// dealloc is false because the collection is a field inside the tray struct, so its
		// storage is not a separate allocation. The toolbars are torn down before
		// DisposeContentElement handles the tray itself.
		DestroyToolbarCollection((std.NativeFlagSlot*)&a->m_toolbarCollection, false);
		DisposeContentElement((CWPFFrameworkElement*)a);
	}
	

	internal static bool CreateProgressBar(CWPFProgressBar* a, CWPFWndBase* wnd)
	{
		a->_wnd = wnd;
		NativeControlRef* o = &a->_o;
		
		netFrameworkElement_set(o, new System.Windows.Controls.ProgressBar());
		
		System.Windows.FrameworkElement pb = netFrameworkElement_get(o);
		
		pb.Name = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)&a->_name)));
		
		a->bNameSet = true;

		System.Windows.Controls.ProgressBar cs_pb = netFrameworkElement_get(o) as System.Windows.Controls.ProgressBar;
		
		// if the user of the API didn't set the min, we shouldn't try to
		double min = a->_min;
		// ProgressBar's WPF defaults are Minimum 0 and Maximum 100. Those values are skipped, so
		// only a changed bound is written.
		if (min != 0)
		{
			// Minimum is written before Maximum. For example, min = 150 and max = 200 first sets
			// Minimum to 150, which WPF coerces the old Maximum of 100 up to, and then sets
			// Maximum to 200.
			cs_pb.Minimum = min;
		}

		// if the user of the API didn't set the max, we shouldn't try to
		double max = a->_max;
		if (max != 100)
		{			
			cs_pb.Maximum = max;
		}
		
		return true;
	}

	/// <summary>
	/// Min 0 is treated as "not set", and a max equal to the scroll bar's own default is left
	/// as is. Minimum is applied before Maximum.
	/// </summary>
	internal static bool CreateScrollBar(CWPFScrollBar* a, CWPFWndBase* wnd)
	{
		a->_wnd = wnd;
		NativeControlRef* o = &a->_o;
		
		netFrameworkElement_set(o, new System.Windows.Controls.Primitives.ScrollBar());
		
		System.Windows.FrameworkElement s = netFrameworkElement_get(o);
		
		s.Name = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)&a->_name)));
		
		a->bNameSet = true;

		System.Windows.Controls.Primitives.ScrollBar cs_scrollBar = netFrameworkElement_get(o) as System.Windows.Controls.Primitives.ScrollBar;
		
		// if the user of the API didn't set the min, we shouldn't try to
		double min = a->_min;
		if (min != 0)
		{
			cs_scrollBar.Minimum = min;
		}

		// if the user of the API didn't set the max, we shouldn't try to
		double max = a->_max;
		// Unlike the progress bar, this compares against the control's current Maximum instead of
		// a literal. With the RangeBase default of 1, _max = 1 is skipped and _max = 10 is
		// written.
		if (max != cs_scrollBar.Maximum)
		{			
			cs_scrollBar.Maximum = max;
		}
		
		return true;
	}
	
	internal static double GetScrollBarViewportSize(CWPFScrollBar* a)
	{
		System.Windows.Controls.Primitives.ScrollBar cs_scrollBar = netFrameworkElement_get(&a->_o) as System.Windows.Controls.Primitives.ScrollBar;
		// ViewportSize is the visible share of the scrolled content in the same units as Minimum
		// and Maximum, and WPF sizes the thumb from it.
		return cs_scrollBar.ViewportSize;
	}
	
	internal static void SetScrollBarViewportSize(CWPFScrollBar* a, double value)
	{		
		System.Windows.Controls.Primitives.ScrollBar cs_scrollBar = netFrameworkElement_get(&a->_o) as System.Windows.Controls.Primitives.ScrollBar;
		cs_scrollBar.ViewportSize = value;
	}
	
	internal static bool CreateScrollViewer(CWPFScrollViewer* a, CWPFWndBase* wnd)
	{
		a->_wnd = wnd;
		NativeControlRef* o = &a->_o;
		
		netFrameworkElement_set(o, new System.Windows.Controls.ScrollViewer());
		
		System.Windows.FrameworkElement sv = netFrameworkElement_get(o);
		
		sv.Name = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)&a->_name)));
		
		a->bNameSet = true;
		
		System.Windows.Controls.ScrollViewer cs_scrollViewer = netFrameworkElement_get(o) as System.Windows.Controls.ScrollViewer;
		
		// The stored ints are cast by number to ScrollBarVisibility, where Disabled is 0, Auto 1,
		// Hidden 2 and Visible 3. The native fields therefore decide the initial visibility.
		cs_scrollViewer.HorizontalScrollBarVisibility = (System.Windows.Controls.ScrollBarVisibility) a->_horizontalScrollbarVisibility;
		cs_scrollViewer.VerticalScrollBarVisibility = (System.Windows.Controls.ScrollBarVisibility) a->_verticalScrollbarVisibility;
		
		return true;
	}
	
	internal static void ScrollViewerToLeftEnd(CWPFScrollViewer* a)
	{
		System.Windows.Controls.ScrollViewer cs_scrollViewer = netFrameworkElement_get(&a->_o) as System.Windows.Controls.ScrollViewer;

		cs_scrollViewer.ScrollToLeftEnd();
	}
	
	internal static void ScrollViewerToTop(CWPFScrollViewer* a)
	{
		System.Windows.Controls.ScrollViewer cs_scrollViewer = netFrameworkElement_get(&a->_o) as System.Windows.Controls.ScrollViewer;

		cs_scrollViewer.ScrollToTop();
	}
	
	internal static void SetScrollViewerHorizontalVisibility(CWPFScrollViewer* a, CGScrollBarVisibility.CgScrollBarVisibility value)
	{
		// The native field is updated first and the control is then set from that field, so the
		// stored value and the control stay equal after each call.
		a->_horizontalScrollbarVisibility = (int) value;
		
		System.Windows.Controls.ScrollViewer cs_scrollViewer = netFrameworkElement_get(&a->_o) as System.Windows.Controls.ScrollViewer;
		
		cs_scrollViewer.HorizontalScrollBarVisibility = (System.Windows.Controls.ScrollBarVisibility) a->_horizontalScrollbarVisibility;
	}
	
	internal static void SetScrollViewerVerticalVisibility(CWPFScrollViewer* a, CGScrollBarVisibility.CgScrollBarVisibility value)
	{		
		a->_verticalScrollbarVisibility = (int) value;

		System.Windows.Controls.ScrollViewer cs_scrollViewer = netFrameworkElement_get(&a->_o) as System.Windows.Controls.ScrollViewer;
		
		cs_scrollViewer.VerticalScrollBarVisibility = (System.Windows.Controls.ScrollBarVisibility) a->_verticalScrollbarVisibility;
	}

	internal static bool CreateStatusBar(CWPFStatusBar* a, CWPFWndBase* wnd)
	{
		a->_wnd = wnd;
		NativeControlRef* o = &a->_o;
		
		netFrameworkElement_set(o, new System.Windows.Controls.Primitives.StatusBar());
		
		System.Windows.FrameworkElement cs_sb = netFrameworkElement_get(o);
		
		cs_sb.Name = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)&a->_name)));

		a->bNameSet = true;

		return true;
	}

	
	internal static bool CreateTreeViewItem(CWPFTreeViewItem* a, CWPFWndBase* wnd)
	{
		a->_wnd = wnd;
		NativeControlRef* o = &a->_o;
		
		netFrameworkElement_set(o, new System.Windows.Controls.TreeViewItem());
		
		System.Windows.FrameworkElement tree = netFrameworkElement_get(o);
		
		tree.Name = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)&a->_name)));
		
		a->bNameSet = true;

		// without an image the header is plain text
		NativeAtl.NativeString* header = &a->_header;
		// With an image, the header becomes a horizontal StackPanel with the CGImage at index 0
		// and a TextBlock at index 1. SetTreeViewItemHeader and SetTreeViewItemImage find the
		// parts by these positions.
		if (!IsNativeStringEmpty((NativeAtl.NativeString2*)&a->_image))
		{
			System.Windows.Controls.StackPanel sp = new System.Windows.Controls.StackPanel();
			sp.Orientation = System.Windows.Controls.Orientation.Horizontal;

			allebex.CGImage cs_image = new allebex.CGImage();

			NativeAtl.NativeString* module = &a->_module;
			
			// Module is assigned only when non-empty, which leaves CGImage's own default in place
			// otherwise.
			if (!IsNativeStringEmpty((NativeAtl.NativeString2*)module))
			{
				sbyte* pModule = (sbyte*) GetNativeStringChars((NativeAtl.NativeString2*)module);
	
				cs_image.Module = GetCachedString(new string(pModule));
			}
			
			sbyte* pImage = (sbyte*) GetNativeStringChars((NativeAtl.NativeString2*)&a->_image);
			
			cs_image.Image = GetCachedString(new string(pImage));

			sp.Children.Add(cs_image);

			System.Windows.Controls.TextBlock cs_tb = new System.Windows.Controls.TextBlock();
			
			// The header text is used in both branches even when it is empty, so an item with an
			// image but no header shows the image next to an empty TextBlock.
			sbyte* pHeader = (sbyte*) GetNativeStringChars((NativeAtl.NativeString2*)header);
			
			cs_tb.Text = GetCachedString(new string(pHeader));

			sp.Children.Add(cs_tb);

			System.Windows.Controls.TreeViewItem cs_tvi = netFrameworkElement_get(o) as System.Windows.Controls.TreeViewItem;

			cs_tvi.Header = sp;
		}
		else
		{
			System.Windows.Controls.TreeViewItem item = netFrameworkElement_get(o) as System.Windows.Controls.TreeViewItem;
			item.Header = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)header)));
		}
		
		return true;
	}
	
	internal static bool GetTreeViewItemIsSelected(CWPFTreeViewItem* a)
	{		
		return (netFrameworkElement_get(&a->_o) as System.Windows.Controls.TreeViewItem).IsSelected;
	}
	
	internal static void SetTreeViewItemIsSelected(CWPFTreeViewItem* a, bool value)
	{
		(netFrameworkElement_get(&a->_o) as System.Windows.Controls.TreeViewItem).IsSelected = value;
	}

	internal static bool GetTreeViewItemIsExpanded(CWPFTreeViewItem* a)
	{		
		return (netFrameworkElement_get(&a->_o) as System.Windows.Controls.TreeViewItem).IsExpanded;
	}
	
	internal static void SetTreeViewItemIsExpanded(CWPFTreeViewItem* a, bool value)
	{
		(netFrameworkElement_get(&a->_o) as System.Windows.Controls.TreeViewItem).IsExpanded = value;
	}
	
	internal static void SetTreeViewItemHeader(CWPFTreeViewItem* a, NativeAtl.NativeString* value)
	{
		// The branch is chosen by whether _image is empty at the time of the call.
		if (IsNativeStringEmpty((NativeAtl.NativeString2*)&a->_image))
		{
			NativeAtl.NativeString* header = &a->_header;
			AssignNativeString(header, value);			
			System.Windows.Controls.TreeViewItem item = netFrameworkElement_get(&a->_o) as System.Windows.Controls.TreeViewItem;			
			item.Header = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)header)));
		}
		else
		{			
			// If Header is not a StackPanel, nothing happens, and the native _header is not
			// updated either.
			System.Windows.Controls.StackPanel sp = (netFrameworkElement_get(&a->_o) as System.Windows.Controls.TreeViewItem).Header as System.Windows.Controls.StackPanel;
			if (sp != null)
			{
				// Indexing Children[1] requires the panel to hold at least two children, as
				// CreateTreeViewItem builds it. The native _header is reassigned only after the
				// TextBlock is found, so it stays in step with the displayed text.
				System.Windows.Controls.TextBlock tb = sp.Children[1] as System.Windows.Controls.TextBlock;				
				if (tb != null)
				{
					NativeAtl.NativeString* header = &a->_header;
					AssignNativeString(header, value);
					sbyte* pHeader = (sbyte*) GetNativeStringChars((NativeAtl.NativeString2*)header);				
					tb.Text = GetCachedString(new string(pHeader));
				}				
			}
		}
	}
	
	internal static void SetTreeViewItemImage(CWPFTreeViewItem* a, NativeAtl.NativeString* value)
	{		
		System.Windows.Controls.TreeViewItem tvi = netFrameworkElement_get(&a->_o) as System.Windows.Controls.TreeViewItem;
		// An item created without an image has a plain string header, so this method changes
		// nothing for it and _image stays as it was. An image cannot be added to such an item
		// afterwards.
		System.Windows.Controls.StackPanel sp = tvi.Header as System.Windows.Controls.StackPanel;
		if (sp != null)
		{
			allebex.CGImage cs_image = sp.Children[0] as allebex.CGImage;
			if (cs_image != null)
			{
				NativeAtl.NativeString* image = &a->_image;
				AssignNativeString(image, value);
				sbyte* pImage = (sbyte*) GetNativeStringChars((NativeAtl.NativeString2*)image);

				cs_image.Image = GetCachedString(new string(pImage));
			}			
		}
	}

	internal static bool CreateTabItem(CWPFTabItem* a, CWPFWndBase* wnd)
	{
		a->_wnd = wnd;
		NativeControlRef* o = &a->_o;
		
		netFrameworkElement_set(o, new System.Windows.Controls.TabItem());
		
		System.Windows.FrameworkElement tabitem = netFrameworkElement_get(o);
		
		tabitem.Name = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)&a->_name)));

		a->bNameSet = true;

		System.Windows.Controls.TabItem cs_tabitem = netFrameworkElement_get(o) as System.Windows.Controls.TabItem;
		
		// The header is assigned unconditionally, so an empty native string gives an empty tab
		// header.
		sbyte* pHeader = (sbyte*) GetNativeStringChars((NativeAtl.NativeString2*)&a->_header);
		
		cs_tabitem.Header = GetCachedString(new string(pHeader));
		
		return true;
	}
	
	internal static bool GetTabItemIsSelected(CWPFTabItem* a)
	{		
		return (netFrameworkElement_get(&a->_o) as System.Windows.Controls.TabItem).IsSelected;
	}
	
	internal static void SetTabItemIsSelected(CWPFTabItem* a, bool value)
	{
		(netFrameworkElement_get(&a->_o) as System.Windows.Controls.TabItem).IsSelected = value;
	}

	internal static void SetMenuItemImageIcon(CWPFMenuItem* a, NativeAtl.NativeString* image, NativeAtl.NativeString* module)
	{
		// Both strings are converted without an emptiness check, unlike the module handling in
		// CreateTreeViewItem. Image and module are then passed to CGHelper in that order.
		sbyte* pModule = (sbyte*) GetNativeStringChars((NativeAtl.NativeString2*)module);
		sbyte* pImage = (sbyte*) GetNativeStringChars((NativeAtl.NativeString2*)image);
		
		allebex.CGHelper.SetMenuItemImageIcon(netFrameworkElement_get(&a->_o) as System.Windows.Controls.MenuItem, GetCachedString(new string(pImage)), GetCachedString(new string(pModule)));
	}

	internal static void SetMenuItemRectangleIcon(CWPFMenuItem* a, uint color)
	{
		// The color is turned into a brush here, and CGHelper places it on the menu item's icon.
		System.Windows.Media.Brush brush = CreateSolidColorBrush(color);

		allebex.CGHelper.SetMenuItemRectangleIcon(netFrameworkElement_get(&a->_o) as System.Windows.Controls.MenuItem, brush);
	}
		
	internal static bool CreateMenuItem(CWPFMenuItem* a, CWPFWndBase* wnd)
	{
		a->_wnd = wnd;
		NativeControlRef* o = &a->_o;
		
		netFrameworkElement_set(o, new System.Windows.Controls.MenuItem());
		
		System.Windows.FrameworkElement mi = netFrameworkElement_get(o);
		
		mi.Name = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)&a->_name)));

		a->bNameSet = true;

		System.Windows.Controls.MenuItem cs_mi = netFrameworkElement_get(o) as System.Windows.Controls.MenuItem;
		
		sbyte* pHeader = (sbyte*) GetNativeStringChars((NativeAtl.NativeString2*)&a->_header);
		
		// As with tab items, the header is always set from the native string.
		cs_mi.Header = GetCachedString(new string(pHeader));
		

		return true;
	}


    /// <summary>
    /// Registers with RegisterEventHandler without a routed event or delegate, then attaches through the Click CLR
    /// event instead of AddHandler.
    /// </summary>
    internal static void BindClickEvent(CWPFMenuItem* a, NativeRoutedEventSource* @event)
    {
		// The event struct is registered, but no routed event or delegate is recorded, so the
		// delegate added to Click below is not known to RegisterEventHandler.
		RegisterEventHandler((CWPFEventHandler*)a, (void*)@event, null, null);
		
		System.Windows.Controls.MenuItem cs_mi = netFrameworkElement_get(&a->_o) as System.Windows.Controls.MenuItem;
		
		System.Windows.RoutedEventHandler d = new RoutedEventBinder(@event).OnEvent;

		cs_mi.Click += d;
    }
    
    internal static void BindClickEvent(CWPFMenuItem* a, NativeClickCallback* @event)
    {	
		RegisterEventHandler((CWPFEventHandler*)a, (void*)@event, null, null);
		
		System.Windows.Controls.MenuItem cs_mi = netFrameworkElement_get(&a->_o) as System.Windows.Controls.MenuItem;
		
		// MenuItemEventBinder receives the menu item pointer as well as the callback, so the
		// callback can be given the native item.
		System.Windows.RoutedEventHandler nativeDelegate = new MenuItemEventBinder(a, @event).OnEvent;
		
		cs_mi.Click += nativeDelegate;
    }

    /// <summary>
    /// The name must resolve to a MenuItem within the dialog. Otherwise the cast yields null and
    /// subscribing to Click throws after RegisterEventHandler has run.
    /// </summary>
    internal static void BindClickEvent(NativeAtl.NativeString* name, CWPFDialog* dialog, NativeRoutedEventSource* @event)
    {	
		RegisterEventHandler((CWPFEventHandler*)(&dialog->_eventHadler), (void*)@event, null, null);
		
		System.Windows.Controls.MenuItem cs_mi = FindNodeByName((CWPFWndBase*) dialog, name) as System.Windows.Controls.MenuItem;
		
		System.Windows.RoutedEventHandler d = new RoutedEventBinder(@event).OnEvent;
		
		cs_mi.Click += d;
    }
  

    internal static bool CreateContextMenu(CWPFContextMenu* a, CWPFWndBase* wnd)
    {
		a->_wnd = wnd;
		NativeControlRef* o = &a->_o;
		
		netFrameworkElement_set(o, new System.Windows.Controls.ContextMenu());
		
		System.Windows.FrameworkElement cm = netFrameworkElement_get(o);
		
		cm.Name = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)&a->_name)));
		
		a->bNameSet = true;
		
		return true;
    }
    
    internal static bool GetContextMenuIsOpen(CWPFContextMenu* a)
    {		
		// IsOpen reflects whether the context menu's popup is currently shown.
		return (netFrameworkElement_get(&a->_o) as System.Windows.Controls.ContextMenu).IsOpen;
    }
	
    internal static void SetContextMenuIsOpen(CWPFContextMenu* a, bool value)
    {
		(netFrameworkElement_get(&a->_o) as System.Windows.Controls.ContextMenu).IsOpen = value;
    }

    internal static IDispatch* GetAxHostControl(CWPFAxHost* a)
    {
		// The native host handle is resolved to its managed reference, and the ActiveX control's
		// IDispatch pointer, m_Ocx, is returned.
		return GetAxHostRefFromHandle((AxControlHolder*)&a->_host).m_Ocx;
    }
	
    internal static void BindPreviewKeyDownEvent(CWPFAxHost* a, KeyEventPtr* @event)
    {		
		RegisterEventHandler((CWPFEventHandler*)a, (void*)@event, null, null);
		CWPFAxHostRef cs_axh = GetAxHostRefFromHandle((AxControlHolder*)&a->_host);
		
		// The WindowsFormsHost element is handed to the binder, while the handler itself is
		// attached to the host reference's PreviewKeyDown event.
		System.Windows.Forms.Integration.WindowsFormsHost cs_axh_container = netFrameworkElement_get(&a->_o) as System.Windows.Forms.Integration.WindowsFormsHost;
		
		CWPFPreviewKeyDownEventRef cs_previewKeyDownEventRef = new CWPFPreviewKeyDownEventRef (@event, cs_axh_container);
		
		cs_axh.PreviewKeyDown += cs_previewKeyDownEventRef.OnEvent;
    }
	
    internal static void SetAxHostOcxState(CWPFAxHost* a, void* pOcxState, int nSize)
    {
		// Only the pointer and the size are stored; the buffer is neither read nor copied here.
		a->m_pOcxState = pOcxState;
		a->m_nSize = nSize;
    }

	internal static bool CreateHwndHost(NativeHwndHost* a, CWPFWndBase* wnd)
	{
		a->_wnd = wnd;
		NativeControlRef* o = &a->_o;
		// The wrapper keeps the native struct pointer, so the managed element can reach the native
		// host.
		netFrameworkElement_set(o, new NativeHwndHostWrapper(a));
		System.Windows.FrameworkElement hh = netFrameworkElement_get(o);
		hh.Name = GetCachedString(new string(GetNativeStringChars((NativeAtl.NativeString2*)&a->_name)));
		a->bNameSet = true;
		return true;
	} 

	internal static WindowHandle* GetHwndHostWindow(NativeHwndHost* a)
	{
		// The window handle comes from the wrapper's m_Wnd. The `as` cast gives null, and the
		// access throws, if the stored element is not a NativeHwndHostWrapper.
		return (netFrameworkElement_get(&a->_o) as NativeHwndHostWrapper).m_Wnd;
	}
	
	internal static void DestroyHwndHostWindow(NativeHwndHost* a, WindowHandle* wnd)
	{
		// The struct pointer is not used. The given handle is passed straight to user32
		// DestroyWindow, which must run on the thread that created the window.
		DestroyWindow(wnd);
	}
	
	internal static int SendMessageToWindow(NativeHwndHost* a, uint message, uint wParam, int lParam)
	{
		// SendMessageA calls the window procedure and returns its result only after the message
		// has been handled.
		return SendMessageA(GetHwndHostWindow(a), message, wParam, lParam);
	}
	
	internal static int SendMessageToWindowSynchronously(NativeHwndHost* a, uint message, uint wParam, int lParam)
	{
		// This takes the same SendMessageA path as SendMessageToWindow, so it also blocks until
		// the window procedure returns.
		return SendMessageA(GetHwndHostWindow(a), message, wParam, lParam);
	}
	
	internal static int PostMessageToWindow(NativeHwndHost* a, uint message, uint wParam, int lParam)
	{
		// Posting queues the message and returns without waiting for the window to handle it. The
		// result only reports whether the message was queued.
		return PostMessageA(GetHwndHostWindow(a), message, wParam, lParam);
	}
	
	internal static int PostMessageToWindowAsynchronously(NativeHwndHost* a, uint message, uint wParam, int lParam)
	{
		// This takes the same PostMessageA path as PostMessageToWindow.
		return PostMessageA(GetHwndHostWindow(a), message, wParam, lParam);
	}	

	[System.Runtime.InteropServices.DllImport("user32.dll")]
	internal static extern int SendMessageA(int hWnd, uint Msg, uint wParam, int lParam);

	[System.Runtime.InteropServices.DllImport("user32.dll")]
	internal static extern int SendMessageA(WindowHandle* hWnd, uint Msg, uint wParam, int lParam);

	[System.Runtime.InteropServices.DllImport("user32.dll")]
	internal static extern int DestroyWindow(WindowHandle* hWnd);

	[System.Runtime.InteropServices.DllImport("user32.dll")]
	internal static extern int MoveWindow(WindowHandle* hWnd, int X, int Y, int nWidth, int nHeight, int bRepaint);

	/// <summary>
	/// The native host creates its window as a child of parent and returns it.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("cgwpfcpp.dll", EntryPoint = "NativeHwndHost_BuildWindowCore", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	internal static extern WindowHandle* NativeHwndHost_BuildWindowCore(NativeHwndHost* a, WindowHandle* parent);

	/// <summary>
	/// This is the native counterpart of NativeHwndHost_BuildWindowCore and receives the struct
	/// together with the window to tear down. It uses the Cdecl convention, like the build import.
	/// </summary>
	[System.Runtime.InteropServices.DllImport("cgwpfcpp.dll", EntryPoint = "NativeHwndHost_DestroyWindowCore", CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
	internal static extern void NativeHwndHost_DestroyWindowCore(NativeHwndHost* a, WindowHandle* wnd);

	/// <summary>
	/// Destroys the toolbar collection, a vector of toolbar pointers; with dealloc the 12-byte
	/// vector object is freed as well.
	/// </summary>
	internal static void DestroyToolbarCollection(std.NativeFlagSlot* a, bool dealloc)
	{
		// TidyVector releases the vector's contents first, so the delete below only frees the
		// vector object itself.
		TidyVector(a);
		// Callers pass false when the vector is embedded in another struct, as
		// ClearToolBarTrayState does with a field address, because that storage was not allocated
		// on its own.
		if (dealloc)
		{
			delete(a, 12u);
		}
	}
}
