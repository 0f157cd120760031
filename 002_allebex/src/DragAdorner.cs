/*
 * Draws a drag preview as the adorner's only visual child and moves it with a render transform.
 * The constructor takes the dragged element's size and its offset inside the adorned element.
 * Start adds the adorner to the layer and listens to the window's drag-over events, each event
 * moves the preview by the mouse's distance from the start point, and Stop undoes both.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;

namespace allebex
{
    /// <summary>
    /// The drag preview: a picture of the dragged element on the adorner layer of the element it
    /// is dragged from, following the mouse while a DragDrop runs between Start and Stop.
    /// </summary>
    public class DragAdorner : Adorner
    {
        private readonly Rectangle m_Preview;
        private readonly Point m_Origin;
        private readonly Point m_StartPoint;
        private Vector m_Offset;
        private AdornerLayer m_Layer;
        private Window m_Window;

        /// <summary>
        /// startPoint is in screen coordinates, as CGDragDrop.DragStartPoint holds it.
        /// </summary>
        public DragAdorner(UIElement adornedElement, UIElement dragElement, bool useVisualBrush, double opacity, Point startPoint)
            : base(adornedElement)
        {
            m_Preview = new Rectangle
            {
                Width = dragElement.RenderSize.Width,
                Height = dragElement.RenderSize.Height,
                Opacity = opacity,
                Fill = useVisualBrush ? new VisualBrush(dragElement) : SystemColors.HighlightBrush
            };
            m_Origin = dragElement.TranslatePoint(new Point(0, 0), adornedElement);
            m_StartPoint = adornedElement.PointFromScreen(startPoint);
            // Keeps the preview out of hit testing, so drag-over and drop events reach the
            // elements under the mouse, not the preview.
            IsHitTestVisible = false;
            AddVisualChild(m_Preview);
        }

        public void Start()
        {
            m_Layer = AdornerLayer.GetAdornerLayer(AdornedElement);
            if (m_Layer != null)
                m_Layer.Add(this);
            m_Window = Window.GetWindow(AdornedElement);
            if (m_Window != null)
                m_Window.AddHandler(DragDrop.PreviewDragOverEvent, new DragEventHandler(OnPreviewDragOver), true);
        }

        public void Stop()
        {
            if (m_Window != null)
                m_Window.RemoveHandler(DragDrop.PreviewDragOverEvent, new DragEventHandler(OnPreviewDragOver));
            if (m_Layer != null)
                m_Layer.Remove(this);
        }

        private void OnPreviewDragOver(object sender, DragEventArgs e)
        {
            // E.g. start point (10, 10) and mouse at (40, 25) give an offset of (30, 15).
            m_Offset = e.GetPosition(AdornedElement) - m_StartPoint;
            if (m_Layer != null)
                m_Layer.Update(AdornedElement);
        }

        #region Adorner
        protected override int VisualChildrenCount
        {
            get { return 1; }
        }

        protected override Visual GetVisualChild(int index)
        {
            return m_Preview;
        }

        protected override Size MeasureOverride(Size constraint)
        {
            m_Preview.Measure(constraint);
            return m_Preview.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            m_Preview.Arrange(new Rect(m_Preview.DesiredSize));
            return finalSize;
        }

        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            GeneralTransformGroup group = new GeneralTransformGroup();
            group.Children.Add(base.GetDesiredTransform(transform));
            // The preview's position is the dragged element's origin plus the mouse offset: origin
            // (50, 20) and offset (30, 15) place it at (80, 35).
            group.Children.Add(new TranslateTransform(m_Origin.X + m_Offset.X, m_Origin.Y + m_Offset.Y));
            return group;
        }
        #endregion
    }
}
