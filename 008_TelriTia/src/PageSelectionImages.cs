using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Threading;

using Zenrotix.TelriTia.ServiceClient.Service;

namespace TelriTia
{
	/// <summary>
	/// Logique d'interaction pour PageSelectionImages.xaml
	/// </summary>
    public partial class PageSelectionImages : Page, IMenuHandler, IUCFacebookButton
	{
		/// <summary>
		/// Seconds the insert-media screen waits: TimerDectectionMedia_Tick closes it once more
		/// than 40 seconds have passed since the time stored in the timer's Tag.
		/// </summary>
		public const int MAX_WAIT_TIME_SECONDS = 40;
		#region Delegates
		/// <summary>
		/// thread Worker delegate ajout itemPhoto dans view liste
		/// </summary>
		public delegate void AddPictureDelegate(InfoImageId info, int threadNumber);
		/// <summary>
		/// thread Worker delegate modif d'un photo d(ans view liste
		/// </summary>
		public delegate void UpdatePictureDelegate(InfoImageId info, string finalFilepath, UpdatePictureAction action, int threadNumber, BitmapFrame full
			, DateTime dtMetadata, BitmapFrame thumbnail, int pixWidth, int pixHeight);
		/// <summary>
		/// thread Worker delegate fermer la liste  view
		/// </summary>
		public delegate void BackgroundWorkerEndDelegate(int threadNumber);
		/// <summary>
		/// no is the 1-based position of the file being checked and lg the total number of files,
		/// both passed to selectedRetrieveProgress.
		/// </summary>
		public delegate void SelectedRetrieveProgressDelegate(int no, int lg);
		public delegate void RefreshPicturesDelegate(BackgroundWorkerData d);
		/// <summary>
		/// thread Worker delegate ShowLocalRetrieveProgress
		/// </summary>
		public delegate void LocalRetrieveProgressDelegate(int lg);
		/// <summary>
		/// thread Worker delegate ShowLocalRetrieveProgress
		/// </summary>
		public delegate void LocalRetrieveErrorDelegate(ImageFilePtr img, Exception ex);
		private delegate void voidDelegate();
		#endregion
		#region Nested types
		/// <summary>
		/// UpdatePicture applies Update and Remove to currentDirImages and the two LstView2 values
		/// to selectedImages; UpdateSelectedPicture handles only Update and Remove, both against
		/// selectedImages.
		/// </summary>
		public enum UpdatePictureAction
		{
			Update = 0,
			Remove = 1,
			UpdateLstView2 = 2,
			RemoveLstView2 = 3,
			UNDEF = 4,
		}

		/// <summary>
		/// State of one worker run, shared by the UI thread and that worker: the callbacks to
		/// invoke, the run number, the StopRunning flag the worker polls, the previously loaded
		/// file info, and for the Next run the page-layout inputs and the computed NbPhotosParPage.
		/// </summary>
		public class BackgroundWorkerData
		{
			private string _selectedPath;
			private object _selectedDrvInfo;
			private AddPictureDelegate _addPictureDelegate;
			private UpdatePictureDelegate _updatePictureDelegate;
			private BackgroundWorkerEndDelegate _bgwEnd;
			private int _nbFiles;
			private int _threadNum;
			private InfoImageFileList _loadedPicturesDate;
			private bool _stopRunning;
			private bool _generationNecessaire;
			private bool _generationNbPages;
			private bool _rectoVerso;
			private bool _photoEnPremierePage;
			private int _nbPhotosPremierePage;
			private int _nbPhotos;
			private int _nbPagesMini;
			private int _nbPagesMaxi;
			private int _nbMaxPhotosParPage;
			private int _nbPages;
			private int _prefNbPhotosParPage;
			/// <summary>
			/// Starts as an empty list, so BackgroundWorkerLoadSelectedPicturesEnd can read Count
			/// even when no photos-per-page list was accepted.
			/// </summary>
			private List<int> _nbPhotosParPage = new List<int>();
			private bool _IsTirage;
			private InfoImageIdList _lstView2ToUpdate;

			/// <summary>
			/// Path, drive object and callbacks are fixed here and exposed read-only; the layout
			/// fields are set afterwards by ThreadFinalisation.
			/// </summary>
			public BackgroundWorkerData(string selectedPath, object selectedDrvInfo, int threadNum, AddPictureDelegate addPictureDelegate,
				UpdatePictureDelegate updatePictureDelegate, BackgroundWorkerEndDelegate bgwEnd, bool isTirage, InfoImageIdList lstView2ToUpdate)
			{
				_selectedPath = selectedPath;
				_selectedDrvInfo = selectedDrvInfo;
				_addPictureDelegate = addPictureDelegate;
				_updatePictureDelegate = updatePictureDelegate;
				_bgwEnd = bgwEnd;
				_threadNum = threadNum;
				_nbFiles = 0;
				_IsTirage = isTirage;
				_lstView2ToUpdate = lstView2ToUpdate;
			}

			/// <summary>
			/// Leaves path, drive object, add and update callbacks null and NbFiles at zero; only
			/// the run number and the end callback are set.
			/// </summary>
			public BackgroundWorkerData(int threadNum, BackgroundWorkerEndDelegate bgwEnd)
			{
				_bgwEnd = bgwEnd;
				_threadNum = threadNum;
			}

			public string SelectedPath
			{
				get { return _selectedPath; }
			}
			public object SelectedDriveInfo
			{
				get { return _selectedDrvInfo; }
			}
			public int ThreadNum
			{
				get { return _threadNum; }
			}
			public int NbFiles
			{
				get { return _nbFiles; }
				set { _nbFiles = value; }
			}
			/// <summary>
			/// Set on the UI thread, read by the worker between steps; the worker is never
			/// interrupted, it returns at its next check.
			/// </summary>
			public bool StopRunning
			{
				get { return _stopRunning; }
				set { _stopRunning = value; }
			}
			/// <summary>
			/// Keyed by file path. RefreshImagesList uses it to skip files that are already up to
			/// date and to find entries that vanished from the folder; LoadSelectedImages walks it
			/// as its work list.
			/// </summary>
			public InfoImageFileList LoadedPicturesDate
			{
				get { return _loadedPicturesDate; }
				set { _loadedPicturesDate = value; }
			}
			public AddPictureDelegate AddPicture
			{
				get { return _addPictureDelegate; }
			}
			public UpdatePictureDelegate UpdatePicture
			{
				get { return _updatePictureDelegate; }
			}
			public BackgroundWorkerEndDelegate BgwEnd
			{
				get { return _bgwEnd; }
			}
			public bool GenerationNecessaire
			{
				get { return _generationNecessaire; }
				set { _generationNecessaire = value; }
			}
			public bool GenerationNbPages
			{
				get { return _generationNbPages; }
				set { _generationNbPages = value; }
			}
			public bool RectoVerso
			{
				get { return _rectoVerso; }
				set { _rectoVerso = value; }
			}
			public bool PhotoEnPremierePage
			{
				get { return _photoEnPremierePage; }
				set { _photoEnPremierePage = value; }
			}
			public int NbPhotosPremierePage
			{
				get { return _nbPhotosPremierePage; }
				set { _nbPhotosPremierePage = value; }
			}
			public int NbPhotos
			{
				get { return _nbPhotos; }
				set { _nbPhotos = value; }
			}
			public int NbPagesMini
			{
				get { return _nbPagesMini; }
				set { _nbPagesMini = value; }
			}
			public int NbPagesMaxi
			{
				get { return _nbPagesMaxi; }
				set { _nbPagesMaxi = value; }
			}
			public int NbMaxPhotosParPage
			{
				get { return _nbMaxPhotosParPage; }
				set { _nbMaxPhotosParPage = value; }
			}
			public int NbPages
			{
				get { return _nbPages; }
				set { _nbPages = value; }
			}
			public int PrefNbPhotosParPage
			{
				get { return _prefNbPhotosParPage; }
				set { _prefNbPhotosParPage = value; }
			}
			/// <summary>
			/// Written by LoadSelectedImages only when the computed counts add up to NbPhotos, and
			/// copied into the context by BackgroundWorkerLoadSelectedPicturesEnd.
			/// </summary>
			public List<int> NbPhotosParPage
			{
				get { return _nbPhotosParPage; }
				set { _nbPhotosParPage = value; }
			}
			public bool IsTirage
			{
				get { return _IsTirage; }
				set { _IsTirage = value; }
			}
			/// <summary>
			/// Chosen pictures without a thumbnail that RefreshImagesList loads after the folder
			/// pictures; null skips that pass.
			/// </summary>
			public InfoImageIdList LstView2ToUpdate
			{
				get { return _lstView2ToUpdate; }
			}
		}
		#endregion
		#region Property Paths and Variables
		/// <summary>
		/// Bound to lstView through the "imagesList" data provider; Clean sets it to null, and
		/// AddPicture and UpdatePicture recreate an empty list if a callback arrives afterwards.
		/// </summary>
		private ImageFilePtrList currentDirImages = null;
		/// <summary>
		/// Bound to lstView2 through "imagesSelectionneesList"; btnSupprimer_Click swaps in a new
		/// instance, so every replacement must also reset that provider's ObjectInstance.
		/// </summary>
		private ImageFilePtrList selectedImages = null;
		/// <summary>
		/// Data of the latest folder run; its ThreadNum is the number callbacks are checked against
		/// and the base for the next run's number.
		/// </summary>
		private BackgroundWorkerData bgwData = null;
		/// <summary>
		/// The most recently started worker, folder or Next run; StopUpdateThread waits on it.
		/// </summary>
		private Thread currentThread = null;
		/// <summary>
		/// Data of the Next run, read back in BackgroundWorkerLoadSelectedPicturesEnd for the
		/// photos-per-page result.
		/// </summary>
		private BackgroundWorkerData bgwDataSuivant = null;
		private	 int nbMiniPhotos = 0;
		private int nbMaxiPhotos = 0;
		/// <summary>
		/// Folder whose pictures are in currentDirImages; StartUpdateThread compares it with the
		/// new path to keep or clear the list.
		/// </summary>
		private string currentSelectedDir = "";
		private InfoImageSort.Mode sortMode = InfoImageSort.Mode.ByDateDesc;
		private MenuHandler _menuHandler = null;
		private Storyboard myStoryboard;
		private UserControlVisuFullscreen _ucVisuFullscreen = null;
		/// <summary>
		/// Set by every change to the selection after loading; ThreadFinalisation uses it to force
		/// a new photos-per-page calculation.
		/// </summary>
		private bool _modifications = false;
        private DispatcherTimer _TimerDectectionMedia = null;
        /// <summary>
        /// Tells ucRetirerMedia_Close whether to open the insert-media screen after the removal
        /// prompt closes.
        /// </summary>
        private bool _AfficheEcranInsertionMedia = false;
		private DispatcherTimer _TimerWPDretry = null;
		private FileSystemWatcher _BTWatcher = null;
		/// <summary>
		/// Retry state of the Next run: automatic retry count, the file the user chose to skip, and
		/// the failing file with its error message.
		/// </summary>
		private int m_cErrorFileRetry = 0;
		private string m_errorFileIgnore = null;
		private string m_errorFile = null;
		private string m_errorFileMsg = null;
		/// <summary>
		/// Previous device snapshots passed by ref to the detection helpers, so each timer tick
		/// reports only devices that are new since the last one.
		/// </summary>
		private string[] m_prevWPDdevices = null;
		private List<MediaUtils.PBDriveInfo> m_prevMedias = null;
		/// <summary>
		/// Set while code changes lstView selection itself, so lstView_SelectionChanged does not
		/// treat those changes as user clicks.
		/// </summary>
		private bool m_bSelectionChangedDisabled = false;
		/// <summary>
		/// Drives for which the user cancelled a local copy error; later errors on the same drive
		/// drop the picture without asking. Cleared when the queue empties or is stopped.
		/// </summary>
		private List<MediaUtils.PBDriveInfo> m_localRetrieveIgnoreList = null;
		private Thread m_localRetrieveThread = null;
		/// <summary>
		/// Queue of chosen pictures waiting for a local copy; it is also the object locked around
		/// every read or write of the queue and of m_localRetrieveThread.
		/// </summary>
		private ImageFilePtrList m_localRetrieveList = new ImageFilePtrList();
		/// <summary>
		/// Pictures taken off the queue by the current localRetrieveTask run; with the queue length
		/// it gives the progress percentage.
		/// </summary>
		private int m_localRetrieveDoneCount = 0;
		/// <summary>
		/// Read from the IMAGE_RECURSIVE_DISPLAY setting on first access; null means not read yet.
		/// </summary>
		private bool? m_IsRecursiveDisplay = null;
		#endregion
		#region Properties
		/// <summary>
		/// Returns null when DataContext holds some other type; Page_Loaded creates a default album
		/// context when DataContext is null.
		/// </summary>
		public CommandeContext CommandeAlbumData
		{
			get { 
				if( DataContext is CommandeContext) return DataContext as CommandeContext;
				else return null;
			}
			set { DataContext = value; }
		}

		public string SelectedImagePath { get; set; }

		/// <summary>
		/// Copied from the context's NombrePhotosMini in Page_Loaded; zero before that.
		/// </summary>
		public int NombrePhotosMinimum
		{
			get { return nbMiniPhotos; }
		}
		public int NombrePhotosMaximum
		{
			get { return nbMaxiPhotos; }
		}

