/*
 * A calibration panel control with three text dependency properties, which start as placeholder
 * keys and are replaced by translations when the control loads. On load it also shows
 * calibration.jpg from the application folder, if that file exists. It has a flag backed by a
 * checkbox, a Clear method that drops only the image, and a bubbling Close routed event that is
 * raised by its close button.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using System.IO;
using Zenrotix.TelriTia.Tools;
using log4net;

namespace TelriTia
{
    /// <summary>
    /// Interaction logic for UserControlCalibration.xaml
    /// </summary>

    public partial class UserControlCalibration : UserControl
    {

        #region Getters & Setters

        /// <summary>
        /// Titre
        /// </summary>
        public static DependencyProperty TitreProperty =
            DependencyProperty.Register("Titre", typeof(string), typeof(UserControlCalibration),
            new UIPropertyMetadata("#ImageCalibration"));

        /// <summary>
        /// WPF bindings and XAML setters read and write the dependency property directly and skip
        /// this wrapper, so any extra logic added to this getter or setter would not run for them.
        /// </summary>
        public string Titre
        {
            get { return (string)GetValue(TitreProperty); }
            set { SetValue(TitreProperty, value); }
        }

        /// <summary>
        /// Texte sur l'image calibration a afficher
        /// </summary>
        public static DependencyProperty TexteImageCalibrationProperty =
            DependencyProperty.Register("TexteImageCalibration", typeof(string), typeof(UserControlCalibration),
            new UIPropertyMetadata("#TexteImageCalibration"));

        public string TexteImageCalibration
        {
            get { return (string)GetValue(TexteImageCalibrationProperty); }
            set { SetValue(TexteImageCalibrationProperty, value); }
        }

        /// <summary>
        /// Texte sur l'information de la calibration a afficher
        /// </summary>
        public static DependencyProperty TexteInformationCalibrationProperty =
            DependencyProperty.Register("TexteInformationCalibration", typeof(string), typeof(UserControlCalibration),
            new UIPropertyMetadata("#TexteInformationCalibration"));

        public string TexteInformationCalibration
        {
            get { return (string)GetValue(TexteInformationCalibrationProperty); }
            set { SetValue(TexteInformationCalibrationProperty, value); }
        }

        /// <summary>
        /// Indique si la case a coché est cochée ou pas
        /// </summary>
        public bool ImageCalibrationDemandee
        {
            // IsChecked is a nullable bool, so both an unchecked box and an indeterminate (null)
            // box read as false here.
            get { return cbxImageCalibration.IsChecked == true; }
            set { cbxImageCalibration.IsChecked = value; }
        }

        #endregion

        #region Events

        /// <summary>
        /// The event bubbles, so any ancestor element can handle it with AddHandler without holding
        /// a reference to this control.
        /// </summary>
        public static readonly RoutedEvent CloseEvent = EventManager.RegisterRoutedEvent("Close", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(UserControlCalibration));
        public event RoutedEventHandler Close
        {
            add
            {
                this.AddHandler(UserControlCalibration.CloseEvent, value);
            }
            remove
            {
                this.RemoveHandler(UserControlCalibration.CloseEvent, value);
            }
        }

        #endregion

        #region Constructor
        public UserControlCalibration()
        {
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Permet de netoyer l'image
        /// </summary>
        public void Clear()
        {
            // Only the image is removed: the translated texts and the checkbox state stay as they
            // are.
            img.Source = null;
        }

        /// <summary>
        /// Message de chargement depuis la langue système
        /// </summary>
        private void chargementData()
        {
            // If one translation call throws, the assignments after it are skipped, so the
            // remaining properties keep their "#..." default text and the image may stay hidden.
            try
            {
                Titre = App.TRANSLATOR.GetTranslation("UserControlCalibration.Title");
                TexteInformationCalibration = App.TRANSLATOR.GetTranslation("UserControlCalibration.TexteInformationCalibration");
                TexteImageCalibration = App.TRANSLATOR.GetTranslation("UserControlCalibration.TexteImageCalibration");
                img.Visibility = Visibility.Visible;
                
            }
            catch (Exception e)
            {
                // The error is reported to the web service log and not rethrown, so loading
                // continues with the image step.
                App.SendExceptionToWebServiceLog(e);
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            chargementData();
            // The path is built from the executable's folder rather than the current working
            // directory, so the result does not depend on where the process was started.
            String myPathCalibration = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath, "calibration.jpg");
            // When the file is missing, img keeps its current Source, which is null after Clear.
            if (File.Exists(myPathCalibration))
            {
                BitmapFrame subSmallImage = ImageFile.LoadFullSizeFrame(myPathCalibration, true);
                img.Source = subSmallImage;
            } 
        }


        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            // The event is raised on this control and bubbles from here, so the parent that shows
            // the panel decides what closing means.
            RoutedEventArgs routedEventArgs = new RoutedEventArgs(UserControlCalibration.CloseEvent);
            this.RaiseEvent(routedEventArgs);

        }

        private void lblImageCalibration_MouseDown(object sender, MouseButtonEventArgs e)
        {
        }
    }
}
