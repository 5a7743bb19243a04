using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;

namespace TelriTia
{
    /// <summary>
    /// State of one guide line of the DesignTarget: None = not shown, Ok = no alignment,
    /// AlignedMiddle = aligned on a centre (of a frame or of the page), AlignedNoMiddle = aligned
    /// on an edge of another frame.
    /// </summary>
    public enum DesignTargetMode
    {
        None,
        Ok,
        AlignedMiddle,
        AlignedNoMiddle
    }

    /// <summary>
    /// Guides shown (bVisible) or fading out: step cCloseStep of cCloseStepCount (0 while shown,
    /// cCloseStepCount once gone). The pages fade their popups the other way.
    /// </summary>
    public delegate void TargetStatusChangedEventHandler(object sender, bool bVisible, int cCloseStep, int cCloseStepCount);

    /// <summary>
    /// Overlay of an album page (UCPageAlbum.dTarget): draws the alignment guides while a frame
    /// is moved or resized, and keeps frames inside the page's design margin.
    /// </summary>
    public class DesignTarget : FrameworkElement
    {
        private static readonly Pen PenMiddle = CreatePen(Colors.Red, null);
        private static readonly Pen PenNoMiddle = CreatePen(Colors.Blue, null);
        private static readonly Pen PenFrame = CreatePen(Colors.Blue, new DoubleCollection(new double[] { 2, 2 }));
        private static readonly Pen PenMargin = CreatePen(Colors.Gray, new DoubleCollection(new double[] { 4, 4 }));

        /// <summary>Steps and step time of the fading out of the guides.</summary>
        private const int c_closeStepCount = 10;
        private static readonly TimeSpan c_closeStepTime = TimeSpan.FromMilliseconds(30);

        private int m_designMargin = 0;
        private bool m_visible = false;
        private int m_closeStep = 0;
        private readonly DispatcherTimer m_closeTimer;

        public event TargetStatusChangedEventHandler onTargetStatusChanged;

        private Point m_ptX;
        private Point m_ptY;
        private DesignTargetMode m_modeX = DesignTargetMode.None;
        private DesignTargetMode m_modeY = DesignTargetMode.None;
        private DesignTargetMode m_modexX = DesignTargetMode.None;
        private DesignTargetMode m_modeyY = DesignTargetMode.None;
        private List<UCCadrePageAlbum> m_inXAlign;
        private List<UCCadrePageAlbum> m_inYAlign;

        public DesignTarget()
        {
            IsHitTestVisible = false;
            m_closeTimer = new DispatcherTimer();
            m_closeTimer.Interval = c_closeStepTime;
            m_closeTimer.Tick += new EventHandler(closeTimer_Tick);
        }

        private void RaiseTargetStatusChanged(bool bVisible, int cCloseStep)
        {
            TargetStatusChangedEventHandler handler = onTargetStatusChanged;
            if (handler != null)
                handler(this, bVisible, cCloseStep, c_closeStepCount);
        }

        private void closeTimer_Tick(object sender, EventArgs e)
        {
            m_closeStep++;
            if (m_closeStep >= c_closeStepCount)
            {
                m_closeTimer.Stop();
                m_visible = false;
                m_inXAlign = null;
                m_inYAlign = null;
                Opacity = 1;
                InvalidateVisual();
            }
            else
            {
                Opacity = 1.0 - (double)m_closeStep / c_closeStepCount;
            }
            RaiseTargetStatusChanged(false, m_closeStep);
        }

        private static Pen CreatePen(Color color, DoubleCollection dashes)
        {
            Pen pen = new Pen(new SolidColorBrush(color), 1);
            if (dashes != null)
                pen.DashStyle = new DashStyle(dashes, 0);
            pen.Freeze();
            return pen;
        }

        /// <summary>
        /// Design margin in page pixels (0 = none): frames are kept at this distance from the
        /// page edges.
        /// </summary>
        public int DesignMargin
        {
            get { return m_designMargin; }
            set
            {
                m_designMargin = value;
                InvalidateVisual();
            }
        }

        /// <summary>
        /// Size of the page: the UCPageAlbum that holds this overlay.
        /// </summary>
        private Size PageSize
        {
            get
            {
                FrameworkElement fe = Parent as FrameworkElement;
                while (fe != null && !(fe is UCPageAlbum))
                    fe = fe.Parent as FrameworkElement;
                if (fe == null)
                    return new Size(0, 0);
                return new Size(double.IsNaN(fe.Width) ? fe.ActualWidth : fe.Width,
                                double.IsNaN(fe.Height) ? fe.ActualHeight : fe.Height);
            }
        }

