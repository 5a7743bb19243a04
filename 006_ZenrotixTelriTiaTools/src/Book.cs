using System;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Zenrotix.TelriTia.Tools
{
    /// <summary>
    /// Side of the sheet shown when the book shows a single page (ShowPageOnFullSpace).
    /// </summary>
    public enum BookCurrentPage
    {
        LeftPage,
        RightPage,
        // Recto / verso d'un template: the front is the right page of sheet 0 (item 0), the back
        // the left page of sheet 1 (item 1).
        Avant = RightPage,
        Arriere = LeftPage
    }

    /// <summary>
    /// Livre: shows its items two by two like an open album. Sheet n shows item 2n-1 on the left
    /// and item 2n on the right, so sheet 0 shows only item 0 (the cover) on the right and the
    /// last sheet is Items.Count / 2. A turn folds the pages and unfolds the next ones; a click
    /// near a lower outer corner turns the page unless DisablePageCorners was called.
    /// </summary>
    public class Book : ItemsControl
    {
        private const double CORNER_SIZE = 30;
        private const int CORNER_TURN_MS = 500;

        public static readonly RoutedEvent CurrentSheetIndexPrepareChangeEvent = EventManager.RegisterRoutedEvent("CurrentSheetIndexPrepareChange", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Book));
        public static readonly RoutedEvent CurrentSheetIndexChangedEvent = EventManager.RegisterRoutedEvent("CurrentSheetIndexChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(Book));

        /// <summary>
        /// Raised before the shown sheet (or, on a single page, the shown page) changes.
        /// </summary>
        public event RoutedEventHandler CurrentSheetIndexPrepareChange
        {
            add { AddHandler(CurrentSheetIndexPrepareChangeEvent, value); }
            remove { RemoveHandler(CurrentSheetIndexPrepareChangeEvent, value); }
        }

        /// <summary>
        /// Raised once the new sheet (or page) is shown.
        /// </summary>
        public event RoutedEventHandler CurrentSheetIndexChanged
        {
            add { AddHandler(CurrentSheetIndexChangedEvent, value); }
            remove { RemoveHandler(CurrentSheetIndexChangedEvent, value); }
        }

        private static readonly ControlTemplate _template = CreateTemplate();

        private UniformGrid _grid;
        private ContentPresenter _pageGauche;
        private ContentPresenter _pageDroite;
        private readonly ScaleTransform _pliage = new ScaleTransform(1, 1);

        private int _currentSheetIndex = 0;
        private BookCurrentPage _currentPage = BookCurrentPage.RightPage;
        private bool _pleinePage = false;
        private bool _coinsActifs = true;
        private bool _animationEnCours = false;

        public Book()
        {
            // Local value: it wins over the ItemsControl template of the theme.
            Template = _template;
            RenderTransformOrigin = new Point(0.5, 0.5);
            RenderTransform = _pliage;
        }

        private static ControlTemplate CreateTemplate()
        {
            FrameworkElementFactory grid = new FrameworkElementFactory(typeof(UniformGrid), "PART_Pages");
            grid.SetValue(UniformGrid.RowsProperty, 1);
            grid.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter), "PART_PageGauche"));
            grid.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter), "PART_PageDroite"));
            return new ControlTemplate(typeof(Book)) { VisualTree = grid };
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            _grid = GetTemplateChild("PART_Pages") as UniformGrid;
            _pageGauche = GetTemplateChild("PART_PageGauche") as ContentPresenter;
            _pageDroite = GetTemplateChild("PART_PageDroite") as ContentPresenter;
            AfficherPages();
        }

        #region Feuille et pages
        public int CurrentSheetIndex
        {
            get { return _currentSheetIndex; }
            set { AllerA(value, _currentPage); }
        }

        /// <summary>
        /// Side shown on a single page; it does not raise the sheet events.
        /// </summary>
        public BookCurrentPage CurrentPage
        {
            get { return _currentPage; }
            set
            {
                _currentPage = value;
                AfficherPages();
            }
        }

        public object LeftPageItem
        {
            get { return ItemAt(_currentSheetIndex * 2 - 1); }
        }

        public object RightPageItem
        {
            get { return ItemAt(_currentSheetIndex * 2); }
        }

        private int LastSheetIndex
        {
            get { return Items.Count / 2; }
        }

        private object ItemAt(int index)
        {
            return (index >= 0 && index < Items.Count) ? Items[index] : null;
        }

        /// <summary>
        /// Index of the item shown on a single page: the one on the CurrentPage side, or the other
        /// one when that side is empty (left of sheet 0, right of the last sheet).
        /// </summary>
        private int IndexPageAffichee()
        {
            int gauche = _currentSheetIndex * 2 - 1;
            int droite = _currentSheetIndex * 2;
            if (_currentPage == BookCurrentPage.LeftPage)
                return (ItemAt(gauche) != null || ItemAt(droite) == null) ? gauche : droite;
            return (ItemAt(droite) != null || ItemAt(gauche) == null) ? droite : gauche;
        }

        /// <summary>
        /// Shows a sheet (and side). The events come only if what is shown changes.
        /// </summary>
        private void AllerA(int sheet, BookCurrentPage side)
        {
            sheet = Math.Max(0, sheet);
            if (sheet == _currentSheetIndex && (!_pleinePage || side == _currentPage))
                return;

            RaiseEvent(new RoutedEventArgs(CurrentSheetIndexPrepareChangeEvent, this));
            _currentSheetIndex = sheet;
            _currentPage = side;
            AfficherPages();
            RaiseEvent(new RoutedEventArgs(CurrentSheetIndexChangedEvent, this));
        }

        private void AfficherPages()
        {
            if (_grid == null)
                return;

            object gauche = ItemAt(_currentSheetIndex * 2 - 1);
            object droite = ItemAt(_currentSheetIndex * 2);

            // A page (UIElement) has one parent: both places are emptied before it moves from one
            // side to the other.
            _pageGauche.Content = null;
            _pageDroite.Content = null;

            if (_pleinePage)
            {
                bool montrerGauche = IndexPageAffichee() == _currentSheetIndex * 2 - 1;
                _pageGauche.Visibility = montrerGauche ? Visibility.Visible : Visibility.Collapsed;
                _pageDroite.Visibility = montrerGauche ? Visibility.Collapsed : Visibility.Visible;
                _grid.Columns = 1;
            }
            else
            {
                _pageGauche.Visibility = Visibility.Visible;
                _pageDroite.Visibility = Visibility.Visible;
                _grid.Columns = 2;
            }

            _pageGauche.ContentTemplate = ItemTemplate;
            _pageDroite.ContentTemplate = ItemTemplate;
            _pageGauche.Content = gauche;
            _pageDroite.Content = droite;
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            AfficherPages();
        }

        /// <summary>
        /// Shows the sheet holding item; false when item is not in the book.
        /// </summary>
        public bool ItemSetVisible(object item)
        {
            int index = Items.IndexOf(item);
            if (index < 0)
                return false;

            AllerA((index + 1) / 2, (index % 2 == 1) ? BookCurrentPage.LeftPage : BookCurrentPage.RightPage);
            return true;
        }

        /// <summary>
        /// Only one page is shown, on the whole space of the book: the CurrentPage side of the
        /// current sheet (templates, calendars).
        /// </summary>
        public void ShowPageOnFullSpace()
        {
            _pleinePage = true;
            AfficherPages();
        }

        /// <summary>
        /// Clicks near the page corners no longer turn the pages.
        /// </summary>
        public void DisablePageCorners()
        {
            _coinsActifs = false;
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            if (!_coinsActifs || _pleinePage || e.Handled)
                return;

            Point pt = e.GetPosition(this);
            if (pt.Y < ActualHeight - CORNER_SIZE)
                return;

            if (pt.X >= ActualWidth - CORNER_SIZE)
            {
                AnimateToNextPage(true, CORNER_TURN_MS);
                e.Handled = true;
            }
            else if (pt.X <= CORNER_SIZE)
            {
                AnimateToPreviousPage(true, CORNER_TURN_MS);
                e.Handled = true;
            }
        }
        #endregion

        #region Animations
        public void AnimateToNextPage(bool animate, int durationMs)
        {
            if (_currentSheetIndex < LastSheetIndex)
                Tourner(_currentSheetIndex + 1, _currentPage, animate, durationMs, false);
        }

        public void AnimateToPreviousPage(bool animate, int durationMs)
        {
            if (_currentSheetIndex > 0)
                Tourner(_currentSheetIndex - 1, _currentPage, animate, durationMs, false);
        }

        public void AnimateToFirstPage(bool animate, int durationMs)
        {
            Tourner(0, _currentPage, animate, durationMs, false);
        }

        public void AnimateToLastPage(bool animate, int durationMs)
        {
            Tourner(LastSheetIndex, _currentPage, animate, durationMs, false);
        }

        /// <summary>
        /// Calendar: the page flips upwards and the book goes on by one page (one item), not one
        /// sheet.
        /// </summary>
        public void AnimateToNextPageCalendar(bool animate, int durationMs)
        {
            int index = IndexPageAffichee() + 1;
            if (index < Items.Count)
                Tourner((index + 1) / 2, (index % 2 == 1) ? BookCurrentPage.LeftPage : BookCurrentPage.RightPage, animate, durationMs, true);
        }

        public void AnimateToPreviousPageCalendar(bool animate, int durationMs)
        {
            int index = IndexPageAffichee() - 1;
            if (index >= 0)
                Tourner((index + 1) / 2, (index % 2 == 1) ? BookCurrentPage.LeftPage : BookCurrentPage.RightPage, animate, durationMs, true);
        }

        /// <summary>
        /// Recto / verso: from the front (sheet 0) to the back (sheet 1) and back again.
        /// </summary>
        public void AnimateToOtherPage(int durationMs)
        {
            if (_currentSheetIndex == 0)
                Tourner(1, BookCurrentPage.Arriere, true, durationMs, false);
            else
                Tourner(0, BookCurrentPage.Avant, true, durationMs, false);
        }

        /// <summary>
        /// The pages fold to nothing (on X, or on Y for a calendar) in half the time, the new
        /// sheet is shown, and they unfold in the other half. A turn asked during a turn is
        /// dropped.
        /// </summary>
        private void Tourner(int sheet, BookCurrentPage side, bool animate, int durationMs, bool vertical)
        {
            if (_animationEnCours)
                return;

            if (!animate || durationMs <= 0)
            {
                AllerA(sheet, side);
                return;
            }

            _animationEnCours = true;
            DependencyProperty axe = vertical ? ScaleTransform.ScaleYProperty : ScaleTransform.ScaleXProperty;
            Duration demi = new Duration(TimeSpan.FromMilliseconds(durationMs / 2.0));

            DoubleAnimation plier = new DoubleAnimation(1, 0, demi);
            plier.Completed += (s, e) =>
            {
                AllerA(sheet, side);
                DoubleAnimation deplier = new DoubleAnimation(0, 1, demi);
                deplier.Completed += (s2, e2) =>
                {
                    _pliage.BeginAnimation(axe, null);
                    _animationEnCours = false;
                };
                _pliage.BeginAnimation(axe, deplier);
            };
            _pliage.BeginAnimation(axe, plier);
        }
        #endregion
    }
}
