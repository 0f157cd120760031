// Stand-in for Xceed.Wpf.Toolkit (Extended WPF Toolkit): CheckComboBox, a multi-selection WPF ListBox
// whose Text joins the selected items with Delimiter.
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Xceed.Wpf.Toolkit
{
    public class CheckComboBox : ListBox
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(CheckComboBox));

        public CheckComboBox()
        {
            SelectionMode = SelectionMode.Multiple;
        }

        public string Delimiter { get; set; } = ",";
        public string Text { get { return (string)GetValue(TextProperty); } set { SetValue(TextProperty, value); } }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            UpdateText();
        }

        protected virtual void UpdateText()
        {
            // This stub joins each selected item's ToString and ignores DisplayMemberPath, while
            // the toolkit joins each item's display value.
            SetCurrentValue(TextProperty, string.Join(Delimiter, SelectedItems.Cast<object>()));
        }
    }
}
