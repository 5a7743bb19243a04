/*
 * Adapts the page's frame to the application target when it loads. In BORNE mode it hides the logo
 * and header, shrinks the banner row to 5 units and draws a dark blue border of thickness 3. Other
 * targets load their executable's logo. On unload the page passes itself to WpfUtil.WPFclean.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Zenrotix.TelriTia.Tools;

namespace TelriTia
{
	/// <summary>
	/// Interaction logic for PageModele.xaml
	/// </summary>
	public partial class PageModele : Page
	{

		public PageModele()
		{
			this.InitializeComponent();
		}

		private void pageModele_Loaded(object sender, RoutedEventArgs e)
		{
			//Affichage du logo en fonction de l'exe
			if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
			{
				this.imgLogo.Visibility = Visibility.Hidden;
				this.Header.Visibility = Visibility.Hidden;
				this.rowBandeau.Height = new GridLength(5);
				this.recBordure.Stroke = System.Windows.Media.Brushes.DarkBlue;
				this.recBordure.StrokeThickness = 3.0;
			}
			else
			{
				App.ExeLogoLoad(this.imgLogo);
			}
		}

		private void pageModele_Unloaded(object sender, RoutedEventArgs e)
		{
			WpfUtil.WPFclean(this);
		}
	}
}
