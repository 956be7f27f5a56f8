// Stand-in for the host's plug-in API: a surface handed to an effect, with a Graphics that draws on it.
using System;
using System.Drawing;

namespace PaintDotNet
{
    public sealed class RenderArgs : IDisposable
    {
        private Bitmap bitmap;
        private Graphics graphics;

        public RenderArgs(Surface surface)
        {
            Surface = surface;
        }

        public Surface Surface { get; }
        public Rectangle Bounds => Surface.Bounds;
        public Size Size => Surface.Size;

        /// <summary>A bitmap aliasing the surface's memory, made on first use.</summary>
        public Bitmap Bitmap => bitmap ?? (bitmap = Surface.CreateAliasedBitmap());

        public Graphics Graphics => graphics ?? (graphics = Graphics.FromImage(Bitmap));

        public void Dispose()
        {
            graphics?.Dispose();
            bitmap?.Dispose();
            graphics = null;
            bitmap = null;
        }
    }
}
