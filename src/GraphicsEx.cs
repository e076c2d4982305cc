using System.IO.Compression;
using System.Windows.Forms;

namespace System.Windows.Forms {
    public enum ImageAutoSizeDirection { Manual, Height, Width }
    /// <summary>
    /// Values act as flags: Both equals Border plus Background, 1 | 2 = 3.
    /// </summary>
    public enum AnimationRgn { Border = 1, Background = 2, Both = 3 }
}
