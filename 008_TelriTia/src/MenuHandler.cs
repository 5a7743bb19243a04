/*
 * Holds the callbacks that an owner assigns for each menu entry and for window closing, plus a
 * flag for a warning on close. Every callback slot starts null and is only stored here, so a
 * caller must check for null before invoking one.
 */
using System.Windows;
using System.ComponentModel;

namespace TelriTia
{
	public class MenuHandler
	{
		/// <summary>
		/// Takes the same parameters as a WPF click handler, so such a method can be assigned,
		/// though this is a distinct delegate type.
		/// </summary>
		public delegate void MenuItemHandler( object sender, RoutedEventArgs e );
		/// <summary>
		/// Matches the parameters of a window Closing handler; setting e.Cancel in it can stop the
		/// close.
		/// </summary>
		public delegate void WindowClosingHandler( object sender, CancelEventArgs e );	

		private MenuItemHandler _HomeHandler;
		public MenuItemHandler Home
		{
			get { return _HomeHandler; }
			set { _HomeHandler = value; }
		}

		private MenuItemHandler _DiaporamaHandler;
		public MenuItemHandler Diaporama
		{
			get { return _DiaporamaHandler; }
			set { _DiaporamaHandler = value; }
		}

		private MenuItemHandler _TarifsProduitsHandler;
		public MenuItemHandler TarifsProduits
		{
			get { return _TarifsProduitsHandler; }
			set { _TarifsProduitsHandler = value; }
		}

		private MenuItemHandler _ArchivesHandler;
		public MenuItemHandler Archives
		{
			get { return _ArchivesHandler;  }
			set { _ArchivesHandler = value; }
		}

		private MenuItemHandler _MiseAJourHandler;
		public MenuItemHandler MiseAJour
		{
			get { return _MiseAJourHandler; }
			set { _MiseAJourHandler = value; }
		}
		
		private MenuItemHandler _VideoHandler;
		public MenuItemHandler Video
		{
			get { return _VideoHandler; }
			set { _VideoHandler = value; }
		}

		private MenuItemHandler _HelpHandler;
		public MenuItemHandler Help
		{
			get { return _HelpHandler; }
			set { _HelpHandler = value; }
		}

		private MenuItemHandler _SelectionLangueHandler;
		public MenuItemHandler SelectionLangue
		{
			get { return _SelectionLangueHandler; }
			set { _SelectionLangueHandler = value; }
		}

		private WindowClosingHandler _ClosingHandler;
		public WindowClosingHandler Closing
		{
			get { return _ClosingHandler; }
			set { _ClosingHandler = value; }
		}

		/// <summary>
		/// Defaults to true; this class only stores the value and never reads it.
		/// </summary>
		private bool _ShowWarningOnClosing = true;
		public bool ShowWarningOnClosing
		{
			get { return _ShowWarningOnClosing; }
			set { _ShowWarningOnClosing = value; }
		}

	}
}
