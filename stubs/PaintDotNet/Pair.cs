// Stand-in for the host's plug-in API: an immutable pair of values, and an image wrapper.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace PaintDotNet
{
    [Serializable]
    public struct Pair<T, U>
    {
        public Pair(T first, U second)
        {
            First = first;
            Second = second;
        }

        public T First { get; }
        public U Second { get; }

        public override bool Equals(object obj) =>
            obj is Pair<T, U> p && EqualityComparer<T>.Default.Equals(First, p.First) && EqualityComparer<U>.Default.Equals(Second, p.Second);

        public override int GetHashCode() => (First?.GetHashCode() ?? 0) ^ (Second?.GetHashCode() ?? 0);

        public override string ToString() => $"{First}, {Second}";
    }

    public static class Pair
    {
        public static Pair<T, U> Create<T, U>(T first, U second) => new Pair<T, U>(first, second);
    }

    public sealed class ImageResource
    {
        private readonly Image image;

        private ImageResource(Image image)
        {
            this.image = image;
        }

        public Image Reference => image;

        public static ImageResource FromImage(Image image) => new ImageResource(image);
    }
}
