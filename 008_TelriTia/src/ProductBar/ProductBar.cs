using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Resources;
using System.Windows.Media.Imaging;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Media;
using System.Linq;


namespace TelriTia.ProductBar
{
    /// <summary>
    /// Panneau de contrôle dédié à l'affichage du produit en cours de traitement.
    /// </summary>
    [TemplatePart(Name = "ProductBarCanvas", Type = typeof(Canvas))]
    [TemplatePart(Name = "ProductBarButtonPrevious", Type = typeof(Button))]
    [TemplatePart(Name = "ProductBarButtonNext", Type = typeof(Button))]
    public class ProductBar : Control
    {
        //Nom des composants dans la template
        public const string WPF_PRODUCT_BAR_CANVAS = "ProductBarCanvas";
        //Bouton permettant d'afficher l'item précédent de la collection
        public const string WPF_PRODUCT_BAR_BUTTON_PREVIOUS = "ProductBarButtonPrevious";
        //Bouton permettant d'afficher l'item suivant de la collection
        public const string WPF_PRODUCT_BAR_BUTTON_NEXT = "ProductBarButtonNext";

        public enum ProductTypes
        {
            // Undefined
            UNDEF = 0,
            // Album
            ALBUM = 1,
            // Tirage
            TIRAGE = 2
        }

        //Id du dernier item sélectionné
        private string _LastProductId;

        #region FIELDS

        //Canvas qui contient les items de la collection
        private Canvas _ProductBarCanvas;

        private Button _ProductBarButtonPrevious;

        private Button _ProductBarButtonNext;


        /// <summary>
        /// Evènement permettant de notifier la page que l'item sélectionné a changé.
        /// </summary>
        public event EventHandler<SelectedProductItemChangedEventArgs> EventProductItemChanged;

        public event EventHandler<SelectedProductItemDoubleClickedEventArgs> EventProductItemDoubleClicked;

        #endregion

        #region DEPENDENCYPROP

        /// <summary>
        /// Enregistrement de la collection dans le système des propriétés de dépendances
        /// </summary>
        public static readonly DependencyProperty ProductItemCollectionProperty = DependencyProperty.Register("ProductItemCollection", typeof(ProductItemCollection), typeof(ProductBar), new PropertyMetadata(null, OnProductItemCollectionChanged));

        /// <summary>
        /// Enregistrement du ration de l'image de fond dans le système des propriétés de dépendances
        /// </summary>
        public static readonly DependencyProperty BackgroundRatioProperty = DependencyProperty.Register("BackgroundRatio", typeof(double), typeof(ProductBar), new PropertyMetadata(0.0));


        public static readonly DependencyProperty ProductTypeProperty =
          DependencyProperty.Register(
            "ProductType",
            typeof(ProductTypes),
            typeof(ProductBar),
            new PropertyMetadata(
                ProductTypes.ALBUM,
                OnProductTypeChanged));


        #endregion

        #region ACCESSORS

        /// <summary>
        /// Propriété lié au Canvas du composant
        /// </summary>
        public Canvas ProductBarCanvas
        {
            get { return _ProductBarCanvas; }
            set
            {
                // Unsubscribing from the previous canvas first means that applying the template
                // again leaves no handler on the old canvas and no duplicate on the new one. The
                // button setters below follow the same rule.
                if (_ProductBarCanvas != null)
                {
                    _ProductBarCanvas.SizeChanged -= ProductBarCanvasSizeChanged;
                }

                //Changer de référence de canvas
                _ProductBarCanvas = value;

                if (_ProductBarCanvas != null)
                {
                    _ProductBarCanvas.SizeChanged += ProductBarCanvasSizeChanged;
                }
            }
        }

