using System.ComponentModel;
using System.Windows;
using System.Windows.Data;

namespace allebex
{
    public class CGGridViewCGButtonColumn : CGGridViewColumn
    {
        public CGGridViewCGButtonColumn()
        { }

        /// <summary>
        /// static dependency property definitions.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(CGGridViewCGButtonColumn));
        public static readonly DependencyProperty Text2Property = DependencyProperty.Register("Text2", typeof(string), typeof(CGGridViewCGButtonColumn));
        public static readonly DependencyProperty ModuleProperty = DependencyProperty.Register("Module", typeof(string), typeof(CGGridViewCGButtonColumn));
        public static readonly DependencyProperty ImageProperty = DependencyProperty.Register("Image", typeof(string), typeof(CGGridViewCGButtonColumn));
        /// <summary>
        /// No metadata is given, so BindImage defaults to false, which means the fixed Image path
        /// is used.
        /// </summary>
        public static readonly DependencyProperty BindImageProperty = DependencyProperty.Register("BindImage", typeof(bool), typeof(CGGridViewCGButtonColumn));

        /// <summary>
        /// this property defines the text of the CGButton widget.
        /// The text will be displayed if property Image is not or not correctly set.
        /// </summary>
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        /// <summary>
        /// this property defines a small text line above text, typically for additional tasks.
        /// </summary>
        public string Text2
        {
            get { return (string)GetValue(Text2Property); }
            set { SetValue(Text2Property, value); }
        }

        /// <summary>
        /// when this property is set, the CGButton widget will show only if the binding differs from module
        /// </summary>
        public string Module
        {
            get { return (string)GetValue(ModuleProperty); }
            set { SetValue(ModuleProperty, value); }
        }

        /// <summary>
        /// this property defines the path to the image, if one needs to display an image on the CGButton widget.
        /// The path is searched in current application and common resources.
        /// </summary>
        public string Image
        {
            get { return (string)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }

        /// <summary>
        /// when this property is set, the CGButton widget will read a path to the image from the binding.
        /// If this property is set, the Image property will not be interpreted, 
        /// because Image property is can not use the binding properly.
        /// </summary>
        public bool BindImage
        {
            get { return (bool)GetValue(BindImageProperty); }
            set { SetValue(BindImageProperty, value); }
        }

        /// <summary>
        /// insert CGButton widget to xceed grid view column cell template.
        /// </summary>
        protected override void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            // The template is built only when DisplayMemberBinding changes, so Text, Text2,
            // Module, Image and BindImage must already be set at that moment. Changing them later
            // does not alter a template that has already been built.
            if (e.PropertyName == "DisplayMemberBinding")
            {
                BindingBase itemsTextBinding = DisplayMemberBinding;
                if (itemsTextBinding != null)
                {
                    // build control
                    var factory = new FrameworkElementFactory(typeof(CGButton));
                    factory.SetValue(CGButton.MarginProperty, new Thickness(6, 0, 6, 0));
                    factory.SetValue(CGButton.MinWidthProperty, 0d);
                    factory.SetValue(CGButton.MinHeightProperty, 0d); // don't use 'MS minheight formula'
                    factory.SetValue(CGButton.HorizontalAlignmentProperty, HorizontalAlignment.Center);
                    factory.SetValue(CGButton.VerticalAlignmentProperty, VerticalAlignment.Center);

                    // check for text
                    string text = this.Text;
                    // Empty or null values are not applied, so the button keeps its own default
                    // for these properties.
                    if (!string.IsNullOrEmpty(text))
                        factory.SetValue(CGButton.TextProperty, text);

                    // check for text2
                    string text2 = this.Text2;
                    if (!string.IsNullOrEmpty(text2))
                        factory.SetValue(CGButton.Text2Property, text2);

                    // check for module
                    string module = this.Module;
                    if (!string.IsNullOrEmpty(module))
                        factory.SetValue(CGButton.ModuleProperty, module);

                    // set image, we have two options
                    // 1. take a bound to an image path (BindImageProperty=true)
                    // 2. take always the same image path (Image=path/to/image.ext)
                    // additionally we hide to CGButton if we have an empty image path or a module that doesn't match 
                    if (BindImage)
                        factory.SetBinding(CGButton.ImageProperty, itemsTextBinding);
                    else
                    {
                        string image = this.Image;
                        if (!string.IsNullOrEmpty(image))
                            factory.SetValue(CGButton.ImageProperty, image);
                        (itemsTextBinding as Binding).Converter = new CGStringToVisibiltyConverter();
                        // The converter maps the row value to Visibility, so a row whose value is
                        // empty hides the fixed-image button. The converter is set on the column's
                        // binding object itself.
                        factory.SetBinding(CGButton.VisibilityProperty, itemsTextBinding);
                    }

                    // apply control
                    CellTemplate = CGHelper.CreateGridViewColumnTemplate(this, factory, null);
                    // Clearing the binding raises this handler again with a null binding, which
                    // skips the build and reaches the base class. The built CellTemplate is kept
                    // and the row value reaches the button only through the bindings set above.
                    DisplayMemberBinding = null;
                    // Returning here keeps the base class from handling this binding change, since
                    // the binding has just been moved into the template.
                    return;
                }
            }
            // All other property changes go to the base class unchanged.
            base.OnPropertyChanged(e);
        }
    }
}
