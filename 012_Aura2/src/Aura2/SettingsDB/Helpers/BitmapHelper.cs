/*
 * Converts images to and from Base64 text and inverts their colours. The encoder writes JPEG,
 * which is lossy, so decoding what BitmapToBase64 produced gives a re-encoded image, not the exact
 * original pixels.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Aura2.SettingsDB.Helpers
{
    public class BitmapHelper
    {
        /// <summary>
        /// Null or empty input returns null. Text that is not valid Base64 makes
        /// Convert.FromBase64String throw a FormatException.
        /// </summary>
        public static Bitmap Base64ToBitmap(string base64String)
        {
            if (string.IsNullOrEmpty(base64String))
            {
                return null;
            }

            var imageBytes = System.Convert.FromBase64String(base64String);

            var bitmapStream = new MemoryStream(imageBytes, 0, imageBytes.Length);
            // The stream is closed once a copy of the decoded image has been made, so the returned
            // Bitmap does not depend on its source stream.
            Bitmap bitmap;
            using (var decoded = new Bitmap(bitmapStream))
            {
                bitmap = new Bitmap(decoded);
            }
            bitmapStream.Close();
            return bitmap;
        }

        public static string BitmapToBase64(Bitmap image)
        {
            if (image == null)
            {
                // A null image gives an empty string, while the decoder returns null for empty
                // input.
                return "";
            }
            var stream = new MemoryStream();
            image.Save(stream, ImageFormat.Jpeg);
            var byteImage = stream.ToArray();
            var base64String = System.Convert.ToBase64String(byteImage);
            stream.Close();
            return base64String;
        }

        public static Bitmap InvertBitmapColors(Image bmp)
        {
            var invBmp = new Bitmap(bmp);
            for (var y = 0; y <= invBmp.Height - 1; y += 1)
            {
                for (var x = 0; x <= invBmp.Width - 1; x += 1)
                {
                    // Each channel becomes 255 minus itself and alpha is forced to 255, so (10,
                    // 200, 255) turns into (245, 55, 0) and any transparency is lost. The input
                    // image is left untouched because the work happens on a copy.
                    var c = invBmp.GetPixel(x, y);
                    c = Color.FromArgb(255, 255 - c.R, 255 - c.G, 255 - c.B);
                    invBmp.SetPixel(x, y, c);
                }
            }
            return invBmp;
        }
    }
}
