/*
 * Shows a control as a drop-down window. The Content control is wrapped in a ToolStripControlHost,
 * and the drop-down is sized around it with padding for a border and an optional title bar.
 * OnPaint draws the border, the title text and a close glyph in that padding. PopIn shows the
 * window at a position and fades it in. PopOut, also triggered by a click on the close area, fades
 * it out and closes it. The title bar and close rectangles are computed only when a host is built,
 * so painting and mouse handling work from that snapshot.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace System.Windows.Forms
{
    public class PopUp : ToolStripDropDown
    {
        /// <summary>
        /// True while the pointer is over the close area; OnPaint uses it to pick the hover colour.
        /// </summary>
        bool in_close = false;
        private Control _content = new Control();
        private Rectangle titlebar = Rectangle.Empty;
        /// <summary>
        /// Empty whenever no close button is laid out, and an empty rectangle contains no point, so
        /// clicks and hovers there do nothing.
        /// </summary>
        private Rectangle closebounds = Rectangle.Empty;
        private bool _showtitlebar = true;
        public int _borderwidth = 2;
        private bool _showclosebutton = true;
        /// <summary>
        /// Starts at the system caption height and becomes the top padding while the title bar is
        /// shown.
        /// </summary>
        private int _titlebarheight = SystemInformation.CaptionHeight;
        private Color _bordercolor = SystemColors.ActiveCaption;
        private Color _closebackcolor = SystemColors.ActiveCaption;
        private IContainer components = null;
        protected override void OnMouseClick(MouseEventArgs mea)
        {
            base.OnMouseClick(mea);
            if (closebounds.Contains(mea.Location))
            {
                PopOut();
            }
        }
        /// <summary>
        /// This and the other layout properties only store a value; SetHost reads them, so they
        /// take effect when Content is next set.
        /// </summary>
        public virtual bool ShowTiltebar { get { return _showtitlebar; } set { _showtitlebar = value; } }
        public int BorderWidth { get { return _borderwidth; } set { _borderwidth = value; } }
        public virtual bool ShowCloseButton { get { return _showclosebutton; } set { _showclosebutton = value; } }
        public int TitlebarHeight { get { return _titlebarheight; } set { _titlebarheight = value; } }
        public Color BorderColor { get { return _bordercolor; } set { _bordercolor = value; } }
        public Color CloseBackColor { get { return _closebackcolor; } set { _closebackcolor = value; } }
        /// <summary>
        /// Setting Content builds a new host in place of the old one.
        /// </summary>
        public Control Content { get { return _content; } set { value.Visible = false; if (Host != null) Items.Remove(Host); _content = value; GetHost(); SetHost(); } }
        /// <summary>
        /// Stays null until a content is given through the constructor or Content, which is what
        /// PopIn checks before showing.
        /// </summary>
        private ToolStripControlHost Host { get; set; }
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x08 | 0x80 | 0x40000;
                return cp;
            }
        }

        private void GetHost()
        {
            Host = new ToolStripControlHost(_content);
            // AutoSize is off so the host keeps the size SetHost gives it, the content's own size.
            Host.AutoSize = false;
        }
        private void SetHost()
        {
            // With a title bar the top padding leaves room for it; without one it is one less than
            // the border width, and the size below adds the pixel back so the content keeps its height.
            Padding = new Padding(this.BorderWidth, _showtitlebar ? _titlebarheight : this.BorderWidth - 1, this.BorderWidth, this.BorderWidth);
            Host.Size = Content.Size;
            // Example with BorderWidth 2 and no title bar: the padding is 2, 1, 2, 2, so a 100 by
            // 50 content gives a 104 by 54 drop-down.
            this.Size = new Size(Content.Width + Padding.Horizontal, Content.Height + Padding.Vertical + 1);
            // The title bar width is taken from Width, so it is computed only after the size above
            // is set.
            CreateTitlebar();
            this.Items.Add(Host);
        }
        private void CreateTitlebar()
        {
            if (_showtitlebar)
            {
                // Example: Width 200, border 2, title height 23 and a content top margin of 3 give
                // a title bar at (2, 2) of 196 by 16.
                titlebar = new Rectangle(_borderwidth, _borderwidth, Width - 2 * _borderwidth, _titlebarheight - _borderwidth * 2 - _content.Margin.Top);
                if (_showclosebutton)
                {
                    // The close square sits at the right end of the title bar, its side the bar
                    // height less the border; with the numbers above it is 14 by 14 at (184, 2),
                    // ending where the bar ends.
                    closebounds = new Rectangle(titlebar.Right - titlebar.Height + _borderwidth, titlebar.Top, titlebar.Height - _borderwidth, titlebar.Height - _borderwidth);
                }
            }
            else
            {
                closebounds = Rectangle.Empty;
                titlebar = Rectangle.Empty;
            }
        }
        private void LoadStyle()
        {
            this.BorderWidth = _borderwidth;
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.OptimizedDoubleBuffer, true);
            AutoSize = false;
        }
        protected override void OnMouseMove(MouseEventArgs mea)
        {
            base.OnMouseMove(mea);
            bool last_in_close = in_close;
            in_close = closebounds.Contains(mea.Location);
            // Repaints only when the pointer crosses the edge of the close area, not on every
            // move.
            if (in_close != last_in_close)
            {
                this.Invalidate();
            }
        }
        public PopUp()
        {
            InitializeComponent();
            LoadStyle();
        }
        public PopUp(Control content)
        {
            InitializeComponent();
            _content = content;
            LoadStyle();
            GetHost();
            SetHost();
        }
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            // The inset pen keeps the whole border width inside the client area.
            pe.Graphics.DrawRectangle(
                new Pen(_bordercolor, _borderwidth) { Alignment = PenAlignment.Inset },
                ClientRectangle);
            // Title bar is painted in the top padding that SetHost reserves for it; TitlebarHeight
            // changes only apply on the next host setup.
            if (_showtitlebar && titlebar != Rectangle.Empty)
            {
                pe.Graphics.FillRectangle(new SolidBrush(_bordercolor), titlebar);
                pe.Graphics.DrawString(Text, Font, Brushes.Black, titlebar,
                    new StringFormat()
                    {
                        Alignment = StringAlignment.Center,
                        LineAlignment = StringAlignment.Center,
                        Trimming = StringTrimming.Word
                    });
                if (_showclosebutton && closebounds != Rectangle.Empty)
                {
                    // Uses a fixed hover colour while the pointer is over the close area,
                    // otherwise CloseBackColor.
                    pe.Graphics.FillRectangle(new SolidBrush(in_close ? Color.FromArgb(199, 80, 80) : _closebackcolor), closebounds);
                    pe.Graphics.DrawString("✕", _content.Font, Brushes.White, closebounds, 
                        new StringFormat()
                        {
                            Alignment = StringAlignment.Center,
                            LineAlignment = StringAlignment.Center
                        });
                }
            }
        }

        public void PopIn(Point position)
        {

            // Only a given content builds a host; with none, nothing pops up.
            if (Host == null)
            {
                return;
            }
            try
            {
                // Showing at zero opacity first keeps the drop-down from appearing at full
                // strength before the fade starts.
                Opacity = 0;
                Show(position);

                Task.Run(() =>
                {
                    try
                    {
                        // Invoke runs the async lambda on the UI thread and returns at its first
                        // await; the loop then raises Opacity by 0.1 every 15 ms, about ten steps
                        // or 150 ms to full.
                        this.Invoke((Action)(async () =>
                        {
                            while (Opacity < 1)
                            {
                                await Task.Delay(15);
                                Opacity = Opacity + 0.1;
                            }
                        }));
                    }
                    catch (Exception)
                    {
                        // If the marshalled call fails, the drop-down is made fully opaque at once
                        // instead of fading.
                        Opacity = 1;
                    }
                });
            }
            catch (Exception e) { throw e; }
        }
        public void PopOut()
        {
            Task.Run(() =>
            {
                try
                {
                    // Fades out the same way, lowering Opacity by 0.1 every 15 ms, and closes only
                    // after it has reached zero.
                    this.Invoke((Action)(async () =>
                    {
                        while (Opacity > 0)
                        {
                            await Task.Delay(15);
                            Opacity = Opacity - 0.1;
                        }
                        Close();
                    }));
                }
                catch (Exception)
                {
                    // If the call to the UI thread fails, the drop-down closes without fading.
                    Close();
                }
            });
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
}
