/*
 * Draws eight resize handles over a frame control on an album page and turns drags on them into
 * resizes of the frame and its image. The constructor puts the handles on one canvas, which is the
 * adorner's only visual child. It also gives all the handles one shared rotation, bound through
 * this adorner's angle property to the frame's own rotation angle. Pressing a handle snapshots the
 * frame rectangle and the image viewbox; each mouse move rebuilds a simulated frame from that
 * snapshot, moves the chosen handle by the total pointer travel, lets the album adjust the result
 * and applies it. Handle positions are recomputed whenever the frame reports a change or its angle
 * changes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Media.Effects;
using log4net;

namespace TelriTia
{
    public class ResizingAdorner : Adorner
    {
        /// <summary>
        /// Null when the adorned element is not a UCCadrePageAlbum; the mouse handlers and
        /// ArrangeOverride dereference it without a check, so they assume such an element.
        /// </summary>
        public UCCadrePageAlbum Cadre
        {
            get
            {
                if (this.AdornedElement != null && this.AdornedElement is UCCadrePageAlbum)
                    return this.AdornedElement as UCCadrePageAlbum;
                return null;
            }
        }

        /// <summary>
        /// Page against which pointer positions are measured and whose size goes into the simulated
        /// frame; it has to be set before a handle is dragged.
        /// </summary>
        private UCPageAlbum _page = null;

        public UCPageAlbum Page
        {
            get { return _page; }
            set { _page = value; }
        }

        #region RENDER PROPERTIES

        /// <summary>
        /// Fed one-way from the frame's AngleRotationCadre by the constructor's binding, and itself
        /// the source of the handles' shared rotation; its callback re-arranges the handles.
        /// </summary>
        public static DependencyProperty AngleRotationCadreProperty =
    DependencyProperty.Register("AngleRotationCadre", typeof(double), typeof(ResizingAdorner),
    new PropertyMetadata(0.0, new PropertyChangedCallback(OnAngleRotationCadreChanged)));

        public double AngleRotationCadre
        {
            get { return (double)GetValue(AngleRotationCadreProperty); }
            set
            {
                // A local SetValue on this property replaces the one-way binding to the frame's
                // angle, after which frame rotations no longer reach the handles.
                if (!this.GetValue(AngleRotationCadreProperty).Equals(value))
                {
                    this.SetValue(AngleRotationCadreProperty, value);
                }

            }
        }

        /// <summary>
        /// Copy of the latest angle, written by the change callback.
        /// </summary>
        private double _angle;

        public double Angle
        {
            get { return _angle; }
            set { _angle = value; }
        }


        /// <summary>
        /// Pointer positions in Page coordinates; firstPoint is fixed at mouse down and each move
        /// measures from it, not from the previous move.
        /// </summary>
        private Point lastPoint = new Point(0.0, 0.0);
        private Point firstPoint = new Point(0.0, 0.0);

        /// <summary>
        /// Frame rectangle and viewbox captured at mouse down; every move starts its simulation
        /// from these, and mouse up resets them to empty rectangles.
        /// </summary>
        private Rect initCadre;
        private Rect initViewbox;
        #endregion

        #region UICONTROLS PROPERTIES

        // Controles à placer sur le "Handle"

        Canvas canvas;

        Thumb topLeft, topRight, bottomLeft, bottomRight, top, bottom, left, right;
        /// <summary>
        /// Handle being dragged; null means no drag is in progress and moves are ignored.
        /// </summary>
        Thumb clickedThumb;

        /// <summary>
        /// Holds only the canvas; the handles are children of the canvas, not of the adorner.
        /// </summary>
        VisualCollection visualChildren;

        #endregion

        #region STATIC OPERATIONS

        static ResizingAdorner()
        {
        }

        #endregion
        #region CONSTRUCTOR

        public ResizingAdorner(UIElement adornedElement)
            : base(adornedElement)
        {

            
            // Handles are re-arranged when the frame reports a change; nothing is subscribed when
            // the adorned element is not a frame.
            if (this.Cadre != null)
            {
                this.Cadre.CadreChanged += new RoutedEventHandler(Cadre_CadreChanged);


            }

            // Pins the adorned element to the frame's size before any handle exists.
            EnforceSize(adornedElement as FrameworkElement);

            canvas = new Canvas();
            visualChildren = new VisualCollection(this);

            visualChildren.Add(canvas);

            // Each call creates one handle with a cursor matching its edge or diagonal and wires
            // its mouse handlers.
            BuildAdornerCorner(ref left, Cursors.SizeWE);
            BuildAdornerCorner(ref topLeft, Cursors.SizeNWSE);
            BuildAdornerCorner(ref top, Cursors.SizeNS);
            BuildAdornerCorner(ref topRight, Cursors.SizeNESW);
            BuildAdornerCorner(ref bottomLeft, Cursors.SizeNESW);
            BuildAdornerCorner(ref bottom, Cursors.SizeNS);
            BuildAdornerCorner(ref bottomRight, Cursors.SizeNWSE);
            BuildAdornerCorner(ref right, Cursors.SizeWE);

            // Two-step chain: the frame angle feeds this adorner's property, which feeds one
            // RotateTransform shared by all handles, so a frame rotation turns every handle at
            // once.
            Binding binding = new Binding("AngleRotationCadre");
            binding.Source = this.Cadre;
            binding.Mode = BindingMode.OneWay;
            BindingOperations.SetBinding(this,
                 ResizingAdorner.AngleRotationCadreProperty,
                 binding as BindingBase);


            Binding bindingThumb = new Binding("AngleRotationCadre");
            bindingThumb.Source = this;
            bindingThumb.Mode = BindingMode.OneWay;
            RotateTransform rotTransform = new RotateTransform(0);

            BindingOperations.SetBinding(rotTransform,
                 RotateTransform.AngleProperty,
                 bindingThumb as BindingBase);

            // Origin (0.5, 0.5) spins each handle about its own centre, so rotation does not shift
            // it off the point it is arranged on.
            foreach (System.Windows.Media.Visual child in canvas.Children)
            {
                Thumb thumb = child as Thumb;
                thumb.RenderTransformOrigin = new Point(0.5, 0.5);
                thumb.RenderTransform = rotTransform;
            }

        }


        void MiddleHandleDragLeave(object sender, DragEventArgs e)
        {
            this.Cadre.Normalize();
            initCadre = new Rect();
            initViewbox = new Rect();
            clickedThumb = null;
        }

        void MiddleHandleDragEnter(object sender, DragEventArgs e)
        {
            Point p = Mouse.GetPosition(this.Page);
            firstPoint = lastPoint = p;

            this.Cadre.StartResize(p.X, p.Y);

            initCadre = new Rect(Cadre.PosXCadre, this.Cadre.PosYCadre, this.Cadre.LargeurCadre, this.Cadre.HauteurCadre);
            initViewbox = new Rect(this.Cadre.ViewBoxPixel.TopLeft, this.Cadre.ViewBoxPixel.Size);
        }

        #endregion

        #region EVENT HANDLING
        void thumb_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Starts a drag: remembers the handle, fixes the start point and tells the frame a
            // resize begins there before snapshotting its rectangle and viewbox, the state every
            // following move recomputes from.
            clickedThumb = sender as Thumb;


            Point p = e.GetPosition(this.Page);
            firstPoint = lastPoint = p;

            this.Cadre.StartResize(p.X, p.Y);
            initCadre = new Rect(Cadre.PosXCadre, this.Cadre.PosYCadre, this.Cadre.LargeurCadre, this.Cadre.HauteurCadre);
            initViewbox = new Rect(this.Cadre.ViewBoxPixel.TopLeft, this.Cadre.ViewBoxPixel.Size);

        }

        void thumb_MouseMove(object sender, MouseEventArgs e)
        {

            // A move counts only while the left button alone is down and a handle was pressed;
            // anything else leaves the frame untouched.
            if (e.MiddleButton == MouseButtonState.Pressed || e.RightButton == MouseButtonState.Pressed ||
                e.LeftButton != MouseButtonState.Pressed || clickedThumb == null)
            {
                return;
            }
            else
            {
                // Delta is the total travel since mouse down: pressing at (100, 50) and moving to
                // (112, 47) passes (12, -3), however many moves came between.
                lastPoint = e.GetPosition(this.Page);
                HandleThumb_move(clickedThumb, lastPoint.X - firstPoint.X, lastPoint.Y - firstPoint.Y);

            }
        }

        /// <summary>
        /// Ends a drag: lets the album finish the move, normalizes the frame, and clears the
        /// snapshot and handle so later moves are ignored.
        /// </summary>
        void thumb_MouseUp(object sender, MouseButtonEventArgs e)
        {
            this.Cadre.Album.TargetMoveEnd();
            this.Cadre.Normalize();
            initCadre = new Rect();
            initViewbox = new Rect();
            clickedThumb = null;
        }

        void Cadre_CadreChanged(object sender, RoutedEventArgs e)
        {
            // Calls ArrangeOverride directly to put the handles on the frame's new corners.
            ArrangeOverride(new Size(this.Cadre.Width, this.Cadre.Height));
        }

        #endregion

        #region RESIZING OPERATIONS

        /// <summary>
        /// Builds a frame from the mouse-down snapshot plus the frame's current angles, scale, zoom
        /// and the page size, and asks it for the shape after moving the hit handle by the given
        /// delta. The album can then change that target before the frame's rectangle, viewbox, zoom
        /// and image scale are set from it.
        /// </summary>
        private void HandleThumb_move(Thumb hitThumb, double deltaXGlobal, double deltaYGlobal)
        {
            FrameworkElement adornedElement = AdornedElement as FrameworkElement;
            if (adornedElement == null || hitThumb == null) return;

            // Stays None only if the thumb is none of the eight handles.
            ResizingThumb resizing = ResizingThumb.None;

            if (hitThumb == topLeft)
                resizing = ResizingThumb.TopLeft;
            if (hitThumb == topRight)
                resizing = ResizingThumb.TopRight;
            if (hitThumb == bottomLeft)
                resizing = ResizingThumb.BottomLeft;
            if (hitThumb == bottomRight)
                resizing = ResizingThumb.BottomRight;
            if (hitThumb == left)
                resizing = ResizingThumb.Left;
            if (hitThumb == top)
                resizing = ResizingThumb.Top;
            if (hitThumb == right)
                resizing = ResizingThumb.Right;
            if (hitThumb == bottom)
                resizing = ResizingThumb.Bottom;

            // Without an image the size limit is infinite in both directions.
            Size imgSize = new Size(Double.PositiveInfinity, Double.PositiveInfinity);
            if (this.Cadre.ImageCadre != null)
                imgSize = new Size(this.Cadre.ImageCadre.PixelWidth, this.Cadre.ImageCadre.PixelHeight);

            Cadre cadreSimule =
                new Cadre(new Rect(this.initCadre.X, this.initCadre.Y, this.initCadre.Width, this.initCadre.Height),
                 this.Cadre.AngleRotationCadre,
                    new Size(this.Page.Width, this.Page.Height),
                    this.initViewbox,
                    this.Cadre.AngleRotationImage,
                    this.Cadre.ScaleImage,
                    this.Cadre.ActualZoom,
                    imgSize,
                    this.Cadre.CadreData.CadreCalendrierMensuel
                    );

            Cadre target = cadreSimule.MoveThumbByStep(resizing, new Point(deltaXGlobal, deltaYGlobal));


            // Target passed by ref, so the album can replace or alter it before it is applied.
            this.Cadre.Album.TargetMove(this.Cadre, ref target, resizing);

            EnforceSize(adornedElement);


            // An invalid zoom or viewbox is only logged; the target is still applied below.
            if (Double.IsNaN(target.Zoom) || Double.IsInfinity(target.Zoom) || !target.IsViewBoxCorrect())
            {
                App.LOGGER.Debug("ResizingAdorner : ANOMALIE LORS DE LA DETERMINATION DE LA NOUVELLE VIEWBOX !!!! ");
            }

            this.Cadre.AdjustCadreAndImagePosition(target.Rect, target.ViewBox, target.Zoom, target.ScaleImage);
            // Size enforced again so the element follows the frame size the adjustment has just
            // set.
            EnforceSize(adornedElement);
        }



        #endregion
        #region ARRANGE OVERRIDING
        /// <summary>
        /// Placement ignores finalSize: the frame's corners are rotated about its centre by the
        /// frame angle, corner handles are centred on those points and edge handles on the
        /// midpoints between them, so the handles follow a rotated frame.
        /// </summary>
        protected override Size ArrangeOverride(Size finalSize)
        {
            double width = AdornedElement.DesiredSize.Width;
            double height = AdornedElement.DesiredSize.Height;

            double radialLength, radialLength2;

            radialLength = this.DesiredSize.Width;
            radialLength2 = this.DesiredSize.Height;


            Point topLeftPosition = this.Cadre.CentreCadre;
            TransformGroup transformGroup = new TransformGroup();

            transformGroup.Children.Add(new RotateTransform(Cadre.AngleRotationCadre, topLeftPosition.X, topLeftPosition.Y));

            Point topLeftRotated = transformGroup.Transform(new Point(Cadre.PosXCadre, Cadre.PosYCadre));
            Point topRightRotated = transformGroup.Transform(new Point(Cadre.PosX2Cadre, Cadre.PosYCadre));
            Point bottomLeftRotated = transformGroup.Transform(new Point(Cadre.PosXCadre, Cadre.PosY2Cadre));
            Point bottomRightRotated = transformGroup.Transform(new Point(Cadre.PosX2Cadre, Cadre.PosY2Cadre));


            // Handle side is at most 10 and at most a third of each side of the element: a 24 by
            // 60 element gets min(10, 8, 20) = 8.
            double sizemax = Math.Min(10, Math.Min(width / 3, height / 3));

            foreach (Thumb c in canvas.Children)
            {
                c.Width = c.Height = sizemax;
            }

            radialLength = radialLength2 = sizemax;

            // Arrange the Handle

            // coins
            topLeft.Arrange(new Rect(topLeftRotated.X - radialLength / 2.0, topLeftRotated.Y - radialLength2 / 2.0, radialLength, radialLength2));
            topRight.Arrange(new Rect(topRightRotated.X - radialLength / 2.0, topRightRotated.Y - radialLength2 / 2.0, radialLength, radialLength2));
            bottomLeft.Arrange(new Rect(bottomLeftRotated.X - radialLength / 2.0, bottomLeftRotated.Y - radialLength2 / 2.0, radialLength, radialLength2));
            bottomRight.Arrange(new Rect(bottomRightRotated.X - radialLength / 2.0, bottomRightRotated.Y - radialLength2 / 2.0, radialLength, radialLength2));

            left.Arrange(new Rect((topLeftRotated.X + bottomLeftRotated.X) / 2.0 - radialLength / 2.0, (topLeftRotated.Y + bottomLeftRotated.Y) / 2.0 - radialLength2 / 2.0, radialLength, radialLength2));
            top.Arrange(new Rect((topLeftRotated.X + topRightRotated.X) / 2.0 - radialLength / 2.0, (topLeftRotated.Y + topRightRotated.Y) / 2.0 - radialLength2 / 2.0, radialLength, radialLength2));
            right.Arrange(new Rect((topRightRotated.X + bottomRightRotated.X) / 2.0 - radialLength / 2.0, (topRightRotated.Y + bottomRightRotated.Y) / 2.0 - radialLength2 / 2.0, radialLength, radialLength2));
            bottom.Arrange(new Rect((bottomLeftRotated.X + bottomRightRotated.X) / 2.0 - radialLength / 2.0, (bottomLeftRotated.Y + bottomRightRotated.Y) / 2.0 - radialLength2 / 2.0, radialLength, radialLength2));


            // The size given is returned unchanged.
            return finalSize;
        }

        /// <summary>
        /// Does nothing when the field already holds a handle, so a repeated call adds no duplicate
        /// to the canvas. Preview events are hooked, which run before the thumb's own bubbling
        /// mouse events.
        /// </summary>
        private void BuildAdornerCorner(ref Thumb cornerThumb, Cursor customizedCursor)
        {
            if (cornerThumb != null) return;

            cornerThumb = new Thumb();
            cornerThumb.Cursor = customizedCursor;
            cornerThumb.Height = cornerThumb.Width = 10;
            cornerThumb.Opacity = 0.4;
            cornerThumb.Background = new SolidColorBrush(Colors.MediumPurple);

            canvas.Children.Add(cornerThumb);

            cornerThumb.PreviewMouseDown += new MouseButtonEventHandler(thumb_MouseDown);
            cornerThumb.PreviewMouseMove += new MouseEventHandler(thumb_MouseMove);
            cornerThumb.PreviewMouseUp += new MouseButtonEventHandler(thumb_MouseUp);

        }

        private void BuildBoundingPanel(ref Thumb thumbPanel, Cursor customizedCursor)
        {
            if (thumbPanel != null) return;

            thumbPanel = new Thumb();
            thumbPanel.Cursor = customizedCursor;
            thumbPanel.Height = thumbPanel.Width = 100;
            thumbPanel.Opacity = 0.2;
            thumbPanel.Background = new SolidColorBrush(Colors.MediumPurple);

            visualChildren.Add(thumbPanel);

        }

        #endregion

        /// <summary>
        /// Sets the element's size to the frame's LargeurCadre and HauteurCadre, and caps its
        /// maximum size at the parent's current rendered size when the parent is a
        /// FrameworkElement.
        /// </summary>
        private void EnforceSize(FrameworkElement adornedElement)
        {
            if (this.Cadre != null)
                adornedElement.Width = this.Cadre.LargeurCadre;
            if (this.Cadre != null)
                adornedElement.Height = this.Cadre.HauteurCadre;

            FrameworkElement parent = adornedElement.Parent as FrameworkElement;
            if (parent != null)
            {
                adornedElement.MaxHeight = parent.ActualHeight;
                adornedElement.MaxWidth = parent.ActualWidth;
            }


        }



        /// <summary>
        /// WPF renders an adorner's children only through these overrides; here the single child is
        /// the canvas.
        /// </summary>
        protected override int VisualChildrenCount
        {
            get { return visualChildren.Count; }
        }
        protected override Visual GetVisualChild(int index)
        {
            return visualChildren[index];
        }

        /// <summary>
        /// Stores the new angle and re-arranges the handles with it, then forces a layout pass when
        /// a canvas exists. Any exception, such as from a null Cadre, is caught and discarded, so
        /// the change then ends without moving the handles.
        /// </summary>
        private static void OnAngleRotationCadreChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
            try
            {
                (source as ResizingAdorner).Angle = (double)args.NewValue;
                (source as ResizingAdorner).ArrangeOverride(new Size((source as ResizingAdorner).Cadre.Width, (source as ResizingAdorner).Cadre.Height));

                if (source is ResizingAdorner)
                {
                    if ((source as ResizingAdorner).canvas != null)
                    {
                        (source as ResizingAdorner).UpdateLayout();

                    }

                }
            }
            catch
            {
            }
        }


    }




}
