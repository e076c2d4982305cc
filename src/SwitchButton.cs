/*
 * Draws a toggle switch: a knob inside a framed area that stands at the left, at the right or,
 * with CheckThreeState, in the middle, according to a CheckState. A left click advances the state.
 * CalcBounds then works out the three knob positions and the target for the new state, and
 * SetBounds either puts the knob there or slides it there on a pool thread while OnPaint redraws.
 * RightToLeft swaps which side means checked. Disabling greys everything and keeps the user's
 * colours to restore on enabling, and state changes are reported through CheckStateChanged.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using Extensions;

namespace System.Windows.Forms
{
    [Description("Ein Steuerelement mit bis zu 3 Auswahlstellung und einem Auswahlwert, ähnlich einer CheckBox")]
    public class SwitchButton : Control
    {
        /// <summary>
        /// Holds the three knob positions from CalcBounds and picks Next, the one the knob must end
        /// at for CurrentCheckState.
        /// </summary>
        internal struct ButtonLocation
        {
            public CheckState CurrentCheckState { get; }
            public Point Active { get; }
            public Point Indeterminate { get; }
            public Point Inactive { get; }
            public Point Next { get; }
            public ButtonLocation(RightToLeft righttoleft, CheckState currentcheckstate, bool checkthreestate, Point active, Point indeterminate, Point inactive)
            {
                Active = active;
                Indeterminate = indeterminate;
                Inactive = inactive;
                CurrentCheckState = currentcheckstate;
                Next = Point.Empty;

                // With three states each state has its own spot. With two, left to right sends all
                // but Checked to Inactive and right to left sends all but Unchecked to Active;
                // since CalcBounds swaps the sides, both put a stray Indeterminate on the right.
                if (righttoleft == RightToLeft.No)
                {
                    if (checkthreestate)
                    {
                        if (currentcheckstate == CheckState.Checked)
                        {
                            Next = active;
                        }
                        else if (currentcheckstate == CheckState.Indeterminate)
                        {
                            Next = indeterminate;
                        }
                        else if (currentcheckstate == CheckState.Unchecked)
                        {
                            Next = inactive;
                        }
                    }
                    else
                    {
                        if (currentcheckstate == CheckState.Checked)
                        {
                            Next = active;
                        }
                        else if (currentcheckstate == CheckState.Indeterminate)
                        {
                            Next = inactive;
                        }
                        else if (currentcheckstate == CheckState.Unchecked)
                        {
                            Next = inactive;
                        }
                    }
                }
                else
                {
                    if (checkthreestate)
                    {
                        if (currentcheckstate == CheckState.Unchecked)
                        {
                            Next = inactive;
                        }
                        else if (currentcheckstate == CheckState.Indeterminate)
                        {
                            Next = indeterminate;
                        }
                        else if (currentcheckstate == CheckState.Checked)
                        {
                            Next = active;
                        }
                    }
                    else
                    {
                        if (currentcheckstate == CheckState.Unchecked)
                        {
                            Next = inactive;
                        }
                        else if (currentcheckstate == CheckState.Indeterminate)
                        {
                            Next = active;
                        }
                        else if (currentcheckstate == CheckState.Checked)
                        {
                            Next = active;
                        }
                    }
                }

            }
        }

        [Description("Löst das Ereignis beim Ändern der Auswahl aus")]
        public event EventHandler<CheckStateEventArgs> CheckStateChanged;

        /// <summary>
        /// Set until the first placement after the handle exists, so the knob first appears at its
        /// spot instead of sliding in from the origin.
        /// </summary>
        bool firstbounds = true;
        /// <summary>
        /// Replaced as a whole by CalcBounds; the slide thread reads it on every step, so a newer
        /// target takes effect in the middle of a slide.
        /// </summary>
        internal ButtonLocation buttonpoints = new ButtonLocation();
        /// <summary>
        /// The knob rectangle, moved by the slide thread and read by OnPaint.
        /// </summary>
        Rectangle buttonbounds = Rectangle.Empty;
        /// <summary>
        /// These three hold the colours to restore when the switch is enabled again, while
        /// OnEnabledChanged puts grey into the live ones.
        /// </summary>
        Color savedcoloractive = Color.LightGreen;
        Color savedcolorinactive = Color.LightGray;
        Color savedbackcolor = Color.White;
        /// <summary>
        /// Held by each slide, so a slide that starts while another runs waits for it to end.
        /// </summary>
        readonly object slidelock = new object();
        private IContainer components = null;

        bool _showborder = true;
        [DefaultValue(true)]
        [Description("Bestimmt, ob ein Rahmen um das Steuerelement gezeichnet werden soll")]
        public bool ShowBoarder { get => _showborder; set { _showborder = value; this.Invalidate(); } }

        int _buttonwidth = 25;
        [DefaultValue(25)]
        [Description("Bestimmt die Breite der Schaltfläche")]
        public int ButtonWidth { get => _buttonwidth; set { _buttonwidth = value; CalcBounds(); this.Invalidate(); } }

        int _buttonradius = 5;
        [DefaultValue(5)]
        [Description("Bestimmt den Abrungsunsradius der Ecken der Schaltfläche")]
        public int ButtonRadius { get => _buttonradius; set { _buttonradius = value; this.Invalidate(); } }

        bool _roundedbutton = false;
        [DefaultValue(false)]
        [Description("Bestimmt, ob die Ecken der Schaltfläche abgerundet werden sollen")]
        public bool RoundedButton { get => _roundedbutton; set { _roundedbutton = value; this.Invalidate(); } }

        Color _bordercolor = SystemColors.ActiveBorder;
        [DefaultValue(typeof(Color), "ActiveBorder")]
        [Description("Bestimmt die Farbe des Steuerelements-Rahmens")]
        public Color BorderColor { get => _bordercolor; set { _bordercolor = value; this.Invalidate(); } }

        Color _colorinactive = Color.LightGray;
        [DefaultValue(typeof(Color), "LightGray")]
        [Description("Bestimmt die Hintergrundfarbe der inaktiven Schaltfläche")]
        public Color ColorInactive { get => _colorinactive; set { _colorinactive = value; this.Invalidate(); } }

        Color _coloractive = Color.LightGreen;
        [DefaultValue(typeof(Color), "LightGreen")]
        [Description("Bestimmt die Hintergrundfarbe der aktiven Schaltfläche")]
        public Color ColorActive { get => _coloractive; set { _coloractive = value; this.Invalidate(); } }

        bool _checked = true;
        [DefaultValue(true)]
        [Description("Gibt aus oder bestimmt, ob das Steuerelement aktiv ist, oder nicht")]
        public bool Checked { get => _checked; set { _checked = value; _checkstate = _checked ? CheckState.Checked : CheckState.Unchecked; CalcBounds(); this.Invalidate(); } }

        bool _checkthreestate = true;
        [DefaultValue(true)]
        [Description("Gibt an, dass es eine 3. unbestimmte Auswahl in Mittelstellung gibt")]
        public bool CheckThreeState { get => _checkthreestate; set { _checkthreestate = value; _checkstate = _checkstate == CheckState.Indeterminate ? CheckState.Unchecked : _checkstate; _checked = _checkstate == CheckState.Checked; CalcBounds(); this.Invalidate(); } }

        CheckState _checkstate = CheckState.Checked;
        [DefaultValue(typeof(CheckState), "Checked")]
        [Description("Gibt an oder bestimmt, in welcher Auswahlstellung das Steuerelement steht")]
        public CheckState CheckState { get => _checkstate; set { _checkstate = !_checkthreestate && value == CheckState.Indeterminate ? CheckState.Unchecked : value; _checked = _checkstate == CheckState.Checked; CheckStateChanged?.Invoke(this, new CheckStateEventArgs(_checkstate)); CalcBounds(); this.Invalidate(); } }

        string _textchecked = "✓";
        [DefaultValue("✓")]
        [Description("Bestimmt den Text der aktiven Schaltfläche")]
        public string TextChecked { get => _textchecked; set { _textchecked = value; this.Invalidate(); } }

        string _textindeterminate = "–";
        [DefaultValue("–")]
        [Description("Bestimmt den Text der unbestimmten 3. Stellung der Schaltfläche")]
        public string TextIndeterminate { get => _textindeterminate; set { _textindeterminate = value; this.Invalidate(); } }

        string _textunchecked = "❌";
        [DefaultValue("❌")]
        [Description("Bestimmt den Text der inaktiven Schaltfläche")]
        public string TextUnchecked { get => _textunchecked; set { _textunchecked = value; this.Invalidate(); } }

        bool _animation = true;
        [DefaultValue(true)]
        [Description("Bestimmt, ob Animationen beim Wechsel der Auswahlstellung durchgeführt werden sollen")]
        public bool Animation { get => _animation; set => _animation = value; }

        public SwitchButton()
        {
            // EnableNotifyMessage makes OnNotifyMessage receive the window messages it uses below
            // to recompute the layout.
            SetStyle(ControlStyles.EnableNotifyMessage, true);
            this.DoubleBuffer(true);
            // The saved colours start as the defaults, so enabling a switch that was never
            // disabled keeps its colours.
            savedcoloractive = _coloractive;
            savedcolorinactive = _colorinactive;
            savedbackcolor = BackColor;
        }

        /// <summary>
        ///     Receives a pre-filter message.
        /// </summary>
        protected override void OnNotifyMessage(Message m)
        {
            if (m.Msg == 1/*WM_CREATE*/ || m.Msg == 0x0005/*WM_SIZE*/)
            {
                CalcBounds();
                this.Invalidate();
            }
            base.OnNotifyMessage(m);
        }

        private void CalcBounds()
        {
            // Example for Width 100, ButtonWidth 25 and no padding: left to right gives active (1,
            // 1) and inactive (74, 1); right to left swaps the two.
            Point active = (RightToLeft == RightToLeft.Yes) ? new Point(Width - _buttonwidth - Padding.Right - 1, Padding.Top + 1) : new Point(Padding.Left + 1, Padding.Top + 1);
            // The middle spot uses integer halves, 50 - 12 = 38 in the example above, and
            // subtracts Padding.Right in both directions.
            Point indeterminate = new Point(Width / 2 - _buttonwidth / 2 - Padding.Right, Padding.Top + 1);
            Point inactive = (RightToLeft == RightToLeft.Yes) ? new Point(Padding.Left + 1, Padding.Top + 1) : new Point(Width - _buttonwidth - Padding.Right - 1, Padding.Top + 1);

            buttonpoints = new ButtonLocation(RightToLeft, _checkstate, _checkthreestate, active, indeterminate, inactive);

            SetBounds();
        }
        private void SetBounds()
        {
            // In the designer or with Animation off, the knob jumps straight to the spot for the
            // current state.
            if (DesignMode || !_animation)
            {
                buttonbounds = new Rectangle(
                    _checkstate == CheckState.Unchecked ? buttonpoints.Inactive : (_checkstate == CheckState.Checked ? buttonpoints.Active : buttonpoints.Indeterminate),
                    new Size(_buttonwidth, Height - Padding.Vertical - 2));
            }
            else if (_animation)
            {
                // The first call once the handle exists places the knob directly; the slide queued
                // below then ends after a single step, since the knob already stands at Next.
                if (firstbounds && Created)
                {
                    buttonbounds = new Rectangle(
                        _checkstate == CheckState.Unchecked ? buttonpoints.Inactive : (_checkstate == CheckState.Checked ? buttonpoints.Active : buttonpoints.Indeterminate),
                        new Size(_buttonwidth, Height - Padding.Vertical - 2));
                    firstbounds = false;
                }

                // The knob takes its new size at once; only its location slides.
                buttonbounds.Size = new Size(_buttonwidth, Height - Padding.Vertical - 2);
                // The direction follows the state: left to right it moves right unless Checked,
                // and right to left it moves right unless Unchecked, 3 pixels every 10 ms. Going
                // from 1 to 74 takes 25 steps, about 250 ms, reaching 76 before the snap to Next.
                ThreadPool.QueueUserWorkItem((a) => {
                    Monitor.Enter(slidelock);
                    int moves = 3;
                    bool finished = false;
                    while (!finished)
                    {
                        if (RightToLeft == RightToLeft.No && buttonpoints.CurrentCheckState != CheckState.Checked || (RightToLeft == RightToLeft.Yes && buttonpoints.CurrentCheckState != CheckState.Unchecked))
                        {
                            buttonbounds.Location = new Point(buttonbounds.X + moves, buttonbounds.Y);
                            // The loop ends at the first step that reaches or passes Next.X,
                            // whichever side the knob started on, and the line after the loop sets
                            // the exact spot.
                            if (buttonbounds.Location.X >= buttonpoints.Next.X) finished = true;
                        }
                        else
                        {
                            buttonbounds.Location = new Point(buttonbounds.X - moves, buttonbounds.Y);
                            if (buttonbounds.Location.X <= buttonpoints.Next.X) finished = true;
                        }
                        Thread.Sleep(10);
                        Invalidate();
                    }
                    buttonbounds.Location = buttonpoints.Next;
                    Monitor.Exit(slidelock);
                });
            }
        }
        /// <summary>
        /// Advances from the current state; the argument is not read. Left to right cycles Checked,
        /// Indeterminate (three states only), Unchecked, then back to Checked; right to left cycles
        /// Unchecked, Indeterminate, Checked. With the side swap in CalcBounds, both move the knob
        /// left, middle, right and back to left.
        /// </summary>
        private void SetCheckState(CheckState checkstate)
        {
            _checkstate = RightToLeft == RightToLeft.Yes ?
                _checkstate == CheckState.Unchecked ?
                _checkthreestate ? CheckState.Indeterminate : CheckState.Checked :
                _checkstate == CheckState.Checked ?
                CheckState.Unchecked : CheckState.Checked :
                _checkstate == CheckState.Checked ? (_checkthreestate ? CheckState.Indeterminate : CheckState.Unchecked) :
                _checkstate == CheckState.Unchecked ? CheckState.Checked :
                CheckState.Unchecked;
            _checked = _checkstate == CheckState.Checked;

            // Raises the event but leaves moving the knob to the caller, which runs CalcBounds
            // afterwards.
            CheckStateChanged?.Invoke(this, new CheckStateEventArgs(_checkstate));
        }
        /// <summary>
        /// Created is true only from here on, so the knob is first placed here, not on WM_CREATE.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            CalcBounds();
        }
        protected override void OnRightToLeftChanged(EventArgs e)
        {
            // A direction change swaps the active and inactive spots, so the knob is recomputed
            // and moves to its new side.
            CalcBounds();
            this.Invalidate();
            base.OnRightToLeftChanged(e);
        }
        protected override void OnSizeChanged(EventArgs e)
        {
            CalcBounds();
            this.Invalidate();
            base.OnSizeChanged(e);
        }

        /// <summary>
        /// Remembers the user's back colour so it can be restored after disabling; the grey of a
        /// disabled switch is not remembered.
        /// </summary>
        protected override void OnBackColorChanged(EventArgs e)
        {
            base.OnBackColorChanged(e);
            if (Enabled) savedbackcolor = BackColor;
        }

        protected override void OnPaddingChanged(EventArgs e)
        {
            base.OnPaddingChanged(e);
            this.CalcBounds();
            this.Invalidate();
        }

        /// <summary>
        /// Disabling saves the colours and paints everything grey; enabling brings them back.
        /// </summary>
        protected override void OnEnabledChanged(EventArgs e)
        {
            base.OnEnabledChanged(e);
            if (Enabled)
            {
                // These go through the property setters, so each one repaints, and setting
                // BackColor here stores it again as the saved back colour because Enabled is
                // already true.
                this.ColorActive = savedcoloractive;
                this.ColorInactive = savedcolorinactive;
                this.BackColor = savedbackcolor;
            }
            else
            {
                // Only the two knob colours are saved here; OnBackColorChanged keeps the back
                // colour current while enabled.
                savedcoloractive = _coloractive;
                savedcolorinactive = _colorinactive;
                this.ColorActive = Color.Gray;
                this.ColorInactive = Color.Gray;
                this.BackColor = Color.LightGray;
            }
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // The knob takes ColorActive only when Checked, so Indeterminate is painted like
            // Unchecked; RoundedButton decides whether its corners are rounded.
            e.Graphics.FillPath(new SolidBrush(_checkstate == CheckState.Checked ? _coloractive : _colorinactive), buttonbounds.ToRoundedRectangle(_buttonradius, _roundedbutton ? RectangleCorners.All : RectangleCorners.None));
            // The border runs along the control's edges, whatever part of it is repainted.
            if(_showborder)e.Graphics.DrawPath(new Pen(_bordercolor) { Alignment = PenAlignment.Inset }, new Rectangle(ClientRectangle.Left, ClientRectangle.Top, ClientRectangle.Right - 1, ClientRectangle.Bottom - 1).ToRoundedRectangle(_buttonradius, RectangleCorners.All));
            // The label for the state is drawn in white and centred in the knob rectangle, so it
            // moves with the knob during a slide.
            e.Graphics.DrawString(_checkstate == CheckState.Checked ? TextChecked : _checkstate == CheckState.Unchecked ? _textunchecked : TextIndeterminate, this.Font, new SolidBrush(Color.White), buttonbounds, new StringFormat()
            {
                Alignment = StringAlignment.Center,
                LineAlignment = StringAlignment.Center
            });
        }
        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            // Only the left button advances the state; CalcBounds then starts the move to the new
            // spot.
            if (e.Button == MouseButtons.Left)
            {
                SetCheckState(_checkstate);
                CalcBounds();
                this.Invalidate();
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

    [Description("Ereignis zur Bestimmtung des Auswahlwerts")]
    public class CheckStateEventArgs : EventArgs
    {
        CheckState _checkstate = CheckState.Unchecked;
        [Description("Gibt den Auswahlwert wieder")]
        public CheckState CheckState
        {
            get => _checkstate;
            private set
            {
                _checkstate = value;
                _checked = _checkstate == CheckState.Checked;
            }
        }

        /// <summary>
        /// Set from CheckState once, in the constructor; it has its own public setter and is not
        /// tied to CheckState after that.
        /// </summary>
        bool _checked = false;
        [Description("Gibt den Aktivwert wieder")]
        public bool Checked { get => _checked; set => _checked = value; }

        public CheckStateEventArgs(CheckState checkstate)
        {
            CheckState = checkstate;
        }
    }
}
