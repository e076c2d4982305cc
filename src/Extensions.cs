using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;
using System.Windows.Forms;

namespace Extensions
{
    public static class Extentions
    {
        /// <summary>
        /// Switches the protected DoubleBuffered property of any control on or off.
        /// </summary>
        public static void DoubleBuffer(this Control control, bool value)
        {
            typeof(Control).GetProperty("DoubleBuffered", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(control, value, null);
        }

        /// <summary>
        /// Lightens R, G and B by amount, each kept within 0..255; alpha stays as it is.
        /// </summary>
        public static Color AddBirghtness(this Color color, int amount)
        {
            return Color.FromArgb(color.A, Clamp(color.R + amount), Clamp(color.G + amount), Clamp(color.B + amount));
        }

        static int Clamp(int value) => value < 0 ? 0 : value > 255 ? 255 : value;

        /// <summary>
        /// The rectangle with the named corners rounded by radius; with radius 0 or no corner named
        /// it is the plain rectangle, as GDI+ refuses an arc of size 0.
        /// </summary>
        public static GraphicsPath ToRoundedRectangle(this Rectangle rectangle, int radius, RectangleCorners corners)
        {
            GraphicsPath path = new GraphicsPath();
            if (radius <= 0 || corners == RectangleCorners.None)
            {
                path.AddRectangle(rectangle);
                return path;
            }
            int d = radius * 2;
            if ((corners & RectangleCorners.TopLeft) != 0) path.AddArc(rectangle.X, rectangle.Y, d, d, 180, 90);
            else path.AddLine(rectangle.X, rectangle.Y, rectangle.X, rectangle.Y);
            if ((corners & RectangleCorners.TopRight) != 0) path.AddArc(rectangle.Right - d, rectangle.Y, d, d, 270, 90);
            else path.AddLine(rectangle.Right, rectangle.Y, rectangle.Right, rectangle.Y);
            if ((corners & RectangleCorners.BottomRight) != 0) path.AddArc(rectangle.Right - d, rectangle.Bottom - d, d, d, 0, 90);
            else path.AddLine(rectangle.Right, rectangle.Bottom, rectangle.Right, rectangle.Bottom);
            if ((corners & RectangleCorners.BottomLeft) != 0) path.AddArc(rectangle.X, rectangle.Bottom - d, d, d, 90, 90);
            else path.AddLine(rectangle.X, rectangle.Bottom, rectangle.X, rectangle.Bottom);
            path.CloseFigure();
            return path;
        }
    }
}
