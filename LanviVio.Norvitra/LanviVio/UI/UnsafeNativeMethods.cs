/*
 * Declares internal enums for histogram scale and display modes, and an import of the Win32
 * GetSystemMetrics function from user32.dll.
 */
using System.Security;
using System.Runtime.InteropServices;

namespace LanviVio.UI
{    
	internal enum HistogramScaleType 
	{ 
		Linear, 
		Logarithmic 
	}
    
	internal enum HistogramDisplayType
	{
		Histogram,
		Cumulative,
	} 
    
	[SuppressUnmanagedCodeSecurity]
	internal static class UnsafeNativeMethods
	{
		[DllImport("user32.dll", EntryPoint = "GetSystemMetrics", ExactSpelling = true, CharSet = CharSet.Auto)]
		public static extern int GetSystemMetrics(int nIndex);
	}
}
