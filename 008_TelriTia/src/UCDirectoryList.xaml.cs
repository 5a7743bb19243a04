/*
 * A WPF user control that shows a tree of media sources and keeps its top level in step with the
 * machine by re-scanning on a DispatcherTimer tick. The sources are special folders, a shop
 * folder, drives, WPD devices and an album root. Each tick builds a fresh list of candidate root
 * entries, and UpdateItemsNode merges it into the existing tree by comparing Tag strings, so
 * surviving nodes keep their expansion state and loaded children. Child levels load lazily: each
 * expandable entry starts with one dummy child, and folder_Expanded picks a browse method by the
 * type of DrvInfo and merges the result the same way. Selection changes and new files in the
 * watched transfer folder both reach UpdateSelectedItem, which stores the selection and raises the
 * bubbling SelectedPathChanged event; InitDirectoryList starts the timer, and unloading tears
 * everything down.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using FacebookGraphAPI;
using System.Collections.Generic;
using static Zenrotix.TelriTia.ServiceClient.Service.Commande;



namespace TelriTia
{
    public partial class UCDirectoryList : UserControl
    {

        /// <summary>
        /// Set by UpdateSelectedItem from the selected entry's Tag. UpdateItemsNode sets it to an
        /// empty string when a removed node's Tag equals Path.GetPathRoot of this value.
        /// </summary>
        public string SelectedPath { get; set; }
        /// <summary>
        /// Holds the selected entry's DrvInfo, which may be a drive info, a folder info, a WPD
        /// object or an album set depending on the node, so readers must test its type.
        /// </summary>
        public object SelectedDriveInfo { get; set; }

        /// <summary>
        /// Durée en seconde entre 2 parcours des répertoires
        /// (mise à jour TreeView)
        /// </summary>
        public int RefreshDelay { get; set; }

        /// <summary>
        /// Backed by a dependency property so it can be bound; while false, timer ticks, selection
        /// changes and watcher notifications are ignored, freezing the tree without stopping the
        /// timer.
        /// </summary>
        public bool Enabled
        {
            get { return (bool)this.GetValue(EnabledProperty); }
            set { this.SetValue(EnabledProperty, value); }
        }

        /// <summary>
        /// Defaults to true, so the tree fills as soon as InitDirectoryList starts the timer.
        /// </summary>
        public static DependencyProperty EnabledProperty =
                                  DependencyProperty.Register("Enabled",
                                  typeof(bool), typeof(UCDirectoryList),
                                      new UIPropertyMetadata(true));

        #region Events

        /// <summary>
        /// Bubble routing lets any ancestor handle the event; the arguments carry no path, so
        /// handlers read SelectedPath and SelectedDriveInfo from the control itself.
        /// </summary>
        public static readonly RoutedEvent SelectedPathChangedEvent = EventManager.RegisterRoutedEvent("SelectedPathChanged", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UCDirectoryList));
        public event RoutedEventHandler SelectedPathChanged { add { AddHandler(SelectedPathChangedEvent, value); } remove { RemoveHandler(SelectedPathChangedEvent, value); } }

        #endregion

        /// <summary>
        /// Stored by InitDirectoryList; in BORNE mode a Web value hides the shop-pictures entry on
        /// every tick.
        /// </summary>
        private Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande _CommandeType;
        private DispatcherTimer _TimerRefreshTreeview;
        FileSystemWatcher _BTWatcher;        // Surveillance du répertoire de réception bluetooth

        public UCDirectoryList()
        {
            InitializeComponent();

            // RefreshDelay is read only here, to build the timer interval, so changing it after
            // construction does not change the refresh rate; the default 2 gives one rescan every
            // two seconds.
            RefreshDelay = 2;

            _TimerRefreshTreeview = new DispatcherTimer();
            _TimerRefreshTreeview.Tick += new EventHandler(TimerRefreshTreeview_Tick);
            _TimerRefreshTreeview.Interval = new TimeSpan(0, 0, RefreshDelay);

            // Stop the refresh timer on shutdown
            this.Dispatcher.ShutdownStarted += new EventHandler(Dispatcher_ShutdownStarted);

            // Bluetooth
            if(Properties.Settings.Default.BLUETOOTH_ON)
            {
                // The same settings value is passed to the watcher below; the local copy is kept
                // so the catch block can log it.
                string path = Properties.Settings.Default.BLUETOOTH_TRANSFER_DIRECTORY;
                try
                {
                    // FileSystemWatcher rejects a directory that does not exist, so the folder is
                    // created first; any failure from either step is logged and leaves _BTWatcher
                    // null, and the control then runs without transfer notifications.
                    if (!System.IO.Directory.Exists(path)) System.IO.Directory.CreateDirectory(path); 
                    
                    FileSystemWatcher f = new FileSystemWatcher(Properties.Settings.Default.BLUETOOTH_TRANSFER_DIRECTORY);
                    // Only Created is subscribed, so renames, edits and deletions in the folder
                    // trigger no refresh.
                    f.Created += new FileSystemEventHandler(BluetoothFolderWatcher_Created);
                    f.EnableRaisingEvents = true;
                    _BTWatcher = f;
                }
                catch(System.Exception ex)
                {
                    App.LOGGER.Error("Bluetooth folder (" + path + ")", ex);
                }
            }

        } // UCDirectoryList()

        ~UCDirectoryList()
        {
        } // ~UCDirectoryList()

        #region bluetooth

        /// <summary>
        /// The watcher raises events on a worker thread, so the handler marshals to the application
        /// dispatcher; Invoke is synchronous, so the watcher thread waits until the UI update has
        /// run.
        /// </summary>
        private void BluetoothFolderWatcher_Created(object sender, FileSystemEventArgs e)
        {
            App.Current.Dispatcher.Invoke(new Action(UpdateListImageBluetooth));
        } // BluetoothFolderWatcher_Created()

        #endregion

        #region Tree methods

        /// <summary>
        /// Maps System.IO.DriveType to an icon type, e.g. Removable → USB and Network → NETWORK;
        /// any unlisted type keeps FOLDER. The node gets the same lazy-load setup as the other
        /// factories.
        /// </summary>
        private TreeViewItemEntry CreateTmpDriveItem(string name, string path, System.IO.DriveType typeMedia)
        {
            TreeViewItemEntry item = new TreeViewItemEntry(name, path, TreeViewItemEntry.EntryType.FOLDER);
            switch (typeMedia)
            {
                case System.IO.DriveType.Removable: item.Type = TreeViewItemEntry.EntryType.USB; break;
                case System.IO.DriveType.CDRom: item.Type = TreeViewItemEntry.EntryType.CDROM; break;
                case DriveType.Fixed: item.Type = TreeViewItemEntry.EntryType.HD; break;
                case DriveType.Network: item.Type = TreeViewItemEntry.EntryType.NETWORK; break;
                default: item.Type = TreeViewItemEntry.EntryType.FOLDER; break;
            }
            // The dummy child makes WPF draw an expand arrow before any real children exist;
            // folder_Expanded removes it and loads the real content.
            item.Items.Add(DummyNode());
            item.FontWeight = FontWeights.Normal;
            item.IsExpanded = false;
            item.Expanded += new RoutedEventHandler(folder_Expanded);
            // entry_Collapsed marks the routed event handled, so collapsing this item does not
            // bubble up to the items that contain it.
            item.Collapsed += new RoutedEventHandler(entry_Collapsed);
            return item;
        }

        private TreeViewItemEntry CreateDriveItem( MediaUtils.PBDriveInfo driveInfo )
        {
            TreeViewItemEntry item = new TreeViewItemEntry(driveInfo.Label, driveInfo.Vpath, TreeViewItemEntry.EntryType.HD);
            item.DrvInfo = driveInfo;
            switch (driveInfo.DriveType)
            {
                // Removable drives are split by the first letter of Name, not Label: "A:\" or
                // "B:\" get the floppy icon, and "E:\" gets the USB icon.
                case MediaUtils.PBDriveType.Removable:
                    if (driveInfo.Name.StartsWith("A") || driveInfo.Name.StartsWith("B"))
                    //  Added this condition to set the icon as floppy if the drive label starts with 'A' or 'B'
                    {
                        item.Type = TreeViewItemEntry.EntryType.FLOPPY;
                    }
                    else
                    {
                        item.Type = TreeViewItemEntry.EntryType.USB;
                    }
                    break;
                case MediaUtils.PBDriveType.CDRom: item.Type = TreeViewItemEntry.EntryType.CDROM; break;
                case MediaUtils.PBDriveType.Fixed: item.Type = TreeViewItemEntry.EntryType.HD; break;
                case MediaUtils.PBDriveType.Network: item.Type = TreeViewItemEntry.EntryType.NETWORK; break;
                case MediaUtils.PBDriveType.BlueTooth: item.Type = TreeViewItemEntry.EntryType.BLUETOOTH; break;
                default: item.Type = TreeViewItemEntry.EntryType.FOLDER; break;
            }
            item.Items.Add(DummyNode());
            item.FontWeight = FontWeights.Normal;
            item.IsExpanded = false;
            item.Expanded += new RoutedEventHandler(folder_Expanded);
            item.Collapsed += new RoutedEventHandler(entry_Collapsed);
            return item;
        } // CreateDriveItem()

        /// <summary>
        /// Always produces a FOLDER node; callers that need a special-folder icon overwrite Type
        /// after the call.
        /// </summary>
        private TreeViewItemEntry CreateFolderItem(MediaUtils.PBDriveFolderInfo driveInfo)
        {
            TreeViewItemEntry item = new TreeViewItemEntry(driveInfo.Label, driveInfo.Vpath, TreeViewItemEntry.EntryType.FOLDER);
            item.DrvInfo = driveInfo;
            item.Items.Add(DummyNode());
            item.FontWeight = FontWeights.Normal;
            item.IsExpanded = false;
            item.Expanded += new RoutedEventHandler(folder_Expanded);
            item.Collapsed += new RoutedEventHandler(entry_Collapsed);
            return item;
        } // CreateFolderItem()

        /// <summary>
        /// Scans only the top level, comparing each Tag's string form with pathRoot; returns null
        /// when nothing matches.
        /// </summary>
        private TreeViewItemEntry SearchRootItem(string pathRoot)
        {
            foreach (TreeViewItemEntry item in foldersItem.Items)
            {
                if ((item.Tag != null) && (item.Tag.ToString() == pathRoot))
                {
                    return item;
                }
            }
            return null;
        } // SearchRootItem()

        /// <summary>
        /// Depth-first search that checks a node before its children and returns the first match.
        /// Dummy nodes and everything below them are skipped, so only children already loaded by an
        /// expansion can be found.
        /// </summary>
        private TreeViewItemEntry SearchItem(TreeViewItemEntry rootNode, string path)
        {
            if (rootNode != null)
            {
                if (rootNode.Type != TreeViewItemEntry.EntryType.DUMMY_NODE)
                {
                    if (rootNode.Tag != null)
                    {
                        if (rootNode.Tag.ToString() == path)
                        {
                            return rootNode;
                        }
                    }
                    foreach (TreeViewItemEntry node in rootNode.Items)
                    {
                        TreeViewItemEntry item = SearchItem(node, path);
                        if (item != null) return item;
                    }
                }
            }

            return null;
        } // SearchItem()

        /// <summary>
        /// A null node counts as a dummy, and any object that is not a TreeViewItemEntry counts as
        /// real.
        /// </summary>
        private bool IsDummyNode(object node)
        {
            if (node == null) return true;
            if (node is TreeViewItemEntry)
            {
                TreeViewItemEntry item = node as TreeViewItemEntry;
                return (item.Type == TreeViewItemEntry.EntryType.DUMMY_NODE);
            }
            return false;
        } // IsDummyNode()

        /// <summary>
        /// Placeholder child with no header or path, recognised only by its DUMMY_NODE type.
        /// </summary>
        private TreeViewItemEntry DummyNode()
        {
            TreeViewItemEntry item = new TreeViewItemEntry();
            item.Type = TreeViewItemEntry.EntryType.DUMMY_NODE;
            return item;
        } // DummyNode()

        /// <summary>
        /// Merges elements into rootItem's children by Tag string. Matching nodes stay in place and
        /// take the new element's EnabledProp, Header and DrvInfo; unmatched nodes are removed;
        /// unmatched elements are appended as they are. Example: children "C:\", "E:\" and elements
        /// "C:\", "F:\" leave C:\ updated in place, drop E:\ and append F:\.
        /// </summary>
        private void UpdateItemsNode(object rootItem, List<TreeViewItemEntry> elements, bool bRootNode)
        {
            try
            {
                bool bSelectedRemoved = false;
                bool bNewItem = false;

                // rootItem must be an ItemsControl (the TreeView or a tree item); anything else
                // fails here and is reported by the catch block below.
                ItemCollection itColl = (rootItem as ItemsControl).Items;

                // Delete node
                for (int i = itColl.Count - 1; i >= 0; i--)
                {
                    TreeViewItemEntry item = itColl[i] as TreeViewItemEntry;
                    string tg = item.Tag as string;
                    // found stays true only when no element has this node's Tag, which marks the
                    // node for removal.
                    bool found = true;
                    foreach (TreeViewItemEntry elt in elements)
                    {
                        string tg2 = elt.Tag as string;
                        if (tg == tg2)
                        {
                            found = false;
                            item.EnabledProp = elt.EnabledProp;
                            item.Header = elt.Header;
                            item.DrvInfo = elt.DrvInfo;
                            break;
                        }
                    }
                    if (found)
                    {
                        // Only a removed tag equal to the root of the selection counts, e.g.
                        // SelectedPath "E:\DCIM\100" has root "E:\", so dropping the "E:\" drive
                        // clears the selection. SelectedPathChanged is not raised for this.
                        if (!string.IsNullOrEmpty(SelectedPath) && (System.IO.Path.GetPathRoot(SelectedPath) == tg))
                        {
                            bSelectedRemoved = true;
                        }
                        itColl.RemoveAt(i);
                    }
                }

                // New node
                foreach (TreeViewItemEntry elt in elements)
                {
                    string tg = elt.Tag as string;
                    bool found = true;
                    foreach (TreeViewItemEntry item in itColl)
                    {
                        string tg2 = item.Tag as string;
                        if (tg == tg2) { found = false; break; }
                    }
                    if (found)
                    {
                        // The new element object itself goes into the tree, with its dummy child
                        // and handlers attached by its factory.
                        itColl.Add(elt);        
                        bNewItem = true;
                    }
                }

                // Sorting nodes if not root node
                if (bNewItem && !bRootNode)
                {
                    itColl.SortDescriptions.Clear();
                    itColl.SortDescriptions.Add(new SortDescription("Header", ListSortDirection.Ascending));
                }

                if (bSelectedRemoved)
                {
                    SelectedPath = "";
                }
            }
            catch (Exception ex)
            {
                // Any failure is reported to the web-service log, and the children may stay partly
                // merged.
                App.SendExceptionToWebServiceLog(ex);
            }
        } // UpdateItemsNode

        #endregion

        #region Management method

        /// <summary>
        /// Stops the timer, leaving its Tick handler attached, and detaches the watcher. A new
        /// delegate with the same target and method is enough to unsubscribe.
        /// </summary>
        private void StopAllFSWatcher()
        {
            // Stop timer
            if ((_TimerRefreshTreeview != null) && _TimerRefreshTreeview.IsEnabled)
            {
                _TimerRefreshTreeview.Stop();
            }

            // Stop bluetooth watcher
            if (_BTWatcher != null)
            {
                _BTWatcher.EnableRaisingEvents = false;
                _BTWatcher.Created -= new FileSystemEventHandler(BluetoothFolderWatcher_Created);
                _BTWatcher = null;
            }
        } // StopAllFSWatcher()

        /// <summary>
        /// Stores the order type, starts the timer and runs one tick at once, so the tree fills
        /// without waiting RefreshDelay seconds. It needs the timer, which UserControl_Unloaded
        /// sets to null.
        /// </summary>
        public void InitDirectoryList( Zenrotix.TelriTia.ServiceClient.Service.Commande.TypeCommande type )
        {
            _CommandeType = type;
            _TimerRefreshTreeview.Start();
            TimerRefreshTreeview_Tick(null, null);
        } // InitDirectoryList()

        /// <summary>
        /// Automatically select the default file storage device when a screen is switched to.
        /// </summary>
        public void SelectFirstDrive()
        {
            if (foldersItem.Items.Count > 0)
            {
                // In PHOTO mode the first root is the MyPictures entry when that folder exists,
                // because the tick adds it first.
                TreeViewItemEntry item = foldersItem.Items[0] as TreeViewItemEntry;
                item.IsSelected = true;
            }
        } // SelectFirstDrive()

        /// <summary>
        /// Selects the first root that is neither a dummy nor a MyDocuments or MyPictures entry;
        /// the shop-pictures entry also uses the MyPictures type and is skipped. In PHOTO mode the
        /// Desktop entry can therefore be the first match, ahead of the drives. If nothing
        /// qualifies, the selection stays unchanged.
        /// </summary>
        public void SelectFirstMedia()
        {
            if (foldersItem.Items.Count > 0)
            {
                foreach (TreeViewItemEntry item in foldersItem.Items)
                {
                    if (item.Type != TreeViewItemEntry.EntryType.DUMMY_NODE &&
                        item.Type != TreeViewItemEntry.EntryType.SPECIAL_DIR_MY_DOCS &&
                        item.Type != TreeViewItemEntry.EntryType.SPECIAL_DIR_MY_PICT )
                    {
                        item.IsSelected = true;
                        break;
                    }
                }
            }
        } // SelectFirstMedia()

        /// <summary>
        /// The single album root node, cached so that later ticks add the same object to the
        /// element list and the merge keeps it along with its state.
        /// </summary>
        private TreeViewItemEntry m_facebookRoot;

        private TreeViewItemEntry facebookRootFind()
        {
            return m_facebookRoot;
        }

        /// <summary>
        /// When a root exists and a different album set arrives, the old set is disposed and
        /// replaced on the same node, and the same set is left alone. Otherwise a new expandable
        /// root is added straight to the top level and cached.
        /// </summary>
        private TreeViewItemEntry facebookRootCreate(FacebookAlbums albums)
        {
            TreeViewItemEntry item = m_facebookRoot;
            if (item != null)
            {
                // проверить FacebookALbums
                FacebookAlbums fb = item.DrvInfo as FacebookAlbums;
                if (fb != albums)
                {
                    fb.Dispose();
                    item.DrvInfo = albums;
                }
                return item;
            }
            item = new TreeViewItemEntry("Facebook", "[facebook]", TreeViewItemEntry.EntryType.FACEBOOK);
            item.DrvInfo = albums;
            item.Items.Add(DummyNode());
            item.FontWeight = FontWeights.Normal;
            item.IsExpanded = false;
            item.Expanded += new RoutedEventHandler(folder_Expanded);
            item.Collapsed += new RoutedEventHandler(entry_Collapsed);
            foldersItem.Items.Add(item);
            return m_facebookRoot = item;
        }

        public void facebookLoad(FacebookGraph graph, FacebookAlbums albums)
        {
            // Keeping the albums on the application lets a newly created control rebuild the root
            // on its first tick, while m_facebookRoot is still null.
            App.Current.facebookRoot = albums;
            TreeViewItemEntry fb = facebookRootCreate(albums);
            // Collapsing the root means the next expansion lists albums again through
            // facebookBrowse.
            fb.IsExpanded = false;
        } // facebookLoad()

        /// <summary>
        /// Loads the album set and makes one entry per album. Album entries get no dummy child or
        /// Expanded handler, so they are leaves. A failure is logged and returns whatever was built
        /// before it, possibly an empty list.
        /// </summary>
        private List<TreeViewItemEntry> facebookBrowse(FacebookAlbums albums)
        {
            List<TreeViewItemEntry> elements = new List<TreeViewItemEntry>();

            try
            {
                albums.Load();
                foreach (KeyValuePair<string, FacebookAlbum> p in albums)
                {
                    TreeViewItemEntry item = new TreeViewItemEntry(p.Value.Name, p.Value.Vpath, TreeViewItemEntry.EntryType.FACEBOOK);
                    item.DrvInfo = p.Value;
                    item.FontWeight = FontWeights.Normal;
                    item.IsExpanded = false;
                    elements.Add(item);
                }
            }
            catch (Exception ex)
            {
                App.SendExceptionToWebServiceLog(ex);
            }
            return elements;
        }

        #endregion

        #region Dispatcher Events

        /// <summary>
        /// Subscribed in the constructor and removed again in UserControl_Unloaded.
        /// </summary>
        void Dispatcher_ShutdownStarted(object sender, EventArgs e)
        {
            // arreter le timer de rafraichissement de l'arborescence, sinon il va souvent faire un BeginInvoke à l'ui causant plein d'exceptions
            if (_TimerRefreshTreeview.IsEnabled)
            {
                _TimerRefreshTreeview.Stop();
            }
        } // Dispatcher_ShutdownStarted()

        #endregion

        #region UC Events

        /// <summary>
        /// Update bluetooth file only
        /// </summary>
        private void UpdateListImageBluetooth()
        {
            // Re-raises the current selection so listeners reload its content after a file
            // arrives. It does not check whether the selected node is the transfer folder.
            if (!Enabled) return;

            UpdateSelectedItem();
        } // UpdateListImageBluetooth()

        /// <summary>
        /// Publishes the selected tree entry as SelectedPath and SelectedDriveInfo, raises
        /// SelectedPathChanged, then expands the entry.
        /// </summary>
        private void UpdateSelectedItem()
        {
            TreeViewItemEntry item = foldersItem.SelectedItem as TreeViewItemEntry;
            if (item == null) return;

            object o = item.Tag;
            if (o == null) return;

            // A non-string Tag gives a null path. Directory.Exists(null) returns false, so such an
            // entry without DrvInfo stops at the next check.
            string path = o as string;

            // Entries that carry DrvInfo pass whether or not their Tag is an existing directory;
            // only entries without DrvInfo must name an existing directory.
            if ((item.DrvInfo == null) && (!System.IO.Directory.Exists(path))) return;

            SelectedPath = path;
            SelectedDriveInfo = item.DrvInfo;
            RoutedEventArgs args = new RoutedEventArgs(SelectedPathChangedEvent, this);
            this.RaiseEvent(args);

            // Expanding after the event runs folder_Expanded on the node, so selecting a folder
            // also lists its subfolders.
            item.IsExpanded = true;
        } // UpdateSelectedItem()

        /// <summary>
        /// Builds the root list in a fixed order: PHOTO special folders, the BORNE shop folder,
        /// drives, WPD devices holding images, then the album root. It then merges the list at the
        /// top level without sorting.
        /// </summary>
        private void TimerRefreshTreeview_Tick(object sender, EventArgs e)
        {
            if (!Enabled) return;

            List<TreeViewItemEntry> elements = new List<TreeViewItemEntry>();

            if (App.MODE == ParamHelper.ApplicationTarget.PHOTO)
            {
                // ---------------------
                // Special Folder Mode Photo
                // "MyImages"
                string exPathPhoto = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);
                if (Directory.Exists(exPathPhoto))
                {
                    TreeViewItemEntry exItem = CreateFolderItem(new MediaUtils.PBDriveSpecialInfo("MyPictures", exPathPhoto, null));
                    exItem.Type = TreeViewItemEntry.EntryType.SPECIAL_DIR_MY_PICT;
                    exItem.Tag = exPathPhoto;
                    elements.Add(exItem);
                }

                // "My documents"
                string exPathDoc = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                if (Directory.Exists(exPathDoc))
                {
                    TreeViewItemEntry exItem = CreateFolderItem(new MediaUtils.PBDriveSpecialInfo("MyDocuments", exPathDoc, null));
                    exItem.Type = TreeViewItemEntry.EntryType.SPECIAL_DIR_MY_DOCS;
                    elements.Add(exItem);
                }

                // "Desktop"
                string exPathDesktop = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
                if (Directory.Exists(exPathDesktop))
                {
                    TreeViewItemEntry exItem = CreateFolderItem(new MediaUtils.PBDriveSpecialInfo("Desktop", exPathDesktop, null));
                    exItem.Type = TreeViewItemEntry.EntryType.SPECIAL_DIR_DESKTOP;
                    elements.Add(exItem);
                }

            }

            // Photographer folder in kiosk mode
            if (App.MODE == ParamHelper.ApplicationTarget.BORNE && _CommandeType != TypeCommande.Web)
            {
                // GetFullPath resolves the relative name against the process's current directory.
                string exPath = Path.GetFullPath("Shop Pictures");
                if (Directory.Exists(exPath))
                {
                    // The listing counts files in every subfolder, so the entry appears only when
                    // at least one file exists anywhere below, and the whole subtree is walked on
                    // every tick.
                    string[] dirs = Directory.GetFiles(exPath, "*", SearchOption.AllDirectories);
                    if (dirs.Length > 0)
                    {
                        string PhotographeFolder = App.TRANSLATOR.GetTranslation("UcDirectoryList.PhotographeFolder");
                        TreeViewItemEntry exItem = CreateFolderItem(new MediaUtils.PBDriveSpecialInfo("Photographer", exPath, PhotographeFolder));
                        exItem.Type = TreeViewItemEntry.EntryType.SPECIAL_DIR_MY_PICT;
                        elements.Add(exItem);
                    }
                }
            }

            // ---------------------------
            // Standard Drive Media
            List<MediaUtils.PBDriveInfo> extDrives = null;
            // The first argument is false in BORNE mode. The returned drives are also passed to
            // GetDevicesVisible below.
            List<MediaUtils.PBDriveInfo> drives = MediaUtils.GetMediaVisible( App.MODE != ParamHelper.ApplicationTarget.BORNE, ref extDrives );   // При указанном App.MODE == BORNE Bluetooth не показывается
            foreach ( MediaUtils.PBDriveInfo driveInfo in drives)
            {
                TreeViewItemEntry item = CreateDriveItem(driveInfo);
                elements.Add(item);
            }

            // -----------------------------
            // WPD Grab session
            WPDdevice dev; ArrayList arrDevices = new ArrayList();
            foreach (string devId in WPDutils.GetDevicesVisible(drives, App.MODE != ParamHelper.ApplicationTarget.BORNE))
            {
                try
                {
                    dev = FindWPDdevice(devId);
                    if (!dev.hasImageFiles()) { arrDevices.Add(dev);  continue; }
                    TreeViewItemEntry item = CreateWPDitem(dev);
                    elements.Add(item);
                    arrDevices.Add(dev);
                }
                catch (Exception ex)
                {
                    App.SendExceptionToWebServiceLog(ex);
                    if (App.LOGGER.IsErrorEnabled) App.LOGGER.Error(" FindWPDdevice : Exception ! ", ex);
                }
            }
            // The setter disposes previous devices missing from the new list: with a previous list
            // [A, B], where A is still found, B throws and C is new, the list becomes [A, C] and B
            // is disposed.
            WPDdevices = arrDevices;

            // Добавляем контейнер Facebook если инициализирован
            if (m_facebookRoot != null)
            {
                elements.Add(m_facebookRoot);
            }
            else
            {
                 // With no cached root yet, the album set stored on the application is used, e.g.
                 // after the control was recreated.
                 FacebookAlbums albums = App.Current != null ? App.Current.facebookRoot : null;
                 if (albums != null)
                 {
                     facebookRootCreate(albums);
                 }
            }

            UpdateItemsNode(foldersItem, elements, true);
        } // TimerRefreshTreeview_Tick()

        /// <summary>
        /// Devices opened by the last tick; this control disposes them through the WPDdevices
        /// setter.
        /// </summary>
        private ArrayList m_arrWPDdevices;
        private ArrayList WPDdevices
        {
            get { return m_arrWPDdevices; }
            // Disposes every old device not contained in the new list; assigning null disposes
            // them all, as UserControl_Unloaded does.
            set
            {
                if (m_arrWPDdevices != null)
                {
                    foreach (WPDdevice o in m_arrWPDdevices)
                    {
                        if ((value == null) || !value.Contains(o))
                        {
                            o.Dispose();
                        }
                    }
                }
                m_arrWPDdevices = value;
            }
        }

        /// <summary>
        /// Looks up a cached device by id and opens a new one through WPDutils only when none
        /// matches; the caller must store the result in WPDdevices for it to be disposed later.
        /// </summary>
        private WPDdevice FindWPDdevice(string devId)
        {
            if (m_arrWPDdevices != null)
            {
                foreach (WPDdevice o in m_arrWPDdevices)
                {
                    if (o.id == devId) return o;
                }
            }
            return WPDutils.OpenDevice(devId);
        }

        /// <summary>
        /// The device node is expandable like a drive, and its expansion lists the device's Content
        /// through WPDbrowse.
        /// </summary>
        private TreeViewItemEntry CreateWPDitem(WPDdevice driveInfo)
        {
            TreeViewItemEntry item = new TreeViewItemEntry(driveInfo.name, driveInfo.id, TreeViewItemEntry.EntryType.WPD);
            item.DrvInfo = driveInfo;
            item.Items.Add(DummyNode());
            item.FontWeight = FontWeights.Normal;
            item.IsExpanded = false;
            item.Expanded += new RoutedEventHandler(folder_Expanded);
            item.Collapsed += new RoutedEventHandler(entry_Collapsed);
            return item;
        }

        /// <summary>
        /// Lists only subfolders that contain image files, each made expandable for deeper
        /// browsing. On failure it returns null, so the expanded node ends up empty once its dummy
        /// child is removed.
        /// </summary>
        private List<TreeViewItemEntry> WPDbrowse(WPDcontentBase ctBase)
        {
            List<TreeViewItemEntry> elements = new List<TreeViewItemEntry>();

            try
            {
                foreach (WPDcontentFolder f in ctBase.GetFolders())
                {
                    if (!f.hasImageFiles()) continue;
                    TreeViewItemEntry item = new TreeViewItemEntry(f.name, f.id, TreeViewItemEntry.EntryType.WPDfolder);
                    item.DrvInfo = f;
                    item.FontWeight = FontWeights.Normal;
                    item.IsExpanded = false;
                    item.Items.Add(DummyNode());
                    // STANDARD PATTERN FROM WPF TREE VIEW ITEMS
                    item.Expanded += new RoutedEventHandler(folder_Expanded);
                    item.Collapsed += new RoutedEventHandler(entry_Collapsed);
                    elements.Add(item);
                }
            }
            catch (Exception ex)
            {
                App.SendExceptionToWebServiceLog(ex);
                elements = null;
            }

            return elements;
        }

        /// <summary>
        /// Loaded children are kept on collapse and merged again on the next expansion.
        /// </summary>
        private void entry_Collapsed(object sender, RoutedEventArgs e)
        {
            TreeViewItemEntry item = sender as TreeViewItemEntry;
            item.IsExpanded = false;
            e.Handled = true;
        }

        /// <summary>
        /// Runs synchronously on the UI thread at every expansion. DrvInfo types are tested in
        /// order and the first match picks the browse method, so re-expanding a node re-lists it
        /// and shows folders added or removed since.
        /// </summary>
        private void folder_Expanded(object sender, RoutedEventArgs e)
        {
            TreeViewItemEntry item = sender as TreeViewItemEntry;
            List<TreeViewItemEntry> elements = null;
            object meta = item.DrvInfo;
            if (meta == null) throw new Exception("UCDirectoryList.folder_Expanded: item.DrvInfo is null !");
            if (meta is MediaUtils.PBDriveFolderInfo) elements = PBDriveBrowse(meta as MediaUtils.PBDriveFolderInfo);
            else if (meta is WPDdevice) elements = WPDbrowse((meta as WPDdevice).Content);
            else if (meta is WPDcontentBase) elements = WPDbrowse(meta as WPDcontentBase);
            else if (meta is FacebookAlbums) elements = facebookBrowse(meta as FacebookAlbums);
            else throw new Exception("UCDirectoryList.folder_Expanded: item.DrvInfo is null !");
            // remove dummy child(ren)
            if (item.Items.Count == 1 && IsDummyNode(item.Items[0]))
            {
                item.Items.Clear();
            }
            // add new fetched folders, if any
            if (elements != null)
            {
            	UpdateItemsNode(item, elements, false); 
            }
        } // folder_Expanded()

        private void foldersItem_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (!Enabled) return;

            UpdateSelectedItem();
        } // SelectedItemChanged()

        /// <summary>
        /// Teardown order: stop the timer and watcher, dispose every cached WPD device, detach the
        /// tick and shutdown handlers, drop the timer, then empty the tree and the content. After
        /// this InitDirectoryList can no longer start a refresh.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            StopAllFSWatcher();

            WPDdevices = null;
            if (_TimerRefreshTreeview != null)
            {
                _TimerRefreshTreeview.Tick -= new EventHandler(TimerRefreshTreeview_Tick);
                _TimerRefreshTreeview = null;
                this.Dispatcher.ShutdownStarted -= new EventHandler(Dispatcher_ShutdownStarted);
            }

            // Clear TreeViewItems for reload item
            foldersItem.Items.Clear();
            this.Content = null;
        }

        #endregion

        #region thread

        /// <summary>
        /// Makes one expandable folder node per entry in drvInfo.Folders. An exception while
        /// enumerating is logged and returns the nodes built so far.
        /// </summary>
        private List<TreeViewItemEntry> PBDriveBrowse(MediaUtils.PBDriveFolderInfo drvInfo)
        {
            List<TreeViewItemEntry> elements = new List<TreeViewItemEntry>();

            try
            {
                foreach (MediaUtils.PBDriveFolderInfo folder in drvInfo.Folders)
                {
                    TreeViewItemEntry item = CreateFolderItem( folder );
                    elements.Add(item);
                }
            }
            catch (Exception ex)
            {
                App.SendExceptionToWebServiceLog(ex);
            }

            return elements;
        } // PBDriveBrowse()

        #endregion

    } // TelriTia.UCDirectoryList

} // TelriTia