        /// <summary>
        /// Propriété lié au Button Item Previous
        /// </summary>
        public Button ProductBarButtonPrevious
        {
            get { return _ProductBarButtonPrevious; }
            set
            {
                if (_ProductBarButtonPrevious != null)
                {
                    _ProductBarButtonPrevious.Click -= ProductItemButtonPreviousClick;
                }

                //Changer de référence de bouton Item Previous
                _ProductBarButtonPrevious = value;

                if (_ProductBarButtonPrevious != null)
                {
                    _ProductBarButtonPrevious.Click += ProductItemButtonPreviousClick;
                }
            }
        }

        /// <summary>
        /// Propriété lié au Button Item Next
        /// </summary>
        public Button ProductBarButtonNext
        {
            get { return _ProductBarButtonNext; }
            set
            {
                if (_ProductBarButtonNext != null)
                {
                    _ProductBarButtonNext.Click -= ProductItemButtonNextClick;
                }

                //Changer de référence de bouton Item Next
                _ProductBarButtonNext = value;

                if (_ProductBarButtonNext != null)
                {
                    _ProductBarButtonNext.Click += ProductItemButtonNextClick;
                }
            }
        }

        /// <summary>
        /// Propriété lié à la Collection de Fond d'album qui est stocké dans la page Param
        /// </summary>
        public ProductItemCollection ProductItemCollection
        {
            get { return (ProductItemCollection)GetValue(ProductItemCollectionProperty); }
            set { SetValue(ProductItemCollectionProperty, value); }
        }

        /// <summary>
        /// Propriété contenant le ratio de l'image de fond pour le réafficher à chaque repositionnement des items
        /// </summary>
        public double BackgroundRatio
        {
            get { return (double)GetValue(BackgroundRatioProperty); }
            set { SetValue(BackgroundRatioProperty, value); }
        }


        public ProductTypes ProductType
        {
            get { return (ProductTypes)GetValue(ProductTypeProperty); }
            set { SetValue(ProductTypeProperty, value); }
        }


        #endregion

        #region CONSTRUCTOR

        /// <summary>
        /// Constructeur
        /// </summary>
        public ProductBar()
        {
            // The style keyed by ProductBar must supply the parts named by the constants above,
            // and a missing part leaves its field null.
            DefaultStyleKey = typeof(ProductBar);

            // Each instance creates its own collection. It is not the property's default value, so
            // bars never share one.
            ProductItemCollection = new ProductItemCollection();

            //Abonnement pour réagir lors des ajouts ou suppression d'item pour ajuster l'affichage des items.
            ProductItemCollection.CollectionChanged -= ProductItemCollectionChanged;
            ProductItemCollection.CollectionChanged += ProductItemCollectionChanged;
        }

        #endregion

        #region METIER

