// Stands in for the commercial map control's DevExpress.Drawing image format (not served here):
// only the cast from System.Drawing.Imaging.ImageFormat that frmMapNew makes for ExportToImage.
using System.Drawing.Imaging;

namespace DevExpress.Drawing
{
    public sealed class DXImageFormat
    {
        internal readonly ImageFormat Format;

        private DXImageFormat(ImageFormat format)
        {
            Format = format;
        }

        public static explicit operator DXImageFormat(ImageFormat format)
        {
            return new DXImageFormat(format);
        }
    }
}