		#endregion
		#region Constructor, Destructor
		/// <summary>
		/// This is the constructor of the class. When the object is created it triggers this code
		/// </summary>
		public PageSelectionImages()
		{
			//initialisation du composant
			InitializeComponent();
			// Lets the checkbox's bindings resolve against this page's properties.
			cbRecursiveDisplay.DataContext = this;
			currentSelectedDir = "";

			//initialisation des collections d'images
			currentDirImages = new ImageFilePtrList();
			selectedImages = new ImageFilePtrList();

            ucInsertMedia.Interface = this;
            ucInsertMedia.Close += new RoutedEventHandler(ucInsertMedia_Close);
			
            //initialisation du timer de détection media
            _TimerDectectionMedia = new DispatcherTimer();
            _TimerDectectionMedia.Tick += new EventHandler(TimerDectectionMedia_Tick);
            // Ticks every second but is not started here; btnChangementMedia_Click and
            // ucRetirerMedia_Close start it.
            _TimerDectectionMedia.Interval = new TimeSpan(0, 0, 1);
			
			// WPD retry timer init
			_TimerWPDretry = new DispatcherTimer();
			_TimerWPDretry.Tick += new EventHandler(TimerWPDretry_Tick);
			// Started by BackgroundWorkerLoadSelectedPicturesEnd; its tick handler stops it first,
			// so each start gives one retry five seconds later.
			_TimerWPDretry.Interval = new TimeSpan(0, 0, 5);
			
			// kiosk / single ui condfigure
			if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
			{
				// Without Facebook the button is hidden; otherwise the page registers itself to
				// receive the button's callbacks.
				if (!App.facebookOk)
				{
					btnFacebook.Visibility = Visibility.Collapsed;
				}
				else
				{
					btnFacebook.Interface = this;
				}
				
				btnChangementMedia.Visibility = Visibility.Visible;
				// full width stack panel : move on 1 column only
				Grid.SetColumn(stkKioskInfoLeft, 1);
				Grid.SetColumnSpan(stkKioskInfoLeft, 4);
				stkKioskInfoLeft.HorizontalAlignment = HorizontalAlignment.Right;
				// one column stack panel : move on 1 column only
				Grid.SetColumn(stkKioskInfoRight, 0);
				Grid.SetColumnSpan(stkKioskInfoRight, 1);
				stkKioskInfoRight.HorizontalAlignment = HorizontalAlignment.Left;
			}
			else
			{
				redirectcontrol.Visibility = Visibility.Collapsed;
				btnFacebook.Visibility = Visibility.Collapsed;
				btnChangementMedia.Visibility = Visibility.Collapsed;
			}

            // update list views to match current user config
            listViewUpdate();
		}
		/// <summary>
		/// This is the destructor of the class
		/// </summary>
		~PageSelectionImages()
		{
			// Detaches the page from the Facebook button; pageSelectionImages_Unloaded does the
			// same on normal unload.
			if (btnFacebook != null)
			{
				btnFacebook.Interface = null;
			}
		}
		
		private void HomeHandler(object sender, RoutedEventArgs e)
		{
			// The call may mark the event handled to cancel leaving the page; only when it did not
			// are the workers stopped and the lists cleaned.
			App.HandleMessageChangementPage(_menuHandler, false, false, e, null);
			if (!e.Handled)
			{
				StopUpdateThread();
				localRetrieveThreadStop();
				Clean();
			}
		}
		
		private void WindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			App.HandleMessageChangementPage(_menuHandler, false, true, null, e);
		}
		#endregion
		#region Clean and Stop Thread
		/// <summary>
		/// Stops cooperatively: sets StopRunning on the current folder run, then polls the thread
		/// state up to 20 times at 100 ms, so it blocks the UI thread for at most about two seconds
		/// and returns even if the thread still runs.
		/// </summary>
		private void StopUpdateThread()
		{
			try
			{
				if (currentThread != null && currentThread.ThreadState != System.Threading.ThreadState.Stopped)
				{
					if (bgwData != null) bgwData.StopRunning = true;
					// k bounds the wait: 20 sleeps of 100 ms.
					for (int k=0; currentThread.ThreadState != System.Threading.ThreadState.Stopped && k < 20; k++)
					{
						System.Threading.Thread.Sleep(100);
					}
				}
			}
			catch (Exception e)
			{
                App.SendExceptionToWebServiceLog(e);
			}
		}

		/// <summary>
		/// Detaches the lists from the views and data providers and disposes the folder pictures
		/// that are not chosen; selectedImages is only emptied, so ImageFile objects already handed
		/// to the order stay usable.
		/// </summary>
		private void Clean()
		{
			foldersItem.Enabled = false;
			BindingOperations.ClearAllBindings(lstView);
			BindingOperations.ClearAllBindings(lstView2);
			if (currentDirImages != null)
				currentDirImages.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(currentDirImages_CollectionChanged);
			if (currentDirImages != null)
			{
				ClearCurrentDirImages();
				currentDirImages.Clear();
				currentDirImages = null;
			}
			if (selectedImages != null)
			{
				selectedImages.Clear();
			}
			// Resetting ObjectInstance on both providers unbinds them from the lists.
			ObjectDataProvider dataProvider = FindResource("imagesList") as ObjectDataProvider;
			dataProvider.ObjectInstance = null;
			dataProvider = FindResource("imagesSelectionneesList") as ObjectDataProvider;
			dataProvider.ObjectInstance = null;
		}
		#endregion
		#region Active Methods
		private void Translate()
		{
			redirectcontrol.Translate();
			// The texts are replaced only when the title key has a translation; otherwise the XAML
			// texts stay.
			if (App.TRANSLATOR.GetTranslation("PageSelectionImages.Title") != null)
			{
				this.Title = App.TRANSLATOR.GetTranslation("PageSelectionImages.Title");
				txtSelectionPhotosBig.Text = App.TRANSLATOR.GetTranslation("PageSelectionImages.SelectionPhotos.Partie1");
				txtSelectionPhotosSmall.Text = App.TRANSLATOR.GetTranslation("PageSelectionImages.SelectionPhotos.Partie2");
				btnSelTous.Content = App.TRANSLATOR.GetTranslation("PageSelectionImages.SelectionnerTout");
				btnDeselTous.Content = App.TRANSLATOR.GetTranslation("PageSelectionImages.DeselectionnerTout");
				lblTailleKiosk.Content = lblTailleNoKiosk.Content = App.TRANSLATOR.GetTranslation("PageSelectionImages.Taille");
				btnAjouter.Content = App.TRANSLATOR.GetTranslation("PageSelectionImages.Ajouter");
				btnAjouterTous.Content = App.TRANSLATOR.GetTranslation("PageSelectionImages.AjouterTout");
				btnSupprimer.Content = App.TRANSLATOR.GetTranslation("PageSelectionImages.Enlever");
				btnSupprimerTous.Content = App.TRANSLATOR.GetTranslation("PageSelectionImages.EnleverTout");
				btnPrecedent.Content = App.TRANSLATOR.GetTranslation("PageSelectionImages.Precedent");
				btnChangementMedia.Content = App.TRANSLATOR.GetTranslation("PageSelectionImages.bntChangementMedia");
				cbRecursiveDisplay.Content = App.TRANSLATOR.GetTranslationDflt("PageSelectionImages.cbRecursiveDisplay", "Recursive display");
				btnListViewChangeToListKiosk.Content = btnListViewChangeToListNoKiosk.Content = App.TRANSLATOR.GetTranslation("PageSelectionImages.BtnViewToList");
				btnListViewChangeToThumbKiosk.Content = btnListViewChangeToThumbNoKiosk.Content = App.TRANSLATOR.GetTranslation("PageSelectionImages.BtnViewToThumb");
				// The Next label depends on the order: no product, a product without
				// PhotoEn1erePageEnabled, or a product with it.
				if (CommandeAlbumData.ProduitSelectionne == null)
				{
					btnSuivant.Content = App.TRANSLATOR.GetTranslation("PageSelectionImages.SuivantRetoucheTirages");
				}
				else if (CommandeAlbumData.PhotoEn1erePageEnabled == false)
				{
					btnSuivant.Content = App.TRANSLATOR.GetTranslation("PageSelectionImages.SuivantTriPhotos");
				}
				else
				{
					btnSuivant.Content = App.TRANSLATOR.GetTranslation("PageSelectionImages.SuivantSelectionPhoto");
				}
				btnTriParDate.ToolTip = App.TRANSLATOR.GetTranslation("PageTriImages.TriParDate");
				btnTriParNom.ToolTip = App.TRANSLATOR.GetTranslation("PageTriImages.TriParNom");
			}
		}
		
		/// <summary>
		/// Runs on the UI thread through Dispatcher.Invoke from RefreshImagesList. Drops calls from
		/// an older run and paths already listed, inserts the new pointer at its sorted place, then
		/// selects its row when the picture is already chosen.
		/// </summary>
		private void AddPicture(InfoImageId info, int threadNumber)
		{
			if (currentDirImages == null)
				currentDirImages = new ImageFilePtrList();
			if (bgwData == null || threadNumber != bgwData.ThreadNum)
				return;
			try
			{
				if (currentDirImages.Contains(info.filePath))
				{
					return;
				}
				// Outside kiosk mode a picture already chosen is shown as not selectable, so it
				// cannot be added twice.
				bool selected = IsImageSelected(info.filePath);

				ImageFilePtr newFilePtr = new ImageFilePtr(info, 0);
				
				if (App.MODE != ParamHelper.ApplicationTarget.BORNE)
				{
					newFilePtr.ImageSelectionnable = !selected;
				}
				else if ((this.CommandeAlbumData.TypeCommande == Commande.TypeCommande.Tirage)
						&& currentSelectedDir.StartsWith(System.IO.Path.GetFullPath("Shop Pictures")))
				{
					newFilePtr.IsImageProfessionnel = true;
				}

				// Add with the comparer returns the insertion index, which is the row whose
				// container is selected next.
				int at = currentDirImages.Add(sortComparer, newFilePtr);
				
				ListViewItem item = (ListViewItem)lstView.ItemContainerGenerator.ContainerFromIndex(at);
				item.IsSelected = selected;
			}
			catch (Exception e)
			{
                App.SendExceptionToWebServiceLog(e);
				Console.WriteLine(e.Message + " - " + e.StackTrace);
			}
		}

		private bool IsImageSelected(string path)
		{
			if (selectedImages == null)
			{
				return false;
			}
			return selectedImages.Contains(path);
		}

		/// <summary>
		/// Runs on the UI thread. Drops calls from an older folder run, but a negative run number,
		/// sent by localRetrieveTask with -1, is always accepted. The action picks the list:
		/// currentDirImages for Update and Remove, selectedImages for the LstView2 actions.
		/// </summary>
		private void UpdatePicture(InfoImageId info, string finalFilepath, UpdatePictureAction action, int threadNumber, BitmapFrame full
			, DateTime dtMetadata, BitmapFrame thumbnail, int pixelWidth, int pixelHeight)
		{
			if (currentDirImages == null)
				currentDirImages = new ImageFilePtrList();
			if (bgwData == null || (0 <= threadNumber && threadNumber != bgwData.ThreadNum))
				return;
			/* code aidostore 103000 */
			bool bAidostore = !(App.MODE == ParamHelper.ApplicationTarget.BORNE);
			try
			{
				ImageFilePtr OldFilePtr;
				ImageFilePtr FoundFilePtr;
				
				switch (action)
				{
					//////////////////////////////////////////
					case UpdatePictureAction.Remove:
						// When info is null, as in the removal pass of RefreshImagesList, the
						// stale path comes in finalFilepath.
						OldFilePtr = currentDirImages.Find(info == null ? finalFilepath : info.filePath);
						if (OldFilePtr == null)
						{
							return;
						}
						// A removed file that was chosen leaves the selection too, which changes
						// the counts and forces a new page layout.
						if (selectedImages.Contains(OldFilePtr))
						{
							selectedImagesRemove(OldFilePtr);
							_modifications = true;
							UpdateInfoNombrePhotos();
						}
						currentDirImages.Remove(OldFilePtr);
						OldFilePtr.Dispose();
						break;
					//////////////////////////////////////////
					case UpdatePictureAction.Update:
						FoundFilePtr = currentDirImages.Find(info.filePath);
						if (FoundFilePtr != null)
						{
							FoundFilePtr.Update(info, finalFilepath, full, dtMetadata, thumbnail, pixelWidth, pixelHeight);
							// An existing row is only scrolled to while the user has nothing
							// selected in lstView, so scrolling does not pull the view away from a
							// selection.
							if (lstView.SelectedItems.Count == 0)
							{
								if (bAidostore)
								{
									lstView.ScrollIntoView(FoundFilePtr);
								}
							}
							break;
						}
						// A file not listed yet, for example after the add pass failed for it, is
						// created, filled and inserted at its sorted place.
						FoundFilePtr = new ImageFilePtr(info, 0);
						FoundFilePtr.Update(info, finalFilepath, full, dtMetadata, thumbnail, pixelWidth, pixelHeight);
						currentDirImages.Add(sortComparer, FoundFilePtr);
						if (bAidostore)
						{
							lstView.ScrollIntoView(FoundFilePtr);
						}
						break;
					//////////////////////////////////////////
					case UpdatePictureAction.RemoveLstView2:
						// Only the selection list changes; the same file in currentDirImages
						// stays.
						OldFilePtr = selectedImages.Find(info.filePath);
						if (OldFilePtr == null)
						{
							return;
						}
						selectedImagesRemove(OldFilePtr);
						_modifications = true;
						UpdateInfoNombrePhotos();
						OldFilePtr.Dispose();
						break;
					//////////////////////////////////////////
					case UpdatePictureAction.UpdateLstView2:
						FoundFilePtr = selectedImages.Find(info.filePath);
						if (FoundFilePtr != null)
						{
							FoundFilePtr.Update(info, finalFilepath, full, dtMetadata, thumbnail, pixelWidth, pixelHeight);
						}
						break;
				}
			}
			catch (Exception e)
			{
                App.SendExceptionToWebServiceLog(e);
				Console.WriteLine(e.Message + " - " + e.StackTrace);
			}
		}
		
		/// <summary>
		/// End callback of a folder run: older runs are ignored. The final sort also restores each
		/// row's selected state from selectedImages.
		/// </summary>
		private void BackgroundWorkerEnd(int threadNum)
		{
			if (bgwData == null || threadNum != bgwData.ThreadNum)
				return;
			if (currentDirImages != null)
				currentDirImagesSort();
			pgbLoading.Visibility = Visibility.Collapsed;
			UpdateInfoNombrePhotos();
		}