        /// <summary>
        /// Layout rule: collection index 0 is the selected product, placed in the middle third.
        /// Index 1 goes in the right third and the last index in the left third, and any other item
        /// stays in the canvas with opacity 0. Nothing is placed or added while the control is 120
        /// wide or less. The three slots share the width left after both buttons: with ActualWidth
        /// 400 and buttons of 65, each slot is (400 - 130) / 3 = 90, at x = 0, 90 and 180.
        /// </summary>
        private void PositionnerItem(ProductItem item, int position, int totalItem)
        {
            if (_ProductBarCanvas != null
                && ActualWidth > 120
                && ActualHeight > 0)
            {
                double width = (ActualWidth - (_ProductBarButtonPrevious.ActualWidth + _ProductBarButtonNext.ActualWidth)) / 3;
                double rightWidth = width;
                // middleWidth is always 0, here and in the else branch below, so the middleWidth /
                // 2 offsets add nothing.
                double middleWidth = width - rightWidth;

                double height = ActualHeight;
                double middleHeight = height;

                double xStart = 0;

                if (BackgroundRatio > 0)
                {
                    double containerWidth = ActualWidth - (_ProductBarButtonPrevious.ActualWidth + _ProductBarButtonNext.ActualWidth);
                    double containerHeight = ActualHeight;

                    double containerRatio = containerWidth / containerHeight;

                    // This fits the background into the space between the buttons. With a 270 x
                    // 100 container (ratio 2.7) and a ratio of 3, the width limits: the height
                    // becomes 270 / 3 = 90 and each slot keeps 90. With a ratio of 2, the height
                    // limits: the band is 200 wide, centred with xStart = 35, and each slot is
                    // about 66.7.
                    if (containerRatio < BackgroundRatio)
                    {
                        // In this branch producBarWidth holds the fitted height.
                        double producBarWidth = containerWidth / BackgroundRatio;
                        height = producBarWidth;
                        middleHeight = height;
                    }
                    else
                    {
                        double producBarWidth = ActualHeight * BackgroundRatio;
                        xStart = (containerWidth - producBarWidth) / 2;
                        width = producBarWidth / 3;
                        rightWidth = width;
                        middleWidth = width - rightWidth;
                    }
                }

                //Item est le produit choisi, position correspond à sa position 
                //reelle dans la collection, totalItem le nombre d'item dans la collection

                if (position == 0)
                {
                    //Item cible

                    item.ProductItemWidth = width;
                    item.ProductItemHeight = height;
                    ProductItem.AutoAdjustProductLabelFontSize(item);

                    Canvas.SetBottom(item, 0);
                    Canvas.SetLeft(item, xStart + width);
                    item.Cursor = null;
                    item.SetHighlight(false);
                    item.Opacity = 1;
                }
                else if (position == 1)
                {
                    //Premier apres item cible

                    item.ProductItemWidth = rightWidth;
                    // With two items, index 1 is also the last index. This branch is tested first,
                    // so the second item goes to the right.
                    item.ProductItemHeight = middleHeight;
                    ProductItem.AutoAdjustProductLabelFontSize(item);

                    Canvas.SetBottom(item, 0);
                    Canvas.SetLeft(item, xStart + 2 * width + middleWidth / 2);
                    item.Cursor = Cursors.Hand;
                    item.SetHighlight(true);
                    item.Opacity = 1;
                }
                else if (position == totalItem - 1)
                {
                    //Dernier

                    item.ProductItemWidth = rightWidth;
                    item.ProductItemHeight = middleHeight;
                    ProductItem.AutoAdjustProductLabelFontSize(item);

                    Canvas.SetBottom(item, 0);
                    Canvas.SetLeft(item, xStart + middleWidth / 2);
                    item.Cursor = Cursors.Hand;
                    item.SetHighlight(true);
                    item.Opacity = 1;
                }
                else
                {
                    //Tous le reste

                    item.ProductItemWidth = rightWidth;
                    item.ProductItemHeight = middleHeight;
                    ProductItem.AutoAdjustProductLabelFontSize(item);

                    // The hidden item is still added below so that the canvas children keep the
                    // collection's indices.
                    item.Opacity = 0;
                }

                //On ajoute l'élément au Canvas
                _ProductBarCanvas.Children.Add(item);
            }
        }

        private void PositionnerItems(ProductItemCollection items)
        {
            if (ProductBarCanvas != null)
            {
                //On s'assure qu'il n'y a pas de doublon d'item
                ProductBarCanvas.Children.Clear();
                // Clearing first is needed because a WPF element can have only one parent, so
                // adding an item already in the canvas would throw.
                for (int i = 0; i < items.Count; i++)
                {
                    PositionnerItem(items[i], i, items.Count);
                }
            }
        }

        #endregion

        #region EVENT

        /// <summary>
        /// Sert pour l'adaptation au redimensionnement
        /// </summary>
        private void ProductBarCanvasSizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Every slot size derives from ActualWidth and ActualHeight, so a resize places the
            // whole collection again.
            if (this.ProductItemCollection != null && this.ProductItemCollection.Count > 0)
            {
                PositionnerItems(this.ProductItemCollection);
            }
        }

        private void ProductItemCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                // A rotation clears the collection and re-adds every item, so this runs once per
                // Add with a growing count. Only the last Add sees the full count and gives the
                // final layout.
                case NotifyCollectionChangedAction.Add:
                    {
                        PositionnerItems(this.ProductItemCollection);
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    {
                        // Removal places the remaining items again, since the canvas may not
                        // hold every item of the collection.
                        PositionnerItems(this.ProductItemCollection);
                    }
                    break;
                case NotifyCollectionChangedAction.Reset:
                    {
                        ProductBarCanvas.Children.Clear();
                    }
                    break;
            }

