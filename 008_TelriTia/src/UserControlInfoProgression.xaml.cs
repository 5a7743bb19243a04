/*
 * Shows a task's progress through WPF dependency properties: a title, a main and a secondary
 * percentage, step counters, an optional rate and an estimated remaining time. ProgressNotify and
 * SubProgressNotify turn counts into percentages at once. The rate setters only raise a shared
 * dirty flag. UpdateLayout reads that flag, the stored fine step counts and the rates to choose
 * whether the rate column shows, format the rate and build the remaining-time label, so it has to
 * run after rate or progress changes before those texts refresh. Raz puts the displayed values
 * back to an empty state.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace TelriTia {
    /// <summary>
    /// Logique d'interaction pour UserControlInfoProgression.xaml
    /// </summary>
    public partial class UserControlInfoProgression : UserControl {
        /// <summary>
        /// Registered with the placeholder "#Titre", which is what the control shows until a title
        /// is set; the wrapper below goes through GetValue/SetValue so bindings see each change.
        /// </summary>
        public static DependencyProperty TitreProperty = DependencyProperty.Register("Titre", typeof(String), typeof(UserControlInfoProgression), new UIPropertyMetadata("#Titre") );
        public String Titre {
            get {
                return (String) GetValue( TitreProperty );
            }
            set {
                SetValue( TitreProperty, value );
            }
        }

        public static DependencyProperty ProgressValueProperty = DependencyProperty.Register("ProgressValue", typeof(Double), typeof(UserControlInfoProgression), new UIPropertyMetadata( 0.0 ) );
        public static DependencyProperty SubProgressValueProperty = DependencyProperty.Register("SubProgressValue", typeof(Double), typeof(UserControlInfoProgression), new UIPropertyMetadata( 0.0 ) );

        public static DependencyProperty DetailBindProperty = DependencyProperty.Register("DetailBind", typeof(String), typeof(UserControlInfoProgression), new UIPropertyMetadata("") );
        public static DependencyProperty DetailVisibleProperty = DependencyProperty.Register("DetailVisible", typeof(Visibility), typeof(UserControlInfoProgression), new UIPropertyMetadata(Visibility.Visible) );
        public static DependencyProperty StepDetailBindProperty = DependencyProperty.Register("StepDetailBind", typeof(String), typeof(UserControlInfoProgression), new UIPropertyMetadata("") );
        public static DependencyProperty StepDetailVisibleProperty = DependencyProperty.Register("StepDetailVisible", typeof(Visibility), typeof(UserControlInfoProgression), new UIPropertyMetadata(Visibility.Visible) );
        /// <summary>
        /// Both column widths default to "*", the WPF GridLength text for a star-sized share, and
        /// only switch to "0" through the SubCol*Visible setters.
        /// </summary>
        public static DependencyProperty StepDetailSubColProgressWidthProperty = DependencyProperty.Register("StepDetailSubColProgressWidth", typeof(String), typeof(UserControlInfoProgression), new UIPropertyMetadata("*") );
        public static DependencyProperty StepDetailSubColRateWidthProperty = DependencyProperty.Register("StepDetailSubColRateWidth", typeof(String), typeof(UserControlInfoProgression), new UIPropertyMetadata("*") );
        public static DependencyProperty StepRateBindProperty = DependencyProperty.Register("StepRateBind", typeof(String), typeof(UserControlInfoProgression), new UIPropertyMetadata("") );
        public static DependencyProperty ProgressLabelBindProperty = DependencyProperty.Register("ProgressLabelBind", typeof(String), typeof(UserControlInfoProgression), new UIPropertyMetadata("") );

        public String StepRateBind {
            get {
                return (String) GetValue( StepRateBindProperty );
            }
            set {
                SetValue( StepRateBindProperty, value );
            }
        }

        public String ProgressLabelBind {
            get {
                return (String) GetValue( ProgressLabelBindProperty );
            }
            set {
                SetValue( ProgressLabelBindProperty, value );
            }
        }

        public Double ProgressValue {
            get {
                return (Double) GetValue( ProgressValueProperty );
            }
            set {
                SetValue( ProgressValueProperty, value );
            }
        }

        public Double SubProgressValue {
            get {
                return (Double) GetValue( SubProgressValueProperty );
            }
            set {
                SetValue( SubProgressValueProperty, value );
            }
        }

        public String StepDetailSubColProgressWidth {
            get {
                return (String) GetValue( StepDetailSubColProgressWidthProperty );
            }
            set {
                SetValue( StepDetailSubColProgressWidthProperty, value );
            }
        }

        public String StepDetailSubColRateWidth {
            get {
                return (String) GetValue( StepDetailSubColRateWidthProperty );
            }
            set {
                SetValue( StepDetailSubColRateWidthProperty, value );
            }
        }

        public String DetailBind {
            get {
                return (String) GetValue( DetailBindProperty );
            }
            set {
                SetValue( DetailBindProperty, value );
            }
        }

        /// <summary>
        /// Plain backing value for Detail; the bindable copy lives in DetailBind, which is only
        /// rewritten when this value actually changes.
        /// </summary>
        String m_detail = "";
        void onDetailBindCalc() {
            String newDetailBind = m_detail;

            DetailBind = newDetailBind;
        }
        public String Detail {
            get {
                return m_detail;
            }
            set {
                if( m_detail == value ) {
                    return;
                }
                m_detail = value;

                onDetailBindCalc();
            }
        }

        public Visibility DetailVisible {
            get {
                return (Visibility) GetValue( DetailVisibleProperty );
            }
            set {
                SetValue( DetailVisibleProperty, value );
            }
        }

        public String StepDetailBind {
            get {
                return (String) GetValue( StepDetailBindProperty );
            }
            set {
                SetValue( StepDetailBindProperty, value );
            }
        }

        String m_stepDetail = "";
        void onStepDetailBindCalc() {
            String newStepDetailBind = m_stepDetail;

            StepDetailBind = newStepDetailBind;
        }
        public String StepDetail {
            get {
                return m_stepDetail;
            }
            set {
                if( m_stepDetail == value ) {
                    return;
                }
                m_stepDetail = value;

                onStepDetailBindCalc();
            }
        }

        public Visibility StepDetailVisible {
            get {
                return (Visibility) GetValue( StepDetailVisibleProperty );
            }
            set {
                SetValue( StepDetailVisibleProperty, value );
            }
        }

        /// <summary>
        /// The rate setters below only store the value and raise m_stepRateChanged; nothing on
        /// screen changes until UpdateLayout runs.
        /// </summary>
        double m_stepRateForDisplay;
        public double StepRateForDisplay {
            get {
                return m_stepRateForDisplay;
            }
            set {
                if( m_stepRateForDisplay == value ) {
                    return;
                }
                m_stepRateForDisplay = value;

                m_stepRateChanged = true;
            }
        }

        /// <summary>
        /// Starts true so the first UpdateLayout always decides the rate column's visibility, even
        /// if no rate setter was ever called.
        /// </summary>
        bool m_stepRateChanged = true;
        /// <summary>
        /// Null means no separate estimation rate, and UpdateLayout then falls back to the display
        /// rate.
        /// </summary>
        double? m_stepRateForTimeEstimation =null;
        public double? StepRateForTimeEstimation {
            get {
                return m_stepRateForTimeEstimation;
            }
            set {
                if( m_stepRateForTimeEstimation == value ) {
                    return;
                }
                m_stepRateForTimeEstimation = value;

                m_stepRateChanged = true;
            }
        }

        StepRateUnit m_stepRateUnit;
        public StepRateUnit StepRateUnit {
            get {
                return m_stepRateUnit;
            }
            set {
                if( m_stepRateUnit == value ) {
                    return;
                }
                m_stepRateUnit = value;

                m_stepRateChanged = true;
            }
        }

        /// <summary>
        /// Changes the unit without going through the setter, but still raises the dirty flag, so
        /// the next UpdateLayout collapses the rate column.
        /// </summary>
        public void StepRateHide() {
            if( m_stepRateUnit == StepRateUnit.None ) {
                return;
            }
            m_stepRateUnit = StepRateUnit.None;
            m_stepRateChanged = true;
        }

        /// <summary>
        /// -1 marks that no progress has been reported yet; UpdateLayout only estimates time once
        /// the count is above zero.
        /// </summary>
        long m_stepFineCurrent = -1;
        long m_stepFineCount = -1;
        /// <summary>
        /// A negative fine count makes the coarse step counts serve as fine counts. For example,
        /// (3, 10, -1, -1) gives ProgressValue 30.0, while (3, 10, 250, 1000) shows "3 / 10" but a
        /// bar at 25.0.
        /// </summary>
        public void ProgressNotify(int stepCurrent, int stepCount, long stepFineCurrent, long stepFineCount) {
            if( stepFineCount < 0 ) {
                stepFineCurrent = stepCurrent;
                stepFineCount = stepCount;
            }
            // The fine counts are stored before the stepCount check, so UpdateLayout keeps using
            // them for the time estimate even when the display is reset below.
            m_stepFineCurrent = stepFineCurrent;
            m_stepFineCount = stepFineCount;

            if( stepCount <= 0 ) {
                ProgressValue = 0.0;
                StepDetail = "";
                return;
            }

            StepDetail = String.Format("{0} / {1}", stepCurrent, stepCount);

            ProgressValue = 100.0 * stepFineCurrent / stepFineCount;
        }

        /// <summary>
        /// Percentage of the secondary bar. For example, (1, 4) gives 25.0; each call also reveals
        /// the sub-progress column again if SubProgressHide collapsed it.
        /// </summary>
        public void SubProgressNotify(int stepCurrent, int stepCount) {
            SubProgressValue = 100.0 * stepCurrent / stepCount;
            SubColProgressVisible = true;
        }

        public void SubProgressHide() {
            SubColProgressVisible = false;
        }

        bool m_subColProgressVisible = true;
        public bool SubColProgressVisible {
            get {
                return m_subColProgressVisible;
            }
            set {
                if( m_subColProgressVisible == value ) {
                    return;
                }
                m_subColProgressVisible = value;

                // Keeps the column width string in step with the flag: "*" gives the column its
                // share of space and "0" collapses it. The early return means the width is only
                // written on a real change.
                StepDetailSubColProgressWidth = value ? "*" : "0";
            }
        }

        bool m_subColRateVisible = true;
        public bool SubColRateVisible {
            get {
                return m_subColRateVisible;
            }
            set {
                if( m_subColRateVisible == value ) {
                    return;
                }
                m_subColRateVisible = value;

                StepDetailSubColRateWidth = value ? "*" : "0";
            }
        }

        public UserControlInfoProgression() {
            InitializeComponent();
        }

        /// <summary>
        /// Hides the base UpdateLayout: it refreshes the rate and time texts from the stored
        /// fields, then calls the base layout pass.
        /// </summary>
        public void UpdateLayout() {
            double? rateForDisplay = null;
            double? rateForTimeEstimation = null;
            double? days = null;

            // Runs at most once, and only when a rate setting changed since the last call;
            // otherwise the rate column keeps its previous visibility.
            while( m_stepRateChanged ) {
                m_stepRateChanged = false;

                if( m_stepRateUnit == StepRateUnit.None ) {
                    SubColRateVisible = false;
                    break;
                }

                SubColRateVisible = true;

                break;
            }

            // When the rate column is hidden, both rates stay null, so no rate text is written and
            // no time is estimated.
            if( SubColRateVisible ) {
                rateForDisplay = m_stepRateForDisplay;
                rateForTimeEstimation = m_stepRateForTimeEstimation;
                if( !rateForTimeEstimation.HasValue ) {
                    rateForTimeEstimation = rateForDisplay;
                }
            }

            // Dividing the remaining fine steps by a per-second rate and by 86400 gives days. For
            // example, count 1000, current 250 and rate 0.5 give 750 / 0.5 = 1500 s, about 0.0174
            // days.
            if( rateForTimeEstimation.HasValue && rateForTimeEstimation.Value > 0 && m_stepFineCount > 0 ) {

                // Clamps the stored current count itself, so an unset -1 is counted as zero
                // progress from then on.
                if( m_stepFineCurrent < 0 ) {
                    m_stepFineCurrent = 0;
                }
                double stepFineRemaining = m_stepFineCount - m_stepFineCurrent;
                if( stepFineRemaining < 0 ) {
                    stepFineRemaining = 0;
                }

                days = stepFineRemaining / rateForTimeEstimation / 86400.0;
            }

            // Single-pass block; when no display rate is available, StepRateBind keeps whatever
            // text it last held.
            while( rateForDisplay.HasValue ) {
                StepRateBind = ProgressionTraitement.rate( rateForDisplay.Value, m_stepRateUnit );
                break;
            }

            while( days.HasValue ) {
                ProgressLabelBind = estimatedTimeLabel + ": " + ProgressionTraitement.estimatedTime( days.Value );
                break;
            }
            // Clears the label whenever no estimate could be made, for example with a zero rate or
            // no fine count, so a stale time never stays visible.
            if( !days.HasValue) {
                ProgressLabelBind = "";
            }

            base.UpdateLayout();
        }

        String m_estimatedTimeLabel = null;
        /// <summary>
        /// Looks up the translation once and caches it; a null result is replaced by "#Estimated
        /// time", so later reads never query App.TRANSLATOR again.
        /// </summary>
        public String estimatedTimeLabel {
            get {
                if( m_estimatedTimeLabel != null ) {
                    return m_estimatedTimeLabel;
                }

                m_estimatedTimeLabel = App.TRANSLATOR.GetTranslation("UserControlInfoProgression.EstimatedTime");
                if( m_estimatedTimeLabel == null ) {
                    m_estimatedTimeLabel = "#Estimated time";
                }

                return m_estimatedTimeLabel;
            }
        }

        /// <summary>
        /// Does not touch SubProgressValue, the stored fine counts or the rates. The rate column is
        /// collapsed directly here, so it disappears without waiting for UpdateLayout.
        /// </summary>
        public void Raz() {
            StepDetail = "";
            Detail = "";
            ProgressValue = 0.0;
            ProgressLabelBind = "";
            StepRateHide();
            SubProgressHide();
            SubColRateVisible = false;
        }
    }
}