        /// <summary>
        /// Update callback of the Next run, set in ThreadFinalisation. It has no run-number check
        /// and works on selectedImages; Remove also drops the pointer from currentDirImages before
        /// disposing it.
        /// </summary>
        private void UpdateSelectedPicture(InfoImageId info, string finalFilepath, UpdatePictureAction action, int threadNumber, BitmapFrame full
			, DateTime dtMetadata, BitmapFrame thumbnail, int pixelWidth, int pixelHeight)
		{
			try
			{
				ImageFilePtr oldFilePtr;
				ImageFilePtr updFilePtr;
				
				switch (action)
				{
					//////////////////////////////////////////
					case UpdatePictureAction.Remove:
						oldFilePtr = selectedImages.Find(info.filePath);
						if (oldFilePtr == null)
						{
							return;
						}
						selectedImagesRemove(oldFilePtr);
						// if lstview just add selected : remove corresponding picture as well
						if (currentDirImages.Contains(oldFilePtr))
						{
							currentDirImages.Remove(oldFilePtr);
						}
						UpdateInfoNombrePhotos();
						oldFilePtr.Dispose();
						break;
					//////////////////////////////////////////
					case UpdatePictureAction.Update:
						updFilePtr = selectedImages.Find(info.filePath);
						if (updFilePtr == null)
						{
							return;
						}
						updFilePtr.Update(info, finalFilepath, full, dtMetadata, thumbnail, pixelWidth, pixelHeight);
						lstView2.ScrollIntoView(updFilePtr);
						break;
				}
			}
			catch (Exception e)
			{
                App.SendExceptionToWebServiceLog(e);
				Console.WriteLine(e.Message + " - " + e.StackTrace);
			}
		}

		/// <summary>
		/// One retry: stops its own timer, restores the UI, clears the pending error and runs Next
		/// again. m_cErrorFileRetry is kept, so the retry still counts toward the limit.
		/// </summary>
		private void TimerWPDretry_Tick(object sender, EventArgs e)
		{
			_TimerWPDretry.Stop();
			pgbLoadingSelectedPicture.Visibility = Visibility.Collapsed;
			ucRetirerMedia.Stop();
			this.IsEnabled = true;
			m_errorFile = null;
			m_errorFileIgnore = null;
			btnSuivant_Click(null, null);
		}
		
		/// <summary>
		/// End callback of LoadSelectedImages, posted from its finally block. A pending failed file
		/// is retried automatically or offered to the user; otherwise the minimum count is checked
		/// again and the loaded pictures are handed to the order.
		/// </summary>
		private void BackgroundWorkerLoadSelectedPicturesEnd(int threadNum)
		{
			if (m_errorFile != null)
			{
				// error pending on one file
				if (m_cErrorFileRetry++ <= 3)
				{
					// wait a few seconds then start again
					_TimerWPDretry.Start();
					return;
				}
				string strMsgWpdError = App.TRANSLATOR.GetTranslation("PageSelectionImages.ImageLoadFailed");
				if (strMsgWpdError == null)
				{
					strMsgWpdError = "Can't load file for image {0}:\n\n{1}\n\nDo you want to retry to load this image ?";
				}
				MessageBoxResult res = MessageBox.Show(App.Current.MainWindow, String.Format(strMsgWpdError, m_errorFile, m_errorFileMsg),
                    Title, MessageBoxButton.YesNoCancel, MessageBoxImage.Hand);
				string bakmerr = m_errorFile;
				m_errorFile = null;
				m_errorFileIgnore = null;
				// Yes retries from a zero count; No stores the file in m_errorFileIgnore so
				// LoadSelectedImages drops it if it fails again; Cancel re-enables the page and
				// stays.
				if (res == MessageBoxResult.Yes)
				{
					pgbLoadingSelectedPicture.Visibility = Visibility.Collapsed;
					ucRetirerMedia.Stop();
					this.IsEnabled = true;
					m_cErrorFileRetry = 0;
					btnSuivant_Click(null, null);
					return;
				}
				if (res == MessageBoxResult.No)
				{
					m_errorFileIgnore = bakmerr;
					pgbLoadingSelectedPicture.Visibility = Visibility.Collapsed;
					ucRetirerMedia.Stop();
					this.IsEnabled = true;
					m_cErrorFileRetry = 0;
					btnSuivant_Click(null, null);
					return;
				}
				// processing aborted by user
				pgbLoadingSelectedPicture.Visibility = Visibility.Collapsed;
				ucRetirerMedia.Stop();
				this.IsEnabled = true;
				m_cErrorFileRetry = 0;
				return;
			}
			m_cErrorFileRetry = 0;
			// Checked again after loading, because files that failed or vanished were removed from
			// the selection and may leave fewer than the minimum.
			if (CommandeAlbumData.ProduitSelectionne != null
					&& lblInfoPhotosNbManquantOuRestant.Visibility == Visibility.Visible
					&& selectedImages.Count < nbMiniPhotos)
			{
				pgbLoadingSelectedPicture.Visibility = Visibility.Collapsed;
				ucRetirerMedia.Stop();
				this.IsEnabled = true;
				AnimateTexteImageManquante();
				return;
			}
			
			{	// Mandatory to have at least 1 picture selected
				CommandeContext commande = CommandeAlbumData;
				List<ImageFile> lstimage = new List<ImageFile>();
				// Only pictures with a full image or a thumbnail loaded go to the order; each one
				// gets InitToolMorph first if it has not had it.
				foreach (ImageFilePtr fileptr in selectedImages)
				{
					ImageFile imgfilesel = fileptr.image;
					if (imgfilesel.ToolMorphInitialized == false)
					{
						imgfilesel.InitToolMorph();
					}
					if (imgfilesel.Loaded == true || imgfilesel.ThumbnailLoaded == true)
					{
						lstimage.Add(imgfilesel);
					}
				}
				
				if (commande.ProduitSelectionne != null)
				{
					commande.ImagesSelectionnees = lstimage;
				}
				if (commande.IsTirage)
				{
					commande.AddImagesTirage(lstimage, commande.TirageSelectionne);
				}
				
				commande.TailleApercus = sldTaille.Value;
				
				// The computed photos-per-page list replaces ModelePages only when
				// LoadSelectedImages accepted one and a new layout was required.
				if (bgwDataSuivant.NbPhotosParPage != null
					&& bgwDataSuivant.NbPhotosParPage.Count > 0
					&& bgwDataSuivant.GenerationNecessaire == true)
				{
					CommandeAlbumData.GenerationNecessaire = true;
					CommandeAlbumData.ModelePages = bgwDataSuivant.NbPhotosParPage;
				}
				pgbLoadingSelectedPicture.Visibility = Visibility.Collapsed;
				// Moves on when a product has at least the minimum of loaded pictures, or, without
				// a product, when the context holds at least one print picture; otherwise the page
				// is enabled again.
				if (
						( CommandeAlbumData.ProduitSelectionne != null && lstimage.Count >= NombrePhotosMinimum)
						||
						(CommandeAlbumData.ProduitSelectionne == null && CommandeAlbumData.ImagesSelectionneesTirageCount > 0)
					)
                {
                    Clean();
					// Clear working set
					GC.Collect();
					GC.WaitForPendingFinalizers();
					GC.Collect();
					ucRetirerMedia.Stop();
					this.RaiseEvent(new RoutedEventArgs(ProcessController.AbstractProcessController.NextStepEvent));
				}
				else
				{
					ucRetirerMedia.Stop();
					this.IsEnabled = true;
				}
			}
		}
		
		/// <summary>
		/// Blinks the missing-pictures label: opacity from 1 to 0 in 300 ms, auto-reversed and
		/// repeated 5 times, about 3 seconds. The storyboard is built once and reused.
		/// </summary>
		private void AnimateTexteImageManquante()
		{
			try
			{
				if (myStoryboard == null)
				{
					myStoryboard = new Storyboard();
					DoubleAnimation animation = new DoubleAnimation();
					animation.From = 1;
					animation.To = 0;
					animation.Duration = new Duration(TimeSpan.FromMilliseconds(300));
					animation.RepeatBehavior = new RepeatBehavior(5);
					animation.AutoReverse = true;
					myStoryboard.Children.Add(animation);
					Storyboard.SetTargetName(animation, lblInfoPhotosNbManquantOuRestant.Name);
					Storyboard.SetTargetProperty(animation, new PropertyPath(OpacityProperty));
				}
				// Begin with the page as container resolves the target name in the page's name
				// scope.
				myStoryboard.Begin(this);
			}
			catch (Exception e)
			{
                App.SendExceptionToWebServiceLog(e);
			}
		}
		#region Main thread, background task, update UI
		#region GUI Updates (currentThread)
		/// <summary>
		/// Disposes each folder pointer whose path is not in selectedImages; the list itself is not
		/// emptied here.
		/// </summary>
		private void ClearCurrentDirImages()
		{
			if (currentDirImages != null)
			{
				foreach (ImageFilePtr ptr in currentDirImages)
				{
					if (selectedImages == null || !selectedImages.Contains(ptr.filePath))
					{
						ptr.Dispose();
					}
				}
			}
		}
		#endregion
		#region Create image list (IO threads)
		/// <summary>
		/// Depth first: the folder's files are added before any subfolder, and subfolders only in
		/// recursive display. On stop it returns with a partial list; callers check StopRunning
		/// themselves.
		/// </summary>
		private void imagesListCollect(BackgroundWorkerData backData, MediaUtils.PBDriveFolderInfo folder, InfoImageIdList imgFiles)
		{
			foreach (MediaUtils.PBDriveFileInfo fil in folder.ImageFiles)
			{
				if (backData.StopRunning)
				{
					return;
				}
				imgFiles.Add(new InfoImageId()
					{
						filePath = fil.Vpath,
						fileDesc = fil.Name,
						fileInfo = fil
					});
			}
			if (IsRecursiveDisplay)
			{
				foreach (MediaUtils.PBDriveFolderInfo subd in folder.Folders)
				{
					if (backData.StopRunning)
					{
						return;
					}
					imagesListCollect(backData, subd, imgFiles);
				}
			}
		}
		
		/// <summary>
		/// Same walk for a portable device; only files whose extension is authorized are kept.
		/// </summary>
		private void imagesListCollect(BackgroundWorkerData backData, WPDcontentBase ct, InfoImageIdList imgFiles)
		{
			foreach (WPDcontentFile wpfil in ct.GetFiles())
			{
				if (backData.StopRunning)
				{
					return;
				}
				if (wpfil.IsAuthorizedExtension)
				{
					imgFiles.Add(new InfoImageId()
						{
							filePath = wpfil.Vpath,
							fileDesc = wpfil.name,
							fileInfo = wpfil
						});
				}
			}
			if (IsRecursiveDisplay)
			{
				foreach (WPDcontentFolder wpdir in ct.GetFolders())
				{
					if (backData.StopRunning)
					{
						return;
					}
					imagesListCollect(backData, wpdir, imgFiles);
				}
			}
		}
		
		private void imagesListCollect(BackgroundWorkerData backData, FacebookGraphAPI.FacebookAlbum album, InfoImageIdList imgFiles)
		{
			// The album is loaded on the worker thread, so this call blocks the folder run until
			// it returns.
			album.Load();	// --- Facebook Album XML Load <<<<<<<<<<<<<<<<<<<<
			foreach (KeyValuePair<string, FacebookGraphAPI.FacebookPhoto> pair in album)
			{
				if (backData.StopRunning)
				{
					return;
				}
				if (App.IsAuthorizedExtension(pair.Value.Vpath))
				{
					imgFiles.Add(new InfoImageId()
						{
							filePath = pair.Value.Vpath,
							fileDesc = pair.Value.Name,
							fileInfo = pair.Value
						});
				}
			}
		}
		
		/// <summary>
		/// Loads the album list, then collects every album; nothing is collected beyond the albums
		/// themselves.
		/// </summary>
		private void imagesListCollect(BackgroundWorkerData backData, FacebookGraphAPI.FacebookAlbums albums, InfoImageIdList imgFiles)
		{
			albums.Load();	// --- Facebook Albums XML Load <<<<<<<<<<<<<<<<<<<<
			foreach (KeyValuePair<string, FacebookGraphAPI.FacebookAlbum> pair in albums)
			{
				if (backData.StopRunning)
				{
					return;
				}
				imagesListCollect(backData, pair.Value, imgFiles);
			}
		}

