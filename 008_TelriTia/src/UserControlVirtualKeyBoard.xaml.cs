/*
 * Shows an on-screen keyboard that builds a grid of buttons from a VirtualKeyBoard layout and
 * types into a single target, which may be a TextBox, PasswordBox or WebBrowser. A GetClavier
 * overload sets the target, rebuilds the buttons when the layout key changes, and shows the
 * control. It can also recolour the target's border and hook MouseLeave so the keyboard hides
 * itself, and eventClear undoes both and drops the target. Character buttons insert their current
 * caption at the caret. Function buttons toggle Shift, AltGr and Caps, which rewrite every
 * character caption from the key's Touches list, or perform space, backspace, enter and tab.
 * Shift, AltGr and Caps share flags, and pressing any of them first clears the other two; for a
 * WebBrowser, keystrokes go through SendKeys and the MSHTML document.
 */
using Microsoft.Win32;
using Zenrotix.TelriTia.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization.Json;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

using Application = System.Windows.Application;
using Button = System.Windows.Controls.Button;
using Cursors = System.Windows.Input.Cursors;
using MessageBox = System.Windows.MessageBox;
using Padding = System.Windows.Thickness;
using Panel = System.Windows.Controls.Panel;
using Size = System.Windows.Size;
using TextBox = System.Windows.Controls.TextBox;
using UserControl = System.Windows.Controls.UserControl;


namespace TelriTia
{
    public partial class UserControlVirtualKeyBoard : UserControl
    {
        /// <summary>
        /// Bubbling routed event, raised only from the Enter branch of btnClavierFonction_Click
        /// when the target is a single-line TextBox or a PasswordBox.
        /// </summary>
        public static readonly RoutedEvent CloseEvent =
            EventManager.RegisterRoutedEvent("Close", RoutingStrategy.Bubble,
            typeof(RoutedEventHandler), typeof(UserControlVirtualKeyBoard));

        /// <summary>
        /// Wrapper that lets handlers be attached with += while storing them in the routed event
        /// system under CloseEvent.
        /// </summary>
        public event RoutedEventHandler Close
        {
            add { AddHandler(CloseEvent, value); }
            remove { RemoveHandler(CloseEvent, value); }
        }

        /// <summary>
        /// Border colour, converted with BrushConverter, that is applied to the target while it is
        /// decorated.
        /// </summary>
        const string _BORDERBOX = "Aqua";
        /// <summary>
        /// Background colour of the Shift and AltGr buttons while their modifier is on.
        /// </summary>
        const string _FONT_ACTIF_SHIFT = "#00ffff";

        #region Variables

        /// <summary>
        /// Maps each layout key to its button. InitialiseClavier rebuilds it, the modifier actions
        /// walk it to rewrite captions, and Rezize walks it to set font sizes.
        /// </summary>
        private Dictionary<VirtualKey, Button> _ButtonList;

        /// <summary>
        /// Shift state; it flips on each Shift press and is cleared after one character is typed.
        /// </summary>
        private bool _Shift = false;

        /// <summary>
        /// AltGr state; like Shift, it is cleared after one character is typed.
        /// </summary>
        private bool _Alt = false;

        /// <summary>
        /// Caps state; unlike Shift and AltGr, it survives character clicks and is cleared only by
        /// Caps, Shift or AltGr presses.
        /// </summary>
        private bool _Caps = false;

        //---c'est la control qui s'affiche dans le panel
        //attention pour l'import du folder elle peut etre nulle
        private FrameworkElement _Target;

        /// <summary>
        /// True while the target's border has been replaced; tells eventClear to restore
        /// _OriginalBorderOfBoxToChange.
        /// </summary>
        private bool _DecorBoxToChange = false;

        /// <summary>
        /// True while BoxToChange_MouseLeave is attached to the target. It prevents a second
        /// attachment and tells eventClear to detach the handler.
        /// </summary>
        private bool _txtLostFocusEvent = false;

        /// <summary>
        /// Border brush saved just before the target is decorated.
        /// </summary>
        private Brush _OriginalBorderOfBoxToChange;

        #endregion

        /// <summary>
        /// Layout currently built in grdClavier. It starts as UNDEF, so the first getClavier call
        /// always builds the buttons.
        /// </summary>
        private VirtualKeyBoard.CLEF_CLAVIER _ClefClavier = VirtualKeyBoard.CLEF_CLAVIER.UNDEF;

        #region init control and method

        /// <summary>
        /// constructor .
        /// </summary>
        public UserControlVirtualKeyBoard()
        {
            InitializeComponent();
        }

