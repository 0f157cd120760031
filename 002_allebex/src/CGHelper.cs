using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Dynamic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Media3D;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Xml;
using CefSharp;
using CefSharp.Wpf;
using Xceed.Wpf.DataGrid;

namespace allebex
{
    /// <summary>
    /// Static helpers shared by the controls, the dialogs and the native bridge. The date rules
    /// touch no WPF type, so they run without WPF; for that the class has no static WPF field
    /// initialiser and its generic methods take 'class', as a WPF constraint loads WPF with the class.
    /// </summary>
    public static class CGHelper
    {
        #region Trace

        public static void CGWPFTrace(string where, Exception ex, object data = null)
        {
            Trace.WriteLine(where + ": " + ex + (data == null ? "" : " (" + data + ")"), "CGWPF");
        }

        public static void Rethrow(Exception ex)
        {
            ExceptionDispatchInfo.Capture(ex).Throw();
        }

        #endregion

        #region Tree search

        // The visual parent, or the logical one where the visual tree ends (popups, content elements).
        private static DependencyObject GetParent(DependencyObject d)
        {
            DependencyObject parent = (d is Visual || d is Visual3D) ? VisualTreeHelper.GetParent(d) : null;
            return parent ?? LogicalTreeHelper.GetParent(d);
        }

        // The element and everything below it in the logical and the visual tree, each once.
        private static IEnumerable<DependencyObject> GetDescendants(DependencyObject root)
        {
            HashSet<DependencyObject> seen = new HashSet<DependencyObject>();
            Stack<DependencyObject> stack = new Stack<DependencyObject>();
            stack.Push(root);
            while (stack.Count > 0)
            {
                DependencyObject d = stack.Pop();
                if (!seen.Add(d))
                    continue;
                yield return d;
                foreach (DependencyObject child in LogicalTreeHelper.GetChildren(d).OfType<DependencyObject>())
                    stack.Push(child);
                if (d is Visual || d is Visual3D)
                {
                    for (int i = VisualTreeHelper.GetChildrenCount(d) - 1; i >= 0; i--)
                        stack.Push(VisualTreeHelper.GetChild(d, i));
                }
            }
        }

        public static T FindAncestorOrSelf<T>(DependencyObject obj) where T : class
        {
            for (DependencyObject d = obj; d != null; d = GetParent(d))
            {
                if (d is T t)
                    return t;
            }
            return null;
        }

        public static T FindParent<T>(DependencyObject child) where T : class
        {
            return child == null ? null : FindAncestorOrSelf<T>(GetParent(child));
        }

        // The logical parent, or the templated parent where a template's root has none.
        private static DependencyObject GetLogicalParent(DependencyObject d)
        {
            return LogicalTreeHelper.GetParent(d) ?? (d as FrameworkElement)?.TemplatedParent;
        }

        public static T FindLogicalParent<T>(DependencyObject child) where T : class
        {
            for (DependencyObject d = child == null ? null : GetLogicalParent(child); d != null; d = GetLogicalParent(d))
            {
                if (d is T t)
                    return t;
            }
            return null;
        }

        /// <summary>
        /// First T below parent with the given name; an empty name takes the first T.
        /// </summary>
        public static T FindChild<T>(DependencyObject parent, string name) where T : class
        {
            return GetDescendants(parent).OfType<T>().FirstOrDefault(c => string.IsNullOrEmpty(name) || (c as FrameworkElement)?.Name == name);
        }

        public static T GetChildOfType<T>(DependencyObject parent) where T : class
        {
            return FindChild<T>(parent, null);
        }

        public static DependencyObject FindNode(DependencyObject parent, string name)
        {
            // A context menu is outside the logical tree until it opens; its names stand in the XAML name scope.
            return LogicalTreeHelper.FindLogicalNode(parent, name) ?? (parent as FrameworkElement)?.FindName(name) as DependencyObject;
        }

        /// <summary>
        /// The data item of the container T under point, or null.
        /// </summary>
        public static object GetObjectAtPoint<T>(ItemsControl control, Point point) where T : class
        {
            DependencyObject container = FindAncestorOrSelf<T>(control.InputHitTest(point) as DependencyObject) as DependencyObject;
            return container == null ? null : control.ItemContainerGenerator.ItemFromContainer(container);
        }

        public static CGButton FindCGButton(DependencyObject root, CGButtonClass buttonClass)
        {
            return GetDescendants(root).OfType<CGButton>().FirstOrDefault(b => b.ButtonClass == buttonClass);
        }

