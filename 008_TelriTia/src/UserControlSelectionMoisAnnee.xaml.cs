/*
 * A WPF user control for choosing a month and year one step at a time with left and right buttons,
 * kept within an optional lower and upper month/year limit. The plain int fields hold the state.
 * Every public setter, the Loaded handler and both button handlers go through afficheDate, which
 * corrects the date, sets the two button-enabled flags and writes the zero-padded strings held in
 * dependency properties. If neither Mois nor Annee is set by load time, the control starts on the
 * current month.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace TelriTia
{
    public partial class UserControlSelectionMoisAnnee : System.Windows.Controls.UserControl
    {
        public int MoisMin
        {
            get { return _moisMin; }
            // Every setter re-runs afficheDate, so a value is clamped and displayed as soon as it
            // is set; while neither Mois nor Annee is set, that waits for Loaded.
            set { _moisMin = value; afficheDate(); }
        }

        public int MoisMax
        {
            get { return _moisMax; }
            set { _moisMax = value; afficheDate(); }
        }

        public int AnneeMin
        {
            get { return _anneeMin; }
            set { _anneeMin = value; afficheDate(); }
        }

        public int AnneeMax
        {
            get { return _anneeMax; }
            set { _anneeMax = value; afficheDate(); }
        }

        public int Mois
        {
            get { return _mois; }
            set { _mois = value; afficheDate(); }
        }

        public int Annee
        {
            get { return _annee; }
            set { _annee = value; afficheDate(); }
        }

        #region Propriété de dépendance
        /// <summary>
        /// Registered under the name MoisChaine, which bindings use. It holds the month as two
        /// digits and stays null until afficheDate first gets past its early return.
        /// </summary>
        protected static System.Windows.DependencyProperty MoisProperty = System.Windows.DependencyProperty.Register("MoisChaine", typeof(string), typeof(UserControlSelectionMoisAnnee),
                                                                                                                                     new System.Windows.UIPropertyMetadata(null));
        protected string MoisChaine
        {
            get { return (string)GetValue(MoisProperty); }
            private set { SetValue(MoisProperty, value); }
        }

        protected static System.Windows.DependencyProperty AnneeProperty = System.Windows.DependencyProperty.Register("AnneeChaine", typeof(string), typeof(UserControlSelectionMoisAnnee),
                                                                                                                                     new System.Windows.UIPropertyMetadata(null));
        protected string AnneeChaine
        {
            get { return (string)GetValue(AnneeProperty); }
            private set { SetValue(AnneeProperty, value); }
        }

        /// <summary>
        /// Starts false and changes only when afficheDate runs with a date set.
        /// </summary>
        protected static System.Windows.DependencyProperty btnDroitEnabledProperty = System.Windows.DependencyProperty.Register("btnDroitEnabled", typeof(bool), typeof(UserControlSelectionMoisAnnee),
                                                                                                                                     new System.Windows.UIPropertyMetadata(false));
        protected bool btnDroitEnabled
        {
            get { return (bool)GetValue(btnDroitEnabledProperty); }
            private set { SetValue(btnDroitEnabledProperty, value); }
        }

        protected static System.Windows.DependencyProperty btnGaucheEnabledProperty = System.Windows.DependencyProperty.Register("btnGaucheEnabled", typeof(bool), typeof(UserControlSelectionMoisAnnee),
                                                                                                                                     new System.Windows.UIPropertyMetadata(false));
        protected bool btnGaucheEnabled
        {
            get { return (bool)GetValue(btnGaucheEnabledProperty); }
            private set { SetValue(btnGaucheEnabledProperty, value); }
        }

        #endregion

        #region Variables locales

        // Valeurs des dates min/max
        private int _moisMin = -1;
        /// <summary>
        /// -1 marks a limit as unset. A limit is applied only when both its month and its year are
        /// above zero, so a limit with only one part set is ignored.
        /// </summary>
        private int _moisMax = -1;
        private int _anneeMin = -1;
        private int _anneeMax = -1;

        /// <summary>
        /// -1 is the "no date yet" marker that afficheDate and the Loaded handler test.
        /// </summary>
        private int _mois = -1;
        private int _annee = -1;
        #endregion


        public UserControlSelectionMoisAnnee()
        {
            InitializeComponent();
        }

        private void ucSelectionMoisAnnee_Loaded(object sender, RoutedEventArgs e)
        {
            // The current date is taken only if both values are still below 1. Setting only Annee
            // = 2020 beforehand runs afficheDate, which turns _mois from -1 into 1, so Loaded
            // keeps January 2020.
            if(_mois<1 && _annee<1)
            {   // La valeur par défaut est la date courante
                _mois = System.DateTime.Now.Month;
                _annee = System.DateTime.Now.Year;

                afficheDate();
            }
        }

        private void afficheDate()
        {
            // A limit set before Mois or Annee leaves both at -1, so Loaded still takes the
            // current date.
            if (_mois == -1 && _annee == -1) return;

            // Both flags are reset on each call, so they only reflect the date as corrected below.
            btnGaucheEnabled = true;
            btnDroitEnabled = true;

            // Contrôle des valeurs
            if (_mois > 12) _mois = 12;
            if (_mois < 1) _mois = 1;

            // Only the month is forced into 1..12 first; the year is checked against the limits
            // alone. Example: with a minimum of 3/2020, a date of 1/2020 or any month of 2019
            // becomes 3/2020.
            if (_moisMin>0 && _anneeMin>0)
            {
                if ((_mois < _moisMin && _annee == _anneeMin) || _annee < _anneeMin) {
                    _mois = MoisMin;
                    _annee = _anneeMin;
                }

                // Left is disabled only when the date sits exactly on the minimum.
                if (_mois == _moisMin && _annee == _anneeMin)
                    btnGaucheEnabled = false;
            }

            // This runs after the minimum, so if the limits cross, the maximum wins. Example: with
            // a maximum of 6/2024, 8/2024 or any month of 2025 becomes 6/2024.
            if (_moisMax>0 && _anneeMax>0)
            {
                if ((_mois > _moisMax && _annee == _anneeMax) || _annee > _anneeMax) {
                    _mois = MoisMax;
                    _annee = _anneeMax;
                }

                if (_mois == _moisMax && _annee == _anneeMax)
                    btnDroitEnabled = false;
            }

            // Affichage en format "AAAA" et "MM"
            AnneeChaine = _annee.ToString("0000");
            // A month of 3 shows as "03" and a year of 987 as "0987".
            MoisChaine = _mois.ToString("00");
        }

        /// <summary>
        /// December rolls over to January of the next year, for example 12/2023 to 1/2024. The
        /// handler does not check btnDroitEnabled; afficheDate pulls a step past the maximum back
        /// to the limit.
        /// </summary>
        private void btnMoveRight_Click(object sender, RoutedEventArgs e)
        {
            _mois++;
            if (_mois > 12)
            { _mois = 1; _annee++; }

            afficheDate();
            return;
        }

        /// <summary>
        /// January rolls back to December of the previous year, for example 1/2024 to 12/2023. A
        /// step below the minimum is undone by afficheDate.
        /// </summary>
        private void btnMoveLeft_Click(object sender, RoutedEventArgs e)
        {
            _mois--;
            if (_mois < 1)
            { _mois = 12; _annee--; }

            afficheDate();
            return;
        }
    }
}
