using System;
using PaintDotNet;


namespace MetallizeEffect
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
				// Uses the first AssemblyCopyrightAttribute; with none declared, indexing [0]
				// throws.
				return ((System.Reflection.AssemblyCopyrightAttribute)this.GetType().Assembly.GetCustomAttributes((typeof(System.Reflection.AssemblyCopyrightAttribute)), false)[0]).Copyright;
			}
		}

		public string DisplayName
		{
			get
			{
				return ((System.Reflection.AssemblyProductAttribute)this.GetType().Assembly.GetCustomAttributes((typeof(System.Reflection.AssemblyProductAttribute)), false)[0]).Product;
			}
		}

		public Version Version
		{
			get
			{
				return this.GetType().Assembly.GetName().Version;
			}
		}

		public Uri WebsiteUri
		{
			get
			{
				return new Uri("http://plugins.example/");
			}
		}
	}

}