        public static bool IsEqualOrChild(UIElement parent, UIElement element)
        {
            return parent == element || parent.IsAncestorOf(element);
        }

        public static bool IsTextBox(UIElement element)
        {
            return element is TextBoxBase || element is PasswordBox || element is CGLPasswordBox || element is DatePicker || (element is CGLComboBox comboBox && comboBox.IsEditable);
        }

        #endregion

        #region Theme, colours, fonts and images

        private static object GetResource(string key)
        {
            return Application.Current?.TryFindResource(key);
        }

        public static CGTheme Theme
        {
            get { return GetResource("CGTheme") is CGTheme theme ? theme : CGTheme.Default; }
        }

        // Colours the host has set, by CGColor; created on the first SetCGColor.
        private static Brush[] m_CGColors;

        /// <summary>
        /// The colour the host has set for the role, otherwise the theme's resource of that name.
        /// </summary>
        public static Brush GetCGColor(CGColor color)
        {
            return m_CGColors?[(int)color] ?? GetResource(color.ToString()) as Brush;
        }

        public static void SetCGColor(CGColor color, Color value)
        {
            if (m_CGColors == null)
                m_CGColors = new Brush[Enum.GetValues(typeof(CGColor)).Length];
            SolidColorBrush brush = new SolidColorBrush(value);
            brush.Freeze();
            m_CGColors[(int)color] = brush;
        }

        public static void ResetCGColor(CGColor color)
        {
            if (m_CGColors != null)
                m_CGColors[(int)color] = null;
        }

        public static Typeface GetCGTypeFace()
        {
            object weight = GetResource("CGFontWeight");
            return new Typeface(GetResource("CGFontFamily") as FontFamily ?? SystemFonts.MessageFontFamily, FontStyles.Normal,
                                weight is FontWeight ? (FontWeight)weight : FontWeights.Normal, FontStretches.Normal);
        }

        public static FormattedText GetFormattedText(string text, Brush brush, Typeface typeface, double size)
        {
#pragma warning disable CS0618 // takes the system DPI, as the text is drawn for no particular visual
            return new FormattedText(text, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, size, brush);
#pragma warning restore CS0618
        }

        public static double TextWidth(string text, FrameworkElement element)
        {
            Typeface typeface = new Typeface(TextElement.GetFontFamily(element), TextElement.GetFontStyle(element),
                                             TextElement.GetFontWeight(element), TextElement.GetFontStretch(element));
            return GetFormattedText(text ?? "", Brushes.Black, typeface, TextElement.GetFontSize(element)).WidthIncludingTrailingWhitespace;
        }

        /// <summary>
        /// Same weights and threshold as the native side's COLORREF test.
        /// </summary>
        public static bool BrightLuminance(Color c)
        {
            return c.R * 0.299 + c.G * 0.587 + c.B * 0.114 > 175;
        }

        /// <summary>
        /// An image file, or a resource of the assembly named by module (".png" when image has no
        /// extension); null when there is none.
        /// </summary>
        public static ImageSource LoadImage(string module, string image)
        {
            if (string.IsNullOrEmpty(image))
                return null;
            try
            {
                if (File.Exists(image))
                    return new BitmapImage(new Uri(System.IO.Path.GetFullPath(image)));
                if (!System.IO.Path.HasExtension(image))
                    image += ".png";
                return new BitmapImage(new Uri("pack://application:,,,/" + (string.IsNullOrEmpty(module) ? "" : module + ";component/") + image));
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static void SetMenuItemImageIcon(MenuItem menuItem, string image, string module = null)
        {
            menuItem.Icon = new CGImage { Module = module, Image = image };
        }

        public static void SetMenuItemRectangleIcon(MenuItem menuItem, Brush brush)
        {
            menuItem.Icon = new Rectangle { Width = 16, Height = 16, Fill = brush };
        }

        /// <summary>
        /// Text may carry inline tags (&lt;Bold&gt;, &lt;Italic&gt;, &lt;Underline&gt;); text that
        /// does not parse as such is shown as it is.
        /// </summary>
        public static void SetTextBlockText(TextBlock textBlock, string text)
        {
            if (!SetTextBlockInlines(textBlock, text))
                textBlock.Text = text;
        }

        // Shows the inline tags of text in textBlock; false (textBlock untouched) where it carries
        // none that parse.
        private static bool SetTextBlockInlines(TextBlock textBlock, string text)
        {
            if (text != null && text.IndexOf('<') >= 0)
            {
                try
                {
                    Span span = (Span)XamlReader.Parse("<Span xmlns=\"http://schemas.microsoft.com/winfx/2006/xaml/presentation\">" + text + "</Span>");
                    textBlock.Inlines.Clear();
                    textBlock.Inlines.Add(span);
                    return true;
                }
                catch (XamlParseException)
                {
                }
            }
            return false;
        }

        /// <summary>
        /// The control shows its Text in its part, formatted or plain (CGLTextBlock.OnTextChanged).
        /// </summary>
        public static void SetTextBlockText(CGLTextBlock textBlock, string text)
        {
            textBlock.Text = text;
        }

        /// <summary>
        /// Takes the font size from the theme resource CGFontSizeTiny, ...Small, ...Normal or ...Large.
        /// </summary>
        public static void OnCGFontSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as FrameworkElement)?.SetResourceReference(TextElement.FontSizeProperty, "CGFontSize" + e.NewValue);
        }

