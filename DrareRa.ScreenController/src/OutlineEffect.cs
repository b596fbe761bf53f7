/*
 * A WPF shader effect that feeds an input brush, a texture size, a thickness and a colour to a
 * compiled pixel shader loaded from an assembly resource. Each dependency property is bound to a
 * shader register: Input to sampler 0, and TextureSize, Thickness and Colour to constant registers
 * 0, 1 and 2. Setting a property pushes its new value to the shader through the register callback.
 * The constructor loads the shader and then pushes every property once, so the defaults reach the
 * GPU before any property is set.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace DrareRa.ScreenController
{
    internal class OutlineEffect : ShaderEffect
    {
        /// <summary>
        /// Sampler register 0 must match the input sampler in the shader; when left unset, WPF
        /// supplies the rendered image of the element the effect is applied to.
        /// </summary>
        public static readonly DependencyProperty InputProperty =
            RegisterPixelShaderSamplerProperty("Input", typeof(OutlineEffect), 0);

        /// <summary>
        /// Constant register 0, defaulting to 1920x1080; the shader's constant layout must match
        /// these register indices.
        /// </summary>
        public static readonly DependencyProperty TextureSizeProperty = DependencyProperty.Register(
                                                                                                    "TextureSize",
                                                                                                    typeof(Size),
                                                                                                    typeof(OutlineEffect),
                                                                                                    new UIPropertyMetadata(new Size(1920, 1080), PixelShaderConstantCallback(0)));

        /// <summary>
        /// Constant register 1, default 1.0.
        /// </summary>
        public static readonly DependencyProperty ThicknessProperty =
            DependencyProperty.Register("Thickness", typeof(double), typeof(OutlineEffect), new UIPropertyMetadata(1.0, PixelShaderConstantCallback(1)));

        /// <summary>
        /// Constant register 2, default red.
        /// </summary>
        public static readonly DependencyProperty ColourProperty =
                DependencyProperty.Register("Colour", typeof(Color), typeof(OutlineEffect), new UIPropertyMetadata(Colors.Red, PixelShaderConstantCallback(2)));

        public Brush Input
        {
            get
            {
                return (Brush)GetValue(InputProperty);
            }

            set
            {
                SetValue(InputProperty, value);
            }
        }

        public Size TextureSize
        {
            get
            {
                return (Size)GetValue(TextureSizeProperty);
            }

            set
            {
                SetValue(TextureSizeProperty, value);
            }
        }

        public double Thickness
        {
            get
            {
                return (double)GetValue(ThicknessProperty);
            }

            set
            {
                SetValue(ThicknessProperty, value);
            }
        }

        public Color Colour
        {
            get
            {
                return (Color)GetValue(ColourProperty);
            }

            set
            {
                SetValue(ColourProperty, value);
            }
        }

        public OutlineEffect()
        {
            // The pack URI requires OutlineShader.ps to be built as a Resource of the
            // DrareRa.ScreenController assembly.
            PixelShader = new PixelShader { UriSource = new Uri(@"pack://application:,,,/DrareRa.ScreenController;component/OutlineShader.ps") };

            // The register callbacks fire only when a value changes, so without these calls the
            // shader would not receive the default values.
            UpdateShaderValue(InputProperty);
            UpdateShaderValue(TextureSizeProperty);
            UpdateShaderValue(ThicknessProperty);
            UpdateShaderValue(ColourProperty);
        }
    }
}
