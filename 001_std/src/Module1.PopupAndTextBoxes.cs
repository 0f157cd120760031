/*
 * Gives native code a set of static entry points for building and driving WPF Border, Popup,
 * Separator, TextBox, RichTextBox and Button controls, and for reading a Panel's child count. Most
 * entry points take a pointer to a native control object and reach its WPF element through the
 * slot 28 bytes into that object, using netFrameworkElement_get and netFrameworkElement_set. The
 * Create methods must run first: they store the owning window pointer at offset 36, put a new WPF
 * element into the slot, name it from the native string at offset 24 and set the byte at offset 40
 * to 1. The property getters and setters then cast the stored element with as and forward to the
 * matching WPF member. The Add...Handler methods register the native handler pointer and then
 * subscribe a binder object to the WPF event.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using allebex;
using NativeAtl;

internal partial class Module1
{
    /// <summary>
    /// Reads the WPF element from the slot at offset 28 and returns its Children count. The element
    /// must be a Panel, since for any other element the as cast gives null and the access throws
    /// NullReferenceException.
    /// </summary>
    internal static unsafe int GetPanelChildCount(CWPFPanel* a)
    {
        return (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as Panel).Children.Count;
    }

    /// <summary>
    /// Tears a panel down in two steps: the native child collection at offset 44 is cleared first,
    /// with false as the second argument, and only then is the panel released as a content element
    /// through DisposeContentElement.
    /// </summary>
    internal static unsafe void DisposePanel(CWPFPanel* a)
    {
        ClearChildCollection((std.NativeChildCollection*)((byte*)a + 44), false);
        DisposeContentElement((CWPFFrameworkElement*)a);
    }

    /// <summary>
    /// Builds the WPF Border for a native border object. The owner window pointer is kept at offset
    /// 36 as a 32-bit int so that SetBorderChild can later hand it to AttachToDialog. The new
    /// Border goes into the element slot at offset 28 and takes its Name from the native string at
    /// offset 24, and the byte at offset 40 is set to 1. Always returns true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CreateBorder(CWPFBorder* a, CWPFWndBase* wnd)
    {
        *(int*)((byte*)a + 36) = (int)wnd;
        CWPFBorder* elementSlot = (CWPFBorder*)((byte*)a + 28);
        netFrameworkElement_set((NativeControlRef*)elementSlot, new Border());
        // The name is assigned by reading back the slot that was just written, so
        // netFrameworkElement_set must come first. The native chars become a string that passes
        // through GetCachedString before it is assigned.
        netFrameworkElement_get((NativeControlRef*)elementSlot).Name = GetCachedString(new string(GetNativeStringChars((NativeString2*)((byte*)a + 24))));
        *((sbyte*)a + 40) = 1;
        return true;
    }

    /// <summary>
    /// Makes el's WPF element the Border's single child, but only when AttachToDialog accepts el
    /// for the window that CreateBorder stored at offset 36. When AttachToDialog returns false the
    /// Border is left as it was. Assigning Child replaces any earlier child.
    /// </summary>
    internal static unsafe void SetBorderChild(CWPFBorder* a, CWPFFrameworkElement* el)
    {
        if (AttachToDialog(el, (CWPFWndBase*)*(int*)((byte*)a + 36)))
        {
            (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as Border).Child = netFrameworkElement_get((NativeControlRef*)((byte*)el + 28)) as UIElement;
        }
    }

    /// <summary>
    /// ColorKind is cast straight to allebex.CGColor and turned into a brush by
    /// CGHelper.GetCGColor, so the two enums must share numeric values.
    /// </summary>
    internal static unsafe void SetBorderBrush(CWPFBorder* a, ColorKind value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as Border).BorderBrush = allebex.CGHelper.GetCGColor((allebex.CGColor)value);
    }

    /// <summary>
    /// Uses the same conversion as SetBorderBrush, applied to the fill behind the child.
    /// </summary>
    internal static unsafe void SetBackground(CWPFBorder* a, ColorKind value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as Border).Background = allebex.CGHelper.GetCGColor((allebex.CGColor)value);
    }
    
    /// <summary>
    /// Applies one value to all four sides. For example, 5 gives a Thickness of 5 on left, top,
    /// right and bottom.
    /// </summary>
    internal static unsafe void SetPadding(CWPFBorder* a, double value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as Border).Padding = new Thickness(value);
    }

    /// <summary>
    /// Reads the rect as four consecutive doubles at byte offsets 0, 8, 16 and 24 (8/8 is element
    /// 1, and so on) and hands them to Thickness in left, top, right, bottom order. A rect holding
    /// 1, 2, 3, 4 gives Left 1, Top 2, Right 3, Bottom 4.
    /// </summary>
    internal static unsafe void SetPadding(CWPFBorder* a, CWPFRect* value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as Border).Padding = new Thickness(*(double*)value, *((double*)value + 8 / 8), *((double*)value + 16 / 8), *((double*)value + 24 / 8));
    }

    /// <summary>
    /// Sets a uniform border width, applied the same way as the single-value SetPadding.
    /// </summary>
    internal static unsafe void SetBorderThickness(CWPFBorder* a, double value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as Border).BorderThickness = new Thickness(value);
    }

    /// <summary>
    /// Sets a width per side, read from the rect exactly as in the CWPFRect overload of SetPadding.
    /// </summary>
    internal static unsafe void SetBorderThickness(CWPFBorder* a, CWPFRect* value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as Border).BorderThickness = new Thickness(*(double*)value, *((double*)value + 8 / 8), *((double*)value + 16 / 8), *((double*)value + 24 / 8));
    }

    /// <summary>
    /// Applies the same radius to all four corners.
    /// </summary>
    internal static unsafe void SetCornerRadius(CWPFBorder* a, double value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as Border).CornerRadius = new CornerRadius(value);
    }

    /// <summary>
    /// Follows the same creation steps as CreateBorder, with a Popup in the slot. The window
    /// pointer at offset 36 is what SetPopupChild later passes to AttachToDialog. Always returns
    /// true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CreatePopup(WpfPopupNative* a, CWPFWndBase* wnd)
    {
        *(int*)((byte*)a + 36) = (int)wnd;
        WpfPopupNative* elementSlot = (WpfPopupNative*)((byte*)a + 28);
        netFrameworkElement_set((NativeControlRef*)elementSlot, new Popup());
        netFrameworkElement_get((NativeControlRef*)elementSlot).Name = GetCachedString(new string(GetNativeStringChars((NativeString2*)((byte*)a + 24))));
        *((sbyte*)a + 40) = 1;
        return true;
    }

    /// <summary>
    /// Sets the Popup's content only when AttachToDialog accepts el for the stored window, just as
    /// SetBorderChild does for a Border.
    /// </summary>
    internal static unsafe void SetPopupChild(WpfPopupNative* a, CWPFFrameworkElement* el)
    {
        if (AttachToDialog(el, (CWPFWndBase*)*(int*)((byte*)a + 36)))
        {
            (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as Popup).Child = netFrameworkElement_get((NativeControlRef*)((byte*)el + 28)) as UIElement;
        }
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetPopupIsOpen(WpfPopupNative* a)
    {
        return (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as Popup).IsOpen;
    }

    /// <summary>
    /// Setting true opens the Popup and false closes it. The content shown is whatever
    /// SetPopupChild put in as its Child.
    /// </summary>
    internal static unsafe void SetPopupIsOpen(WpfPopupNative* a, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as Popup).IsOpen = value;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetPopupStaysOpen(WpfPopupNative* a)
    {
        return (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as Popup).StaysOpen;
    }

    /// <summary>
    /// When true, the Popup stays open after focus leaves it. When false, WPF closes it on a mouse
    /// click outside it.
    /// </summary>
    internal static unsafe void SetPopupStaysOpen(WpfPopupNative* a, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as Popup).StaysOpen = value;
    }

    internal static unsafe double GetPopupHorizontalOffset(WpfPopupNative* a)
    {
        return (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as Popup).HorizontalOffset;
    }

    /// <summary>
    /// The offset shifts the Popup horizontally from its placement position, in device-independent
    /// units.
    /// </summary>
    internal static unsafe void SetPopupHorizontalOffset(WpfPopupNative* a, double value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as Popup).HorizontalOffset = value;
    }

    internal static unsafe double GetPopupVerticalOffset(WpfPopupNative* a)
    {
        return (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as Popup).VerticalOffset;
    }

    /// <summary>
    /// Vertical counterpart of SetPopupHorizontalOffset.
    /// </summary>
    internal static unsafe void SetPopupVerticalOffset(WpfPopupNative* a, double value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as Popup).VerticalOffset = value;
    }

    /// <summary>
    /// Creates a Separator with the same steps as CreateBorder, then checks the byte at offset 44.
    /// When that byte is nonzero, the element's Style is replaced by the resource found under
    /// VSeparatorStyleKey. If TryFindResource finds nothing, the as cast yields null and the
    /// Separator is left with a null Style, so WPF falls back to its default look. Always returns
    /// true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CreateSeparator(CWPFSeparator* a, CWPFWndBase* wnd)
    {
        *(int*)((byte*)a + 36) = (int)wnd;
        CWPFSeparator* elementSlot = (CWPFSeparator*)((byte*)a + 28);
        netFrameworkElement_set((NativeControlRef*)elementSlot, new Separator());
        netFrameworkElement_get((NativeControlRef*)elementSlot).Name = GetCachedString(new string(GetNativeStringChars((NativeString2*)((byte*)a + 24))));
        *((sbyte*)a + 40) = 1;
        if (*((byte*)a + 44) != 0)
        {
            Separator separator = netFrameworkElement_get((NativeControlRef*)elementSlot) as Separator;
            separator.Style = ((separator.TryFindResource("VSeparatorStyleKey") as Style));
        }

        return true;
    }

    /// <summary>
    /// Follows the same creation steps as CreateBorder with a TextBox, which starts with empty
    /// text. Always returns true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CreateTextBox(CWPFTextBox* a, CWPFWndBase* wnd)
    {
        *(int*)((byte*)a + 36) = (int)wnd;
        CWPFTextBox* elementSlot = (CWPFTextBox*)((byte*)a + 28);
        netFrameworkElement_set((NativeControlRef*)elementSlot, new TextBox());
        netFrameworkElement_get((NativeControlRef*)elementSlot).Name = GetCachedString(new string(GetNativeStringChars((NativeString2*)((byte*)a + 24))));
        *((sbyte*)a + 40) = 1;
        return true;
    }

    /// <summary>
    /// Replaces the whole text with the native string, converted to a .NET string and passed
    /// through GetCachedString. When the new text differs, WPF raises TextChanged, so handlers
    /// added by AddTextChangedHandler run here too.
    /// </summary>
    internal static unsafe void SetTextBoxText(CWPFTextBox* a, NativeString* value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as TextBox).Text = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetTextBoxIsReadOnly(CWPFTextBox* a)
    {
        return (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as TextBox).IsReadOnly;
    }

    internal static unsafe void SetTextBoxIsReadOnly(CWPFTextBox* a, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as TextBox).IsReadOnly = value;
    }

    /// <summary>
    /// The WPF TextWrapping value is cast straight to CgTextWrapping, which relies on the two enums
    /// sharing numeric values. The setter below casts back the same way.
    /// </summary>
    internal static unsafe CgTextWrapping GetTextBoxTextWrapping(CWPFTextBox* a)
    {
        return (CgTextWrapping)(netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as TextBox).TextWrapping;
    }

    internal static unsafe void SetTextBoxTextWrapping(CWPFTextBox* a, CgTextWrapping value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as TextBox).TextWrapping = (System.Windows.TextWrapping)value;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetTextBoxAcceptsReturn(CWPFTextBox* a)
    {
        return (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as TextBox).AcceptsReturn;
    }

    internal static unsafe void SetTextBoxAcceptsReturn(CWPFTextBox* a, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as TextBox).AcceptsReturn = value;
    }

    /// <summary>
    /// CgScrollBarVisibility is cast directly to ScrollBarVisibility, so its numeric values must
    /// match WPF's.
    /// </summary>
    internal static unsafe void SetTextBoxHorizontalScrollBarVisibility(CWPFTextBox* a, CgScrollBarVisibility value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as TextBox).HorizontalScrollBarVisibility = (ScrollBarVisibility)value;
    }

    /// <summary>
    /// Vertical counterpart of the call above, with the same cast rule.
    /// </summary>
    internal static unsafe void SetTextBoxVerticalScrollBarVisibility(CWPFTextBox* a, CgScrollBarVisibility value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as TextBox).VerticalScrollBarVisibility = (ScrollBarVisibility)value;
    }

    /// <summary>
    /// WPF returns -1 here while the text box has no valid layout, for example before it has been
    /// shown.
    /// </summary>
    internal static unsafe int GetTextBoxLineCount(CWPFTextBox* a)
    {
        return (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as TextBox).LineCount;
    }

    /// <summary>
    /// The start is a zero-based character index into Text. With no selection, it is the caret
    /// position.
    /// </summary>
    internal static unsafe int GetTextBoxSelectionStart(CWPFTextBox* a)
    {
        return (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as TextBox).SelectionStart;
    }

    internal static unsafe void SetTextBoxSelectionStart(CWPFTextBox* a, int value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as TextBox).SelectionStart = value;
    }

    internal static unsafe int GetTextBoxSelectionLength(CWPFTextBox* a)
    {
        return (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as TextBox).SelectionLength;
    }

    /// <summary>
    /// Together with SetTextBoxSelectionStart, this selects a range. For example, start 2 and
    /// length 3 on "abcdefg" selects "cde".
    /// </summary>
    internal static unsafe void SetTextBoxSelectionLength(CWPFTextBox* a, int value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as TextBox).SelectionLength = value;
    }

    /// <summary>
    /// Replaces the current selection with the converted string. With an empty selection, the text
    /// is inserted at the caret.
    /// </summary>
    internal static unsafe void SetTextBoxSelectedText(CWPFTextBox* a, NativeString* value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as TextBox).SelectedText = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
    }

    internal static unsafe void SelectAllTextBox(CWPFTextBox* a)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as TextBox).SelectAll();
    }

    /// <summary>
    /// Empties the text. Like any change of text, this raises TextChanged.
    /// </summary>
    internal static unsafe void ClearTextBox(CWPFTextBox* a)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as TextBox).Clear();
    }

    /// <summary>
    /// Passes the native event pointer e to RegisterEventHandler with the text box object first.
    /// Then a new TextChangedEventBinder wrapping e is subscribed, so later text changes, including
    /// those made by SetTextBoxText or ClearTextBox, reach e through that binder's OnEvent.
    /// </summary>
    internal static unsafe void AddTextChangedHandler(CWPFTextBox* a, NativeChangeEvent* e)
    {
        RegisterEventHandler((CWPFEventHandler*)a, (void*)e, null, null);
        (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as TextBox).TextChanged += new TextChangedEventHandler((new TextChangedEventBinder(e).OnEvent));
    }

    /// <summary>
    /// Takes the same two steps for a NativeChangeHandler, but this binder receives a, the native
    /// text box pointer, along with e.
    /// </summary>
    internal static unsafe void AddTextChangedHandler(CWPFTextBox* a, NativeChangeHandler* e)
    {
        RegisterEventHandler((CWPFEventHandler*)a, (void*)e, null, null);
        (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as TextBox).TextChanged += new TextChangedEventHandler((new TextBoxTextChangedEventBinder(a, e).OnEvent));
    }

    /// <summary>
    /// Finds the control by name inside the dialog instead of taking a text box pointer, and
    /// registers e against the dialog object at byte offset 152. If FindNodeByName gives null or a
    /// control that is not a TextBox, the as cast yields null and the += throws
    /// NullReferenceException after e has already been registered.
    /// </summary>
    internal static unsafe void AddTextChangedHandler(NativeString* name, CWPFDialog* dialog, NativeChangeEvent* e)
    {
        RegisterEventHandler((CWPFEventHandler*)((byte*)dialog + 152), (void*)e, null, null);
        (FindNodeByName((CWPFWndBase*)dialog, name) as TextBox).TextChanged += new TextChangedEventHandler((new TextChangedEventBinder(e).OnEvent));
    }

    /// <summary>
    /// PreviewKeyDown is the tunnelling key event, so the binder sees keys before the TextBox
    /// itself handles them.
    /// </summary>
    internal static unsafe void AddPreviewKeyDownHandler(CWPFTextBox* a, KeyEventPtr* e)
    {
        RegisterEventHandler((CWPFEventHandler*)a, (void*)e, null, null);
        (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as TextBox).PreviewKeyDown += new KeyEventHandler((new PreviewKeyDownEventBinder(e).OnEvent));
    }

    /// <summary>
    /// NativeKeyHandler variant, in which the binder gets the text box pointer a as well as e.
    /// </summary>
    internal static unsafe void AddPreviewKeyDownHandler(CWPFTextBox* a, NativeKeyHandler* e)
    {
        RegisterEventHandler((CWPFEventHandler*)a, (void*)e, null, null);
        (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as TextBox).PreviewKeyDown += new KeyEventHandler((new TextBoxKeyEventBinder(a, e).OnEvent));
    }

    /// <summary>
    /// Name-based variant with the same lookup, the same registration at dialog offset 152 and the
    /// same null-cast behaviour as the name-based AddTextChangedHandler.
    /// </summary>
    internal static unsafe void AddPreviewKeyDownHandler(NativeString* name, CWPFDialog* dialog, KeyEventPtr* e)
    {
        RegisterEventHandler((CWPFEventHandler*)((byte*)dialog + 152), (void*)e, null, null);
        (FindNodeByName((CWPFWndBase*)dialog, name) as TextBox)
            .PreviewKeyDown += new KeyEventHandler((new PreviewKeyDownEventBinder(e).OnEvent));
    }

    /// <summary>
    /// Follows the same creation steps as CreateBorder with a RichTextBox, whose new Document holds
    /// WPF's default empty content. Always returns true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CreateRichTextBox(CWPFRichTextBox* a, CWPFWndBase* wnd)
    {
        *(int*)((byte*)a + 36) = (int)wnd;
        CWPFRichTextBox* elementSlot = (CWPFRichTextBox*)((byte*)a + 28);
        netFrameworkElement_set((NativeControlRef*)elementSlot, new RichTextBox());
        netFrameworkElement_get((NativeControlRef*)elementSlot).Name = GetCachedString(new string(GetNativeStringChars((NativeString2*)((byte*)a + 24))));
        *((sbyte*)a + 40) = 1;
        return true;
    }

    /// <summary>
    /// Replaces the whole document with RTF content held in the native string, working on the
    /// full-document range from GetRichTextBoxRange.
    /// </summary>
    internal static unsafe void SetRichTextBoxRtf(CWPFRichTextBox* a, NativeString* value)
    {
        // When IsNativeStringEmpty reports the native string as empty, the document text is cleared instead of
        // being loaded. An empty stream would otherwise be passed to the RTF reader, which expects
        // a formatted header.
        if (IsNativeStringEmpty((NativeString2*)value))
        {
            GetRichTextBoxRange(a).Text = "";
        }
        else
        {
            // The string is encoded as UTF-8 bytes and wrapped in a MemoryStream, because
            // TextRange.Load reads from a stream.
            System.Text.Encoding encoding = Encoding.UTF8;
            string rtf = GetCachedString(new string(GetNativeStringChars((NativeString2*)value)));
            MemoryStream rtfStream = new MemoryStream(encoding.GetBytes(rtf));
            try
            {
                // Load with DataFormats.Rtf parses the stream and replaces everything in the
                // range. If Load throws, the finally block still closes the stream.
                GetRichTextBoxRange(a).Load(rtfStream, DataFormats.Rtf);
            }
            finally
            {
                rtfStream.Close();
            }
        }
    }

    /// <summary>
    /// Writes into the current selection only. Setting Text on it replaces the selected content, or
    /// inserts at the caret when nothing is selected. The null check skips the write when the box
    /// reports no Selection.
    /// </summary>
    internal static unsafe void SetRichTextBoxSelectedText(CWPFRichTextBox* a, NativeString* value)
    {
        TextSelection selection = (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as System.Windows.Controls.RichTextBox).Selection;
        if (selection != null)
        {
            sbyte* chars = GetNativeStringChars((NativeString2*)value);
            selection.Text = GetCachedString(new string(chars));
        }
    }

    /// <summary>
    /// Returns the distance in symbols between the document's start and end, as counted by
    /// GetOffsetToPosition. Element boundaries such as paragraph and run starts and ends count as
    /// symbols, so the number is larger than the visible character count, and a document that looks
    /// empty can still give a nonzero result.
    /// </summary>
    internal static unsafe int GetRichTextBoxLength(CWPFRichTextBox* a)
    {
        System.Windows.Documents.FlowDocument document = (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as System.Windows.Controls.RichTextBox).Document;
        return document.ContentStart.GetOffsetToPosition(document.ContentEnd);
    }

    /// <summary>
    /// Applies to the current selection only. False writes FontWeights.Normal rather than removing
    /// the property, so any other weight, such as SemiBold, becomes Normal as well.
    /// </summary>
    internal static unsafe void SetRichTextBoxBold(CWPFRichTextBox* a, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        TextSelection selection = (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as System.Windows.Controls.RichTextBox).Selection;
        FontWeight weight;
        if (value)
        {
            weight = FontWeights.Bold;
        }
        else
        {
            weight = FontWeights.Normal;
        }

        selection.ApplyPropertyValue(TextElement.FontWeightProperty, weight);
    }

    /// <summary>
    /// GetPropertyValue returns UnsetValue when the selection mixes styles, and that case reports
    /// false. Any other style not equal to Normal counts as italic, so Oblique also reports true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetRichTextBoxIsItalic(CWPFRichTextBox* a)
    {
        TextSelection selection = (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as System.Windows.Controls.RichTextBox).Selection;
        int result;
        object fontStyle = selection.GetPropertyValue(TextElement.FontStyleProperty);
        if (fontStyle != DependencyProperty.UnsetValue && !(fontStyle.Equals(FontStyles.Normal)))
        {
            result = 1;
        }
        else
        {
            result = 0;
        }

        return (byte)result != 0;
    }

    /// <summary>
    /// Mirror of SetRichTextBoxBold for FontStyle: on the current selection, true writes Italic and
    /// false writes Normal.
    /// </summary>
    internal static unsafe void SetRichTextBoxItalic(CWPFRichTextBox* a, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        TextSelection selection = (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as System.Windows.Controls.RichTextBox).Selection;
        FontStyle fontStyle;
        if (value)
        {
            fontStyle = FontStyles.Italic;
        }
        else
        {
            fontStyle = FontStyles.Normal;
        }

        selection.ApplyPropertyValue(TextElement.FontStyleProperty, fontStyle);
    }

    /// <summary>
    /// Tests for underline. HasRichTextDecoration compares by location, so any underline entry on
    /// the selection counts.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetRichTextBoxUnderline(CWPFRichTextBox* a)
    {
        return HasRichTextDecoration(a, TextDecorations.Underline);
    }

    /// <summary>
    /// Adds or removes the underline entry on the selection. When the selection is uniform, other
    /// decorations such as strikethrough are left in place.
    /// </summary>
    internal static unsafe void SetRichTextBoxUnderline(CWPFRichTextBox* a, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        ApplyRichTextDecoration(a, TextDecorations.Underline, value);
    }

    /// <summary>
    /// Strikethrough counterpart of GetRichTextBoxUnderline, also matched by location.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetRichTextBoxStrikethrough(CWPFRichTextBox* a)
    {
        return HasRichTextDecoration(a, TextDecorations.Strikethrough);
    }

    /// <summary>
    /// Strikethrough counterpart of SetRichTextBoxUnderline, with the same keeping of other
    /// decorations.
    /// </summary>
    internal static unsafe void SetRichTextBoxStrikethrough(CWPFRichTextBox* a, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        ApplyRichTextDecoration(a, TextDecorations.Strikethrough, value);
    }

    /// <summary>
    /// Unlike the other formatting calls, this reads Typography.Variants of the whole FlowDocument,
    /// not of the selection. It is true only when the variant is exactly Superscript.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetRichTextBoxSuperscript(CWPFRichTextBox* a)
    {
        return (byte)((netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as System.Windows.Controls.RichTextBox).Document.Typography.Variants ==
            FontVariants.Superscript
            ? 1
            : 0) != 0;
    }

    /// <summary>
    /// Writes the document-wide variant. False writes Normal, which also clears a Subscript value
    /// set by SetRichTextBoxSubscript, since both share the one Variants property.
    /// </summary>
    internal static unsafe void SetRichTextBoxSuperscript(CWPFRichTextBox* a, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as System.Windows.Controls.RichTextBox).Document.Typography.Variants = value ? FontVariants.Superscript : FontVariants.Normal;
    }

    /// <summary>
    /// Document-wide test for Subscript, done the same way as GetRichTextBoxSuperscript.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool GetRichTextBoxSubscript(CWPFRichTextBox* a)
    {
        return (byte)((netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as System.Windows.Controls.RichTextBox).Document.Typography.Variants ==
            FontVariants.Subscript
            ? 1
            : 0) != 0;
    }

    /// <summary>
    /// Setting true replaces Superscript with Subscript, and setting false clears either one.
    /// </summary>
    internal static unsafe void SetRichTextBoxSubscript(CWPFRichTextBox* a, [MarshalAs(UnmanagedType.U1)] bool value)
    {
        (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as System.Windows.Controls.RichTextBox).Document.Typography.Variants = value ? FontVariants.Subscript : FontVariants.Normal;
    }

    /// <summary>
    /// The family name is passed to the selection as a string rather than as a FontFamily object.
    /// </summary>
    internal static unsafe void SetRichTextBoxFontFamily(CWPFRichTextBox* a, NativeString* value)
    {
        TextSelection selection = (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as System.Windows.Controls.RichTextBox).Selection;
        selection.ApplyPropertyValue(TextElement.FontFamilyProperty, GetCachedString(new string(GetNativeStringChars((NativeString2*)value))));
    }

    /// <summary>
    /// Returns 0.0 when the selection spans runs of different sizes, because GetPropertyValue gives
    /// UnsetValue then. A uniform selection returns its size in device-independent units.
    /// </summary>
    internal static unsafe double GetRichTextBoxFontSize(CWPFRichTextBox* a)
    {
        TextSelection selection = (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as System.Windows.Controls.RichTextBox).Selection;
        object fontSize = selection.GetPropertyValue(TextElement.FontSizeProperty);
        if (fontSize != DependencyProperty.UnsetValue)
        {
            return (double)fontSize;
        }
        else
        {
            return 0.0;
        }
    }

    /// <summary>
    /// The size is boxed as a double, the type that FontSizeProperty holds.
    /// </summary>
    internal static unsafe void SetRichTextBoxFontSize(CWPFRichTextBox* a, double value)
    {
        TextSelection selection = (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as System.Windows.Controls.RichTextBox).Selection;
        selection.ApplyPropertyValue(TextElement.FontSizeProperty, value);
    }

    /// <summary>
    /// TextAlignment is a paragraph-level property. A selection over paragraphs with different
    /// alignments gives UnsetValue and returns default(AlignmentMode), the enum's zero value. The
    /// cast through TextAlignment relies on AlignmentMode using WPF's numeric values.
    /// </summary>
    internal static unsafe AlignmentMode GetRichTextBoxTextAlignment(CWPFRichTextBox* a)
    {
        TextSelection selection = (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as System.Windows.Controls.RichTextBox).Selection;
        object alignment = selection.GetPropertyValue(Block.TextAlignmentProperty);
        if (alignment != DependencyProperty.UnsetValue)
        {
            return (AlignmentMode)(TextAlignment)alignment;
        }
        else
        {
            return default(AlignmentMode);
        }
    }

    /// <summary>
    /// Applies to every paragraph the selection touches. AlignmentMode is cast to TextAlignment
    /// with the same value mapping as the getter.
    /// </summary>
    internal static unsafe void SetRichTextBoxTextAlignment(CWPFRichTextBox* a, AlignmentMode value)
    {
        TextSelection selection = (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as System.Windows.Controls.RichTextBox).Selection;
        selection.ApplyPropertyValue(Block.TextAlignmentProperty, (TextAlignment)value);
    }

    /// <summary>
    /// Takes the same register-then-subscribe steps as AddTextChangedHandler, hooked to the
    /// RichTextBox's TextChanged event.
    /// </summary>
    internal static unsafe void AddRichTextChangedHandler(CWPFRichTextBox* a, NativeChangeEvent* e)
    {
        RegisterEventHandler((CWPFEventHandler*)a, (void*)e, null, null);
        (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as System.Windows.Controls.RichTextBox).TextChanged += new TextChangedEventHandler((new TextChangedEventBinder(e).OnEvent));
    }

    /// <summary>
    /// NativeRichChangeHandler variant, in which the binder gets the native rich text box pointer a
    /// along with e.
    /// </summary>
    internal static unsafe void AddRichTextChangedHandler(CWPFRichTextBox* a, NativeRichChangeHandler* e)
    {
        RegisterEventHandler((CWPFEventHandler*)a, (void*)e, null, null);
        (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as System.Windows.Controls.RichTextBox)
            .TextChanged += new TextChangedEventHandler((new RichTextBoxEventBinder(a, e).OnEvent));
    }

    /// <summary>
    /// Name-based variant. It looks up the control in the dialog and registers e at dialog offset
    /// 152. If the named control is missing or is not a RichTextBox, it throws
    /// NullReferenceException after registration.
    /// </summary>
    internal static unsafe void AddRichTextChangedHandler(NativeString* name, CWPFDialog* dialog, NativeChangeEvent* e)
    {
        RegisterEventHandler((CWPFEventHandler*)((byte*)dialog + 152), (void*)e, null, null);
        (FindNodeByName((CWPFWndBase*)dialog, name) as System.Windows.Controls.RichTextBox).TextChanged +=
            new TextChangedEventHandler(((new TextChangedEventBinder(e)).OnEvent));
    }

    /// <summary>
    /// A new TextRange from ContentStart to ContentEnd spans the entire document. SetRichTextBoxRtf
    /// uses it both to clear the text and to load RTF into it.
    /// </summary>
    internal static unsafe TextRange GetRichTextBoxRange(CWPFRichTextBox* a)
    {
        System.Windows.Documents.FlowDocument document = (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as System.Windows.Controls.RichTextBox).Document;
        return new TextRange(document.ContentStart, document.ContentEnd);
    }

    /// <summary>
    /// td[0] is read only when the selection has a uniform collection with entries, and in that
    /// case td must not be empty.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool HasRichTextDecoration(CWPFRichTextBox* a, TextDecorationCollection td)
    {
        TextSelection selection = (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as System.Windows.Controls.RichTextBox).Selection;
        int result;
        object decorations = selection.GetPropertyValue(Inline.TextDecorationsProperty);
        // UnsetValue means the selection spans runs with different decorations, and that case
        // reports false. Only td[0] is tested, so a multi-entry collection is judged by its first
        // entry alone; it is matched by location, as a cloned collection holds copies.
        if (decorations != DependencyProperty.UnsetValue &&
            ((TextDecorationCollection)decorations).Any(x => x.Location == td[0].Location))
        {
            result = 1;
        }
        else
        {
            result = 0;
        }

        return (byte)result != 0;
    }

    /// <summary>
    /// Turns the decorations in td on or off for the current selection while keeping other
    /// decoration kinds. When the selection is uniform, its collection is cloned, edited and
    /// applied back. When it mixes decorations (UnsetValue), turning on replaces all of them with
    /// td alone, and turning off leaves the selection unchanged.
    /// </summary>
    internal static unsafe void ApplyRichTextDecoration(CWPFRichTextBox* a, TextDecorationCollection td,
        [MarshalAs(UnmanagedType.U1)] bool yes)
    {
        TextSelection selection = (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as System.Windows.Controls.RichTextBox).Selection;
        TextDecorationCollection decorations;
        object currentValue = selection.GetPropertyValue(Inline.TextDecorationsProperty);
        if (currentValue != DependencyProperty.UnsetValue)
        {
            // The collection read from the selection may be frozen, as the shared
            // TextDecorations.Underline value is, so edits go to a Clone, which is modifiable.
            decorations = ((TextDecorationCollection)currentValue).Clone();
            if (yes)
            {
                // Add takes td's entries as they are and does not check for an entry already at
                // the same location.
                decorations.Add((IEnumerable<TextDecoration>)td);
            }
            else
            {
                // The clone holds copies, so td's entries are matched by their location (underline,
                // strikethrough ...), not by reference.
                foreach (TextDecoration decoration in decorations.Where(x => td.Any(t => t.Location == x.Location)).ToList())
                {
                    // The matches are copied with ToList first, so removing them does not change
                    // the collection while it is being enumerated.
                    decorations.Remove(decoration);
                }
            }

            // The edited copy replaces the whole decoration set on the selection, so an empty copy
            // clears all decorations.
            selection.ApplyPropertyValue(Inline.TextDecorationsProperty, decorations);
        }
        else
        {
            if (yes)
            {
                selection.ApplyPropertyValue(Inline.TextDecorationsProperty, td);
            }
        }
    }

    /// <summary>
    /// Follows the same creation steps as CreateBorder with a Button, plus a caption. The native
    /// string at offset 44 becomes the Button's Content only when IsNativeStringEmpty reports it as
    /// non-empty, so an empty caption leaves Content null. Always returns true.
    /// </summary>
    [return: MarshalAs(UnmanagedType.U1)]
    internal static unsafe bool CreateButton(CWPFButton* a, CWPFWndBase* wnd)
    {
        *(int*)((byte*)a + 36) = (int)wnd;
        CWPFButton* elementSlot = (CWPFButton*)((byte*)a + 28);
        netFrameworkElement_set((NativeControlRef*)elementSlot, new Button());
        string name = GetCachedString(new string(GetNativeStringChars((NativeString2*)((byte*)a + 24))));
        netFrameworkElement_get((NativeControlRef*)elementSlot).Name = name;
        *((sbyte*)a + 40) = 1;
        CWPFButton* caption = (CWPFButton*)((byte*)a + 44);
        if (!(IsNativeStringEmpty((NativeString2*)caption)))
        {
            string captionText = GetCachedString(new string(GetNativeStringChars((NativeString2*)caption)));
            (netFrameworkElement_get((NativeControlRef*)elementSlot) as Button).Content = captionText;
        }

        return true;
    }

    /// <summary>
    /// Replaces the Button's content with the caption stacked above an icon, but only when
    /// LoadIconSource returns a bitmap for hInstance and id. With null, the existing content stays.
    /// The caption is read again from offset 44, so an empty caption still adds an empty TextBlock
    /// above the image.
    /// </summary>
    internal static unsafe void SetButtonIconContent(CWPFButton* a, HINSTANCE__* hInstance, uint id)
    {
        BitmapSource icon = LoadIconSource(hInstance, id);
        if (icon != null)
        {
            StackPanel panel = new StackPanel();
            panel.Orientation = System.Windows.Controls.Orientation.Vertical;
            TextBlock captionBlock = new TextBlock();
            captionBlock.Text = GetCachedString(new string(GetNativeStringChars((NativeString2*)((byte*)a + 44))));
            captionBlock.TextAlignment = TextAlignment.Center;
            panel.Children.Add(captionBlock);
            // Stretch.None draws the icon at its own pixel size instead of scaling it to the space
            // the StackPanel gives it.
            Image image = new Image();
            image.Source = icon;
            image.Stretch = Stretch.None;
            panel.Children.Add(image);
            (netFrameworkElement_get((NativeControlRef*)((byte*)a + 28)) as Button).Content = panel;
        }
    }
    /// <summary>
    /// Typed or pasted text is let into the box only when the native (ANSI) string that the box's
    /// text ends up in can hold every character of it.
    /// </summary>
    internal static bool IsAnsiRepresentable(TextBox textBox, string currentText, string text)
    {
        // The text is encoded with Encoding.Default and decoded again. Any character that code
        // page cannot hold comes back as a different character, so the strings differ and the
        // result is false. Null text also gives false.
        return text != null && System.Text.Encoding.Default.GetString(System.Text.Encoding.Default.GetBytes(text)) == text;
    }
}