		/// <summary>
		/// Chooses the walk by the runtime type of the selected drive object and sorts the result
		/// with the current comparer. A null drive gives an empty list; an unsupported type throws,
		/// is logged, and the list collected so far is returned unsorted.
		/// </summary>
		private InfoImageIdList GetImagesList(BackgroundWorkerData backData)
		{
			InfoImageIdList imgFiles = new InfoImageIdList();
			
			try
			{
				object drvInfo = backData.SelectedDriveInfo;
				if (drvInfo == null)
				{
					return imgFiles;
				}
				if (drvInfo is FacebookGraphAPI.FacebookAlbums)
				{
					// Without recursive display the album list is not expanded, and the view stays
					// empty.
					if (!IsRecursiveDisplay)
					{
						// pas d'album affiché : la vue fait doublon avec le menu facebook
						return imgFiles;
					}
					imagesListCollect(backData, (FacebookGraphAPI.FacebookAlbums)drvInfo, imgFiles);
				}
				else if (drvInfo is FacebookGraphAPI.FacebookAlbum)
				{
					imagesListCollect(backData, (FacebookGraphAPI.FacebookAlbum)drvInfo, imgFiles);
				}
				else if (drvInfo is WPDcontentBase)
				{
					imagesListCollect(backData, (WPDcontentBase)drvInfo, imgFiles);
				}
				else if (drvInfo is WPDdevice)
				{
					imagesListCollect(backData, (WPDcontentBase)(drvInfo as WPDdevice).Content, imgFiles);
				}
				else if (drvInfo is MediaUtils.PBDriveFolderInfo)
				{
					imagesListCollect(backData, (MediaUtils.PBDriveFolderInfo)drvInfo, imgFiles);
				}
				else
				{
					throw new Exception("PageSelectionImages: SelectedDriveInfo is unsupported !");
				}
				
				imgFiles.Sort(sortComparer);
			}
			catch (Exception ex)
			{
				// A thread abort is rethrown so it reaches RefreshImagesList, which marks the run
				// aborted.
				if (ex is ThreadAbortException)
				{
					throw ex;
				}
                App.SendExceptionToWebServiceLog(ex);
			}
			return imgFiles;
		}
		#endregion
		#region Update image list thread handler
		/// <summary>
		/// Worker entry of a folder run, in four passes: collect the ids, add each to the list,
		/// remove files of the previous load no longer present, then load info or thumbnails, plus
		/// an optional pass for chosen pictures. Each Invoke waits at Background priority, so input
		/// on the UI thread goes first and the worker stays in step with the list.
		/// </summary>
		public void RefreshImagesList(object env)
		{
			BackgroundWorkerData backData = env as BackgroundWorkerData;
			bool bAborted = false;
			try
			{
				AddPictureDelegate fAdd = backData.AddPicture;
				UpdatePictureDelegate fUpdate = backData.UpdatePicture;
				InfoImageIdList fi_list = GetImagesList(backData);
				if (backData.StopRunning)
				{
					return;
				}
				backData.NbFiles = fi_list.Count;
				
				InfoImageFileList ifile_list = backData.LoadedPicturesDate;

				// add the images to the list
				foreach (InfoImageId inf in fi_list)
				{
					if (backData.StopRunning)
					{
						return;
					}
					try
					{
						// A failed add other than an abort is skipped; the load pass may still
						// create the row through Update.
						Dispatcher.Invoke(DispatcherPriority.Background, fAdd, inf, backData.ThreadNum);
					}
					catch (Exception ex)
					{
						if (ex is ThreadAbortException)
						{
							throw ex;
						}
					}
				}
				if (backData.StopRunning)
				{
					return;
				}

				// Remove old images from currentDirImages
				if (ifile_list != null && ifile_list.Count > 0)
				{
					foreach (string im_path in ifile_list.Keys)
					{
						if (backData.StopRunning)
						{
							return;
						}
						if (!fi_list.Contains(im_path))
						{
							Dispatcher.Invoke(DispatcherPriority.Background, 
								fUpdate, null, im_path, UpdatePictureAction.Remove,
								backData.ThreadNum, null, DateTime.MinValue, null, -1, -1);
						}
					}
				}
				if (backData.StopRunning)
				{
					return;
				}
				
				// add and / or update images
				// we are starting a new thread:
				// just light load items already treated by a previous shell with InfoImageFile.LoadInfo()
				// the others are going to be loaded with ImageFile.loadImage()
				foreach (InfoImageId inf in fi_list)
				{
					if (backData.StopRunning)
					{
						return;
					}
					try
					{
						// Files whose stored info matches the new id are left as they are, so
						// reopening a folder reloads only changed files.
						if (ifile_list != null && ifile_list.ContainsKey(inf.filePath) && ifile_list[inf.filePath].IsUpTodate(inf))
						{
							continue;
						}

						{
							string finalFilepath;
							BitmapFrame imgfull;
							BitmapFrame imgthumb;
							DateTime dtMetadata;
							int pixw;
							int pixh;
							bool fExists;
							// The list view shows no pictures, so only the final path and metadata
							// date are read; null frames and -1 sizes mark that no bitmap was
							// loaded.
							if (App.Current.ImageList_ShowDetailView)
							{
								fExists = inf.LoadInfo(out finalFilepath, out dtMetadata);
								imgfull = null;
								imgthumb = null;
								pixw = -1;
								pixh = -1;
							}
							else
							{
								fExists = inf.LoadThumb(out finalFilepath, out imgfull, out dtMetadata, out imgthumb, out pixw, out pixh);
							}

                            if (backData.StopRunning)
                            {
                                return;
                            }
							if (fExists)
							{
								Dispatcher.Invoke(DispatcherPriority.Background,
									fUpdate, inf, finalFilepath, UpdatePictureAction.Update,
									backData.ThreadNum, imgfull, dtMetadata, imgthumb, pixw, pixh);
							}
							else
							{
								// A file that no longer exists is removed from the list.
								Dispatcher.Invoke(DispatcherPriority.Background, 
									fUpdate, inf, finalFilepath, UpdatePictureAction.Remove,
									backData.ThreadNum, imgfull, dtMetadata, imgthumb, pixw, pixh);
							}
						}
					}
					catch (Exception ex)
					{
						if (ex is ThreadAbortException)
						{
							throw ex;
						}
						// image impossible à charger: suppression icone image
                        App.SendExceptionToWebServiceLog(ex);
						if (backData.StopRunning)
						{
							return;
						}
						// A file that cannot be loaded is logged and its row removed.
						Dispatcher.Invoke(DispatcherPriority.Background,
							fUpdate, inf, null, UpdatePictureAction.Remove,
							backData.ThreadNum, null, DateTime.MinValue, null, -1, -1);
					}
				}
				
				if (backData.LstView2ToUpdate == null)
				{
					return;
				}
				// add and / or update images selectionnės
				// we are starting a new thread:
				// just light load items already treated by a previous shell with InfoImageFile.LoadInfo()
				// the others are going to be loaded with ImageFile.loadImage()
				foreach (InfoImageId inf in backData.LstView2ToUpdate)
				{
					if (backData.StopRunning)
					{
						return;
					}
					try
					{
						if (ifile_list != null && ifile_list.ContainsKey(inf.filePath) && ifile_list[inf.filePath].IsUpTodate(inf))
						{
							continue;
						}

						{
							string finalFilepath;
							BitmapFrame imgfull;
							BitmapFrame imgthumb;
							DateTime dtMetadata;
							int pixw;
							int pixh;
							bool fExists;
							fExists = inf.LoadThumb(out finalFilepath, out imgfull, out dtMetadata, out imgthumb, out pixw, out pixh);

                            if (backData.StopRunning)
                            {
                                return;
                            }
							if (fExists)
							{
								Dispatcher.Invoke(DispatcherPriority.Background,
									fUpdate, inf, finalFilepath, UpdatePictureAction.UpdateLstView2,
									backData.ThreadNum, imgfull, dtMetadata, imgthumb, pixw, pixh);
							}
							else
							{
								Dispatcher.Invoke(DispatcherPriority.Background, 
									fUpdate, inf, finalFilepath, UpdatePictureAction.RemoveLstView2,
									backData.ThreadNum, imgfull, dtMetadata, imgthumb, pixw, pixh);
							}
						}
					}
					catch (Exception ex)
					{
						if (ex is ThreadAbortException)
						{
							throw ex;
						}
						// image impossible à charger: suppression icone image
                        App.SendExceptionToWebServiceLog(ex);
						if (backData.StopRunning)
						{
							return;
						}
						Dispatcher.Invoke(DispatcherPriority.Background,
							fUpdate, inf, null, UpdatePictureAction.Remove,
							backData.ThreadNum, null, DateTime.MinValue, null, -1, -1);
					}
				}
			}
			catch (ThreadAbortException)
			{
				bAborted = true;
				// do nothing
			}
			finally
			{
				// No end callback after an abort or a stop; a newer run may already own the list,
				// and BackgroundWorkerEnd would ignore the old number anyway.
				if (!bAborted && !backData.StopRunning)
				{
					Dispatcher.Invoke(DispatcherPriority.Background, backData.BgwEnd, backData.ThreadNum);
				}
			}
		}
		#endregion
		#region Load Selected images Thread
		/// <summary>
		/// Example: no = 3 and lg = 12 gives 3 × 100 / 12 = 25 percent. The bar leaves marquee mode
		/// to show the value.
		/// </summary>
		private void selectedRetrieveProgress(int no, int lg)
		{
			double percentage = ((double) no) * 100.0 / lg;
			pgbLoadingSelectedPicture.Visibility = Visibility.Visible;
			pgbLoadingSelectedPicture.IsMarquee = false;
			pgbLoadingSelectedPicture.Value = percentage;
		}
		
		/// <summary>
		/// Worker entry of the Next run. For each chosen file whose thumbnail is older or smaller
		/// than needed it loads one and sends Update or Remove to UpdateSelectedPicture. A failing
		/// file stops the run and is recorded in m_errorFile unless the user chose to skip it; then
		/// the photos-per-page list is computed.
		/// </summary>
		private void LoadSelectedImages(object oBGdata)
		{
			BackgroundWorkerData backData = oBGdata as BackgroundWorkerData;
			try
			{
				UpdatePictureDelegate fUpdate = backData.UpdatePicture;
				InfoImageFileList ifile_list = backData.LoadedPicturesDate;
				if (backData.StopRunning)
				{
					return;
				}
				
				int nro = 0;
				foreach (KeyValuePair<string, InfoImageFile> kvpin in ifile_list)
				{
					nro++;
					Dispatcher.Invoke(new SelectedRetrieveProgressDelegate(selectedRetrieveProgress),
						DispatcherPriority.Background, nro, ifile_list.Count);
					if (backData.StopRunning)
					{
						Console.WriteLine(" LoadSelectedImages : arret via StopRunning ... ("
							+ backData.ThreadNum + " - " + DateTime.Now.ToLongTimeString() + " - " + DateTime.Now.Millisecond);
						return;
					}
					try
					{
						// Print orders need THUMB_WIDTH, other orders THUMB_WIDTH_HQ;
						// FileIsUpTodate compares against the same width that is passed to
						// LoadThumb below.
						if (kvpin.Value.FileIsUpTodate(backData.IsTirage == true ? ImageFile.THUMB_WIDTH : ImageFile.THUMB_WIDTH_HQ))
						{
							continue;
						}
						string finalFilepath;
						BitmapFrame imgfullframe;
						DateTime dtMetadata;
						BitmapFrame imgthumbframe;
						int pixWidth, pixHeight;
						if (kvpin.Value.LoadThumb(out finalFilepath, out imgfullframe, out dtMetadata, out imgthumbframe, out pixWidth, out pixHeight
								, (backData.IsTirage == true ? ImageFile.THUMB_WIDTH : ImageFile.THUMB_WIDTH_HQ), true))
						{
							Dispatcher.Invoke(DispatcherPriority.Background,
								fUpdate, kvpin.Value, finalFilepath, UpdatePictureAction.Update,
								backData.ThreadNum, imgfullframe, dtMetadata, imgthumbframe, pixWidth, pixHeight);
							// A file that loads clears the retry count and any pending skip.
							m_cErrorFileRetry = 0;
							m_errorFileIgnore = null;
						}
						else
						{
							Dispatcher.Invoke(DispatcherPriority.Background, 
								fUpdate, kvpin.Value, finalFilepath, UpdatePictureAction.Remove,
								backData.ThreadNum, imgfullframe, dtMetadata, imgthumbframe, pixWidth, pixHeight);
						}
					}
					catch (Exception ex)
					{
                        // Logged only when a skip is pending or on abort; the other failures are
                        // reported through the retry and dialog path.
                        if (m_errorFileIgnore != null || ex is ThreadAbortException)
                        {
                            App.SendExceptionToWebServiceLog(ex);
                            App.LOGGER.Debug("LoadSelectedImages : Exception", ex);
                        }
						if (ex is ThreadAbortException)
						{
							throw ex;
						}
						// image impossible à charger: suppression icone image
						if (m_errorFileIgnore != null
								&& m_errorFileIgnore.CompareTo(kvpin.Value.Filename) == 0)
						{
							// user agreed to skip it (retry for windows phones)
							m_errorFileIgnore = null;
						}
						else
						{
							m_errorFileIgnore = null;
							m_errorFile = kvpin.Value.Filename;
							m_errorFileMsg = ex.Message;
							// cancel processing
							return;
						}
						Dispatcher.Invoke(DispatcherPriority.Background,
							fUpdate, kvpin.Value, null, UpdatePictureAction.Remove,
							backData.ThreadNum, null, DateTime.MinValue, null, -1, -1);
					}
				}
                // calcule la liste des repartitions des photos / pages : stockée dans la commande lors du Finally
                // (context m_contexte toujours dispo même post fermeture fenetre acceuil/l'utilisateur a pu changer de genre)
                {	// calcul du nb de photos par page
					try
					{
						List<int> ph_pg = new List<int>();
						if (backData.StopRunning)
						{
							Console.WriteLine(" LoadSelectedImages : arret via StopRunning ... ("
								+ backData.ThreadNum + " - " + DateTime.Now.ToLongTimeString() + " - " + DateTime.Now.Millisecond);
							return;
						}
						// The calculation runs only when ThreadFinalisation asked for a new
						// layout; otherwise NbPhotosParPage stays empty.
						if (backData.GenerationNecessaire == true)
						{	// 2eme tentative de calcul ! à réaliser après les exceptions
							// But : gestion du cas où on arrive pas à utiliser les préférences et où le calcul recommence en auto
							if (backData.GenerationNbPages == true)
							{
								// Dans le cas où l'on gère un nombre de pages obligatoires, c'est la fonction spécifique qui fait le calcul
								ph_pg = CommandeContext.CreateListeNbPhotosParPage_PreferenceNbPages(backData, backData.RectoVerso, backData.PhotoEnPremierePage, backData.NbPhotosPremierePage, backData.NbPhotos, backData.NbPagesMini, backData.NbPagesMaxi, backData.NbMaxPhotosParPage, backData.NbPages);
								// The list is kept only if its counts add up to the number of
								// photos. Example: 20 photos and 1, 4, 4, 4, 4, 3 sum to 20, so it
								// is kept; a list summing to 19 is discarded.
								int nbtotph = 0;
								if (ph_pg != null) ph_pg.ForEach(nbph => { nbtotph += nbph; });
								if (nbtotph == backData.NbPhotos)
								{
									backData.NbPhotosParPage = ph_pg;
								}
								Console.WriteLine(backData.NbPhotosParPage.Count);
							}
							else
							{
								// Dans le cas où l'on gère le nombre de photos par page, c'est la fonction spécifique qui fait le calcul
								ph_pg = CommandeContext.CreateListeNbPhotosParPage_PreferenceNbPhotosParPage(backData.RectoVerso, backData.PhotoEnPremierePage, backData.NbPhotosPremierePage, backData.NbPhotos, backData.NbPagesMini, backData.NbPagesMaxi, backData.PrefNbPhotosParPage);
								int nbtotph = 0;
								if (ph_pg != null) ph_pg.ForEach(nbph => { nbtotph += nbph; });
								if (nbtotph == backData.NbPhotos)
								{
									backData.NbPhotosParPage = ph_pg;
								}
							}
						}
					}
					catch (Exception exg)
					{
                        App.SendExceptionToWebServiceLog(exg);
						App.LOGGER.Debug("PageSelectionImages : LoadSelectedImages : Détermination nombre de photos / pages : Exception !! ", exg);
					}
				}
			}
			catch (ThreadAbortException)
			{
				// do nothing
			}
			finally
			{
				// Posted without waiting, and run on every exit, including an early return, a
				// recorded failure or an abort, so the end callback always decides what happens
				// next.
				this.Dispatcher.BeginInvoke(DispatcherPriority.Background,
					backData.BgwEnd, backData.ThreadNum);
			}
		}
		#endregion
		#endregion
		#region Images Selection
		
