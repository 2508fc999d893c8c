using System.Drawing;
using System.Drawing.Imaging;

namespace Framework.UIComponent.Utility
{
    /// <summary>
    /// Drawing helpers
    /// </summary>
    public static class Drawing
    {
        /// <summary>
        /// A copy of the bitmap in premultiplied 32-bit ARGB, the format GDI+ draws fastest
        /// </summary>
        public static Bitmap preRender(Bitmap source)
        {
            Bitmap rendered = new Bitmap(source.Width, source.Height, PixelFormat.Format32bppPArgb);
            using (Graphics g = Graphics.FromImage(rendered))
            {
                g.DrawImage(source, 0, 0, source.Width, source.Height);
            }
            return rendered;
        }
    }
}
