/*
 * Extends the WPF Button with the CG properties and a CGButtonClicked routed event, taking most of
 * them over from CGButtonContent so that both classes share the same property and event objects. A
 * CGButtonContent built in the constructor with this button is initialized in OnInitialized and is
 * told of each later IsEnabled change. BlinkMode, the one property registered here, drives an
 * Opacity animation, and after the normal Click a click is reported again as CGButtonClicked with
 * the button's class.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace allebex
{
    /***********************************************************************************************/
    /*** Class CGButton: ***************************************************************************/
    /***********************************************************************************************/
    public class CGButton : Button
    {
        /// <summary>
        /// Created in the constructor, so it already exists when OnInitialized and the IsEnabled
        /// handler call it.
        /// </summary>
        private CGButtonContent m_Content;

        #region Events
        /// <summary>
        /// Wraps AddHandler and RemoveHandler for the shared CGButtonClickedEvent, so handlers are
        /// stored as routed handlers on the element and no delegate field holds them.
        /// </summary>
        public event CGButtonClickedEventHandler CGButtonClicked
        {
            add { AddHandler(CGButton.CGButtonClickedEvent, value); }
            remove { RemoveHandler(CGButton.CGButtonClickedEvent, value); }
        }
        #endregion

        #region Properties and associated event handlers:
        public static readonly DependencyProperty ButtonClassProperty;
        public static readonly DependencyProperty TextProperty;
        public static readonly DependencyProperty Text2Property;
        public static readonly DependencyProperty ImageProperty;
        public static readonly DependencyProperty ModuleProperty;
        public static readonly DependencyProperty OrientationProperty;
        public static readonly DependencyProperty BlinkModeProperty;
        /// <summary>
        /// The same routed event as CGButtonContent's and CGToggleButton's, so a handler added
        /// for any of them receives the clicks of all these buttons.
        /// </summary>
        public static readonly RoutedEvent CGButtonClickedEvent;

        static CGButton()
        {
            // AddOwner returns the same DependencyProperty objects, so ButtonClassProperty ==
            // CGButtonContent.ButtonClassProperty and the defaults are the ones registered there.
            ButtonClassProperty = CGButtonContent.ButtonClassProperty.AddOwner(typeof(CGButton));
            TextProperty = CGButtonContent.TextProperty.AddOwner(typeof(CGButton));
            Text2Property = CGButtonContent.Text2Property.AddOwner(typeof(CGButton));
            ImageProperty = CGButtonContent.ImageProperty.AddOwner(typeof(CGButton));
            ModuleProperty = CGButtonContent.ModuleProperty.AddOwner(typeof(CGButton));
            OrientationProperty = CGButtonContent.OrientationProperty.AddOwner(typeof(CGButton));
            // The default is Show, and the callback runs only when the value changes, so a new
            // button keeps its own Opacity until BlinkMode is first set to something other than
            // Show.
            BlinkModeProperty = DependencyProperty.Register("BlinkMode", typeof(CGBlinkMode), typeof(CGButton), new UIPropertyMetadata(CGBlinkMode.Show, OnBlinkModeChanged));
            CGButtonClickedEvent = CGButtonContent.CGButtonClickedEvent.AddOwner(typeof(CGButton));
        }

        public CGButtonClass ButtonClass
        {
            get { return (CGButtonClass)GetValue(ButtonClassProperty); }
            set { SetValue(ButtonClassProperty, value); }
        }
        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }
        public string Text2
        {
            get { return (string)GetValue(Text2Property); }
            set { SetValue(Text2Property, value); }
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
        public Orientation Orientation
        {
            get { return (Orientation)GetValue(OrientationProperty); }
            set { SetValue(OrientationProperty, value); }
        }
        public CGBlinkMode BlinkMode
        {
            get { return (CGBlinkMode)GetValue(BlinkModeProperty); }
            set { SetValue(BlinkModeProperty, value); }
        }

        /// <summary>
        /// Show and Hide hold the button steadily shown or hidden; Blink alternates between them.
        /// </summary>
        private static void OnBlinkModeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            CGButton button = (CGButton)d;
            switch ((CGBlinkMode)e.NewValue)
            {
                case CGBlinkMode.Blink:
                    // Opacity runs from 1 to 0 in 0.5 s and back again, so one full blink lasts 1
                    // s and repeats until the mode changes.
                    button.BeginAnimation(OpacityProperty, new DoubleAnimation(1, 0, TimeSpan.FromSeconds(0.5)) { AutoReverse = true, RepeatBehavior = RepeatBehavior.Forever });
                    break;
                default:
                    // The animation must be removed first because an active animation overrides
                    // the local value; without this step the Opacity set next would not show while
                    // a blink runs.
                    button.BeginAnimation(OpacityProperty, null);
                    // Hide sets Opacity to 0, which keeps the button in layout and still able to
                    // take clicks; Show sets it to 1.
                    button.Opacity = (CGBlinkMode)e.NewValue == CGBlinkMode.Hide ? 0 : 1;
                    break;
            }
        }
        #endregion

        public CGButton()
        {
            m_Content = new CGButtonContent(this);
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            // Runs after base.OnInitialized has raised Initialized, so Initialized handlers see
            // m_Content before its Initialize has run.
            m_Content.Initialize();
            // OnInitialized runs once per element, so this handler is attached only once.
            IsEnabledChanged += new DependencyPropertyChangedEventHandler(OnIsEnabledChanged);
        }

        /// <summary>
        /// Click is raised first; a button whose class is None raises no CGButtonClicked.
        /// </summary>
        protected override void OnClick()
        {
            // base.OnClick raises Click and executes any Command, so both happen before
            // CGButtonClicked.
            base.OnClick();

            if (ButtonClass != CGButtonClass.None)
            {
                this.RaiseEvent(new CGButtonClickedEventArgs(ButtonClass));
            }
        }

        private void OnIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            m_Content.IsEnabledChanged();
        }
    }
}
