using TelriTia.ProcessController;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Zenrotix.TelriTia.Tools;
using System.Collections.Generic;
using System;

namespace TelriTia
{
public partial class PageChoixTexture : Page
{
	/// <summary>
	/// Textures offered for the format in the filter, filled on each Loaded.
	/// </summary>
	private List<Textures> _Texture;
	private FilterAlbumContext _FilterAlbum = new FilterAlbumContext();
	private static Color SOFT_COVER_TEXT_COLOR = Color.FromRgb(170,199,48);
	private static Color HARD_COVER_TEXT_COLOR = Color.FromRgb(0,158,224);

	public FilterAlbumContext FilterAlbum {
		get { return this._FilterAlbum; }
		set { this._FilterAlbum = value; }
	}
	public List<Textures> Texture {
		get { return this._Texture; }
		set { this._Texture = value; }
	}

	public PageChoixTexture()
	{
		this.InitializeComponent();
	}

	public PageChoixTexture(FilterAlbumContext filter) : this()
	{
		// The filter is shared with the caller, which reads the chosen texture from it.
		this._FilterAlbum = filter;
	}

	private void Translate()
	{
		this.btnTextureRigide.Content = App.TRANSLATOR.GetTranslation("PageChoixTexture.TextureRigide");
		this.btnTextureSouple.Content = App.TRANSLATOR.GetTranslation("PageChoixTexture.TextureSouple");
	}

	/// <summary>
	/// Must run after the button template is applied, as in Loaded. The part names must match
	/// FiltrePictureAndButtonTemplate; a renamed part makes "as" return null and the next line
	/// throw.
	/// </summary>
	private void InitButton(Button btn, Uri uriBouton, Uri uriFond, Color textColor, Textures texture)
	{
		//image du bouton
		var imgBouton = new BitmapImage(uriBouton);
		// Frozen bitmaps cannot be changed and can be shared across threads.
		imgBouton.Freeze();
		//image du fond se trouvant derrière
		var imgFond = new BitmapImage(uriFond);
		imgFond.Freeze();

		//recherche du template du bouton ainsi que de ses éléments internes
		var template = btn.Template;
		var img = template.FindName("imgBtnFiltrePictureAndButton", btn) as Image;
		//affiche l'image du bouton
		img.Source = imgBouton;

		//recherche du template du bouton ainsi que de ses éléments internes
		var img2 = template.FindName("imgPictFiltrePictureAndButton", btn) as Image;
		//affiche l'image du background
		img2.Source = imgFond;

		//recherche du textblock se trouvant sur le bouton
		var txt = template.FindName("txtFiltrePictureAndButton", btn) as TextBlock;
		//modifie la couleur de celui-ci
		txt.Foreground = new SolidColorBrush(textColor);
		// The click handler reads the texture from Tag, so this must be a Textures value.
		btn.Tag = texture;
	}

	/// <summary>
	/// Page chargée de sélectionner la texture
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>

	private void PgChoix_Loaded(object sender, RoutedEventArgs e)
	{
		this.btnTextureRigide.Tag = Textures.RIGIDE;
		this.btnTextureSouple.Tag = Textures.SOUPLE;

		//filtre les textures en fonction du format de l'historique 
		this._Texture = PbUtil.GetTextureAlbum(App.ENVIRONNEMENT.Albums, this._FilterAlbum.FormatAlbum);
		//enregistre le nb de textures disponibles dans la variable globale
		App.NBTextureAlbum = this._Texture.Count;

		// With one texture, it is stored and the next step is requested, but the rest of the page
		// is still set up. With zero textures nothing is stored and both buttons remain.
		if (this._Texture.Count == 1)
		{
			//s'il n'y a qu'une seule texture on la sauvegarde dans le filtre et on passe à l'étape suivante
			this._FilterAlbum.Texture = this._Texture[0];
			RaiseEvent(new RoutedEventArgs(AbstractProcessController.NextStepEvent));
		}

		// In kiosk mode the header and logo are hidden and the banner row shrinks from 100 to 5.
		if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
		{
			this.imgLogo.Visibility = this.Header.Visibility = Visibility.Collapsed;
			this.rowBandeau.Height = new GridLength(5);
			this.recBordure.Stroke = Brushes.DarkBlue;
			this.recBordure.StrokeThickness = 3;
		}
		else
		{
			App.ExeLogoLoad(this.imgLogo);
		}

		var uriPictBtnTextureRigide = new Uri("pack://application:,,,/TelriTia;component/Images/pictBtnTextureRigide.png", UriKind.Absolute);
		var uriPictFondTextureRigide = new Uri("pack://application:,,,/TelriTia;component/Images/pictFondTextureRigide.png", UriKind.Absolute);
		this.InitButton(this.btnTextureRigide, uriPictBtnTextureRigide, uriPictFondTextureRigide, HARD_COVER_TEXT_COLOR, Textures.RIGIDE);

		var uriPictBtnTextureSouple = new Uri("pack://application:,,,/TelriTia;component/Images/pictBtnTextureSouple.png", UriKind.Absolute);
		var uriPictFondTextureSouple = new Uri("pack://application:,,,/TelriTia;component/Images/pictFondTextureSouple.png", UriKind.Absolute);
		this.InitButton(this.btnTextureSouple, uriPictBtnTextureSouple, uriPictFondTextureSouple, SOFT_COVER_TEXT_COLOR, Textures.SOUPLE);

		Translate();
	}

	/// <summary>
	/// Retour à la page précédente
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void btnAnnuler_Click(object sender, RoutedEventArgs e)
	{
		this.RaiseEvent(new RoutedEventArgs(AbstractProcessController.PreviousStepEvent));
	}

	/// <summary>
	/// Sélection de la texture (soft / rigide)
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	private void BoutonTexture_MouseDown(object sender, RoutedEventArgs e)
	{
		// Tag is the Textures value set in Loaded; any other Tag makes the cast throw.
		Button btn = (Button)sender;
		this._FilterAlbum.Texture = (Textures)btn.Tag;

		RaiseEvent(new RoutedEventArgs(AbstractProcessController.NextStepEvent));
	}

	private void PgChoixTexture_Unloaded(object sender, RoutedEventArgs e)
	{
		// Drops the reference to the caller's filter when the page leaves.
		this._FilterAlbum = null;
		WpfUtil.WPFclean(this);
	}

}
}
