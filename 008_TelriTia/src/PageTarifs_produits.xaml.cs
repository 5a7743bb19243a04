/*
 * Code-behind for a WPF page that shows the price lists for prints and albums. When the page
 * loads, it shows the logo, fills translated titles and column headers, and builds one display
 * list for prints and one for albums from the data held in App.ENVIRONNEMENT. Each display item
 * carries the highest price found for its product. The lists and grid row values are exposed as
 * dependency properties so the page can bind to them, and an empty section is hidden while the
 * other takes its rows. Exceptions are sent to the web service log instead of being rethrown, and
 * WpfUtil.WPFclean runs on the page when it unloads.
 */
using System;
using System.Collections.Generic;
using System.Windows;

namespace TelriTia
{
	/// <summary>
	/// Logique d'interaction pour PageTarifs_produits.xaml
	/// </summary>
	public partial class PageTarifs_produits
	{
		/// <summary>
		/// Rebuilt on each LoadListAlbum call; once album data exists, ListAlbum is given this same
		/// list instance.
		/// </summary>
		private List<AlbumDisplay> _lAlbums;
		private List<TirageDisplay> _lTirages;

		#region Dependency Handling
		/// <summary>
		/// Stays at its default null when App.ENVIRONNEMENT.Tirages is null, so the null check in
		/// chargementData is needed.
		/// </summary>
		public static DependencyProperty ListTirageProperty =
		DependencyProperty.Register("ListTirage", typeof(List<TirageDisplay>), typeof(PageTarifs_produits),
										new UIPropertyMetadata(null));
		public static DependencyProperty ListAlbumProperty =
		DependencyProperty.Register("ListAlbum", typeof(List<AlbumDisplay>), typeof(PageTarifs_produits),
										new UIPropertyMetadata(null));

		#endregion

		/// <summary>
		/// Default span of 1; chargementData sets 2 when there are no albums, letting the print
		/// section take the album rows.
		/// </summary>
		public static DependencyProperty grdTirageRowSpanProperty =
		DependencyProperty.Register("GrdTirageRowSpan", typeof(Int32), typeof(PageTarifs_produits),
										new UIPropertyMetadata(1));

		public int GrdTirageRowSpan
		{
			get { return (int)GetValue(grdTirageRowSpanProperty); }
			private set { SetValue(grdTirageRowSpanProperty, value); }
		}
		
		#region GrdAlbumRow Dependency Property
		/// <summary>
		/// Default row 1; chargementData sets 0 and a span of 2 when there are no prints, moving
		/// the album section up.
		/// </summary>
		public static DependencyProperty grdAlbumRowProperty =
		DependencyProperty.Register("GrdAlbumRow", typeof(Int32), typeof(PageTarifs_produits),
										new UIPropertyMetadata(1));

		public int GrdAlbumRow
		{
			get { return (int)GetValue(grdAlbumRowProperty); }
			private set { SetValue(grdAlbumRowProperty, value); }
		}
		#endregion

		#region GrdAlbumRowSpan Dependency Property
		public static DependencyProperty grdAlbumRowSpanProperty =
		DependencyProperty.Register("GrdAlbumRowSpan", typeof(Int32), typeof(PageTarifs_produits),
										new UIPropertyMetadata(1));

		public int GrdAlbumRowSpan
		{
			get { return (int)GetValue(grdAlbumRowSpanProperty); }
			private set { SetValue(grdAlbumRowSpanProperty, value); }
		}
		#endregion

		public List<TirageDisplay> ListTirage
		{
			get { return (List<TirageDisplay>)GetValue(ListTirageProperty); }
			private set { SetValue(ListTirageProperty, value); }
		}

		public List<AlbumDisplay> ListAlbum
		{
			get { return (List<AlbumDisplay>)GetValue(ListAlbumProperty); }
			private set { SetValue(ListAlbumProperty, value); }
		}

		public PageTarifs_produits()
		{
			InitializeComponent();
			
		}

		/// <summary>
		/// Keeps the highest regular price and the highest extra-page price for each album. For
		/// prices {20, 25, extra 1.5} the result is 25 and 1.5. Both maxima start at 0.0, so costs
		/// that are zero or below give 0.
		/// </summary>
		private void LoadListAlbum()
		{
			_lAlbums = new List<AlbumDisplay>();
			try
			{
				if (App.ENVIRONNEMENT.Albums != null)
				{
					foreach (Zenrotix.TelriTia.ServiceClient.Service.AlbumPhotographe album in App.ENVIRONNEMENT.Albums)
					{
						double coutMax = 0.0;
						double coutMaxPs = 0.0;

						List<Zenrotix.TelriTia.ServiceClient.Service.PrixAlbum> lPrix;
						// TryGetValue sets lPrix to null for an unknown id, so albums with no
						// price list are skipped rather than shown at 0.
						App.ENVIRONNEMENT.PrixAlbums.TryGetValue(album.AlbumPhotographeId , out lPrix);
						if (lPrix != null)
						{
							foreach (Zenrotix.TelriTia.ServiceClient.Service.PrixAlbum prix in lPrix)
							{
								if (!prix.EstTarifPageSupplementaire && prix.Cout > coutMax)
								{
									coutMax = prix.Cout;
								}
								if (prix.EstTarifPageSupplementaire && prix.Cout > coutMaxPs)
								{
									coutMaxPs = prix.Cout;
								}
							}
							_lAlbums.Add(new AlbumDisplay(album, coutMax, coutMaxPs));
						}
					}
					// Not reached if an exception is thrown inside the loop, so ListAlbum keeps
					// its earlier value in that case.
					ListAlbum = _lAlbums;
				}
			}
			catch (Exception ex)
			{
				App.SendExceptionToWebServiceLog(ex);
			}
		}

