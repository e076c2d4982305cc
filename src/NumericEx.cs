/*
 * Extends a numeric up-down box with MouseEnter and MouseLeave events that carry MouseEventArgs.
 * These events are raised for the box itself and for its second child control. Clicks on the box
 * are counted between enter and leave, and the leave event reports the count in both its click and
 * delta fields before resetting it.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace System.Windows.Forms
{
    public class NumericEx : NumericUpDown
    {
        /// <summary>
        /// These declarations hide the inherited MouseEnter and MouseLeave, so handlers attached
        /// through this type receive MouseEventArgs.
        /// </summary>
        public event EventHandler<MouseEventArgs> MouseEnter;
        public event EventHandler<MouseEventArgs> MouseLeave;
        int mouseclicks = 0;
        int mousedelta = 0;
        private IContainer components = null;

        public NumericEx()
        {
            InitializeComponent();
            // The child reports zero clicks on enter and the current counts on leave, but leaving
            // the child does not reset the counts.
            Controls[1].MouseEnter += delegate { MouseEnter?.Invoke(this, new MouseEventArgs(Control.MouseButtons, 0, Cursor.Position.X, Cursor.Position.Y, 0)); };
            Controls[1].MouseLeave += delegate { MouseLeave?.Invoke(this, new MouseEventArgs(Control.MouseButtons, mouseclicks, Cursor.Position.X, Cursor.Position.Y, mousedelta)); };
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            MouseEnter?.Invoke(this, new MouseEventArgs(Control.MouseButtons, 0, Cursor.Position.X, Cursor.Position.Y, 0));
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            mouseclicks++;
            mousedelta++;
        }
        protected override void OnMouseHover(EventArgs e)
        {
            base.OnMouseHover(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            MouseLeave?.Invoke(this, new MouseEventArgs(Control.MouseButtons, mouseclicks, Cursor.Position.X, Cursor.Position.Y, mousedelta));
            mouseclicks = 0; mousedelta = 0;
            base.OnMouseLeave(e);
        }
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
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
