/*
 * Models a rotatable rectangular frame inside a container, along with the rotated region of an
 * image (the view box) shown inside it. The frame is stored twice: as an unrotated Rect plus an
 * angle, and as four rotated corner points. Drag operations move the corners, then rebuild the
 * Rect by turning the corners back about their centre, and resize the view box in proportion while
 * keeping it inside the image. Rotate, Move and MoveThumbByStep build a new Cadre and change only
 * that copy, so the instance they are called on keeps its geometry. Move and the converting form
 * of MoveThumbByStep first shrink the delta so the corners stay inside the container, whose top
 * edge is YMin.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using Zenrotix.TelriTia.Tools;
using System.Windows.Controls;

namespace TelriTia
{
    /// <summary>
    /// Two representations must stay in step. _rect with _angle matches the four corner points, and
    /// _viewBox with _angleImage matches the four view box corner points. Each move method
    /// refreshes RectMax but not _rect, which only moveThumbByStep rebuilds from the corners. View
    /// box changes go through SetViewBox so its corners follow.
    /// </summary>
    public class Cadre
    {

        /// <summary>
        /// Unrotated frame rectangle in container coordinates. The visible frame is this rectangle
        /// turned by _angle degrees about its own centre.
        /// </summary>
        private Rect _rect;
        /// <summary>
        /// Frame rotation in degrees, as passed to RotateTransform. Rotate reduces it with %, so it
        /// stays strictly between -360 and 360 after a rotation.
        /// </summary>
        private double _angle;
        /// <summary>
        /// Bounds used by IsPointInContainer: X runs from 0 to Width and Y from YMin to Height,
        /// both ends inclusive.
        /// </summary>
        private Size _containerSize;
        #region cadre 
        /// <summary>
        /// Only read through YMin, where it raises the container's top limit from 0 to 10.
        /// </summary>
        private Boolean _monthlyCalendar;
        /// <summary>
        /// Rotated corner positions in container coordinates. For an angle of 0 they equal the
        /// corners of _rect.
        /// </summary>
        private Point _topLeft;
        private Point _topRight;
        private Point _bottomLeft;
        private Point _bottomRight;
        /// <summary>
        /// Only stored and returned by CurrentResizingThumb; no method in this class reads it.
        /// </summary>
        private ResizingThumb _currentResizingThumb;
        #endregion

        /// <summary>
        /// Region of the image shown in the frame, in image units, before _angleImage is applied
        /// about its own centre.
        /// </summary>
        private Rect _viewBox;
        /// <summary>
        /// Image rotation in degrees. The view box corners and the delta in moveViewbox are turned
        /// by it.
        /// </summary>
        private double _angleImage;
        /// <summary>
        /// Recomputed at the end of moveViewbox as the bounding-box enlargement that _angleImage
        /// causes on the frame, never below 1.
        /// </summary>
        private double _scaleImage;
        /// <summary>
        /// Limit for the view box: IsPointInImage, GetViewBoxFull and the centre clamping in
        /// GetCoefDepMaxCentreViewBox all measure against it.
        /// </summary>
        private Size _imageSize;
        /// <summary>
        /// Recomputed at the end of moveViewbox as the mean of the width and height ratios between
        /// the full view box for the frame and the current view box.
        /// </summary>
        private double _zoom;
        /// <summary>
        /// Corners of _viewBox turned by _angleImage about the view box centre. They are set by the
        /// constructor and SetViewBox, or directly through the public setters.
        /// </summary>
        private Point _viewBoxTopLeft;
        private Point _viewBoxTopRight;
        private Point _viewBoxBottomLeft;
        private Point _viewBoxBottomRight;
        /// <summary>
        /// Axis-aligned bounds of the four rotated frame corners, refreshed by RectMaxUpdate.
        /// </summary>
        private Rect _rectMax;
        /// <summary>
        /// When set, corner drags also run moveViewbox with a zero delta, so the view box follows
        /// the frame's new size. MoveThumbByStepForGlue sets it on its copy.
        /// </summary>
        private bool _glued;


        /// <summary>
        /// Reflects the corner points only after moveThumbByStep has rebuilt it. Between a direct
        /// corner change and that rebuild it still holds the previous frame.
        /// </summary>
        public Rect Rect { get { return _rect; } }
        /// <summary>
        /// Setting a corner directly leaves Rect and RectMax as they were. Callers must call
        /// RectMaxUpdate themselves, as every move method here does.
        /// </summary>
        public Point TopLeft { get { return this._topLeft; } set { this._topLeft = value; } }
        public Point TopRight { get { return this._topRight; } set { this._topRight = value; } }
        public Point BottomLeft { get { return this._bottomLeft; } set { this._bottomLeft = value; } }
        public Point BottomRight { get { return this._bottomRight; } set { this._bottomRight = value; } }
        /// <summary>
        /// Uses the midpoint of the TopLeft–BottomRight diagonal, which is the frame centre at any
        /// rotation. For corners (0,0) and (100,50) it gives (50,25).
        /// </summary>
        public Point CentreCadre { get { Point ptL = TopLeft; return new Point((ptL.X + BottomRight.X) / 2, (TopLeft.Y + BottomRight.Y) / 2); } }
        public ResizingThumb CurrentResizingThumb { get { return this._currentResizingThumb; } set { this._currentResizingThumb = value; } }
        public Rect ViewBox { get { return _viewBox; } }
        public double ScaleImage { get { return _scaleImage; } }
        public double Zoom { get { return _zoom; } }
        public Point ViewBoxTopLeft { get { return _viewBoxTopLeft; } set { _viewBoxTopLeft = value; } }
        public Point ViewBoxTopRight { get { return _viewBoxTopRight; } set { _viewBoxTopRight = value; } }
        public Point ViewBoxBottomLeft { get { return _viewBoxBottomLeft; } set { _viewBoxBottomLeft = value; } }
        public Point ViewBoxBottomRight { get { return _viewBoxBottomRight; } set { _viewBoxBottomRight = value; } }
        /// <summary>
        /// Midpoint of the rotated view box diagonal, which is also the centre that SetViewBox
        /// turns the corners about.
        /// </summary>
        public Point CentreViewBox { get { Point ptL = ViewBoxTopLeft; return new Point((ptL.X + ViewBoxBottomRight.X) / 2, (ViewBoxTopLeft.Y + ViewBoxBottomRight.Y) / 2); } }
        /// <summary>
        /// Top limit of the container for every containment and clamping test in this class: 10 for
        /// a monthly calendar, else 0.
        /// </summary>
        private double YMin
        {
            get
            {
                return (_monthlyCalendar ? 10 : 0);
            }
        }
        public Rect RectMax { get { return _rectMax; } }
        public bool Glued { get { return _glued; } set { _glued = value; } }

        /// <summary>
        /// Rebuilds the axis-aligned bounds from the four corners. For a 10×10 square at the origin
        /// turned 45° about (5,5), the corners span about -2.07 to 12.07 on each axis, so Width and
        /// Height come out about 14.14.
        /// </summary>
        public void RectMaxUpdate()
        {
            _rectMax.X = _d4min(_topLeft.X, _topRight.X, _bottomRight.X, _bottomLeft.X);
            _rectMax.Width = _d4max(_topLeft.X, _topRight.X, _bottomRight.X, _bottomLeft.X) - _rectMax.X;
            _rectMax.Y = _d4min(_topLeft.Y, _topRight.Y, _bottomRight.Y, _bottomLeft.Y);
            _rectMax.Height = _d4max(_topLeft.Y, _topRight.Y, _bottomRight.Y, _bottomLeft.Y) - _rectMax.Y;
        }

        /// <summary>
        /// Returns the smallest of four values by keeping a running minimum in d1. A NaN in d2, d3
        /// or d4 fails every comparison and is skipped, while a NaN in d1 is returned.
        /// </summary>
        private static double _d4min(double d1, double d2, double d3, double d4)
        {
            if (d2 < d1)
            {
                d1 = d2;
            }
            if (d3 < d1)
            {
                d1 = d3;
            }
            if (d4 < d1)
            {
                d1 = d4;
            }
            return d1;
        }
        
       /// <summary>
       /// Same running scheme as _d4min, keeping the largest value instead.
       /// </summary>
       private static double _d4max(double d1, double d2, double d3, double d4)
       {
           if (d2 > d1)
           {
               d1 = d2;
           }
           if (d3 > d1)
           {
               d1 = d3;
           }
           if (d4 > d1)
           {
               d1 = d4;
           }
            return d1;
       }

       /// <summary>
       /// Derives both corner sets from the rectangles and angles given. scaleImage and zoom are
       /// stored as passed; only moveViewbox recomputes them.
       /// </summary>
       public Cadre(Rect r, double angle, Size containerSize, Rect viewBox, double angleImage, double scaleImage, double zoom, Size imageSize, bool monthlyCalendar)
        {
            this._rect = r;
            this._angle = angle;
            this._containerSize = containerSize;
            this._monthlyCalendar = monthlyCalendar;

            this._viewBox = viewBox;
            this._angleImage = angleImage;
            this._scaleImage = scaleImage;
            this._imageSize = imageSize;
            this._zoom = zoom;

            // Init coordinates of the rect's corners.
            RotateTransform rtCadre = new RotateTransform(this._angle, WpfUtil.Center(this._rect).X, WpfUtil.Center(this._rect).Y);

            // Each corner of r is turned by angle about r's centre, so an angle of 0 leaves the
            // corners equal to r's.
            _topLeft = rtCadre.Transform(this._rect.TopLeft);
            _topRight = rtCadre.Transform(this._rect.TopRight);
            _bottomRight = rtCadre.Transform(this._rect.BottomRight);
            _bottomLeft = rtCadre.Transform(this._rect.BottomLeft);

            //Init coordinates of the viewbox's corners
            RotateTransform rtImage = new RotateTransform(this._angleImage, WpfUtil.Center(this._viewBox).X, WpfUtil.Center(this._viewBox).Y);

            // View box corners use angleImage about the view box's own centre, independently of
            // the frame angle.
            this._viewBoxTopLeft = rtImage.Transform(this._viewBox.TopLeft);
            this._viewBoxTopRight = rtImage.Transform(this._viewBox.TopRight);
            this._viewBoxBottomRight = rtImage.Transform(this._viewBox.BottomRight);
            this._viewBoxBottomLeft = rtImage.Transform(this._viewBox.BottomLeft);

            // RectMax can only be filled once the corners exist, since RectMaxUpdate reads them.
            this._rectMax = new Rect();
            RectMaxUpdate();
        }


        /// <summary>
        /// Replaces the view box and recomputes its four rotated corners so both representations
        /// agree. Every view box change in moveViewbox goes through here.
        /// </summary>
        private void SetViewBox(Rect newVB)
        {
            _viewBox = newVB;

            RotateTransform rt = new RotateTransform(this._angleImage, WpfUtil.Center(this._viewBox).X, WpfUtil.Center(this._viewBox).Y);

            this._viewBoxTopLeft = rt.Transform(this._viewBox.TopLeft);
            this._viewBoxTopRight = rt.Transform(this._viewBox.TopRight);
            this._viewBoxBottomRight = rt.Transform(this._viewBox.BottomRight);
            this._viewBoxBottomLeft = rt.Transform(this._viewBox.BottomLeft);
        }

        /// <summary>
        /// Reverse of SetViewBox. It turns the TopLeft and BottomRight view box corners back by
        /// -_angleImage about their midpoint and takes the rectangle they span, rounded to 3
        /// decimals. Only those two corners are read, so the other two must already agree with
        /// them.
        /// </summary>
        private void UpdateViewBoxFromCorner()
        {
            Point ptCentreViewBox = CentreViewBox;
            RotateTransform rt = new RotateTransform(-_angleImage, ptCentreViewBox.X, ptCentreViewBox.Y);
            Point ptMin = rt.Transform(this._viewBoxTopLeft);
            Point ptMax = rt.Transform(this._viewBoxBottomRight);

            _viewBox.X = ptMin.X;
            _viewBox.Y = ptMin.Y;
            _viewBox.Width = ptMax.X - ptMin.X;
            _viewBox.Height = ptMax.Y - ptMin.Y;

            _viewBox = WpfUtil.Round(_viewBox, 3);
        }


        /// <summary>
        /// Handle position of this frame in container coordinates, taken from _rect and _angle.
        /// </summary>
        private Point GetHandle(ResizingThumb handle)
        {
            return GetHandle(this._rect, this._angle, handle);
        }

        /// <summary>
        /// Finds the handle on the unrotated rect, then turns it by angle about the rect centre.
        /// For rect (0,0,100,50) at 90°, the Right handle (100,25) turns about (50,25) to (50,75).
        /// ResizingThumb.None, or any value not listed, keeps the initial rect.X and rect.Y, which
        /// gives the turned top-left corner.
        /// </summary>
        private Point GetHandle(Rect rect, double angle, ResizingThumb handle)
        {
            double handleX, handleY;
            double cadreX = rect.X + rect.Width / 2;
            double cadreY = rect.Y + rect.Height / 2;

            handleX = rect.X;
            handleY = rect.Y;

            switch (handle)
            {
                case ResizingThumb.TopLeft:
                    handleX = rect.TopLeft.X;
                    handleY = rect.TopLeft.Y;
                    break;
                case ResizingThumb.Top:
                    handleX = cadreX;
                    handleY = rect.Y;
                    break;
                case ResizingThumb.TopRight:
                    handleX = rect.TopRight.X;
                    handleY = rect.TopRight.Y;
                    break;
                case ResizingThumb.Right:
                    handleX = rect.Right;
                    handleY = cadreY;
                    break;
                case ResizingThumb.BottomRight:
                    handleX = rect.BottomRight.X;
                    handleY = rect.BottomRight.Y;
                    break;
                case ResizingThumb.Bottom:
                    handleX = cadreX;
                    handleY = rect.Bottom;
                    break;
                case ResizingThumb.BottomLeft:
                    handleX = rect.BottomLeft.X;
                    handleY = rect.BottomLeft.Y;
                    break;
                case ResizingThumb.Left:
                    handleX = rect.X;
                    handleY = cadreY;
                    break;
            }

            RotateTransform rotateTransform;

            rotateTransform = new RotateTransform(angle, cadreX, cadreY);
            Point res = rotateTransform.Transform(new Point(handleX, handleY));
            
            return res;
        }
        
        /// <summary>
        /// Rectangle obtained by dragging one corner of rectCadre to point while the opposite
        /// corner stays put. Point must be in the same unrotated frame coordinates as rectCadre.
        /// For (0,0,100,50) with BottomRight moved to (120,40), the result is (0,0,120,40). Edge
        /// thumbs and None leave both new sizes at 0, giving a zero-size rect at the original
        /// location.
        /// </summary>
        private Rect RectWhenHandleMoveTo(Rect rectCadre, Point point, ResizingThumb handle)
        {

            var rs = new Rect(rectCadre.X, rectCadre.Y, rectCadre.Width, rectCadre.Height);
            double nWidth = 0.0, nHeight = 0.0;

            switch (handle)
            {
                case ResizingThumb.TopLeft:
                    nWidth = rs.Width + (rectCadre.Left - point.X);
                    nHeight = rs.Height + (rectCadre.Top - point.Y);
                    rs.X = point.X;
                    rs.Y = point.Y;
                    break;
                case ResizingThumb.TopRight:
                    nWidth = rs.Width + (point.X - rectCadre.Right);
                    nHeight = rs.Height + (rectCadre.Top - point.Y);
                    rs.Y = point.Y;
                    break;
                case ResizingThumb.BottomLeft:
                    nWidth = rs.Width + (rectCadre.Left - point.X);
                    nHeight = rs.Height + (point.Y - rectCadre.Bottom);
                    rs.X = point.X;
                    break;
                case ResizingThumb.BottomRight:
                    nWidth = rs.Width + (point.X - rectCadre.Right);
                    nHeight = rs.Height + (point.Y - rectCadre.Bottom);
                    break;
            }

            // Dragging past the opposite corner makes a size negative. The empty rect returned
            // then fails the Width > 0 and Height > 0 tests in GetDeltaRatio.
            if (nWidth < 0 || nHeight < 0) return new Rect(0, 0, 0, 0);
            rs.Width = nWidth;
            rs.Height = nHeight;

            return rs;
        }

        //renvoi le coefficient par lequel devra tre multipli le vecteur pour arriver au bon vecteur
        //pour ce que pt ne sorte pas du container
        private double GetCoefDepMax(Point pt, Point vec)
        {
            // Starts at 1, meaning the whole vector may be applied; each crossed bound can only
            // lower it. For a container 200 wide and pt (190,50) with vec (20,0), the end X of 210
            // gives min(1, 10/20) = 0.5.
            double res = 1.0;

            Point ptEnd = WpfUtil.Add(pt, vec);   //le point aprs mouvement "linaire" de pt
            if (IsPointInContainer(pt))
            {
                if (ptEnd.X < 0 || ptEnd.X > _containerSize.Width || ptEnd.Y < YMin || ptEnd.Y > _containerSize.Height)
                {
                    if (ptEnd.X < 0)
                    {
                        // Fraction of vec.X needed to reach the left edge. If pt.X is already 0,
                        // the factor becomes 0 and the point cannot move left at all.
                        res = Math.Min(res, Math.Abs(pt.X) / Math.Abs(vec.X));
                    }
                    if (ptEnd.X > _containerSize.Width)
                    {
                        res = Math.Min(res, Math.Abs(_containerSize.Width - pt.X) / Math.Abs(vec.X));
                    }
                    // The top limit is YMin rather than 0, so a monthly calendar stops corners 10
                    // units below the container top.
                    if (ptEnd.Y < YMin)
                    {
                        if (pt.Y>ptEnd.Y && pt.Y>=YMin)
                        {
                            res = Math.Min(res, Math.Abs(pt.Y - YMin) / Math.Abs(vec.Y));
                        }
                        else
                        {
                            double distStart = DistanceOutsideContainer(pt);
                            double distEnd = DistanceOutsideContainer(ptEnd);
                            if (distEnd > distStart)
                            {
                                res = 0;
                            }
                        }
                    }
                    if (ptEnd.Y > _containerSize.Height)
                    {
                        res = Math.Min(res, Math.Abs(_containerSize.Height - pt.Y) / Math.Abs(vec.Y));
                    }
                }
            }
            else
            {
                // A point already outside may move fully as long as it does not get further from
                // the container. Any move that increases its distance is blocked with 0.
                double distStart = DistanceOutsideContainer(pt);
                double distEnd = DistanceOutsideContainer(ptEnd);

                if (distEnd > distStart)
                {
                    res = 0;
                }

            }
            return res;
        }

        /// <summary>
        /// Combines the limits of three moving corners (pt1, pt2 and pt3 with displacements dep1,
        /// dep2 and dep3) by taking the smallest factor. It then lowers the factor further so
        /// neither side pt1→pt2 nor pt2→pt3 ends up shorter than 5 units. GetDeltaRatio passes the
        /// dragged corner as pt2 and its neighbours as pt1 and pt3, giving a zero displacement to a
        /// corner that stays fixed.
        /// </summary>
        private double GetCoefDepMax(Point pt1, Point dep1, Point pt2, Point dep2, Point pt3, Point dep3, Point pt4)
        {
            double res = 1.0;
            Point ptEnd = WpfUtil.Add(pt1, dep1);

            res = GetCoefDepMax(pt1, dep1);
            res = Math.Min(res, GetCoefDepMax(pt2, dep2));
            res = Math.Min(res, GetCoefDepMax(pt3, dep3));

            // Corner positions after applying the combined factor, used to measure the resulting
            // side lengths.
            Point ptE2 = WpfUtil.Add(pt1, WpfUtil.Multiply(dep1, res));
            Point ptE3 = WpfUtil.Add(pt2, WpfUtil.Multiply(dep2, res));
            Point ptE4 = WpfUtil.Add(pt3, WpfUtil.Multiply(dep3, res));

            Vector v12Ori = pt2 - pt1;
            Vector v23Ori = pt3 - pt2;
            Vector v12End = ptE3 - ptE2;
            Vector v23End = ptE4 - ptE3;
            double angle12 = Vector.AngleBetween(v12Ori, v12End);
            double angle23 = Vector.AngleBetween(v23Ori, v23End);
            // A side whose direction turned by more than 90° has been pushed past the opposite
            // side. Its length then counts as negative, so it always falls under the 5-unit
            // minimum.
            double width12 = v12End.Length * (Math.Abs(angle12) > 90 ? -1 : 1);
            double width23 = v23End.Length * (Math.Abs(angle23) > 90 ? -1 : 1);

            // Side length is treated as changing linearly with the factor. For a side of length 20
            // that would be 2 long at factor 1, coef = (20-5)/(20-2) ≈ 0.833, which leaves 20 -
            // 0.833×18 = 5.
            if (width12 < 5 || width23 < 5)
            {
                double resBig12 = res;
                double resBig23 = res;
                if (width12 < 5)
                {
                    // Skipped when the side keeps its length, where the formula would divide by
                    // zero.
                    if (v12Ori.Length != width12)
                    {
                        double coef = (v12Ori.Length - 5) / (v12Ori.Length - width12);
                        resBig12 = res * coef;
                    }
                }
                if (width23 < 5)
                {
                    if (v23Ori.Length != width23)
                    {
                        double coef = (v23Ori.Length - 5) / (v23Ori.Length - width23);
                        resBig23 = res * coef;
                    }
                }

                res = Math.Min(resBig12, resBig23);
            }

            return res;
        }

        /// <summary>
        /// Clamps each axis of vDep separately instead of scaling the whole vector, so the move can
        /// change direction. For a container 200 wide and pt.X of 190, a vDep.X of 30 becomes 10,
        /// while vDep.Y is kept if it fits.
        /// </summary>
        private Vector GetVectDepMax(Point pt, Vector vDep)
        {
            Vector vRes = new Vector(vDep.X, vDep.Y);
            Point ptEnd = WpfUtil.Add(pt, WpfUtil.ToPoint(vDep));
            if (IsPointInContainer(pt))
            {
                if (ptEnd.X < 0 || ptEnd.X > _containerSize.Width || ptEnd.Y < YMin || ptEnd.Y > _containerSize.Height)
                {
                    if (ptEnd.X < 0)
                    {
                        vRes.X = -pt.X;
                    }
                    if (ptEnd.X > _containerSize.Width)
                    {
                        vRes.X = _containerSize.Width - pt.X;
                    }
                    if (ptEnd.Y < YMin)
                    {
                        // Brings pt exactly onto the YMin line rather than onto 0.
                        vRes.Y = -(pt.Y-YMin);
                    }
                    if (ptEnd.Y > _containerSize.Height)
                    {
                        vRes.Y = _containerSize.Height - pt.Y;
                    }
                }
            }
            else
            {
                // For a point already outside, only an axis that would take it further out is
                // zeroed. Moves back toward the container pass unchanged.
                if (pt.X < 0 && ptEnd.X < pt.X || pt.X > _containerSize.Width && ptEnd.X > pt.X)
                {
                    vRes.X = 0;
                }

                if (pt.Y < YMin && ptEnd.Y < pt.Y || pt.Y > _containerSize.Height && ptEnd.Y > pt.Y)
                {
                    vRes.Y = 0;
                }
            }
            return vRes;
        }

        /// <summary>
        /// Scales vDep by the factor from GetCoefDepMaxCentreViewBox, keeping its direction.
        /// </summary>
        private Vector GetVectDepMaxCentreViewBox(Point ptCentre, Size szViewBox, Vector vDep)
        {
            double coef = GetCoefDepMaxCentreViewBox(ptCentre, szViewBox, WpfUtil.ToPoint(vDep));
            return WpfUtil.ToVector(WpfUtil.Multiply(WpfUtil.ToPoint(vDep), coef));
        }

        /// <summary>
        /// Finds the factor by which vec can move a view box centre so a view box of szViewBox
        /// stays inside the image. On each axis the centre must stay between half the size and the
        /// image size minus half the size. For an image 1000 wide, a view box 400 wide and centre X
        /// of 750, vec.X of 100 would reach 850 &gt; 800, so res = 50/100 = 0.5. Each failing bound
        /// assigns res in turn, so a Y bound that is crossed replaces an X result.
        /// </summary>
        private double GetCoefDepMaxCentreViewBox(Point ptCentre, Size szViewBox, Point vec)
        {
            double res = 1.0;
            Point ptNewCentre = WpfUtil.Add(ptCentre, vec);
            Point ptTopLeft = WpfUtil.Add(ptNewCentre, new Point(-szViewBox.Width / 2, -szViewBox.Height / 2));
            Point ptBottomRight = WpfUtil.Add(ptNewCentre, new Point(szViewBox.Width / 2, szViewBox.Height / 2));

            double marginLeft = (szViewBox.Width / 2);
            double marginRight = _imageSize.Width - (szViewBox.Width / 2);
            double marginTop = (szViewBox.Height / 2);
            double marginBottom = _imageSize.Height - (szViewBox.Height / 2);
            if (!IsPointInImage(ptTopLeft) || !IsPointInImage(ptBottomRight))
            {
                if (ptNewCentre.X < marginLeft)
                {
                    res = ((marginLeft - ptCentre.X) / vec.X);
                }
                if (ptNewCentre.X > marginRight)
                {
                    res = ((marginRight - ptCentre.X) / vec.X);
                }
                if (ptNewCentre.Y < marginTop)
                {
                    res = ((marginTop - ptCentre.Y) / vec.Y);
                }
                if (ptNewCentre.Y > marginBottom)
                {
                    res = ((marginBottom - ptCentre.Y) / vec.Y);
                }
            }


            //Assert pour save dans les logs
            if (double.IsInfinity(res) || double.IsNaN(res))
            {
                // A zero vec component on a crossed bound yields infinity or NaN. It is only
                // logged and still returned; moveViewbox then replaces such a centre with the
                // image centre.
                App.LOGGER.Debug(" Cadre : GetCoefDepMaxCentreViewBox : ANOMALIE LORS DE LA DETERMINATION DE COEFMAX !!! " + res);
            }

            return res;
        }



        /// <summary>
        /// Turns the raw drag delta sumDelta into the displacement of thumb resThb that moveThumb
        /// will apply. Edge thumbs keep only the part of the delta that WpfUtil.ProjectionOrtho
        /// gives along the frame's width direction (Left, Right) or height direction (Top, Bottom).
        /// That part is scaled so no moving corner leaves the container and the resized side stays
        /// at least 5 units. Corner thumbs choose between two candidate moves built from the
        /// frame's width-to-height ratio, then apply the same limits.
        /// </summary>
        private Point GetDeltaRatio(Point sumDelta, ResizingThumb resThb)
        {
            double deltaRatio = 0;
            double coef = 1.0;
            Point deltaLongueur = new Point();
            Vector vecLongueurSouhaitee = new Vector();
            Vector vecLargeurSouhaitee = new Vector();

            if (resThb == ResizingThumb.BottomLeft || resThb == ResizingThumb.TopRight)
            {
                vecLongueurSouhaitee = new Vector(this._rect.Width, -this._rect.Height);
                vecLargeurSouhaitee = (this._bottomLeft - this._topRight);
            }
            if (resThb == ResizingThumb.BottomRight || resThb == ResizingThumb.TopLeft)
            {
                vecLongueurSouhaitee = new Vector(this._rect.Width, this._rect.Height);
                vecLargeurSouhaitee = (this._bottomRight - this._topLeft);
            }
            if (resThb == ResizingThumb.Left || resThb == ResizingThumb.Right)
            {
                vecLongueurSouhaitee = new Vector(this._rect.Width, 0);
                vecLargeurSouhaitee = (this._topRight - this._topLeft);
            }
            if (resThb == ResizingThumb.Top || resThb == ResizingThumb.Bottom)
            {
                vecLongueurSouhaitee = new Vector(0, this._rect.Height);
                vecLargeurSouhaitee = (this._bottomLeft - this._topLeft);
            }

            RotateTransform transformPointCadre = new RotateTransform(this._angle);

            if (resThb == ResizingThumb.BottomLeft || resThb == ResizingThumb.TopRight || resThb == ResizingThumb.BottomRight || resThb == ResizingThumb.TopLeft)
            {
                // Signed width-to-height ratio of the unrotated frame, negative for BottomLeft and
                // TopRight. For a 200×100 frame it is 2, or -2 for those two thumbs.
                deltaRatio = vecLongueurSouhaitee.X / vecLongueurSouhaitee.Y;
            }

            if (resThb == ResizingThumb.Left || resThb == ResizingThumb.Right)
            {
                deltaLongueur = WpfUtil.ProjectionOrtho(vecLargeurSouhaitee, sumDelta);
                coef = 1.0;

                if (resThb == ResizingThumb.Left)
                {
                    //explication: on dit que l'on ne veut pas sortir le point 1 du container, qu'il est fixe
                    coef = GetCoefDepMax(this.BottomLeft, deltaLongueur, this.TopLeft, deltaLongueur, this.TopRight, new Point(0, 0), this.BottomRight);
                }
                else
                {
                    // Right edge: TopRight and BottomRight move by the projected delta while
                    // BottomLeft stays, so the limit covers both moving corners and the changing
                    // bottom side BottomRight→BottomLeft.
                    coef = GetCoefDepMax(this.TopRight, deltaLongueur, this.BottomRight, deltaLongueur, this.BottomLeft, new Point(0, 0), this.TopLeft);
                }
                deltaLongueur = WpfUtil.Multiply(deltaLongueur, coef);

                return deltaLongueur;
            }

            if (resThb == ResizingThumb.Top || resThb == ResizingThumb.Bottom)
            {
                deltaLongueur = WpfUtil.ProjectionOrtho(vecLargeurSouhaitee, sumDelta);
                coef = 1.0;

                if (resThb == ResizingThumb.Top)
                {
                    // Top edge: TopLeft and TopRight move while BottomRight stays, so the checked
                    // sides are the top side and the changing right side TopRight→BottomRight.
                    coef = GetCoefDepMax(this.TopLeft, deltaLongueur, this.TopRight, deltaLongueur, this.BottomRight, new Point(0, 0), this.BottomLeft);
                }
                else
                {
                    coef = GetCoefDepMax(this.BottomRight, deltaLongueur, this.BottomLeft, deltaLongueur, this.TopLeft, new Point(0, 0), this.TopRight);
                }
                deltaLongueur = WpfUtil.Multiply(deltaLongueur, coef);

                return deltaLongueur;
            }


            // Only corner thumbs reach this point. The handle is the rotated corner in container
            // coordinates.
            Point ptHandle = GetHandle(resThb);

            // The raw drag target, rounded to 3 decimals.
            Point ptEnd = new Point(Math.Round(ptHandle.X + sumDelta.X, 3), Math.Round(ptHandle.Y + sumDelta.Y, 3));

            // On met le sumDelta dans le repre du cadre.
            RotateTransform rt = new RotateTransform(-_angle);
            // Turning without a centre treats sumDelta as a vector, giving its components along
            // the frame's own axes.
            Point ptDeltaInCadre = rt.Transform(sumDelta);

            // On applique le sumDelta sur le bon axe du cadre.
            RotateTransform rtCadre = new RotateTransform(_angle, CentreCadre.X, CentreCadre.Y);
            RotateTransform rtCadreInv = new RotateTransform(-_angle, CentreCadre.X, CentreCadre.Y);

            // Handle in the unrotated frame, where _rect's coordinates apply.
            Point ptHandleInCadre = rtCadreInv.Transform(ptHandle);

            // Two candidate end points are built with deltaRatio: one by WpfUtil.TranslatePointX
            // from the delta's X component, one by WpfUtil.TranslatePointY from its Y component.
            // Both are turned back into container coordinates and expressed as deltas from the
            // handle.
            Point ptEndInCadreX = WpfUtil.TranslatePointX(ptHandleInCadre, ptDeltaInCadre.X, deltaRatio);
            Point ptEndInCadreY = WpfUtil.TranslatePointY(ptHandleInCadre, ptDeltaInCadre.Y, deltaRatio);

            Point ptEndX = rtCadre.Transform(ptEndInCadreX);
            Point ptEndY = rtCadre.Transform(ptEndInCadreY);

            Point ptDeltaRealX = new Point(ptEndX.X - ptHandle.X, ptEndX.Y - ptHandle.Y);
            Point ptDeltaRealY = new Point(ptEndY.X - ptHandle.X, ptEndY.Y - ptHandle.Y);

            // Raw target in unrotated frame coordinates, used to judge which candidate frame the
            // pointer actually lies in.
            Point ptRef = rtCadreInv.Transform(ptEnd);

            // Frames that would result from each candidate, in unrotated coordinates. A candidate
            // crossing the opposite corner yields an empty rect and is rejected by the size tests
            // below.
            Rect rExBoundsXVec = RectWhenHandleMoveTo(this._rect, ptEndInCadreX, resThb);
            Rect rExBoundsYVec = RectWhenHandleMoveTo(this._rect, ptEndInCadreY, resThb);

            bool bResTrouve = false;
            if (rExBoundsXVec.Width > 0 && rExBoundsXVec.Height > 0 && rExBoundsXVec.Contains(ptRef))
            {
                deltaLongueur = ptDeltaRealX;
                bResTrouve = true;
            }

            // When both candidates contain the target, this later test wins and the Y-based
            // candidate is used.
            if (rExBoundsYVec.Width > 0 && rExBoundsYVec.Height > 0 && rExBoundsYVec.Contains(ptRef))
            {
                deltaLongueur = ptDeltaRealY;
                bResTrouve = true;
            }

            if (!bResTrouve)
            {
                // When neither candidate contains the target, the one giving the larger frame area
                // is kept, with ties going to the Y-based one.
                if (rExBoundsXVec.Width * rExBoundsXVec.Height > rExBoundsYVec.Width * rExBoundsYVec.Height)
                {
                    deltaLongueur = ptDeltaRealX;
                }
                else
                {
                    deltaLongueur = ptDeltaRealY;
                }
            }

            coef = 1;
            
            // Moving a corner also drags its two neighbours along the frame sides. The projections
            // of the chosen delta on the width and height directions are those neighbours'
            // displacements, matching what moveTopLeft and its siblings apply.
            Vector normaleW = TopRight - TopLeft;
            Vector normaleH = BottomLeft - TopLeft;
            Point ptProjNormW = WpfUtil.ProjectionOrtho(normaleW, deltaLongueur);
            Point ptProjNormH = WpfUtil.ProjectionOrtho(normaleH, deltaLongueur);

            if (resThb == ResizingThumb.TopLeft)
            {
                // For TopLeft, BottomRight is the fixed corner, so the checks cover BottomLeft,
                // TopLeft and TopRight and the two sides between them.
                coef = GetCoefDepMax(BottomLeft, ptProjNormW, TopLeft, deltaLongueur, TopRight, ptProjNormH, BottomRight);
            }
            if (resThb == ResizingThumb.TopRight)
            {
                coef = GetCoefDepMax(TopLeft, ptProjNormH, TopRight, deltaLongueur, BottomRight, ptProjNormW, BottomLeft);
            }
            if (resThb == ResizingThumb.BottomRight)
            {
                coef = GetCoefDepMax(TopRight, ptProjNormW, BottomRight, deltaLongueur, BottomLeft, ptProjNormH, TopLeft);
            }
            if (resThb == ResizingThumb.BottomLeft)
            {
                coef = GetCoefDepMax(BottomRight, ptProjNormH, BottomLeft, deltaLongueur, TopLeft, ptProjNormW, TopRight);
            }


            Point deltaLongueur2 = WpfUtil.Multiply(deltaLongueur, coef);

            return deltaLongueur2;
        }

        



        /// <summary>
        /// Dispatches a displacement to the move routine for the given thumb; None translates the
        /// whole frame. Each routine changes the corner points and refreshes RectMax but leaves
        /// _rect as it was.
        /// </summary>
        protected void moveThumb(ResizingThumb thbToMove, Point delta)
        {
            switch (thbToMove)
            {
                case ResizingThumb.TopLeft:
                    moveTopLeft(delta);
                    break;
                case ResizingThumb.TopRight:
                    moveTopRight(delta);
                    break;
                case ResizingThumb.BottomRight:
                    moveBottomRight(delta);
                    break;
                case ResizingThumb.BottomLeft:
                    moveBottomLeft(delta);
                    break;
                case ResizingThumb.Left:
                    moveLeft(delta);
                    break;
                case ResizingThumb.Top:
                    moveTop(delta);
                    break;
                case ResizingThumb.Right:
                    moveRight(delta);
                    break;
                case ResizingThumb.Bottom:
                    moveBottom(delta);
                    break;
                case ResizingThumb.None:
                    moveAll(delta);
                    break;
            }
        }

        private void moveAll(Point delta)
        {
            TopLeft = WpfUtil.Add(TopLeft, delta);
            TopRight = WpfUtil.Add(TopRight, delta);
            BottomLeft = WpfUtil.Add(BottomLeft, delta);
            BottomRight = WpfUtil.Add(BottomRight, delta);
            RectMaxUpdate();
        }

        /// <summary>
        /// BottomRight, the opposite corner, is never touched, so it stays fixed. TopLeft takes the
        /// full delta. BottomLeft takes the part WpfUtil.ProjectionOrtho gives along the bottom
        /// side, and TopRight the part along the left side.
        /// </summary>
        private void moveTopLeft(Point delta)
        {
            Vector v1 = BottomRight - BottomLeft;
            Vector v2 = TopLeft - BottomLeft;
            Point dep1 = WpfUtil.ProjectionOrtho(v1, delta);
            Point dep2 = WpfUtil.ProjectionOrtho(v2, delta);

            TopLeft = WpfUtil.Add(TopLeft, delta);
            BottomLeft = WpfUtil.Add(BottomLeft, dep1);
            TopRight = WpfUtil.Add(TopRight, dep2);
            RectMaxUpdate();
        }

        /// <summary>
        /// Same scheme as moveTopLeft, with BottomLeft as the fixed corner.
        /// </summary>
        private void moveTopRight(Point delta)
        {
            Vector v1 = BottomRight - BottomLeft;
            Vector v2 = TopLeft - BottomLeft;
            Point dep1 = WpfUtil.ProjectionOrtho(v1, delta);
            Point dep2 = WpfUtil.ProjectionOrtho(v2, delta);

            TopRight = WpfUtil.Add(TopRight, delta);
            TopLeft = WpfUtil.Add(TopLeft, dep2);
            BottomRight = WpfUtil.Add(BottomRight, dep1);
            RectMaxUpdate();
        }

        /// <summary>
        /// Same scheme as moveTopLeft, with TopLeft as the fixed corner.
        /// </summary>
        private void moveBottomRight(Point delta)
        {
            Vector v1 = BottomRight - BottomLeft;
            Vector v2 = TopLeft - BottomLeft;
            Point dep1 = WpfUtil.ProjectionOrtho(v1, delta);
            Point dep2 = WpfUtil.ProjectionOrtho(v2, delta);

            BottomRight = WpfUtil.Add(BottomRight, delta);
            TopRight = WpfUtil.Add(TopRight, dep1);
            BottomLeft = WpfUtil.Add(BottomLeft, dep2);
            RectMaxUpdate();
        }

        /// <summary>
        /// Same scheme as moveTopLeft, with TopRight as the fixed corner.
        /// </summary>
        private void moveBottomLeft(Point delta)
        {
            Vector v1 = BottomRight - BottomLeft;
            Vector v2 = TopLeft - BottomLeft;
            Point dep1 = WpfUtil.ProjectionOrtho(v1, delta);
            Point dep2 = WpfUtil.ProjectionOrtho(v2, delta);

            BottomLeft = WpfUtil.Add(BottomLeft, delta);
            TopLeft = WpfUtil.Add(TopLeft, dep1);
            BottomRight = WpfUtil.Add(BottomRight, dep2);
            RectMaxUpdate();
        }

        /// <summary>
        /// Only the part of delta along the bottom side moves the left pair of corners, so the
        /// right side stays fixed and the side direction is kept.
        /// </summary>
        private void moveLeft(Point delta)
        {
            Vector v1 = BottomRight - BottomLeft;
            Point dep1 = WpfUtil.ProjectionOrtho(v1, delta);

            TopLeft = WpfUtil.Add(TopLeft, dep1);
            BottomLeft = WpfUtil.Add(BottomLeft, dep1);
            RectMaxUpdate();
        }

        /// <summary>
        /// Only the part of delta along the left side moves the top pair of corners, leaving the
        /// bottom pair fixed.
        /// </summary>
        private void moveTop(Point delta)
        {
            Vector v1 = TopLeft - BottomLeft;
            Point dep1 = WpfUtil.ProjectionOrtho(v1, delta);

            TopLeft = WpfUtil.Add(TopLeft, dep1);
            TopRight = WpfUtil.Add(TopRight, dep1);
            RectMaxUpdate();
        }

        /// <summary>
        /// Mirror of moveLeft for the right pair of corners.
        /// </summary>
        private void moveRight(Point delta)
        {
            Vector v1 = BottomRight - BottomLeft;
            Point dep1 = WpfUtil.ProjectionOrtho(v1, delta);

            TopRight = WpfUtil.Add(TopRight, dep1);
            BottomRight = WpfUtil.Add(BottomRight, dep1);
            RectMaxUpdate();
        }

        /// <summary>
        /// Mirror of moveTop for the bottom pair of corners.
        /// </summary>
        private void moveBottom(Point delta)
        {
            Vector v1 = TopLeft - BottomLeft;
            Point dep1 = WpfUtil.ProjectionOrtho(v1, delta);

            BottomLeft = WpfUtil.Add(BottomLeft, dep1);
            BottomRight = WpfUtil.Add(BottomRight, dep1);
            RectMaxUpdate();
        }

        /// <summary>
        /// Maps an edge thumb through each full quarter turn of angleRotation, while corner thumbs
        /// pass through unchanged. Left at 180° becomes Bottom, then Right. At -30°, normalised to
        /// 330°, three steps take Left to Bottom, Right and finally Top.
        /// </summary>
        private ResizingThumb GetResizingThumbViewBox(ResizingThumb resThbMove, double angleRotation)
        {
            ResizingThumb res = resThbMove;
            // Only one 360 is added, so an angle below -360 stays negative, skips the loop and
            // leaves the thumb unchanged.
            if (angleRotation < 0)
                angleRotation += 360;
            while (angleRotation >= 90)
            {
                switch (res)
                {
                    case ResizingThumb.Left:
                        res = ResizingThumb.Bottom;
                        break;
                    case ResizingThumb.Top:
                        res = ResizingThumb.Left;
                        break;
                    case ResizingThumb.Right:
                        res = ResizingThumb.Top;
                        break;
                    case ResizingThumb.Bottom:
                        res = ResizingThumb.Right;
                        break;
                    default:
                        break;
                }
                angleRotation -= 90;
            }
            return res;
        }

        /// <summary>
        /// Ratio by which turning the frame's size by the image angle enlarges its bounding box,
        /// never below 1. A 100×100 frame at 45° has bounds of about 141.42 on each side, giving
        /// about 1.414.
        /// </summary>
        private static double GetScaleViewBox(Cadre cadre)
        {
            Rect rectHor = new Rect(new Size(cadre.Rect.Width, cadre.Rect.Height));
            RotateTransform rotaImage = new RotateTransform(cadre._angleImage, cadre.Rect.Width / 2, cadre.Rect.Height / 2);
            Rect rectHorRotated = rotaImage.TransformBounds(rectHor);
            double ratioWidth = rectHorRotated.Width / rectHor.Width;
            double ratioHeight = rectHorRotated.Height / rectHor.Height;
            double newScale = Math.Max(1, Math.Max(ratioWidth, ratioHeight));
            return newScale;
        }

        /// <summary>
        /// Runs on the new frame with the pre-move frame as oldCadre. It resizes and shifts the
        /// view box so the image keeps its scale relative to the frame, tries fallbacks until all
        /// four view box corners lie in the image, then recomputes _zoom and _scaleImage.
        /// </summary>
        private void moveViewbox(Point delta, ResizingThumb resThb, Cadre oldCadre)
        {
            Vector vectViewRight = ViewBoxBottomRight - ViewBoxBottomLeft;
            Vector vectViewUp = ViewBoxTopLeft - ViewBoxBottomLeft;

            //changement de repre du delta donn
            RotateTransform rt = new RotateTransform(-(_angle + _angleImage));
            // Turned by the combined frame and image angle, so the delta lines up with the view
            // box axes in image space.
            delta = rt.Transform(delta);

            double deltaX = delta.X;
            double deltaY = delta.Y;

            // Frame units become image units through the old view-box-to-frame ratio. For a frame
            // 200 wide showing 400 image units, a 10-unit drag becomes 20.
            double deltaWidth = Math.Round(deltaX * oldCadre._viewBox.Width / oldCadre.Rect.Width, 4);
            double deltaHeight = Math.Round(deltaY * oldCadre._viewBox.Height / oldCadre.Rect.Height, 4);
            Point deltaBoth = new Point(deltaWidth, deltaHeight);
            Point newViewBoxCenter = new Point();
            // Only one side of the frame moves, so the view box centre shifts by half the scaled
            // delta.
            newViewBoxCenter = WpfUtil.Add(CentreViewBox, WpfUtil.Multiply(deltaBoth, 0.5));
            double deltaWidthFull = this.Rect.Width - oldCadre.Rect.Width;
            double deltaHeightFull = this.Rect.Height - oldCadre.Rect.Height;
            // The new size is the old view box size plus the frame's size change at the same
            // ratio, which keeps the image scale constant.
            double newViewBoxWidth = Math.Round(deltaWidthFull * oldCadre._viewBox.Width / oldCadre.Rect.Width, 3) + oldCadre._viewBox.Width;
            double newViewBoxHeight = Math.Round(deltaHeightFull * oldCadre._viewBox.Height / oldCadre.Rect.Height, 3) + oldCadre._viewBox.Height;

            Rect rs = new Rect(new Point(newViewBoxCenter.X - newViewBoxWidth / 2, newViewBoxCenter.Y - newViewBoxHeight / 2), new Size(newViewBoxWidth, newViewBoxHeight));
            rs = WpfUtil.Round(rs, 3);
            // The candidate is passed through ToolResize.ZoneCoerce against the image size before
            // it is applied.
            ToolResize.ZoneCoerce(ref rs, this._imageSize);
            this.SetViewBox(rs);
            // The loop body ends with an unconditional break, so it runs at most once. Its three
            // steps are fallbacks tried in order until IsViewBoxCorrect holds.
            while (!IsViewBoxCorrect())
            {
                Size viewBoxSizeReal = ViewBoxBoundsSize();
                Size viewBoxSize = ViewBoxSize();
                // First fallback, used when the unrotated view box is bigger than the image. It
                // keeps the current centre and uses the largest view box with the frame's shape
                // that fits the image.
                if (viewBoxSize.Width > _imageSize.Width || viewBoxSize.Height > _imageSize.Height)
                {
                    //debordement VB > limites : on centre sur le milieu et on essaye d'agrandir au max (dans les limites) en conservant le milieu
                    Rect vb = ViewBox;
                    Point vbCentre = CentreViewBox;
                    Rect vbFull = oldCadre.GetViewBoxFull(Rect);
                    rs = new Rect(new Point(vbCentre.X - vbFull.Width / 2, vbCentre.Y - vbFull.Height / 2), vbFull.Size);
                    rs = WpfUtil.Round(rs, 3);
                    // Overhangs below 0.1, such as rounding leaves, are shifted back inside. For
                    // rs.X = -0.05 the rect moves right by 0.05, while -0.5 is left for
                    // ZoneCoerce.
                    double limit = 0.1;
                    if (rs.X < 0 && Math.Abs(rs.X) < limit)
                    {
                        rs.Offset(-rs.X, 0);
                    }
                    if (rs.Y < 0 && Math.Abs(rs.Y) < limit)
                    {
                        rs.Offset(0, -rs.Y);
                    }
                    if (rs.BottomRight.X > _imageSize.Width && rs.BottomRight.X - _imageSize.Width < limit)
                    {
                        rs.Offset(-(rs.BottomRight.X - _imageSize.Width), 0);
                    }
                    if (rs.BottomRight.Y > _imageSize.Height && rs.BottomRight.Y - _imageSize.Height < limit)
                    {
                        rs.Offset(0, -(rs.BottomRight.Y - _imageSize.Height));
                    }

                    ToolResize.ZoneCoerce(ref rs, this._imageSize);
                    this.SetViewBox(rs);
                    if (IsViewBoxCorrect())
                    {
                        break;
                    }
                }
                // Second fallback: restart from the old centre and shrink the centre move with
                // GetVectDepMaxCentreViewBox so the current view box size fits.
                if (!oldCadre.IsPointInImage(this.ViewBox.TopLeft) || !oldCadre.IsPointInImage(this.ViewBox.BottomRight))
                {
                    //debordement des limites, il faut limiter le dplacement

                    newViewBoxCenter = oldCadre.CentreViewBox;
                    Vector deltaViewBox = GetVectDepMaxCentreViewBox(oldCadre.CentreViewBox, this.ViewBox.Size, WpfUtil.ToVector(WpfUtil.Multiply(deltaBoth, 0.5)));
                    newViewBoxCenter = WpfUtil.Add(newViewBoxCenter, WpfUtil.ToPoint(deltaViewBox));


                    // A NaN or infinite factor from GetCoefDepMaxCentreViewBox ends up here, and
                    // the view box is centred on the image instead.
                    if (double.IsNaN(newViewBoxCenter.X) || double.IsInfinity(newViewBoxCenter.X) || double.IsNaN(newViewBoxCenter.Y) || double.IsInfinity(newViewBoxCenter.Y))
                    {
                        newViewBoxCenter = new Point(oldCadre._imageSize.Width / 2, oldCadre._imageSize.Height / 2);
                    }

                    rs = new Rect(new Point(newViewBoxCenter.X - this.ViewBox.Size.Width / 2, newViewBoxCenter.Y - this.ViewBox.Size.Height / 2), this.ViewBox.Size);
                    rs = WpfUtil.Round(rs, 3);
                    ToolResize.ZoneCoerce(ref rs, this._imageSize);
                    this.SetViewBox(rs);
                    if (IsViewBoxCorrect())
                    {
                        break;
                    }
                }

                // Last resort: centre the current size on the image and keep whatever ZoneCoerce
                // yields.
                newViewBoxCenter = WpfUtil.ToPoint(WpfUtil.CenterVector(this._imageSize));
                rs = new Rect(new Point(newViewBoxCenter.X - this.ViewBox.Size.Width / 2, newViewBoxCenter.Y - this.ViewBox.Size.Height / 2), this.ViewBox.Size);
                rs = WpfUtil.Round(rs, 3);
                ToolResize.ZoneCoerce(ref rs, this._imageSize);
                this.SetViewBox(rs);
                break;
            }

            // Zoom is the mean of the width and height ratios between the full view box for the
            // frame and the view box. A full box of 800×600 against a view box of 400×300 gives 2.
            Rect vbFull2 = GetViewBoxFull(_rect);
            double vbRatioWidth = vbFull2.Width / _viewBox.Width;
            double vbRatioHeight = vbFull2.Height / _viewBox.Height;
            _zoom = (vbRatioHeight + vbRatioWidth) / 2;

            // Same computation as GetScaleViewBox, applied to this frame's new size.
            Rect rectHor = new Rect(new Size(Rect.Width, Rect.Height));
            RotateTransform rotaImage = new RotateTransform(this._angleImage, Rect.Width / 2, Rect.Height / 2);
            Rect rectHorRotated = rotaImage.TransformBounds(rectHor);
            double ratioWidth = rectHorRotated.Width / rectHor.Width;
            double ratioHeight = rectHorRotated.Height / rectHor.Height;
            double newScale = Math.Max(1, Math.Max(ratioWidth, ratioHeight));
            this._scaleImage = newScale;
        }

        /// <summary>
        /// Shifts the two left view box corners by the part of delta along the bottom side.
        /// _viewBox itself and the right corners are left as they were.
        /// </summary>
        private static void MoveViewBoxLeft(Cadre cadre, Point delta)
        {
            Vector vv2 = cadre.ViewBoxBottomRight - cadre.ViewBoxBottomLeft;

            Point depReal = WpfUtil.ProjectionOrtho(vv2, delta);

            cadre.ViewBoxTopLeft = WpfUtil.Add(cadre.ViewBoxTopLeft, depReal);
            cadre.ViewBoxBottomLeft = WpfUtil.Add(cadre.ViewBoxBottomLeft, depReal);
        }

        /// <summary>
        /// Inclusive test that all four rotated view box corners lie within 0..width and 0..height
        /// of the image.
        /// </summary>
        public bool IsViewBoxCorrect()
        {
            return this.IsPointInImage(this.ViewBoxTopLeft) && this.IsPointInImage(this.ViewBoxTopRight) && this.IsPointInImage(this.ViewBoxBottomRight) && this.IsPointInImage(this.ViewBoxBottomLeft);
        }

        /// <summary>
        /// Axis-aligned extent of the rotated view box corners. It differs from ViewBoxSize when
        /// the view box is rotated; for example, a 100×50 box at 90° gives 50×100.
        /// </summary>
        public Size ViewBoxBoundsSize()
        {
            double minX = Math.Min(Math.Min(this.ViewBoxTopLeft.X, this.ViewBoxTopRight.X), Math.Min(this.ViewBoxBottomLeft.X, this.ViewBoxBottomRight.X));
            double maxX = Math.Max(Math.Max(this.ViewBoxTopLeft.X, this.ViewBoxTopRight.X), Math.Max(this.ViewBoxBottomLeft.X, this.ViewBoxBottomRight.X));
            double minY = Math.Min(Math.Min(this.ViewBoxTopLeft.Y, this.ViewBoxTopRight.Y), Math.Min(this.ViewBoxBottomLeft.Y, this.ViewBoxBottomRight.Y));
            double maxY = Math.Max(Math.Max(this.ViewBoxTopLeft.Y, this.ViewBoxTopRight.Y), Math.Max(this.ViewBoxBottomLeft.Y, this.ViewBoxBottomRight.Y));
            return new Size(maxX - minX, maxY - minY);
        }

        /// <summary>
        /// Recovers the unrotated size by turning TopLeft and BottomRight back about their
        /// midpoint, the same way UpdateViewBoxFromCorner does.
        /// </summary>
        public Size ViewBoxSize()
        {
            Point ptCentreViewBox = new Point((ViewBoxTopLeft.X + ViewBoxBottomRight.X) / 2, (ViewBoxTopLeft.Y + ViewBoxBottomRight.Y) / 2);
            RotateTransform rt = new RotateTransform(-this._angleImage, ptCentreViewBox.X, ptCentreViewBox.Y);
            Point ptMin = rt.Transform(this.ViewBoxTopLeft);
            Point ptMax = rt.Transform(this.ViewBoxBottomRight);
            return new Size(ptMax.X - ptMin.X, ptMax.Y - ptMin.Y);
        }

        private bool IsPointInImage(Point pt)
        {
            return (pt.X >= 0 && pt.X <= _imageSize.Width && pt.Y >= 0 && pt.Y <= _imageSize.Height);
        }
        /// <summary>
        /// Signed overflow per axis, zero when inside. For an image 100 wide, X = -5 gives -5 and X
        /// = 110 gives 10.
        /// </summary>
        private Point DeltaOutsideImage(Point pt)
        {
            double dX = 0, dY = 0;
            if (pt.X < 0)
            {
                dX = pt.X;
            }
            if (pt.X > _imageSize.Width)
            {
                dX = pt.X - _imageSize.Width;
            }
            if (pt.Y < 0)
            {
                dY = pt.Y;
            }
            if (pt.Y > _imageSize.Height)
            {
                dY = pt.Y - _imageSize.Height;
            }
            return new Point(dX, dY);
        }
        /// <summary>
        /// For an edge thumb, finds how far the view box must slide along one side direction to
        /// bring that edge's two corners back into the image. Each outside corner's overflow,
        /// divided by the direction's components, gives a multiple of the direction, and the
        /// larger-magnitude one is used. The result is the negated multiple of the direction.
        /// Corner thumbs and None keep ptOR and ptOP at (0,0), which lies inside any image of
        /// non-negative size, so the translation is zero.
        /// </summary>
        private Vector GetViewBoxTranslation(ResizingThumb resThbViewBox)
        {
            Vector vectViewRight = ViewBoxBottomRight - ViewBoxBottomLeft;
            Vector vectViewUp = ViewBoxTopLeft - ViewBoxBottomLeft;
            Vector deltaOR = new Vector();
            Point ptOR = new Point();
            Point ptOP = new Point();

            switch (resThbViewBox)
            {
                case ResizingThumb.Left:
                    deltaOR = vectViewRight;
                    ptOR = ViewBoxBottomLeft;
                    ptOP = ViewBoxTopLeft;
                    break;
                case ResizingThumb.Top:
                    deltaOR = vectViewUp;
                    ptOR = ViewBoxTopLeft;
                    ptOP = ViewBoxTopRight;
                    break;
                case ResizingThumb.Right:
                    deltaOR = vectViewRight;
                    ptOR = ViewBoxTopRight;
                    ptOP = ViewBoxBottomRight;
                    break;
                case ResizingThumb.Bottom:
                    deltaOR = vectViewUp;
                    ptOR = ViewBoxBottomRight;
                    ptOP = ViewBoxBottomLeft;
                    break;
                default:
                    break;
            }

            double coefDep = 0;
            if (!IsPointInImage(ptOR))
            {
                Point deltaOutside = DeltaOutsideImage(ptOR);
                double val1 = deltaOutside.X / deltaOR.X;
                double val2 = deltaOutside.Y / deltaOR.Y;
                if (Math.Abs(val1) > Math.Abs(val2))
                {
                    coefDep = val1;
                }
                else
                {
                    coefDep = val2;
                }
            }

            if (!IsPointInImage(ptOP))
            {
                Point deltaOutside = DeltaOutsideImage(ptOP);
                double val1 = deltaOutside.X / deltaOR.X;
                double val2 = deltaOutside.Y / deltaOR.Y;

                if (coefDep < Math.Max(Math.Abs(val1), Math.Abs(val2)))
                {
                    if (Math.Abs(val1) > Math.Abs(val2))
                    {
                        coefDep = val1;
                    }
                    else
                    {
                        coefDep = val2;
                    }
                }
            }
            Vector deltaRes = new Vector(-deltaOR.X * coefDep, -deltaOR.Y * coefDep);
            return deltaRes;
        }

        /// <summary>
        /// Largest centred region of the image with the frame's aspect ratio. For an image 1000×800
        /// (ratio 1.25) and a frame 200×100 (ratio 2), the height becomes (int)(1000/2) = 500 and Y
        /// = (800-500)/2 = 150, giving (0,150,1000,500).
        /// </summary>
        private Rect GetViewBoxFull(Rect cadre)
        {
            double imageWidth = _imageSize.Width;
            double imageHeight = _imageSize.Height;
            double RatioImage = imageWidth / imageHeight;
            double RatioCadre = cadre.Width / cadre.Height;
            Rect newViewBox = new Rect();
            if (RatioImage <= RatioCadre) //if the image is "height" dominant
            {
                // The cast to int truncates, so the result can fall up to one unit short of the
                // exact ratio.
                int newHeight = (int)((double)_imageSize.Width / RatioCadre);
                newViewBox.X = 0;
                newViewBox.Y = (_imageSize.Height - newHeight) / 2d;
                newViewBox.Width = _imageSize.Width;
                newViewBox.Height = (double)newHeight;
            }
            else
            {
                int newWidth = (int)((double)_imageSize.Height * RatioCadre);
                newViewBox.X = (_imageSize.Width - newWidth) / 2d;
                newViewBox.Y = 0;
                newViewBox.Width = (double)newWidth;
                newViewBox.Height = _imageSize.Height;
            }
            newViewBox = WpfUtil.Round(newViewBox, 3);
            return newViewBox;
        }

        /// <summary>
        /// Hit test for a container point. The point is turned back by -_angle about the frame
        /// centre and checked against the unrotated rect; Rect.Contains counts points on the edges
        /// as inside.
        /// </summary>
        public bool Contains(Point pt)
        {
            Point ptParam = pt;
            //si angle non-null, on transforme le point dans le repre du rectangle
            if (_angle != 0)
            {
                RotateTransform rt = new RotateTransform(-this._angle, WpfUtil.Center(this._rect).X, WpfUtil.Center(this._rect).Y);

                ptParam = rt.Transform(pt);
            }
            return _rect.Contains(ptParam);
        }

        /// <summary>
        /// Inclusive containment, with YMin as the top limit.
        /// </summary>
        private bool IsPointInContainer(Point pt)
        {
            return pt.X >= 0 && pt.X <= _containerSize.Width && pt.Y >= YMin && pt.Y <= _containerSize.Height;
        }

        /// <summary>
        /// All four corners must pass; a frame touching the container edge still counts as inside.
        /// </summary>
        public bool IsCadreInContainer()
        {
            return (IsPointInContainer(TopLeft) && IsPointInContainer(TopRight) && IsPointInContainer(BottomRight) && IsPointInContainer(BottomLeft));
        }

        //fonctionne aussi pour retourner la distance introduite depuis que le point est en dehors
        private double DistanceOutsideContainer(Point pt)
        {
            // Distance from pt to the nearest point of the container box, 0 when inside. For a
            // container 200×100 with YMin 0, the point (210,-5) gives sqrt(10² + 5²) ≈ 11.18.
            double depX = Math.Max(0, pt.X < 0 ? Math.Abs(pt.X) : pt.X - _containerSize.Width);
            double depY = Math.Max(0, pt.Y < YMin ? YMin - pt.Y : pt.Y - _containerSize.Height);

            return Math.Sqrt(depX * depX + depY * depY);
        }

         /// <summary>
         /// C#'s % keeps the sign of its left operand, so 350 + 20 gives 10 but -10 + -20 stays
         /// -30. The view box, scale and zoom carry over unchanged.
         /// </summary>
         public Cadre Rotate(double angleToAdd)
        {
            double angle = (this._angle + angleToAdd) % 360;
            Cadre res = new Cadre(this._rect, angle, this._containerSize, this._viewBox, this._angleImage, this._scaleImage, this._zoom, this._imageSize, this._monthlyCalendar);
            return res;
        }
        /// <summary>
        /// Converting form: the delta passes through GetDeltaRatio before it is applied.
        /// </summary>
        public Cadre MoveThumbByStep(ResizingThumb resThb, Point ptDelta)
        {
            return MoveThumbByStep(resThb, ptDelta, true);
        }
         /// <summary>
         /// Works on a copy, so this frame stays as it was and can serve as oldCadre for the view
         /// box update. A zero delta returns the copy untouched.
         /// </summary>
         public Cadre MoveThumbByStep(ResizingThumb resThb, Point ptDelta, bool bDeltaCvt)
         {
             Cadre res = new Cadre(new Rect(this._rect.Location, this._rect.Size), this._angle, this._containerSize, new Rect(_viewBox.Location, _viewBox.Size), _angleImage, _scaleImage, _zoom, _imageSize, _monthlyCalendar);
             if (ptDelta.X != 0 || ptDelta.Y != 0)
             {

                 res.moveThumbByStep(resThb, ptDelta, bDeltaCvt, this);
             }
             return res;
         }
         /// <summary>
         /// Applies the delta without the GetDeltaRatio limits and sets Glued on the copy, so
         /// corner drags also refit the view box.
         /// </summary>
         public Cadre MoveThumbByStepForGlue(ResizingThumb resThb, Point ptDelta)
         {
             Cadre res = new Cadre(new Rect(this._rect.Location, this._rect.Size), this._angle, this._containerSize, new Rect(_viewBox.Location, _viewBox.Size), _angleImage, _scaleImage, _zoom, _imageSize, _monthlyCalendar);
             if (ptDelta.X != 0 || ptDelta.Y != 0)
             {
                 res.Glued = true;
                 res.moveThumbByStep(resThb, ptDelta, false, this);
             }
             return res;
         }

        private void moveThumbByStep(ResizingThumb resThb, Point ptDelta, bool bDeltaCvt, Cadre oldCadre)
        {
            // With bDeltaCvt the delta is limited to the container and the 5-unit minimum size;
            // otherwise it is applied as given.
            Point sumDelta = bDeltaCvt ? GetDeltaRatio(ptDelta, resThb) : ptDelta;

            moveThumb(resThb, sumDelta);

            Point pC = this.CentreCadre;

            // _rect is rebuilt by turning the moved TopLeft and BottomRight back by -_angle about
            // the new centre. The angle is unchanged, and the result is rounded to 3 decimals.
            RotateTransform rt = new RotateTransform(-this._angle, pC.X, pC.Y);
            Point ptTopLeft = rt.Transform(_topLeft);
            Point ptBottomRight = rt.Transform(_bottomRight);

            this._rect.X = ptTopLeft.X;
            this._rect.Y = ptTopLeft.Y;
            this._rect.Width = ptBottomRight.X - ptTopLeft.X;
            this._rect.Height = ptBottomRight.Y - ptTopLeft.Y;
            this._rect = WpfUtil.Round(this._rect, 3);

            // The view box is only adjusted when the image size is finite.
            if (!double.IsInfinity(_imageSize.Width) && !double.IsInfinity(_imageSize.Height) && _imageSize.Width != double.NaN)
            {
                // Edge drags pass their delta, so the view box follows the moving side. Glued
                // corner drags and a glued None pass zero, so the centre stays and only the size
                // follows the frame. Unglued corner drags and None leave the view box alone.
                if (resThb == ResizingThumb.Left || resThb == ResizingThumb.Top || resThb == ResizingThumb.Right || resThb == ResizingThumb.Bottom)
                {
                    moveViewbox(sumDelta, resThb, oldCadre);
                }
                else if (Glued)
                {
                    moveViewbox(new Point(0, 0), resThb, oldCadre);
                }
            }
        }

        /// <summary>
        /// Computes a view box for a frame resized from cadreOrig to newCadre and delivers it
        /// through newViewBox. imageSize and angleRotationImage take the place of this instance's
        /// fields. The frame's size change, scaled to image units, is added in image orientation to
        /// the view box's top-left corner for Top and Left drags, or to its bottom-right corner
        /// otherwise.
        /// </summary>
        public Rect GetViewBox(Size imageSize, double angleRotationImage, Rect cadreOrig, Rect vwbBoxOrig, double scaleOrig, Rect newCadre, ResizingThumb resThb, ref Rect newViewBox, ref double newScale, ref double newZoom)
        {
            Point pCentreVb = WpfUtil.Center(vwbBoxOrig);
            RotateTransform rotHor = new RotateTransform(angleRotationImage);
            RotateTransform rotHorInv = new RotateTransform(-angleRotationImage);
            RotateTransform rotImage = new RotateTransform(angleRotationImage, pCentreVb.X, pCentreVb.Y);
            RotateTransform rotImageInv = new RotateTransform(-angleRotationImage, pCentreVb.X, pCentreVb.Y);
            Point dep = new Point(newCadre.Width - cadreOrig.Width, newCadre.Height - cadreOrig.Height);
            double ratio = vwbBoxOrig.Width / cadreOrig.Width;

            // Both axes use the width ratio. For a view box 400 wide over a frame 200 wide, a
            // growth of (10,6) becomes (20,12).
            Point depZoom = WpfUtil.Multiply(dep, ratio);

            //pos dans le repre de l'image
            Point p0Save = rotImage.Transform(vwbBoxOrig.TopLeft);
            Point p1Save = rotImage.Transform(vwbBoxOrig.BottomRight);

            Point p0 = p0Save;
            Point p1 = p1Save;

            double imageWidth;
            double imageHeight;

            imageWidth = imageSize.Width;
            imageHeight = imageSize.Height;

            if (resThb == ResizingThumb.Top || resThb == ResizingThumb.Left)
            {
                p0 = WpfUtil.Add(p0, depZoom);

                // When the moved corner leaves the image, the incoming newViewBox is clamped
                // vertically. If it is still taller than the image, it is fitted to the full image
                // height with the frame's ratio, recentred horizontally, and newZoom is set to 1.
                if (p0.X < 0 || p0.X > imageWidth || p0.Y < 0 || p0.Y > imageHeight)
                {
                    if (newViewBox.Y < 0)
                    {
                        newViewBox.Height = newViewBox.Height + Math.Abs(newViewBox.Y);
                        newViewBox.Y = 0;
                    }
                    if (newViewBox.Height <= imageSize.Height)
                    {
                        if (newViewBox.Y + newViewBox.Height > imageSize.Height)
                        {
                            newViewBox.Y = imageSize.Height - newViewBox.Height;
                        }
                    }
                    if (newViewBox.Y + newViewBox.Height > imageSize.Height)
                    {
                        double vbCentreX = newViewBox.X + (newViewBox.Width / 2);
                        newViewBox.Y = 0;
                        newViewBox.Height = imageSize.Height;
                        double ratioCadre = newCadre.Width / newCadre.Height;

                        newViewBox.Width = (int)(imageSize.Height * ratioCadre);
                        newViewBox.X = (vbCentreX - (newViewBox.Width / 2));
                        if (newViewBox.X < 0)
                        {
                            newViewBox.X = 0;
                        }
                        if (newViewBox.X + newViewBox.Width > imageSize.Width)
                        {
                            newViewBox.X = imageSize.Width - newViewBox.Width;
                        }
                        newZoom = 1;
                    }
                }
            }
            else
            {
                //not Left or Top : on ne bouge pas le point1 mais le point2
                p1 = WpfUtil.Add(p1, depZoom);
            }

            // The two corners are turned back by -angleRotationImage about their own midpoint to
            // give an unrotated rectangle.
            Point centre = new Point((p0.X + p1.X) / 2, (p0.Y + p1.Y) / 2);

            RotateTransform rotLocal = new RotateTransform(-angleRotationImage, centre.X, centre.Y);


            Point pt0 = rotLocal.Transform(p0);
            Point pt1 = rotLocal.Transform(p1);

            newViewBox.X = pt0.X;
            newViewBox.Y = pt0.Y;
            newViewBox.Width = pt1.X - pt0.X;
            newViewBox.Height = pt1.Y - pt0.Y;

            // A negative X moves to 0 and the width grows by the overhang, so X -10 with width 300
            // becomes 0 and 310. A box that fits but runs past the right edge is shifted left; for
            // example, X 250 with width 300 in an image 500 wide becomes X 200.
            if (newViewBox.X < 0)
            {
                newViewBox.Width = newViewBox.Width + Math.Abs(newViewBox.X);
                newViewBox.X = 0;
            }
            if (newViewBox.Width <= imageSize.Width)
            {
                //si depasse  droite
                if (newViewBox.X + newViewBox.Width > imageSize.Width)
                {
                    newViewBox.X = imageSize.Width - newViewBox.Width;
                }
            }
            // Same clamping applied vertically.
            if (newViewBox.Y < 0)
            {
                newViewBox.Height = newViewBox.Height + Math.Abs(newViewBox.Y);
                newViewBox.Y = 0;
            }
            if (newViewBox.Height <= imageSize.Height)
            {
                if (newViewBox.Y + newViewBox.Height > imageSize.Height)
                {
                    newViewBox.Y = imageSize.Height - newViewBox.Height;
                }
            }


            Rect test = new Rect();

            return test;
        }

        
        /// <summary>
        /// Returns a copy translated by ptDelta after clamping it so no corner leaves the
        /// container.
        /// </summary>
        public Cadre Move( Point ptDelta)
        {

            // The delta passes through the four corners in turn, each seeing the delta already
            // clamped by the previous ones. For a container 200 wide with TopRight at X 195, a
            // delta X of 20 is cut to 5 at TopRight and stays 5 for the remaining corners.
            ptDelta = WpfUtil.ToPoint(GetVectDepMax(TopLeft, WpfUtil.ToVector(ptDelta)));
            ptDelta = WpfUtil.ToPoint(GetVectDepMax(TopRight, WpfUtil.ToVector(ptDelta)));
            ptDelta = WpfUtil.ToPoint(GetVectDepMax(BottomRight, WpfUtil.ToVector(ptDelta)));
            ptDelta = WpfUtil.ToPoint(GetVectDepMax(BottomLeft, WpfUtil.ToVector(ptDelta)));


            // Offsetting the unrotated rect moves every rotated corner by the same amount, because
            // the rotation is about the rect's own centre. The view box is kept as it was.
            Cadre res = new Cadre(
                new Rect(_rect.X + ptDelta.X, _rect.Y + ptDelta.Y, _rect.Width, _rect.Height),
                this._angle, this._containerSize, this._viewBox, this._angleImage, this._scaleImage, this._zoom, this._imageSize, this._monthlyCalendar);

            return res;
        }

    }
}
