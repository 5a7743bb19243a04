/*
 * Turns an integer status code into a brush for WPF bindings, with one shared instance exposed
 * through Instance; ConvertBack returns null.
 */
using System;
using System.Windows.Data;
using System.Windows.Media;

namespace TelriTia
{
    public class DiaporamaBoolToColorConverter : IValueConverter
    {
        private static DiaporamaBoolToColorConverter instance = new DiaporamaBoolToColorConverter();

        public static DiaporamaBoolToColorConverter Instance
        {
            get { return instance; }
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is int)
            {
                int status = (int)value;
                // Codes 0, 1 and 2 give the system grey-text brush, white and yellow; each call
                // for 1 or 2 builds a new brush.
                switch (status)
                {
                    case 0:
                        return System.Windows.SystemColors.GrayTextBrush;
                    case 1:
                        return new SolidColorBrush(Colors.White);
                    case 2:
                        return new SolidColorBrush(Colors.Yellow);
                }
            }
             // Any other number, and any value that is not a boxed int (a bool included), gets
             // white.
             return new SolidColorBrush(Colors.White);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return null; 
        } 
    }
}