		/// <summary>
		/// Builds the print list the same way as the albums, but first filters through
		/// App.IsTirageOk and uses only CoutEnPrix. With tariffs {0.15, 0.30}, the print is shown
		/// at 0.30. Prints with no tariff list are left out.
		/// </summary>
		private void LoadListTirage()
		{
			_lTirages = new List<TirageDisplay>();
			try
			{
				if (App.ENVIRONNEMENT.Tirages != null)
				{
					foreach (Zenrotix.TelriTia.ServiceClient.Service.Tirage tirage in App.ENVIRONNEMENT.Tirages )
					{
						if (App.IsTirageOk(tirage))
						{
							double coutMax = 0.0;

							List<Zenrotix.TelriTia.ServiceClient.Service.Tarif> lTarif;
							App.ENVIRONNEMENT.TarifsTirages.TryGetValue(tirage.Id, out lTarif);
							if (lTarif != null)
							{
								foreach (Zenrotix.TelriTia.ServiceClient.Service.Tarif tarif in lTarif)
								{
									if (tarif.CoutEnPrix > coutMax)
									{
										coutMax = tarif.CoutEnPrix;
									}
								}
								_lTirages.Add(new TirageDisplay(tirage, coutMax));
							}
						}
					}
					ListTirage = _lTirages;
				}
			}
			catch (Exception ex)
			{
				App.SendExceptionToWebServiceLog(ex);
			}
		}

		/// <summary>
		/// The order matters: the loaders must set ListTirage and ListAlbum before the layout
		/// checks below read them. An exception partway through skips the remaining steps.
		/// </summary>
		private void chargementData()
		{
			try
			{
				/*Titres*/
				lblTitreTirages.Content = App.TRANSLATOR.GetTranslation("PageTarifs_produits.TitreTirages");
				lblTitreAlbums.Content = App.TRANSLATOR.GetTranslation("PageTarifs_produits.TitreAlbums");

				/*Tirages*/
				lblFormatTirage.Header = App.TRANSLATOR.GetTranslation("PageTarifs_produits.FormatTirage");
				lblPrefixeTirage.Header = App.TRANSLATOR.GetTranslation("PageTarifs_produits.PrefixeTirage");
				lblTarifTirage.Header = App.TRANSLATOR.GetTranslation("PageTarifs_produits.TarifTirage");

				/*Albums*/
				lblFormatAlbum.Header = App.TRANSLATOR.GetTranslation("PageTarifs_produits.FormatAlbum");
				lblDescriptionAlbum.Header = App.TRANSLATOR.GetTranslation("PageTarifs_produits.DescriptionAlbum");
				lblMatiereAlbum.Header = App.TRANSLATOR.GetTranslation("PageTarifs_produits.MatiereAlbum");
				lblReliureAlbum.Header = App.TRANSLATOR.GetTranslation("PageTarifs_produits.ReliureAlbum");
				lblTarifAlbum.Header = App.TRANSLATOR.GetTranslation("PageTarifs_produits.TarifAlbum");
				lblPageSuppAlbum.Header = App.TRANSLATOR.GetTranslation("PageTarifs_produits.PageSuppAlbum");

				LoadListTirage();
				LoadListAlbum();

				/*selons éléments chargés, on change le design*/
				if (ListTirage != null && ListTirage.Count > 0)
				{
					grdTirage.Visibility = Visibility.Visible;
				}
				else
				{
					// With no prints, the album values change from row 1 and span 1 to row 0 and
					// span 2.
					grdTirage.Visibility = Visibility.Hidden;
					GrdAlbumRow = 0;
					GrdAlbumRowSpan = 2;
				}
				if (ListAlbum != null && ListAlbum.Count > 0)
				{
					grdAlbum.Visibility = Visibility.Visible;
				}
				else
				{
					grdAlbum.Visibility = Visibility.Hidden;
					// Set only when there are no albums; GrdTirageRowSpan keeps its default of 1
					// otherwise.
					GrdTirageRowSpan = 2;
				}
			}
			catch (Exception ex)
			{
				App.SendExceptionToWebServiceLog(ex);
			}
		}

		private void PageTarifs_produits_Loaded(object sender, RoutedEventArgs e)
		{
			//Loading the Logo
			App.ExeLogoLoad(imgLogo);
			// Runs on every Loaded event, which rebuilds the lists and reapplies the layout each
			// time.
			chargementData();
		}

		private void PageTarifsProduits_Unloaded(object sender, RoutedEventArgs e)
		{
			Zenrotix.TelriTia.Tools.WpfUtil.WPFclean(this);
		}
	}
}
