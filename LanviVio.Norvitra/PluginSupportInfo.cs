using System;
using PaintDotNet;

namespace LanviVio.Norvitra {
    public class PluginSupportInfo : IPluginSupportInfo {
		/// <summary>
		/// Gets the author.
		/// </summary>
        public string Author {
            get {
                return ((System.Reflection.AssemblyCompanyAttribute)GetType().Assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyCompanyAttribute), false)[0]).Company;
            }
        }
		/// <summary>
		/// Gets the copyright.
		/// </summary>
        public string Copyright {
            get {
                return ((System.Reflection.AssemblyCopyrightAttribute)GetType().Assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyCopyrightAttribute), false)[0]).Copyright;
            }
        }
		/// <summary>
		/// Gets the display name.
		/// </summary>
        public string DisplayName {
            get {
                return ((System.Reflection.AssemblyProductAttribute)GetType().Assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyProductAttribute), false)[0]).Product;
            }
        }
		/// <summary>
		/// Gets the version.
		/// </summary>
        public Version Version {
            get {
                // Comes from the assembly version, so it changes only when that attribute does.
                return GetType().Assembly.GetName().Version;
            }
        }
		/// <summary>
		/// Gets the website URI.
		/// </summary>
        public Uri WebsiteUri {
            get {
                return new Uri("http://plugins.example/viewtopic.php?f=16&t=21750");
            }
        }
    }
}