		/// <summary>
		/// Counts rows in lstView and rows selected there; the formatted count string is also the
		/// fallback template for the kiosk folder label.
		/// </summary>
		private void UpdateInfoNombrePhotosRepertoireCourant()
		{
			int nbaff = lstView.Items.Count;
			int nbsel = lstView.SelectedItems.Count;
			string strInfo = String.Format(App.TRANSLATOR.GetTranslation("PageSelectionImages.InfoNbPhotosAfficheesSelectionnees"), nbaff, nbsel);
			lblInfoPhotosNbAffSel.Content = strInfo;
			strInfo = String.Format(App.TRANSLATOR.GetTranslationDflt("PageSelectionImages.NbPhotosInDirectory", strInfo), nbaff);
			lblInfoPhotosKioskCurFolder.Content = strInfo;
			
		}

		/// <summary>
		/// Without a product only the number of chosen pictures is shown. With a product the label
		/// shows missing or remaining pictures, e.g. minimum 20 and maximum 40: 15 chosen shows 5
		/// missing, 25 chosen shows 15 remaining, 40 chosen shows nothing.
		/// </summary>
		private void UpdateInfoNombrePhotos()
		{
			UpdateInfoNombrePhotosRepertoireCourant();
			if (CommandeAlbumData.ProduitSelectionne == null)
			{
				// Hidden only in this branch; this method never sets it back to visible.
				lblInfoPhotosNbManquantOuRestant.Visibility = Visibility.Hidden;
				//  Num Image + Total image
				lblInfoPhotosNbMiniMaxi.Content = string.Format(
					App.TRANSLATOR.GetTranslationDflt("PageSelectionImages.InfoNbPhotosSelectionnees", "#Total pictures selected : {0}"),
						selectedImages.Count);
			}
			else
			{
				//  "Sélectionnez Entre " + Num Image + " Et " + Total image 
				lblInfoPhotosNbMiniMaxi.Content = string.Format(App.TRANSLATOR.GetTranslation("PageSelectionImages.InfoNbPhotosMiniMaxi"), nbMiniPhotos, nbMaxiPhotos);
				//
				if (selectedImages.Count < nbMiniPhotos)
				{
					int nbmanquant = (nbMiniPhotos - selectedImages.Count);
					lblInfoPhotosNbManquantOuRestant.Content = string.Format(App.TRANSLATOR.GetTranslation("PageSelectionImages.InfoNbPhotosManquantes"), nbmanquant);
				}
				else if (selectedImages.Count < nbMaxiPhotos)
				{
					int nbrestant = (nbMaxiPhotos - selectedImages.Count);
					lblInfoPhotosNbManquantOuRestant.Content = string.Format(App.TRANSLATOR.GetTranslation("PageSelectionImages.InfoNbPhotosRestantes"), nbrestant);
				}
				else
				{
					lblInfoPhotosNbManquantOuRestant.Content = "";
				}
			}
		}
		#endregion
		#endregion
		#region Events
		/// <summary>
		/// The handler exists from Page_Loaded until pageSelectionImages_Unloaded sets it to null.
		/// </summary>
		bool IMenuHandler.HasSpecificMenuHandler()
		{
			return _menuHandler != null;
		}
		
		MenuHandler IMenuHandler.GetSpecificMenuHandler()
		{
			return _menuHandler;
		}
		/// <summary>
		/// Prepares the Next run on the UI thread: lists every chosen file with the size of the
		/// thumbnail it has, fills the layout inputs from the context and product, then starts
		/// LoadSelectedImages. Run number 0 is used and no add callback is set.
		/// </summary>
		private void ThreadFinalisation()
		{
			UpdatePictureDelegate fa = new UpdatePictureDelegate(UpdateSelectedPicture);
			BackgroundWorkerEndDelegate fb = new BackgroundWorkerEndDelegate(BackgroundWorkerLoadSelectedPicturesEnd);
			bool isT = CommandeAlbumData.TypeCommande == Commande.TypeCommande.Tirage;
			
			BackgroundWorkerData backData = new BackgroundWorkerData("", null, 0, null, fa, fb, isT, null);
			InfoImageFileList ifile_list = new InfoImageFileList();		
			foreach (ImageFilePtr ptr in selectedImages)
			{
				// The second if is the body of the first, so a path already listed is skipped
				// entirely. A pointer with no image loaded is recorded with size 0; otherwise the
				// larger thumbnail side, e.g. 160 for a 160 × 120 thumbnail.
				if (!ifile_list.ContainsKey(ptr.filePath))
				if (ptr.Loaded == false && ptr.ThumbnailLoaded == false)
				{
					ifile_list.Add(ptr.filePath, new InfoImageFile(ptr, 0));
				}
				else
				{
					ifile_list.Add(ptr.filePath, new InfoImageFile(ptr,
						Math.Max(ptr.image.Thumbnail.PixelWidth, ptr.image.Thumbnail.PixelHeight)
						));
				}
			}
			backData.LoadedPicturesDate = ifile_list;
			
			if (CommandeAlbumData.ProduitSelectionne != null)
			{
				// => calcul de la repartition
				int nbTotalImages = 0;
				if (CommandeAlbumData.ModelePages != null
						&& CommandeAlbumData.ModelePages.Count > 0)
				{
					CommandeAlbumData.ModelePages.ForEach(modPag =>
					{
						nbTotalImages += modPag;
					});
				}
				// A new layout is required when the selection changed here or when the existing
				// page list no longer matches; e.g. pages 2, 3, 3 hold 8 photos, so 10 chosen
				// pictures require a new one.
				backData.GenerationNecessaire = ( _modifications == true  // Changement du nb de photos <==> changement de produit
					|| nbTotalImages != selectedImages.Count);
				// calcul de la repartition
				backData.GenerationNbPages = (CommandeAlbumData.NombrePages > 0);   // Une seule fois pour les 2
				//
				backData.RectoVerso = CommandeAlbumData.ProduitSelectionne.RectoVerso;
				// ProduitSelectionne must be an AlbumZenrotix here, or the cast throws.
				// NbPhotosPremierePage stays 0 when no photo goes on the first page.
				backData.PhotoEnPremierePage = ((AlbumZenrotix)CommandeAlbumData.ProduitSelectionne).PhotoEn1erePage;
				if (((AlbumZenrotix)CommandeAlbumData.ProduitSelectionne).PhotoEn1erePage) backData.NbPhotosPremierePage = 1;
				backData.NbPagesMini = CommandeAlbumData.ProduitSelectionne.NombrePagesMini;
				backData.NbPagesMaxi = CommandeAlbumData.ProduitSelectionne.NombrePagesMaxi;
				backData.NbPages = CommandeAlbumData.NombrePages;
				backData.PrefNbPhotosParPage = CommandeAlbumData.NombrePhotosParPage;
				backData.NbMaxPhotosParPage = App.ENVIRONNEMENT.NombreMaximumPhotosParPageModele(CommandeAlbumData.TailleProduit);
				backData.NbPhotos = selectedImages.Count;
				backData.IsTirage = CommandeAlbumData.TypeCommande == Commande.TypeCommande.Tirage;
			}
			else
			{
				backData.GenerationNecessaire = false;
			}

			// currentThread is set so StopUpdateThread waits on this run, and bgwDataSuivant so
			// the end callback can read its result.
			Thread t = new Thread(new ParameterizedThreadStart(LoadSelectedImages));
			currentThread = t;
			bgwDataSuivant = backData;
            t.Start(backData);
            pgbLoadingSelectedPicture.Visibility = Visibility.Visible;
		}
		
		/// <summary>
		/// Prepares the page: picks the folder tree, adapts the layout to the target, creates a
		/// default album order when none is set, restores a previous selection from the context,
		/// binds both lists and builds the menu handler. The two button locks are held until the
		/// end of the using block.
		/// </summary>
		private void Page_Loaded(object sender, RoutedEventArgs e)
		{
			foldersItem.Enabled = true;
			//initialisation des boutons
			using(new DebounceButtonLock(btnSuivant))
			using(new DebounceButtonLock(btnPrecedent))
			{
			//initialisation du bouttons de trie
			btnListViewChangeSort_Update();

			foldersItem.InitDirectoryList(CommandeAlbumData.TypeCommande);
			UpdateInfoNombrePhotos();


			// menu laetral visible ou pas suivant le crypto :
			if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
			{
				imgLogo.Visibility = Visibility.Collapsed;
				Header.Visibility = Visibility.Collapsed;
				rowBandeau.Height = new GridLength(5);
				recBordure.Stroke = Brushes.DarkBlue;
				recBordure.StrokeThickness = 3;
				btnAjouter.Visibility = Visibility.Hidden;
				btnAjouterTous.Visibility = Visibility.Hidden;
				btnSupprimer.Visibility = Visibility.Hidden;
				btnSupprimerTous.Visibility = Visibility.Hidden;
				separateDrid.Visibility = Visibility.Hidden;
				PanelzoneBas.Visibility = Visibility.Hidden;
				rowGrdImagesBas.MaxHeight = 0;
				rowGrdImagesBas.MinHeight = 0;
				PanelzoneBas.MaxHeight = 0;
				lblInfoPhotosNbAffSel.Visibility = Visibility.Hidden;
				zoomControlsKiosk.Visibility = Visibility.Visible;
				zoomControlsNoKiosk.Visibility = Visibility.Hidden;
				stkKioskInfoRight.Visibility = Visibility.Visible;
				foldersItem.SelectFirstMedia();
			}
			else
			{	// Single, etc... Gestion du logo
				App.ExeLogoLoad(imgLogo);
				btnSupprimer.Height = 25;
				btnSupprimerTous.Height = 25;
				btnSelTous.Height = 25;
				btnDeselTous.Height = 25;
				btnAjouterTous.Height = 25;
				btnAjouter.Height = 25;
				btnListViewChangeToListNoKiosk.Height = 25;
				btnListViewChangeToThumbNoKiosk.Height = 25;
				zoomControlsNoKiosk.Visibility = Visibility.Visible;
				zoomControlsKiosk.Visibility = Visibility.Hidden;
				foldersItem.SelectFirstDrive();
			}
			// With no context a default album order is created: first album product, automatic
			// generation, minimum page count, and the backgrounds matching the album's page size.
			if (this.DataContext == null)
			{
				// ici on est en mode borne sûrement! (création du contexte)
				// Creation du contexte de commande (tirage ou album)
				CommandeContext commande = new CommandeContext(Commande.TypeCommande.Album);

				commande.ProduitSelectionne = App.ENVIRONNEMENT.Albums[0];
				commande.GenerationAuto = true;
				// c'est pas masqué à priori même si c'est un choix effectué ... => if
				bool nbP = true;
				if (nbP == true)
				{
					commande.NombrePages = (int)commande.ProduitSelectionne.NombrePagesMini;
				}
				else
				{
					commande.NombrePhotosParPage = 2;
				}
				//
				commande.FondsSelectionnes = new List<FondAlbum>();
				commande.FondsSelectionnes.AddRange(App.ENVIRONNEMENT.Fonds[new System.Windows.Size(((AlbumZenrotix)commande.ProduitSelectionne).LargeurPage, ((AlbumZenrotix)commande.ProduitSelectionne).HauteurPage)]);
				this.CommandeAlbumData = commande;
			}
			else
			{
				// A previous album selection is restored up to NombrePhotosMaxi when a product is
				// set; Facebook pictures are matched again through the album root, the others
				// through their path.
				if (CommandeAlbumData.ImagesSelectionneesWaitingOrNot != null)
				{
					FacebookGraphAPI.FacebookAlbums fbAlbumRoot = App.Current.facebookRoot;
					foreach (ImageFile img in CommandeAlbumData.ImagesSelectionneesWaitingOrNot)
					{
						if (CommandeAlbumData.ProduitSelectionne == null || selectedImages.Count < CommandeAlbumData.NombrePhotosMaxi)
						{
							// restore facebook image lost
							if (fbAlbumRoot != null)
							{
								FacebookGraphAPI.FacebookPhoto fbPhoto = fbAlbumRoot.RetrievePhotoFromFilePath(img.Path);
								if (fbPhoto != null)
								{
									selectedImagesAdd(new ImageFilePtr(fbPhoto, img));
									continue;
								}
							}
							// no restore needed or not a facebook image
							selectedImagesAdd(new ImageFilePtr(MediaUtils.RetrieveMediaFile(img.Path), img));
						}
					}
				}
				else if (CommandeAlbumData.ImagesSelectionneesTirage != null)
				{	// reprise des images sélectionnées en mode tirage !
					FacebookGraphAPI.FacebookAlbums fbAlbumRoot = App.Current.facebookRoot;

					foreach (ImageTirageGroupData tA in CommandeAlbumData.ImagesSelectionneesTirage)
					{ // facebook sauvegardé sur le disque
						if (tA.LstFormats != null && tA.LstFormats.Count > 0)
						{
							// restore facebook image lost
							if (fbAlbumRoot != null)
							{
								FacebookGraphAPI.FacebookPhoto fbPhoto = fbAlbumRoot.RetrievePhotoFromFilePath(tA.Image.Path);
								if (fbPhoto != null)
								{
									selectedImagesAdd(new ImageFilePtr(fbPhoto, tA.Image));
									continue;
								}
							}
							// no restore needed or not a facebook image
							selectedImagesAdd(new ImageFilePtr(MediaUtils.RetrieveMediaFile(tA.Image.Path), tA.Image));
						}
					}
				}
			}
			// The limits are read only after the context exists.
			nbMiniPhotos = CommandeAlbumData.NombrePhotosMini;
			nbMaxiPhotos = CommandeAlbumData.NombrePhotosMaxi;
			
			ObjectDataProvider dataProvider = FindResource("imagesSelectionneesList") as ObjectDataProvider;
			dataProvider.ObjectInstance = selectedImages;
			
			dataProvider = FindResource("imagesList") as ObjectDataProvider;
			dataProvider.ObjectInstance = currentDirImages;
			// Attached here and detached in Clean, so the folder count follows every change to
			// currentDirImages.
			if (currentDirImages != null) currentDirImages.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(currentDirImages_CollectionChanged);
			
			sldTaille.Value = CommandeAlbumData.TailleApercus;
			Translate();
			UpdateInfoNombrePhotos();

			_menuHandler = new MenuHandler();
			_menuHandler.Home = new MenuHandler.MenuItemHandler(HomeHandler);
			_menuHandler.Closing = new MenuHandler.WindowClosingHandler(WindowClosing);
			
			// Restoring the selection above does not count as a change.
			_modifications = false;
			}
		}
		#region btnChangementMedia
		/// <summary>
		/// When the removal prompt starts, the insert screen is delayed until ucRetirerMedia_Close
		/// sees the flag. Otherwise the page is hidden, the insert screen shown, the Bluetooth
		/// folder watcher recreated when enabled, and the detection timer started with the current
		/// time for its timeout.
		/// </summary>
		public void btnChangementMedia_Click(object sender, RoutedEventArgs e)
		{
			_AfficheEcranInsertionMedia = true;
            if (ucRetirerMedia.Start() == true)
            {
				grdInterne.Visibility = Visibility.Collapsed;
				recBordure.Visibility = Visibility.Collapsed;
            }
            else
            {
            _AfficheEcranInsertionMedia = false;
            // bloquer les interactions
            grdInterne.Visibility = Visibility.Collapsed;
			recBordure.Visibility = Visibility.Collapsed;
            ucInsertMedia.Visibility = Visibility.Visible;
            // clean ancien btfolderspy
            if (_BTWatcher != null)
            {
                // An earlier watcher is switched off and its handler removed before a new one
                // replaces it.
                _BTWatcher.EnableRaisingEvents = false;
                _BTWatcher.Created -= new FileSystemEventHandler(BluetoothFolderSpy_Created);
                _BTWatcher = null;
            }
            // creer le bluetooth bt folder spy si configured
            if (TelriTia.Properties.Settings.Default.BLUETOOTH_ON == true)
            {
                string s1 = TelriTia.Properties.Settings.Default.BLUETOOTH_TRANSFER_DIRECTORY;
                try
                {
                    // The transfer folder is created when missing, so the watcher can be built on
                    // it; a failure is logged and leaves no watcher.
                    if (System.IO.Directory.Exists(s1) == false)
                    {
                        System.IO.Directory.CreateDirectory(s1);
                    }
                    FileSystemWatcher watcher = new FileSystemWatcher(TelriTia.Properties.Settings.Default.BLUETOOTH_TRANSFER_DIRECTORY);
                    watcher.Created += new FileSystemEventHandler(BluetoothFolderSpy_Created);
                    watcher.EnableRaisingEvents = true;
                    _BTWatcher = watcher;
                }
                catch (Exception btwe)
                {
                    App.LOGGER.Error("Bluetooth folder (" + s1 + ")", btwe);
                }
            }

			// detecter la presence d'un cle en permanence et proposer de la valider
			_TimerDectectionMedia.Tag = DateTime.Now;
			_TimerDectectionMedia.Start();
            }
		}
		/// <summary>
		/// A file appearing in the Bluetooth folder counts as media detected: the page comes back
		/// and the detection timer stops.
		/// </summary>
		private void DetectionBluetoothSucceed()
		{
            grdInterne.Visibility = Visibility.Visible;
            recBordure.Visibility = Visibility.Visible;
            ucInsertMedia.Visibility = Visibility.Collapsed;
            _TimerDectectionMedia.Stop();
		}
		private void BluetoothFolderSpy_Created(object sender, System.IO.FileSystemEventArgs e)
		{
			// Watcher events arrive on a worker thread, so the UI change is invoked on the
			// dispatcher.
			App.Current.Dispatcher.Invoke(new Action(DetectionBluetoothSucceed), new object[] { });
		}

