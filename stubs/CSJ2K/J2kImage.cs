// Stand-in for CSJ2K (J2kImage, CSJ2K.Util.BitmapImageCreator), the JPEG 2000 decoder used for the
// citizen-card photo. It carries no JPEG 2000 codec: the registered creator hands the bytes to
// System.Drawing, which reads the formats GDI+ knows and throws ArgumentException on JPEG 2000.
using System;
using System.Drawing;
using System.IO;
using CSJ2K.j2k.util;

namespace CSJ2K
{
    public static class J2kImage
    {
        public static PortableImage FromBytes(byte[] bytes)
        {
            return new PortableImage(bytes);
        }
    }

    public class PortableImage
    {
        private readonly byte[] bytes;

        internal PortableImage(byte[] bytes)
        {
            this.bytes = bytes;
        }

        public T As<T>()
        {
            if (ImageCreators.Creator == null)
                throw new InvalidOperationException("No image creator registered.");
            return (T)ImageCreators.Creator(bytes);
        }
    }
}

namespace CSJ2K.j2k.util
{
    internal static class ImageCreators
    {
        internal static Func<byte[], object> Creator;
    }
}

namespace CSJ2K.Util
{
    public static class BitmapImageCreator
    {
        public static void Register()
        {
            ImageCreators.Creator = bytes => new Bitmap(new MemoryStream(bytes));
        }
    }
}