        ~UserControlVirtualKeyBoard()
        {
            // Finalizers run on a separate thread, so the cleanup is queued onto the control's
            // Dispatcher, where the target's properties and events can be touched.
            Dispatcher.BeginInvoke(new Action(eventClear));
        }

        #endregion init control and method
        #region properties

        /// <summary>
        /// Obtient le TextBox du clavier en cours d'utilisation
        /// </summary>
        public TextBox TextBox
        {
            // Null when no target is set or when the target is not a TextBox; the PasswordBox and
            // WebBrowser properties follow the same rule.
            get { return _Target as TextBox; }
        }

        /// <summary>
        /// Obtient le PasswordBox du clavier en cours d'utilisation
        /// </summary>
        public PasswordBox PasswordBox
        {
            get { return _Target as PasswordBox; }
        }

        /// <summary>
        /// Obtient le WebBrowser du clavier en cours d'utilisation
        /// </summary>
        public WebBrowser WebBrowser
        {
            get { return _Target as WebBrowser; }
        }

        /// <summary>
        /// Obtient la cible du clavier en cours d'utilisation
        /// </summary>
        public FrameworkElement Target
        {
            get
            {
                return _Target;
            }
        }


        #endregion
        #region closing and showing the clavier

        /// <summary>
        /// obtient le clavier Tactile correspondant au choix passé en parametre en permetant
        /// la saisie dans un textBox normal
        /// </summary>
        /// <param name="clefClavier"></param>
        /// <param name="txtBk"></param>
        public void GetClavier(VirtualKeyBoard.CLEF_CLAVIER clefClavier, TextBox txtBk)
        {
            // The two-argument overloads go straight to the private getClavier, so there is no
            // border decoration, no MouseLeave hook and no pointer move.
            getClavier(clefClavier, txtBk);
        }

        /// <summary>
        /// obtient le clavier Tactile correspondant au choix passé en parametre en permetant
        /// la saisie dans un textBox normal et en decorant éventuellement le textBox en mode Focus avec
        /// le parametre decorTxtBox
        /// </summary>
        /// <param name="clefClavier"></param>
        /// <param name="txtBk"></param>
        public void GetClavier(VirtualKeyBoard.CLEF_CLAVIER clefClavier, TextBox txtBk, bool decorTxtBox)
        {
            // Asking for decoration also always asks for the MouseLeave auto-hide, through the
            // final true.
            getClavier(clefClavier, txtBk, decorTxtBox, true);
        }

        /// <summary>
        /// obtient le clavier Tactile correspondant au choix passé en parametre en permetant
        /// la saisie dans un textBox normal et en decorant éventuellement le textBox en mode Focus avec
        /// le boolean decorTxtBox et en fermant le clavier en appuyant le boolean txtLostFocusEvent
        /// </summary>
        /// <param name="clefClavier"></param>
        /// <param name="txtBk"></param>
        /// <param name="decorTxtBox"></param>
        public void GetClavier(VirtualKeyBoard.CLEF_CLAVIER clefClavier, TextBox txtBk, bool decorTxtBox, bool txtLostFocusEvent)
        {
            // Passes both flags through, so a caller can decorate without the auto-hide or the
            // other way round.
            getClavier(clefClavier, txtBk, decorTxtBox, txtLostFocusEvent);
        }

        /// <summary>
        /// obtient le clavier Tactile correspondant au choix passé en parametre en permetant
        /// la saisie dans un passwordBox
        /// </summary>
        /// <param name="clefClavier"></param>
        /// <param name="txtBk"></param>
        public void GetClavier(VirtualKeyBoard.CLEF_CLAVIER clefClavier, PasswordBox txtBk)
        {
            getClavier(clefClavier, txtBk);
        }

        /// <summary>
        /// obtient le clavier Tactile correspondant au choix passé en parametre en permetant
        /// la saisie dans un passwordBox et en decorant éventuellement le textBox en mode Focus avec
        /// le parametre decorTxtBox
        /// </summary>
        /// <param name="clefClavier"></param>
        /// <param name="txtBk"></param>
        public void GetClavier(VirtualKeyBoard.CLEF_CLAVIER clefClavier, PasswordBox txtBk, bool decorTxtBox)
        {
            // Same defaults as the TextBox overload: decoration on request, with auto-hide always
            // requested.
            getClavier(clefClavier, txtBk, decorTxtBox, true);
        }

        /// <summary>
        /// obtient le clavier Tactile correspondant au choix passé en parametre en permetant
        /// la saisie dans un WebBrowser
        /// </summary>
        /// <param name="clefClavier"></param>
        /// <param name="webBk"></param>
        public void GetClavier(VirtualKeyBoard.CLEF_CLAVIER clefClavier, WebBrowser webBk)
        {
            getClavier(clefClavier, webBk);
        }