		/// <summary>
		/// Closes the insert screen, shows the page again and stops detection; used on timeout,
		/// detection and user close.
		/// </summary>
		private void ucInsertMedia_Close(object sender, RoutedEventArgs e)
		{
			ucInsertMedia.Hide();
			// débloquer
			grdInterne.Visibility = Visibility.Visible;
			recBordure.Visibility = Visibility.Visible;
			_TimerDectectionMedia.Stop();
		}
		
		/// <summary>
		/// Each second: closes after the timeout, when a newly inserted removable drive or CD is
		/// ready, or when a new portable device opens. A device that fails to open is logged and
		/// the next one is tried.
		/// </summary>
		private void TimerDectectionMedia_Tick(object sender, EventArgs e)
		{
			if (_TimerDectectionMedia.Tag != null && _TimerDectectionMedia.Tag is DateTime)
			{
				DateTime dtStart = (DateTime) _TimerDectectionMedia.Tag;
				TimeSpan ts = DateTime.Now.Subtract(dtStart);
				if (ts.TotalSeconds > MAX_WAIT_TIME_SECONDS)
				{
					ucInsertMedia_Close(sender, null);
					return;
				}
			}
			
			List<MediaUtils.PBDriveInfo> lstNewMedias = null;
			// CD and Hard Drive
			foreach (MediaUtils.PBDriveInfo d in MediaUtils.GetNewMediaAmovible(ref m_prevMedias, ref lstNewMedias, false, false))
			{
				if (d.IsReady == true)
				{	// Le Média a ete inséré!!!!
					ucInsertMedia_Close(null, null);
					return;
				}
			}
			foreach (string lstr in WPDutils.GetNewDevices(ref m_prevWPDdevices, lstNewMedias, false))
			{	// 1 seul device possible à la fois (efface sans detecter) !
				try
				{
					WPDutils.OpenDevice(lstr);
					ucInsertMedia_Close(null, null);
				}
				catch (Exception ep)
				{
                    App.SendExceptionToWebServiceLog(ep);
					if (App.LOGGER.IsErrorEnabled)
					{
						App.LOGGER.Error(" TimerDetectionMedia_Tick : Exception ! ", ep);
					}
					continue;
				}
				break;
			}
		}
		#endregion
		#region Event Handlers
		private void currentDirImages_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
		{
			UpdateInfoNombrePhotosRepertoireCourant();
		}
		
		/// <summary>
		/// Adds the rows selected in lstView in order until the maximum is reached. Example:
		/// maximum 40, 39 chosen, three rows selected: the first is added and the loop stops at the
		/// second.
		/// </summary>
		private void btnAjouter_Click(object sender, RoutedEventArgs e)
		{
			foreach (ImageFilePtr info in lstView.SelectedItems)
			{
				if (selectedImages == null)
				{
					selectedImages = new ImageFilePtrList();
					ObjectDataProvider dataprovider = FindResource("imagesSelectionneesList") as ObjectDataProvider;
					dataprovider.ObjectInstance = selectedImages;
				}
				if (!selectedImages.Contains(info.filePath))
				{
					if (selectedImages.Count >= NombrePhotosMaximum)
					{
						break;
					}
					if (App.MODE != ParamHelper.ApplicationTarget.BORNE)
					{
						info.ImageSelectionnable = false;
					}
					selectedImagesAdd(info);
					
					_modifications = true;
				}
			}
			UpdateInfoNombrePhotos();
			if (App.MODE != ParamHelper.ApplicationTarget.BORNE)
			{
				lstView.UnselectAll();
			}
		}
		
		/// <summary>
		/// Adds every displayed row in display order, skipping chosen paths and stopping at the
		/// maximum. When selectedImages is null it is created and the first row is added without
		/// these checks.
		/// </summary>
		private void btnAjouterTous_Click(object sender, RoutedEventArgs e)
		{
			foreach (ImageFilePtr info in lstView.Items)
			{
				if (selectedImages == null)
				{
					selectedImages = new ImageFilePtrList();
					ObjectDataProvider dataprovider = FindResource("imagesSelectionneesList") as ObjectDataProvider;
					dataprovider.ObjectInstance = selectedImages;
				}
				else
				{	
					if (selectedImages.Contains(info.filePath))
					{	
						continue;
					}
					if (selectedImages.Count >= NombrePhotosMaximum)
					{
						break;
					}
				}
				if (App.MODE != ParamHelper.ApplicationTarget.BORNE)
				{
					info.ImageSelectionnable = false;
				}
				selectedImagesAdd(info);
				
				_modifications = true;
			}
			UpdateInfoNombrePhotos();
			if (App.MODE != ParamHelper.ApplicationTarget.BORNE)
			{
				lstView.UnselectAll();
			}
		}
		
		/// <summary>
		/// Builds a new list with the pictures not selected in lstView2 and rebinds it, instead of
		/// removing in place. Removed pictures from other folders are disposed; those still in the
		/// current folder become selectable again.
		/// </summary>
		private void btnSupprimer_Click(object sender, RoutedEventArgs e)
		{
			if (selectedImages == null)
				return;
			ImageFilePtrList ifpll = new ImageFilePtrList();
			foreach (ImageFilePtr imgsel in selectedImages)
			{
				if (!lstView2.SelectedItems.Contains(imgsel))
				{
					ifpll.Add(imgsel);
				}
			}
			foreach (ImageFilePtr info in lstView2.SelectedItems)
			{
				if (!currentDirImages.Contains(info))
				{
					info.Dispose();	// free now not wait Garbage Collector
				}
				else
				{
					info.ImageSelectionnable = true;
				}
			}
			selectedImages = ifpll;
			ObjectDataProvider dataprovider = FindResource("imagesSelectionneesList") as ObjectDataProvider;
			dataprovider.ObjectInstance = selectedImages;
			_modifications = true;
			UpdateInfoNombrePhotos();
		}

		/// <summary>
		/// Same handling for every chosen picture, then the list is emptied in place.
		/// </summary>
		private void btnSupprimerTous_Click(object sender, RoutedEventArgs e)
		{
			if (selectedImages == null)
				return;
			foreach (ImageFilePtr info in selectedImages)
			{
				if (!currentDirImages.Contains(info))
				{
					info.Dispose();	// free now not wait Garbage Collector
				}
				else
				{
					info.ImageSelectionnable = true;
				}
			}
			selectedImages.Clear();
			_modifications = true;
			UpdateInfoNombrePhotos();
		}
		
		/// <summary>
		/// Opens the full-screen viewer on the current folder, starting at the last row selected in
		/// lstView or at 0. The viewer is created once, sized to its grid by bindings, and given
		/// both lists on every open because closing clears them.
		/// </summary>
		private void btnVisuFull_Click(object sender, RoutedEventArgs e)
		{
			if (currentDirImages.Count == 0)
			{
				return;
			}
			if (_ucVisuFullscreen == null)
			{
				_ucVisuFullscreen = new UserControlVisuFullscreen();
				_ucVisuFullscreen.ImageFileListe = currentDirImages;
				_ucVisuFullscreen.ImageSelectionnees = selectedImages;
				_ucVisuFullscreen.NombrePhotosMaximum = NombrePhotosMaximum;
				_ucVisuFullscreen.ModifySelection += new RoutedEventHandler(ucVisuFull_ModifySelection);
				_ucVisuFullscreen.Close += new RoutedEventHandler(ucVisuFull_Close);
				grdVisuFullscreen.Children.Add(_ucVisuFullscreen);
				Binding b = new Binding("ActualWidth");
				b.Source = grdVisuFullscreen;
				b.Mode = BindingMode.OneWay;
				BindingOperations.SetBinding(_ucVisuFullscreen, FrameworkElement.WidthProperty, b);
				b = new Binding("ActualHeight");
				b.Source = grdVisuFullscreen;
				b.Mode = BindingMode.OneWay;
				BindingOperations.SetBinding(_ucVisuFullscreen, FrameworkElement.HeightProperty, b);
			}
			int indxdep = 0;
			if (lstView.SelectedItems.Count > 0)
			{
				indxdep = Math.Max(lstView.Items.IndexOf(lstView.SelectedItems[lstView.SelectedItems.Count - 1]), 0);
			}
			_ucVisuFullscreen.ImageFileListe = currentDirImages;
			_ucVisuFullscreen.ImageSelectionnees = selectedImages;
			_ucVisuFullscreen.CurrentIndex = indxdep;
			grdInterne.Visibility = Visibility.Collapsed;
			recBordure.Visibility = Visibility.Collapsed;
			grdVisuFullscreen.Visibility = Visibility.Visible;
			grdVisuFullscreen.IsEnabled = true;
		}
		
		/// <summary>
		/// Applies an add or remove made in the full-screen viewer. Adds are refused for a chosen
		/// path or at the maximum; in kiosk mode the lstView selection is also updated.
		/// </summary>
		private void ucVisuFull_ModifySelection(object sender, RoutedEventArgs e)
		{
			AddRemoveImageSelectionEventArgs eventArgs = e as AddRemoveImageSelectionEventArgs;
			switch (eventArgs.Operation)
			{
				case AddRemoveImageSelectionEventArgs.OperationType.Add:
					if (selectedImages.Contains(eventArgs.Image.filePath))
					{
						return;
					}
					if (selectedImages.Count >= NombrePhotosMaximum)
					{
						return;
					}
					ImageFilePtr img = eventArgs.Image;
					if (img == null)
					{
						return;
					}
					if (App.MODE != ParamHelper.ApplicationTarget.BORNE)
					{
						img.ImageSelectionnable = false;
					}
					selectedImagesAdd(img);
					if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
					{
						// selection là ssi possibilité d'ajout
						foreach (ImageFilePtr iapg in selectedImages)
						{
							if (!lstView.SelectedItems.Contains(iapg)
									&& selectedImages.Count < NombrePhotosMaximum)
							{
								lstView.SelectedItems.Add(iapg);
							}
						}
					}
					
					_modifications = true;
					UpdateInfoNombrePhotos();
					break;
				#region operation=remove
				
				// Outside kiosk the pointer found in the selection is made selectable again; in
				// kiosk the viewer's own pointer is, and the row is deselected in lstView.
				case AddRemoveImageSelectionEventArgs.OperationType.Remove:
					ImageFilePtr eim;
					if (App.MODE != ParamHelper.ApplicationTarget.BORNE)
					{
						eim = selectedImages.Find(eventArgs.Image.filePath);
						if (eim == null)
						{
							return;
						}
						selectedImagesRemove(eim);
						eim.ImageSelectionnable = true;
						
						_modifications = true;
						UpdateInfoNombrePhotos();
					}
					else
					{
						eim = selectedImages.Find(eventArgs.Image.filePath);
						if (eim == null)
						{
							return;
						}
						selectedImagesRemove(eim);
						eventArgs.Image.ImageSelectionnable = true;
						
						lstView.SelectedItems.Remove(eim);
						
						_modifications = true;
						UpdateInfoNombrePhotos();
					}
					break;
			}
			#endregion
		}
		
