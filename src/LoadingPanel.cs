/*
 * Draws a busy indicator. While Loading is true the panel repaints every 25 ms, turning its
 * drawing 5 degrees further each time, and draws each MovingPoint as a filled dot at the spot
 * RotatePoint gives for the current angle. The loop starts once the window handle exists and runs
 * off the UI thread, sharing _rotate with OnPaint. Setting Loading to false ends the loop, and the
 * panel then removes itself from its parent.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Threading.Tasks;
using System.Windows.Forms;

using Extensions;

using static System.Drawing.Visualization;

namespace System.Windows.Forms
{
    public class LoadingPanel : Panel
    {
        /// <summary>
        /// Three default dots of 10 by 10 pixels; OnPaint hands each one's From and To points to
        /// RotatePoint together with the current angle.
        /// </summary>
        private List<MovingPoint> _movingpoints = new List<MovingPoint>()
        {
            new MovingPoint(new Size(10,10), new Point(10,5), new Point(-15,-10), Color.White),
            new MovingPoint(new Size(10,10), new Point(15,15), new Point(5,-15), Color.White),
            new MovingPoint(new Size(10,10), new Point(5,-10), new Point(15,-5), Color.White)
        };

        public List<MovingPoint> MovingPoints { get => _movingpoints; set => _movingpoints = value; }

        int _rotate = 0;
        /// <summary>
        /// Angle in degrees, stepped from 0 up to 360 in steps of 5 and then back to 0; a full turn
        /// is 73 steps, about 1.8 seconds at 25 ms each.
        /// </summary>
        public int Rotate { get => _rotate; set => _rotate = value; }

        bool _loading = true;
        /// <summary>
        /// Read by the loop on every pass and by OnPaint; once false, the next pass ends the loop
        /// and the panel takes itself off its parent.
        /// </summary>
        public bool Loading { get => _loading; set => _loading = value; }

        private IContainer components = null;

        public LoadingPanel()
        {
            SetStyle(
                ControlStyles.UserPaint |
                ControlStyles.ResizeRedraw |
                ControlStyles.OptimizedDoubleBuffer, true);
            this.DoubleBuffer(true);
            Enabled = false;
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            // The loop starts only after the handle exists, because the Invalidate and Invoke
            // calls inside it need one.
            Animation();
        }

        private async void Animation()
        {
            BringToFront();

            await Task.Factory.StartNew(async () => {
                while (Loading)
                {
                    await Task.Delay(25);
                    Invalidate();
                    // The test is for exactly 360, which steps of 5 from 0 always hit before the
                    // reset.
                    if (_rotate == 360)
                    {
                        _rotate = 0;
                    }
                    else _rotate += 5;
                }
                // Removal from the parent's Controls is marshalled to the UI thread, and Parent
                // must still be set at this point.
                Invoke(new MethodInvoker(() =>
                {
                    Parent.Controls.Remove(this);
                }));
                _rotate = 0;
            });
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Loading)
            {
                e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;
                e.Graphics.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

                // Moves the origin 10 pixels left of and above the centre, e.g. to (40, 20) for a
                // 100 by 60 panel, so the rotation below turns around that point.
                e.Graphics.TranslateTransform(Width / 2 - 10, Height / 2 - 10);
                e.Graphics.RotateTransform(_rotate);

                _movingpoints.ForEach((point)=> {
                    using (SolidBrush brush = new SolidBrush(point.Fill)) e.Graphics.FillEllipse(brush, new Rectangle(RotatePoint(point.From, point.To, _rotate), point.PointSize));
                    e.Graphics.Flush(FlushIntention.Sync);
                });
            }
            else e.Graphics.Clear(BackColor);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                return base.CreateParams;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new Container();
        }

    }

    [Serializable]
    public class MovingPoint
    {
        public Size PointSize { get; set; }
        public Color Fill { get; set; }
        public Point From { get; set; }
        public Point To { get; set; }
        public MovingPoint(Size pointsize, Point from, Point to, Color fill)
        {
            PointSize = pointsize;
            Fill = fill;
            From = from;
            To = to;
        }
    }
}
