/*
 * Defines a templated WPF tile for one product. It shows a frozen product image, a label, an
 * optional detail image and a selection rectangle that is visible only at position 0. When the
 * template is applied, the tile looks up the template's named Grid and hooks its left mouse button
 * events. A press followed by a release on that grid raises EventProductItemClicked. Changing the
 * width or height recomputes the label font size. ProductItemCollection numbers items by insertion
 * order, and the two subclasses differ from ProductItem only in their default style key.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Media;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace TelriTia.ProductBar
{
    /// <summary>
    /// Declares the grid the control template must supply. OnApplyTemplate finds it by this same
    /// name.
    /// </summary>
    [TemplatePart(Name = ProductItem.WPF_PRODUCT_ITEM_GRID, Type = typeof(Grid))]
    public class ProductItem : Control
    {
        /// <summary>
        /// Must match the x:Name in the template. If no Grid has this name, GetTemplateChild gives
        /// null, no mouse handlers are attached, and the click event never fires.
        /// </summary>
        public const string WPF_PRODUCT_ITEM_GRID = "ProductItemGrid";
        private Grid _grid;
        private const int _dbleClickMaxDeltaMs = 400; // Delta max (ms) entre 2 "MouseButtonEventArgs.Timestamp" consécutifs pour matérialiser un double click

        /// <summary>
        /// Raised with this item as both the sender and SelectedProductItem.
        /// </summary>
        public event EventHandler<SelectedProductItemChangedEventArgs> EventProductItemClicked;

        /// <summary>
        /// Key used by ProductItemCollection.Remove. Duplicate ids are allowed, and all matches are
        /// removed together.
        /// </summary>
        public string Id { get; set; }

        public System.Windows.Controls.Grid ProductItemGrid
        {
            get
            {
                return _grid;
            }

            // The handlers are detached from the previous grid before the new one is stored.
            // Re-applying the template then neither leaves the old grid raising clicks nor
            // subscribes the handlers twice. Removing a freshly built delegate works because
            // delegates compare equal by target and method.
            set
            {
                if (_grid != null)
                {
                    _grid.MouseLeftButtonDown -= new MouseButtonEventHandler(GridMouseLeftButtonDown);
                    _grid.MouseLeftButtonUp -= new MouseButtonEventHandler(GridMouseLeftButtonUp);
                }

                _grid = value;

                if (_grid != null)
                {
                    _grid.MouseLeftButtonDown += new MouseButtonEventHandler(GridMouseLeftButtonDown);
                    _grid.MouseLeftButtonUp += new MouseButtonEventHandler(GridMouseLeftButtonUp);
                }
            }
        }

        /// <summary>
        /// Set by a press on the grid and cleared by the release. A release whose press happened
        /// elsewhere, for example a drag that ends on the tile, is ignored.
        /// </summary>
        bool _selectionEnCours;
        DateTime _dtBtnUp = Convert.ToDateTime(null);

        private void GridMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _selectionEnCours = true;
        }

        private void GridMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!_selectionEnCours)
            {
                return;
            }

            _selectionEnCours = false;

            // With no subscribers, the release only resets the flag.
            if (EventProductItemClicked != null)
            {
                SelectedProductItemChangedEventArgs args = new SelectedProductItemChangedEventArgs(this);
                EventProductItemClicked(this, args);
            }
        }

        public static readonly DependencyProperty ProductImageProperty = DependencyProperty.Register(
            "ProductImage",
            typeof(ImageSource),
            typeof(ProductItem),
            new PropertyMetadata(null)
        );
        public ImageSource ProductImage
        {
            get
            {
                return (ImageSource)GetValue(ProductImageProperty);
            }
            set
            {
                SetValue(ProductImageProperty, value);
            }
        }

        public static readonly DependencyProperty ProductLabelProperty = DependencyProperty.Register(
            "ProductLabel",
            typeof(string),
            typeof(ProductItem),
            new PropertyMetadata(string.Empty)
        );
        public string ProductLabel
        {
            get
            {
                return (string)GetValue(ProductLabelProperty);
            }
            set
            {
                SetValue(ProductLabelProperty, value);
            }
        }

        public static readonly DependencyProperty ProductDetailImageProperty = DependencyProperty.Register(
        "ProductDetailImage",
        typeof(ImageSource),
        typeof(ProductItem),
        new PropertyMetadata(null)
        );
        public ImageSource ProductDetailImage
        {
            get
            {
                return (ImageSource)GetValue(ProductDetailImageProperty);
            }
            set
            {
                SetValue(ProductDetailImageProperty, value);
            }
        }

        /// <summary>
        /// Width defaults to 100 and shares the size callback. The font size is computed from the
        /// height alone, so a width change recomputes the same value.
        /// </summary>
        public static readonly DependencyProperty ProductItemWidthProperty = DependencyProperty.Register(
            "ProductItemWidth",
            typeof(double),
            typeof(ProductItem),
            new PropertyMetadata(100.0, OnProductItemSizeChanged)
        );
        public double ProductItemWidth
        {
            get
            {
                return (double)GetValue(ProductItemWidthProperty);
            }
            set
            {
                SetValue(ProductItemWidthProperty, value);
            }
        }

        /// <summary>
        /// The default of 150 would give a font size of 7.5, but WPF does not run a change callback
        /// for a default value. The label therefore keeps its default of 10 until the height is
        /// actually set.
        /// </summary>
        public static readonly DependencyProperty ProductItemHeightProperty = DependencyProperty.Register(
              "ProductItemHeight",
              typeof(double),
              typeof(ProductItem),
              new PropertyMetadata(150.0,OnProductItemSizeChanged)
          );
        public double ProductItemHeight
        {
            get
            {
                return (double)GetValue(ProductItemHeightProperty);
            }
            set
            {
                SetValue(ProductItemHeightProperty, value);
            }
        }

        /// <summary>
        /// Defaults to Hidden. The constructor and the position callback keep it Visible only when
        /// ProductPosition is 0.
        /// </summary>
        public static readonly DependencyProperty ProductSelectedRectangleVisibilityProperty = DependencyProperty.Register(
            "ProductSelectedRectangleVisibility",
            typeof(Visibility),
            typeof(ProductItem),
            new PropertyMetadata(Visibility.Hidden)
        );
        public Visibility ProductSelectedRectangleVisibility
        {
            get
            {
                return (Visibility)GetValue(ProductSelectedRectangleVisibilityProperty);
            }
            set
            {
                SetValue(ProductSelectedRectangleVisibilityProperty, value);
            }
        }

        public static readonly DependencyProperty ProductLabelFontSizeProperty = DependencyProperty.Register(
           "ProductLabelFontSize",
           typeof(double),
           typeof(ProductItem),
           new PropertyMetadata(10.0)
       );
        public double ProductLabelFontSize
        {
            get
            {
                return (double)GetValue(ProductLabelFontSizeProperty);
            }
            set
            {
                SetValue(ProductLabelFontSizeProperty, value);
            }
        }

        /// <summary>
        /// The default is 0. Setting 0 again leaves the effective value unchanged, so
        /// OnProductPositionChanged does not run in that case.
        /// </summary>
        public static readonly DependencyProperty ProductPositionProperty = DependencyProperty.Register(
           "ProductPosition",
           typeof(int),
           typeof(ProductItem),
           new PropertyMetadata(0, OnProductPositionChanged)
       );
        public int ProductPosition
        {
            get
            {
                return (int)GetValue(ProductPositionProperty);
            }
            set
            {
                SetValue(ProductPositionProperty, value);
            }
        }

        public static readonly DependencyProperty MatiereProperty = DependencyProperty.Register(
            "Matiere",
            typeof(string),
            typeof(ProductItem),
            new PropertyMetadata(string.Empty)
        );
        public string Matiere
        {
            get
            {
                return (string)GetValue(MatiereProperty);
            }
            set
            {
                SetValue(MatiereProperty, value);
            }
        }

        /// <summary>
        /// Assigns DefaultStyleKey first so the theme style and template registered for this type
        /// are used. Subclasses then replace it with their own type.
        /// </summary>
        public ProductItem(string id, Uri productImage, string productLabel, Uri productDetailImage, int position, string resMatiere)
        {
            DefaultStyleKey = typeof(ProductItem);

            BitmapImage bmpImageSour = new BitmapImage();

            // productImage is required, because BitmapImage throws ArgumentNullException on a null
            // Uri.
            bmpImageSour = new BitmapImage(productImage);
            // Freezing makes the bitmap immutable, so it can be shared and read from other
            // threads.
            bmpImageSour.Freeze();

            Id                          = id;
            ProductImage                = bmpImageSour;
            ProductLabel                = productLabel;
            ProductPosition             = position;
            // Set explicitly because assigning position 0 does not change the default value, so
            // the position callback would not run.
            ProductSelectedRectangleVisibility = position == 0 ? Visibility.Visible : Visibility.Hidden;
            Matiere                     = resMatiere;

            // The detail image is optional. When it is null, ProductDetailImage stays at its
            // default of null.
            if (productDetailImage != null)
            {
                BitmapImage bmpImageDetailSour = new BitmapImage();

                bmpImageDetailSour = new BitmapImage(productDetailImage);
                bmpImageDetailSour.Freeze();

                ProductDetailImage = bmpImageDetailSour;
            }
        }

        /// <summary>
        /// ProductItem does not implement IDisposable, so this method runs only when a caller
        /// invokes it. It clears the bindings on the two named template images and on both image
        /// sources. It then collects, waits for finalizers and collects again, so objects released
        /// by finalizers are reclaimed in the second pass.
        /// </summary>
        public void Dispose()
        {
            if (ProductItemGrid != null)
            {
                object control = ProductItemGrid.FindName("imgProduct");
                if (control is Image)
                {
                    BindingOperations.ClearAllBindings(control as Image);
                }
                control = null;

                control = ProductItemGrid.FindName("imgProductDetail");
                if (control is Image)
                {
                    BindingOperations.ClearAllBindings(control as Image);
                }
            }

            if (ProductImage != null)
            {
                BindingOperations.ClearAllBindings(ProductImage as ImageSource);
            }

            if (ProductDetailImage != null)
            {
                BindingOperations.ClearAllBindings(ProductDetailImage as ImageSource);
            }

            GC.Collect();
            GC.WaitForPendingFinalizers(); // attend que le finaliseur ait traité chaque objet
            GC.Collect();
        }

        /// <summary>
        /// The base call comes first, then the grid is fetched. The ProductItemGrid setter does the
        /// event wiring. A missing or non-Grid part yields null.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            ProductItemGrid = this.GetTemplateChild(WPF_PRODUCT_ITEM_GRID) as Grid;
        }

        /// <summary>
        /// The font size is the height divided by 20, capped at 24. A height of 150 gives 7.5, and
        /// a height of 600 gives 30, which is capped to 24. A null item is ignored.
        /// </summary>
        public static void AutoAdjustProductLabelFontSize(ProductItem item)
        {
            if (item != null)
            {
                double fontSize = Math.Min(item.ProductItemHeight / 20, 24);
                item.ProductLabelFontSize = fontSize;
            }
        }

        /// <summary>
        /// Shared by the width and height properties. Only the height affects the result.
        /// </summary>
        private static void OnProductItemSizeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ProductItem item = d as ProductItem;
            if (item != null)
            {
                ProductItem.AutoAdjustProductLabelFontSize(item);
            }
        }

        /// <summary>
        /// Registered only on ProductItem, so d is always a ProductItem here. Only position 0 shows
        /// the selection rectangle.
        /// </summary>
        private static void OnProductPositionChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ProductItem item = d as ProductItem;
            item.ProductSelectedRectangleVisibility = item.ProductPosition == 0 ? Visibility.Visible : Visibility.Hidden;
        }

        public void SetHighlight(bool value)
        {
        }
    }

    /// <summary>
    /// Same behavior as ProductItem. Only the style key differs, which selects a different
    /// template.
    /// </summary>
    class ProductItemAlbum : ProductItem
    {
        public ProductItemAlbum(string id, Uri prodImage, string prodLabel, Uri prodDetailImage, int position, string resMatiere)
            : base(id, prodImage, prodLabel, prodDetailImage, position, resMatiere)
        {
            DefaultStyleKey = typeof(ProductItemAlbum);
        }
    }

    /// <summary>
    /// Positions come from the item count at insertion, so the first item added gets 0 and shows
    /// its rectangle. Remove does not renumber the items that remain.
    /// </summary>
    public class ProductItemCollection : ObservableCollection<ProductItem>
    {
        public ProductItemCollection() : base() { }

        /// <summary>
        /// Always builds a plain ProductItem, not one of the subclasses, with ProductPosition set
        /// to the current Count.
        /// </summary>
        public virtual void Add(string id, Uri productImage, string productLabel, Uri productDetailImage, string resMatiere)
        {
            ProductItem prodItem        = new ProductItem(id, productImage, productLabel, productDetailImage, this.Count, resMatiere);

            base.Add(prodItem);
        }

        /// <summary>
        /// The matches are copied to a list first, because removing items while enumerating Items
        /// would throw. Each removal raises CollectionChanged, and the method returns 0 when no id
        /// matches.
        /// </summary>
        public virtual int Remove(string id)
        {
            int nbRemoved = 0;

            List<ProductItem> toRemove = this.Items.Where(s => s.Id == id).ToList();

            foreach (ProductItem prod in toRemove)
            {
                if (base.Remove(prod))
                {
                    nbRemoved++;
                }
            }

            return nbRemoved;
        }
    }

    /// <summary>
    /// Has no detail image and an empty Matiere. Only its style key differs from the base tile.
    /// </summary>
    class ProductItemTirage : ProductItem
    {
        public ProductItemTirage(string id, Uri prodImage, string prodLabel, int position)
            : base(id, prodImage, prodLabel, null, position, "")
        {
            DefaultStyleKey = typeof(ProductItemTirage);
        }
    }

    /// <summary>
    /// Carries the tile that raised EventProductItemClicked.
    /// </summary>
    public class SelectedProductItemChangedEventArgs : EventArgs
    {
        public ProductItem SelectedProductItem { get; set; }

        public SelectedProductItemChangedEventArgs() : base() { }

        public SelectedProductItemChangedEventArgs(ProductItem selectedProductItem) : base()
        {
            SelectedProductItem = selectedProductItem;
        }
    }

    public class SelectedProductItemDoubleClickedEventArgs : EventArgs
    {
        public ProductItem SelectedProductItem { get; set; }

        public SelectedProductItemDoubleClickedEventArgs() : base() { }

        public SelectedProductItemDoubleClickedEventArgs(ProductItem selectedProductItem) : base()
        {
            SelectedProductItem = selectedProductItem;
        }
    }
}
