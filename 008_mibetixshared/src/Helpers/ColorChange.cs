/*
 * Turns a color into a #RRGGBB string and shifts a color toward black or white by a factor; both
 * methods are async but never await, so they finish synchronously.
 */
using System.Drawing;

namespace mibetix.shared.Helpers
{
    public class ColorChange
    {
        #region //here is where we convert a rgb color set to html hex code to use//

        public async Task<string> ToHtmlHexadecimal(System.Drawing.Color color)
        {
            // Alpha is dropped and each channel becomes two uppercase hex digits, e.g. R 255, G
            // 128, B 0 gives #FF8000.
            return "#" + color.R.ToString("X2") + color.G.ToString("X2") + color.B.ToString("X2");
        }
        #endregion

        #region here we are lightning or darkning the shade of the passed color

        public async Task<System.Drawing.Color> ChangeColorBrightness(System.Drawing.Color color, float correctionFactor)
        {
            float red = color.R;
            float green = color.G;
            float blue = color.B;

            // A negative factor scales toward black, e.g. -0.25 turns 200 into 150; a positive
            // factor moves toward 255, e.g. 0.5 turns 100 into 177.5.
            if (correctionFactor < 0)
            {
                correctionFactor = 1 + correctionFactor;
                red *= correctionFactor;
                green *= correctionFactor;
                blue *= correctionFactor;
            }
            else
            {
                red = (255 - red) * correctionFactor + red;
                green = (255 - green) * correctionFactor + green;
                blue = (255 - blue) * correctionFactor + blue;
            }

            // The casts truncate, so 177.5 becomes 177; a factor below -1 or above 1 gives a
            // channel outside 0–255, which FromArgb rejects with ArgumentException.
            return System.Drawing.Color.FromArgb(color.A, (int)red, (int)green, (int)blue);
        }
        #endregion
    }


}
