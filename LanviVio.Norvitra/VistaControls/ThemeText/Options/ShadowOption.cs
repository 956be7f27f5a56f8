using System;
using System.Linq;
using System.Drawing;
using VistaControls.Native;

namespace VistaControls.ThemeText.Options
{
    /// <summary>
    /// A shadow option. 
    /// </summary>
    public class ShadowOption : IThemeTextOption
    {
        /// <summary>
        /// Stores the values as given and does no range checks; Offset is in pixels and Color may
        /// carry any alpha.
        /// </summary>
        public ShadowOption(System.Drawing.Color c, Point offset, ShadowType type)
        {
            this.Color = c;
            this.Offset = offset;
            this.Type = type;
        }
        /// <summary>
        /// This option controls the style of shadowing performed. 
        /// </summary>
        public ShadowType Type { get; set; }
        /// <summary>
        /// This option controls the offset of the shadow from its generating text in pixels. 
        /// </summary>
        public Point Offset { get; set; }
        /// <summary>
        /// This option controls the color of the shadow. 
        /// </summary>
        public Color Color { get; set; }
        /// <summary>
        /// The types of shadowing options supported. 
        /// </summary>
        public enum ShadowType
        {
            /// <summary>
            /// Each member equals its native DTT_TEXT_SHADOW_TYPE constant, but Apply still maps
            /// them one by one through its switch.
            /// </summary>
            None = NativeMethods.DTT_TEXT_SHADOW_TYPE_NONE,
            /// <summary>
            /// Draws a single line of solid shadow that is offset by <see cref="ShadowOption.Offset">Offset</see>. 
            /// </summary>
            Single = NativeMethods.DTT_TEXT_SHADOW_TYPE_SINGLE,
            /// <summary>
            /// Draws a continuous line of partially transparant shadow, individually offset by <see cref="ShadowOption.Offset">Offset</see> from each character. 
            /// The resulting shadow kerns up to <see cref="ShadowOption.Offset">Offset</see>. This is much more processor-intensive than single shadowing. 
            /// </summary>
            Continuous = NativeMethods.DTT_TEXT_SHADOW_TYPE_CONTINUOUS,
        }
        /// <summary>
        /// <para>Apply the text shadow options to an identified options structure with the following flags enabled:</para>
        /// <list type="bullet">
        /// <item><term>TextShadowColor</term></item>
        /// <item><term>TextShadowOffset</term></item>
        /// <item><term>TextShadowType</term></item>
        /// </list>
        /// </summary>
        /// <param name="options">
        /// A reference to a <see cref="NativeMethods.DTTOPTS">DTTOPTS</see> with 
        /// <see cref="NativeMethods.DTTOPSFlags.TextShadowColor">TextShadowColor</see>, 
        /// <see cref="NativeMethods.DTTOPSFlags.TextShadowOffset">TextShadowOffset</see>, and 
        /// <see cref="NativeMethods.DTTOPSFlags.TextShadowType">TextShadowType</see> enabled. 
        /// </param>
        /// <seealso cref="NativeMethods.DTTOPTS">
        /// <list type="bullet">
        /// <item><term>iTextShadowType</term></item>
        /// <item><term>ptShadowOffset</term></item>
        /// <item><term>crShadow</term></item>
        /// </list>
        /// </seealso>
        public void Apply(ref NativeMethods.DTTOPTS options)
        {
            // The flags are OR'd in, so flags already set by other options stay on. All three
            // shadow flags are always set together, even for ShadowType.None.
            options.dwFlags |= NativeMethods.DTTOPSFlags.TextShadowColor | NativeMethods.DTTOPSFlags.TextShadowType | NativeMethods.DTTOPSFlags.TextShadowOffset;
            // ColorTranslator.ToWin32 yields a COLORREF, which has no alpha, so any transparency
            // in Color is lost here.
            options.crShadow = ColorTranslator.ToWin32(this.Color);
            options.ptShadowOffset = new POINT(Offset);
            // A Type value outside the three named members matches no case. iTextShadowType then
            // keeps whatever the caller had, while the shadow flags above are still set.
            switch (this.Type)
            {
                case ShadowType.None:
                    options.iTextShadowType = NativeMethods.DTT_TEXT_SHADOW_TYPE_NONE;
                    break;
                case ShadowType.Single:
                    options.iTextShadowType = NativeMethods.DTT_TEXT_SHADOW_TYPE_SINGLE;
                    break;
                case ShadowType.Continuous:
                    options.iTextShadowType = NativeMethods.DTT_TEXT_SHADOW_TYPE_CONTINUOUS;
                    break;
            }
        }
    }
}
