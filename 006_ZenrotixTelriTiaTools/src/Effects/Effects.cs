/*
 * Defines WPF image effects that share one base: it loads a pixel shader file of this assembly by
 * name and feeds the element's rendering to sampler register 0. Each effect registers dependency
 * properties whose change callbacks copy the value into a shader constant register, the callback
 * index being the register (0 is c0, 1 is c1). Its constructor then calls UpdateShaderValue on
 * each of those properties, so their defaults reach the shader before anything is set.
 * ColorBlindnessEffect keeps its kind as an enum property and copies it into a private double
 * property, which is the one that feeds register c0.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace Zenrotix.Effects
{
    /// <summary>
    /// Kinds of colour blindness simulated by ColorBlindnessEffect (value passed to the shader).
    /// </summary>
    public enum ColorDeficiency
    {
        /// <summary>
        /// These numbers are what the shader receives in c0 through ColorBlindnessEffect; for
        /// example, Tritanopia arrives as 2.0.
        /// </summary>
        Protanopia = 0,
        Deuteranopia = 1,
        Tritanopia = 2
    }

    /// <summary>
    /// Base of the image effects: the compiled pixel shader Effects/{name}.ps of this assembly,
    /// applied to the element's own rendering (sampler register 0).
    /// </summary>
    public abstract class EffetShader : ShaderEffect
    {
        /// <summary>
        /// The default value of a sampler property is WPF's implicit input brush, so while Input is
        /// left unset the shader samples the rendering of the element that carries the effect.
        /// </summary>
        public static readonly DependencyProperty InputProperty = ShaderEffect.RegisterPixelShaderSamplerProperty("Input", typeof(EffetShader), 0);

        public Brush Input
        {
            get { return (Brush)GetValue(InputProperty); }
            set { SetValue(InputProperty, value); }
        }

        /// <summary>
        /// shaderName is the file name without its extension; for example, "Sepia" loads
        /// Effects/Sepia.ps from the Zenrotix.TelriTia.Tools assembly.
        /// </summary>
        protected EffetShader(string shaderName)
        {
            // Reading the scheme registers "pack:" when no WPF Application has done it yet.
            string pack = System.IO.Packaging.PackUriHelper.UriSchemePack;
            // The assembly name followed by ";component" makes the path resolve inside that named
            // assembly, whichever assembly is running.
            PixelShader = new PixelShader { UriSource = new Uri(pack + "://application:,,,/Zenrotix.TelriTia.Tools;component/Effects/" + shaderName + ".ps") };
            // Constant and sampler callbacks run only when a value changes, so this call is what
            // sends the initial Input to the shader.
            UpdateShaderValue(InputProperty);
        }
    }

    /// <summary>
    /// Desaturates by DesaturationFactor, then tones the grey between DarkColor and LightColor by Toned.
    /// </summary>
    public class SepiaEffect : EffetShader
    {
        /// <summary>
        /// The callback indexes put these four values in registers c0 to c3 in this order; their
        /// defaults are 0.5, 0.5, black and white.
        /// </summary>
        public static readonly DependencyProperty DesaturationFactorProperty = DependencyProperty.Register("DesaturationFactor", typeof(double), typeof(SepiaEffect), new UIPropertyMetadata(0.5, PixelShaderConstantCallback(0)));
        public static readonly DependencyProperty TonedProperty = DependencyProperty.Register("Toned", typeof(double), typeof(SepiaEffect), new UIPropertyMetadata(0.5, PixelShaderConstantCallback(1)));
        public static readonly DependencyProperty DarkColorProperty = DependencyProperty.Register("DarkColor", typeof(Color), typeof(SepiaEffect), new UIPropertyMetadata(Colors.Black, PixelShaderConstantCallback(2)));
        public static readonly DependencyProperty LightColorProperty = DependencyProperty.Register("LightColor", typeof(Color), typeof(SepiaEffect), new UIPropertyMetadata(Colors.White, PixelShaderConstantCallback(3)));

        /// <summary>
        /// Each property is updated once here because its callback does not run for a default
        /// value; without these calls the registers would keep no defaults.
        /// </summary>
        public SepiaEffect() : base("Sepia")
        {
            UpdateShaderValue(DesaturationFactorProperty);
            UpdateShaderValue(TonedProperty);
            UpdateShaderValue(DarkColorProperty);
            UpdateShaderValue(LightColorProperty);
        }

        public double DesaturationFactor { get { return (double)GetValue(DesaturationFactorProperty); } set { SetValue(DesaturationFactorProperty, value); } }
        public double Toned { get { return (double)GetValue(TonedProperty); } set { SetValue(TonedProperty, value); } }
        public Color DarkColor { get { return (Color)GetValue(DarkColorProperty); } set { SetValue(DarkColorProperty, value); } }
        public Color LightColor { get { return (Color)GetValue(LightColorProperty); } set { SetValue(LightColorProperty, value); } }
    }

    /// <summary>
    /// Grey levels; DesaturationFactor 0 gives full black and white, 1 keeps the colours.
    /// </summary>
    public class GrayScaleEffect : EffetShader
    {
        /// <summary>
        /// The default of 0.0 means that a new GrayScaleEffect gives full black and white until
        /// DesaturationFactor is raised.
        /// </summary>
        public static readonly DependencyProperty DesaturationFactorProperty = DependencyProperty.Register("DesaturationFactor", typeof(double), typeof(GrayScaleEffect), new UIPropertyMetadata(0.0, PixelShaderConstantCallback(0)));

        public GrayScaleEffect() : base("GrayScale")
        {
            UpdateShaderValue(DesaturationFactorProperty);
        }

        public double DesaturationFactor { get { return (double)GetValue(DesaturationFactorProperty); } set { SetValue(DesaturationFactorProperty, value); } }
    }

    /// <summary>
    /// Inverts the colours.
    /// </summary>
    public class NegativeEffect : EffetShader
    {
        /// <summary>
        /// This effect has no constants: it uses only the Input sampler that the base class sets
        /// up.
        /// </summary>
        public NegativeEffect() : base("Negative")
        {
        }
    }

    /// <summary>
    /// Brightens the light parts, tinted by ColorFilter.
    /// </summary>
    public class BloomEffect : EffetShader
    {
        /// <summary>
        /// A Color goes to the shader as four floats in c0; the default is white.
        /// </summary>
        public static readonly DependencyProperty ColorFilterProperty = DependencyProperty.Register("ColorFilter", typeof(Color), typeof(BloomEffect), new UIPropertyMetadata(Colors.White, PixelShaderConstantCallback(0)));

        public BloomEffect() : base("Bloom")
        {
            UpdateShaderValue(ColorFilterProperty);
        }

        public Color ColorFilter { get { return (Color)GetValue(ColorFilterProperty); } set { SetValue(ColorFilterProperty, value); } }
    }

    /// <summary>
    /// Zoom blur around BlurCentre (relative coordinates, 0 to 1), of strength BlurMagnitude.
    /// </summary>
    public class RadialBlurEffect : EffetShader
    {
        /// <summary>
        /// A Point goes to c0 as two floats; the default (0.5, 0.5) puts the centre in the middle
        /// of the element.
        /// </summary>
        public static readonly DependencyProperty BlurCentreProperty = DependencyProperty.Register("BlurCentre", typeof(Point), typeof(RadialBlurEffect), new UIPropertyMetadata(new Point(0.5, 0.5), PixelShaderConstantCallback(0)));
        public static readonly DependencyProperty BlurMagnitudeProperty = DependencyProperty.Register("BlurMagnitude", typeof(double), typeof(RadialBlurEffect), new UIPropertyMetadata(0.0, PixelShaderConstantCallback(1)));

        public RadialBlurEffect() : base("RadialBlur")
        {
            UpdateShaderValue(BlurCentreProperty);
            UpdateShaderValue(BlurMagnitudeProperty);
        }

        public Point BlurCentre { get { return (Point)GetValue(BlurCentreProperty); } set { SetValue(BlurCentreProperty, value); } }
        public double BlurMagnitude { get { return (double)GetValue(BlurMagnitudeProperty); } set { SetValue(BlurMagnitudeProperty, value); } }
    }

    /// <summary>
    /// Directional blur along BlurAngle (degrees), of strength BlurMagnitude.
    /// </summary>
    public class MotionBlurEffect : EffetShader
    {
        /// <summary>
        /// BlurAngle goes to c0 and BlurMagnitude to c1; both start at 0.
        /// </summary>
        public static readonly DependencyProperty BlurAngleProperty = DependencyProperty.Register("BlurAngle", typeof(double), typeof(MotionBlurEffect), new UIPropertyMetadata(0.0, PixelShaderConstantCallback(0)));
        public static readonly DependencyProperty BlurMagnitudeProperty = DependencyProperty.Register("BlurMagnitude", typeof(double), typeof(MotionBlurEffect), new UIPropertyMetadata(0.0, PixelShaderConstantCallback(1)));

        public MotionBlurEffect() : base("MotionBlur")
        {
            UpdateShaderValue(BlurAngleProperty);
            UpdateShaderValue(BlurMagnitudeProperty);
        }

        public double BlurAngle { get { return (double)GetValue(BlurAngleProperty); } set { SetValue(BlurAngleProperty, value); } }
        public double BlurMagnitude { get { return (double)GetValue(BlurMagnitudeProperty); } set { SetValue(BlurMagnitudeProperty, value); } }
    }

    /// <summary>
    /// Shows the image as seen with the ColorDeficiency, DeficiencyIndex (0 to 1) giving its strength.
    /// </summary>
    public class ColorBlindnessEffect : EffetShader
    {
        // The shader takes the kind as a number (register c0); the enum property feeds it.
        private static readonly DependencyProperty DeficiencyTypeProperty = DependencyProperty.Register("DeficiencyType", typeof(double), typeof(ColorBlindnessEffect), new UIPropertyMetadata(0.0, PixelShaderConstantCallback(0)));
        /// <summary>
        /// This property has no shader callback of its own: its change callback writes
        /// DeficiencyTypeProperty, which feeds c0. The two defaults, Protanopia and 0.0, agree, so
        /// both say the same thing before anything is set.
        /// </summary>
        public static readonly DependencyProperty ColorDeficiencyProperty = DependencyProperty.Register("ColorDeficiency", typeof(ColorDeficiency), typeof(ColorBlindnessEffect), new UIPropertyMetadata(ColorDeficiency.Protanopia, OnColorDeficiencyChanged));
        public static readonly DependencyProperty DeficiencyIndexProperty = DependencyProperty.Register("DeficiencyIndex", typeof(double), typeof(ColorBlindnessEffect), new UIPropertyMetadata(1.0, PixelShaderConstantCallback(1)));

        /// <summary>
        /// Only the two double properties are updated here, because ColorDeficiency is not bound to
        /// any register.
        /// </summary>
        public ColorBlindnessEffect() : base("ColorBlindness")
        {
            UpdateShaderValue(DeficiencyTypeProperty);
            UpdateShaderValue(DeficiencyIndexProperty);
        }

        public ColorDeficiency ColorDeficiency { get { return (ColorDeficiency)GetValue(ColorDeficiencyProperty); } set { SetValue(ColorDeficiencyProperty, value); } }
        public double DeficiencyIndex { get { return (double)GetValue(DeficiencyIndexProperty); } set { SetValue(DeficiencyIndexProperty, value); } }

        /// <summary>
        /// The value is cast to int and then to double; for example, Deuteranopia becomes 1 and
        /// then 1.0. SetValue on the private property then runs that property's callback, which is
        /// how the value reaches c0.
        /// </summary>
        private static void OnColorDeficiencyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            d.SetValue(DeficiencyTypeProperty, (double)(int)(ColorDeficiency)e.NewValue);
        }
    }
}
