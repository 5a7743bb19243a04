using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace TelriTia
{
    /// <summary>
    /// Visu en plein écran d'une image puis sélection (ou non) de cette image.
    /// Interaction logic for UserControlVisuFullscreen.xaml
    /// </summary>
    public partial class UserControlVisuFullscreen : UserControl
    {
        #region Properties
        /// <summary>
        /// The default index is 0, and every change of value redraws through
        /// OnCurrentIndexPropertyChanged.
        /// </summary>
        public static DependencyProperty CurrentIndexProperty = DependencyProperty.Register(
            "CurrentIndex", 
            typeof(int), 
            typeof(UserControlVisuFullscreen), 
            new UIPropertyMetadata(0, OnCurrentIndexPropertyChanged));

        /// <summary>
        /// Close and ModifySelection bubble, so any ancestor of this control can handle them.
        /// </summary>
        public static readonly RoutedEvent CloseEvent = EventManager.RegisterRoutedEvent(
            "Close", 
            RoutingStrategy.Bubble, 
            typeof(RoutedEventHandler),
            typeof(UserControlVisuFullscreen)
            );

        public static readonly RoutedEvent ModifySelectionEvent = EventManager.RegisterRoutedEvent(
            "ModifySelection",
            RoutingStrategy.Bubble,
            typeof(RoutedEventHandler),
            typeof(UserControlVisuFullscreen)
            );

        ImageFilePtrList _imgFileListe;
        ImageFilePtrList _imgSelectionnees;
        public int _nbPhotMax = -1;
        
        /// <summary>
        /// Evenement close.
        /// </summary>
        public event RoutedEventHandler Close
        {
            add { AddHandler(CloseEvent, value); }
            remove { RemoveHandler(CloseEvent, value); }
        }

        /// <summary>
        /// Evenement de modification de sélection.
        /// </summary>
        public event RoutedEventHandler ModifySelection
        {
            add { AddHandler(ModifySelectionEvent, value); }
            remove { RemoveHandler(ModifySelectionEvent, value); }
        }

        /// <summary>
        /// Liste des images proposées.
        /// </summary>
        public ImageFilePtrList ImageFileListe 
        { 
            get { return _imgFileListe; }
            set { _imgFileListe = value; }
        }


        /// <summary>
        /// Liste des images sélectionnées.
        /// </summary>
        public ImageFilePtrList ImageSelectionnees
        {
            get { return _imgSelectionnees; }
            set { _imgSelectionnees = value; }
        }

        /// <summary>
        /// Index de l'image en cours d'affichage
        /// </summary>
        public int CurrentIndex
        {
            get { return (int)GetValue(CurrentIndexProperty); }
            set 
            {
                // Any value at or past Count is silently ignored, zero included when the list is
                // empty. ImageFileListe must be set before this setter runs.
                if (value < ImageFileListe.Count)
                {
                    // SetValue with an unchanged value raises no change callback, so the display
                    // is refreshed here directly.
                    if (value == CurrentIndex)
                    {
                        // Si la valeur est inchangée, on force la mise à jour de l'affichage
                        miseAJourImageAffichee();
                    }

                    // Assigning through SetValue or a binding skips the range check above; only
                    // OnCurrentIndexPropertyChanged runs then.
                    SetValue(CurrentIndexProperty, value);
                }
            }
        }
       
        /// <summary>
        /// Nombre de photos maximum dans une page.
        /// </summary>
        public int NombrePhotosMaximum
        {
            get { return _nbPhotMax; }
            set { _nbPhotMax = value; }
        }
        #endregion Properties

        #region Constructeurs
        /// <summary>
        /// Constructeur
        /// </summary>
        public UserControlVisuFullscreen()
        {
            InitializeComponent();
        }
        #endregion Constructeurs

        #region Methodes generales
        /// <summary>
        /// Mise à jour de l'image à affiche et activation/désactivation des boutons avant et arrière.
        /// </summary>
        private void miseAJourImageAffichee()
        {
            BitmapFrame bmp = ImageFile.LoadFullSizeFrame(ImageFileListe[CurrentIndex].loadFinalFilePath(), false); 

            // Clear sets this back to null, which releases the control's reference to the
            // full-size bitmap.
            img.Source = bmp;

            // Forces a layout pass so that RenderSize holds the viewer's current size before the
            // comparison below.
            scrViewer.UpdateLayout();
            // Only an image larger than the viewer in either dimension is scaled down, keeping its
            // proportions; smaller images are shown at their own size.
            if (bmp.Height > scrViewer.RenderSize.Height || bmp.Width > scrViewer.RenderSize.Width)
            {
                img.Stretch = System.Windows.Media.Stretch.Uniform;
                img.MaxWidth = scrViewer.RenderSize.Width;
                img.MaxHeight = scrViewer.RenderSize.Height;
            }
            else
            {
                img.Stretch = System.Windows.Media.Stretch.None;
            }
         
            btnPrevious.IsEnabled = CurrentIndex > 0;
            btnNext.IsEnabled = CurrentIndex < ImageFileListe.Count - 1;
            miseAJourEtatBoutonAjouterSupprimer();

        }

        /// <summary>
        /// Mise à jour de l'état des boutons Ajouter et Supprimer.
        /// </summary>
        public void miseAJourEtatBoutonAjouterSupprimer()
        {
            // On ajoute ou retire la photo
            bool isSelected = ImageSelectionnees.Contains(ImageFileListe[CurrentIndex].filePath);
            // A maximum of zero or less means no limit, and the default of -1 leaves Add
            // unrestricted. With a maximum of 3 and 3 photos already selected, Add is disabled.
            btnAdd.IsEnabled = !isSelected && (NombrePhotosMaximum <= 0 || ImageSelectionnees.Count < NombrePhotosMaximum);
            // Hidden, not Collapsed, keeps the button's space so the row does not shift when Add
            // and Remove swap.
            btnAdd.Visibility = !isSelected ? 
                System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
            btnRemove.IsEnabled = isSelected;
            btnRemove.Visibility = isSelected ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden;
        }

        /// <summary>
        /// Efface tous les objets de la fenêtre.
        /// </summary>
        public void Clear()
        {
            // Equivalent à dispose
            // On supprime l'affichage
            img.Source = null;
        }

        
        #endregion Methodes generales


        #region EventsHandlers
        /// <summary>
        /// Clic du bouton de fermeture.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // A new argument object is raised so that listeners receive CloseEvent rather than the
            // button's Click.
            e = new RoutedEventArgs(CloseEvent);
            this.RaiseEvent(e);
        }

        /// <summary>
        /// Clic du bouton précédent.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnPrevious_Click(object sender, RoutedEventArgs e)
        {
            // The guard matches the disabled state of the button set in miseAJourImageAffichee.
            if (CurrentIndex > 0)
                CurrentIndex--;
           
        }

        /// <summary>
        /// Clic du bouton suivant.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            // Stops at the last photo, and the same rule drives btnNext.IsEnabled.
            if (CurrentIndex < _imgFileListe.Count - 1)
                CurrentIndex++;
           
        }
        /// <summary>
        /// Clic su bouton ajouter.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            AddRemoveImageSelectionEventArgs e1 = new AddRemoveImageSelectionEventArgs(_imgFileListe[CurrentIndex], AddRemoveImageSelectionEventArgs.OperationType.Add);

            // The control never edits ImageSelectionnees itself. The host must update it while
            // handling this event, because the button refresh that follows reads it straight away.
            this.RaiseEvent(e1);
            miseAJourEtatBoutonAjouterSupprimer();
        }

        /// <summary>
        /// Clic su bouton supprimer.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnRemove_Click(object sender, RoutedEventArgs e)
        {
            AddRemoveImageSelectionEventArgs e1 = new AddRemoveImageSelectionEventArgs(_imgFileListe[CurrentIndex], AddRemoveImageSelectionEventArgs.OperationType.Remove);

            // As with Add, the host removes the image during the event, before the button state is
            // recomputed.
            this.RaiseEvent(e1);
            miseAJourEtatBoutonAjouterSupprimer();
        }

        /// <summary>
        /// Evenement du changement de l'image courante.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="args"></param>
        private static void OnCurrentIndexPropertyChanged(DependencyObject source, DependencyPropertyChangedEventArgs args)
        {
            UserControlVisuFullscreen ctrl = source as UserControlVisuFullscreen;
            ctrl.miseAJourImageAffichee();
        }
        #endregion EventsHandlers
    }

    /// <summary>
    /// Evenement d'ajout ou de suppression d'image.
    /// </summary>
    public class AddRemoveImageSelectionEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Type d'opération.
        /// </summary>
        public enum OperationType
        {
            Add,
            Remove
        }

        ImageFilePtr _img;
        OperationType _op;

        /// <summary>
        /// Image à sélectionner.
        /// </summary>
        public ImageFilePtr Image
        {
            get { return _img; }
            set { _img = value; }
        }

        /// <summary>
        /// Type d'opération.
        /// </summary>
        public OperationType Operation
        {
            get { return _op; }
            set { _op = value; }
        }
        
        /// <summary>
        /// Constructeur.
        /// </summary>
        /// <param name="imgFile"></param>
        /// <param name="oper"></param>
        public AddRemoveImageSelectionEventArgs(ImageFilePtr imgFile, OperationType oper)
        {
            _img = imgFile;
            _op = oper;

            // Setting RoutedEvent here lets RaiseEvent route these arguments as ModifySelection
            // without the caller having to name the event.
            this.RoutedEvent = UserControlVisuFullscreen.ModifySelectionEvent;
        }
    }

}