        /// <summary>
        /// Core show step shared by every overload: it releases any previous target, checks the
        /// control type, rebuilds the layout only when needed, then makes the keyboard visible and
        /// focuses the target.
        /// </summary>
        private void getClavier(VirtualKeyBoard.CLEF_CLAVIER clefClavier, FrameworkElement target)
        {
            // Calling again with the same target keeps its decoration and hook. Switching to
            // another target restores the old one's border and detaches its handler first.
            if (!ReferenceEquals(_Target, target))
            {
                eventClear();
            }

            // A null target also fails these checks and throws. Because eventClear may already
            // have run, a rejected control leaves the keyboard with no target.
            if (!((target is TextBox) || (target is PasswordBox) || (target is WebBrowser)))
            {
                throw new Exception("VirtualKeyBoard: unsupported control type");
            }

            _Target = target;

            // Showing the same layout again reuses the existing buttons along with their current
            // Shift, AltGr or Caps captions.
            if (_ClefClavier == VirtualKeyBoard.CLEF_CLAVIER.UNDEF || clefClavier != _ClefClavier)
            {
                InitialiseClavier(clefClavier);
            }

            this.Visibility = Visibility.Visible;

            // Focus goes to the target so typing starts at its caret.
            TargetFocus();
        }

        /// <summary>
        /// Affiche le clavier avec paramétres de décoration et de fermeture automatique
        /// </summary>
        public void getClavier(VirtualKeyBoard.CLEF_CLAVIER clefClavier, FrameworkElement txtBk, bool decorTxtBox, bool txtLostFocusEvent)
        {
            // Public full form: it runs the core show step, then applies the optional decoration
            // and auto-hide, and finally moves the mouse pointer onto the keyboard.
            getClavier(clefClavier, txtBk);

            // Only a Control has BorderBrush and MouseLeave handling here. A WebBrowser is not a
            // Control, so it is never decorated or hooked.
            _DecorBoxToChange = decorTxtBox && (_Target is Control);

            if (_DecorBoxToChange)
            {
                _OriginalBorderOfBoxToChange = (_Target as Control).BorderBrush;
                (_Target as Control).BorderBrush = (Brush)new System.Windows.Media.BrushConverter().ConvertFromString(_BORDERBOX);
            }

            // The hook is attached at most once. While it is on, a new txtLostFocusEvent value is
            // ignored until eventClear resets the flag.
            if (!_txtLostFocusEvent)
            {
                if (txtLostFocusEvent && _Target is Control)
                {
                    _txtLostFocusEvent = txtLostFocusEvent;
                    (_Target as Control).MouseLeave += new MouseEventHandler(BoxToChange_MouseLeave);
                }
            }

            // The pointer goes to this control's top-left in main-window coordinates, plus a
            // quarter of the parent grid's width on X and a quarter of its height on Y. For
            // example, at (100, 400) with an 800x300 grid, the pointer goes to (300, 475).
            Point positionUser = this.TranslatePoint(new Point(0, 0), Application.Current.MainWindow);
            Grid parent = this.Parent as Grid;
            double x_offset = parent.ActualHeight / 4;
            double y_offset = parent.ActualWidth / 4;

            WpfUtil.SetCursorPos((int)positionUser.X + (int)y_offset, (int)positionUser.Y + (int)x_offset);

        }

        /// <summary>
        /// Permet de cacher le clavier
        /// </summary>
        public void HideClavier()
        {
            // Only hides the keyboard; the target, its decoration and its MouseLeave hook stay in
            // place for the next show.
            this.Visibility = Visibility.Hidden;
        }

        /// <summary>
        /// Permet de cacher le clavier et de libérer la cible
        /// </summary>
        public void HideClavierChampsClassique()
        {
            this.Visibility = Visibility.Hidden;

            // Unlike HideClavier, this also restores the border, detaches the hook and drops the
            // target.
            eventClear();
        }

        /// <summary>
        /// Both undo steps read _Target, so they must run before it is set to null. The flags are
        /// set only when the target is a Control, which keeps the casts non-null.
        /// </summary>
        private void eventClear()
        {
            if (_DecorBoxToChange)
            {
                _DecorBoxToChange = false;
                (_Target as Control).BorderBrush = _OriginalBorderOfBoxToChange;
            }

            if (_txtLostFocusEvent)
            {
                _txtLostFocusEvent = false;
                (_Target as Control).MouseLeave -= new MouseEventHandler(BoxToChange_MouseLeave);
            }

            _Target = null;
        }

