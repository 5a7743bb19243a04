/*
 * A user control that edits a frame border's thickness and colour, and tells subscribers through
 * ApplyLisereEvent to apply or remove that border on a page or on the whole album. The thickness
 * text box, the minus/plus buttons and the colour picker write to dependency properties. The
 * change callbacks of those properties call RefreshCadresLies, which re-raises the apply event for
 * whichever checkbox is checked, with the album box taking precedence over the page box. Checking
 * or unchecking either box raises the event directly, and checking the album box locks the page
 * box until the album box is unchecked. TypeCadre chooses which pair of label and tooltip strings
 * the two boxes show, and setting it to UNDEF clears both boxes.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Data;
using log4net;
namespace Zenrotix.TelriTia.Tools
{
	/// <summary>
	/// Logique d'interaction pour UCLisereEffects.xaml
	/// </summary>
	public partial class UCLisereEffects : UserControl
	{
        #region Dependency properties
        /// <summary>
        /// Border thickness, 0 by default. Every change, whether from code or a binding, goes
        /// through OnEpaisseurLiserePropertyChanged, so a checked box receives the new value. The
        /// UI keeps it between 0 and 999.
        /// </summary>
        public static readonly DependencyProperty EpaisseurLisereProperty = DependencyProperty.Register("EpaisseurLisere", typeof(double), typeof(UCLisereEffects), new PropertyMetadata(0.00, OnEpaisseurLiserePropertyChanged));
        public double EpaisseurLisere
        {
            get
            {
                return (double)GetValue(EpaisseurLisereProperty);
            }
            set
            {
                // SetValue is skipped when the value is equal, but the text box sync below still
                // runs.
                if (!((double)GetValue(EpaisseurLisereProperty)).Equals(value))
                {
                    SetValue(EpaisseurLisereProperty, value);
                }
                // This sync only runs when the value is assigned through this CLR property, as the
                // buttons and the text handler do; WPF bindings and XAML call SetValue directly
                // and bypass it. Before the control is initialized, the text box is left alone.
                if (this.IsInitialized)
                {
                    txtTaille.Text = value.ToString();
                }
            }
        }

        /// <summary>
        /// Border colour, White by default. As with the thickness, a change re-raises the apply
        /// event for the checked box.
        /// </summary>
        public static readonly DependencyProperty CouleurLisereProperty = DependencyProperty.Register("CouleurLisere", typeof(Color), typeof(UCLisereEffects), new PropertyMetadata(Colors.White, OnCouleurLiserePropertyChanged));

        public Color CouleurLisere
        {
            get
            {
                return (Color)GetValue(CouleurLisereProperty);
            }
            set
            {
                if (!((Color)GetValue(CouleurLisereProperty)).Equals(value))
                {
                    SetValue(CouleurLisereProperty, value);
                }
            }
        }

        /// <summary>
        /// Kind of frame being edited, UNDEF by default. Its callback rebinds the checkbox labels
        /// for TEXT and PICTURE and clears both boxes for UNDEF. Every ApplyLisereEventArgs built
        /// below copies the current value.
        /// </summary>
        public static readonly DependencyProperty TypeCadreProperty = DependencyProperty.Register("TypeCadre", typeof(ApplyLisereEventArgs.FrameType), typeof(UCLisereEffects), new PropertyMetadata(ApplyLisereEventArgs.FrameType.UNDEF, OnTypeCadrePropertyChanged));

        public ApplyLisereEventArgs.FrameType TypeCadre
        {
            get
            {
                return (ApplyLisereEventArgs.FrameType)GetValue(TypeCadreProperty);
            }
            set
            {
                if (!((ApplyLisereEventArgs.FrameType)GetValue(TypeCadreProperty)).Equals(value))
                {
                    SetValue(TypeCadreProperty, value);
                }
            }
        }

        public static readonly DependencyProperty TexteSelectionCouleurProperty = DependencyProperty.Register("TexteSelectionCouleur", typeof(string), typeof(UCLisereEffects), new PropertyMetadata(""));

        public string TexteSelectionCouleur
        {
            get
            {
                return (string)GetValue(TexteSelectionCouleurProperty);
            }
            set
            {
                if (!((string)GetValue(TexteSelectionCouleurProperty)).Equals(value))
                {
                    SetValue(TexteSelectionCouleurProperty, value);
                }
            }
        }

        public static readonly DependencyProperty TexteSelectionTailleProperty = DependencyProperty.Register("TexteSelectionTaille", typeof(string), typeof(UCLisereEffects), new PropertyMetadata(""));

        public string TexteSelectionTaille
        {
            get
            {
                return (string)GetValue(TexteSelectionTailleProperty);
            }
            set
            {
                if (!((string)GetValue(TexteSelectionTailleProperty)).Equals(value))
                {
                    SetValue(TexteSelectionTailleProperty, value);
                }
            }
        }

        public static readonly DependencyProperty AppliquerParametreCadresAlbumVisibiliteProperty = DependencyProperty.Register("AppliquerParametreCadresAlbumVisibilite", typeof(Visibility), typeof(UCLisereEffects), new PropertyMetadata(Visibility.Visible));

        public Visibility AppliquerParametreCadresAlbumVisibilite
        {
            get
            {
                return (Visibility)GetValue(AppliquerParametreCadresAlbumVisibiliteProperty);
            }
            set
            {
                if (!((Visibility)GetValue(AppliquerParametreCadresAlbumVisibiliteProperty)).Equals(value))
                {
                    SetValue(AppliquerParametreCadresAlbumVisibiliteProperty, value);
                }
            }
        }

        /// <summary>
        /// The label and tooltip strings come in page/album and photo/text pairs.
        /// OnTypeCadrePropertyChanged binds the checkboxes one way to the set matching the frame
        /// type, so later edits to these strings appear without rebinding.
        /// </summary>
        public static readonly DependencyProperty TexteAppliquerParametreCadresPhotoPageProperty = DependencyProperty.Register("TexteAppliquerParametreCadresPhotoPage", typeof(string), typeof(UCLisereEffects), new PropertyMetadata(""));

        public string TexteAppliquerParametreCadresPhotoPage
        {
            get
            {
                return (string)GetValue(TexteAppliquerParametreCadresPhotoPageProperty);
            }
            set
            {
                if (!((string)GetValue(TexteAppliquerParametreCadresPhotoPageProperty)).Equals(value))
                {
                    SetValue(TexteAppliquerParametreCadresPhotoPageProperty, value);
                }
            }
        }

        public static readonly DependencyProperty ToolTipAppliquerParametreCadresPhotoPageProperty = DependencyProperty.Register("ToolTipAppliquerParametreCadresPhotoPage", typeof(string), typeof(UCLisereEffects), new PropertyMetadata(""));

        public string ToolTipAppliquerParametreCadresPhotoPage
        {
            get
            {
                return (string)GetValue(ToolTipAppliquerParametreCadresPhotoPageProperty);
            }
            set
            {
                if (!((string)GetValue(ToolTipAppliquerParametreCadresPhotoPageProperty)).Equals(value))
                {
                    SetValue(ToolTipAppliquerParametreCadresPhotoPageProperty, value);
                }
            }
        }

        public static readonly DependencyProperty TexteAppliquerParametreCadresTextePageProperty = DependencyProperty.Register("TexteAppliquerParametreCadresTextePage", typeof(string), typeof(UCLisereEffects), new PropertyMetadata(""));

        public string TexteAppliquerParametreCadresTextePage
        {
            get
            {
                return (string)GetValue(TexteAppliquerParametreCadresTextePageProperty);
            }
            set
            {
                if (!((string)GetValue(TexteAppliquerParametreCadresTextePageProperty)).Equals(value))
                {
                    SetValue(TexteAppliquerParametreCadresTextePageProperty, value);
                }
            }
        }

        public static readonly DependencyProperty ToolTipAppliquerParametreCadresTextePageProperty = DependencyProperty.Register("ToolTipAppliquerParametreCadresTextePage", typeof(string), typeof(UCLisereEffects), new PropertyMetadata(""));

        public string ToolTipAppliquerParametreCadresTextePage
        {
            get
            {
                return (string)GetValue(ToolTipAppliquerParametreCadresTextePageProperty);
            }
            set
            {
                if (!((string)GetValue(ToolTipAppliquerParametreCadresTextePageProperty)).Equals(value))
                {
                    SetValue(ToolTipAppliquerParametreCadresTextePageProperty, value);
                }
            }
        }

        public static readonly DependencyProperty TexteAppliquerParametreCadresPhotoAlbumProperty = DependencyProperty.Register("TexteAppliquerParametreCadresPhotoAlbum", typeof(string), typeof(UCLisereEffects), new PropertyMetadata(""));

        public string TexteAppliquerParametreCadresPhotoAlbum
        {
            get
            {
                return (string)GetValue(TexteAppliquerParametreCadresPhotoAlbumProperty);
            }
            set
            {
                if (!((string)GetValue(TexteAppliquerParametreCadresPhotoAlbumProperty)).Equals(value))
                {
                    SetValue(TexteAppliquerParametreCadresPhotoAlbumProperty, value);
                }
            }
        }

        public static readonly DependencyProperty ToolTipAppliquerParametreCadresPhotoAlbumProperty = DependencyProperty.Register("ToolTipAppliquerParametreCadresPhotoAlbum", typeof(string), typeof(UCLisereEffects), new PropertyMetadata(""));

        public string ToolTipAppliquerParametreCadresPhotoAlbum
        {
            get
            {
                return (string)GetValue(ToolTipAppliquerParametreCadresPhotoAlbumProperty);
            }
            set
            {
                if (!((string)GetValue(ToolTipAppliquerParametreCadresPhotoAlbumProperty)).Equals(value))
                {
                    SetValue(ToolTipAppliquerParametreCadresPhotoAlbumProperty, value);
                }
            }
        }

        public static readonly DependencyProperty TexteAppliquerParametreCadresTexteAlbumProperty = DependencyProperty.Register("TexteAppliquerParametreCadresTexteAlbum", typeof(string), typeof(UCLisereEffects), new PropertyMetadata(""));

        public string TexteAppliquerParametreCadresTexteAlbum
        {
            get
            {
                return (string)GetValue(TexteAppliquerParametreCadresTexteAlbumProperty);
            }
            set
            {
                if (!((string)GetValue(TexteAppliquerParametreCadresTexteAlbumProperty)).Equals(value))
                {
                    SetValue(TexteAppliquerParametreCadresTexteAlbumProperty, value);
                }
            }
        }

        public static readonly DependencyProperty ToolTipAppliquerParametreCadresTexteAlbumProperty = DependencyProperty.Register("ToolTipAppliquerParametreCadresTexteAlbum", typeof(string), typeof(UCLisereEffects), new PropertyMetadata(""));

        public string ToolTipAppliquerParametreCadresTexteAlbum
        {
            get
            {
                return (string)GetValue(ToolTipAppliquerParametreCadresTexteAlbumProperty);
            }
            set
            {
                if (!((string)GetValue(ToolTipAppliquerParametreCadresTexteAlbumProperty)).Equals(value))
                {
                    SetValue(ToolTipAppliquerParametreCadresTexteAlbumProperty, value);
                }
            }
        }

        #endregion
        /// <summary>
        /// Raised with a container (PAGE or ALBUM) and the frame type. The apply form also carries
        /// thickness and colour; the removal form passes false instead. Every handler checks for
        /// subscribers first, so with none attached nothing is raised and the album box never
        /// disables the page box.
        /// </summary>
        public event EventHandler<ApplyLisereEventArgs> ApplyLisereEvent;

        public UCLisereEffects()
		{
			InitializeComponent();
		}

        
        /// <summary>
        /// While true, all four checkbox handlers raise nothing, so programmatic resets never reach
        /// subscribers.
        /// </summary>
        private bool _resetCheckbox = false;
        /*
         * Force les deux checkboxes à être décochées. 
         * L'événement ApplyLisereEvent n'est pas déclenché.
         */   
        public void ResetCheckBoxes() 
        {
            // The flag must be set before IsChecked changes, because the Checked and Unchecked
            // handlers run synchronously inside those assignments.
            _resetCheckbox = true;
            ckbAppliquerCadresPage.IsChecked = false; 
            ckbAppliquerCadresAlbum.IsChecked = false;
            // Re-enables the page box in case checking the album box had disabled it. The album
            // Unchecked handler would normally do this, but it is suppressed here.
            ckbAppliquerCadresPage.IsEnabled = true; 
            _resetCheckbox = false;
        }
		        
        private void txtTaille_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // Convert.ToInt32 throws for text that is not an integer, such as a letter or a
                // decimal separator, and marking the event handled drops that keystroke; a digit
                // such as "7" passes through.
                Convert.ToInt32(e.Text);
            }
            catch
            {
                e.Handled = true;
            }
        }

        private void txtTaille_TextChanged(object sender, TextChangedEventArgs e)
        {
            double size = this.FontSize;
            // On failure TryParse sets size to 0 rather than keeping the FontSize value, so
            // emptying the box sets the thickness to 0.
            double.TryParse(txtTaille.Text, out size);
            // This is the same range the buttons enforce. "250" is applied; "1000" is ignored, so
            // the property keeps its last value while the box still shows 1000.
            if (size >= 0 && size < 1000)
            {
                // Goes through the CLR setter, which writes value.ToString() back into the box;
                // for "250" the text comes back unchanged.
                EpaisseurLisere = size;
            }
        }

        private void btnTailleMoins_Click(object sender, RoutedEventArgs e)
        {
            // Clamped at 0: from 3 the value becomes 2, and from 0 it stays 0.
            EpaisseurLisere = Math.Max(0, EpaisseurLisere - 1);
        }

        private void btnTaillePlus_Click(object sender, RoutedEventArgs e)
        {
            // Capped at 999 to match the text box limit of values below 1000. Both buttons use the
            // CLR setter, so the text box follows.
            EpaisseurLisere = Math.Min(999, EpaisseurLisere + 1);
        }

        private void scpSelectionCouleur_ColorChanged(object sender, RoutedPropertyChangedEventArgs<Color> e)
        {
            // Reads SelectedColor from the picker rather than from the event args; the
            // CouleurLisere callback then re-applies the colour to the checked box.
            CouleurLisere = scpSelectionCouleur.SelectedColor;
        }

       
        /// <summary>
        /// Sends the current thickness and colour for the page. RefreshCadresLies also calls this
        /// handler with null arguments, which works because sender and e are never read.
        /// </summary>
        private void ckbAppliquerCadresPage_Checked(object sender, RoutedEventArgs e)
        {
            if (ApplyLisereEvent != null && !_resetCheckbox)
            {
                ApplyLisereEventArgs args = new ApplyLisereEventArgs(ApplyLisereEventArgs.ContainerType.PAGE, TypeCadre, EpaisseurLisere, CouleurLisere);
                ApplyLisereEvent(this, args);
            }
        }

        private void ckbAppliquerCadresPage_Unchecked(object sender, RoutedEventArgs e)
        {
            if (ApplyLisereEvent != null && !_resetCheckbox)
            {
                // The three-argument form with false asks subscribers to remove the page border
                // for this frame type.
                ApplyLisereEventArgs args = new ApplyLisereEventArgs(ApplyLisereEventArgs.ContainerType.PAGE, TypeCadre, false);
                ApplyLisereEvent(this, args);
            }
        }

        private void ckbAppliquerCadresAlbum_Checked(object sender, RoutedEventArgs e)
        {
            if (ApplyLisereEvent != null && !_resetCheckbox)
            {
                // An album-wide border supersedes the page one, so the page box stays locked until
                // the album box is unchecked or ResetCheckBoxes runs.
                ckbAppliquerCadresPage.IsEnabled = false;
                ApplyLisereEventArgs args = new ApplyLisereEventArgs(ApplyLisereEventArgs.ContainerType.ALBUM, TypeCadre, EpaisseurLisere, CouleurLisere);
                ApplyLisereEvent(this, args);
            }
        }

        private void ckbAppliquerCadresAlbum_Unchecked(object sender, RoutedEventArgs e)
        {
            if (ApplyLisereEvent != null && !_resetCheckbox)
            {
                // Order matters: the album removal is sent first, and then, if the page box is
                // still checked, the page border is re-applied so the page keeps its own setting.
                // Example: with both boxes checked, unchecking the album box sends ALBUM removal,
                // then PAGE with the current thickness and colour.
                ckbAppliquerCadresPage.IsEnabled = true;
                ApplyLisereEventArgs args = new ApplyLisereEventArgs(ApplyLisereEventArgs.ContainerType.ALBUM, TypeCadre, false);
                ApplyLisereEvent(this, args);
                if (ckbAppliquerCadresPage.IsChecked == true) {
					args = new ApplyLisereEventArgs(ApplyLisereEventArgs.ContainerType.PAGE, TypeCadre, EpaisseurLisere, CouleurLisere);
					ApplyLisereEvent(this, args);                
                }
            }
        }
        /// <summary>
        /// One-way binding with this control as explicit source, so a checkbox shows the string
        /// property but never writes back into it.
        /// </summary>
        private static Binding GetBinding(UCLisereEffects lisere, string propertyName)
        {
			Binding binding = new Binding(propertyName);
			binding.Source = lisere;
			binding.Mode = BindingMode.OneWay;
			return binding;
        }

        /// <summary>
        /// Re-sends the apply event after a thickness or colour change. The album box is tried
        /// first, so with both boxes checked only the ALBUM event goes out, and nothing is sent
        /// when neither is checked.
        /// </summary>
        private static void RefreshCadresLies(UCLisereEffects lisere)
        {
            // Values set before initialization completes, such as XAML initial values, raise no
            // event.
            if (!lisere.IsInitialized)
                return;

            if (lisere.ckbAppliquerCadresAlbum.IsChecked == true)
			    lisere.ckbAppliquerCadresAlbum_Checked(null, null);
			else if (lisere.ckbAppliquerCadresPage.IsChecked == true)
                lisere.ckbAppliquerCadresPage_Checked(null, null);
        }
        /// <summary>
        /// Shared pattern for thickness and colour: the new value is already stored when the
        /// callback runs, so the re-sent event carries it.
        /// </summary>
        public static void OnEpaisseurLiserePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UCLisereEffects lisere = d as UCLisereEffects;
            RefreshCadresLies(lisere);
        }

        public static void OnCouleurLiserePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            UCLisereEffects lisere = d as UCLisereEffects;
            RefreshCadresLies(lisere);
        }

        public static void OnTypeCadrePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
			UCLisereEffects lisere = d as UCLisereEffects;
            // Unchecking here does not set _resetCheckbox, so the Unchecked handlers still send
            // removal events, and they carry UNDEF as frame type because the new value is already
            // stored. The page box is cleared first, so the album Unchecked handler finds it
            // unchecked and re-applies no page border.
            if ((ApplyLisereEventArgs.FrameType)e.NewValue == ApplyLisereEventArgs.FrameType.UNDEF)
            {
                lisere.ckbAppliquerCadresPage.IsChecked = false;
                lisere.ckbAppliquerCadresAlbum.IsChecked = false;
                return;
            }
            // Switching between TEXT and PICTURE only replaces the label and tooltip bindings:
            // checked boxes stay checked and no event is raised. ContentProperty and
            // ToolTipProperty are the inherited dependency properties that CheckBox also uses.
            if ((ApplyLisereEventArgs.FrameType)e.NewValue == ApplyLisereEventArgs.FrameType.TEXT)
            {
                lisere.ckbAppliquerCadresPage.SetBinding(ContentProperty, GetBinding(lisere, "TexteAppliquerParametreCadresTextePage"));
                lisere.ckbAppliquerCadresPage.SetBinding(ToolTipProperty, GetBinding(lisere, "ToolTipAppliquerParametreCadresTextePage"));
                lisere.ckbAppliquerCadresAlbum.SetBinding(ContentProperty, GetBinding(lisere, "TexteAppliquerParametreCadresTexteAlbum"));
                lisere.ckbAppliquerCadresAlbum.SetBinding(ToolTipProperty, GetBinding(lisere, "ToolTipAppliquerParametreCadresTexteAlbum"));
            }
            // Any frame type other than UNDEF, TEXT and PICTURE leaves the previous bindings in
            // place.
            if ((ApplyLisereEventArgs.FrameType)e.NewValue == ApplyLisereEventArgs.FrameType.PICTURE)
            {
                lisere.ckbAppliquerCadresPage.SetBinding(ContentProperty, GetBinding(lisere, "TexteAppliquerParametreCadresPhotoPage"));
                lisere.ckbAppliquerCadresPage.SetBinding(ToolTipProperty, GetBinding(lisere, "ToolTipAppliquerParametreCadresPhotoPage"));
                lisere.ckbAppliquerCadresAlbum.SetBinding(ContentProperty, GetBinding(lisere, "TexteAppliquerParametreCadresPhotoAlbum"));
                lisere.ckbAppliquerCadresAlbum.SetBinding(ToolTipProperty, GetBinding(lisere, "ToolTipAppliquerParametreCadresPhotoAlbum"));
            }        
        }

        
    }
}
