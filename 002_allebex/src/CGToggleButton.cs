/*
 * A toggle button that hands its content work to a CGButtonContent helper created for each
 * instance. It takes its properties and its click event from that helper through AddOwner. The
 * order is fixed: the constructor creates the helper, and OnInitialized calls its Initialize
 * before hooking IsEnabledChanged, whose changes are then forwarded to the helper. Each click
 * raises CGButtonClicked carrying the ButtonClass, unless the class is None. LockToggle stops the
 * checked state from flipping but does not stop the click.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Animation;
using System.Windows.Media.Effects;

namespace allebex
{
    /***********************************************************************************************/
    /*** Class CGToggleButton: *********************************************************************/
    /***********************************************************************************************/
    public class CGToggleButton : ToggleButton
    {
        /// <summary>
        /// Created in the constructor, so it exists before OnInitialized or any IsEnabled change
        /// reaches it.
        /// </summary>
        private CGButtonContent m_Content;

        #region Events
        /// <summary>
        /// Stores handlers in the element's routed-event store rather than in a delegate field, so
        /// they are reached by RaiseEvent with CGButtonClickedEvent.
        /// </summary>
        public event CGButtonClickedEventHandler CGButtonClicked
        {
            add { AddHandler(CGToggleButton.CGButtonClickedEvent, value); }
            remove { RemoveHandler(CGToggleButton.CGButtonClickedEvent, value); }
        }
        #endregion

        #region Properties and associated event handlers:
        public static readonly DependencyProperty LockToggleProperty;
        public static readonly DependencyProperty ButtonClassProperty;
        public static readonly DependencyProperty TextProperty;
        public static readonly DependencyProperty Text2Property;
        public static readonly DependencyProperty ImageProperty;
        public static readonly DependencyProperty ModuleProperty;
        public static readonly DependencyProperty OrientationProperty;
        public static readonly RoutedEvent CGButtonClickedEvent;


        static CGToggleButton()
        {
            // Defaults to false, so a button toggles normally unless it is locked.
            LockToggleProperty = DependencyProperty.Register("LockToggle",
                                                             typeof(bool), typeof(CGToggleButton),
                                                             new UIPropertyMetadata(false));

            // AddOwner reuses CGButtonContent's identifiers and their registered metadata, so
            // defaults and change callbacks declared there apply to this button too.
            ButtonClassProperty = CGButtonContent.ButtonClassProperty.AddOwner(typeof(CGToggleButton));
            TextProperty = CGButtonContent.TextProperty.AddOwner(typeof(CGToggleButton));
            Text2Property = CGButtonContent.Text2Property.AddOwner(typeof(CGToggleButton));
            ImageProperty = CGButtonContent.ImageProperty.AddOwner(typeof(CGToggleButton));
            ModuleProperty = CGButtonContent.ModuleProperty.AddOwner(typeof(CGToggleButton));
            OrientationProperty = CGButtonContent.OrientationProperty.AddOwner(typeof(CGToggleButton));

            // Shares the same RoutedEvent identity, so a handler registered for
            // CGButtonContent.CGButtonClickedEvent also receives this button's clicks.
            CGButtonClickedEvent = CGButtonContent.CGButtonClickedEvent.AddOwner(typeof(CGToggleButton));

            DefaultStyleKeyProperty.OverrideMetadata(typeof(CGToggleButton), new FrameworkPropertyMetadata(typeof(CGToggleButton)));
        }

        public bool LockToggle
        {
            get { return (bool)GetValue(LockToggleProperty); }
            set { SetValue(LockToggleProperty, value); }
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
        #endregion

        public CGToggleButton()
        {
            m_Content = new CGButtonContent(this);
        }

        /// <summary>
        /// Runs after EndInit, so properties set in markup are in place when the helper
        /// initializes. IsEnabled changes made before this point are not forwarded.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            m_Content.Initialize();

            IsEnabledChanged += new DependencyPropertyChangedEventHandler(OnIsEnabledChanged);
        }

        /// <summary>
        /// ToggleButton's OnClick toggles first and then raises Click, so CGButtonClicked is raised
        /// after both.
        /// </summary>
        protected override void OnClick()
        {
            base.OnClick();

            // With ButtonClass set to None, no CGButtonClicked event is raised, but Click still
            // was.
            if (ButtonClass != CGButtonClass.None)
            {
                //define the event arguments...
                CGButtonClickedEventArgs eventArgs = new CGButtonClickedEventArgs(ButtonClass);

                //...raise the event...
                this.RaiseEvent(eventArgs);
            }
        }

        private void OnIsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            m_Content.IsEnabledChanged();
        }

        /// <summary>
        /// With LockToggle true, a click leaves IsChecked unchanged. For example, when IsChecked is
        /// false it stays false, yet OnClick still raises Click and CGButtonClicked, because it
        /// does not check LockToggle.
        /// </summary>
        protected override void OnToggle()
        {
            if (!LockToggle)
            {
                base.OnToggle();
            }
        }
    }
}