        /// <summary>
        /// Rebuilds grdClavier for a layout. It removes only the buttons this control created, so
        /// other children of the grid stay. It then makes one row per layout height unit and one
        /// column per width unit, and places each key at PosX/PosY spanning Width by Height cells.
        /// </summary>
        private void InitialiseClavier(VirtualKeyBoard.CLEF_CLAVIER clefClavier)
        {
            _ClefClavier = clefClavier;

            if (_ButtonList != null)
            {
                foreach (Button oldBtn in _ButtonList.Values)
                {
                    grdClavier.Children.Remove(oldBtn);
                }
            }
            grdClavier.RowDefinitions.Clear();
            grdClavier.ColumnDefinitions.Clear();

            _ButtonList = new Dictionary<VirtualKey, Button>();

            // _Kb must be set before GetSizeFont runs, because the font size is computed from its
            // Height and Width.
            _Kb = VirtualKeyBoard.GetVirtualKeyBoard(clefClavier);

            // One font size is computed per build from the parent's current size; Rezize
            // recomputes it later.
            double fontSize = GetSizeFont();

            //On met le nombre de lignes du clavier
            for (int i = 0; i < _Kb.Height; i++)
            {
                RowDefinition rn = new RowDefinition();
                grdClavier.RowDefinitions.Add(new RowDefinition());
            }

            //On met le nombre de colonnes du clavier
            for (int j = 0; j < _Kb.Width; j++)
            {
                ColumnDefinition cn = new ColumnDefinition();
                grdClavier.ColumnDefinitions.Add(cn);
            }

            //Ici on va créer les boutons
            foreach (VirtualKey vk in _Kb.Keys)
            {
                Button btnTemp = new Button();
                btnTemp.Opacity = 1;
                //Sertà gérer la position de la colonne dans la grid
                Grid.SetColumn(btnTemp, vk.PosX);
                //Sert à compléter la grid (si la touche est plus grande qu'une portion de grille)
                Grid.SetColumnSpan(btnTemp, vk.Width);
                //Sert à gérer la position de la ligne dans la grid
                Grid.SetRow(btnTemp, vk.PosY);
                //Sert à compléter la grid (si la touche est plus longue qu'une portion de grille)
                Grid.SetRowSpan(btnTemp, vk.Height);
                //Met le bouton dans la grid du clavier
                grdClavier.Children.Add(btnTemp);

                //Si c'est une touche de fonction
                if (vk.IsFonctionTouche)
                {
                    // A function key's caption is its vk.Fonction value, which
                    // btnClavierFonction_Click matches with Equals to pick the action.
                    btnTemp.Click += btnClavierFonction_Click;
                    //On lui met la touche
                    btnTemp.Content = vk.Fonction;
                }
                //Si c'est une touche de caractère
                else
                {
                    // A character key starts with its unshifted symbol, Touches[0], and only
                    // character keys get the computed font size here.
                    btnTemp.Click += btnClavier_Click;
                    //On met le texte non shifter
                    btnTemp.Content = vk.Touches[0];
                    btnTemp.FontSize = fontSize;
                }

                _ButtonList.Add(vk, btnTemp);
            }
        }

        #endregion closing and showing the clavier initialisation and resizing
        #region init virtual clavier

        /// <summary>
        /// Reapplies the font size after the parent changes size. It does nothing before the first
        /// layout build and touches only buttons whose caption is a string.
        /// </summary>
        public void Rezize()
        {
            if (_Kb == null || _ButtonList == null)
            {
                return;
            }

            double fontSize = GetSizeFont();
            foreach (Button btn in _ButtonList.Values)
            {
                if (btn.Content is string)
                {
                    btn.FontSize = fontSize;
                }
            }
        }

        /// <summary>
        /// Calculer une taille de police en fonction des bouton du clavier
        /// </summary>
        /// <returns></returns>
        private double GetSizeFont()
        {
            // Without a layout there is nothing to size, so 0 is returned.
            if (_Kb == null)
            {
                return 0;
            }
            Grid parent = this.Parent as Grid;
            // Pitches are the size of one grid cell. The font is half the smaller pitch, scaled by
            // the ratio of smaller to larger pitch. For example, a 300x800 parent with 5 rows and
            // 20 columns gives y_pitch 60 and x_pitch 40, so the font is round(0.5*40/60*40) = 13.
            double y_pitch = parent.ActualHeight / (double)_Kb.Height;
            double x_pitch = parent.ActualWidth / (double)_Kb.Width;
            double fontSize = 0;
            if (y_pitch < x_pitch)
            {
                fontSize = Math.Round(0.5 * y_pitch / (double)x_pitch * y_pitch);
            }
            else
            {
                fontSize = Math.Round(0.5 * x_pitch / (double)y_pitch * x_pitch);
            }

            // A parent not yet laid out has 0 height and width, so the pitches are 0 and 0/0 gives
            // NaN; 20 is used instead.
            return double.IsNaN(fontSize) ? 20 : fontSize;
        }