		/// <summary>
		/// The viewer is kept for the next open; only its lists and contents are cleared.
		/// </summary>
		private void ucVisuFull_Close(object sender, RoutedEventArgs e)
		{
			grdVisuFullscreen.Visibility = Visibility.Collapsed;
			_ucVisuFullscreen.ImageFileListe = null;
			_ucVisuFullscreen.ImageSelectionnees = null;
			_ucVisuFullscreen.Clear();
			grdInterne.Visibility = Visibility.Visible;
			recBordure.Visibility = Visibility.Visible;
		}
		
		private void btnSelTous_Click(object sender, RoutedEventArgs e)
		{
			lstView.SelectAll();
			// selecteur lui même auto ajoute après le tout sélectionné en mode born!! (premier collectionChanged deja en place!)
			if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
			{
				btnAjouterTous_Click(sender, e);
			}
		}
		
		/// <summary>
		/// In kiosk mode only the pictures of the current folder leave the selection; pictures
		/// chosen in other folders stay.
		/// </summary>
		private void btnDeselTous_Click(object sender, RoutedEventArgs e)
		{
			lstView.UnselectAll();
			// selecteur lui même auto ajoute après le tout sélectionné en mode born!! (premier collectionChanged deja en place!)
			if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
			{
				foreach (ImageFilePtr info in lstView.Items)
				{
					ImageFilePtr del = selectedImages.Find(info.filePath);
					if (del != null)
					{
						selectedImagesRemove(del);
					}
				}
			}
		}
		
		/// <summary>
		/// Same teardown as going home, then the previous step is raised.
		/// </summary>
		private void btnPrecedent_Click(object sender, RoutedEventArgs e)
		{
			StopUpdateThread();
			localRetrieveThreadStop();
			Clean();
			this.RaiseEvent(new RoutedEventArgs(ProcessController.AbstractProcessController.PreviousStepEvent));
		}
		
		/// <summary>
		/// The minimum check applies only when a product is set, since the second if is the body of
		/// the first. It proceeds when no print size is selected, when the context already holds
		/// print pictures, or when something is chosen; the page stays disabled until the end
		/// callback re-enables it or moves on.
		/// </summary>
		private void btnSuivant_Click(object sender, RoutedEventArgs e)
		{
			if (CommandeAlbumData.ProduitSelectionne != null)
			if (lblInfoPhotosNbManquantOuRestant.Visibility == Visibility.Visible
				&& selectedImages.Count < nbMiniPhotos)
			{
				AnimateTexteImageManquante();
				return;
			}
			if (CommandeAlbumData.TirageSelectionne == null
					|| ((CommandeAlbumData.ImagesSelectionneesTirage != null
						&& CommandeAlbumData.ImagesSelectionneesTirage.Count != 0)
					|| selectedImages.Count != 0))
			{
				StopUpdateThread();
				localRetrieveThreadStop();
				pgbLoading.Visibility = Visibility.Collapsed;
				this.IsEnabled = false;
				ThreadFinalisation();
			}
		}
		
		private void foldersItem_SelectedPathChanged(object sender, RoutedEventArgs e)
		{
			StartUpdateThread(null);
		}

		/// <summary>
		/// Starts a folder run for the selected path. When it is the folder already shown, its
		/// loaded pictures go in LoadedPicturesDate so unchanged files are skipped; a new folder
		/// clears the list first. The run number is one more than the last, e.g. 4 becomes 5, so
		/// callbacks tagged 4 are dropped.
		/// </summary>
		private void StartUpdateThread(InfoImageIdList lstView2ToUpdate)
		{
			System.GC.Collect();
			
			string vpath = foldersItem.SelectedPath;
			object drvInfo = foldersItem.SelectedDriveInfo;
			AddPictureDelegate addDelegate = new AddPictureDelegate(AddPicture);
			UpdatePictureDelegate updDelegate = new UpdatePictureDelegate(UpdatePicture);
			BackgroundWorkerEndDelegate endDelegate = new BackgroundWorkerEndDelegate(BackgroundWorkerEnd);
			bool isT = CommandeAlbumData.TypeCommande == Commande.TypeCommande.Tirage;

			StopUpdateThread();
			// The path is read before waiting for the old run; if it differs afterwards no run is
			// started.
			if (vpath != foldersItem.SelectedPath)
			{
				return;
			}
			InfoImageFileList lstifile = new InfoImageFileList();
			if (currentDirImages != null)
			{
				if (currentSelectedDir != null
					&& bgwData != null
					&& bgwData.SelectedPath == currentSelectedDir)
				{ // Ajout des images chargées précédement (mise à jour des vignettes des vins précédent dans la liste) dans la liste des images à charger
					// Sorting first also restores the selected state of every row.
					currentDirImagesSort();	//trier currentDirImages
					foreach (ImageFilePtr ptr in currentDirImages)
					{
						if (ptr.Loaded == false)
						{
							lstifile.Add(ptr.filePath, new InfoImageFile(ptr, 0));
						}
						else
						{
							lstifile.Add(ptr.filePath, new InfoImageFile(ptr,
								Math.Max(ptr.image.Thumbnail.PixelWidth, ptr.image.Thumbnail.PixelHeight)
								));
						}
					}
				}
				if (currentSelectedDir != vpath)
				{
					currentSelectedDir = vpath;
					ClearCurrentDirImages();
					currentDirImages.Clear();
				}
			}

			int threadNum = bgwData == null ? 0 : bgwData.ThreadNum + 1;
			BackgroundWorkerData data = new BackgroundWorkerData(vpath, drvInfo, threadNum, addDelegate,
				updDelegate, endDelegate, isT, lstView2ToUpdate);
			data.LoadedPicturesDate = lstifile;
			Thread t = new Thread(new ParameterizedThreadStart(RefreshImagesList));
			currentThread = t;
			try
			{
				pgbLoading.Visibility = Visibility.Visible;
				t.Start(data);
			}
			catch
			{
				// If the thread cannot start, the progress bar is handled through the end callback
				// and the error rethrown; bgwData is only replaced after a successful start.
				BackgroundWorkerEnd(threadNum);
				throw;
			}
			bgwData = data;
			System.GC.Collect();
		}

