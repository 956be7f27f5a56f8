using System;
using System.Reflection;
using PaintDotNet;
using PaintDotNet.Effects;

namespace SelectionTools
{
    public class PluginSupportInfo : IPluginSupportInfo
    {
        public string Author
        {
            get
            {
                return "ElvoZa";
            }
        }

        public string Copyright
        {
            get
            {
                // Reads the first AssemblyCopyrightAttribute on the assembly; if there is none,
                // indexing [0] throws IndexOutOfRangeException.
                return ((AssemblyCopyrightAttribute)GetType().Assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false)[0]).Copyright;
            }
        }

        public string DisplayName
        {
            get
            {
                // Uses the assembly's AssemblyProductAttribute in the same way, with the same
                // requirement that the attribute is present.
                return ((AssemblyProductAttribute)GetType().Assembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false)[0]).Product;
            }
        }

        public Version Version
        {
            get
            {
                // Reports the assembly version from its name rather than a fixed value.
                return GetType().Assembly.GetName().Version;
            }
        }

        public Uri WebsiteUri
        {
            get
            {
                return new Uri("http://www.elvoza.com/pdn");
            }
        }
    }
}
