/*
 * Contract for an option that writes its setting into a DTTOPTS structure passed by reference.
 */
namespace VistaControls.ThemeText.Options {
	public interface IThemeTextOption {
		void Apply(ref NativeMethods.DTTOPTS options);
	}
}
