// Blank placeholder for missing art: the close button's image is a transparent 16x16 bitmap.
using System.Drawing;

namespace My.Resources
{
    /// <summary>
    /// Images used by the forms of the library (DateLeap's close button).
    /// </summary>
    internal static class Resources
    {
        private static Image closeWhiteNoHalo16x;

        /// <summary>
        /// The close button's image, made once; a new Bitmap starts fully transparent.
        /// </summary>
        internal static Image Close_WhiteNoHalo_16x
        {
            get
            {
                if (closeWhiteNoHalo16x == null)
                    closeWhiteNoHalo16x = new Bitmap(16, 16, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
                return closeWhiteNoHalo16x;
            }
        }
    }
}
