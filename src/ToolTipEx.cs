/*
 * Owner-draws a tooltip. Both constructors turn on OwnerDraw and hook OnDraw, which fills an inset
 * rectangle with BackColor, then draws the stock border and the text using the configurable
 * TextFormatFlags.
 */
using System.ComponentModel;
using System.Drawing;

namespace System.Windows.Forms {
    public class ToolTipEx : ToolTip {
        int padding = 1;
        TextFormatFlags _textformatflags = TextFormatFlags.Default;

        /// <summary>
        /// Read on each draw, so a change applies from the next time the tooltip is shown; it
        /// starts as TextFormatFlags.Default.
        /// </summary>
        public TextFormatFlags TextFormatFlags {
            get {
                return _textformatflags;
            }
            set {
                _textformatflags = value;
            }
        }

        IContainer components = null;

        public ToolTipEx(IContainer cont) : base(cont) {
            OwnerDraw = true;
            Draw += new DrawToolTipEventHandler(OnDraw);
        }

        public ToolTipEx() {
            OwnerDraw = true;
            Draw += new DrawToolTipEventHandler(OnDraw);
        }

        /// <summary>
        /// Uses padding as the origin instead of the incoming bounds' position; with padding 1 and
        /// a 100x20 tooltip it gives (1, 1, 98, 18).
        /// </summary>
        Rectangle GetBounds(Rectangle bounds) => new Rectangle(padding, padding, bounds.Width - (padding * 2), bounds.Height - (padding * 2));

        void OnDraw(object sender, DrawToolTipEventArgs e) {
            Rectangle bounds = GetBounds(e.Bounds);
            var graphics = e.Graphics;
            using (SolidBrush brush = new SolidBrush(BackColor)) graphics.FillRectangle(brush, bounds);
            // Border and text are drawn after the fill, so the fill does not paint over them.
            e.DrawBorder();
            e.DrawText(_textformatflags);
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }
    }
}
