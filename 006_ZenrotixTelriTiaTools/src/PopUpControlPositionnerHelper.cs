/*
 * Computes where to put a list of popup controls around a reference element inside a container,
 * and how far to shrink each one, and stores the outcome in each PopUpControlInfo's
 * IsCorrectLocation, Location and Size. The Reference setter first reduces the reference element
 * to an axis-aligned box in container coordinates, clamped to optional bounds. CalcX and CalcY
 * turn a PositionPref into a coordinate relative to that box. DeterminatePositions walks the
 * controls in list order and tries each control's preferences in turn, shrinking proportionally
 * toward its minimum size, rejecting spots that leave the container or overlap controls placed
 * earlier, and backtracking to the next preference when later controls cannot be placed. Container
 * and ContainerSize must be set before Reference, since the setter reads both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using log4net;

namespace Zenrotix.TelriTia.Tools
{
    public class PopUpControlPositionnerHelper
    {
        /// <summary>
        /// Preferred placement of a popup relative to the reference box. The constructor chosen
        /// fixes which axis prevails: on the prevailing axis the popup goes outside the reference,
        /// past the margin, and on the other axis its edge is aligned with the matching reference
        /// edge. For example new PositionPref(HorizontalAlignment.Right, VerticalAlignment.Top)
        /// puts it to the right with tops aligned, while new PositionPref(VerticalAlignment.Bottom,
        /// HorizontalAlignment.Left) puts it below with left edges aligned.
        /// </summary>
        public class PositionPref
        {
            VerticalAlignment _va;
            HorizontalAlignment _ha;

            /// <summary>
            /// Set only by the constructors, so changing the alignments later never changes which
            /// axis prevails.
            /// </summary>
            Boolean _alignmentHorizontalPrioritaire;

            public System.Windows.VerticalAlignment VerticalAlign
            {
                get { return _va; }
                set { _va = value; }
            }
            public System.Windows.HorizontalAlignment HorizontalAlign
            {
                get { return _ha; }
                set { _ha = value; }
            }
            public bool HorizontalAlignmentPrevault
            {
                get { return _alignmentHorizontalPrioritaire; }
            }
            public bool VerticalAlignmentPrevault
            {
                get { return !_alignmentHorizontalPrioritaire; }
            }


            /// <summary>
            /// Horizontal-first argument order makes the horizontal alignment prevail, so the popup
            /// goes beside the reference.
            /// </summary>
            public PositionPref(HorizontalAlignment ha, VerticalAlignment va)
            {
                _alignmentHorizontalPrioritaire = true;
                _ha = ha;
                _va = va;
            }

            /// <summary>
            /// Vertical-first argument order makes the vertical alignment prevail, so the popup
            /// goes above or below the reference.
            /// </summary>
            public PositionPref(VerticalAlignment va, HorizontalAlignment ha)
            {
                _alignmentHorizontalPrioritaire = false;
                _ha = ha;
                _va = va;
            }
        }

        /// <summary>
        /// Per-control input to the search (size limits, margin, ordered preferences, flags) plus
        /// its outcome, which DeterminatePositions writes and later controls read as obstacles.
        /// </summary>
        public class PopUpControlInfo
        {
            public UIElement _popupcontrol;
            public Size _defaultSize;
            /// <summary>
            /// Lower bound for proportional shrinking; when it equals _defaultSize none of the
            /// shrink branches in DeterminatePositions can fire, because each needs a positive gap
            /// between the two sizes.
            /// </summary>
            public Size _minSize;
            public Boolean _handleResize = false;
            public Size _margin;
            /// <summary>
            /// Tried in list order; with an empty list the control can never be placed and its
            /// DeterminatePositions call returns false.
            /// </summary>
            public List<PositionPref> _locationPriority = new List<PositionPref>();
            /// <summary>
            /// Optional controls are only dropped in the third pass of DeterminatePositions, and
            /// only when they directly follow a placed control.
            /// </summary>
            public Boolean _optional = false;
            /// <summary>
            /// In the second pass, lets this control be pushed past an obstacle it overlaps instead
            /// of having the spot rejected.
            /// </summary>
            public Boolean _onIntersectsMove = false;

            Boolean _locationOk;
            Point _location;
            Size _size;

            /// <summary>
            /// Set when DeterminatePositions accepts a spot, or cleared for optional controls it
            /// skips; only controls with this flag count as obstacles for later ones.
            /// </summary>
            public Boolean IsCorrectLocation
            {
                set { _locationOk = value; }
                get { return _locationOk; }
            }

            public Point Location
            {
                set { _location = value; }
                get { return _location; }
            }

            public Size Size
            {
                set { _size = value; }
                get { return _size; }
            }

            /// <summary>
            /// Leaves the preference list empty, so entries must be added to _locationPriority
            /// before a search.
            /// </summary>
            public PopUpControlInfo(UIElement popupcontrol, Size defaultSize, Size minSize, Size margin)
            {
                _popupcontrol = popupcontrol;
                _defaultSize = defaultSize;
                _minSize = minSize;
                _handleResize = minSize != defaultSize;
                _margin = margin;
            }

            /// <summary>
            /// Stores the given list itself, not a copy, so later changes to prefList affect the
            /// search.
            /// </summary>
            public PopUpControlInfo(UIElement popupcontrol, Size defaultSize, Size minSize, Size margin, List<PositionPref> prefList)
            {
                _popupcontrol = popupcontrol;
                _defaultSize = defaultSize;
                _minSize = minSize;
                _handleResize = minSize != defaultSize;
                _margin = margin;
                _locationPriority = prefList;
            }


            /// <summary>
            /// Both preferences use the horizontal-first PositionPref constructor, so each places
            /// the popup beside the reference.
            /// </summary>
            public PopUpControlInfo(UIElement popupcontrol, Size defaultSize, Size minSize, Boolean handleResize, Size margin, HorizontalAlignment preferedHAlign, VerticalAlignment preferedVAlign, HorizontalAlignment secondHAlign, VerticalAlignment secondVAlign)
            {
                _popupcontrol = popupcontrol;
                _defaultSize = defaultSize;
                _minSize = minSize;
                _handleResize = handleResize;
                _margin = margin;
                _locationPriority.Add(new PositionPref(preferedHAlign, preferedVAlign));
                _locationPriority.Add(new PositionPref(secondHAlign, secondVAlign));
            }

            /// <summary>
            /// The minimum equals the default size, so the control is never shrunk; Add builds its
            /// entries with this constructor.
            /// </summary>
            public PopUpControlInfo(UIElement popupcontrol, Size defaultSize, Size margin, HorizontalAlignment preferedHAlign, VerticalAlignment preferedVAlign, HorizontalAlignment secondHAlign, VerticalAlignment secondVAlign)
            {
                _popupcontrol = popupcontrol;
                _defaultSize = defaultSize;
                _minSize = defaultSize;
                _handleResize = false;
                _margin = margin;
                _locationPriority.Add(new PositionPref(preferedHAlign, preferedVAlign));
                _locationPriority.Add(new PositionPref(secondHAlign, secondVAlign));
            }
        }



        UIElement _container;
        Size _containerSize;
        FrameworkElement _reference;
        /// <summary>
        /// Reference box in container coordinates, written by the Reference setter and read by
        /// CalcX, CalcY and the intersection move.
        /// </summary>
        Point _refTopLeft;
        double _refActualWidth;
        double _refActualHeight;

        /// <summary>
        /// Pass flags read by DeterminatePositions(int); the parameterless overload sets them
        /// before each pass.
        /// </summary>
        Boolean _skipOptionalControl = false;
        Boolean _moveOnIntersects = false;

        /// <summary>
        /// Clamp box for the reference; a maximum X of positive infinity stands for the container
        /// size.
        /// </summary>
        Point _refPosMin = new Point(0, 0);
        Point _refPosMax = new Point(Double.PositiveInfinity, Double.PositiveInfinity);

        Size _defaultMargin = new Size(5, 5);
        List<PopUpControlInfo> _popUpControlList = new List<PopUpControlInfo>();
	
		
        /// <summary>
        /// container in whom we want to position controls
        /// </summary>
        public UIElement Container
        {
            set { _container = value; }
            get { return _container; }
        }

        /// <summary>
        /// Size of the container
        /// </summary>
        public Size ContainerSize
        {
            set { _containerSize = value; }
            get { return _containerSize; }
        }

        /// <summary>
        /// Initial Element that is on top of a PopUpControl
        /// </summary>
        public FrameworkElement Reference
        {
            // Reduces the reference to the axis-aligned bounding box of its four corners
            // translated into container coordinates, so a rotated or scaled reference still yields
            // a rectangle. ReferencePosMin and ReferencePosMax are only read here. TranslatePoint
            // needs the reference and the container to share a visual tree.
            set
            {
                _reference = value;

                Point topLeft;


                topLeft = _reference.TranslatePoint(new Point(0, 0), _container);

                Point topLeftPt = _reference.TranslatePoint(new Point(0, 0), _container);
                Point topRightPt = _reference.TranslatePoint(new Point(_reference.ActualWidth, 0), _container);
                Point bottomLeftPt = _reference.TranslatePoint(new Point(0, _reference.ActualHeight), _container);
                Point bottomRightPt = _reference.TranslatePoint(new Point(_reference.ActualWidth, _reference.ActualHeight), _container);

                Point refTopLeft = new Point(
                        Math.Min(Math.Min(topLeftPt.X, topRightPt.X),
                                 Math.Min(bottomLeftPt.X, bottomRightPt.X)),
                        Math.Min(Math.Min(topLeftPt.Y, topRightPt.Y),
                                 Math.Min(bottomLeftPt.Y, bottomRightPt.Y)));

                Point refBottomRight = new Point(
                        Math.Max(Math.Max(topLeftPt.X, topRightPt.X),
                                 Math.Max(bottomLeftPt.X, bottomRightPt.X)),
                        Math.Max(Math.Max(topLeftPt.Y, topRightPt.Y),
                                 Math.Max(bottomLeftPt.Y, bottomRightPt.Y)));

                // With the default minimum, a corner at (-20, 30) becomes (0, 30).
                refTopLeft.X = Math.Max(_refPosMin.X, refTopLeft.X);
                refTopLeft.Y = Math.Max(_refPosMin.Y, refTopLeft.Y);

                // Only X is tested. An infinite maximum is replaced by the current container size
                // each time Reference is set.
                Point refPosMax = _refPosMax;
                if (refPosMax.X == Double.PositiveInfinity)
                    refPosMax = new Point(_containerSize.Width, _containerSize.Height);

                refBottomRight.X = Math.Min(refPosMax.X, refBottomRight.X);
                refBottomRight.Y = Math.Min(refPosMax.Y, refBottomRight.Y);

                _refTopLeft = refTopLeft;
                // Sizes come from the clamped corners, so only the part inside the range is
                // measured: X from -20 to 60 gives a width of 60. A reference lying wholly beyond
                // a bound yields a negative width or height.
                _refActualWidth = refBottomRight.X - refTopLeft.X;
                _refActualHeight = refBottomRight.Y - refTopLeft.Y;

                // The logged top-left is the translated corner before clamping, so it can differ
                // from the stored ReferenceTopLeft.
                if (LOGGER != null)
                {
                    LOGGER.Debug(" PopUpControlPositionnerHelper : set reference ");
                    LOGGER.Debug("  - topLeft :  " + topLeft.ToString());
                    LOGGER.Debug("  - actualWidth :  " + _refActualWidth);
                    LOGGER.Debug("  - actualHeight :  " + _refActualHeight);
                }
            }
        }

        /// <summary>
        /// the margin put arround control
        /// </summary>
        public Size DefaultMargin
        {
            set { _defaultMargin = value; }
            get { return _defaultMargin; }
        }

        /// <summary>
        /// List of position and their infos 
        /// </summary>
        public List<PopUpControlInfo> PopUpControlList
        {
            set { _popUpControlList = value; }
            get { return _popUpControlList; }
        }

        /// <summary>
        /// logger
        /// </summary>
        public ILog Logger
        {
            set { LOGGER = value; }
        }

        private ILog LOGGER;

        /// <summary>
        /// Read only when Reference is assigned, so a new value applies from the next assignment of
        /// Reference.
        /// </summary>
        public Point ReferencePosMin
        {
            set { _refPosMin = value; }
        }

        public Point ReferencePosMax
        {
            set { _refPosMax = value; }
        }

        Point ReferenceTopLeft
        {
            get { return _refTopLeft; }
        }

        double ReferenceActualWidth
        {
            get { return _refActualWidth; }
        }

        double ReferenceActualHeight
        {
            get { return _refActualHeight; }
        }

        /// <summary>
        /// Container and ContainerSize are assigned before Reference because its setter translates
        /// into the container and may use the container size as the upper clamp. The clamp bounds
        /// still hold their defaults here.
        /// </summary>
        public PopUpControlPositionnerHelper(UIElement container, Size containerSize, FrameworkElement reference, Size defaultMargin)
        {
            Container = container;
            ContainerSize = containerSize;
            Reference = reference;
            DefaultMargin = defaultMargin;
        }

        /// <summary>
        /// Appends a non-shrinking control with two horizontal-prevailing preferences; list order
        /// is the placement order and therefore the obstacle order.
        /// </summary>
        public void Add(UIElement popupControl, Size defaultSize, Size margin, HorizontalAlignment prefhalign, VerticalAlignment prefvalign, HorizontalAlignment sechalign, VerticalAlignment secvalign)
        {
            PopUpControlInfo content = new PopUpControlInfo(popupControl, defaultSize, margin, prefhalign, prefvalign, sechalign, secvalign);
            _popUpControlList.Add(content);
        }


        /// <summary>
        /// Measures against the stored reference box; the longer overload lets DeterminatePositions
        /// pass a merged reference-and-obstacle box instead.
        /// </summary>
        public double CalcX(PositionPref pos, Point pt, Size size, Size minSize, Size margin, Size containerSize)
        {
            return CalcX(pos, pt, new Size(ReferenceActualWidth, ReferenceActualHeight), size, minSize, margin, containerSize);
        }

        public double CalcX(PositionPref pos, Point pt, Size szRef, Size size, Size minSize, Size margin, Size containerSize)
        {
            double ret = 0;
            // With reference X 100, width 50, popup width 80 and margin 5: prevailing Left gives
            // 100-5-80 = 15, edge-aligned Left 100, prevailing Right 155, edge-aligned Right
            // 100+50-80 = 70, Center 100+(50-80)/2 = 85. The margin is only used on the prevailing
            // axis.
            switch (pos.HorizontalAlign)
            {
                case HorizontalAlignment.Left:
                    if (pos.HorizontalAlignmentPrevault)
                        ret = pt.X - margin.Width - size.Width;
                    else
                        ret = pt.X;
                    break;
                case HorizontalAlignment.Right:
                    if (pos.HorizontalAlignmentPrevault)
                        ret = pt.X + szRef.Width + margin.Width;
                    else
                        ret = pt.X + szRef.Width - size.Width;
                    break;
                case HorizontalAlignment.Center:
                case HorizontalAlignment.Stretch:
                    // Stretch is handled as Center; the popup keeps its own width.
                    ret = pt.X + (szRef.Width - size.Width) / 2;
                    break;

            }
            return ret;
        }


        public double CalcY(PositionPref pos, Point pt, Size size, Size minSize, Size margin, Size containerSize)
        {
            return CalcY(pos, pt, new Size(ReferenceActualWidth, ReferenceActualHeight), size, minSize, margin, containerSize);
        }

        /// <summary>
        /// Same prevailing rules as CalcX, but some vertical results are pulled back into the
        /// container instead of being left for the caller to reject.
        /// </summary>
        public double CalcY(PositionPref pos, Point pt, Size szRef, Size size, Size minSize, Size margin, Size containerSize)
        {
            double ret = 0;
            switch (pos.VerticalAlign)
            {
                case VerticalAlignment.Top:
                    if (pos.VerticalAlignmentPrevault)
                    {
                        // Above the reference; a result above the container top is clamped to 0,
                        // so the popup may then cover part of the reference.
                        ret = pt.Y - margin.Height - size.Height;
                        if(ret< 0 )
                            ret=0;
                    }
                    else
                    {
                        ret = pt.Y;
                        // Tops aligned; when the reference starts above the container but reaches
                        // into it, the popup starts at the container top: Y -30 with height 50
                        // gives 0.
                        if(pt.Y < 0 && (pt.Y+szRef.Height) >0)                        
                            ret = 0;
                    }
                    break;
                case VerticalAlignment.Bottom:
                    if (pos.VerticalAlignmentPrevault)
                    {
                        // Below the reference with no clamping, so DeterminatePositions shrinks or
                        // rejects any overflow.
                        ret = pt.Y + szRef.Height + margin.Height;
                    }
                    else
                    {
                        ret = pt.Y + szRef.Height - size.Height;
                        // Bottoms aligned, then nudged: to 0 when it starts above the top while
                        // the reference bottom is inside, or up to containerHeight - height when
                        // it runs past the bottom and the popup is shorter than the container.
                        // Container 600, height 200, result 450 becomes 400.
                        if(ret<0 && ( pt.Y+szRef.Height) >0 )
                            ret = 0;
                        else if (ret + size.Height>containerSize.Height && (containerSize.Height - size.Height) > 0)
                            ret = containerSize.Height-size.Height;
                    }
                    break;
                case VerticalAlignment.Center:
                case VerticalAlignment.Stretch:
                    ret = pt.Y + (szRef.Height - size.Height) / 2;
                    break;
            }
            return ret;
        }



        /// <summary>
        /// Three passes, each starting at index 0 and stopping at the first success: strict
        /// placement without overlaps, then letting _onIntersectsMove controls be pushed past
        /// obstacles, then also dropping optional controls. The list must hold at least one
        /// control, since index 0 is read.
        /// </summary>
        public bool DeterminatePositions()
        {
            _skipOptionalControl = false;
            _moveOnIntersects = false;
            bool ret = DeterminatePositions(0);
            if (ret)
                return ret;

            _moveOnIntersects = true;
            ret = DeterminatePositions(0);
            if (ret)
                return ret;

            _skipOptionalControl = true;

            return DeterminatePositions(0);

        }

        /// <summary>
        /// Backtracking search that places control index and then every later one; returns true
        /// only when this control and all following ones, except skipped optional controls, got a
        /// spot. Controls before index stay fixed as obstacles.
        /// </summary>
        public bool DeterminatePositions(int index)
        {
            Boolean controlOk;

            // The obstacles are the stored Location and Size of every earlier placed control.
            List<Rect> rectList = new List<Rect>();
            for (int i = 0; i < index; i++)
            {
                PopUpControlInfo info = _popUpControlList[i];
                if (info.IsCorrectLocation)
                    rectList.Add(new Rect(info.Location.X, info.Location.Y, info.Size.Width, info.Size.Height));
            }

            PopUpControlInfo control = _popUpControlList[index];

            // Each preference restarts from the default size and the reference top-left, so a
            // shrink made for one preference does not carry over to the next.
            foreach (PositionPref pref in control._locationPriority)
            {
                controlOk = false;
                Size siContainer = this.ContainerSize;
                Point pt = ReferenceTopLeft;
                double xPos = 0, yPos = 0;
                Size psize = control._defaultSize;
                switch (pref.HorizontalAlign)
                {
                    case HorizontalAlignment.Left:
                        xPos = CalcX(pref, pt, psize, control._minSize, control._margin, siContainer);
                        // Shrinks only if the overflow -xPos fits in the room between default and
                        // minimum width, scaling both sides by one factor to keep the aspect
                        // ratio. Default 200, minimum 120, xPos -50: -80 < -50, coef 150/200 =
                        // 0.75, width 150 at X 0, right edge unchanged at 150.
                        if (xPos < 0 && control._minSize.Width - control._defaultSize.Width < xPos)
                        {
                            // on diminue la width
                            double coef = (psize.Width + xPos) / psize.Width;
                            psize = new Size(psize.Width * coef, psize.Height * coef);
                            xPos = 0;
                        }
                        break;
                    case HorizontalAlignment.Right:
                        xPos = CalcX(pref, pt, psize, control._minSize, control._margin, siContainer);
                        // x is kept, so the shrink moves only the right edge onto the container
                        // edge. Container 800, xPos 700, width 200, minimum 80: diff 100 fits in
                        // 120, coef 0.5, width 100, right edge 800. When the room is too small the
                        // spot falls to the bounds check below.
                        if (xPos + psize.Width > _containerSize.Width)
                        {
                            double diff = (xPos + psize.Width) - _containerSize.Width;
                            if (psize.Width - control._minSize.Width >= diff)
                            {
                                double coef = (psize.Width - diff) / psize.Width;
                                psize = new Size(psize.Width * coef, psize.Height * coef);
                            }
                        }
                        break;
                    case HorizontalAlignment.Center:
                    case HorizontalAlignment.Stretch:
                        xPos = CalcX(pref, pt, psize, control._minSize, control._margin, siContainer);

                        // A centered popup loses 2*diff so that after recentering each side moves
                        // in by diff. Reference X 10 width 40, popup 200: xPos -70, needs 140 of
                        // room, coef 60/200 = 0.3, width 60, recentered xPos 0.
                        if (xPos < 0)
                        {
                            double diff = -xPos;
                            if (psize.Width - control._minSize.Width >= (2 * diff))
                            {
                                double coef = (psize.Width - (2 * diff)) / psize.Width;
                                psize = new Size(psize.Width * coef, psize.Height * coef);
                                xPos = CalcX(pref, pt, psize, control._minSize, control._margin, siContainer);
                            }
                        }
                        // Tested after the left-side shrink, so a centered popup can shrink twice,
                        // once per side.
                        if (xPos + psize.Width > _containerSize.Width)
                        {
                            double diff = (xPos + psize.Width) - _containerSize.Width;
                            if (psize.Width - control._minSize.Width >= (2 * diff))
                            {
                                double coef = (psize.Width - (2 * diff)) / psize.Width;
                                psize = new Size(psize.Width * coef, psize.Height * coef);
                                xPos = CalcX(pref, pt, psize, control._minSize, control._margin, siContainer);
                            }
                        }
                        break;
                }

                switch (pref.VerticalAlign)
                {
                    case VerticalAlignment.Top:
                        yPos = CalcY(pref, pt, psize, control._minSize, control._margin, siContainer);
                        // Same rule as the Left case. Because CalcY clamps a prevailing Top to 0,
                        // this can only fire for a tops-aligned preference whose reference lies at
                        // or above the container top.
                        if (yPos < 0 && control._minSize.Height - control._defaultSize.Height < yPos)
                        {
                            double coef = (psize.Height + yPos) / psize.Height;
                            psize = new Size(psize.Width * coef, psize.Height * coef);
                            yPos = 0;
                        }
                        break;
                    case VerticalAlignment.Bottom:
                        yPos = CalcY(pref, pt, psize, control._minSize, control._margin, siContainer);

                        // Bottom overflow shrink like Right; the factor also narrows the popup, so
                        // x is recomputed because Center and Right positions depend on the width,
                        // and y from the new height.
                        if (yPos + psize.Height > _containerSize.Height)
                        {
                            double diff = (yPos + psize.Height) - _containerSize.Height;
                            if (psize.Height - control._minSize.Height >= diff)
                            {
                                double coef = (psize.Height - diff) / psize.Height;
                                psize = new Size(psize.Width * coef, psize.Height * coef);
                                xPos = CalcX(pref, pt, psize, control._minSize, control._margin, siContainer);
                                yPos = CalcY(pref, pt, psize, control._minSize, control._margin, siContainer);
                            }
                        }
                        break;
                    case VerticalAlignment.Center:
                    case VerticalAlignment.Stretch:
                        yPos = CalcY(pref, pt, psize, control._minSize, control._margin, siContainer);

                        // Mirrors the horizontal Center case, trimming 2*diff from the height and
                        // recomputing both coordinates.
                        if (yPos < 0)
                        {
                            double diff = -yPos;
                            if (psize.Height - control._minSize.Height >= (2 * diff))
                            {
                                double coef = (psize.Height - (2 * diff)) / psize.Height;
                                psize = new Size(psize.Width * coef, psize.Height * coef);
                                xPos = CalcX(pref, pt, psize, control._minSize, control._margin, siContainer);
                                yPos = CalcY(pref, pt, psize, control._minSize, control._margin, siContainer);
                            }
                        }

                        if (yPos + psize.Height > _containerSize.Height)
                        {
                            double diff = (yPos + psize.Height) - _containerSize.Height;
                            if (psize.Height - control._minSize.Height >= (2 * diff))
                            {
                                double coef = (psize.Height - (2 * diff)) / psize.Height;
                                psize = new Size(psize.Width * coef, psize.Height * coef);
                                xPos = CalcX(pref, pt, psize, control._minSize, control._margin, siContainer);
                                yPos = CalcY(pref, pt, psize, control._minSize, control._margin, siContainer);
                            }
                        }
                        break;
                }
                // ok on a une place OPTEE

                controlOk = true;
                // Any edge still outside the container rejects this preference; shrinks skipped
                // for lack of room end up here.
                if (xPos < 0 || xPos + psize.Width > _containerSize.Width
                    || yPos < 0 || yPos + psize.Height > _containerSize.Height)
                    controlOk = false;

                if (controlOk)
                {
                    foreach (Rect rc in rectList)
                    {
                        // Overlapping an earlier control rejects the spot outright unless the
                        // second or third pass is running.
                        if (rc.IntersectsWith(new Rect(xPos, yPos, psize.Width, psize.Height)))
                        {
                            if (_moveOnIntersects)
                            {
                                if (control._onIntersectsMove)
                                {
                                    // Positions against the union of the reference box and this
                                    // obstacle, so the popup lands beyond both under the same
                                    // preference. Reference (100,100) 50x20 and obstacle (155,90)
                                    // 80x40 give a box (100,90) 135x40, and prevailing Right with
                                    // margin 5 puts x at 240. The union covers only this one
                                    // obstacle.
                                    Point pt1 = new Point(Math.Min(pt.X, rc.X), Math.Min(pt.Y, rc.Y));
                                    Size si = new Size(Math.Max(pt.X + ReferenceActualWidth, rc.Right) - pt1.X, Math.Max(pt.Y + ReferenceActualHeight, rc.Bottom) - pt1.Y);

                                    xPos = CalcX(pref, pt1, si, psize, control._minSize, control._margin, siContainer);
                                    yPos = CalcY(pref, pt1, si, psize, control._minSize, control._margin, siContainer);

                                }
                                // The moved spot, or the unmoved one for controls without
                                // _onIntersectsMove, must still fit inside the container.
                                if (xPos < 0 || xPos + psize.Width > _containerSize.Width
                                    || yPos < 0 || yPos + psize.Height > _containerSize.Height)
                                {
                                    controlOk = false;
                                    break;
                                }
                                else if (rectList.Take(rectList.IndexOf(rc) + 1).Any(r => r.IntersectsWith(new Rect(xPos, yPos, psize.Width, psize.Height))))
                                {
                                    controlOk = false;
                                    break;
                                }

                                continue;
                            }
                            else
                            {
                                controlOk = false;
                                break;
                            }

                        }
                    }
                }


                if (controlOk)
                {
                    // Results are written before the recursive call so later controls see this one
                    // as an obstacle; if they fail, the next preference that succeeds overwrites
                    // them.
                    control.IsCorrectLocation = controlOk;
                    control.Location = new Point(xPos, yPos);
                    control.Size = psize;

                    int ii = index + 1;
                    // In the third pass the run of optional controls directly after this one is
                    // marked unplaced and jumped over, so they are neither positioned nor used as
                    // obstacles; an optional control at index 0 is still placed normally.
                    if (_skipOptionalControl)
                    {
                        for (; _popUpControlList.Count > ii && _popUpControlList[ii]._optional; ii++)
                        {
                            _popUpControlList[ii].IsCorrectLocation = false;
                        }
                    }


                    // With no later control left, the whole list is placed.
                    if (_popUpControlList.Count > ii)
                    {
                        if (DeterminatePositions(ii))
                        {
                            return true;
                        }
                        else
                        {
                            // on repart pour une degradation des conditions
                        }
                    }
                    else
                        return true;
                }
            }
            // Every preference failed here or led to a failure further on, so the caller moves to
            // its own next preference.
            return false;
        }

    }
}