        /// <summary>
        /// Keeps an X value inside the margins; true when it was moved.
        /// </summary>
        public bool MarginKeepX(ref Point pt)
        {
            if (m_designMargin <= 0)
                return false;
            double max = PageSize.Width - m_designMargin;
            if (pt.X < m_designMargin)
            {
                pt.X = m_designMargin;
                return true;
            }
            if (pt.X > max)
            {
                pt.X = max;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Keeps a Y value inside the margins; true when it was moved.
        /// </summary>
        public bool MarginKeepY(ref Point pt)
        {
            if (m_designMargin <= 0)
                return false;
            double max = PageSize.Height - m_designMargin;
            if (pt.Y < m_designMargin)
            {
                pt.Y = m_designMargin;
                return true;
            }
            if (pt.Y > max)
            {
                pt.Y = max;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Moves a rectangle (its size is kept) so it lies inside the margins; true when it was
        /// moved. A rectangle larger than the area is put against the top-left margin.
        /// </summary>
        public bool MarginKeep(ref Rect rect)
        {
            if (m_designMargin <= 0)
                return false;
            Size size = PageSize;
            double x = rect.X;
            double y = rect.Y;
            if (x + rect.Width > size.Width - m_designMargin)
                x = size.Width - m_designMargin - rect.Width;
            if (x < m_designMargin)
                x = m_designMargin;
            if (y + rect.Height > size.Height - m_designMargin)
                y = size.Height - m_designMargin - rect.Height;
            if (y < m_designMargin)
                y = m_designMargin;
            if (x == rect.X && y == rect.Y)
                return false;
            rect.X = x;
            rect.Y = y;
            return true;
        }

        /// <summary>
        /// Shows the guides: vertical lines at ptX.X (modeX) and ptY.X (modexX), horizontal lines
        /// at ptX.Y (modeY) and ptY.Y (modeyY); the frames found aligned are outlined.
        /// </summary>
        public void SetPoint(Point ptX, DesignTargetMode modeX, DesignTargetMode modeY,
                             Point ptY, DesignTargetMode modexX, DesignTargetMode modeyY,
                             List<UCCadrePageAlbum> dobjInXAlign, List<UCCadrePageAlbum> dobjInYAlign)
        {
            m_ptX = ptX;
            m_ptY = ptY;
            m_modeX = modeX;
            m_modeY = modeY;
            m_modexX = modexX;
            m_modeyY = modeyY;
            m_inXAlign = dobjInXAlign;
            m_inYAlign = dobjInYAlign;
            bool wasShown = m_visible && !m_closeTimer.IsEnabled;
            m_closeTimer.Stop();
            m_closeStep = 0;
            Opacity = 1;
            m_visible = true;
            InvalidateVisual();
            if (!wasShown)
                RaiseTargetStatusChanged(true, 0);
        }

        /// <summary>
        /// Hides the guides (end of move or resize): they fade out in c_closeStepCount steps.
        /// </summary>
        public void SetPointHidden()
        {
            if (!m_visible || m_closeTimer.IsEnabled)
                return;
            m_closeStep = 0;
            m_closeTimer.Start();
        }

        private static Pen PenOf(DesignTargetMode mode)
        {
            switch (mode)
            {
                case DesignTargetMode.AlignedMiddle:
                    return PenMiddle;
                case DesignTargetMode.AlignedNoMiddle:
                    return PenNoMiddle;
                default:
                    return null;
            }
        }

        protected override void OnRender(DrawingContext dc)
        {
            if (!m_visible)
                return;

            Size size = PageSize;

            if (m_designMargin > 0 && size.Width > 2 * m_designMargin && size.Height > 2 * m_designMargin)
            {
                dc.DrawRectangle(null, PenMargin, new Rect(m_designMargin, m_designMargin,
                    size.Width - 2 * m_designMargin, size.Height - 2 * m_designMargin));
            }

            Pen pen;
            if ((pen = PenOf(m_modeX)) != null)
                dc.DrawLine(pen, new Point(m_ptX.X, 0), new Point(m_ptX.X, size.Height));
            if ((pen = PenOf(m_modexX)) != null)
                dc.DrawLine(pen, new Point(m_ptY.X, 0), new Point(m_ptY.X, size.Height));
            if ((pen = PenOf(m_modeY)) != null)
                dc.DrawLine(pen, new Point(0, m_ptX.Y), new Point(size.Width, m_ptX.Y));
            if ((pen = PenOf(m_modeyY)) != null)
                dc.DrawLine(pen, new Point(0, m_ptY.Y), new Point(size.Width, m_ptY.Y));

            DrawFrames(dc, m_inXAlign);
            DrawFrames(dc, m_inYAlign);
        }

        private static void DrawFrames(DrawingContext dc, List<UCCadrePageAlbum> frames)
        {
            if (frames == null)
                return;
            foreach (UCCadrePageAlbum uc in frames)
            {
                if (uc != null && uc.calcCadre != null)
                    dc.DrawRectangle(null, PenFrame, uc.calcCadre.RectMax);
            }
        }
    }
}
