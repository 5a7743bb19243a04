/*
 * A language picker control that, when loaded, adds the languages from App.LANGUES to its own
 * collection and selects App.LANGUE_COURANTE. The collection is handed to the "languesList"
 * ObjectDataProvider resource, and replacing it through the dependency property rebinds the
 * provider through the change callback. A press followed by a release on the list raises
 * EventLangueSelectionChanged with the selected language.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.ObjectModel;
using System.Windows.Data;



namespace TelriTia
{
	/// <summary>
	/// Logique d'interaction pour UserControlChoixLangue.xaml
	/// </summary>
	public partial class UserControlChoixLangue : UserControl
	{
		#region -------------------------------------  members  --------------------------------------

		public event EventHandler<LangueSelectionEventArgs> EventLangueSelectionChanged;
		private bool _mouseDown;

		#endregion ---------------------------------  members  ------------------------------------

		#region --------------------------------------  prop  ----------------------------------------

		/// <summary>
		/// The default value is one collection shared by every instance; the constructor gives each
		/// control its own, which also runs the change callback.
		/// </summary>
		public static DependencyProperty ListeLanguesProperty = DependencyProperty.Register("ListeLangues", typeof(ObservableCollection<Langue>), typeof(UserControlChoixLangue),
																						new UIPropertyMetadata(new ObservableCollection<Langue>(),
																						new PropertyChangedCallback(OnListeLanguesChanged)));

		private static void OnListeLanguesChanged(DependencyObject o, DependencyPropertyChangedEventArgs args)
		{
			if (o is UserControlChoixLangue)
			{
				UserControlChoixLangue userControlLanguesSel = o as UserControlChoixLangue;
				userControlLanguesSel.UpdateBinding();
			}
		}

		public ObservableCollection<Langue> ListeLangues
		{
			get { return (ObservableCollection<Langue>)GetValue(ListeLanguesProperty); }
			set { SetValue(ListeLanguesProperty, value); }
		}

		public Langue SelectedLangue
		{
			get
			{
				var l = lstLangues.SelectedItem as Langue;
				return l;
			}
			set
			{
				// A language that is not among the list items is ignored, leaving the current
				// selection as it was.
				if (lstLangues != null && lstLangues.Items.Contains(value))
				{
					lstLangues.SelectedItem = value;
				}
			}
		}

		#endregion ----------------------------------  prop  ----------------------------------------

		public UserControlChoixLangue()
		{
			this.InitializeComponent();
			ListeLangues = new ObservableCollection<Langue>();
			UpdateBinding();
		}

		public void UpdateBinding()
		{
			// The resource must exist and be an ObjectDataProvider, or this line or the next
			// throws.
			ObjectDataProvider languesList = this.FindResource("languesList") as ObjectDataProvider;
			languesList.ObjectInstance = ListeLangues;
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			// Languages are appended, not replaced, so App.LANGUES is added again each time Loaded
			// runs.
			if (App.LANGUES != null && App.LANGUES.Count > 0)
			{
				foreach (Langue l in App.LANGUES)
				{
					ListeLangues.Add(l);
				}
			}
			// The selection only takes if the current language is among the items just added.
			this.SelectedLangue = App.LANGUE_COURANTE;
		}

		private void lstLangues_MouseDown(object sender, MouseButtonEventArgs e)
		{
			_mouseDown = true;
		}

		private void lstLangues_MouseUp(object sender, MouseButtonEventArgs e)
		{
			// Null when nothing is selected; the event then carries a null language.
			Langue l = this.SelectedLangue;
			// The flag is cleared only when the event is raised, so with no subscriber it stays
			// set.
			if (_mouseDown && EventLangueSelectionChanged != null)
			{
				_mouseDown = false;
				this.EventLangueSelectionChanged(this, new LangueSelectionEventArgs(l));
			}
		}
	}

	public class LangueSelectionEventArgs : EventArgs
	{
		public Langue SelectedLangue { get; set; }

		public LangueSelectionEventArgs()
		{
		}

		public LangueSelectionEventArgs(Langue langue)
		{
			this.SelectedLangue = langue;
		}
	}
}
