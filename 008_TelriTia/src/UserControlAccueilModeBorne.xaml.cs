namespace TelriTia
{
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Input;

  /// <summary>
  /// Logique d'interaction pour UserControlAccueilModeBorne.xaml
  /// </summary>
  public partial class UserControlAccueilModeBorne : UserControl
  {
    /// <summary>
    /// Permet un affichage automatique de la page d'accueil
    /// </summary>
    public UserControlAccueilModeBorne()
    {
      this.InitializeComponent();
    }

    /// <summary>
    /// Fonction qui permet le retour vers la page d'accueil
    /// si on est sur la page de création des albums c'est à dire
    /// sur : la page de selection des images
    /// sur : la page d'identification du sujet pour la premier page
    /// sur : la page trie des images
    /// sur : la page de modification de l'album
    /// sur : la page de personnalisation de l'album
    /// </summary>
    /// <param name="sender">Objet qui emet l'évènement</param>
    /// <param name="e">Argument de l'évènement</param>
    public void btnImageRetourAccueil_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
    {
      // Les cas de création d'album nécessitent une confirmation
      if (App.Current.MainWindow.Content is PageTriImages ||
          App.Current.MainWindow.Content is PageModificationAlbum ||
          App.Current.MainWindow.Content is PageRecapCommandeAlbum ||
          App.Current.MainWindow.Content is PageSelectionImages ||
          App.Current.MainWindow.Content is PageSelectionExemplaire ||
          App.Current.MainWindow.Content is PageCadrageTirage ||
          App.Current.MainWindow.Content is PageSaisieNom ||
          App.Current.MainWindow.Content is PageSelectionImagePhotoPremierePage)
      {
        string message = App.TRANSLATOR.GetTranslation("App.Message.InfoConfirmationRetourPageAccueil");
        string title = App.TRANSLATOR.GetTranslation("App.Message.TitreConfirmationRetourPageAccueil");

        // The main window owns the dialog, so the box stays modal to the kiosk screen.
        MessageBoxResult result = MessageBox.Show(App.Current.MainWindow, message, title, MessageBoxButton.YesNo);

        // Only No cancels; any other result continues to the home screen.
        if (result == MessageBoxResult.No)
        {
          return;
        }
        else
        {
          // The autosave is dropped only after the customer confirms. On No, nothing is deleted or
          // cleared.
          BackupHelper.DeleteAutoSave();

          // Dans le cas de PageRecapCommandeAlbum, il faut vider la liste des adresses distantes car l'utilisateur
          // risque de revenir sur la page d'accueil depuis l'écran de saisie de nom et dans ce cas la liste des
          // adresses distantes serait dédoublonnée.
          if (App.Current.MainWindow.Content is PageRecapCommandeAlbum)
          {
            PageRecapCommandeAlbum pageCommande = App.Current.MainWindow.Content as PageRecapCommandeAlbum;
            pageCommande.comboDataAdresseLivraison.Items.Clear();
          }

          if (App.Current.MainWindow.Content is PageCadrageTirage)
          {
            PageCadrageTirage pageCadrage = App.Current.MainWindow.Content as PageCadrageTirage;
            try
            {
              // Bindings are removed before the two lists are emptied. Any exception in this block
              // is only logged, and the return home still goes ahead.
              System.Windows.Data.BindingOperations.ClearBinding(pageCadrage.ucTirageFormat, UserControlTirageFormat.ListeTiragesProperty);
              System.Windows.Data.BindingOperations.ClearBinding(pageCadrage.ucTirageFormat, UserControlTirageFormat.ListeTiragesCommandesProperty);
              pageCadrage.ucTirageFormat.ListeTirages.Clear();
              pageCadrage.ucTirageFormat.ListeTiragesCommandes.Clear();
            }
            catch (System.Exception ex)
            {
              // Logging replaces rethrowing, so a failure here never blocks navigation.
              App.SendExceptionToWebServiceLog(ex);
            }
          }

          // Suppression de tous les fichiers temporaires
          App.CleanTempFolders();

          // Confirmation du retour vers la page d'accueil
          PageAccueilBorne pageAccueil = new PageAccueilBorne();

          // A new home page is built on every return, so no state carries over from an earlier
          // visit.
          App.Current.MainWindow.Content = pageAccueil;
        }
      }
      else
      {
        // Suppression de tous les fichiers temporaires
        App.CleanTempFolders();

        // Les autres pages ne nécessitent pas de confirmation
        PageAccueilBorne pageAccueil = new PageAccueilBorne();
        App.Current.MainWindow.Content = pageAccueil;
      }
    }

    /// <summary>
    /// Quand on survole l'image retour à l'accueil, on met la main
    /// </summary>
    /// <param name="sender">Objet qui emet l'évènement</param>
    /// <param name="e">Argument de l'évènement</param>
    private void btnImageRetourAccueil_MouseEnter(object sender, MouseEventArgs e)
    {
      // OverrideCursor applies to the whole application, not just this image, so it stays a hand
      // until MouseLeave sets it again.
      Mouse.OverrideCursor = Cursors.Hand;
    }

    /// <summary>
    /// Quand on quitte l'image retour à l'accueil, on met une flèche
    /// </summary>
    /// <param name="sender">Objet qui emet l'évènement</param>
    /// <param name="e">Argument de l'évènement</param>
    private void btnImageRetourAccueil_MouseLeave(object sender, MouseEventArgs e)
    {
      // The cursor is reset explicitly to the arrow rather than to null, so the override stays
      // active after leaving.
      Mouse.OverrideCursor = Cursors.Arrow;
    }

    /// <summary>
    /// Traduction du contrôle (aucun texte à traduire)
    /// </summary>
    public void Translate()
    {
    }
  }
}
