/*
 * Asks for a password on a virtual keyboard and shows the next button only while the typed text
 * equals Pwd, ignoring case. Pwd and UCparent must be set before the page loads. On load the page
 * hides its header, fills translated labels, and picks a numeric or alphanumeric keyboard from the
 * characters in Pwd. The previous and next buttons report back through
 * UCparent.OnImprBorneLockCancel and OnImprBorneLockNext.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Media;
using Zenrotix.TelriTia.Tools;
using System.Windows.Threading;

namespace TelriTia
{
    public partial class UserControlImprBornePage : Page
    {
        public enum PwdType
        {
            Num,
            AlphaUC,
            Alpha
        };
        public UserControlImprBorneLock UCparent { get; set; }
        public string Pwd { get; set; }
        /// <summary>
        /// Scans Pwd once. Digits keep it Num, and the first non-digit switches to a stricter check
        /// in which later characters must be digits or A to Z. For example, "1234" gives Num,
        /// "12AB" gives AlphaUC, and "12Ab" returns Alpha at 'b'. An empty Pwd gives Num.
        /// </summary>
        public PwdType pwdType {
            get {
                bool bIsNum = true;
                foreach (char c in this.Pwd)
		        {
                    if (bIsNum)
			        {
                        if (c < '0' || c > '9')
                        {
                            bIsNum = false;
                        }
			        }
                    else
                    {
                        if ((c < '0' || c > '9') &&
                            (c < 'A' || c > 'Z'))
                        {
                            return PwdType.Alpha;
                        }
                    }
		        }
                if (!bIsNum)
                {
                    return PwdType.AlphaUC;
                }
                return PwdType.Num;
            }
        }

        public UserControlImprBornePage()
        {
            InitializeComponent();                
        }

        ~UserControlImprBornePage()
        {
        }

        private void UserControlImprBornePage_Loaded(object sender, RoutedEventArgs e)
        {
            imgLogo.Visibility = Visibility.Collapsed;
            Header.Visibility = Visibility.Collapsed;
            // A 5-pixel row takes the place of the collapsed header band.
            rowBandeau.Height = new GridLength(5.0);
            //Re-established the border lost with the removal of the header in Windows 7
            recBordure.Stroke = Brushes.DarkBlue;
            recBordure.StrokeThickness = 0;
            
            this.btnPrecedent.Content = (string)App.TRANSLATOR.GetTranslation("UserControlImprBornePage.btnPrecedent");
            this.btnSuivant.Content = (string)App.TRANSLATOR.GetTranslation("UserControlImprBornePage.btnSuivant");
            labelSaisiePwd.Text = (string)App.TRANSLATOR.GetTranslation("UserControlImprBornePage.labelSaisiePwd.Text");
            // Only Num gets the numeric keyboard. AlphaUC and Alpha both get the alphanumeric one
            // bound to txtSaisiePwd.
            switch (this.pwdType)
            {
                case PwdType.Num:
                    this.ucClavier.GetClavier(VirtualKeyBoard.CLEF_CLAVIER.NUMERIQUE, txtSaisiePwd);
                    break;
                default:
                    this.ucClavier.GetClavier(VirtualKeyBoard.CLEF_CLAVIER.ALPHANUMERIQUE, txtSaisiePwd);
                    break;
            }
            // Sets the button for the empty box at load time. With an empty Pwd, "" equals "" and
            // next is visible at once.
            this.txtSaisieChanged();
        }

        private void btnPrecedent_Click(object sender, RoutedEventArgs e)
        {
            UCparent.OnImprBorneLockCancel(this);
        }

        private void btnSuivant_Click(object sender, RoutedEventArgs e)
        {
            UCparent.OnImprBorneLockNext(this);
        }
        #region Redimentioning
        private void UserControlImprBornePage_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.ucClavier.Rezize();
        }
        #endregion

        private void UserControlImprBornePage_Unloaded(object sender, RoutedEventArgs e)
        {
            // Drops the parent reference before the WPF cleanup, so the page stops referring to
            // the parent control.
            UCparent = null;
            WpfUtil.WPFclean(this);
        }


        #region Evenement des boutons
        #region There are Events Buttons Reaction
        private void txtSaisieChanged()
        {
            // The last argument makes the compare ignore case, so typing "abc" unlocks a Pwd of
            // "ABC".
            if (string.Compare(this.txtSaisiePwd.Password, this.Pwd, true) == 0)
            {
                btnSuivant.Visibility = Visibility.Visible;
            }
            else
            {
                btnSuivant.Visibility = Visibility.Collapsed;
            }
        }
        #endregion

        private void txtSaisiePwd_PasswordChanged(object sender, RoutedEventArgs e)
        {
            this.txtSaisieChanged();
        }
        #endregion
    }
}
