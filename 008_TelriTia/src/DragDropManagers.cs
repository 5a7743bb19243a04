/*
 * Drag and drop for the program's list views. A shared base class watches a ListView's mouse
 * events and starts a WPF drag once the mouse has moved past the system drag distance from an
 * item. It carries the dragged index in a private data format and leaves CanDrop and OnDrop to
 * subclasses: one reorders photos by halves of the target, the other moves album pages by thirds
 * of the target. A wrapping panel slides photos to their new places. A separate manager drags
 * picture items out of a list to other drop targets, and both kinds of drag can show a translucent
 * copy of the item under the mouse.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace TelriTia
{
    #region Drag adorner

    /// <summary>
    /// Semi-transparent picture of the dragged item that follows the mouse over the list.
    /// </summary>
    internal class ListViewDragAdorner : Adorner
    {
        /// <summary>
        /// The adorner's only visual child: a rectangle painted with a VisualBrush of the dragged
        /// container, so the item is shown without being moved.
        /// </summary>
        private readonly Rectangle _child;
        /// <summary>
        /// Translation applied in GetDesiredTransform; it is set through SetPosition.
        /// </summary>
        private Point _offset;

        public ListViewDragAdorner(UIElement adornedElement, FrameworkElement dragged, double opacity)
            : base(adornedElement)
        {
            _child = new Rectangle();
            _child.Width = dragged.ActualWidth;
            _child.Height = dragged.ActualHeight;
            // A VisualBrush renders the element as it currently looks rather than a snapshot taken
            // at this moment.
            _child.Fill = new VisualBrush(dragged);
            _child.Opacity = opacity;
            // Hit testing is off on the picture and on the adorner, so drag events and hit tests
            // reach the elements beneath it instead of the copy under the mouse.
            _child.IsHitTestVisible = false;
            IsHitTestVisible = false;
            // Registers the rectangle as a visual child; GetVisualChild and VisualChildrenCount
            // must report it for it to render.
            AddVisualChild(_child);
        }

        /// <summary>Top-left of the picture, in the adorned element's coordinates.</summary>
        public void SetPosition(Point topLeft)
        {
            _offset = topLeft;
            // Update makes the layer query GetDesiredTransform again, so the new offset shows at
            // once. Before the adorner is added, Parent is null and the offset is only stored.
            AdornerLayer layer = Parent as AdornerLayer;
            if (layer != null)
                layer.Update(AdornedElement);
        }

        protected override Size MeasureOverride(Size constraint)
        {
            _child.Measure(constraint);
            return _child.DesiredSize;
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            // The rectangle is arranged at the origin; its placement comes only from the translate
            // transform.
            _child.Arrange(new Rect(finalSize));
            return finalSize;
        }

        public override GeneralTransform GetDesiredTransform(GeneralTransform transform)
        {
            // The base transform is applied first, then the offset, so the picture's top-left
            // lands at _offset in the adorned element's coordinates.
            GeneralTransformGroup result = new GeneralTransformGroup();
            result.Children.Add(base.GetDesiredTransform(transform));
            result.Children.Add(new TranslateTransform(_offset.X, _offset.Y));
            return result;
        }

        protected override Visual GetVisualChild(int index)
        {
            return _child;
        }

        protected override int VisualChildrenCount
        {
            get { return 1; }
        }
    }

    #endregion

    #region Common drag manager

    /// <summary>
    /// Reordering of a ListView's items by drag and drop: the drag starts when the mouse moves
    /// past the system distance with the button down on an item; the drop gives the dragged
    /// index, the index of the item under the mouse and the mouse position on that item.
    /// </summary>
    public abstract class ListViewItemDragDropManagerBase
    {
        /// <summary>
        /// Private format name, so DragOver and Drop ignore data coming from any other drag source.
        /// </summary>
        private const string DRAG_FORMAT = "TelriTia.ListViewItemDragDropManager";

        private readonly ListView _listView;
        private Point _ptMouseDown;
        /// <summary>
        /// -1 when the press was not on an item.
        /// </summary>
        private int _indexDrag = -1;
        /// <summary>
        /// Set by a press on a draggable item and cleared as soon as a drag starts, so one press
        /// starts at most one drag.
        /// </summary>
        private bool _canStartDrag = false;
        private ListViewDragAdorner _adorner;
        /// <summary>
        /// Offset of the mouse inside the dragged item at the press, kept so the picture stays
        /// under the same spot of the cursor.
        /// </summary>
        private Point _adornerGrip;

        protected ListViewItemDragDropManagerBase(ListView listView)
        {
            _listView = listView;
            DragAdornerOpacity = 0.7;

            // Without AllowDrop the list, which is also the drop target, would get no DragOver or
            // Drop events.
            _listView.AllowDrop = true;
            _listView.PreviewMouseLeftButtonDown += listView_PreviewMouseLeftButtonDown;
            _listView.PreviewMouseMove += listView_PreviewMouseMove;
            _listView.DragOver += listView_DragOver;
            _listView.DragLeave += listView_DragLeave;
            _listView.Drop += listView_Drop;
        }

        public ListView ListView { get { return _listView; } }

        /// <summary>Shows a picture of the dragged item under the mouse.</summary>
        public bool ShowDragAdorner { get; set; }

        public double DragAdornerOpacity { get; set; }

        /// <summary>True from the start of a drag until its drop or cancel.</summary>
        public bool IsDragInProgress { get; private set; }

        /// <summary>
        /// Item container under a point of the list (null in a gap or outside the items).
        /// </summary>
        protected ListViewItem ItemAt(Point ptInList)
        {
            // InputHitTest gives the deepest element under the point, so the loop walks up to the
            // container. It returns null on reaching the list itself, for example over a
            // scrollbar. Visual parents are used where possible and logical parents for non-visual
            // content.
            DependencyObject hit = _listView.InputHitTest(ptInList) as DependencyObject;
            while (hit != null && !(hit is ListViewItem))
            {
                if (hit == _listView)
                    return null;
                hit = (hit is Visual) ? VisualTreeHelper.GetParent(hit) : LogicalTreeHelper.GetParent(hit);
            }
            return hit as ListViewItem;
        }

        protected int IndexOf(ListViewItem item)
        {
            // IndexFromContainer returns -1 for a container this list did not generate.
            return (item == null) ? -1 : _listView.ItemContainerGenerator.IndexFromContainer(item);
        }

        /// <summary>
        /// Last item container left of (or above) a point: used for drops in the gaps.
        /// </summary>
        protected ListViewItem ItemBefore(Point ptInList)
        {
            ListViewItem best = null;
            // Scans all items and skips those without a container or not visible. It keeps the
            // last item whose top-left is above and left of the point. Example: in the gap right
            // of item 3, the later items of that row lie further right and the next row lies
            // lower, so item 3 wins.
            for (int i = 0; i < _listView.Items.Count; i++)
            {
                ListViewItem lvi = _listView.ItemContainerGenerator.ContainerFromIndex(i) as ListViewItem;
                if (lvi == null || !lvi.IsVisible)
                    continue;
                Point pt = lvi.TranslatePoint(new Point(0, 0), _listView);
                if (pt.Y <= ptInList.Y && pt.X <= ptInList.X)
                    best = lvi;
            }
            return best;
        }

        private void listView_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _ptMouseDown = e.GetPosition(_listView);
            ListViewItem lvi = ItemAt(_ptMouseDown);
            _indexDrag = IndexOf(lvi);
            // A press in a gap or on an item CanDrag refuses leaves the drag disarmed.
            _canStartDrag = (_indexDrag >= 0) && CanDrag(lvi);
        }

        private void listView_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (!_canStartDrag || IsDragInProgress || e.LeftButton != MouseButtonState.Pressed)
                return;

            Point pt = e.GetPosition(_listView);
            // The move is ignored only while both axes stay under the system distances; passing
            // either one starts the drag.
            if (Math.Abs(pt.X - _ptMouseDown.X) < SystemParameters.MinimumHorizontalDragDistance
                && Math.Abs(pt.Y - _ptMouseDown.Y) < SystemParameters.MinimumVerticalDragDistance)
                return;

            // Cleared before anything else, so the moves that follow cannot start a second drag.
            _canStartDrag = false;
            // The container is looked up again from the index; if none is generated, the drag is
            // dropped.
            ListViewItem lvi = _listView.ItemContainerGenerator.ContainerFromIndex(_indexDrag) as ListViewItem;
            if (lvi == null)
                return;

            IsDragInProgress = true;
            try
            {
                if (ShowDragAdorner)
                    AdornerCreate(lvi);

                // DoDragDrop blocks until the drop or the cancel, and the Drop handler runs inside
                // it. The index placed in the data is read back at the drop.
                DataObject data = new DataObject(DRAG_FORMAT, _indexDrag);
                DragDrop.DoDragDrop(_listView, data, DragDropEffects.Move);
            }
            finally
            {
                // Runs after a drop, a cancel or an exception alike, so the picture and the state
                // never outlive the drag.
                AdornerRemove();
                IsDragInProgress = false;
                _indexDrag = -1;
            }
        }

        private void listView_DragOver(object sender, DragEventArgs e)
        {
            // Data without the private format is left unhandled for other targets.
            if (!IsDragInProgress || !e.Data.GetDataPresent(DRAG_FORMAT))
                return;

            Point pt = e.GetPosition(_listView);
            if (_adorner != null)
                _adorner.SetPosition(new Point(pt.X - _adornerGrip.X, pt.Y - _adornerGrip.Y));

            // None shows the no-drop cursor. Handled stops the default handling from replacing the
            // effect.
            e.Effects = CanDrop(_indexDrag, pt) ? DragDropEffects.Move : DragDropEffects.None;
            e.Handled = true;
        }

        private void listView_DragLeave(object sender, DragEventArgs e)
        {
            // DragLeave also fires when the mouse crosses between elements inside the list; the
            // picture is hidden only when the list no longer reports the mouse over it.
            if (_adorner != null && !_listView.IsMouseOver)
                _adorner.Visibility = Visibility.Hidden;
        }

        private void listView_Drop(object sender, DragEventArgs e)
        {
            if (!IsDragInProgress || !e.Data.GetDataPresent(DRAG_FORMAT))
                return;

            int oldIndex = (int)e.Data.GetData(DRAG_FORMAT);
            Point pt = e.GetPosition(_listView);
            // The point is checked again because the drop point can differ from the last DragOver.
            if (!CanDrop(oldIndex, pt))
            {
                e.Effects = DragDropEffects.None;
                return;
            }
            e.Effects = DragDropEffects.Move;
            OnDrop(oldIndex, pt);
        }

        private void AdornerCreate(ListViewItem lvi)
        {
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(_listView);
            if (layer == null)
                return;
            Point ptItem = lvi.TranslatePoint(new Point(0, 0), _listView);
            // Example: a press at (130,45) on an item at (100,20) gives a grip of (30,25), so
            // DragOver at (200,90) puts the picture at (170,65).
            _adornerGrip = new Point(_ptMouseDown.X - ptItem.X, _ptMouseDown.Y - ptItem.Y);
            // Adorning the list keeps the picture in list coordinates, the same ones
            // e.GetPosition(_listView) returns.
            _adorner = new ListViewDragAdorner(_listView, lvi, DragAdornerOpacity);
            _adorner.SetPosition(ptItem);
            layer.Add(_adorner);
        }

        private void AdornerRemove()
        {
            if (_adorner == null)
                return;
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(_listView);
            if (layer != null)
                layer.Remove(_adorner);
            _adorner = null;
        }

        /// <summary>Whether the item may be dragged.</summary>
        protected virtual bool CanDrag(ListViewItem item)
        {
            // By default every item may be dragged.
            return true;
        }

        /// <summary>Whether the dragged item may be dropped at this point.</summary>
        protected abstract bool CanDrop(int oldIndex, Point ptInList);

        /// <summary>Raises the drop event of the derived manager.</summary>
        protected abstract void OnDrop(int oldIndex, Point ptInList);
    }

    #endregion

    #region Photo sorting (PageTriImages)

    public class SortingProcessDropEventArgs : EventArgs
    {
        public SortingProcessDropEventArgs(int oldIndex, int newIndex, HorizontalAlignment targetDroppedHorizontalAlignment)
        {
            OldIndex = oldIndex;
            NewIndex = newIndex;
            TargetDroppedHorizontalAlignment = targetDroppedHorizontalAlignment;
        }

        public int OldIndex { get; private set; }
        public int NewIndex { get; private set; }
        /// <summary>Half of the target item the photo was dropped on (Left or Right).</summary>
        public HorizontalAlignment TargetDroppedHorizontalAlignment { get; private set; }
    }

    /// <summary>
    /// Drag and drop of the photos of PageTriImages: page separators are not dragged; the drop
    /// tells on which half of the target the photo fell.
    /// </summary>
    public class SortingListViewDragDropManager : ListViewItemDragDropManagerBase
    {
        public SortingListViewDragDropManager(ListView listView) : base(listView)
        {
        }

        public event EventHandler<SortingProcessDropEventArgs> ProcessDrop;

        protected override bool CanDrag(ListViewItem item)
        {
            // Page separators stay in place; only photos move.
            return !(item.DataContext is PageSeparator);
        }

        protected override bool CanDrop(int oldIndex, Point ptInList)
        {
            // Any point is accepted; OnDrop itself ignores points with no target.
            return oldIndex >= 0;
        }

        protected override void OnDrop(int oldIndex, Point ptInList)
        {
            ListViewItem target = ItemAt(ptInList);
            HorizontalAlignment align;
            if (target == null)
            {
                // In a gap: after the item on the left.
                target = ItemBefore(ptInList);
                // A drop in a gap counts as the right half of the item before it. With no item
                // before it, nothing happens.
                align = HorizontalAlignment.Right;
                if (target == null)
                    return;
            }
            else
            {
                Point ptInItem = ListView.TranslatePoint(ptInList, target);
                // Example: on an item 120 wide, x = 50 falls under 60, so the photo goes on the
                // Left.
                align = (ptInItem.X < target.ActualWidth / 2) ? HorizontalAlignment.Left : HorizontalAlignment.Right;
            }

            int newIndex = IndexOf(target);
            // Dropping a photo on itself does nothing, whichever half it lands on.
            if (newIndex < 0 || newIndex == oldIndex)
                return;

            EventHandler<SortingProcessDropEventArgs> handler = ProcessDrop;
            if (handler != null)
                handler(this, new SortingProcessDropEventArgs(oldIndex, newIndex, align));
        }
    }

    /// <summary>
    /// Items panel of the photo sorting list: wraps the photos in rows, and slides each item
    /// from its old place to its new one when the order changes. Each item carries its
    /// current place and its target (DataProperty).
    /// </summary>
    public class SortingImagePanel : Panel
    {
        /// <summary>Place of an item: where it is drawn now and where it goes.</summary>
        public class SortingImagePanelData
        {
            public Point ChildLocation { get; set; }
            public Point ChildTarget { get; set; }
        }

        /// <summary>
        /// Attached to each child to hold its SortingImagePanelData; it is created on the child's
        /// first arrange.
        /// </summary>
        public static readonly DependencyProperty DataProperty =
            DependencyProperty.RegisterAttached("Data", typeof(SortingImagePanelData), typeof(SortingImagePanel), new PropertyMetadata(null));

        /// <summary>Share of the remaining distance covered at each animation step.</summary>
        private const double c_animationStep = 0.3;

        private readonly DispatcherTimer _timer;

        public SortingImagePanel()
        {
            // Ticks at render priority every 20 ms while any child still moves.
            _timer = new DispatcherTimer(DispatcherPriority.Render);
            _timer.Interval = TimeSpan.FromMilliseconds(20);
            _timer.Tick += new EventHandler(timer_Tick);
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            // With no width limit, every item stays on one row.
            double maxWidth = double.IsInfinity(availableSize.Width) ? double.MaxValue : availableSize.Width;
            double x = 0, y = 0, rowHeight = 0, width = 0;
            foreach (UIElement child in InternalChildren)
            {
                // Children are measured without limit, so each keeps its natural size and none is
                // shrunk to fit.
                child.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                Size sz = child.DesiredSize;
                // The x > 0 test lets an item wider than the row sit alone on its own row instead
                // of wrapping forever.
                if (x > 0 && x + sz.Width > maxWidth)
                {
                    y += rowHeight;
                    x = 0;
                    rowHeight = 0;
                }
                x += sz.Width;
                width = Math.Max(width, x);
                rowHeight = Math.Max(rowHeight, sz.Height);
            }
            // The height is the sum of the row heights: the finished rows in y plus the last row.
            return new Size(double.IsInfinity(availableSize.Width) ? width : Math.Min(width, availableSize.Width), y + rowHeight);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            double x = 0, y = 0, rowHeight = 0;
            bool moving = false;
            foreach (UIElement child in InternalChildren)
            {
                Size sz = child.DesiredSize;
                // Same wrapping rule as MeasureOverride, but with the final width, which gives the
                // targets.
                if (x > 0 && x + sz.Width > finalSize.Width)
                {
                    y += rowHeight;
                    x = 0;
                    rowHeight = 0;
                }
                Point target = new Point(x, y);

                SortingImagePanelData data = (SortingImagePanelData)child.GetValue(DataProperty);
                if (data == null)
                {
                    // A child seen for the first time starts at its target, so it appears in place
                    // without sliding.
                    data = new SortingImagePanelData();
                    data.ChildLocation = target;
                    child.SetValue(DataProperty, data);
                }
                data.ChildTarget = target;
                if (data.ChildLocation != data.ChildTarget)
                    moving = true;

                // The child is drawn at its current place, not its target; the timer closes the
                // gap.
                child.Arrange(new Rect(data.ChildLocation, sz));

                x += sz.Width;
                rowHeight = Math.Max(rowHeight, sz.Height);
            }

            // The timer runs only while some child is away from its target.
            if (moving && !_timer.IsEnabled)
                _timer.Start();
            return finalSize;
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            bool moving = false;
            foreach (UIElement child in InternalChildren)
            {
                SortingImagePanelData data = (SortingImagePanelData)child.GetValue(DataProperty);
                if (data == null || data.ChildLocation == data.ChildTarget)
                    continue;
                Vector delta = data.ChildTarget - data.ChildLocation;
                // Steps of 30% never reach the target exactly, so the child snaps once it is
                // within one pixel.
                if (delta.Length < 1)
                {
                    data.ChildLocation = data.ChildTarget;
                }
                else
                {
                    // Example: 100 pixels away, the remaining distance goes 70, 49, 34.3 and so
                    // on. It falls under one pixel after 13 ticks, about 260 ms.
                    data.ChildLocation = data.ChildLocation + delta * c_animationStep;
                    moving = true;
                }
            }
            if (!moving)
                _timer.Stop();
            // Arranging again draws the children at their new places and picks up new targets if
            // the layout changed mid-move.
            InvalidateArrange();
        }
    }

    #endregion

    #region Album pages (PageModificationAlbum)

    public class ListViewPageAlbumDropEventArgs : EventArgs
    {
        public ListViewPageAlbumDropEventArgs(int oldIndex, int newIndex, DropPosition targetDroppedPosition)
        {
            OldIndex = oldIndex;
            NewIndex = newIndex;
            TargetDroppedPosition = targetDroppedPosition;
        }

        public int OldIndex { get; private set; }
        public int NewIndex { get; private set; }
        public DropPosition TargetDroppedPosition { get; private set; }
    }

    /// <summary>
    /// Drag and drop of the page thumbnails of PageModificationAlbum: dropped on the middle of
    /// a page the two pages swap (Replace), on its left or right third the page is inserted
    /// before or after it, in the gap after a page it is inserted after it (RightBetween). The
    /// dragged page decides where it may go (UCPageAlbum.CanMovePage).
    /// </summary>
    public class ListViewPageAlbumDragDropManager : ListViewItemDragDropManagerBase
    {
        public ListViewPageAlbumDragDropManager(ListView listView) : base(listView)
        {
        }

        public event EventHandler<ListViewPageAlbumDropEventArgs> ProcessDrop;

        protected override bool CanDrag(ListViewItem item)
        {
            // The items are UCPageAlbum controls; anything else, or a page with a fixed place,
            // cannot be dragged.
            UCPageAlbum page = ListView.ItemContainerGenerator.ItemFromContainer(item) as UCPageAlbum;
            return page != null && !page.IsPageLocationFixed;
        }

        /// <summary>
        /// Target page and drop position at a point; false when the point is on no page.
        /// </summary>
        private bool Target(Point ptInList, out int index, out DropPosition pos)
        {
            ListViewItem target = ItemAt(ptInList);
            if (target == null)
            {
                // In a gap the page goes after the page before it; with none, IndexOf gives -1 and
                // there is no target.
                target = ItemBefore(ptInList);
                pos = DropPosition.RightBetween;
            }
            else
            {
                double x = ListView.TranslatePoint(ptInList, target).X;
                double third = target.ActualWidth / 3;
                // Example: on a page 150 wide, x = 40 gives Left, x = 75 Replace, and x = 120
                // Right.
                pos = (x < third) ? DropPosition.Left : (x > 2 * third) ? DropPosition.Right : DropPosition.Replace;
            }
            index = IndexOf(target);
            return index >= 0;
        }

        protected override bool CanDrop(int oldIndex, Point ptInList)
        {
            int index;
            DropPosition pos;
            if (oldIndex < 0 || !Target(ptInList, out index, out pos))
                return false;

            // Drops are only allowed when ItemsSource is an ObservableCollection of UserControl.
            ObservableCollection<UserControl> items = ListView.ItemsSource as ObservableCollection<UserControl>;
            if (items == null || oldIndex >= items.Count)
                return false;
            UCPageAlbum dragged = items[oldIndex] as UCPageAlbum;
            if (dragged == null)
                return false;
            // Right and RightBetween target the slot after the page; for example, the right third
            // of page 4 gives 5.
            int indexDst = (pos == DropPosition.Right || pos == DropPosition.RightBetween) ? index + 1 : index;
            // Clamped so a drop after the last page compares against that last page instead of
            // reading past the end.
            UserControl ucDest = items[Math.Min(indexDst, items.Count - 1)];
            if (pos == DropPosition.Replace)
                ucDest = items[index];
            // The dragged page decides whether it may go there, from the list, the slot and the
            // destination page.
            return dragged.CanMovePage(items, indexDst, ucDest, pos);
        }

        protected override void OnDrop(int oldIndex, Point ptInList)
        {
            int index;
            DropPosition pos;
            if (!Target(ptInList, out index, out pos))
                return;

            // The event carries the target page's index and the position, not the shifted slot
            // computed in CanDrop.
            EventHandler<ListViewPageAlbumDropEventArgs> handler = ProcessDrop;
            if (handler != null)
                handler(this, new ListViewPageAlbumDropEventArgs(oldIndex, index, pos));
        }
    }

    #endregion
}

namespace ImageUtil
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using TelriTia;

    /// <summary>
    /// Drag source of a picture list (images, backgrounds, decorations of the picker panel):
    /// a picture dragged out of the list carries its item (ImageFile or ImageFilePtr) to the
    /// album pages, with its picture following the mouse over the window.
    /// </summary>
    public class ListViewDragManager
    {
        /// <summary>
        /// Win32 POINT filled by GetCursorPos, in screen pixels.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct POINT
        {
            public int X;
            public int Y;
        }

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool GetCursorPos(out POINT pt);

        private readonly ListView _listView;
        private Point _ptMouseDown;
        private ListViewItem _itemDown;
        private ListViewDragAdorner _adorner;
        private UIElement _adornerRoot;
        private Point _adornerGrip;

        public ListViewDragManager(ListView listView)
        {
            _listView = listView;
            DragAdornerOpacity = 0.7;
            _listView.PreviewMouseLeftButtonDown += listView_PreviewMouseLeftButtonDown;
            _listView.PreviewMouseMove += listView_PreviewMouseMove;
            // GiveFeedback is raised on the drag source throughout the drag, even over other
            // elements, so it is where the picture gets moved.
            _listView.GiveFeedback += listView_GiveFeedback;
        }

        public bool ShowDragAdorner { get; set; }

        public double DragAdornerOpacity { get; set; }

        public bool IsDragInProgress { get; private set; }

        private void listView_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _ptMouseDown = e.GetPosition(_listView);
            _itemDown = null;
            // Walks up from the clicked element to its item container, stopping at the list; the
            // result stays null for a press outside any item.
            DependencyObject hit = e.OriginalSource as DependencyObject;
            while (hit != null && hit != _listView && !(hit is ListViewItem))
                hit = (hit is Visual) ? VisualTreeHelper.GetParent(hit) : LogicalTreeHelper.GetParent(hit);
            _itemDown = hit as ListViewItem;
        }

        private void listView_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (_itemDown == null || IsDragInProgress || e.LeftButton != MouseButtonState.Pressed)
                return;

            Point pt = e.GetPosition(_listView);
            if (Math.Abs(pt.X - _ptMouseDown.X) < SystemParameters.MinimumHorizontalDragDistance
                && Math.Abs(pt.Y - _ptMouseDown.Y) < SystemParameters.MinimumVerticalDragDistance)
                return;

            ListViewItem lvi = _itemDown;
            // Cleared at once, so one press starts at most one drag.
            _itemDown = null;
            object item = _listView.ItemContainerGenerator.ItemFromContainer(lvi);
            // UnsetValue comes back when the container does not belong to this list.
            if (item == null || item == DependencyProperty.UnsetValue)
                return;

            IsDragInProgress = true;
            try
            {
                if (ShowDragAdorner)
                    AdornerCreate(lvi);
                // The data object holds the item itself, registered under its type name, so drop
                // targets look it up by type.
                DragDrop.DoDragDrop(_listView, new DataObject(item), DragDropEffects.Copy | DragDropEffects.Move);
            }
            finally
            {
                AdornerRemove();
                IsDragInProgress = false;
            }
        }

        /// <summary>
        /// Raised all along the drag: moves the picture to the mouse.
        /// </summary>
        private void listView_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            if (_adorner == null)
                return;
            POINT p;
            if (!GetCursorPos(out p))
                return;
            // The cursor comes from Win32 in screen coordinates; PointFromScreen brings it into
            // the root's coordinates, where the adorner lives.
            Point pt = _adornerRoot.PointFromScreen(new Point(p.X, p.Y));
            _adorner.SetPosition(new Point(pt.X - _adornerGrip.X, pt.Y - _adornerGrip.Y));
        }

        private void AdornerCreate(ListViewItem lvi)
        {
            Window w = Window.GetWindow(_listView);
            // Using the window's content as the root lets the picture follow the mouse over the
            // whole window; the list is the fallback.
            _adornerRoot = (w != null) ? w.Content as UIElement : null;
            if (_adornerRoot == null)
                _adornerRoot = _listView;
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(_adornerRoot);
            if (layer == null)
                return;
            Point ptItem = lvi.TranslatePoint(new Point(0, 0), _adornerRoot);
            Point ptDown = _listView.TranslatePoint(_ptMouseDown, _adornerRoot);
            // The grip is computed in root coordinates, the same ones GiveFeedback uses.
            _adornerGrip = new Point(ptDown.X - ptItem.X, ptDown.Y - ptItem.Y);
            _adorner = new ListViewDragAdorner(_adornerRoot, lvi, DragAdornerOpacity);
            _adorner.SetPosition(ptItem);
            layer.Add(_adorner);
        }

        private void AdornerRemove()
        {
            if (_adorner == null)
                return;
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(_adornerRoot);
            if (layer != null)
                layer.Remove(_adorner);
            _adorner = null;
            // The root is cleared too, so the next drag looks it up again.
            _adornerRoot = null;
        }
    }
}
