/*
 * A TextBlock whose Text is produced by CGData.Convert from its Data and TextClass values. A
 * change to either property reruns the conversion, and both properties share their identifiers
 * with CGData.
 */
using System.Windows;

namespace allebex {

  public class CGDataBlock : System.Windows.Controls.TextBlock {

    public static readonly System.Windows.DependencyProperty DataProperty;
    public static readonly System.Windows.DependencyProperty TextClassProperty;

    public string Data {
      get { return (string)this.GetValue(DataProperty); }
      set { this.SetValue(DataProperty, value); }
    }

    public CGTextClass TextClass {
      get { return (CGTextClass)this.GetValue(TextClassProperty); }
      set { this.SetValue(TextClassProperty, value); }
    }

    static CGDataBlock() {
      // AddOwner reuses CGData's property identifiers for this type and attaches the change
      // callback for this owner.
      DataProperty = CGData.DataProperty.AddOwner(typeof(CGDataBlock), new PropertyMetadata(OnDataOrTextClassChanged));
      TextClassProperty = CGData.TextClassProperty.AddOwner(typeof(CGDataBlock), new PropertyMetadata(OnDataOrTextClassChanged));

      DefaultStyleKeyProperty.OverrideMetadata(typeof(CGDataBlock),
              new FrameworkPropertyMetadata(typeof(CGDataBlock)));
    }

    private static void OnDataOrTextClassChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) {
      var element = (CGDataBlock)d;
      // Both values are read when the callback runs, so setting one property converts using
      // whatever the other currently holds.
      element.Text = CGData.Convert(element.TextClass, element.Data);
    }

    public CGDataBlock() {
    }


  }


}
