using System;
using System.Windows.Data;
using System.Windows.Media;
using System.Globalization;

namespace Zenrotix.TelriTia.Tools
{
    /// <summary>
    /// Converts a given Color object to a SolidColorBrush object.
    /// </summary>
    [ValueConversion(typeof(Color), typeof(Brush))]
    public class ColorToBrushConverter : IValueConverter
    {
        /// <summary>
        /// Converts a Color object into a SolidColorBrush object for the display through a BindingExpression.
        /// </summary>
        /// <param name="value">Color object to convert</param>
        /// <param name="targetType">Target object type</param>
        /// <param name="parameter">Converter parameter</param>
        /// <param name="culture">Culture info</param>
        /// <returns>Converted SolidColorBrush</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only an exact Brush target is served; a Border.Background binding passes
            // typeof(Brush). Any other target type yields null.
            if (targetType != typeof(System.Windows.Media.Brush))
                return null;

            // A null or non-Color item yields null, which leaves the element without a background.
            if (!(value is Color))
                return null;

            return new SolidColorBrush((Color)value);
        }


        /// <summary>
        /// Converts a SolidColorBrush object back to a Color object. This method is not implemented.
        /// </summary>
        /// <param name="value">SolidColorBrush to convert back</param>
        /// <param name="targetType">Target object type (Color)</param>
        /// <param name="parameter">Converter parameter</param>
        /// <param name="culture">Culture info</param>
        /// <returns>Converted Color</returns>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Bindings using this converter must be one-way, since any write back throws.
            throw new NotImplementedException();
        }
    }
}
