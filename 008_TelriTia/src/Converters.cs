/*
 * Supplies WPF binding helpers: a template selector that picks a DataTemplate by each item's
 * runtime type, and a one-way converter that turns a tree entry's kind, or a string, into a
 * BitmapImage loaded from a pack URI in the application's resources. The selector resolves
 * templates through Application.Current, so the named resources must be reachable at application
 * scope. The converter is shared through one static instance and hands any exception to the
 * application's web-service logger instead of letting it reach the binding.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Data;
using System.Globalization;
using System.Windows.Media.Imaging;

namespace TelriTia
{
    #region DataTemplateSelector
    /// <summary>
    /// Choisit le DataTemplate à utiliser pour effectuer le rendu de notre liste d'images/de coupures
    /// </summary>
    public class ImageFileOrSeparatorTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// voyez la méthode de même signature de la base
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // Rendu image
            if (item is ImageFile)
                return Application.Current.FindResource("imageFileTemplate") as DataTemplate;
            // Rendu coupure de page
            if (item is PageSeparator)
                return Application.Current.FindResource("pageSeparatorTemplate") as DataTemplate;

            // Any other item type gets null, so WPF falls back to its default presentation for
            // that item.
            return null;
        }
    }
    #endregion
    //--------------------------------------
    //--------------------------------------
    #region HeaderToImageConverter
    [ValueConversion(typeof(string), typeof(bool))]
    public class HeaderToImageConverter : IValueConverter
    {

        /// <summary>
        /// A public static field, so one shared instance can be referenced from XAML with x:Static
        /// rather than one per binding.
        /// </summary>
        public static HeaderToImageConverter Instance = new HeaderToImageConverter();

        #region IValueConverter Members

        /// <summary>
        /// The result depends on the input: an entry kind maps to its own icon, a string containing
        /// a backslash maps to HD.ico, and anything else, including null, maps to Folder.ico.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            try
            {
                // For example, EntryType.USB selects Removable.png and EntryType.FACEBOOK selects
                // btnFacebookBig.png from outside the DriveList folder.
                if (value is TreeViewItemEntry.EntryType)
                {
                    TreeViewItemEntry.EntryType type = (TreeViewItemEntry.EntryType)value;
                    Uri uri = null;
                    switch (type)
                    {
                        case TreeViewItemEntry.EntryType.FOLDER: uri = new Uri("pack://application:,,,/Images/DriveList/Folder.png"); break;
                        case TreeViewItemEntry.EntryType.HD: uri = new Uri("pack://application:,,,/Images/DriveList/HD.png"); break;
                        case TreeViewItemEntry.EntryType.USB: uri = new Uri("pack://application:,,,/Images/DriveList/Removable.png"); break;
                        case TreeViewItemEntry.EntryType.FLOPPY: uri = new Uri("pack://application:,,,/Images/DriveList/Floppy.png"); break;
                        case TreeViewItemEntry.EntryType.CDROM: uri = new Uri("pack://application:,,,/Images/DriveList/CDRom.png"); break;
                        case TreeViewItemEntry.EntryType.NETWORK: uri = new Uri("pack://application:,,,/Images/DriveList/Network.png"); break;
                        case TreeViewItemEntry.EntryType.SPECIAL_DIR_DESKTOP: uri = new Uri("pack://application:,,,/Images/DriveList/Desktop.png"); break;
                        case TreeViewItemEntry.EntryType.SPECIAL_DIR_MY_DOCS: uri = new Uri("pack://application:,,,/Images/DriveList/MyDocs.png"); break;
                        case TreeViewItemEntry.EntryType.SPECIAL_DIR_MY_PICT: uri = new Uri("pack://application:,,,/Images/DriveList/MyPict.png"); break;
                        case TreeViewItemEntry.EntryType.BLUETOOTH: uri = new Uri("pack://application:,,,/Images/DriveList/BlueTooth.png"); break;
                        case TreeViewItemEntry.EntryType.FACEBOOK: uri = new Uri("pack://application:,,,/Images/btnFacebookBig.png"); break;
                        case TreeViewItemEntry.EntryType.WPD: uri = new Uri("pack://application:,,,/Images/DriveList/WPDcamera.png"); break;
                        // WPDfolder shares the default branch, so it and any kind not listed show
                        // the generic folder image.
                        case TreeViewItemEntry.EntryType.WPDfolder:
                        default: uri = new Uri("pack://application:,,,/Images/DriveList/Folder.png"); break;
                    }
                    // Loading happens here, so a missing pack resource raises an exception that
                    // ends in the catch below.
                    BitmapImage src = new BitmapImage(uri);
                    return src;
                }
                else if (value is string && (value as string).Contains("\\") )
                {
                    Uri uri = new Uri("pack://application:,,,/Images/DriveList/HD.ico");
                    BitmapImage src = new BitmapImage(uri);
                    return src;
                }
                else
                {
                    // Null and strings without a backslash end up here with the folder icon.
                    Uri uri = new Uri("pack://application:,,,/Images/DriveList/Folder.ico");
                    BitmapImage src = new BitmapImage(uri);
                    return src;
                }
            }
            catch (Exception e)
            {
                // The exception is logged and swallowed, so the binding receives null and no icon
                // is drawn.
                App.SendExceptionToWebServiceLog(e);
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
            CultureInfo culture)
        {
            // Conversion runs one way only; a binding that writes back through this converter gets
            // this exception.
            throw new NotSupportedException("Cannot convert back");
        }
        #endregion
    }
    #endregion
}