		/// <summary>
		/// Outside kiosk only the counts change. In kiosk the lstView selection is the source: each
		/// selected row is added to the chosen pictures, or deselected when the maximum is reached,
		/// and each unselected row is removed from them.
		/// </summary>
		private void lstView_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (m_bSelectionChangedDisabled)
			{
				return;
			}
			UpdateInfoNombrePhotosRepertoireCourant();
			if (App.MODE != ParamHelper.ApplicationTarget.BORNE)
			{
				return;
			}
			// Removing rows from SelectedItems below raises this event again; the flag makes those
			// nested calls return at once.
			m_bSelectionChangedDisabled = true;
			try
			{
				ImageFilePtr pp;
				foreach (ImageFilePtr info in lstView.Items)
				{
					
					if (lstView.SelectedItems.Contains(info))
					{
						if (selectedImages == null)
						{
							selectedImages = new ImageFilePtrList();
							ObjectDataProvider dataprovider = FindResource("imagesSelectionneesList") as ObjectDataProvider;
							dataprovider.ObjectInstance = selectedImages;
						}
						if (!selectedImages.Contains(info.filePath))
						{
							if (selectedImages.Count < NombrePhotosMaximum)
							{
								selectedImagesAdd(info);
							}
							else
							{
								lstView.SelectedItems.Remove(info);
							}
						}
					}
					else if ((pp = selectedImages.Find(info.filePath)) != null)
					{
						selectedImagesRemove(pp);
					}
				}
			}
			finally
			{
				m_bSelectionChangedDisabled = false;
			}
			_modifications = true;
			UpdateInfoNombrePhotos();
		}
		
		/// <summary>
		/// Switches between list and thumbnail view and reloads the folder, since list view loads
		/// no bitmaps. When going to thumbnails, chosen pictures outside the folder without any
		/// image loaded are passed for loading too.
		/// </summary>
		private void btnListViewChange_Click(object sender, RoutedEventArgs e)
		{
			App.Current.ImageList_ShowDetailView = !App.Current.ImageList_ShowDetailView;
			listViewUpdate();

			// load selected images (if needed)
			InfoImageIdList selWithInfo = null;
			if (!App.Current.ImageList_ShowDetailView && selectedImages != null)
			{
				selWithInfo = new InfoImageIdList();
				foreach (ImageFilePtr ip in selectedImages)
                {
					if (!ip.ThumbnailLoaded && !ip.Loaded && !currentDirImages.Contains(ip.filePath))
					{
						selWithInfo.Add(ip);
					}
				}
			}
			StartUpdateThread(selWithInfo);
		}

        /// <summary>
        /// Sets the button, slider and item template of both list views to the current view mode.
        /// </summary>
        private void listViewUpdate()
        {
            // update list views to match current user config
            if (App.Current.ImageList_ShowDetailView)
            {
                btnListViewChangeToListKiosk.Visibility = btnListViewChangeToListNoKiosk.Visibility = Visibility.Hidden;
                btnListViewChangeToThumbKiosk.Visibility = btnListViewChangeToThumbNoKiosk.Visibility = Visibility.Visible;
                sldTaille.Visibility = Visibility.Hidden;
				sldTailleList.Visibility = Visibility.Visible;
                DataTemplate datTplSingle = FindResource("imageFileUriToListTemplate") as DataTemplate;
                lstView.ItemTemplate = datTplSingle;
                lstView2.ItemTemplate = datTplSingle;
            }
            else
            {
                btnListViewChangeToListKiosk.Visibility = btnListViewChangeToListNoKiosk.Visibility = Visibility.Visible;
                btnListViewChangeToThumbKiosk.Visibility = btnListViewChangeToThumbNoKiosk.Visibility = Visibility.Hidden;
                sldTaille.Visibility = Visibility.Visible;
				sldTailleList.Visibility = Visibility.Hidden;
                DataTemplate datTplSingle = FindResource("imageFileUriToThumbnailTemplate") as DataTemplate;
                lstView.ItemTemplate = datTplSingle;
                lstView2.ItemTemplate = datTplSingle;
            }

		}
		
		void IUCFacebookButton.OnFacebookCancel()
		{
            DebounceButton.ClickRestart();
			
			foldersItem.IsEnabled = false;
			foldersItem.IsEnabled = true;
		}
		
		void IUCFacebookButton.OnFacebookStart()
		{
            DebounceButton.ClickRestart();
		}
		
		void IUCFacebookButton.OnFacebookImportOk(FacebookGraphAPI.FacebookGraph graph, FacebookGraphAPI.FacebookAlbums albums)
		{
			// The imported albums go to the folder tree.
			foldersItem.facebookLoad(graph, albums);
            DebounceButton.ClickRestart();
			
			foldersItem.IsEnabled = false;
			foldersItem.IsEnabled = true;
		}
		
		System.Windows.Controls.Page IUCFacebookButton.FacebookCallingPage()
		{
			return this;
		}
		
		/// <summary>
		/// Tears the page down: workers are stopped before Clean so no callback refills the lists,
		/// then watcher, timers, menu handler and viewer are detached and every run reference
		/// dropped.
		/// </summary>
		private void pageSelectionImages_Unloaded(object sender, RoutedEventArgs e)
        {
			StopUpdateThread();
			localRetrieveThreadStop();
            if (_BTWatcher != null)
            {	// clean ancien btfolderspy
                _BTWatcher.EnableRaisingEvents = false;
                _BTWatcher.Created -= new FileSystemEventHandler(BluetoothFolderSpy_Created);
                _BTWatcher = null;
            }
			
			if (btnFacebook != null)
			{
				btnFacebook.Interface = null;
			}
			Clean();
			
			ucInsertMedia.Interface = null;
			ucInsertMedia.Close -= new RoutedEventHandler(ucInsertMedia_Close);

			if (_TimerDectectionMedia != null)
			{
				_TimerDectectionMedia.Tick -= new EventHandler(TimerDectectionMedia_Tick);
				_TimerDectectionMedia = null;
			}
			if (_TimerWPDretry != null)
			{
				_TimerWPDretry.Tick -= new EventHandler(TimerWPDretry_Tick);
				_TimerWPDretry = null;
			}

			if (_menuHandler != null)
			{
				_menuHandler.Home = null;
				_menuHandler.Closing = null;
				_menuHandler = null;
			}
			if (_ucVisuFullscreen != null)
			{
				BindingOperations.ClearAllBindings(_ucVisuFullscreen);
				_ucVisuFullscreen.ModifySelection -= new RoutedEventHandler(ucVisuFull_ModifySelection);
				_ucVisuFullscreen.Close -= new RoutedEventHandler(ucVisuFull_Close);
				grdVisuFullscreen.Children.Remove(_ucVisuFullscreen);	
				_ucVisuFullscreen = null;
			}
			bgwData = null;
			bgwDataSuivant = null;
			currentThread = null;

			//Destruction de récursivité pour faire l'utilisable WeakEvent
			Zenrotix.TelriTia.Tools.WpfUtil.WPFclean(this);
		}
		
		/// <summary>
		/// Re-sorts the folder list and then sets each row's selected state from selectedImages,
		/// since sorting can leave the selected rows out of step with the selection; the flag keeps
		/// lstView_SelectionChanged from treating this as user input.
		/// </summary>
		private void btnListViewChangeSort_Sort()
		{
			if (currentDirImages == null)
			{
				return;
			}
			m_bSelectionChangedDisabled = true;
			try
			{
				currentDirImages.Sort(sortComparer);
				if (App.MODE == ParamHelper.ApplicationTarget.BORNE || selectedImages != null)
				{
					if (selectedImages == null)
					{
						selectedImages = new ImageFilePtrList();
						ObjectDataProvider dataprovider = FindResource("imagesSelectionneesList") as ObjectDataProvider;
						dataprovider.ObjectInstance = selectedImages;
					}
					foreach (ImageFilePtr info in lstView.Items)
					{
						ListViewItem item = (ListViewItem)lstView.ItemContainerGenerator.ContainerFromItem(info);
						item.IsSelected = selectedImages.Contains(info.filePath);
					}
				}
			}
			finally
			{
				m_bSelectionChangedDisabled = false;
			}
			UpdateInfoNombrePhotos();
		}

		/// <summary>
		/// Same resync as btnListViewChangeSort_Sort but without the null check or count refresh;
		/// callers check currentDirImages first.
		/// </summary>
		private void currentDirImagesSort()
		{
			m_bSelectionChangedDisabled = true;
			try
			{
				currentDirImages.Sort(sortComparer);
				if (App.MODE == ParamHelper.ApplicationTarget.BORNE || selectedImages != null)
				{
					if (selectedImages == null)
					{
						selectedImages = new ImageFilePtrList();
						ObjectDataProvider dataprovider = FindResource("imagesSelectionneesList") as ObjectDataProvider;
						dataprovider.ObjectInstance = selectedImages;
					}
					foreach (ImageFilePtr info in lstView.Items)
					{
						ListViewItem item = (ListViewItem)lstView.ItemContainerGenerator.ContainerFromItem(info);
						item.IsSelected = selectedImages.Contains(info.filePath);
					}
				}
			}
			finally
			{
				m_bSelectionChangedDisabled = false;
			}
		}

		/// <summary>
		/// IsDefault marks the button of the active sort field.
		/// </summary>
		private void btnListViewChangeSort_Update()
		{
			switch (sortMode)
			{
				case InfoImageSort.Mode.ByNameAsc:
				case InfoImageSort.Mode.ByNameDesc:
					btnTriParDate.IsDefault = false;
					btnTriParNom.IsDefault = true;
					break;
				case InfoImageSort.Mode.ByDateAsc:
				case InfoImageSort.Mode.ByDateDesc:
					btnTriParDate.IsDefault = true;
					btnTriParNom.IsDefault = false;
					break;
			}
		}

		/// <summary>
		/// A new comparer for each access, so it follows the current sortMode.
		/// </summary>
		private IComparer<InfoImageId> sortComparer
		{
			get
			{
				return new InfoImageSort(sortMode);
			}
		}

		/// <summary>
		/// Flips the date order, or starts with ascending date from a name sort: ByDateDesc gives
		/// ByDateAsc, ByDateAsc gives ByDateDesc, ByNameAsc gives ByDateAsc.
		/// </summary>
		private void btnTriParDate_Click(object sender, RoutedEventArgs e)
		{
			sortMode = (sortMode == InfoImageSort.Mode.ByDateAsc) ?
				InfoImageSort.Mode.ByDateDesc : InfoImageSort.Mode.ByDateAsc;
			btnListViewChangeSort_Update();
			btnListViewChangeSort_Sort();
		}

		private void btnTriParNom_Click(object sender, RoutedEventArgs e)
		{
			sortMode = (sortMode == InfoImageSort.Mode.ByNameAsc) ?
				InfoImageSort.Mode.ByNameDesc : InfoImageSort.Mode.ByNameAsc;
			btnListViewChangeSort_Update();
			btnListViewChangeSort_Sort();
		}
		
		#region View: Local Retrieve List (local async ensure big file selected)
		/// <summary>
		/// Selection changes go through these two methods so pictures that need a local copy are
		/// queued or unqueued along with the selection.
		/// </summary>
		private void selectedImagesAdd(ImageFilePtr selImg)
		{
			if (selImg.localRetrieveRequired)
			{
				localRetrieveImageAdd(selImg);
			}
			selectedImages.Add(selImg);
		}
		
		private void selectedImagesRemove(ImageFilePtr selImg)
		{
			if (selImg.localRetrieveRequired)
			{
				localRetrieveImageRemove(selImg);
			}
			selectedImages.Remove(selImg);
		}
		
		/// <summary>
		/// Queues a picture for a local copy once per path, shows the progress and starts the
		/// worker when none is running.
		/// </summary>
		private void localRetrieveImageAdd(ImageFilePtr selImg)
		{
			int ilc = 0;
			lock (m_localRetrieveList)
			{
				if (m_localRetrieveList.Contains(selImg.filePath))
				{
					// already done
					return;
				}
				m_localRetrieveList.Add(selImg);
				ilc = m_localRetrieveList.Count;
			}
			localRetrieveProgress(ilc);
			localRetrieveThreadStart();
		}
		
		/// <summary>
		/// Takes a picture off the queue if present; one already being copied is not affected.
		/// </summary>
		private void localRetrieveImageRemove(ImageFilePtr selImg)
		{
			// not mandatory, but save ressource
			ImageFilePtr selImgInList;
			lock (m_localRetrieveList)
			{
				selImgInList = m_localRetrieveList.Find(selImg.filePath);
				if (selImgInList == null)
				{
					return;
				}
				m_localRetrieveList.Remove(selImg);
			}
		}
		
		/// <summary>
		/// The worker reference is read and written under the queue lock; a thread that is not in
		/// the Stopped state is left to drain the queue.
		/// </summary>
		private void localRetrieveThreadStart()
		{
			Thread lrt;
			lock (m_localRetrieveList)
			{
				lrt = m_localRetrieveThread;
			}
			if (lrt != null && lrt.ThreadState != System.Threading.ThreadState.Stopped)
			{
				return;
			}
			lrt = new Thread(new ParameterizedThreadStart(localRetrieveTask));
			lock (m_localRetrieveList)
			{
				m_localRetrieveThread = lrt;
			}
			lrt.Start(lrt);
		}
		
		/// <summary>
		/// Replaces the queue with an empty one and clears the ignore list and worker reference
		/// under the lock; the worker sees the null reference and exits. It waits up to 50 × 100 ms
		/// for it, then hides the progress.
		/// </summary>
		private void localRetrieveThreadStop()
		{
			try
			{
				Thread lrt;
				int i;
				lock (m_localRetrieveList)
				{
					lrt = m_localRetrieveThread;
					m_localRetrieveList = new ImageFilePtrList();
					m_localRetrieveIgnoreList = null;
					m_localRetrieveThread = null;
				}
				if (lrt == null)
				{
					localRetrieveProgress(0);
					return;
				}
				for (i=0; lrt.ThreadState != System.Threading.ThreadState.Stopped && i < 50; i++)
				{
					System.Threading.Thread.Sleep(100);
				}
				localRetrieveProgress(0);
			}
			catch (Exception e)
			{
                App.SendExceptionToWebServiceLog(e);
			}
		}
		
		/// <summary>
		/// Zero hides the bar and, in kiosk mode, shows the change-media button again. Otherwise
		/// the percentage is done / (remaining + done): 3 done and 9 remaining gives 100 / 12 × 3 =
		/// 25.
		/// </summary>
		private void localRetrieveProgress(int lg)
		{
			if (lg <= 0)
			{
				pgbLocalRetrieving.Visibility = Visibility.Hidden;
				if (App.MODE == ParamHelper.ApplicationTarget.BORNE)
				{
					btnChangementMedia.Visibility = Visibility.Visible;
				}
			}
			else
			{
				// After a stop has cleared the worker reference, late progress calls leave the bar
				// as it is.
				if (m_localRetrieveThread == null)
				{	// finishing: security lock
					return;
				}
				double vl = ((double)100) / (lg + m_localRetrieveDoneCount) * m_localRetrieveDoneCount;
				btnChangementMedia.Visibility = Visibility.Collapsed;
				pgbLocalRetrieving.Visibility = Visibility.Visible;
				pgbLocalRetrieving.Value = vl;
			}
		}
		
		/// <summary>
		/// Takes the head of the queue under the lock, makes the local copy and loads a thumbnail,
		/// then reports progress. It ends when the queue is empty or when localRetrieveThreadStop
		/// has cleared the worker reference.
		/// </summary>
		private void localRetrieveTask(object env)
		{
			m_localRetrieveDoneCount = 0;
			while (true)
			{
				int lg = 0;
				ImageFilePtr selImgInList;
				lock (m_localRetrieveList)
				{
					// When the queue is empty the reference is cleared, so a later add starts a
					// new worker.
					if ((lg = m_localRetrieveList.Count) <= 0)
					{
						m_localRetrieveIgnoreList = null;
						if (m_localRetrieveThread == null)
						{	// already done: no longer use this thread
							return;
						}
						m_localRetrieveThread = null;
						break;
					}
					selImgInList = m_localRetrieveList[0];
					m_localRetrieveList.RemoveAt(0);
					lg--;
					++m_localRetrieveDoneCount;
					if (m_localRetrieveThread == null)
					{	// already done: no longer use this thread
						break;
					}
				}

				if (selImgInList != null)
				{
					try
					{
						string finalFilepath;
						BitmapFrame imgfull;
						BitmapFrame imgthumb;
						DateTime dtMetadata;
						int pixw;
						int pixh;
						if (selImgInList.localRetrieveNow() == true && selImgInList.LoadThumb(out finalFilepath, out imgfull, out dtMetadata, out imgthumb, out pixw, out pixh
							, ImageFile.THUMB_WIDTH, true)
								)
						{
							// Run number -1 lets UpdatePicture accept the call whatever folder run
							// is current.
							Dispatcher.Invoke(DispatcherPriority.Background,
								new UpdatePictureDelegate(UpdatePicture), selImgInList, finalFilepath, UpdatePictureAction.Update,
								-1, imgfull, dtMetadata, imgthumb, pixw, pixh);
						}
					}
					catch (Exception ex)
					{
						// A disposed picture, one with no image, was dropped meanwhile; the error
						// is only logged.
						if (selImgInList.image == null)
						{
							App.LOGGER.Debug("PageSelectionImages.localRetrieveTask : exception ! (image=null/disposed) ", ex);
						}
						else
						{
							App.LOGGER.Debug("PageSelectionImages.localRetrieveTask : exception ! ", ex);
							Dispatcher.Invoke(DispatcherPriority.Background,
								new LocalRetrieveErrorDelegate(localRetrieveError), selImgInList, ex);
						}
					}
				}
				// The progress after the last item has zero remaining, which hides the bar.
				Dispatcher.Invoke(DispatcherPriority.Background,
					new LocalRetrieveProgressDelegate(localRetrieveProgress), lg);
			}
		}
		
		/// <summary>
		/// Runs on the UI thread while the worker waits. OK queues the picture again, and the
		/// waiting worker takes it; Cancel adds its drive to the ignore list. A picture on an
		/// ignored drive, or one the user cancelled, is removed from the selection.
		/// </summary>
		private void localRetrieveError(ImageFilePtr img, Exception ex)
		{
			MediaUtils.PBDriveInfo selDrv = img.Drive;
			bool done = false;
			
			lock (m_localRetrieveList)
			{
				if (m_localRetrieveIgnoreList != null
						&& m_localRetrieveIgnoreList.Contains(selDrv))
				{
					done = true;
				}
			}
			if (!done)
			{
				string strMsgWpdError = App.TRANSLATOR.GetTranslation("PageSelectionImages.ImageLocalRetrieveFailed");
				if (strMsgWpdError == null)
				{
					strMsgWpdError = "Please re-insert your key/media{0}, selected images on this media are not yet loaded !\n\nError details:\n{1}";
				}
				string strmdl = "";
				if (selDrv != null)
				{
					strmdl = " " + selDrv.Label;
				}
				MessageBoxResult res = MessageBox.Show(App.Current.MainWindow, String.Format(strMsgWpdError, strmdl, ex.Message),
					Title, MessageBoxButton.OKCancel, MessageBoxImage.Hand);
				if (res == MessageBoxResult.OK)
				{
					localRetrieveImageAdd(img);
					return;
				}
				else
				{
					lock (m_localRetrieveList)
					{
						if (m_localRetrieveIgnoreList == null)
						{
							m_localRetrieveIgnoreList = new List<MediaUtils.PBDriveInfo>();
						}
						m_localRetrieveIgnoreList.Add(selDrv);
					}
				}
			}

			selectedImagesRemove(img);
			_modifications = true;
			UpdateInfoNombrePhotos();
		}

		#endregion
		//
		#region Zoom Control
		private void zoomDec_Click(object sender, RoutedEventArgs e)
		{
            if (App.Current.ImageList_ShowDetailView)
            {
				sldTailleList.Value -= sldTailleList.LargeChange;
            }
            else
            {
				sldTaille.Value -= sldTaille.LargeChange;
            }
		}
		private void zoomInc_Click(object sender, RoutedEventArgs e)
		{
			if (App.Current.ImageList_ShowDetailView)
			{
				sldTailleList.Value += sldTailleList.LargeChange;
			}
			else
			{
				sldTaille.Value += sldTaille.LargeChange;
			}
		}
		#endregion
        #region recursivity / sub folders search
        /// <summary>
        /// Setting a different value restarts the folder run with the new walk; the setting itself
        /// is not written back.
        /// </summary>
        public bool IsRecursiveDisplay
        {
            get
            {
                if (!m_IsRecursiveDisplay.HasValue)
                {
                    m_IsRecursiveDisplay = Properties.Settings.Default.IMAGE_RECURSIVE_DISPLAY;
                }
                return m_IsRecursiveDisplay.Value;
            }
            set
            {
                if (IsRecursiveDisplay == value)
                {
                    return;
                }
                m_IsRecursiveDisplay = value;
                StartUpdateThread(null);
            }
        }
        #endregion
        /// <summary>
        /// When the removal prompt closes as part of a media change, the insert screen opens and
        /// detection starts with a fresh timestamp; otherwise the page is shown again.
        /// </summary>
        private void ucRetirerMedia_Close(object sender, RoutedEventArgs e)
        {
			if (_AfficheEcranInsertionMedia == false)
			{
				grdInterne.Visibility = Visibility.Visible;
				recBordure.Visibility = Visibility.Visible;
			}
			if (_AfficheEcranInsertionMedia == true)
			{
				ucRetirerMedia.Visibility = Visibility.Collapsed;
				grdInterne.Visibility = Visibility.Collapsed;
				recBordure.Visibility = Visibility.Collapsed;
				ucInsertMedia.Visibility = Visibility.Visible;
				_TimerDectectionMedia.Tag = DateTime.Now;
				_TimerDectectionMedia.Start();
				_AfficheEcranInsertionMedia = false;
			}
        }
        #endregion
        #endregion
    }
}