        #endregion init virtual clavier

        #region actions clavier
        /// <summary>
        /// Called only while Shift is on, so the flip turns it off. Every character key goes back
        /// to Touches[0] and is re-enabled, and the Shift highlight is removed. Caps is not
        /// touched.
        /// </summary>
        private void InitClavierApresShift()
        {
            _Shift = !_Shift;
            foreach (KeyValuePair<VirtualKey, Button> kvp in _ButtonList)
            {
                VirtualKey vk = kvp.Key;
                if (!vk.IsFonctionTouche)
                {
                    kvp.Value.Content = vk.Touches[0];
                    kvp.Value.IsEnabled = true;
                }
                else
                {
                    if (vk.Fonction == EnumClavierFonction.SHIFT)
                    {
                        kvp.Value.Background = Brushes.Transparent;
                    }
                }
            }
        }

        /// <summary>
        /// Same reset as InitClavierApresShift, but for AltGr and its button highlight.
        /// </summary>
        private void InitClavierApresAlt()
        {
            _Alt = !_Alt;
            foreach (KeyValuePair<VirtualKey, Button> kvp in _ButtonList)
            {
                VirtualKey vk = kvp.Key;
                if (!vk.IsFonctionTouche)
                {
                    kvp.Value.Content = vk.Touches[0];
                    kvp.Value.IsEnabled = true;
                }
                else
                {
                    if (vk.Fonction == EnumClavierFonction.ALTGR)
                    {
                        kvp.Value.Background = Brushes.Transparent;
                    }
                }
            }
        }

        /// <summary>
        /// On clic sur la touche "Shift"
        /// </summary>
        private void ActionClavierShift()
        {
            //Si Alt est actif on le désactive
            if (_Alt)
            {
                InitClavierApresAlt();
            }

            // Caps is cleared by the flag alone, because the loop below rewrites every character
            // caption anyway.
            if (_Caps)
            {
                _Caps = !_Caps;
            }

            _Shift = !_Shift;

            foreach (KeyValuePair<VirtualKey, Button> kvp in _ButtonList)
            {
                VirtualKey vk = kvp.Key;

                if (!vk.IsFonctionTouche)
                {
                    // Keys with a second symbol show it under Shift. Keys with only one symbol are
                    // blanked and disabled, so nothing can be typed from them.
                    if (vk.Touches.Count > 1)
                    {

                        if (_Shift)
                        {
                            kvp.Value.Content = vk.Touches[1];
                        }
                        else
                        {
                            kvp.Value.Content = vk.Touches[0];
                        }
                        kvp.Value.IsEnabled = true;
                    }
                    else
                    {
                        if (_Shift)
                        {
                            kvp.Value.Content = "";
                            kvp.Value.IsEnabled = false;
                        }
                        else
                        {
                            kvp.Value.Content = vk.Touches[0];
                            kvp.Value.IsEnabled = true;
                        }
                    }
                }
                else
                {
                    if (vk.Fonction == EnumClavierFonction.SHIFT)
                    {
                        if (!_Shift)
                        {
                            kvp.Value.Background = Brushes.Transparent;
                        }
                        else
                        {
                            // The Shift button stays highlighted for as long as the modifier is
                            // on.
                            kvp.Value.Background = (Brush)new System.Windows.Media.BrushConverter().ConvertFromString(_FONT_ACTIF_SHIFT);
                        }
                    }
                }

                // When Shift goes off, every button, function keys included, is re-enabled.
                if (!_Shift)
                {
                    kvp.Value.IsEnabled = true;
                }
            }

        }

        /// <summary>
        /// On clic sur la touche "Alt"
        /// </summary>
        private void ActionClavierAlt()
        {
            // Si Shift est actif on le désactive
            if (_Shift)
            {
                InitClavierApresShift();
            }

            if (_Caps)
            {
                _Caps = !_Caps;
            }

            _Alt = !_Alt;

            foreach (KeyValuePair<VirtualKey, Button> kvp in _ButtonList)
            {
                VirtualKey vk = kvp.Key;

                if (!vk.IsFonctionTouche)
                {
                    // AltGr uses the third symbol, so a key needs at least three entries in
                    // Touches to stay usable.
                    if (vk.Touches.Count > 2)
                    {
                        if (_Alt)
                        {
                            kvp.Value.Content = vk.Touches[2];
                        }
                        else
                        {
                            kvp.Value.Content = vk.Touches[0];
                        }

                        kvp.Value.IsEnabled = true;
                    }
                    else
                    {
                        if (_Alt)
                        {
                            kvp.Value.Content = "";
                            kvp.Value.IsEnabled = false;
                        }
                        else
                        {
                            kvp.Value.Content = vk.Touches[0];
                            kvp.Value.IsEnabled = true;
                        }
                    }
                }
                else
                {
                    if (vk.Fonction == EnumClavierFonction.ALTGR)
                    {
                        if (!_Alt)
                        {
                            kvp.Value.Background = Brushes.Transparent;
                        }
                        else
                        {
                            kvp.Value.Background = (Brush)new System.Windows.Media.BrushConverter().ConvertFromString(_FONT_ACTIF_SHIFT);
                        }
                    }
                }

                if (!_Alt)
                {
                    kvp.Value.IsEnabled = true;
                }

            }

        }

