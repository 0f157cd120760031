/*
 * Bridges native control wrappers to the WPF controls they own. Each function takes a pointer to a
 * native wrapper, reads the managed element stored at offset 28 with netFrameworkElement_get,
 * casts it to the expected control type and forwards the call. The Initialize functions must run
 * first, because they create the element and store it at offset 28. They also record the owning
 * window at offset 36, set the name from offset 24 and set the byte at offset 40 to 1. Tree views
 * keep an XmlDocument in the handle at offset 64: LoadXmlSource fills it, and the append, replace
 * and remove functions edit it through XPath queries.
 */
using System;
using System.Collections;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Xml;
using allebex;
using NativeAtl;

internal partial class Module1
{
	/// <summary>
	/// Scrolls the grid so the row at index is visible; a negative index such as -1 is ignored,
	/// while any non-negative index must be below Items.Count or the ItemCollection indexer throws.
	/// </summary>
	internal static unsafe void ScrollToIndex(CWPFCGLDataGrid* a, int index)
	{
		// This only guards against negatives, so a caller can pass -1 for no selection without
		// needing a separate call.
		if (index >= 0)
		{
			// Offset 28 of every wrapper holds the reference set by its Initialize function; each
			// accessor here casts it with as and uses the result directly.
			CGLDataGrid grid = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGLDataGrid;
			ItemCollection items = grid.Items;
			grid.ScrollIntoView(items[index]);
		}
	}

	/// <summary>
	/// Forwards to the grid's CommitEdit so a pending cell or row edit is committed on request from
	/// native code.
	/// </summary>
	internal static unsafe void CommitEdit2(CWPFCGLDataGrid* a)
	{
		(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGLDataGrid).CommitEdit();
	}

	/// <summary>
	/// An empty native string clears LabelText to null, not to an empty string; any other value is
	/// copied into a new managed string and passed through GetCachedString.
	/// </summary>
	internal static unsafe void SetLabelText(CWPFCGLDataGrid* a, NativeString* value)
	{
		if (IsNativeStringEmpty((NativeString2*)value))
		{
			(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGLDataGrid).LabelText = null;
		}
		else
		{
			CGLDataGrid grid = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGLDataGrid;
			grid.LabelText = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
		}
	}

	/// <summary>
	/// U1 marshalling sends the bool across the native boundary as a single byte, 0 or 1; the
	/// setters below accept their bools the same way.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GetIsMandatory(CWPFCGLDataGrid* a)
	{
		return (netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGLDataGrid).IsMandatory;
	}

	internal static unsafe void SetIsMandatory(CWPFCGLDataGrid* a, [MarshalAs(UnmanagedType.U1)] bool value)
	{
		(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGLDataGrid).IsMandatory = value;
	}

	/// <summary>
	/// CgScrollBarVisibility is cast to ScrollBarVisibility by numeric value, so its members must
	/// line up with WPF's Disabled 0, Auto 1, Hidden 2 and Visible 3; the vertical setter below
	/// relies on the same mapping.
	/// </summary>
	internal static unsafe void SetHorizontalScrollBarVisibility(CWPFCGLDataGrid* a, CgScrollBarVisibility value)
	{
		(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGLDataGrid).HorizontalScrollBarVisibility = (ScrollBarVisibility)value;
	}

	internal static unsafe void SetVerticalScrollBarVisibility(CWPFCGLDataGrid* a, CgScrollBarVisibility value)
	{
		(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGLDataGrid).VerticalScrollBarVisibility = (ScrollBarVisibility)value;
	}

	/// <summary>
	/// Reads and writes the grid's CanUserAddRows directly, so the native side sees the live WPF
	/// value and not a cached copy.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool GetCanUserAddRows(CWPFCGLDataGrid* a)
	{
		return (netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGLDataGrid).CanUserAddRows;
	}

	internal static unsafe void SetCanUserAddRows(CWPFCGLDataGrid* a, [MarshalAs(UnmanagedType.U1)] bool value)
	{
		(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGLDataGrid).CanUserAddRows = value;
	}

