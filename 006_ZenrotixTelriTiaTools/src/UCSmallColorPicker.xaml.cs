/*
 * A WPF user control that offers a fixed palette of colors in the Picker items control and exposes
 * the choice both as a Color and as a Brush dependency property, each kept in step with the other.
 * Setting SelectedColor adds that color to the list when it is missing, writes a matching
 * SolidColorBrush into SelectedBrush and raises the bubbling ColorChanged routed event. Setting
 * SelectedBrush to a solid brush writes its color back into SelectedColor, and equality checks on
 * both sides end that round trip. The constructor must load the XAML before the palette is filled.
 * Static helpers convert HSV to RGB and compute hue and luminance, and two private comparers build
 * sort keys from them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;


namespace Zenrotix.TelriTia.Tools
{
    public partial class UCSmallColorPicker : UserControl
    {
        /// <summary>
        /// The property type is the Color value type, so change callbacks always receive Color
        /// values that can be unboxed directly.
        /// </summary>
        public static readonly DependencyProperty SelectedColorProperty =
            DependencyProperty.Register("SelectedColor", typeof(Color), typeof(UCSmallColorPicker),
            new FrameworkPropertyMetadata(new PropertyChangedCallback(OnSelectedColorChanged)));

        /// <summary>
        /// No default is given, so SelectedBrush starts as null until SelectedColor changes or a
        /// brush is assigned.
        /// </summary>
        public static readonly DependencyProperty SelectedBrushProperty =
            DependencyProperty.Register("SelectedBrush", typeof(Brush), typeof(UCSmallColorPicker),
            new FrameworkPropertyMetadata(new PropertyChangedCallback(OnSelectedBrushChanged)));

        /// <summary>
        /// Bubble routing lets any ancestor element handle ColorChanged, not only code that holds a
        /// reference to the picker.
        /// </summary>
        public static readonly RoutedEvent ColorChangedEvent = EventManager.RegisterRoutedEvent("ColorChanged",
            RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<Color>), typeof(UCSmallColorPicker));

        public Color SelectedColor
        {
            get { return (Color)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

        private static void OnSelectedColorChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        {
            UCSmallColorPicker picker = obj as UCSmallColorPicker;
            // Both casts unbox the stored Color values; the old value is kept so it can be passed
            // to OnColorChanged.
            Color value = (Color)args.NewValue;
            Color oldValue = (Color)args.OldValue;

            // Equal colors need no list update, brush or event.
            if (value == oldValue) //ridicule duplicate work
                return;

            //when no item is displayed or the displayed item is not the new selected item
            if (picker.Picker.SelectedValue == null || (Color)picker.Picker.SelectedValue != value)
            {
                //when the colorlist doesn't contain the new value show it as custom color
                if (!picker.Picker.Items.Contains(value))
                    picker.Picker.Items.Add(value);
            }

            //update selectedBrush dependency
            picker.SelectedBrush = new SolidColorBrush(value);
            // The brush is assigned before the event is raised, so ColorChanged handlers already
            // see a matching SelectedBrush. That assignment re-enters OnSelectedBrushChanged,
            // which finds the colors equal and stops.
            picker.OnColorChanged(oldValue, value);
        }

        public Brush SelectedBrush
        {
            get { return (Brush)GetValue(SelectedBrushProperty); }
            set { SetValue(SelectedBrushProperty, value); }
        }

        private static void OnSelectedBrushChanged(DependencyObject obj, DependencyPropertyChangedEventArgs args)
        { //ridicule duplicate work
            // A direct cast is used here because the callback is registered only for this control
            // type.
            UCSmallColorPicker picker = (UCSmallColorPicker)obj;
            // Only a SolidColorBrush carries a single color; any other brush, or null, leaves
            // SelectedColor as it is.
            SolidColorBrush newValue = args.NewValue as SolidColorBrush;
            if (newValue == null)
                return;

            // The comparison ends the round trip with OnSelectedColorChanged. When an outside
            // brush carries a different color, SelectedColor is set, and its callback then
            // replaces SelectedBrush with a new SolidColorBrush of the same color, so the brush
            // object the caller assigned does not stay in place.
            if (picker.SelectedColor != newValue.Color)
                picker.SelectedColor = newValue.Color;
        }

        /// <summary>
        /// Occurs when <see cref="SelectedColor"/> property changes.
        /// </summary>
        public event RoutedPropertyChangedEventHandler<Color> ColorChanged
        {
            // Handlers go through the routed event store, so handlers attached in XAML and those
            // added with += share one list.
            add { AddHandler(ColorChangedEvent, value); }
            remove { RemoveHandler(ColorChangedEvent, value); }
        }

        /// <summary>
        /// Raises the <see cref="ColorChanged"/> event.
        /// </summary>
        /// <param name="oldValue">Old value of SeletedColor property.</param>
        /// <param name="newValue">New value of SelectedColor property.</param>
		protected virtual void OnColorChanged(Color oldValue, Color newValue)
        {
            // The args carry both colors so that handlers can compare the previous and the new
            // selection.
            RoutedPropertyChangedEventArgs<Color> e = new RoutedPropertyChangedEventArgs<Color>(oldValue, newValue);
            // RaiseEvent needs the args to name their routed event, so this must be set before the
            // call.
            e.RoutedEvent = UCSmallColorPicker.ColorChangedEvent;
            RaiseEvent(e);
        }



        public UCSmallColorPicker()
        {
            // Must run first: it assigns the Picker field that InitializeColors fills.
            InitializeComponent();
            // Filling the palette here means every new instance starts with the full palette and
            // no custom entries.
            InitializeColors();
        }


        /// <summary>
        /// Fill the combobox with the available colors.
        /// </summary>
        public void InitializeColors()
        {
            // Clearing first lets this public method be called again without duplicating entries.
            // It also removes any custom colors that OnSelectedColorChanged added.
            Picker.Items.Clear();

            //grayscales
            AddColor(Color.FromRgb(255, 255, 255));
            // The grays step down by 51 per channel: 255, 204, 153, 102, 51, 0, which gives six
            // evenly spaced entries from white to black.
            AddColor(Color.FromRgb(204, 204, 204));
            AddColor(Color.FromRgb(153, 153, 153));
            AddColor(Color.FromRgb(102, 102, 102));
            AddColor(Color.FromRgb(51, 51, 51));
            AddColor(Color.FromRgb(0, 0, 0));

            //other colors
            List<Color> colors = new List<Color>();
            // These colors are appended after the grays in exactly this order; nothing here sorts
            // them or removes repeats.
            colors.Add(Color.FromRgb(205, 92, 92));
            colors.Add(Color.FromRgb(240, 128, 128));
            colors.Add(Color.FromRgb(250, 128, 114));
            colors.Add(Color.FromRgb(233, 150, 122));
            colors.Add(Color.FromRgb(255, 160, 122));
            colors.Add(Color.FromRgb(220, 20, 60));
            colors.Add(Color.FromRgb(255, 0, 0));
            colors.Add(Color.FromRgb(178, 34, 34));
            colors.Add(Color.FromRgb(255, 182, 193));
            colors.Add(Color.FromRgb(255, 105, 180));
            colors.Add(Color.FromRgb(255, 20, 147));
            colors.Add(Color.FromRgb(199, 21, 133));
            colors.Add(Color.FromRgb(255, 160, 122));
            colors.Add(Color.FromRgb(255, 127, 80));
            colors.Add(Color.FromRgb(255, 99, 71));
            colors.Add(Color.FromRgb(255, 69, 0));
            colors.Add(Color.FromRgb(255, 140, 0));
            colors.Add(Color.FromRgb(255, 165, 0));
            colors.Add(Color.FromRgb(255, 215, 0));
            colors.Add(Color.FromRgb(255, 255, 0));
            colors.Add(Color.FromRgb(250, 250, 210));
            colors.Add(Color.FromRgb(255, 239, 213));
            colors.Add(Color.FromRgb(255, 228, 181));
            colors.Add(Color.FromRgb(255, 218, 185));
            colors.Add(Color.FromRgb(238, 232, 170));
            colors.Add(Color.FromRgb(240, 230, 140));
            colors.Add(Color.FromRgb(189, 183, 107));
            colors.Add(Color.FromRgb(230, 230, 250));
            colors.Add(Color.FromRgb(216, 191, 216));
            colors.Add(Color.FromRgb(238, 130, 238));
            colors.Add(Color.FromRgb(218, 112, 214));
            colors.Add(Color.FromRgb(255, 0, 255));
            colors.Add(Color.FromRgb(147, 112, 219));
            colors.Add(Color.FromRgb(138, 43, 226));
            colors.Add(Color.FromRgb(148, 0, 211));
            colors.Add(Color.FromRgb(153, 50, 204));
            colors.Add(Color.FromRgb(128, 0, 128));
            colors.Add(Color.FromRgb(75, 0, 130));
            colors.Add(Color.FromRgb(106, 90, 205));
            colors.Add(Color.FromRgb(72, 61, 139));
            colors.Add(Color.FromRgb(50, 205, 50));
            colors.Add(Color.FromRgb(144, 238, 144));
            colors.Add(Color.FromRgb(0, 255, 127));
            colors.Add(Color.FromRgb(46, 139, 87));
            colors.Add(Color.FromRgb(0, 128, 0));
            colors.Add(Color.FromRgb(154, 205, 50));
            colors.Add(Color.FromRgb(128, 128, 0));
            colors.Add(Color.FromRgb(102, 205, 170));
            colors.Add(Color.FromRgb(32, 178, 170));
            colors.Add(Color.FromRgb(0, 139, 139));
            colors.Add(Color.FromRgb(0, 255, 255));
            colors.Add(Color.FromRgb(175, 238, 238));
            colors.Add(Color.FromRgb(127, 255, 212));
            colors.Add(Color.FromRgb(64, 224, 208));
            colors.Add(Color.FromRgb(95, 158, 160));
            colors.Add(Color.FromRgb(173, 216, 230));
            colors.Add(Color.FromRgb(135, 206, 235));
            colors.Add(Color.FromRgb(0, 191, 255));
            colors.Add(Color.FromRgb(30, 144, 255));
            colors.Add(Color.FromRgb(100, 149, 237));
            colors.Add(Color.FromRgb(65, 105, 225));
            colors.Add(Color.FromRgb(0, 0, 255));
            colors.Add(Color.FromRgb(0, 0, 205));
            colors.Add(Color.FromRgb(0, 0, 128));
            colors.Add(Color.FromRgb(255, 248, 220));
            colors.Add(Color.FromRgb(255, 222, 173));
            colors.Add(Color.FromRgb(245, 222, 179));
            colors.Add(Color.FromRgb(222, 184, 135));
            colors.Add(Color.FromRgb(188, 143, 143));
            colors.Add(Color.FromRgb(244, 164, 96));
            colors.Add(Color.FromRgb(184, 134, 11));
            colors.Add(Color.FromRgb(205, 133, 63));
            colors.Add(Color.FromRgb(210, 105, 30));
            colors.Add(Color.FromRgb(139, 69, 19));
            colors.Add(Color.FromRgb(160, 82, 45));
            colors.Add(Color.FromRgb(165, 42, 42));
            colors.Add(Color.FromRgb(128, 0, 0));

            // Each color goes through AddColor, so the Items list ends as the six grays followed
            // by this list in order.
            foreach (Color color in colors)
            {
                AddColor(color);
            }
        }

 

        /// <summary>
        /// Add a color to the combobox ItemSource.
        /// </summary>
        /// <param name="c">The color to add.</param>
        private void AddColor(Color c)
        {
            // Items is modified directly. WPF refuses changes to Items while ItemsSource is set on
            // the control, so Picker must not be bound through ItemsSource.
            Picker.Items.Add(c);
        }


        /// <summary>
        /// The comparer which is used to sort the colors by hue.
        /// </summary>
        /// <param name="c1">First Color</param>
        /// <param name="c2">Second Color</param>
        private int ColorHueComparer(Color c1, Color c2)
        {
            // Hues are in degrees from 0 to 360. Every gray gets hue 0, so grays compare equal to
            // each other and to pure red.
            double h1 = ColorToHue(c1);
            double h2 = ColorToHue(c2);
            return h1.CompareTo(h2);
        }


        /// <summary>
        /// The comparer which is used to sort the colors by hue and then by luminance.
        /// </summary>
        /// <param name="c1">First Color</param>
        /// <param name="c2">Second Color</param>
        private int ColorHueLuminanceComparer(Color c1, Color c2)
        {
            double h1 = ColorToHue(c1);
            double l1 = ColorToLuminance(c1);

            double h2 = ColorToHue(c2);
            double l2 = ColorToLuminance(c2);

            // The key is the product of hue and luminance. Pure red has hue 0, so its key is 0
            // whatever its luminance, and it ties with every gray. A color with hue 120 and
            // luminance 0.5 gets a key of 60.
            double value1 = h1 * l1;
            double value2 = h2 * l2;

            return value1.CompareTo(value2);
        }


        /// <summary>
        /// Converts a HSV value to a RGB Color.
        /// </summary>
        /// <param name="hue">Color hue value</param>
        /// <param name="sat">Color saturation value</param>
        /// <param name="val">Color brightness value</param>
        /// <returns>Converted Color object</returns>
        public static Color HsvToColor(double hue, double sat, double val)
        {
            // All inputs are expected as fractions from 0 to 1; hue is a fraction of the circle,
            // not the degrees returned by ColorToHue, which must first be divided by 360. A hue
            // above 1 gives a sextant past 5, no case matches, and the result is black.
            double R = 0, G = 0, B = 0;

            // Zero saturation is a gray, so all three channels take the brightness value.
            if (sat == 0)
            {
                R = val;
                G = val;
                B = val;
            }
            else
            {
                // Hue 1 is the same angle as 0. Wrapping it keeps the floor below 6, so it lands
                // in case 0.
                if (hue == 1)
                    hue = 0;

                hue = hue * 6.0;

                // i selects one of six 60-degree sextants, and f is the position inside it. P, Q
                // and T are the low, falling and rising channel levels. Example: hue 0.5, sat 1,
                // val 1 gives hue 3, i 3, f 0, P 0, Q 1, so R=0, G=1, B=1, which yields
                // (0,255,255).
                int i = (int)Math.Floor(hue);
                double f = hue - i;
                double P = val * (1 - sat);
                double Q = val * (1 - (sat * f));
                double T = val * (1 - (sat * (1 - f)));

                switch (i)
                {
                    case 0:
                        R = val;
                        G = T;
                        B = P;
                        break;
                    case 1:
                        R = Q;
                        G = val;
                        B = P;
                        break;
                    case 2:
                        R = P;
                        G = val;
                        B = T;
                        break;
                    case 3:
                        R = P;
                        G = Q;
                        B = val;
                        break;
                    case 4:
                        R = T;
                        G = P;
                        B = val;
                        break;
                    case 5:
                        R = val;
                        G = P;
                        B = Q;
                        break;
                }
            }

            // The byte casts truncate rather than round; val 0.5 gives 127.5, which becomes 127.
            return Color.FromRgb((byte)(R * 255.0), (byte)(G * 255.0), (byte)(B * 255.0));
        }


        /// <summary>
        /// Converts a Color into the appropirate HUE value, which is a value between 0.0 and 360.0
        /// </summary>
        /// <param name="color">Color object to convert</param>
        /// <returns>Converted HUE</returns>
        public static double ColorToHue(Color color)
        {
            double hue = 0;
            // Channels are scaled to 0..1 so that the formulas work with ratios.
            double r = (double)color.R / 255;
            double g = (double)color.G / 255;
            double b = (double)color.B / 255;

            double min = Math.Min(Math.Min(r, g), b);
            double max = Math.Max(Math.Max(r, g), b);

            // Equal min and max means a gray with no defined hue; 0 is returned so the next steps
            // never divide by zero.
            if (min == max)
            {
                hue = 0;
                return hue;
            }

            // Red is tested first, so a tie such as (255,255,0) takes this branch and gives 60.
            // Adding 360 and taking the modulo wraps negatives: (255,0,128) gives 60*(-0.502)+360,
            // about 329.9.
            if (max == r)
            {
                hue = (60 * ((g - b) / (max - min)) + 360) % 360;
                return hue;
            }
            // The offsets of 120 for green and 240 for blue place those sectors on the circle;
            // pure blue (0,0,255) gives 240.
            if (max == g)
            {
                hue = 60 * ((b - r) / (max - min)) + 120;
                return hue;
            }
            if (max == b)
            {
                hue = 60 * ((r - g) / (max - min)) + 240;
                return hue;
            }

            return hue;
        }


        /// <summary>
        /// Converts a Color into the appropirate Luminance value, which is a value between 0.0 and 1.0
        /// </summary>
        /// <param name="color">Color object to convert</param>
        /// <returns>Converted Luminance</returns>
        public static double ColorToLuminance(Color color)
        {
            double luminance = 0;
            double r = (double)color.R / 255;
            double g = (double)color.G / 255;
            double b = (double)color.B / 255;

            double min = Math.Min(Math.Min(r, g), b);
            double max = Math.Max(Math.Max(r, g), b);

            // This is the midpoint of the largest and smallest channels with no per-channel
            // weights: pure red (255,0,0) gives 0.5, white gives 1 and black gives 0.
            luminance = 0.5 * (min + max);
            return luminance;
        }

 
    }
}
