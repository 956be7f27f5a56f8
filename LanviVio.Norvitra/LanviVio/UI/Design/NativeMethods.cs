/*
 * Declares a managed mirror of the Win32 TEXTMETRIC structure so that font metrics can be passed
 * to native calls. The Unicode character set makes each char field two bytes wide, which matches
 * the wide-character form of the structure.
 */
using System;
using System.Runtime.InteropServices;

namespace LanviVio.UI.Design
{
    internal static class NativeMethods
    {
        /// <summary>
        /// Sequential layout maps each field to its native offset in declaration order, so the
        /// fields must not be reordered.
        /// </summary>
        [Serializable, StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public class TEXTMETRIC
        {
            public int tmHeight;
            public int tmAscent;
            public int tmDescent;
            public int tmInternalLeading;
            public int tmExternalLeading;
            public int tmAveCharWidth;
            public int tmMaxCharWidth;
            public int tmWeight;
            public int tmOverhang;
            public int tmDigitizedAspectX;
            public int tmDigitizedAspectY;
            public char tmFirstChar;
            public char tmLastChar;
            public char tmDefaultChar;
            public char tmBreakChar;
            public byte tmItalic;
            public byte tmUnderlined;
            public byte tmStruckOut;
            public byte tmPitchAndFamily;
            public byte tmCharSet;
        }
    }
}
