using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace Zenrotix.TelriTia.Tools
{
    /// <summary>
    /// Logique d'interaction pour UCEffectTextArea.xaml
    /// </summary>
    public partial class UCEffectTextArea : UserControl
    {
        /// <summary>
        /// Dependency Property pour la police du texte
        /// </summary>
        public static DependencyProperty TextFontProperty = DependencyProperty.Register("TextFont", typeof(FontFamily), typeof(UCEffectTextArea), new PropertyMetadata(new FontFamily()));
        /// <summary>
        /// DependencyProperty permettant de fixer ou de récupérer la Font du texte.
        /// </summary>
        public FontFamily TextFont
        {
            get { return (FontFamily)GetValue(TextFontProperty); }
            set
            {
                // The boxed value is compared by value, so assigning the current value makes no
                // SetValue call and raises no change notification.
                if (!object.Equals(GetValue(TextFontProperty), value))
                {
                    SetValue(TextFontProperty, value);
                }

                if (IsInitialized)
                {
                    // Assigning the item that is already selected raises no SelectionChanged. This
                    // ends the round trip that starts in cboSelectionPolice_SelectionChanged.
                    this.cboSelectionPolice.SelectedItem = value;
                }
            }
        }

        /// <summary>
        /// Dependency Property pour la taille du texte
        /// </summary>
        public static DependencyProperty TextFontSizeProperty = DependencyProperty.Register("TextFontSize", typeof(double), typeof(UCEffectTextArea), new PropertyMetadata(10.0));
        /// <summary>
        /// DependencyProperty permettant de fixer ou de récupérer la Size du texte.
        /// </summary>
        public double TextFontSize
        {
            get { return (double)GetValue(TextFontSizeProperty); }
            set
            {
                if (!GetValue(TextFontSizeProperty).Equals(value))
                {
                    SetValue(TextFontSizeProperty, value);
                }
                if (this.IsInitialized)
                {
                    // ToString and the double.TryParse in txtTaille_TextChanged both use the
                    // current culture, so 10.5 round-trips. The TextChanged raised here sets the
                    // same size again, rewrites identical text and stops.
                    this.txtTaille.Text = value.ToString();
                }
            }
        }


        /// <summary>
        /// Dependency Property pour le style du texte
        /// </summary>
        public static DependencyProperty TextFontStyleProperty = DependencyProperty.Register("TextFontStyle", typeof(FontStyle), typeof(UCEffectTextArea), new PropertyMetadata(FontStyles.Normal));
        /// <summary>
        /// DependencyProperty permettant de fixer ou de récupérer le style du texte.
        /// </summary>
        public FontStyle TextFontStyle
        {
            get { return (FontStyle)GetValue(TextFontStyleProperty); }
            set
            {
                if (!GetValue(TextFontStyleProperty).Equals(value))
                {
                    SetValue(TextFontStyleProperty, value);
                }
                if (this.IsInitialized)
                {
                    // A change of IsChecked here raises Checked or Unchecked, which comes back
                    // into this setter through UpdateTextStyle. So if the button was checked, any
                    // style other than Italic (such as Oblique) is replaced by Normal.
                    this.tgbItalic.IsChecked = value == FontStyles.Italic;
                }
            }
        }

        /// <summary>
        /// Dependency Property pour la graisse du texte
        /// </summary>
        public static DependencyProperty TextFontWeightProperty = DependencyProperty.Register("TextFontWeight", typeof(FontWeight), typeof(UCEffectTextArea), new PropertyMetadata(FontWeights.Normal));
        /// <summary>
        /// DependencyProperty permettant de fixer ou de récupérer la graisse du texte.
        /// </summary>
        public FontWeight TextFontWeight
        {
            get { return (FontWeight)GetValue(TextFontWeightProperty); }
            set
            {
                if (!GetValue(TextFontWeightProperty).Equals(value))
                {
                    SetValue(TextFontWeightProperty, value);
                }

                if (this.IsInitialized)
                {
                    // A change of IsChecked here comes back into this setter through
                    // UpdateTextWeight. So if the button was checked, any weight other than Bold
                    // (such as SemiBold) is replaced by Normal.
                    this.tgbGras.IsChecked = value == FontWeights.Bold;
                }
            }
        }


        /// <summary>
        /// Dependency Property pour l'alignement du texte
        /// </summary>
        public static DependencyProperty TextAlignmentProperty = DependencyProperty.Register("TextAlignment", typeof(TextAlignment), typeof(UCEffectTextArea), new PropertyMetadata(TextAlignment.Left));
        /// <summary>
        /// DependencyProperty permettant de fixer ou de récupérer l'alignement du texte.
        /// </summary>
        public TextAlignment TextAlignment
        {
            get { return (TextAlignment)GetValue(TextAlignmentProperty); }
            set
            {
                if (!GetValue(TextAlignmentProperty).Equals(value))
                {
                    SetValue(TextAlignmentProperty, value);
                }

                if (this.IsInitialized)
                {
                    // The flag silences tgbAlignment_Checked and tgbAlignment_Unchecked while the
                    // three buttons are set below. Without it, each assignment would re-run the
                    // exclusive-selection logic and call back into this setter. For Justify, all
                    // three buttons end up unchecked, because the guard also skips the fallback
                    // that would force Left.
                    this._init = true;
                    this.tgbAlignmentLeft.IsChecked = (value == TextAlignment.Left);
                    this.tgbAlignmentCenter.IsChecked = (value == TextAlignment.Center);
                    this.tgbAlignmentRight.IsChecked = (value == TextAlignment.Right);
                    this._init = false;
                }
            }
        }


        /// <summary>
        /// Dependency Property pour la couleur du texte
        /// </summary>
        public static DependencyProperty TextColorProperty = DependencyProperty.Register("TextColor", typeof(Color), typeof(UCEffectTextArea), new PropertyMetadata(Colors.White));
        /// <summary>
        /// DependencyProperty permettant de fixer ou de récupérer la Color du texte.
        /// </summary>
        public Color TextColor
        {
            get { return (Color)GetValue(TextColorProperty); }
            set
            {
                // No control is updated here. scpTextColor follows this property through its
                // TwoWay binding in the XAML.
                if (!GetValue(TextColorProperty).Equals(value))
                {
                    SetValue(TextColorProperty, value);
                }
            }
        }


        /// <summary>
        /// Dependency Property pour la couleur de fond du texte
        /// </summary>
        public static DependencyProperty TextBackgroundColorProperty = DependencyProperty.Register("TextBackgroundColor", typeof(Color), typeof(UCEffectTextArea), new PropertyMetadata(Colors.Transparent));
        /// <summary>
        /// DependencyProperty permettant de fixer ou de récupérer la couleur de fond du texte.
        /// </summary>
        public Color TextBackgroundColor
        {
            get { return (Color)GetValue(TextBackgroundColorProperty); }
            set
            {
                // The checkbox is synced only when this CLR setter runs. Values coming through the
                // TwoWay binding from scpBackColor go straight to SetValue and never reach it.
                if (!GetValue(TextBackgroundColorProperty).Equals(value))
                {
                    SetValue(TextBackgroundColorProperty, value);
                    // Only the exact value #00FFFFFF counts as transparent. Another fully
                    // transparent colour such as #00000000 unchecks the box. Checking the box sets
                    // Transparent again, which equals the stored value, so there is no loop.
                    if (value == Colors.Transparent)
                    {
                        this.chkBackColor.IsChecked = true;
                    }
                    else
                    {
                        this.chkBackColor.IsChecked = false;
                    }
                }
            }
        }

        /// <summary>
        /// Contient la valeur texte à attribuer au sélectionneur de police
        /// </summary>  
        public string TextePolice { set { this.lblSelectionPolice.Content = value; } }
        /// <summary>
        /// Contient la valeur texte à attribuer au sélectionneur de couleur de texte
        /// </summary>
        public string TexteCouleurTexte { set { this.lblTextColor.Content = value; } }
        /// <summary>
        /// Contient la valeur texte à attribuer au sélectionneur de couleur de fond
        /// </summary>
        public string TexteCouleurFond { set { this.lblBackColor.Content = value; } }
        /// <summary>
        /// Contient la valeur texte à attribuer à la case à cocher pour mettre à transparent
        /// </summary>
        public string TexteCouleurFondTransparent { set { this.chkBackColor.Content = value; } }
        /// <summary>
        /// Contient la valeur texte à attribuer au texte pour mettre en gras
        /// </summary>
        public string TexteGras { set { this.txtGras.Text = value; } }
        /// <summary>
        /// Contient la valeur texte à attribuer au tooltip pour le bouton pour mettre en gras
        /// </summary>
        public string ToolTipGras { set { this.tgbGras.ToolTip = value; } }
        /// <summary>
        /// Contient la valeur texte à attribuer au texte  pour mettre en italique
        /// </summary>
        public string TexteItalique { set { this.txtItalic.Text = value; } }
        /// <summary>
        /// Contient la valeur texte à attribuer au tooltip du bouton pour mettre en italique
        /// </summary>
        public string ToolTipItalique { set { this.tgbItalic.ToolTip = value; } }
        /// <summary>
        /// Contient la valeur texte à attribuer au tooltip du bouton pour l'alignement à gauche
        /// </summary>
        public string TexteAlignementTexteGauche { set { this.tgbAlignmentLeft.ToolTip = value; } }
        /// <summary>
        /// Contient la valeur texte du tooltip pour l'alignement au centre
        /// </summary>
        public string TexteAlignementTexteCentre { set { this.tgbAlignmentCenter.ToolTip = value; } }
        /// <summary>
        /// Contient la valeur texte du tooltip pour l'alignement à droite
        /// </summary>
        public string TexteAlignementTexteDroite { set { this.tgbAlignmentRight.ToolTip = value; } }

        #region Constructeurs
        /// <summary>
        /// Initialize a new instance of the<see cref="UCEffectTextArea"/> class
        /// </summary>
        public UCEffectTextArea()
        {
            // This must run first, because it creates cboSelectionPolice and the other named
            // controls used below.
            InitializeComponent();

            // On met la liste des polices à jours
            this.cboSelectionPolice.Items.Clear();
            // This stays 0, the first enumerated family, when no family's Source is exactly
            // "Arial" (case-sensitive).
            int arial = 0;
            foreach (FontFamily police in Fonts.SystemFontFamilies)
            {
                this.cboSelectionPolice.Items.Add(police);
                if (police.Source == "Arial")
                {
                    // If several families match, the last one wins.
                    arial = this.cboSelectionPolice.Items.Count - 1;
                }
            }
            // This raises SelectionChanged, which pushes the chosen family into TextFont. TextFont
            // therefore starts at this family rather than the metadata default.
            this.cboSelectionPolice.SelectedIndex = arial;
        }

        #endregion Constructeurs

        /// <summary>
        /// Méthode permettant de mettre à jour les dépandency property du texte
        /// </summary>
        private void UpdateTextStyle()
        {
            // Si le composant est initialisé
            if (this.IsInitialized)
            {
                // Only an explicit true counts; a null IsChecked maps to Normal.
                this.TextFontStyle = this.tgbItalic.IsChecked == true ? FontStyles.Italic : FontStyles.Normal;
            }
        }

        /// <summary>
        /// Méthode permettant de mettre à jour les dépandency property du texte
        /// </summary>
        private void UpdateTextWeight()
        {
            // Si le composant est initialisé
            if (this.IsInitialized)
            {
                // Only an explicit true counts; a null IsChecked maps to Normal.
                this.TextFontWeight = this.tgbGras.IsChecked == true ? FontWeights.Bold : FontWeights.Normal;
            }
        }

        /// <summary>
        /// Méthode permettant de mettre à jour la dépandency property de l'alignement du texte
        /// </summary>
        private void UpdateTextAlignment()
        {
            // Si le composant est initialisé
            if (this.IsInitialized)
            {
                // The first checked button wins, in the order Left, Center, Right. If none is
                // checked, the result is Left.
                this.TextAlignment = this.tgbAlignmentLeft.IsChecked == true ? TextAlignment.Left : (this.tgbAlignmentCenter.IsChecked == true ? TextAlignment.Center : (this.tgbAlignmentRight.IsChecked == true ? TextAlignment.Right : TextAlignment.Left));
            }
        }

        #region Evenements

        /// <summary>
        /// L'utilisateur a coché le bouton pour mettre en gras
        /// </summary>
        /// <param name="sender">Control a l'origine de l'evenement</param>
        /// <param name="e">Parametre de l'evenement</param>
        private void tgbGras_Checked(object sender, RoutedEventArgs e)
        {
            UpdateTextWeight();
        }

        /// <summary>
        /// L'utilisateur a décoché le bouton pour mettre en gras
        /// </summary>
        /// <param name="sender">Control a l'origine de l'evenement</param>
        /// <param name="e">Parametre de l'evenement</param>
        private void tgbGras_Unchecked(object sender, RoutedEventArgs e)
        {
            UpdateTextWeight();
        }

        /// <summary>
        /// L'utilisateur a coché le bouton pour mettre en italique
        /// </summary>
        /// <param name="sender">Control a l'origine de l'evenement</param>
        /// <param name="e">Parametre de l'evenement</param>
        private void tgbItalic_Checked(object sender, RoutedEventArgs e)
        {
            UpdateTextStyle();
        }

        /// <summary>
        /// L'utilisateur a décoché le bouton pour mettre en italique
        /// </summary>
        /// <param name="sender">Control a l'origine de l'evenement</param>
        /// <param name="e">Parametre de l'evenement</param>
        private void tgbItalic_Unchecked(object sender, RoutedEventArgs e)
        {
            UpdateTextStyle();
        }

        /// <summary>
        /// L'utilisateur a changé de police dans le combo box
        /// </summary>
        /// <param name="sender">Control a l'origine de l'evenement</param>
        /// <param name="e">Parametre de l'evenement</param>
        private void cboSelectionPolice_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null SelectedItem casts to null and is passed on unchanged as TextFont.
            FontFamily police = (FontFamily)cboSelectionPolice.SelectedItem;
            this.TextFont = police;
        }

        /// <summary>
        /// L'utilisateur a modifé la taille du texte
        /// </summary>
        /// <param name="sender">Control a l'origine de l'evenement</param>
        /// <param name="e">Parametre de l'evenement</param>
        private void txtTaille_TextChanged(object sender, TextChangedEventArgs e)
        {
            double taille = this.FontSize;
            // TryParse leaves 0 on failure, and the range check rejects that. An empty or
            // unparsable box therefore keeps the previous size. For example, "12" gives 12, ""
            // gives 0 (ignored), and "1000" is rejected.
            double.TryParse(txtTaille.Text, out taille);
            if (taille > 0 && taille < 1000)
            {
                this.TextFontSize = taille;
            }
        }

        /// <summary>
        /// L'utilisateur a coché la case à cocher pour mettre la couleur de fond à transparent
        /// </summary>
        /// <param name="sender">Control a l'origine de l'evenement</param>
        /// <param name="e">Parametre de l'evenement</param>
        private void chkBackColor_Checked(object sender, RoutedEventArgs e)
        {
            TextBackgroundColor = Colors.Transparent;
        }

        /// <summary>
        /// L'utilisateur a décoché la case à cocher pour mettre la couleur de fond à transparent
        /// </summary>
        /// <param name="sender">Control a l'origine de l'evenement</param>
        /// <param name="e">Parametre de l'evenement</param>
        private void chkBackColor_Unchecked(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>
        /// Indique si le changement d'alignement est déjà en cours d'execution pour eviter les recursions sanglantes
        /// </summary>      
        private bool _init = false;

        /// <summary>
        /// L'utilisateur a modifé l'alignement du texte en cochant un des boutons
        /// </summary>
        /// <param name="sender">Control a l'origine de l'evenement</param>
        /// <param name="e">Parametre de l'evenement</param>
        private void tgbAlignment_Checked(object sender, RoutedEventArgs e)
        {
            if (this._init == false && IsInitialized)
            {
                // This makes the buttons behave like radio buttons. Unchecking the other two
                // raises Unchecked while the sender is already checked, so the fallback to Left
                // does not trigger.
                this.tgbAlignmentLeft.IsChecked = sender == this.tgbAlignmentLeft;
                this.tgbAlignmentCenter.IsChecked = sender == this.tgbAlignmentCenter;
                this.tgbAlignmentRight.IsChecked = sender == this.tgbAlignmentRight;
                UpdateTextAlignment();
            }
        }

        /// <summary>
        /// L'utilisateur a modifé l'alignement du texte en décochant un des boutons
        /// </summary>
        /// <param name="sender">Control a l'origine de l'evenement</param>
        /// <param name="e">Parametre de l'evenement</param>
        private void tgbAlignment_Unchecked(object sender, RoutedEventArgs e)
        {
            if (this._init == false && IsInitialized)
            {
                // Unchecking the active button would leave no alignment selected, so Left is
                // checked instead. Its Checked handler then runs the exclusive selection. For
                // example, clicking a checked Center yields Left.
                if (this.tgbAlignmentLeft.IsChecked == false && this.tgbAlignmentCenter.IsChecked == false && this.tgbAlignmentRight.IsChecked == false)
                    this.tgbAlignmentLeft.IsChecked = true;
                UpdateTextAlignment();
            }
        }


        private void txtTaille_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            try
            {
                // The result is discarded; the call only tests whether the typed text parses as an
                // Int32. Digits pass, while a letter, a sign alone or a decimal separator throws
                // and is swallowed.
                Convert.ToInt32(e.Text);
            }
            catch
            {
                // Marking the input handled stops it from reaching the TextBox.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Gère l'évènement du clic sur le bouton pour diminué la taille du texte
        /// </summary>
        private void btnTailleMoins_Click(object sender, RoutedEventArgs e)
        {
            // The size never goes below 1. For example, 1.5 becomes 1 rather than 0.5.
            this.TextFontSize = Math.Max(1, TextFontSize - 1);
        }

        /// <summary>
        /// Gère l'évènement du clic sur le bouton pour augmenter la taille du texte
        /// </summary>
        private void btnTaillePlus_Click(object sender, RoutedEventArgs e)
        {
            // The size never goes above 999, which stays inside the 0 to 1000 range that
            // txtTaille_TextChanged accepts.
            this.TextFontSize = Math.Min(999, TextFontSize + 1);
        }

        #endregion Evenements
    }
}
