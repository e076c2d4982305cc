/*
 * Declares enums for image auto-size direction, animation region (Both = 3 combines Border 1 and
 * Background 2) and combinable corner flags.
 */
using System.IO.Compression;
using System.Windows.Forms;

namespace System.Windows.Forms {
    public enum ImageAutoSizeDirection { Manual, Height, Width }
    public enum AnimationRgn { Border = 1, Background = 2, Both = 3 }
    /// <summary>
    /// Which corners are rounded.
    /// </summary>
    [Flags]
    public enum RectangleCorners { None = 0, TopLeft = 1, TopRight = 2, BottomLeft = 4, BottomRight = 8, All = 15 }
}
