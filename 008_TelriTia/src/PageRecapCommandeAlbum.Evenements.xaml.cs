/*
 * Code-behind for the order recap page: it copies the form into CommandeData, shows the
 * three-stage progress panel while an order is processed, and handles page load, option changes,
 * delivery address editing, overlay panels and the save buttons. Loaded sets the page up
 * differently for kiosk (BORNE) and consumer mode, stamps CreationFTP and autosaves the order.
 * InitialisationControleProgression must run before MAJProgressionTraitement or
 * MAJProgressionPaymentCommande, because both use _ucInfoProgression without checking it. Saving
 * goes through the media overlay, where Valider either makes a kiosk backup or calls
 * mediaSaveStart; storeKioskOffLineOrder skips the overlay and uses a configured folder instead.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

using TelriTia.Properties;
using TelriTia.ProcessController;
using Zenrotix.TelriTia.ServiceClient.Service;

using Zenrotix.Tools;


using PortableDeviceApiLib;
using PortableDeviceTypesLib;



namespace TelriTia
{
	/// <summary>
	/// Logique d'interaction pour PageRecapCommandeAlbum.xaml
	/// </summary>
	public partial class PageRecapCommandeAlbum : System.Windows.Controls.Page, IMenuHandler
	{
		#region Méthodes privées

		#region Préparation de la commande
		/// <summary>
		/// Copies the current control values into CommandeData: delivery and calibration flags, the
		/// address, quantities, free texts and, in kiosk mode, the consumer's identity.
		/// </summary>
		private void PreparationCommande()
		{
			// A checkbox whose IsChecked is null (indeterminate) counts as unchecked, the same as
			// false.
			CommandeData.LivraisonPoste = (cbxDataLivraisonPostal.IsChecked.HasValue && cbxDataLivraisonPostal.IsChecked.Value ? true : false);
			CommandeData.ImageCalibration = (cbxImageCalibration.IsChecked.HasValue && cbxImageCalibration.IsChecked.Value ? true : false);

			if (CommandeData.LivraisonPoste)
			{
				// The selected combo address goes to Copy together with a new Adresse, and that
				// new instance is what the order keeps, not the combo item itself.
				Adresse monAdr = new Adresse();
				App.ENVIRONNEMENT.Copy((Adresse)comboDataAdresseLivraison.SelectedItem, monAdr);
				CommandeData.AdrLivraison = monAdr;
			}

			// The single counter DataNbAlbum feeds QteAlbums or QteTemplates depending on the
			// order type; other types leave both quantities unchanged.
			if (CommandeData.TypeCommande == Commande.TypeCommande.AlbumPhoto)
			{
				CommandeData.QteAlbums = DataNbAlbum;
			}

			if (CommandeData.TypeCommande == Commande.TypeCommande.TemplateCD)
			{
				CommandeData.QteTemplates = DataNbAlbum;
			}

			CommandeData.Reference = txtReference.Text;
            CommandeData.Commentaire = txtCommentaire.Text;
			CommandeData.DatePassage = txtDatePassage.Text;

			// The consumer's name and phone number are read only in kiosk mode, where their input
			// boxes are shown.
			if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
			{
				CommandeData.NomConsommateur = txbNomConsommateur.Text;
				CommandeData.NumTelConsommateur = txbNumTelephoneConsommateur.Text;
			}
        }
		#endregion

		#region Progression Traitements

		#region création commande

		/// <summary>
		/// Creates the progress control once, on first use, and adds it to grdAvancement; later
		/// calls reuse it. Each call resets all three steps, and the first starts at 0.85 opacity,
		/// the active value used by MAJProgressionTraitement, while the others get the inactive
		/// 0.75.
		/// </summary>
		private void InitialisationControleProgression()
		{
			if (_ucInfoProgression == null)
			{
				_ucInfoProgression = new UserControlInfoProgressionEnvoiCommande(this.CommandeModeEnvoi);
				grdAvancement.Children.Add(_ucInfoProgression);
			}

            _ucInfoProgression.ucProgPremiereEtape.Opacity = 0.85;
            _ucInfoProgression.ucProgPremiereEtape.Raz();

            _ucInfoProgression.ucProgDeuxiemeEtape.Opacity = 0.75;
            _ucInfoProgression.ucProgDeuxiemeEtape.Raz();

            _ucInfoProgression.ucProgTroisiemeEtape.Opacity = 0.75;
            _ucInfoProgression.ucProgTroisiemeEtape.Raz();
            
            _ucInfoProgression.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Sends one progress report to the matching step control, chosen by the runtime type of
        /// prog: image preparation to step one, transfer or archive generation to step two, and
        /// order creation, copy to media or printing to step three. The chosen step is highlighted
        /// and gets counts or a marquee, detail text, rate and sub-step.
        /// </summary>
        private void MAJProgressionTraitement(ProgressionTraitement prog)
		{
            UserControlInfoProgression iCtrlProgression = null;
            bool bUseMarquee = false;

            const double OPACITY_INACTIVE = 0.75;        
            const double OPACITY_ACTIVE = 0.85;           
            
            if (prog is ProgressionTraitementPreparationImages)
            {
                iCtrlProgression = _ucInfoProgression.ucProgPremiereEtape;
            }

            // In send mode, a report with StepCurrent past StepCount (for example 4 of 3) marks
            // the end of the transfer. Its Details are stored in CreationFTP and the method
            // returns without updating the display.
            if (prog is ProgressionTraitementTransfertImages || prog is ProgressionTraitementGenerationArchive)
            {
                iCtrlProgression = _ucInfoProgression.ucProgDeuxiemeEtape;
				//signale fin du transfert pour liaison avec pad pour kiosks offline
				if ((_ucInfoProgression.ModeEnvoi) && (prog.StepCurrent > prog.StepCount))
				{
					CommandeData.CreationFTP = prog.Details;
					return;
				}
            }

            // The marquee flag is read from the report only in send mode; in every other case
            // bUseMarquee stays false and normal counts are shown.
            if (prog is ProgressionTraitementCreationCommande || prog is ProgressionTraitementCopieArchiveSurMedia)
            {
                iCtrlProgression = _ucInfoProgression.ucProgTroisiemeEtape;

                if (_ucInfoProgression.ModeEnvoi)
                {
                    if (prog is ProgressionTraitementCreationCommande)
                    {
                        bUseMarquee = (prog as ProgressionTraitementCreationCommande).UseMarquee;
                    }
                    else
                    {
                        bUseMarquee = (prog as ProgressionTraitementCopieArchiveSurMedia).UseMarquee;
                    }    
                }

            }

            if (prog is ProgressionTraitementImpression)
            {
                iCtrlProgression = _ucInfoProgression.ucProgTroisiemeEtape;
            }


            //transparence selon phase
            _ucInfoProgression.ucProgPremiereEtape.Opacity = iCtrlProgression == _ucInfoProgression.ucProgPremiereEtape ? OPACITY_ACTIVE : OPACITY_INACTIVE;
            // Exactly one step gets OPACITY_ACTIVE, the one selected above; the other two fall
            // back to OPACITY_INACTIVE.
            _ucInfoProgression.ucProgDeuxiemeEtape.Opacity = iCtrlProgression == _ucInfoProgression.ucProgDeuxiemeEtape ? OPACITY_ACTIVE : OPACITY_INACTIVE;
            _ucInfoProgression.ucProgTroisiemeEtape.Opacity = iCtrlProgression == _ucInfoProgression.ucProgTroisiemeEtape ? OPACITY_ACTIVE : OPACITY_INACTIVE;

            //indicateur spécifique dans le cas de l'exploitation encodeur (upload ou copie sur média)
            if (bUseMarquee)
            {
                // With a marquee the bar is indeterminate, and the step counts are neither sent
                // nor shown.
                iCtrlProgression.pgbProgression.IsIndeterminate = true;
                iCtrlProgression.StepDetailVisible = Visibility.Hidden;
            }
            else
            {
                iCtrlProgression.pgbProgression.IsIndeterminate = false;
                iCtrlProgression.ProgressNotify(prog.StepCurrent, prog.StepCount, prog.StepFineCurrent, prog.StepFineCount);
                iCtrlProgression.StepDetailVisible = Visibility.Visible;
            }

                
            // Mise à jour des détails de progression
            iCtrlProgression.Detail = prog.Details;
            iCtrlProgression.DetailVisible = Visibility.Visible;

            //Gestion débit 
            if (prog.hasRate)
            {
                // Rate values are pushed only when the report carries one; otherwise the rate
                // display is hidden, so an old rate from an earlier report does not stay on
                // screen.
                iCtrlProgression.StepRateForTimeEstimation = prog.RateForTimeEstimation;
                iCtrlProgression.StepRateForDisplay = prog.RateForDisplay;
                iCtrlProgression.StepRateUnit = prog.RateUnit;
            }
            else
                iCtrlProgression.StepRateHide();

            //Gestion sous état
            if (prog.hasSubStep)
            {
                iCtrlProgression.SubProgressNotify(prog.SubStepCurrent, prog.SubStepCount);
            }
            else
            {
                iCtrlProgression.SubProgressHide();
            }

           

            

			// Forces a layout pass at once so the new values are drawn before the next report
			// arrives.
			iCtrlProgression.UpdateLayout();
		}

		/// <summary>
		/// Changes only the detail text of the third step during payment; the counts and bar are
		/// left as they were.
		/// </summary>
		public void MAJProgressionPaymentCommande(string details)
		{
			_ucInfoProgression.ucProgTroisiemeEtape.Detail = details;
			_ucInfoProgression.ucProgTroisiemeEtape.UpdateLayout();
		}
		#endregion

		#endregion
		
		#region événements

		/// <summary>
		/// Adapts the page to the run mode, resets the per-order fields, loads data, wires the menu
		/// handlers, stamps CreationFTP and autosaves the order.
		/// </summary>
		private void PageRecapCommandeAlbum_Loaded(object sender, System.Windows.RoutedEventArgs e)
		{
			if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
			{
				// Kiosk mode marks a ticket to print, hides the logo and header, and shrinks the
				// banner row to 5 pixels with a dark blue frame.
				m_bTicketToPrint = true;

				imgLogo.Visibility = Visibility.Hidden;
				Header.Visibility = Visibility.Hidden;
				rowBandeau.Height = new GridLength(5);
				recBordure.Stroke = Brushes.DarkBlue;
				recBordure.StrokeThickness = 3;

				// In kiosk mode the save button becomes an archive save, except for CopieFichiers
				// orders, where it is collapsed.
				if (CommandeData.TypeCommande != Commande.TypeCommande.CopieFichiers)
				{
					BtnEnregistrer.Content = App.TRANSLATOR.GetTranslation("UserControlAccueil.SaveArchives");
					BtnEnregistrer.Visibility = Visibility.Visible;
				}
				else
				{
					BtnEnregistrer.Visibility = Visibility.Collapsed;
				}
				BtnEnvoyer.Visibility = Visibility.Visible;

			}
			else
			{
				m_bTicketToPrint = false;

				redirectcontrol.Visibility = Visibility.Hidden;

				BtnEnregistrer.Content = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.BtnEnregistrer");
				BtnEnregistrer.Visibility = Visibility.Visible;
				BtnEnvoyer.Visibility = Visibility.Visible;

				App.ExeLogoLoad(imgLogo);
			}

			// The order number and invoice lines are cleared so each load starts without values
			// left from an earlier order.
			m_CurrentNumCmd = null;
			_detailLignesfacture = null;

            chargementData();
            
            // The menu handler routes Home, Archives and window closing to this page's handlers.
            _menuHandler = new MenuHandler();
			_menuHandler.Home = new MenuHandler.MenuItemHandler(HomeHandler);
			_menuHandler.Archives = new MenuHandler.MenuItemHandler(ArchivesHandler);
			_menuHandler.Closing = new MenuHandler.WindowClosingHandler(WindowClosing);
			Header.ArchivesMenuVisible = Visibility.Visible;
			Header.ArchivesMenuEnabled = true;

			if (CommandeData != null)
            {
                // Builds "#" + consumer Id + "_" + the time in the sortable "s" pattern
                // (yyyy-MM-ddTHH:mm:ss) with each colon replaced by an underscore, for example
                // "#42_" followed by a date like yyyy-MM-ddTHH_mm_ss.
                CommandeData.CreationFTP = "#" + System.Convert.ToString(App.ENVIRONNEMENT.Consommateur.Id) + "_" + DateTime.Now.ToString("s").Replace(":", "_");
				//conservation pour affichage sur pad pour kiosks offline
                _svgCreationFtp = CommandeData.CreationFTP;

				//Masquage info commande pour mode commande spéciale temporaire & impression auto kiosk hotfolder
				if (CommandeData.CmdForImprimanteBorne == true)
				{
					//cache la ligne d'info commande
					rowCmdInfo.Height = new GridLength(0);
				}
            }

			if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
			{
				contentControleBorne.Visibility = Visibility.Visible;
				contentControleConsommateur.Visibility = Visibility.Collapsed;
				
				txbNomConsommateur.Text = CommandeData.NomConsommateur;
				txbNumTelephoneConsommateur.Text = CommandeData.NumTelConsommateur;

				// DataCD and DataIndex are true when the matching PageCommandeCdIndex value equals
				// 0.
				DataCD = (PageCommandeCdIndex.CD == 0);
				DataIndex = (PageCommandeCdIndex.Index == 0);

				// The counter is restored from the quantity of the order type, mirroring what
				// PreparationCommande writes back.
				if (CommandeData.TypeCommande == Commande.TypeCommande.AlbumPhoto)
				{
					DataNbAlbum = CommandeData.QteAlbums;
				}
				if (CommandeData.TypeCommande == Commande.TypeCommande.TemplateCD)
				{
					DataNbAlbum = CommandeData.QteTemplates;
				}
			}
			else
				if (App.MODE == ParamHelper.ApplicationTarget.CONSOMMATEUR)
				{
					contentControleBorne.Visibility = Visibility.Collapsed;
					contentControleConsommateur.Visibility = Visibility.Visible;

					// The calibration row is collapsed for every order type except CopieFichiers.
					if (CommandeData.TypeCommande != Commande.TypeCommande.CopieFichiers)
					{ // masquage de la ligne image de calibration
						stkImageCalibration.Visibility = Visibility.Collapsed;
					}

					// Si pas de connexion, pas de création de commande possible
					if (!App.CONNECTED)
						BtnEnvoyer.IsEnabled = false;
				}

            if (CommandeData != null)
            {
                // Clears the image FTP names stored on the order so this pass starts without
                // earlier names.
                CommandeData.ResetImageFTPFilenames();
            }

			if (CommandeData != null)
			{
				// A failed autosave is only logged, so the page still finishes loading.
				try
				{
					BackupHelper.AutoSave(CommandeData);
				}
				catch (Exception ex)
				{
					App.LOGGER.Error("Autobackup (photobook) :", ex);
				}
			}
		}

		

		#region Overrides

		/// <summary>
		/// Dispatches on the name of the changed dependency property. The postal delivery toggle
		/// updates the address, the invoice and the address block; the CD and index toggles update
		/// only the invoice; the reference and comment fields go through UpdateFromTextBlock. The
		/// base call always runs afterwards so normal property handling still happens.
		/// </summary>
		protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
		{
			switch (e.Property.Name)
			{
				case "DataLivraisonPostal" :
					{
						UpdateAdresseLivraison();
						UpdateFacture();
						DisplayBlockAdresse();
                        break;
                    }
                case "DataCD" : 
                    {
                        UpdateFacture();
                        break;
                    }
                case "DataIndex" :
                    {
                        UpdateFacture();
                        break;
                    }
                case "txtReference" :
                    {
                        UpdateFromTextBlock();
                        break;
                    }
                case "txtCommentaire" :
                    {
                        UpdateFromTextBlock();
                        break;
                    }
			}
			
			
			base.OnPropertyChanged(e);
		}

		#endregion

		private void upButton_Click(object sender, RoutedEventArgs e)
		{
			// No upper limit is applied when the counter goes up.
			DataNbAlbum++;
		}

		private void downButton_Click(object sender, RoutedEventArgs e)
		{
			// The counter cannot go below 1: at 1, a click on down does nothing.
			if (DataNbAlbum > 1)
			{
				DataNbAlbum--;
			}
		}

		/// <summary>
		/// Fills the address fields from the selected Adresse. A null selection leaves the fields
		/// as they were.
		/// </summary>
		private void comboDataAdresseLivraison_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (comboDataAdresseLivraison.SelectedItem != null)
			{
				txtLibelle.Text = ((Adresse)comboDataAdresseLivraison.SelectedItem).Libelle;
				txtNomPrenom.Text = ((Adresse)comboDataAdresseLivraison.SelectedItem).Identite;
				txtLigne1.Text = ((Adresse)comboDataAdresseLivraison.SelectedItem).Rue;
				txtLigne2.Text = ((Adresse)comboDataAdresseLivraison.SelectedItem).ComplementAdresse1;
				txtLigne3.Text = ((Adresse)comboDataAdresseLivraison.SelectedItem).ComplementAdresse2;
				txtBP.Text = ((Adresse)comboDataAdresseLivraison.SelectedItem).BoitePostale;
				txtCodePostal.Text = ((Adresse)comboDataAdresseLivraison.SelectedItem).CodePostal;
				txtVille.Text = ((Adresse)comboDataAdresseLivraison.SelectedItem).Ville;
				txtPays.Text = ((Adresse)comboDataAdresseLivraison.SelectedItem).Pays;

				// Only the first address (index 0) can be edited; any later one makes all fields
				// read-only.
				bool tmpReadOnly = comboDataAdresseLivraison.SelectedIndex > 0; // l'adresse 0 sera toujours modifiable

				txtLibelle.IsReadOnly = tmpReadOnly;
				txtNomPrenom.IsReadOnly = tmpReadOnly;
				txtLigne1.IsReadOnly = tmpReadOnly;
				txtLigne2.IsReadOnly = tmpReadOnly;
				txtLigne3.IsReadOnly = tmpReadOnly;
				txtBP.IsReadOnly = tmpReadOnly;
				txtCodePostal.IsReadOnly = tmpReadOnly;
				txtVille.IsReadOnly = tmpReadOnly;
				txtPays.IsReadOnly = tmpReadOnly;
			}
		}

		/// <summary>
		/// Writes the fields back into the first combo address itself when a field loses focus, so
		/// the edits stay in the list and are picked up when PreparationCommande copies the
		/// selection. Read-only addresses at other indexes are never written.
		/// </summary>
		private void SaisieAdr_LostFocus(object sender, RoutedEventArgs e)
		{
			if (comboDataAdresseLivraison.SelectedIndex == 0 && comboDataAdresseLivraison.SelectedItem != null && comboDataAdresseLivraison.SelectedItem is Adresse)
			{
				((Adresse)comboDataAdresseLivraison.SelectedItem).Libelle = txtLibelle.Text;
				((Adresse)comboDataAdresseLivraison.SelectedItem).Identite = txtNomPrenom.Text;
				((Adresse)comboDataAdresseLivraison.SelectedItem).Rue = txtLigne1.Text;
				((Adresse)comboDataAdresseLivraison.SelectedItem).ComplementAdresse1 = txtLigne2.Text;
				((Adresse)comboDataAdresseLivraison.SelectedItem).ComplementAdresse2 = txtLigne3.Text;
				((Adresse)comboDataAdresseLivraison.SelectedItem).BoitePostale = txtBP.Text;
				((Adresse)comboDataAdresseLivraison.SelectedItem).CodePostal = txtCodePostal.Text;
				((Adresse)comboDataAdresseLivraison.SelectedItem).Ville = txtVille.Text;
				((Adresse)comboDataAdresseLivraison.SelectedItem).Pays = txtPays.Text;
			}
		}

		/// <summary>
		/// Shows the terms of sale. A non-empty Cgs from the environment takes priority and opens
		/// in the fullscreen overlay; otherwise the installed file under the startup path opens in
		/// the help viewer at a fixed topic. If neither exists, nothing happens.
		/// </summary>
		private void lblCDGVente_MouseDown(object sender, EventArgs e)
		{
			// Chargement du fichier PDF contenant les condition générales de vente (via control externe)
			//Si fichier CGS bien indique prioritaire sur le fichier installe
            string cheminFichierCdg = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, App.CDG_FILE);
			if ((App.ENVIRONNEMENT.Cgs != null) && (App.ENVIRONNEMENT.Cgs.Length > 0))
			{
				// The overlay is built once and reused on later clicks.
				if (_ucVisuFullscreenCondGen == null)
				{
					_ucVisuFullscreenCondGen = new UserControlVisuFullscreenCondGen();
					_ucVisuFullscreenCondGen.Close += new RoutedEventHandler(ucVisuFull_Close);

					grdVisuFullscreenCondGen.Children.Add(_ucVisuFullscreenCondGen);

					// On lie la taille du control au grid container courant
					System.Windows.Data.Binding myBindingWidth = new System.Windows.Data.Binding("ActualWidth");
					// One-way bindings to the container's ActualWidth and ActualHeight make the
					// overlay fill the grid and follow its resizes.
					myBindingWidth.Source = grdVisuFullscreenCondGen;
					myBindingWidth.Mode = System.Windows.Data.BindingMode.OneWay;
					System.Windows.Data.BindingOperations.SetBinding(_ucVisuFullscreenCondGen, UserControlVisuFullscreenCondGen.WidthProperty, myBindingWidth);

					System.Windows.Data.Binding myBindingHeight = new System.Windows.Data.Binding("ActualHeight");
					myBindingHeight.Source = grdVisuFullscreenCondGen;
					myBindingHeight.Mode = System.Windows.Data.BindingMode.OneWay;
					System.Windows.Data.BindingOperations.SetBinding(_ucVisuFullscreenCondGen, UserControlVisuFullscreenCondGen.HeightProperty, myBindingHeight);
				}

				grdVisuFullscreenCondGen.Visibility = Visibility.Visible;
				grdVisuFullscreenCondGen.IsEnabled = true;
			}
			else
				if (File.Exists(cheminFichierCdg))
					System.Windows.Forms.Help.ShowHelp(new System.Windows.Forms.Control(), cheminFichierCdg, System.Windows.Forms.HelpNavigator.Topic, "{EE46A182-EB5E-4473-99B8-71E79BDF651A}.htm");
		}


		/// <summary>
		/// Opens the calibration overlay, built once with its size bound to grdVisuCalibration, and
		/// syncs its request flag with the checkbox each time it opens.
		/// </summary>
		private void lblImageCalibration_MouseDown(object sender, MouseButtonEventArgs e)
		{
			if (_ucCalibration == null)
			{
				_ucCalibration = new UserControlCalibration();
				_ucCalibration.ImageCalibrationDemandee = (cbxImageCalibration.IsChecked.HasValue && cbxImageCalibration.IsChecked.Value ? true : false);
				_ucCalibration.Close += new RoutedEventHandler(ucCalibration_Close);

				grdVisuCalibration.Children.Add(_ucCalibration);

				System.Windows.Data.Binding myBindingWidth = new System.Windows.Data.Binding("ActualWidth");
				myBindingWidth.Source = grdVisuCalibration;
				myBindingWidth.Mode = System.Windows.Data.BindingMode.OneWay;
				System.Windows.Data.BindingOperations.SetBinding(_ucCalibration, UserControlCalibration.WidthProperty, myBindingWidth);

				System.Windows.Data.Binding myBindingHeight = new System.Windows.Data.Binding("ActualHeight");
				myBindingHeight.Source = grdVisuCalibration;
				myBindingHeight.Mode = System.Windows.Data.BindingMode.OneWay;
				System.Windows.Data.BindingOperations.SetBinding(_ucCalibration, UserControlCalibration.HeightProperty, myBindingHeight);
			}

			grdVisuCalibration.Visibility = Visibility.Visible;
			grdVisuCalibration.IsEnabled = true;

            // An indeterminate checkbox (null) leaves the overlay's previous flag unchanged.
            if (cbxImageCalibration.IsChecked.HasValue && cbxImageCalibration.IsChecked.Value)
            {
                _ucCalibration.ImageCalibrationDemandee = true;
            }
            else if (cbxImageCalibration.IsChecked.HasValue && !cbxImageCalibration.IsChecked.Value)
            {
                _ucCalibration.ImageCalibrationDemandee = false;
            }
		}

		/// <summary>
		/// Hides the overlay and copies its request flag back to the checkbox. The checkbox state
		/// is then copied back to the overlay so both agree, and grdInterne is enabled again.
		/// </summary>
		private void ucCalibration_Close(object sender, RoutedEventArgs e)
		{
			grdVisuCalibration.Visibility = Visibility.Hidden;

            if (_ucCalibration.ImageCalibrationDemandee == true)
            {
                cbxImageCalibration.IsChecked = true;
            }
            else if (_ucCalibration.ImageCalibrationDemandee == false)
            {
                cbxImageCalibration.IsChecked = false;
            }

            if (cbxImageCalibration.IsChecked.HasValue && cbxImageCalibration.IsChecked.Value)
            {
                _ucCalibration.ImageCalibrationDemandee = true;
            }
            else if (cbxImageCalibration.IsChecked.HasValue && !cbxImageCalibration.IsChecked.Value)
            {
                _ucCalibration.ImageCalibrationDemandee = false;
            }
			grdInterne.IsEnabled = true;
		}

		#region clavier Borne

		/// <summary>
		/// In kiosk mode, opens the right-hand alphanumeric virtual keyboard for the clicked text
		/// box; in other modes the click is ignored.
		/// </summary>
		private void txtClavierDroitBorne_MouseDown(object sender, EventArgs e) 
		{
			if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
			{
                TextBox textbox = sender as TextBox;
				ucClavierDroite.GetClavier(VirtualKeyBoard.CLEF_CLAVIER.ALPHANUMERIQUE, textbox, true);
			}
		}
		
		/// <summary>
		/// Same as the right-hand handler, but with the left-hand keyboard.
		/// </summary>
		private void txtClavierGaucheBorne_MouseDown(object sender, EventArgs e)
		{
			if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
			{
                TextBox textbox = sender as TextBox;
                ucClavierGauche.GetClavier(VirtualKeyBoard.CLEF_CLAVIER.ALPHANUMERIQUE, textbox, true);
			}
		}

		/// <summary>
		/// Hides the keyboard that raised the event, in kiosk mode only.
		/// </summary>
		private void Clavier_LostFocus(object sender, MouseEventArgs e)
		{
			if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
			{
                UserControlVirtualKeyBoard uc = sender as UserControlVirtualKeyBoard;
				uc.HideClavierChampsClassique();
			}
		}
		#endregion


		/// <summary>
		/// Hides the terms overlay and enables grdInterne again.
		/// </summary>
		private void ucVisuFull_Close(object sender, RoutedEventArgs e)
		{
			grdVisuFullscreenCondGen.Visibility = Visibility.Hidden;
			grdInterne.IsEnabled = true;
		}

		#endregion

		#region Boutons des actions à réaliser
		/// <summary>
		/// Raises the routed previous-step event from this page so that it bubbles up to an
		/// ancestor that handles it.
		/// </summary>
		private void BtnPrecedent_Click(object sender, RoutedEventArgs e)
		{
			this.RaiseEvent(new RoutedEventArgs(AbstractProcessController.PreviousStepEvent));
		}

		/// <summary>
		/// Backup mode is used only for kiosk orders that are not CopieFichiers; every other case
		/// does a normal media save.
		/// </summary>
		private void BtnEnregistrer_Click(object sender, RoutedEventArgs e)
		{
			if ((App.MODE == ParamHelper.ApplicationTarget.BORNE) && 
				(CommandeData.TypeCommande != Commande.TypeCommande.CopieFichiers))
			{
				CommandeModeEnregBackup = true;
			}
			else
			{
				CommandeModeEnregBackup = false;
			}

			this.BtnEnregistrer_ClickAction();
		}

        /// <summary>
        /// Opens the save-media overlay after checking that the terms of sale were accepted. An
        /// unchecked or indeterminate box shows a message and returns before anything is locked.
        /// </summary>
        private void BtnEnregistrer_ClickAction()
        {
            this.CommandeModeEnvoi = false;

            if (!cbxCDGVente.IsChecked.HasValue || !(cbxCDGVente.IsChecked.Value == true))
            {
                MessageBox.Show(Application.Current.MainWindow, App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Message.InfoErreurConditionsGeneralesSaveMedia"), App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Message.TitreErreurConditionsGenerales"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            // Controls stay locked until the overlay closes, is validated without media, or the
            // save runs its course.
            this.LockControls();

            if (this._ucSaveMedia == null)
            {
                // The overlay is created once; its Close and Valider events lead to
                // ucMediaSave_Close and ucMediaSave_Valider.
                this._ucSaveMedia = new UserControlSaveMedia();

                this.grdVisuSaveMedia.Children.Add(this._ucSaveMedia);

                this._ucSaveMedia.Close += new RoutedEventHandler(ucMediaSave_Close);
                this._ucSaveMedia.Valider += new RoutedEventHandler(ucMediaSave_Valider);

                Binding binding = new Binding("ActualWidth");
                binding.Source = grdVisuSaveMedia;
                binding.Mode = BindingMode.OneWay;
                BindingOperations.SetBinding(this._ucSaveMedia, UserControlSaveMedia.WidthProperty, binding);

                binding = new Binding("ActualHeight");
                binding.Source = grdVisuSaveMedia;
                binding.Mode = BindingMode.OneWay;
                BindingOperations.SetBinding(this._ucSaveMedia, UserControlSaveMedia.HeightProperty, binding);
            }

            this.grdVisuSaveMedia.Visibility = Visibility.Visible;
            this.grdVisuSaveMedia.IsEnabled = true;
        }

		/// <summary>
		/// Hides the save overlay and calls UnlockControls to undo the LockControls call made when
		/// it opened.
		/// </summary>
		private void ucMediaSave_Close(object sender, RoutedEventArgs e)
		{
			grdVisuSaveMedia.Visibility = Visibility.Hidden;
			grdInterne.IsEnabled = true;

			UnlockControls();
		}

		/// <summary>
		/// Stores an offline kiosk order in the folder set in BORNE_OFFLINE_FOLDER without going
		/// through the overlay. An empty setting returns false with no message; a folder that does
		/// not exist shows an error and returns false. Otherwise it clears any media chosen in the
		/// overlay, sets m_mediaSavePath, locks the controls, starts the save and returns true.
		/// </summary>
		private bool storeKioskOffLineOrder()
		{
            string storagePath = Settings.Default.BORNE_OFFLINE_FOLDER;
            if (string.IsNullOrEmpty(storagePath))
            {
                return false;
            }
            if (!Directory.Exists(storagePath))
            {
                MessageBox.Show(Application.Current.MainWindow, App.TRANSLATOR.GetTranslationDflt("PageRecapCommandeAlbum.Message.storeKioskOffLineOrderError",
                        "Storage directory ({0}) for offline kiosk orders doesn't exist !", storagePath),
                    Title, MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

			CommandeModeEnvoi = false;
			m_mediaSavePath = storagePath;
			if (_ucSaveMedia != null) 
				_ucSaveMedia.MediaSelectionne = null;

            LockControls();
			mediaSaveStart();

			return true;
		}

		/// <summary>
		/// Handles validation of the save overlay. With no media or no drive selected, it just
		/// unlocks. In backup mode it runs kioskSave, reports success and unlocks. Otherwise it
		/// clears m_mediaSavePath, the folder path used by the offline store, and starts a media
		/// save.
		/// </summary>
		public void ucMediaSave_Valider(object sender, RoutedEventArgs e)
		{
			grdVisuSaveMedia.Visibility = Visibility.Hidden;

			if ((_ucSaveMedia.MediaSelectionne == null) || (_ucSaveMedia.MediaSelectionne.drive == null))
			{
				UnlockControls();
				return;
			}

			if (CommandeModeEnregBackup)
			{
				if (kioskSave())
				{
							string caption = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Message.TitreCommandeSauvegardee");
							string message = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Message.InfoCommandeSauvegardee");
							
							MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Asterisk);
				}
				UnlockControls();
			}
			else
			{
				m_mediaSavePath = null;
				mediaSaveStart();
			}
		}

		/// <summary>
		/// Backs the order up to the root of the selected drive through BackupHelper.KioskSave and
		/// shows an error message when that fails. It needs _ucSaveMedia and its selected drive to
		/// be non-null, which ucMediaSave_Valider checks before calling it.
		/// </summary>
		public bool kioskSave()
		{
			if (BackupHelper.KioskSave(_ucSaveMedia.MediaSelectionne.drive.Name, this.CommandeData))
				return true;

			string caption = App.TRANSLATOR.GetTranslation("PPageRecapCommandeAlbum.Message.TitreErreurSauvegardeCommande");
			string message = App.TRANSLATOR.GetTranslation("PageRecapCommandeAlbum.Message.InfoErreurSauvegardeCommande");
			MessageBox.Show(message, caption, MessageBoxButton.OK, MessageBoxImage.Error);

			return false;
		}
		#endregion

		#endregion
	}

}
