using System;
using System.Reflection;

using PaintDotNet;

namespace RotateTextEffect
{
    public class PluginSupportInfo : IPluginSupportInfo
    {
        public string Author
        {
            get
            {
                return "tallaria";
            }
        }

        public string Copyright
        {
            get
            {
                // GetCustomAttributes returns an object array, so its first entry is cast back to
                // the attribute type to read the text.
                return ((AssemblyCopyrightAttribute)(typeof(PluginSupportInfo).Assembly.GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false)[0])).Copyright;
            }
        }

        public string DisplayName
        {
            get
            {
                return ((AssemblyProductAttribute)(typeof(PluginSupportInfo).Assembly.GetCustomAttributes(typeof(AssemblyProductAttribute), false)[0])).Product;
            }
        }

        public Version Version
        {
            get
            {
                return typeof(PluginSupportInfo).Assembly.GetName().Version;
            }
        }

        public Uri WebsiteUri
        {
            get
            {
                return new Uri("http://paintnet-plugins.example/");
            }
        }
    }
}
