// Plain stand-in for the Radaee PDF SDK (see Radaee.cs): its members that take Android types.
namespace Com.Radaee.Pdf
{
    public static partial class Global
    {
        /// <summary>Activates the licence for the key; answers false: no licence is activated, as no key is made.</summary>
        public static bool Init(Android.App.Activity activity, int licenseType, string company, string mail, string serial)
        {
            return false;
        }
    }

    public partial class Page
    {
        /// <summary>Draws the page into the bitmap; a page of this stand-in has no content, so the pixels stay blank.</summary>
        public void RenderToBmp(Android.Graphics.Bitmap bitmap, Matrix matrix)
        {
        }
    }
}
