using System;
using System.Globalization;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Zenrotix.Tools;

namespace Zenrotix.TelriTia.Tools
{
    /// <summary>
    /// WPF helpers shared by the editor pages: point/vector arithmetic, visual tree search,
    /// cursor placement, translation of the tool controls.
    /// </summary>
    public static class WpfUtil
    {
        #region Points et vecteurs
        public static Point Add(this Point pt, Point delta)
        {
            return new Point(pt.X + delta.X, pt.Y + delta.Y);
        }

        public static Point Multiply(this Point pt, double coef)
        {
            return new Point(pt.X * coef, pt.Y * coef);
        }

        public static Point ToPoint(this Vector vec)
        {
            return new Point(vec.X, vec.Y);
        }

        public static Vector ToVector(this Point pt)
        {
            return new Vector(pt.X, pt.Y);
        }

        /// <summary>
        /// Orthogonal projection of pt (taken as a vector) on the direction of axe. Example: axe
        /// (2,0) and pt (3,4) give (3,0).
        /// </summary>
        public static Point ProjectionOrtho(Vector axe, Point pt)
        {
            double coef = (pt.X * axe.X + pt.Y * axe.Y) / axe.LengthSquared;
            return new Point(axe.X * coef, axe.Y * coef);
        }

        /// <summary>
        /// pt moved by dx on X and by dx / ratio on Y (ratio = width / height of the move).
        /// </summary>
        public static Point TranslatePointX(Point pt, double dx, double ratio)
        {
            return new Point(pt.X + dx, pt.Y + dx / ratio);
        }

        /// <summary>
        /// pt moved by dy on Y and by dy * ratio on X (ratio = width / height of the move).
        /// </summary>
        public static Point TranslatePointY(Point pt, double dy, double ratio)
        {
            return new Point(pt.X + dy * ratio, pt.Y + dy);
        }

        public static Point Center(this Rect rect)
        {
            return new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
        }

        public static Vector CenterVector(Size size)
        {
            return new Vector(size.Width / 2, size.Height / 2);
        }

        public static Rect Round(this Rect rect, int decimals)
        {
            return new Rect(Math.Round(rect.X, decimals), Math.Round(rect.Y, decimals), Math.Round(rect.Width, decimals), Math.Round(rect.Height, decimals));
        }
        #endregion

        #region Arbre visuel
        /// <summary>
        /// First descendant of type T (depth first), or null.
        /// </summary>
        public static T FindVisualChild<T>(DependencyObject parent) where T : DependencyObject
        {
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                T res = child as T ?? FindVisualChild<T>(child);
                if (res != null)
                    return res;
            }
            return null;
        }

        /// <summary>
        /// child itself or its nearest ancestor of type T, or null. Content elements (text runs)
        /// go up through their logical parent.
        /// </summary>
        public static T FindVisualParent<T>(DependencyObject child) where T : DependencyObject
        {
            while (child != null && !(child is T))
            {
                child = (child is Visual) ? VisualTreeHelper.GetParent(child) : LogicalTreeHelper.GetParent(child);
            }
            return child as T;
        }

        /// <summary>
        /// Bounds, in container coordinates, of an element of the given size (takes its rotation).
        /// </summary>
        public static Rect GetBoundingRect(this FrameworkElement element, Panel container, Size size)
        {
            return element.TransformToVisual(container).TransformBounds(new Rect(size));
        }
        #endregion

        #region Curseur
        [DllImport("user32.dll")]
        public static extern bool SetCursorPos(int x, int y);

        /// <summary>
        /// Puts the mouse cursor at the centre of the element.
        /// </summary>
        public static void SetCursorPosOnElement(IInputElement element)
        {
            FrameworkElement fe = element as FrameworkElement;
            if (fe != null)
            {
                Point pt = fe.PointToScreen(new Point(fe.ActualWidth / 2, fe.ActualHeight / 2));
                SetCursorPos((int)pt.X, (int)pt.Y);
            }
        }
        #endregion

        #region Divers
        /// <summary>
        /// "*", "0.105*", "Auto" or "120" as XAML writes them.
        /// </summary>
        public static GridLength GridLengthFromString(string value)
        {
            return (GridLength)new GridLengthConverter().ConvertFromInvariantString(value);
        }

        /// <summary>
        /// Largest font size up to maxFontSize at which the label's text fits the width of size.
        /// </summary>
        public static void AutoSizeLabel(Label label, double maxFontSize, Size size)
        {
            label.FontSize = maxFontSize;
            string text = (label.Content == null) ? null : label.Content.ToString();
            double largeur = size.Width - label.Padding.Left - label.Padding.Right;
            if (string.IsNullOrEmpty(text) || largeur <= 0)
                return;

            FormattedText ft = new FormattedText(text, CultureInfo.CurrentUICulture, label.FlowDirection,
                new Typeface(label.FontFamily, label.FontStyle, label.FontWeight, label.FontStretch),
                maxFontSize, Brushes.Black, VisualTreeHelper.GetDpi(label).PixelsPerDip);
            if (ft.WidthIncludingTrailingWhitespace > largeur)
            {
                // Text width grows in proportion to the font size.
                label.FontSize = Math.Max(1, Math.Floor(maxFontSize * largeur / ft.WidthIncludingTrailingWhitespace));
            }
        }

        /// <summary>
        /// Frames in a format WPF does not display or edit well (CMYK, 16 bits per channel, float)
        /// are converted to Bgr32, or Bgra32 when they carry alpha; the metadata of the frame is
        /// kept. Other frames are returned as they are.
        /// </summary>
        public static BitmapFrame ConvertPixelFormat(BitmapDecoder decoder, BitmapFrame frame)
        {
            PixelFormat pf = frame.Format;
            bool alpha = pf == PixelFormats.Rgba64 || pf == PixelFormats.Prgba64 || pf == PixelFormats.Rgba128Float || pf == PixelFormats.Prgba128Float;
            if (pf != PixelFormats.Cmyk32 && pf.BitsPerPixel <= 32)
                return frame;

            FormatConvertedBitmap converted = new FormatConvertedBitmap(frame, alpha ? PixelFormats.Bgra32 : PixelFormats.Bgr32, decoder.Palette, 0);
            return BitmapFrame.Create(converted, frame.Thumbnail, frame.Metadata as BitmapMetadata, frame.ColorContexts);
        }

        /// <summary>
        /// Frees the memory of an unloaded page or control at once instead of at the next
        /// collection.
        /// </summary>
        public static void WPFclean(DependencyObject element)
        {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            GC.Collect();
        }

        /// <summary>
        /// Sets every public string property of the control whose name starts with "Texte" or
        /// "ToolTip" (UCCadreEffects.TexteSupprimerCadre...) from the translation
        /// "TypeName.PropertyName" (e.g. "UCCadreEffects.TexteSupprimerCadre"). Properties
        /// without translation keep their text.
        /// </summary>
        public static void Translate(FrameworkElement control, Translator translator)
        {
            if (control == null || translator == null)
                return;

            string name = control.GetType().Name;
            foreach (PropertyInfo prop in control.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (prop.PropertyType != typeof(string) || !prop.CanWrite || !(prop.Name.StartsWith("Texte") || prop.Name.StartsWith("ToolTip")))
                    continue;

                string texte = translator.GetTranslation(name + "." + prop.Name);
                if (texte != null)
                {
                    prop.SetValue(control, texte, null);
                }
            }
        }
        #endregion
    }
}