        /// <summary>
        /// On clic sur la touche "Caps"
        /// </summary>
        public void ActionClavierCaps()
        {
            // The flag flips before Shift and AltGr are reset. Their reset methods rewrite
            // captions to Touches[0], and the loop below then applies the Caps captions.
            _Caps = !_Caps;
            //Si shift est actif on le désactive
            if (_Shift)
            {
                InitClavierApresShift();
            }

            if (_Alt)
            {
                InitClavierApresAlt();
            }

            foreach (KeyValuePair<VirtualKey, Button> kvp in _ButtonList)
            {
                VirtualKey vk = kvp.Key;

                if (!vk.IsFonctionTouche)
                {
                    // Caps shows the same second symbol as Shift and blanks single-symbol keys the
                    // same way, but its button gets no highlight.
                    if (vk.Touches.Count > 1)
                    {
                        if (_Caps)
                        {
                            kvp.Value.Content = vk.Touches[1];
                        }
                        else
                        {
                            kvp.Value.Content = vk.Touches[0];
                        }

                        kvp.Value.IsEnabled = true;
                    }
                    else
                    {
                        if (_Caps)
                        {
                            kvp.Value.Content = "";
                            kvp.Value.IsEnabled = false;
                        }
                        else
                        {
                            kvp.Value.Content = vk.Touches[0];
                            kvp.Value.IsEnabled = true;
                        }
                    }
                }

                if (!_Caps)
                {
                    kvp.Value.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Insersion du caractère dans la cible
        /// </summary>
        private void ActionClavierInsert(string spc, int index)
        {
            //swicth par type selon les FrameworkElement
            if (_Target is TextBox)
            {
                // For a TextBox the text goes in at index, the caret position read by the caller.
                // A full box ignores the key. If the caret is at or past the end, the text is
                // appended. For example, "abc" with the caret at 1 plus "X" becomes "aXbc" with
                // the caret at 2.
                TextBox txt = (_Target as TextBox);
                if (txt.MaxLength > 0 && txt.Text.Length >= txt.MaxLength)
                {
                    return;
                }
                if (txt.Text.Length > index)
                {
                    txt.Text = txt.Text.Substring(0, index) + spc + txt.Text.Substring(index);
                }
                else
                {
                    txt.Text += spc;
                }

                // A multi-character insert can overshoot MaxLength, so the result is trimmed and
                // the caret is capped at the limit. A MaxLength of 0 means no limit.
                if (txt.MaxLength > 0 && txt.Text.Length > txt.MaxLength)
                {
                    txt.Text = txt.Text.Substring(0, txt.MaxLength);
                }

                txt.CaretIndex = Math.Min(index + spc.Length, txt.MaxLength > 0 ? txt.MaxLength : int.MaxValue);
            }
            else if (_Target is PasswordBox)
            {
                PasswordBox pwdBox = (_Target as PasswordBox);

                if (pwdBox.MaxLength > 0 && pwdBox.Password.Length >= pwdBox.MaxLength)
                {
                    return;
                }
                // A PasswordBox exposes no caret index here, so characters are always appended at
                // the end.
                pwdBox.Password += spc;

                if (pwdBox.MaxLength > 0 && pwdBox.Password.Length > pwdBox.MaxLength)
                {
                    pwdBox.Password = pwdBox.Password.Substring(0, pwdBox.MaxLength);
                }

                FocusEnd(pwdBox);
            }
            else
            {
                // Anything that is not a TextBox or PasswordBox is passed to sendKeysToBrowser,
                // which ignores targets that are not a WebBrowser.
                sendKeysToBrowser(spc);
            }
        }
        #endregion actions clavier
        #region events button click and browser manipulation

        /// <summary>
        /// Leaving the target hides the keyboard and releases the target, except when the pointer
        /// is now over the keyboard itself; moving from the field onto the keys keeps it open.
        /// </summary>
        private void BoxToChange_MouseLeave(object sender, MouseEventArgs e)
        {
            if (!this.IsMouseOver)
            {
                HideClavierChampsClassique();
            }
        }

        /// <summary>
        /// Suite au clic sur un bouton de caractère.
        /// Insère le caractère dans la cible.
        /// </summary>
        private void btnClavier_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (_Target is TextBox || _Target is PasswordBox)
            {
                // Clicking a button moves focus to it, so focus is returned to the target before
                // its caret is read.
                TargetFocus();

                int index = -1;
                // The TextBox property is null for a PasswordBox, so index stays -1, which the
                // PasswordBox branch of ActionClavierInsert never uses.
                if (TextBox != null)
                {
                    index = (_Target as TextBox).CaretIndex;
                }

                //Insertion du caractère dans la cible
                ActionClavierInsert((btn.Content as string), index);

                // Shift and AltGr are one-shot: after a character is typed they are cleared and
                // the captions revert, while Caps stays on.
                if (_Shift)
                {
                    InitClavierApresShift();
                }
                if (_Alt)
                {
                    InitClavierApresAlt();
                }

                // Marking the click handled stops it from bubbling further up from the keyboard.
                e.Handled = true;
            }
            else
            {
                sendKeysToBrowser(btn.Content as string);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Send to browser control the key
        /// </summary>
        /// <param name="skey"></param>
        private void sendKeysToBrowser(string skey)
        {
            // Returns silently if the target is not a WebBrowser or has no loaded document.
            // Otherwise it focuses the WPF control, then the document, then its active element, so
            // that SendKeys input reaches that element.
            WebBrowser wBro = _Target as WebBrowser;
            if (wBro == null)
            {
                return;
            }

            TargetFocus();

            if (wBro.Document == null)
            {
                return;
            }

            mshtml.HTMLDocumentClass hDoc = wBro.Document as mshtml.HTMLDocumentClass;
            hDoc.focus();

            if (hDoc.activeElement == null)
            {
                return;
            }

            mshtml.IHTMLElement2 hEle = hDoc.activeElement as mshtml.IHTMLElement2;

            if (hEle != null)
            {
                hEle.focus();
            }

            // "Del" is the backspace request from btnClavierFonction_Click and is sent as {BS}.
            if (skey == "Del")
            {
                System.Windows.Forms.SendKeys.SendWait("{BS}");
                return;
            }
            else if (skey == "\t")
            {
                // Tab moves focus to the next text or password INPUT after the active one,
                // wrapping to the first. If the active element is not an IHTMLElement2, fDone
                // starts true and the first matching input gets focus.
                bool fDone = hEle == null;
                mshtml.IHTMLElement2 first_Element = null;

                foreach (mshtml.IHTMLElement2 input_Collection in (hDoc.all.tags("INPUT") as mshtml.IHTMLElementCollection))
                {
                    mshtml.IHTMLInputElement input = input_Collection as mshtml.IHTMLInputElement;
                    // Other input types are skipped. For example, with inputs A (text), B
                    // (checkbox) and C (password), and C active, no later match exists, so focus
                    // wraps to A.
                    if (input.type == "text" || input.type == "password")
                    {
                        if (fDone)
                        {
                            input_Collection.focus();
                            return;
                        }
                        else
                        {
                            if (input_Collection == hEle)
                            {
                                fDone = true;
                            }

                            if (first_Element == null)
                            {
                                first_Element = input_Collection;
                            }
                        }
                    }
                }

                if (first_Element != null)
                {
                    first_Element.focus();
                }
            }
            else if (skey == "\n")
            {
                // Enter clicks the first INPUT of type "submit" in the document and stops there.
                // Without one, nothing happens.
                foreach (mshtml.IHTMLElement2 input_Collection in (hDoc.all.tags("INPUT") as mshtml.IHTMLElementCollection))
                {
                    mshtml.IHTMLInputElement input = input_Collection as mshtml.IHTMLInputElement;

                    if (input.type == "submit")
                    {
                        mshtml.IHTMLElement btn = input_Collection as mshtml.IHTMLElement;
                        btn.click();
                        break;
                    }
                }
            }
            else
            {
                // SendKeys reads + ^ % ~ ( ) { } [ ] as its own syntax, so each is wrapped in
                // braces to be typed as a plain character.
                System.Windows.Forms.SendKeys.SendWait(System.Text.RegularExpressions.Regex.Replace(skey, @"[+^%~(){}\[\]]", "{$0}"));
            }
        }

        /// <summary>
        /// Keyboard buttons take focus when clicked, so each action hands focus back to the target
        /// before reading its caret or typing.
        /// </summary>
        public void TargetFocus()
        {
            _Target.Focus();
        }

        /// <summary>
        /// Suite au clic sur le bouton avec un symbole.
        /// </summary>
        private void btnClavierFonction_Click(object sender, RoutedEventArgs e)
        {
            Button btn = sender as Button;
            if (btn.Content == null)
            {
                return;
            }

            // The click is marked handled before dispatching, so every function key stops here.
            e.Handled = true;

            TargetFocus();

            // The caret is read after focus returns to the target. It stays -1 for a PasswordBox
            // or WebBrowser, whose branches do not use it.
            int index = -1;
            if (_Target is TextBox)
            {
                index = (_Target as TextBox).CaretIndex;
            }

            if (btn.Content.Equals(EnumClavierFonction.SHIFT))
            {
                ActionClavierShift();
            }
            else if (btn.Content.Equals(EnumClavierFonction.ALTGR))
            {
                ActionClavierAlt();
            }
            else if (btn.Content.Equals(EnumClavierFonction.CAPS))
            {
                ActionClavierCaps();
            }
            else if (btn.Content.Equals(EnumClavierFonction.SPACE))
            {
                ActionClavierInsert(" ", index);
            }
            else if (btn.Content.Equals(EnumClavierFonction.BACKSPACE))
            {
                //switch par type
                if (_Target is TextBox)
                {
                    TextBox txt = (_Target as TextBox);

                    // Deletes the character before the caret. If the caret is inside the text,
                    // "abc" with the caret at 2 becomes "ac" with the caret at 1. With the caret
                    // at the end, the last character is cut. With the caret at 0, nothing happens.
                    if (txt.Text.Length > index && index > 0)
                    {
                        txt.Text = txt.Text.Substring(0, index - 1) + txt.Text.Substring(index);
                        txt.CaretIndex = index - 1;
                    }
                    else if (txt.Text.Length > 0 && index > 0)
                    {
                        txt.Text = txt.Text.Substring(0, txt.Text.Length - 1);
                        txt.CaretIndex = index - 1;
                    }

                }
                else if (_Target is PasswordBox)
                {
                    PasswordBox pwdBox = (_Target as PasswordBox);
                    // A PasswordBox always loses its last character, whatever the selection, and
                    // an empty one is left unchanged.
                    if (pwdBox.Password.Length > 0)
                    {
                        pwdBox.Password = pwdBox.Password.Substring(0, pwdBox.Password.Length - 1);
                    }

                    FocusEnd(pwdBox);

                }
                else
                {
                    sendKeysToBrowser("Del");
                }
            }
            else if (btn.Content.Equals(EnumClavierFonction.ENTER))
            {
                if (_Target != null)
                {
                    // Enter on a single-line TextBox or on any PasswordBox raises Close instead of
                    // inserting a newline; a multi-line TextBox, or a browser where "\n" clicks
                    // submit, gets the newline.
                    if ((_Target is TextBox) && (_Target as TextBox).MaxLines == 1 || _Target is PasswordBox)
                    {

                        //Permet de relancer l'event txtChanged sur le bouton enter en cas de controle effectué par l'event
                        if (_Target is TextBox)
                        {

                            (_Target as TextBox).Text = (_Target as TextBox).Text;

                        }
                        else
                        {
                            (_Target as PasswordBox).Password = (_Target as PasswordBox).Password;
                        }


                        //Fire Event Close
                        RoutedEventArgs newEventArgs = new RoutedEventArgs(UserControlVirtualKeyBoard.CloseEvent);
                        // Close bubbles up from this control, and the keyboard does not hide
                        // itself here.
                        RaiseEvent(newEventArgs);

                        return;
                    }
                }
                ActionClavierInsert("\n", index);
            }
            else if (btn.Content.Equals(EnumClavierFonction.TAB))
            {
                // A tab character is inserted into a TextBox or PasswordBox, while in a browser it
                // moves focus between inputs.
                ActionClavierInsert("\t", index);
            }
        }


        /// <summary>
        /// Sélectionne tout le texte du passwordBox.
        /// </summary>
        private void FocusEnd(PasswordBox pwdBox)
        {
            // Selects the whole password instead of placing a caret at its end.
            pwdBox.SelectAll();

        }
        #endregion events button click and browser manipulation

        #region fields

        /// <summary>
        /// Layout from VirtualKeyBoard.GetVirtualKeyBoard. Its Height and Width size the grid and
        /// its Keys become the buttons; it is null until the first InitialiseClavier, which is why
        /// Rezize and GetSizeFont check it.
        /// </summary>
        private VirtualKeyBoard _Kb;

        #endregion

    }
}
