// Stand-in for the host's plug-in API: the host's shell services. The stand-in opens nothing: it
// prints the address it was asked to open.
using System;
using System.Windows.Forms;

namespace PaintDotNet.AppModel
{
    public interface IShellService
    {
        bool LaunchUrl(IWin32Window owner, string url);
    }

    internal sealed class ShellService : IShellService
    {
        public bool LaunchUrl(IWin32Window owner, string url)
        {
            Console.WriteLine("open in browser (not opened by the stand-in host): " + url);
            return true;
        }
    }
}
