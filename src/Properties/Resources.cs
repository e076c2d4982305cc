using System.Drawing;

namespace System.Windows.Forms.Properties
{
    /// <summary>
    /// The images embedded from Resources\*.png. The art is missing: each is a blank 16x16
    /// placeholder.
    /// </summary>
    internal static class Resources
    {
        static Bitmap Load(string name) => new Bitmap(typeof(Resources).Assembly.GetManifestResourceStream(name + ".png"));

        internal static Bitmap calendar => Load("calendar");
        internal static Bitmap delete => Load("delete");
        internal static Bitmap drive => Load("drive");
        internal static Bitmap folder => Load("folder");
        internal static Bitmap page_white => Load("page_white");
    }
}