	/// <summary>
	/// Every Add…Handler function comes in three overloads: one for a wrapper pointer with an
	/// event-only binder, one whose binder also receives the wrapper pointer, and one that finds
	/// the control by name inside a dialog.
	/// </summary>
	internal static unsafe void AddBeginningEditHandler(CWPFCGLDataGrid* a, NativeBeginningEditEvent* @event)
	{
		// BeginningEdit is a plain CLR event, so the native handler list at the wrapper is given
		// null for the routed event and the delegate; only the routed-event overloads further down
		// record both.
		RegisterEventHandler((CWPFEventHandler*)a, @event, null, null);
		CGLDataGrid grid = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGLDataGrid;
		grid.BeginningEdit += new EventHandler<DataGridBeginningEditEventArgs>(new BeginningEditEventBinder(@event).OnEvent);
	}

	internal static unsafe void AddBeginningEditHandler(CWPFCGLDataGrid* a, NativeCGLDataGridBeginningEditEvent* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)a, @event, null, null);
		CGLDataGrid grid = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGLDataGrid;
		// This binder is given the wrapper pointer a as well as the event, so it can report which
		// native grid raised the edit; the overload above passes only the event.
		grid.BeginningEdit += new EventHandler<DataGridBeginningEditEventArgs>(new CGLDataGridBeginningEditEventBinder(a, @event).OnEvent);
	}

	/// <summary>
	/// Dialog variant: the handler is recorded in the list at offset 152 of the dialog, and the
	/// grid is found by name among the dialog's nodes instead of being read from offset 28.
	/// </summary>
	internal static unsafe void AddBeginningEditHandler(NativeString* name, CWPFDialog* dialog, NativeBeginningEditEvent* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)((nint)dialog + 152), @event, null, null);
		CGLDataGrid grid = FindNodeByName((CWPFWndBase*)dialog, name) as CGLDataGrid;
		grid.BeginningEdit += new EventHandler<DataGridBeginningEditEventArgs>(new BeginningEditEventBinder(@event).OnEvent);
	}

	/// <summary>
	/// CGExecutedCommitEditEvent is a routed event, so it is attached with AddHandler instead of a
	/// += subscription.
	/// </summary>
	internal static unsafe void AddCommitEditHandler(CWPFCGLDataGrid* a, NativeExecutedCommitEditEvent* @event)
	{
		// The delegate is built before registration so that the same instance is both recorded
		// with RegisterEventHandler and attached to the grid.
		CGExecutedCommitEditEventHandler handler = new CGExecutedCommitEditEventHandler(new ExecutedCommitEditEventBinder(@event).OnEvent);
		RegisterEventHandler((CWPFEventHandler*)a, @event, CGLDataGrid.CGExecutedCommitEditEvent, handler);
		CGLDataGrid grid = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGLDataGrid;
		grid.AddHandler(CGLDataGrid.CGExecutedCommitEditEvent, handler);
	}

	/// <summary>
	/// Same sequence as the overload above, but the binder also receives the wrapper pointer a.
	/// </summary>
	internal static unsafe void AddCommitEditHandler(CWPFCGLDataGrid* a, NativeCGLDataGridExecutedCommitEditEvent* @event)
	{
		CGExecutedCommitEditEventHandler handler = new CGExecutedCommitEditEventHandler(new CGLDataGridExecutedCommitEditEventBinder(a, @event).OnEvent);
		RegisterEventHandler((CWPFEventHandler*)a, @event, CGLDataGrid.CGExecutedCommitEditEvent, handler);
		CGLDataGrid grid = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGLDataGrid;
		grid.AddHandler(CGLDataGrid.CGExecutedCommitEditEvent, handler);
	}

	/// <summary>
	/// The grid is looked up before registration because this overload passes it to
	/// RegisterEventHandler as an extra argument alongside the routed event and delegate.
	/// </summary>
	internal static unsafe void AddCommitEditHandler(NativeString* name, CWPFDialog* dialog, NativeExecutedCommitEditEvent* @event)
	{
		CGExecutedCommitEditEventHandler handler = new CGExecutedCommitEditEventHandler(new ExecutedCommitEditEventBinder(@event).OnEvent);
		CGLDataGrid grid = FindNodeByName((CWPFWndBase*)dialog, name) as CGLDataGrid;
		RegisterEventHandler((CWPFEventHandler*)((nint)dialog + 152), @event, CGLDataGrid.CGExecutedCommitEditEvent, handler, grid);
		grid.AddHandler(CGLDataGrid.CGExecutedCommitEditEvent, handler);
	}

	/// <summary>
	/// CGDataValidation is subscribed with +=, so as with BeginningEdit the registration records
	/// null for the routed event and the delegate.
	/// </summary>
	internal static unsafe void AddDataValidationHandler(CWPFCGLDataGrid* a, NativeDataValidationEvent* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)a, @event, null, null);
		CGLDataGrid grid = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGLDataGrid;
		grid.CGDataValidation += new CGDataValidationEventHandler(new DataValidationEventBinder(@event).OnEvent);
	}

	/// <summary>
	/// The binder takes the wrapper pointer a, so the native handler can tell which grid failed or
	/// passed validation.
	/// </summary>
	internal static unsafe void AddDataValidationHandler(CWPFCGLDataGrid* a, NativeCGLDataGridDataValidationEvent* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)a, @event, null, null);
		CGLDataGrid grid = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGLDataGrid;
		grid.CGDataValidation += new CGDataValidationEventHandler(new CGLDataGridDataValidationEventBinder(a, @event).OnEvent);
	}

	/// <summary>
	/// Dialog variant: registration goes to the list at offset 152 of the dialog and the grid is
	/// found by name.
	/// </summary>
	internal static unsafe void AddDataValidationHandler(NativeString* name, CWPFDialog* dialog, NativeDataValidationEvent* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)((nint)dialog + 152), @event, null, null);
		CGLDataGrid grid = FindNodeByName((CWPFWndBase*)dialog, name) as CGLDataGrid;
		grid.CGDataValidation += new CGDataValidationEventHandler(new DataValidationEventBinder(@event).OnEvent);
	}

	/// <summary>
	/// Creates the CGLTreeView for the native wrapper and always returns true; the label at offset
	/// 60 is applied only when it is non-empty, so an empty label leaves the control's default.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool InitializeTreeView(NativeTreeView* a, CWPFWndBase* wnd)
	{
		*(CWPFWndBase**)((nint)a + 36) = wnd;
		// The element is stored first, so every later access through offset 28, including the Name
		// and LabelText assignments here, reaches the new tree view.
		NativeControlRef* control = (NativeControlRef*)((nint)a + 28);
		netFrameworkElement_set(control, new CGLTreeView());
		netFrameworkElement_get(control).Name = GetCachedString(new string(GetNativeStringChars((NativeString2*)((nint)a + 24))));
		*(sbyte*)((nint)a + 40) = 1;
		NativeString2* label = (NativeString2*)((nint)a + 60);
		if (!IsNativeStringEmpty(label))
		{
			CGLTreeView treeView = netFrameworkElement_get(control) as CGLTreeView;
			treeView.LabelText = GetCachedString(new string(GetNativeStringChars(label)));
		}
		return true;
	}

	/// <summary>
	/// Rebuilds the tree's items from an XML string. Empty xml leaves the tree unbound and the
	/// handle at offset 64 cleared. Otherwise xpath1 selects nodes from the document and a
	/// non-empty xpath2 narrows the binding further. Both paths return true; a malformed document
	/// makes XmlDocument.Load throw an XmlException before anything is bound.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool LoadXmlSource(NativeTreeView* a, NativeString* xml, NativeString* xpath1, NativeString* xpath2)
	{
		bool loaded = false;
		// The old ItemsSource binding is removed first, so an empty xml leaves the tree without
		// items and a new binding never stacks on an old one.
		BindingOperations.ClearBinding((DependencyObject)netFrameworkElement_get((NativeControlRef*)((nint)a + 28)), ItemsControl.ItemsSourceProperty);
		if (IsNativeStringEmpty((NativeString2*)xml))
		{
			SetXmlDocumentHandle((NativeXmlHandle*)((nint)a + 64), null);
			loaded = true;
		}
		else
		{
			XmlDocument document = new XmlDocument();
			// With no resolver, loading does not fetch external DTDs or entities that the XML
			// names.
			document.XmlResolver = null;
			document.Load(new StringReader(GetCachedString(new string(GetNativeStringChars((NativeString2*)xml)))));
			XmlDataProvider provider = new XmlDataProvider();
			provider.Document = document;
			// For example, with xpath1 "/root/item" and an empty xpath2, the binding has no XPath
			// of its own and the tree lists every node that "/root/item" selects.
			provider.XPath = GetCachedString(new string(GetNativeStringChars((NativeString2*)xpath1)));
			Binding binding = new Binding();
			binding.Source = provider;
			if (!IsNativeStringEmpty((NativeString2*)xpath2))
			{
				binding.XPath = GetCachedString(new string(GetNativeStringChars((NativeString2*)xpath2)));
			}
			netFrameworkElement_get((NativeControlRef*)((nint)a + 28)).SetBinding(ItemsControl.ItemsSourceProperty, binding);
			// The document is stored only after the binding is set, and the edit functions below
			// read it back from this handle.
			SetXmlDocumentHandle((NativeXmlHandle*)((nint)a + 64), document);
			loaded = true;
		}
		return loaded;
	}

	/// <summary>
	/// For each node that the xpath selects below the document element, parses xml as a fragment
	/// and appends it as children of that node. Returns true when at least one node matched, and
	/// false when no document is loaded or nothing matched.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AppendXmlNodes(NativeTreeView* a, NativeString* xpath, NativeString* xml)
	{
		bool matched = false;
		// Without a loaded document, for example after LoadXmlSource was called with empty xml,
		// nothing is queried and false is returned.
		if (ReadXmlDocument((NativeXmlHandle*)((nint)a + 64)) != null)
		{
			XmlElement root = GetXmlDocument((NativeXmlHandle*)((nint)a + 64)).DocumentElement;
			string path = GetCachedString(new string(GetNativeStringChars((NativeString2*)xpath)));
			// The enumerator is released in finally so it is disposed even if parsing the fragment
			// throws midway through the matches.
			IEnumerator enumerator = root.SelectNodes(path).GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					XmlNode node = (XmlNode)enumerator.Current;
					// A fresh fragment is parsed for every match, because appending a fragment
					// moves its children into the target and leaves it empty. If the xpath matches
					// three nodes, the xml is parsed three times and each node gets its own copy.
					XmlDocumentFragment fragment = GetXmlDocument((NativeXmlHandle*)((nint)a + 64)).CreateDocumentFragment();
					fragment.InnerXml = ConvertToCachedString(GetNativeStringChars((NativeString2*)xml));
					node.AppendChild(fragment);
					matched = true;
				}
			}
			finally
			{
				IDisposable disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}
		return matched;
	}

	/// <summary>
	/// Sets the text of every node the xpath selects to newvalue and returns true if any matched.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool ReplaceXmlNodeValues(NativeTreeView* a, NativeString* xpath, NativeString* newvalue)
	{
		bool matched = false;
		NativeXmlHandle* handle = (NativeXmlHandle*)((nint)a + 64);
		if (ReadXmlDocument(handle) != null)
		{
			XmlElement root = GetXmlDocument(handle).DocumentElement;
			string path = GetCachedString(new string(GetNativeStringChars((NativeString2*)xpath)));
			IEnumerator enumerator = root.SelectNodes(path).GetEnumerator();
			try
			{
				// Assigning InnerText replaces all of a node's children with a single text node,
				// so any child elements of a matched node are dropped.
				while (enumerator.MoveNext())
				{
					((XmlNode)enumerator.Current).InnerText = ConvertToCachedString(GetNativeStringChars((NativeString2*)newvalue));
					matched = true;
				}
			}
			finally
			{
				IDisposable disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}
		return matched;
	}

	/// <summary>
	/// Detaches every node the xpath selects from its parent and returns true if any were removed;
	/// with no document loaded it returns false.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool RemoveXmlNodes(NativeTreeView* a, NativeString* xpath)
	{
		bool matched = false;
		NativeXmlHandle* handle = (NativeXmlHandle*)((nint)a + 64);
		if (ReadXmlDocument(handle) != null)
		{
			XmlElement root = GetXmlDocument(handle).DocumentElement;
			string path = GetCachedString(new string(GetNativeStringChars((NativeString2*)xpath)));
			IEnumerator enumerator = root.SelectNodes(path).GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					XmlNode node = (XmlNode)enumerator.Current;
					// A node is removed through its own ParentNode, so matches at different depths
					// are each taken from wherever they sit in the tree.
					node.ParentNode.RemoveChild(node);
					matched = true;
				}
			}
			finally
			{
				IDisposable disposable = enumerator as IDisposable;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
		}
		return matched;
	}

	/// <summary>
	/// Builds a standalone TreeViewItem from native strings; it is not attached to any tree here.
	/// </summary>
	internal static unsafe TreeViewItem CreateTreeViewItem(NativeString* name, NativeString* header, [MarshalAs(UnmanagedType.U1)] bool bold, [MarshalAs(UnmanagedType.U1)] bool expand)
	{
		TreeViewItem item = new TreeViewItem();
		item.Name = GetCachedString(new string(GetNativeStringChars((NativeString2*)name)));
		item.Header = GetCachedString(new string(GetNativeStringChars((NativeString2*)header)));
		item.IsExpanded = expand;
		// True gives FontWeights.Bold and false gives FontWeights.Normal, so an item built with
		// false is never left at an inherited weight.
		item.FontWeight = bold ? FontWeights.Bold : FontWeights.Normal;
		return item;
	}

	/// <summary>
	/// Passes the item pointer on as a NativeTreeViewHandle to FreeTreeViewItemHandle, which
	/// releases it.
	/// </summary>
	internal static unsafe void ReleaseItemType(NativeTreeView.ItemType* a)
	{
		FreeTreeViewItemHandle((NativeTreeViewHandle*)a);
	}

	/// <summary>
	/// CGHelper.FindNode looks up the node by name; when nothing is found or the match is not a
	/// TreeViewItem, the selection stays as it is.
	/// </summary>
	internal static unsafe void SelectNodeByName(NativeTreeView* a, NativeString* value)
	{
		string nodeName = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
		TreeViewItem item = CGHelper.FindNode(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGLTreeView, nodeName) as TreeViewItem;
		if (item != null)
		{
			// Selecting comes before BringIntoView, so the item is already marked selected when it
			// is scrolled into view.
			item.IsSelected = true;
			item.BringIntoView();
		}
	}

	/// <summary>
	/// Maps the tree's current SelectedItem back to the native wrapper that owns its TreeViewItem,
	/// using the depth-first search in CreateFrameworkElementWrapper.
	/// </summary>
	internal static unsafe CWPFFrameworkElement* GetSelectedItem(NativeTreeView* a)
	{
		object selectedItem = (netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGLTreeView).SelectedItem;
		return CreateFrameworkElementWrapper(a, selectedItem);
	}

	internal static unsafe void SetSelectedValue(NativeTreeView* a, NativeString* value)
	{
		// An empty value leaves the current selection alone instead of calling
		// CGHelper.SetSelectedValue with an empty string.
		if (!IsNativeStringEmpty((NativeString2*)value))
		{
			string selectedValue = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
			CGHelper.SetSelectedValue(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGLTreeView, selectedValue);
		}
	}

	/// <summary>
	/// SelectedItemChanged is a CLR event on the tree, so the registration records null for the
	/// routed event and the delegate.
	/// </summary>
	internal static unsafe void AddSelectedItemChangedHandler(NativeTreeView* a, NativeSelectedItemChangedEvent* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)a, @event, null, null);
		CGLTreeView treeView = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGLTreeView;
		treeView.SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(new SelectedItemChangedEventBinder(@event).OnEvent);
	}

	/// <summary>
	/// The binder also receives the wrapper pointer, so the native handler knows which tree view
	/// changed its selection.
	/// </summary>
	internal static unsafe void AddSelectedItemChangedHandler(NativeTreeView* a, NativeTreeViewSelectedItemChangedEvent* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)a, @event, null, null);
		CGLTreeView treeView = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGLTreeView;
		treeView.SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(new TreeViewSelectedItemChangedEventBinder(a, @event).OnEvent);
	}

	internal static unsafe void AddSelectedItemChangedHandler(NativeString* name, CWPFDialog* dialog, NativeSelectedItemChangedEvent* @event)
	{
		RegisterEventHandler((CWPFEventHandler*)((nint)dialog + 152), @event, null, null);
		CGLTreeView treeView = FindNodeByName((CWPFWndBase*)dialog, name) as CGLTreeView;
		treeView.SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(new SelectedItemChangedEventBinder(@event).OnEvent);
	}

	/// <summary>
	/// TreeViewItem.ExpandedEvent is raised by the items and bubbles up, so a single handler on the
	/// tree view catches expansion of an item at any depth.
	/// </summary>
	internal static unsafe void AddExpandedHandler(NativeTreeView* a, NativeRoutedEventSource* @event)
	{
		RoutedEventHandler handler = new RoutedEventHandler(new RoutedEventBinder(@event).OnEvent);
		// The routed event and the delegate are both recorded, so the native handler list holds
		// exactly the handler that was attached.
		RegisterEventHandler((CWPFEventHandler*)a, @event, TreeViewItem.ExpandedEvent, handler);
		CGLTreeView treeView = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGLTreeView;
		treeView.AddHandler(TreeViewItem.ExpandedEvent, handler);
	}

	internal static unsafe void AddExpandedHandler(NativeTreeView* a, NativeTreeViewExpandCollapseEvent* @event)
	{
		RoutedEventHandler handler = new RoutedEventHandler(new TreeViewExpandCollapseEventBinder(a, @event).OnEvent);
		RegisterEventHandler((CWPFEventHandler*)a, @event, TreeViewItem.ExpandedEvent, handler);
		CGLTreeView treeView = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGLTreeView;
		treeView.AddHandler(TreeViewItem.ExpandedEvent, handler);
	}

	/// <summary>
	/// The tree view is found first because it is passed to RegisterEventHandler together with the
	/// routed event and delegate.
	/// </summary>
	internal static unsafe void AddExpandedHandler(NativeString* name, CWPFDialog* dialog, NativeRoutedEventSource* @event)
	{
		RoutedEventHandler handler = new RoutedEventHandler(new RoutedEventBinder(@event).OnEvent);
		CGLTreeView treeView = FindNodeByName((CWPFWndBase*)dialog, name) as CGLTreeView;
		RegisterEventHandler((CWPFEventHandler*)((nint)dialog + 152), @event, TreeViewItem.ExpandedEvent, handler, treeView);
		treeView.AddHandler(TreeViewItem.ExpandedEvent, handler);
	}

	/// <summary>
	/// Collapsing mirrors expanding: TreeViewItem.CollapsedEvent bubbles from any item to this one
	/// handler on the tree view.
	/// </summary>
	internal static unsafe void AddCollapsedHandler(NativeTreeView* a, NativeRoutedEventSource* @event)
	{
		RoutedEventHandler handler = new RoutedEventHandler(new RoutedEventBinder(@event).OnEvent);
		RegisterEventHandler((CWPFEventHandler*)a, @event, TreeViewItem.CollapsedEvent, handler);
		CGLTreeView treeView = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGLTreeView;
		treeView.AddHandler(TreeViewItem.CollapsedEvent, handler);
	}

	internal static unsafe void AddCollapsedHandler(NativeTreeView* a, NativeTreeViewExpandCollapseEvent* @event)
	{
		RoutedEventHandler handler = new RoutedEventHandler(new TreeViewExpandCollapseEventBinder(a, @event).OnEvent);
		RegisterEventHandler((CWPFEventHandler*)a, @event, TreeViewItem.CollapsedEvent, handler);
		CGLTreeView treeView = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGLTreeView;
		treeView.AddHandler(TreeViewItem.CollapsedEvent, handler);
	}

	internal static unsafe void AddCollapsedHandler(NativeString* name, CWPFDialog* dialog, NativeRoutedEventSource* @event)
	{
		RoutedEventHandler handler = new RoutedEventHandler(new RoutedEventBinder(@event).OnEvent);
		CGLTreeView treeView = FindNodeByName((CWPFWndBase*)dialog, name) as CGLTreeView;
		RegisterEventHandler((CWPFEventHandler*)((nint)dialog + 152), @event, TreeViewItem.CollapsedEvent, handler, treeView);
		treeView.AddHandler(TreeViewItem.CollapsedEvent, handler);
	}

	/// <summary>
	/// Creates the CGTabControl with the same offset layout as the other Initialize functions and
	/// always returns true; unlike the tree view, it has no label step.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool InitializeTabControl(CWPFCGTabControl* a, CWPFWndBase* wnd)
	{
		*(CWPFWndBase**)((nint)a + 36) = wnd;
		NativeControlRef* control = (NativeControlRef*)((nint)a + 28);
		netFrameworkElement_set(control, new CGTabControl());
		netFrameworkElement_get(control).Name = GetCachedString(new string(GetNativeStringChars((NativeString2*)((nint)a + 24))));
		*(sbyte*)((nint)a + 40) = 1;
		return true;
	}

	internal static unsafe void SetTabHeader(CWPFCGTabControl* a, int index, NativeString* value)
	{
		// The indexer throws when index is outside Items; an item that is not a
		// HeaderedContentControl, such as a plain data object, is skipped and its header stays
		// unchanged.
		HeaderedContentControl item = (netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTabControl).Items[index] as HeaderedContentControl;
		if (item != null)
		{
			item.Header = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
		}
	}

	/// <summary>
	/// SelectionChanged is a routed event, so it is attached with AddHandler, and the same delegate
	/// is recorded with RegisterEventHandler.
	/// </summary>
	internal static unsafe void AddSelectionChangedHandler(CWPFCGTabControl* a, NativePendingEvent* @event)
	{
		// SelectionChanged bubbles from selectors nested inside tab pages; the binder passes on only
		// the tab control's own changes.
		SelectionChangedEventHandler handler = new SelectionChangedEventHandler(new SelectionChangedPendingBinder(@event).OnEvent);
		RegisterEventHandler((CWPFEventHandler*)a, @event, Selector.SelectionChangedEvent, handler);
		CGTabControl tabControl = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTabControl;
		tabControl.AddHandler(Selector.SelectionChangedEvent, handler);
	}

	/// <summary>
	/// This binder also receives the wrapper pointer a, so the native handler can identify which
	/// tab control raised the change.
	/// </summary>
	internal static unsafe void AddSelectionChangedHandler(CWPFCGTabControl* a, NativeTabControlEvent* @event)
	{
		SelectionChangedEventHandler handler = new SelectionChangedEventHandler(new TabSelectionChangedPendingBinder(a, @event).OnEvent);
		RegisterEventHandler((CWPFEventHandler*)a, @event, Selector.SelectionChangedEvent, handler);
		CGTabControl tabControl = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTabControl;
		tabControl.AddHandler(Selector.SelectionChangedEvent, handler);
	}

	internal static unsafe void AddSelectionChangedHandler(NativeString* name, CWPFDialog* dialog, NativePendingEvent* @event)
	{
		SelectionChangedEventHandler handler = new SelectionChangedEventHandler(new SelectionChangedPendingBinder(@event).OnEvent);
		// The tab control is found before registration because it is passed to
		// RegisterEventHandler as the element the handler is attached to.
		CGTabControl tabControl = FindNodeByName((CWPFWndBase*)dialog, name) as CGTabControl;
		RegisterEventHandler((CWPFEventHandler*)((nint)dialog + 152), @event, Selector.SelectionChangedEvent, handler, tabControl);
		tabControl.AddHandler(Selector.SelectionChangedEvent, handler);
	}

	/// <summary>
	/// Creates the CGPageGrid with the shared wrapper layout and always returns true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool InitializePageGrid(CWPFCGPageGrid* a, CWPFWndBase* wnd)
	{
		*(CWPFWndBase**)((nint)a + 36) = wnd;
		NativeControlRef* control = (NativeControlRef*)((nint)a + 28);
		netFrameworkElement_set(control, new CGPageGrid());
		netFrameworkElement_get(control).Name = GetCachedString(new string(GetNativeStringChars((NativeString2*)((nint)a + 24))));
		*(sbyte*)((nint)a + 40) = 1;
		return true;
	}

	/// <summary>
	/// Same rule as ScrollToIndex: negative indexes are ignored, and a non-negative index must be
	/// below the page grid's item count.
	/// </summary>
	internal static unsafe void ScrollPageToIndex(CWPFCGPageGrid* a, int index)
	{
		if (index >= 0)
		{
			CGPageGrid pageGrid = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGPageGrid;
			ItemCollection items = pageGrid.Items;
			pageGrid.ScrollIntoView(items[index]);
		}
	}

	/// <summary>
	/// Creates the CGUniformWrapPanel and sets its orientation from the byte at offset 56 of the
	/// wrapper; always returns true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool InitializeWrapPanel(CWPFCGUniformWrapPanel* a, CWPFWndBase* wnd)
	{
		*(CWPFWndBase**)((nint)a + 36) = wnd;
		NativeControlRef* control = (NativeControlRef*)((nint)a + 28);
		netFrameworkElement_set(control, new CGUniformWrapPanel());
		netFrameworkElement_get(control).Name = GetCachedString(new string(GetNativeStringChars((NativeString2*)((nint)a + 24))));
		*(sbyte*)((nint)a + 40) = 1;
		CGUniformWrapPanel panel = netFrameworkElement_get(control) as CGUniformWrapPanel;
		// A byte of 0 gives Orientation.Vertical and any other value, for example 1, gives
		// Orientation.Horizontal.
		panel.Orientation = *(byte*)((nint)a + 56) == 0 ? Orientation.Vertical : Orientation.Horizontal;
		return true;
	}

	/// <summary>
	/// Creates the CGTeeth control with the shared wrapper layout and always returns true.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool InitializeTeeth(NativeTeethControl* a, CWPFWndBase* wnd)
	{
		*(CWPFWndBase**)((nint)a + 36) = wnd;
		NativeControlRef* control = (NativeControlRef*)((nint)a + 28);
		netFrameworkElement_set(control, new CGTeeth());
		netFrameworkElement_get(control).Name = GetCachedString(new string(GetNativeStringChars((NativeString2*)((nint)a + 24))));
		*(sbyte*)((nint)a + 40) = 1;
		return true;
	}

	/// <summary>
	/// Calls Invalidate on the CGTeeth element at offset 28; the BeginInit and EndInit functions
	/// below forward to DoBeginInit and DoEndInit the same way.
	/// </summary>
	internal static unsafe void InvalidateTeeth(NativeTeethControl* a)
	{
		(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth).Invalidate();
	}

	internal static unsafe void BeginInitTeeth(NativeTeethControl* a)
	{
		(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth).DoBeginInit();
	}

	internal static unsafe void EndInitTeeth(NativeTeethControl* a)
	{
		(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth).DoEndInit();
	}

	/// <summary>
	/// CGGebiss.e and allebex.CGGebiss are converted by numeric value in both directions, so their
	/// members must keep matching values.
	/// </summary>
	internal static unsafe CGGebiss.e GetGebiss(NativeTeethControl* a)
	{
		return (CGGebiss.e)(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth).Gebiss;
	}

	internal static unsafe void SetGebiss(NativeTeethControl* a, CGGebiss.e value)
	{
		(netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth).Gebiss = (allebex.CGGebiss)value;
	}

	/// <summary>
	/// This and the Surfaces setters below copy the native string into a new managed string and
	/// assign it through GetCachedString; an empty native string is passed on as it is, not turned
	/// into null.
	/// </summary>
	internal static unsafe void SetBefund(NativeTeethControl* a, NativeString* value)
	{
		CGTeeth teeth = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
		teeth.Befund = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
	}

	internal static unsafe void SetCariesSurfaces(NativeTeethControl* a, NativeString* value)
	{
		CGTeeth teeth = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
		teeth.CariesFlaechen = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
	}

	internal static unsafe void SetFlgSurfaces(NativeTeethControl* a, NativeString* value)
	{
		CGTeeth teeth = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
		teeth.FlgFlaechen = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
	}

	internal static unsafe void SetInlaySurfaces(NativeTeethControl* a, NativeString* value)
	{
		CGTeeth teeth = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
		teeth.InlayFlaechen = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
	}

	internal static unsafe void SetAFlgSurfaces(NativeTeethControl* a, NativeString* value)
	{
		CGTeeth teeth = netFrameworkElement_get((NativeControlRef*)((nint)a + 28)) as CGTeeth;
		teeth.AFlgFlaechen = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
	}
	/// <summary>
	/// Finds the native item whose tree view item holds source (a data item, or an element inside
	/// an item), searching the child lists at offset 44 depth first; null when none does.
	/// </summary>
	internal static unsafe CWPFFrameworkElement* CreateFrameworkElementWrapper(void* a, object source)
	{
		// A source that is not a DependencyObject becomes null here, and when no TreeViewItem is
		// found the search is skipped entirely.
		TreeViewItem item = CGHelper.FindAncestorOrSelf<TreeViewItem>(source as DependencyObject);
		if (item == null)
		{
			return null;
		}
		// Offsets 44 and 48 hold the start and end of the wrapper's child pointer array, read as
		// 32-bit values. The loop walks every slot from start up to end, excluding end.
		for (CWPFFrameworkElement** child = (CWPFFrameworkElement**)*(int*)((byte*)a + 44); child != (CWPFFrameworkElement**)*(int*)((byte*)a + 48); child++)
		{
			// A child matches when its own element at offset 28 is the found TreeViewItem itself.
			if (netFrameworkElement_get((NativeControlRef*)((byte*)*child + 28)) == item)
			{
				return *child;
			}
			// The recursion passes item instead of source, so every level compares against the
			// same TreeViewItem. If the match is the first child of the second child, the first
			// child is checked and has no match in its list, then the second child is checked and
			// its recursive search returns the grandchild.
			CWPFFrameworkElement* found = CreateFrameworkElementWrapper(*child, item);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}
}
