using System;
using System.Windows;
using System.Windows.Controls;

namespace allebex
{
    /// <summary>
    /// A button with a small second button in its template (PART_XButton); a click on that one
    /// raises CGXButtonClicked instead of Click.
    /// </summary>
    public class CGXButton : Button
    {
        private CGButtonContent m_Content;

        public event RoutedEventHandler CGXButtonClicked;

        public static readonly DependencyProperty TextProperty = CGButtonContent.TextProperty.AddOwner(typeof(CGXButton));
        public static readonly DependencyProperty ImageProperty = CGButtonContent.ImageProperty.AddOwner(typeof(CGXButton));
        public static readonly DependencyProperty ModuleProperty = CGButtonContent.ModuleProperty.AddOwner(typeof(CGXButton));

        static CGXButton()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(CGXButton), new FrameworkPropertyMetadata(typeof(CGXButton)));
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        public string Image
        {
            get { return (string)GetValue(ImageProperty); }
            set { SetValue(ImageProperty, value); }
        }
        public string Module
        {
            get { return (string)GetValue(ModuleProperty); }
            set { SetValue(ModuleProperty, value); }
        }

        public CGXButton()
        {
            m_Content = new CGButtonContent(this);
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            m_Content.Initialize();
            IsEnabledChanged += (s, a) => m_Content.IsEnabledChanged();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            Button x = GetTemplateChild("PART_XButton") as Button;
            if (x != null)
                x.Click += OnXButtonClick;
        }

        /// <summary>
        /// Marked handled, so the click does not bubble on as this button's own Click.
        /// </summary>
        private void OnXButtonClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            CGXButtonClicked?.Invoke(this, e);
        }
    }
}