            //Afficher ou non les boutons Précédent et Suivant en fonction de la taille de la collection
            if (ProductBarButtonPrevious != null && ProductBarButtonNext != null)
            {
                // Hidden, not Collapsed, keeps the buttons' layout space, so the slot widths in
                // PositionnerItem are computed with the button widths in both cases.
                if (this.ProductItemCollection.Count > 1)
                {
                    ProductBarButtonPrevious.Visibility = Visibility.Visible;
                    ProductBarButtonNext.Visibility = Visibility.Visible;
                }
                else
                {
                    ProductBarButtonPrevious.Visibility = Visibility.Hidden;
                    ProductBarButtonNext.Visibility = Visibility.Hidden;
                }
            }

            // Un element a ete supprime
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                foreach (ProductItem itm in e.OldItems)
                {
                    itm.EventProductItemClicked -= EventProductItemClicked;
                }
            }

            // Un element a ete ajoute
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                foreach (ProductItem itm in e.NewItems)
                {
                    // Reset carries no OldItems, so a Clear leaves the click handler attached.
                    // Removing it before adding it again keeps exactly one subscription when a
                    // rotation re-adds the same items.
                    itm.EventProductItemClicked -= EventProductItemClicked;
                    itm.EventProductItemClicked += EventProductItemClicked;
                }
            }

            //Partie pour tester si le selectedProductId est toujours valide
            if (EventProductItemChanged != null && this.ProductItemCollection != null && ProductItemCollection.Count > 0)
            {
                // The change event fires only when index 0 holds a different Id from the last one
                // reported. During a rotation that happens at the first Add after the Clear, while
                // the collection still holds a single item. With no subscriber, _LastProductId is
                // not updated.
                if (ProductItemCollection[0].Id != _LastProductId)
                {
                    _LastProductId = ProductItemCollection[0].Id;
                    SelectedProductItemChangedEventArgs evt = new SelectedProductItemChangedEventArgs(ProductItemCollection[0]);
                    EventProductItemChanged(this, evt);

                }
            }
        }

        private void EventProductItemClicked(object sender, SelectedProductItemChangedEventArgs e)
        {
            ProductItem item = sender as ProductItem;

            // A click on the item last reported as selected raises the confirming event.
            // _LastProductId is updated only while EventProductItemChanged has a subscriber.
            if (item.Id == _LastProductId)
            {
                // Cas le 2e clic est sur le premier item (pL : item avec position 0)
                //  déclenche double clic et renvoi l'item actuel 
                //  ouvre la caisse si album ou le choix du tirage s'il est activé

                if (EventProductItemDoubleClicked != null && this.ProductItemCollection != null && ProductItemCollection.Count > 0)
                {
                    SelectedProductItemDoubleClickedEventArgs evt = new SelectedProductItemDoubleClickedEventArgs(ProductItemCollection[0]);
                    EventProductItemDoubleClicked(this, evt);
                }
            }
            else
            {
                // Cas le 2e clic est sur le 2e item ou l'item avant le dernier (pL : item avec position = (nombre d'items -1))
                //  déclenche rotation sur l'item en position 0 (item sélectionné)

                if (item.ProductPosition == 1)
                {
                    // A click on the right neighbour rotates forward and a click on the left
                    // neighbour rotates back. With two items the right-neighbour test wins, and
                    // clicks on any other item do nothing.
                    ProductItemButtonNextClick(this, new RoutedEventArgs());
                }
                else if (item.ProductPosition == ProductItemCollection.Count - 1)
                {
                    ProductItemButtonPreviousClick(this, new RoutedEventArgs());
                }
            }
        }

        // During initialization
        public override void OnApplyTemplate()
        {
            // ALBUM is the default, and OnProductTypeChanged fires only on a change, so a
            // non-album type set before the template existed found no ProductBarCanvasBackground
            // brush. The background is therefore loaded again once the parts are available. With
            // ALBUM nothing is loaded here, and BackgroundRatio stays 0 unless set elsewhere, so
            // items use plain thirds.
            base.OnApplyTemplate();
            // Récuperer les references graphiques
            ProductBarCanvas = GetTemplateChild(WPF_PRODUCT_BAR_CANVAS) as Canvas;
            ProductBarButtonPrevious = GetTemplateChild(WPF_PRODUCT_BAR_BUTTON_PREVIOUS) as Button;
            ProductBarButtonNext = GetTemplateChild(WPF_PRODUCT_BAR_BUTTON_NEXT) as Button;

            // Assortir la ProductBar de l'image idoine (pas défaut : Album)
            if (ProductType != ProductTypes.ALBUM)
            {
                // Assortir la ProductBar de l'image idoine du tirage ou d'un autre type produit
                UpdateBackground();
            }

        }

        /// <summary>
        /// Any failure, including a missing ProductBarCanvasBackground brush, is caught and logged
        /// through App.LOGGER at Debug level. BackgroundRatio has no change callback, so a new
        /// ratio takes effect the next time items are placed. A 900 x 300 image gives a ratio of 3.
        /// </summary>
        public void UpdateBackground()
        {
            try
            {
                // background Album
                Uri uriBackgroundImage = new Uri("pack://application:,,,/TelriTia;component/Images/pictFondSelectionAlbum.png", UriKind.Absolute);
                if (ProductType == ProductTypes.TIRAGE)
                {
                    // background Tirage
                    uriBackgroundImage = new Uri("pack://application:,,,/TelriTia;component/Images/pictFondSelectionTirage.png", UriKind.Absolute);
                }

                ImageBrush productBarCanvasBackgroundBrush = GetTemplateChild("ProductBarCanvasBackground") as ImageBrush;
                BitmapImage backgroundImage = new BitmapImage(uriBackgroundImage);
                // Méthode utilisée pour améliorer la vitesse de rendu
                backgroundImage.Freeze();
                BackgroundRatio = backgroundImage.Width / backgroundImage.Height;

                productBarCanvasBackgroundBrush.ImageSource = backgroundImage;
            }
            catch (Exception e)
            {
                App.LOGGER.Debug("ProductBar : UpdateBackground : Exception ! ", e);
            }
        }

        /// <summary>
        /// Rotates back: the last item becomes index 0 and every other item moves up one, so
        /// [A,B,C,D] becomes [D,A,B,C]. ProductPosition must hold each index 0..Count-1 once. The
        /// Clear raises Reset, and each re-Add places the items again.
        /// </summary>
        private void ProductItemButtonPreviousClick(object sender, RoutedEventArgs e)
        {
            foreach (ProductItem elt in ProductItemCollection)
            {
                if (ProductItemCollection.Count == elt.ProductPosition + 1)
                {
                    elt.ProductPosition = 0;
                }
                else
                {
                    elt.ProductPosition = elt.ProductPosition + 1;
                }
            }

            List<ProductItem> sortedProductItemList = ProductItemCollection.OrderBy(itm => itm.ProductPosition).ToList();

            ProductItemCollection.Clear();
            foreach (ProductItem item in sortedProductItemList)
            {
                ProductItemCollection.Add(item);
            }
        }

        /// <summary>
        /// Rotates forward: index 0 moves to the end and every other item moves down one, so
        /// [A,B,C,D] becomes [B,C,D,A] and B is selected.
        /// </summary>
        private void ProductItemButtonNextClick(object sender, RoutedEventArgs e)
        {
            foreach (ProductItem elt in ProductItemCollection)
            {
                if (elt.ProductPosition == 0)
                {
                    elt.ProductPosition = ProductItemCollection.Count - 1;
                }
                else
                {
                    elt.ProductPosition = elt.ProductPosition - 1;
                }
            }


            List<ProductItem> sortedProductItemList = ProductItemCollection.OrderBy(itm => itm.ProductPosition).ToList();

            ProductItemCollection.Clear();
            foreach (ProductItem item in sortedProductItemList)
            {
                ProductItemCollection.Add(item);
            }
        }

        /// <summary>
        /// Méthode permettant de vider la barre d'éléments.
        /// </summary>
        public void CleanProductBar()
        {
            if (ProductItemCollection != null)
            {
                foreach (ProductItem elt in ProductItemCollection)
                {
                    elt.Dispose();
                }
            }

            // The property was registered without a default, so ProductItemCollection reads null
            // after this call.
            this.ProductItemCollection = (ProductItemCollection)ProductItemCollectionProperty.DefaultMetadata.DefaultValue;
            this.ClearValue(ProductItemCollectionProperty);
        }


        //Met l'item passé en parametre à la place du premier element de la collection
        public void SelectionItem(ProductItem item)
        {
            //ajuster les ProductPosition en consequence, qui doit etre à 0
            int toAdjust = item.ProductPosition;

            // Every position shifts down by toAdjust and wraps below zero. With 5 items and
            // toAdjust 3, positions 3 and 4 become 0 and 1, and 0, 1 and 2 become 2, 3 and 4.
            foreach (ProductItem elt in ProductItemCollection)
            {
                if (elt.ProductPosition >= toAdjust)
                {
                    elt.ProductPosition = elt.ProductPosition - toAdjust;
                }
                else
                {
                    elt.ProductPosition = ProductItemCollection.Count - (toAdjust - elt.ProductPosition);
                }
            }

            List<ProductItem> sortedProductItemList = ProductItemCollection.OrderBy(itm => itm.ProductPosition).ToList();

            ProductItemCollection.Clear();
            foreach (ProductItem elt in sortedProductItemList)
            {
                ProductItemCollection.Add(elt);
            }
        }

        /// <summary>
        /// This runs only when the value actually changes, so setting ALBUM on a new bar does
        /// nothing. Before the template is applied, the brush lookup fails and the exception is
        /// logged.
        /// </summary>
        public static void OnProductTypeChanged(DependencyObject o, DependencyPropertyChangedEventArgs args)
        {
            // Assortir la ProductBar de l'image idoine

            if (o is ProductBar)
            {
                ProductBar pb = o as ProductBar;
                pb.UpdateBackground();
            }
        }

        private static void OnProductItemCollectionChanged(DependencyObject o, DependencyPropertyChangedEventArgs args)
        {
            ProductBar pb = o as ProductBar;
            if (pb == null)
            {
                return;
            }

            ProductItemCollection oldCollection = args.OldValue as ProductItemCollection;
            ProductItemCollection newCollection = args.NewValue as ProductItemCollection;

            if (oldCollection != null)
            {
                oldCollection.CollectionChanged -= pb.ProductItemCollectionChanged;
            }

            if (newCollection != null)
            {
                newCollection.CollectionChanged -= pb.ProductItemCollectionChanged;
                newCollection.CollectionChanged += pb.ProductItemCollectionChanged;
                foreach (ProductItem itm in newCollection)
                {
                    itm.EventProductItemClicked -= pb.EventProductItemClicked;
                    itm.EventProductItemClicked += pb.EventProductItemClicked;
                }
                pb.PositionnerItems(newCollection);
            }
            else if (pb.ProductBarCanvas != null)
            {
                pb.ProductBarCanvas.Children.Clear();
            }

            if (pb.ProductBarButtonPrevious != null && pb.ProductBarButtonNext != null)
            {
                Visibility buttonsVisibility = (newCollection != null && newCollection.Count > 1) ? Visibility.Visible : Visibility.Hidden;
                pb.ProductBarButtonPrevious.Visibility = buttonsVisibility;
                pb.ProductBarButtonNext.Visibility = buttonsVisibility;
            }
        }

        #endregion

    }
}
