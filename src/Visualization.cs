using System.Collections.Generic;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Extensions;

namespace System.Drawing
{
    public static class Visualization
    {
        public static class Coloring
        {
            /// <summary>
            /// count + 1 colours, linear in A, R, G and B: index 0 is start, the last is end.
            /// </summary>
            public static List<Color> ColorList(Color start, Color end, int count)
            {
                List<Color> colors = new List<Color>();
                for (int i = 0; i <= count; i++)
                {
                    colors.Add(Color.FromArgb(
                        start.A + (end.A - start.A) * i / count,
                        start.R + (end.R - start.R) * i / count,
                        start.G + (end.G - start.G) * i / count,
                        start.B + (end.B - start.B) * i / count));
                }
                return colors;
            }
        }

        public static class RoundedRectangle
        {
            public static GraphicsPath Create(Rectangle rectangle, int radius)
            {
                return rectangle.ToRoundedRectangle(radius, RectangleCorners.All);
            }
        }

        /// <summary>
        /// Goes from "from" at 0 to "to" at 180 and back to "from" at 360, so the turn from 360
        /// to 0 does not jump.
        /// </summary>
        public static Point RotatePoint(Point from, Point to, int angle)
        {
            double t = (angle <= 180 ? angle : 360 - angle) / 180.0;
            return new Point(from.X + (int)((to.X - from.X) * t), from.Y + (int)((to.Y - from.Y) * t));
        }
    }
}