        public static void SetEmWidth(FrameworkElement element, int value)
        {
            element.Width = value * TextElement.GetFontSize(element);
        }

        #endregion

        #region Dates

        /// <summary>
        /// Which of the regional holidays count, '1' at: 0 Allerheiligen, 1 Buß- und Bettag,
        /// 2 Fronleichnam, 3 Heiligabend, 4 Dreikönig, 5 Mariä Himmelfahrt, 6 Reformationstag,
        /// 7 Rosenmontag, 8 Silvester.
        /// </summary>
        public static string CGHolidays = "000000000";

        /// <summary>
        /// Holiday ranges shown as "Urlaub" in the calendar.
        /// </summary>
        public static List<CalendarDateRange> CGUrlaub;

        public static DateTime StringToDateTime(string date)
        {
            return DateTime.ParseExact(date, "yyyyMMdd", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Gauß's Easter formula for the Gregorian calendar.
        /// </summary>
        public static DateTime Ostersonntag(int year)
        {
            int k = year / 100;
            int m = 15 + (3 * k + 3) / 4 - (8 * k + 13) / 25;
            int s = 2 - (3 * k + 3) / 4;
            int a = year % 19;
            int d = (19 * a + m) % 30;
            int r = (d + a / 11) / 29;
            int og = 21 + d - r;
            int sz = 7 - (year + year / 4 + s) % 7;
            int oe = 7 - (og - sz) % 7;
            // Day og + oe of March; past 31 it runs into April.
            return new DateTime(year, 3, 1).AddDays(og + oe - 1);
        }

        /// <summary>
        /// The last Wednesday before 23 November.
        /// </summary>
        public static DateTime BussUndBettag(int year)
        {
            DateTime d = new DateTime(year, 11, 22);
            return d.AddDays(-(((int)d.DayOfWeek - (int)DayOfWeek.Wednesday + 7) % 7));
        }

        #endregion

        #region Bindings, lists and grids

        public static BindingBase CloneBinding(BindingBase bindingBase)
        {
            Binding binding = (Binding)bindingBase;
            Binding clone = new Binding
            {
                Path = binding.Path, XPath = binding.XPath, Mode = binding.Mode, UpdateSourceTrigger = binding.UpdateSourceTrigger,
                Converter = binding.Converter, ConverterParameter = binding.ConverterParameter, ConverterCulture = binding.ConverterCulture,
                StringFormat = binding.StringFormat, TargetNullValue = binding.TargetNullValue, FallbackValue = binding.FallbackValue,
                NotifyOnValidationError = binding.NotifyOnValidationError, ValidatesOnDataErrors = binding.ValidatesOnDataErrors,
                ValidatesOnExceptions = binding.ValidatesOnExceptions
            };
            // Only one of the three source kinds may be set.
            if (binding.Source != null)
                clone.Source = binding.Source;
            else if (binding.RelativeSource != null)
                clone.RelativeSource = binding.RelativeSource;
            else if (binding.ElementName != null)
                clone.ElementName = binding.ElementName;
            foreach (ValidationRule rule in binding.ValidationRules)
                clone.ValidationRules.Add(rule);
            return clone;
        }

        /// <summary>
        /// The element at index. A grid row (a DynamicObject, whose enumerator stands on column 0
        /// before the first MoveNext) gives the column that the binding path "index" reads, an
        /// empty cell as ""; other enumerables are stepped only that far.
        /// </summary>
        public static object GetFromEnumerable(IEnumerable enumerable, int index)
        {
            object value;
            if (enumerable is DynamicObject row && row.TryGetMember(new TrivialGetMemberBinder(index.ToString()), out value))
                return value ?? "";
            return enumerable.Cast<object>().ElementAt(index);
        }

        /// <summary>
        /// Runs the validation rules of every binding on and below obj (the source is not
        /// updated) and tells whether any of them holds an error.
        /// </summary>
        public static bool HasValidationErrors(object obj)
        {
            bool hasErrors = false;
            if (obj is DependencyObject root)
            {
                foreach (DependencyObject d in GetDescendants(root))
                {
                    LocalValueEnumerator values = d.GetLocalValueEnumerator();
                    while (values.MoveNext())
                        BindingOperations.GetBindingExpressionBase(d, values.Current.Property)?.ValidateWithoutUpdate();
                    hasErrors |= Validation.GetHasError(d);
                }
            }
            return hasErrors;
        }

        /// <summary>
        /// A cell template of factory's element; with backgroundMemberPath it stands in a border
        /// whose background is the row's colour in that member.
        /// </summary>
        public static DataTemplate CreateGridViewColumnTemplate(GridViewColumn column, FrameworkElementFactory factory, string backgroundMemberPath = null)
        {
            DataTemplate template = new DataTemplate();
            if (string.IsNullOrEmpty(backgroundMemberPath))
            {
                template.VisualTree = factory;
            }
            else
            {
                FrameworkElementFactory border = new FrameworkElementFactory(typeof(Border));
                border.SetBinding(Border.BackgroundProperty, new Binding(backgroundMemberPath) { Converter = new CGColorConverter() });
                border.AppendChild(factory);
                template.VisualTree = border;
            }
            template.Seal();
            return template;
        }

        public static void AutoSizeGridViewColumns(ListView listView)
        {
            GridView view = listView.View as GridView;
            if (view != null)
            {
                for (int i = 0; i < view.Columns.Count; i++)
                {
                    if (double.IsNaN(view.Columns[i].Width))
                        ResizeGridViewColumn(listView, i);
                }
            }
        }

        /// <summary>
        /// Fits the column to its content as it is now.
        /// </summary>
        public static void ResizeGridViewColumn(ListView listView, int column)
        {
            GridView view = listView.View as GridView;
            if (view != null && column < view.Columns.Count)
            {
                GridViewColumn c = view.Columns[column];
                c.Width = c.ActualWidth;
                c.Width = double.NaN;
            }
        }

        /// <summary>
        /// Target gets one column per column of source, each bound to its width.
        /// </summary>
        public static void BindColumnDefinitions(Grid source, Grid target)
        {
            target.ColumnDefinitions.Clear();
            foreach (ColumnDefinition definition in source.ColumnDefinitions)
            {
                ColumnDefinition column = new ColumnDefinition();
                column.SetBinding(ColumnDefinition.WidthProperty, new Binding("Width") { Source = definition });
                target.ColumnDefinitions.Add(column);
            }
        }

        // An item's value under path: an XPath for XML nodes, a column index for rows, the shown
        // content for item containers (a ComboBoxItem's ToString carries its type name), the header
        // text for tree items (a header panel holds an image and the text beside it).
        private static string GetItemValue(object item, string path)
        {
            if (item is XmlNode node)
                return (string.IsNullOrEmpty(path) ? node : node.SelectSingleNode(path))?.InnerText;
            if (item is IEnumerable row && !(item is string) && int.TryParse(path, out int column))
                return GetFromEnumerable(row, column)?.ToString();
            if (item is ContentControl container)
                return container.Content?.ToString();
            if (item is TreeViewItem treeItem)
                return treeItem.Header is Panel panel ? panel.Children.OfType<TextBlock>().FirstOrDefault()?.Text : treeItem.Header?.ToString();
            return item?.ToString();
        }

        /// <summary>
        /// Selects the first item whose displayed value is value.
        /// </summary>
        public static void SetItemValue(Selector selector, string value)
        {
            foreach (object item in selector.Items)
            {
                if (GetItemValue(item, selector.DisplayMemberPath) == value)
                {
                    selector.SelectedItem = item;
                    return;
                }
            }
        }

        /// <summary>
        /// Selects the first generated tree item whose value under SelectedValuePath is value.
        /// </summary>
        public static void SetSelectedValue(TreeView treeView, string value)
        {
            SelectTreeViewItem(treeView, treeView.SelectedValuePath, value);
        }

        private static bool SelectTreeViewItem(ItemsControl parent, string path, string value)
        {
            // Containers are generated by layout; the host may select before the tree is laid out.
            parent.UpdateLayout();
            foreach (object item in parent.Items)
            {
                TreeViewItem container = parent.ItemContainerGenerator.ContainerFromItem(item) as TreeViewItem;
                if (container == null)
                    continue;
                if (GetItemValue(item, path) == value)
                {
                    container.IsSelected = true;
                    container.BringIntoView();
                    return true;
                }
                if (SelectTreeViewItem(container, path, value))
                    return true;
            }
            return false;
        }

        public static void ScrollToTop(ListBox listBox)
        {
            GetChildOfType<ScrollViewer>(listBox)?.ScrollToTop();
        }

        public static void SelectAll(TextBox textBox)
        {
            textBox.SelectAll();
        }

        /// <summary>
        /// Edits item (a data item or the insertion row) in column; a null column leaves the
        /// choice of cell to the grid. A refused edit is ignored.
        /// </summary>
        public static void XceedBeginEdit(DataGridControl grid, object item, ColumnBase column)
        {
            try
            {
                // The insertion row is no item of the grid, so the edit begins on the row itself,
                // or on its cell in column.
                if (item is InsertionRow row)
                {
                    Cell cell = row.Cells.FirstOrDefault(c => c.ParentColumn == column);
                    if (cell != null)
                        cell.BeginEdit();
                    else
                        row.BeginEdit();
                    return;
                }
                grid.CurrentItem = item;
                if (column != null)
                    grid.CurrentColumn = column;
                grid.BeginEdit();
            }
            catch (DataGridException)
            {
            }
        }

        #endregion

        #region Input and windows

        [DllImport("user32.dll")]
        private static extern bool GetKeyboardState(byte[] lpKeyState);

        [DllImport("user32.dll")]
        private static extern uint MapVirtualKey(uint uCode, uint uMapType);

        [DllImport("user32.dll")]
        private static extern int ToUnicode(uint wVirtKey, uint wScanCode, byte[] lpKeyState,
                                            [Out, MarshalAs(UnmanagedType.LPWStr, SizeParamIndex = 4)] StringBuilder pwszBuff, int cchBuff, uint wFlags);

        /// <summary>
        /// The character the key gives with the current keyboard state and layout, ' ' for none.
        /// </summary>
        public static char GetCharFromKey(Key key)
        {
            uint virtualKey = (uint)KeyInterop.VirtualKeyFromKey(key);
            byte[] keyboardState = new byte[256];
            GetKeyboardState(keyboardState);
            StringBuilder buffer = new StringBuilder(2);
            return ToUnicode(virtualKey, MapVirtualKey(virtualKey, 0), keyboardState, buffer, buffer.Capacity, 0) == 1 ? buffer[0] : ' ';
        }

        public static bool IsAutoSelect()
        {
            return GetResource("CGAutoSelect") is bool autoSelect && autoSelect;
        }

        /// <summary>
        /// .NET 4.5 and later replace 4.0 under the same version number; 4.5 brought ReflectionContext.
        /// </summary>
        public static bool IsDotNet40()
        {
            return Environment.Version.Major == 4 && Type.GetType("System.Reflection.ReflectionContext", false) == null;
        }

        public static void RaiseKeyDownUpEvents(FrameworkElement element, Key key)
        {
            PresentationSource source = PresentationSource.FromVisual(element);
            element.RaiseEvent(new KeyEventArgs(Keyboard.PrimaryDevice, source, 0, key) { RoutedEvent = Keyboard.KeyDownEvent });
            element.RaiseEvent(new KeyEventArgs(Keyboard.PrimaryDevice, source, 0, key) { RoutedEvent = Keyboard.KeyUpEvent });
        }

        /// <summary>
        /// Widens the caret of the text box within element by factor.
        /// </summary>
        public static void ScaleCaret(FrameworkElement element, double factor)
        {
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(element);
            if (layer == null)
                return;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(layer); i++)
            {
                if (VisualTreeHelper.GetChild(layer, i) is Adorner adorner && adorner.GetType().Name == "CaretElement" && IsEqualOrChild(element, adorner.AdornedElement))
                    adorner.RenderTransform = new ScaleTransform(factor, 1);
            }
        }

        public static DispatcherPriority CGDispatcherPriority
        {
            get { return DispatcherPriority.Background; }
        }

        public static void AllFieldsReadOnly(Window window, bool value)
        {
            foreach (DependencyObject d in GetDescendants(window))
            {
                if (d is TextBoxBase textBox)
                    textBox.IsReadOnly = value;
                else if (d is ComboBox || d is CheckBox || d is RadioButton || d is DatePicker)
                    ((UIElement)d).IsEnabled = !value;
            }
        }

        public static void ClearUndo(Window window)
        {
            foreach (TextBoxBase textBox in GetDescendants(window).OfType<TextBoxBase>())
            {
                // Switching undo off empties its stack.
                if (textBox.IsUndoEnabled)
                {
                    textBox.IsUndoEnabled = false;
                    textBox.IsUndoEnabled = true;
                }
            }
        }

        /// <summary>
        /// Lets the queued work down to Render priority run (force: down to Background, which
        /// includes pending selection notifications) before it returns.
        /// </summary>
        public static void Refresh(Window window, bool force)
        {
            window.Dispatcher.Invoke(force ? DispatcherPriority.Background : DispatcherPriority.Render, new Action(delegate { }));
        }

        public static bool GetIsFullScreen(Window window)
        {
            return window.WindowStyle == WindowStyle.None && window.WindowState == WindowState.Maximized;
        }

        public static void SetIsFullScreen(Window window, bool value)
        {
            window.WindowStyle = value ? WindowStyle.None : WindowStyle.SingleBorderWindow;
            window.WindowState = value ? WindowState.Maximized : WindowState.Normal;
        }

        /// <summary>
        /// Removes all tablet devices from WPF's stylus input, as Microsoft documents for
        /// applications that must not use it.
        /// </summary>
        public static void DisableWPFTabletSupport()
        {
            TabletDeviceCollection devices = Tablet.TabletDevices;
            if (devices.Count > 0)
            {
                object stylusLogic = typeof(InputManager).InvokeMember("StylusLogic", BindingFlags.GetProperty | BindingFlags.Instance | BindingFlags.NonPublic,
                                                                       null, InputManager.Current, null);
                if (stylusLogic != null)
                {
                    while (devices.Count > 0)
                    {
                        stylusLogic.GetType().InvokeMember("OnTabletRemoved", BindingFlags.InvokeMethod | BindingFlags.Instance | BindingFlags.NonPublic,
                                                           null, stylusLogic, new object[] { (uint)0 });
                    }
                }
            }
        }

        /// <summary>
        /// Text whose UTF-8 bytes were read in the ANSI code page gets its characters back; other
        /// text is returned unchanged.
        /// </summary>
        public static string UndoEncodingMistake(string s)
        {
            try
            {
                return new UTF8Encoding(false, true).GetString(Encoding.Default.GetBytes(s));
            }
            catch (DecoderFallbackException)
            {
                return s;
            }
        }

        public static Size GetDesiredSizeWithoutMargin(UIElement element)
        {
            Size size = element.DesiredSize;
            if (element is FrameworkElement fe)
            {
                Thickness m = fe.Margin;
                size = new Size(Math.Max(0, size.Width - m.Left - m.Right), Math.Max(0, size.Height - m.Top - m.Bottom));
            }
            return size;
        }

        #endregion

        #region Browser

        public static string GetCefRootCachePath()
        {
            return System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "allebex", "Cef");
        }

        /// <summary>
        /// Once per process; each browser keeps its cache below the root cache path.
        /// </summary>
        public static void InitCefSharp()
        {
            if (!Cef.IsInitialized)
                Cef.Initialize(new CefSettings { RootCachePath = GetCefRootCachePath() });
        }

        public static void DeInitCefSharp()
        {
            if (Cef.IsInitialized)
                Cef.Shutdown();
        }

        public static void SetCefBrowserCachePath(ChromiumWebBrowser browser, string path)
        {
            browser.RequestContext = new RequestContext(new RequestContextSettings { CachePath = path });
        }

        public static void CefEvaluateScript(ChromiumWebBrowser browser, string script)
        {
            browser.ExecuteScriptAsync(script);
        }

        #endregion
    }
}
