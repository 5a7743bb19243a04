using System.Windows;
using System.Windows.Controls;

namespace TelriTia
{
    /// <summary>
    /// Interaction logic for UserControlWorking.xaml
    /// </summary>
    public partial class UserControlWorking : UserControl
    {               
        /// <summary>
        /// Initialise une nouvelle instance de la classe <see cref="UserControlWorking "/>.
        /// </summary>
        public UserControlWorking()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Identifie la propriété de dépendance <see cref="IsMarqueeProperty"/>.
        /// </summary>
        public static DependencyProperty IsMarqueeProperty =
        DependencyProperty.Register("IsMarquee", typeof(bool), typeof(UserControlWorking), new UIPropertyMetadata(true));

        /// <summary>
        /// Identifie la propriété de dépendance <see cref="MinimumProperty"/>.
        /// </summary>
        public static DependencyProperty MinimumProperty =
        DependencyProperty.Register("Minimum", typeof(double), typeof(UserControlWorking), new UIPropertyMetadata(0.0));

        /// <summary>
        /// Identifie la propriété de dépendance <see cref="MaximumProperty"/>.
        /// </summary>
        public static DependencyProperty MaximumProperty =
        DependencyProperty.Register("Maximum", typeof(double), typeof(UserControlWorking), new UIPropertyMetadata(100.0));

        /// <summary>
        /// Identifie la propriété de dépendance <see cref="ValueProperty"/>.
        /// </summary>
        public static DependencyProperty ValueProperty =
        DependencyProperty.Register("Value", typeof(double), typeof(UserControlWorking), new UIPropertyMetadata(0.0));

       
        /// <summary>
        /// Obtient ou définit si la barre de progression est indéterminé.
        /// </summary>
        public bool IsMarquee
        {
            get { return (bool)GetValue(IsMarqueeProperty); }
            // The default is true, so the bar spins until a caller sets this to false. Only then
            // do Minimum, Maximum and Value drive the bar.
            set { SetValue(IsMarqueeProperty, value); }
        }

        /// <summary>
        /// Obtient ou définit la valeur minimum de l'intervalle.
        /// </summary>
        public double Minimum
        {
            get { return (double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        /// <summary>
        /// Obtient ou définit la valeur maximum de l'intervalle.
        /// </summary>
        public double Maximum
        {
            get { return (double)GetValue(MaximumProperty); }
            // Nothing here keeps Maximum above Minimum. The inner ProgressBar coerces its own
            // Maximum up to its Minimum.
            set { SetValue(MaximumProperty, value); }
        }

        /// <summary>
        /// Obtient ou définit la valeur actuelle de la barre de progression.
        /// </summary>
        public double Value
        {
            // The text below the bar shows this raw value, not a percentage. With Maximum 100 and
            // Value 150, the bar is full and the text reads "150".
            get { return (double)GetValue(ValueProperty); }
            set { SetValue(ValueProperty, value); }
        }
    }

}
