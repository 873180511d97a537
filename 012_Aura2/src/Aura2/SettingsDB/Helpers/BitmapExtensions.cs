using System.Drawing;

namespace Aura2.SettingsDB.Helpers
{
    public static class BitmapExtensions
    {
        public static Bitmap Base64ToImage(this string base64String) => BitmapHelper.Base64ToBitmap(base64String);

        public static string ImageToBase64(this Bitmap image) => BitmapHelper.BitmapToBase64(image);
    }
}
