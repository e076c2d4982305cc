/*
 * A masked text box for typing a day, month and year, optionally followed by a time, whose Value
 * can also be a database null. Two small square labels sit inside its right edge. One opens a
 * drop-down MonthCalendar seeded from the current text; the other empties the text and sets Value
 * to DBNull. Mouse clicks select the whole day, month or year field, and key presses adjust typed
 * digits so days and months stay in range; a finished year parses the text into Value. The labels
 * are re-laid out on size, font and border-style changes, and each fades its border in and out on
 * a timer while hovered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Data;
using System.Windows.Forms;

namespace System.Windows.Forms
{
    /// <summary>
    /// A MaskedTextBox-Control to display Date from database.
    /// </summary>
    public class DateTimePickerEx : MaskedTextBox
    {
        /// <summary>
        /// Which of the three date fields the caret is in, worked out by
        /// UpdateCurrentCursorPosition from the positions of the first and last comma in Mask.
        /// </summary>
        internal enum CursorPositionFlag
        {
            Day,
            Month,
            Year
        }
        [DefaultValue(typeof(DateFormatFlag), "Date")]
        public DateFormatFlag DateFormat
        {
            get { return date_format; }
            set
            {
                date_format = value;
                // Both masks put their commas at positions 2 and 5, so field selection and key
                // handling read the same offsets. In DateTime mode any position after the second
                // comma, time included, counts as Year.
                switch (date_format)
                {
                    case DateFormatFlag.Date:
                        Mask = "##,##,####";
                        break;
                    case DateFormatFlag.DateTime:
                        Mask = "##,##,####. ##:##:##";
                        break;
                }
                // The width is the measured mask text plus two control heights, leaving room for
                // the two square labels.
                this.Width = TextRenderer.MeasureText(Mask, this.Font).Width + (this.Height * 2);
                this.Invalidate();
            }
        }
        CursorPositionFlag CursorPosition
        {
            get { return cursor_position; }
            set { cursor_position = value; }
        }
        /// <summary>
        /// Define Calendar and Clear -Label Offset from borders
        /// </summary>
        [System.ComponentModel.Description("Definiert den Löschen- / Kalenderschaltflächen-Abstand zum Rahmen")]
        public Padding LabelPadding
        {
            get { return _labelpadding; }
            set { _labelpadding = value; }
        }
        /// <summary>
        /// Holds a DateTime, DBNull.Value or null. Only values whose string form parses as a date
        /// are written into Text. Null and DBNull leave Text as it is, which is why ClearDate and
        /// the clear label empty Text themselves before storing DBNull.
        /// </summary>
        public object Value
        {
            get { return _value; }
            set
            {
                _value = value;
                if (_value == null) { return; }
                if (DateTime.TryParse(_value.ToString(), out DateTime _dt))
                    this.Text = _value.ToString();
            }
        }
        DateFormatFlag date_format = DateFormatFlag.Date;
        CursorPositionFlag cursor_position = CursorPositionFlag.Day;
        /// <summary>
        /// The padding's Vertical sum shrinks each label square, and Right spaces the labels from
        /// the edge and from each other. A new value takes effect on the next call of
        /// SetControlProperties.
        /// </summary>
        Padding _labelpadding = new Padding(2);
        /// <summary>
        /// Defines the Calendar-Label
        /// </summary>
        DateLabel CalendarLabel { get; } = new DateLabel(Color.SteelBlue, Color.White);
        /// <summary>
        /// Defines the Clear-Label
        /// </summary>
        DateLabel ClearDateLabel { get; } = new DateLabel(Color.SteelBlue, Color.White);
        /// <summary>
        /// Created once per picker and reused on every calendar click.
        /// </summary>
        CalendarPage CalendarPage { get; } = new CalendarPage();
        private object _value = null;

        [DefaultValue(typeof(Color), "ActiveBorder")]
        public Color BorderColor { get; set; } = SystemColors.ActiveBorder;

        /// <summary>
        /// A MaskedTextBox-Control to display Date from Database.
        /// </summary>
        public DateTimePickerEx()
        {
            // The constructor sets the Date mask directly rather than through DateFormat, so this
            // mask and date_format's default must agree. The blank prompt char shows unfilled
            // positions as spaces.
            Mask = "##,##,####";
            PromptChar = ' ';
            this.Width = TextRenderer.MeasureText(Mask, this.Font).Width + (this.Height * 2);
            this.Cursor = Cursors.Hand;
            this.Margin = new Padding(0);
            // Places the labels for the initial size; OnResize, OnFontChanged and
            // OnBorderStyleChanged call it again later.
            SetControlProperties();
            CalendarLabel.MouseDown += (sender, e) =>
            {
                // Opens at the date currently typed, or at today when the text does not parse, for
                // example while blanks remain in the mask.
                CalendarPage.Calendar.SetDate(DateTime.TryParse(this.Text, out DateTime _dt) ? _dt : DateTime.Now);
                // Drops the calendar just below the control's bottom edge, 3 px left and 2 px up,
                // in screen coordinates.
                CalendarPage.PopUp(new Point(PointToScreen(this.DisplayRectangle.Location).X - 3,
                        PointToScreen(this.DisplayRectangle.Location).Y + this.Height - 2));
            };
            CalendarLabel.Paint += (sender, e) =>
            {
                // Stretches the calendar image over the whole clip rectangle of each paint.
                e.Graphics.DrawImage(Properties.Resources.calendar, new Rectangle(0, 0, e.ClipRectangle.Width, e.ClipRectangle.Height));
            };
            ClearDateLabel.MouseDown += (sender, e) =>
            {
                this.Text = "";
                this.Value = System.DBNull.Value;
            };
            // Draws a red cross centred in the label, using the picker's font.
            ClearDateLabel.Paint += (sender, e) =>
            {
                e.Graphics.DrawString("❌", this.Font, Brushes.Red,
                                e.ClipRectangle, new StringFormat()
                                {
                                    Alignment = StringAlignment.Center,
                                    LineAlignment = StringAlignment.Center
                                });
            };
            this.Controls.AddRange(new Control[] { CalendarLabel, ClearDateLabel });

            // A picked date becomes both Value and Text, and the drop-down closes.
            CalendarPage.Calendar.DateSelected += (sender, e) =>
            {
                this.Value = e.Start;
                this.Text = e.Start.ToString();
                CalendarPage.Close();
            };
        }

        /// <summary>
        /// Clicking snaps the selection to the whole field around the caret. With IndexOf(",") = 2
        /// and LastIndexOf(",") = 5, Day selects from 0 for 2 chars, Month from 3 for 2 (5 − 2 −
        /// 1), and Year from 6 for 4.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            UpdateCurrentCursorPosition();
            switch (CursorPosition)
            {
                case CursorPositionFlag.Day:
                    this.Select(0, this.Mask.IndexOf(","));
                    break;
                case CursorPositionFlag.Month:
                    this.Select(this.Mask.IndexOf(",") + 1, this.Mask.LastIndexOf(",") - this.Mask.IndexOf(",") - 1);
                    break;
                case CursorPositionFlag.Year:
                    this.Select(this.Mask.LastIndexOf(",") + 1, 4);
                    break;
            }
        }
        /// <summary>
        /// The base handling runs first; only then is SelectionStart read to decide which field a
        /// digit belongs to. Non-digit keys are marked handled at the end.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            UpdateCurrentCursorPosition();
            if (Char.IsNumber(e.KeyChar))
            {
                switch (CursorPosition)
                {
                    case CursorPositionFlag.Day:
                        // A day cannot begin with a digit above 3, so a 0 is put before the digit
                        // and the caret moves to the month.
                        if (SelectionStart == 1) //Day-First-number
                        {
                            if (int.Parse(e.KeyChar.ToString()) > 3)
                            {
                                this.Text = this.Text.Insert(0, "0");
                                this.SelectionStart = 3;
                            }
                        }
                        // A day starting with 3 may only end in 0 or 1. For "3" then "5", the
                        // character at index 1 is removed, the caret returns to 1 and the key is
                        // swallowed, so the digit can be retyped.
                        if (SelectionStart == 2) //Day-Second-number
                        {
                            if (this.Text.Substring(0, 1) == "3" && int.Parse(e.KeyChar.ToString()) > 1)
                            {
                                this.Text = this.Text.Remove(1, 1);
                                this.SelectionStart = 1;
                                e.Handled = true;
                            }
                        }
                        break;
                    case CursorPositionFlag.Month:
                        // A month cannot begin with a digit above 1, so a 0 is put before the
                        // digit and the caret jumps to 6, the start of the year. Typing over a
                        // selected field has moved the later digits one place left; the insert
                        // moves them back.
                        if (this.SelectionStart == 4) //Month-First-number
                        {
                            if (int.Parse(e.KeyChar.ToString()) > 1)
                            {
                                this.Text = this.Text.Insert(3, "0").Replace(",", "");
                                this.SelectionStart = 6;
                                e.Handled = true;
                            }
                        }
                        // The same rule applies to months: after a leading 1 only 0, 1 or 2 is
                        // kept. A higher digit removes index 4 and puts the caret back there.
                        if (this.SelectionStart == 5) //Month-Second-number
                        {
                            if (this.Text.Substring(3, 1) == "1" && int.Parse(e.KeyChar.ToString()) > 2)
                            {
                                this.Text = this.Text.Remove(4, 1);
                                this.SelectionStart = 4;
                                e.Handled = true;
                            }
                        }
                        break;
                    case CursorPositionFlag.Year:
                        // 10 is the length of "dd,mm,yyyy", so this fires once the caret has
                        // passed the last year digit. Text that parses becomes the Value; anything
                        // else stores DBNull. Text itself only changes through the Value setter,
                        // for a valid date.
                        if (this.SelectionStart == 10)
                        {
                            if (DateTime.TryParse(this.Text, out DateTime _dt))
                            {
                                this.Value = _dt;
                            }
                            else
                            {
                                this.Value = System.DBNull.Value;
                            }
                        }
                        break;
                }
            }
            else
            {
                e.Handled = true;
            }
        }
        /// <summary>
        /// Label size and position depend on Width and Height, so every resize lays them out again.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            SetControlProperties();
            this.Invalidate();
        }
        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);
            // A new font changes the measured mask width, so the width is recomputed before the
            // labels are placed.
            this.Width = TextRenderer.MeasureText(Mask, this.Font).Width + (this.Height * 2);
            SetControlProperties();
        }
        protected override void OnBorderStyleChanged(EventArgs e)
        {
            base.OnBorderStyleChanged(e);
            SetControlProperties();
        }
        /// <summary>
        /// Makes both labels squares of side Height minus the vertical padding and centres them
        /// vertically, with the calendar label against the right edge and the clear label left of
        /// it. Example: Width 120, Height 20, padding 2 all round gives side 16. The calendar label
        /// lands at x = 120 − 18 = 102, the clear label at 102 − 18 = 84, and both at y = 10 − 8 =
        /// 2.
        /// </summary>
        void SetControlProperties()
        {
            //CalendarLabel
            CalendarLabel.Size = new Size(this.Size.Height - LabelPadding.Vertical, this.Size.Height - LabelPadding.Vertical);
            CalendarLabel.Location = new Point(this.Size.Width - (CalendarLabel.Width + LabelPadding.Right),
                (this.Size.Height / 2) - (CalendarLabel.Size.Height / 2));
            //ClearDateLabel
            ClearDateLabel.Size = new Size(this.Size.Height - LabelPadding.Vertical, this.Size.Height - LabelPadding.Vertical);
            ClearDateLabel.Location = new Point(CalendarLabel.Left - (ClearDateLabel.Width + LabelPadding.Right),
                (this.Size.Height / 2) - (ClearDateLabel.Size.Height / 2));
        }

        /// <summary>
        /// Maps the caret to a field by comma position: 0 to 2 is Day, 3 to 5 Month, 6 and beyond
        /// Year. A caret just before a comma counts with the field on its left.
        /// </summary>
        void UpdateCurrentCursorPosition()
        {
            if (this.SelectionStart <= this.Mask.IndexOf(","))
            {
                CursorPosition = CursorPositionFlag.Day;
            }
            else if (this.SelectionStart > this.Mask.IndexOf(",") && this.SelectionStart < this.Mask.LastIndexOf(",") + 1)
            {
                CursorPosition = CursorPositionFlag.Month;
            }
            else
            {
                CursorPosition = CursorPositionFlag.Year;
            }
        }
        /// <summary>
        /// Leert den Wert des DateTimePickers
        /// </summary>
        public void ClearDate()
        {
            // Same steps as clicking the clear label: Text is emptied first, since storing DBNull
            // leaves Text untouched.
            this.Text = "";
            Value = System.DBNull.Value;
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The drop-down is no child of the picker, so it is disposed here.
            if (disposing) CalendarPage.Dispose();
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components = null;
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
        /// <summary>
        /// Date uses the day, month and year mask; DateTime adds a three-part time after it.
        /// </summary>
        public enum DateFormatFlag
        {
            Date,
            DateTime
        }
    }
    /// <summary>
    /// A drop-down whose only item is the hosted MonthCalendar. AutoClose lets it close on its own
    /// when the user clicks outside it.
    /// </summary>
    [ToolboxItem(false)]
    internal class CalendarPage : ToolStripDropDown
    {
        private ToolStripControlHost _host;

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams param = base.CreateParams;
                param.ExStyle |= 140;
                return param;
            }
        }
        /// <summary>
        /// Defines the MonthCalendar.
        /// </summary>
        public MonthCalendar Calendar { get; } = new MonthCalendar()
        {
            Size = new Size(350, 60),
            Margin = new Padding(0),
            Padding = new Padding(0),
        };
        public CalendarPage()
        {
            CreateOnStartup();
        }
        /// <summary>
        /// Sizes the drop-down from the calendar, one pixel narrower and three taller. The size
        /// stays fixed because AutoSize is off and Size equals MaximumSize.
        /// </summary>
        private void CreateOnStartup()
        {
            this.AutoClose = true;
            this.AutoSize = false;
            this.DoubleBuffered = false;
            this.ResizeRedraw = true;
            this._host = new ToolStripControlHost(Calendar);
            this.MinimumSize = Calendar.MinimumSize;
            this.MaximumSize = new Size(Calendar.Width - 1, Calendar.Height + 3);
            this.Size = this.MaximumSize;
            this.Padding = new Padding(0);
            this.Margin = new Padding(0);
            this.Items.Add(_host);
        }
        public void PopUp(Point _position)
        {
            this.Show(_position);
            // After Show, the calendar is moved back to the top-left corner so it sits at the
            // drop-down's origin.
            this.Calendar.Location = new Point(0, 0);
        }
    }
    /// <summary>
    /// A label with a fading hover border. A timer steps an index through a colour ramp from
    /// BackColor to BorderColor while the mouse is over it, and back down after it leaves, drawing
    /// each step straight onto the control.
    /// </summary>
    [ToolboxItem(false)]
    internal class DateLabel : System.Windows.Forms.Label
    {
        /// <summary>
        /// Defines the BorderColor
        /// </summary>
        public Color BorderColor { get; set; }
        /// <summary>
        /// Defines the Border.
        /// </summary>
        System.Drawing.Rectangle Border { get; set; }
        /// <summary>
        /// Set by OnMouseEnter and cleared by OnMouseLeave; the timer reads it on each tick.
        /// </summary>
        bool MouseOver { get; set; } = false;
        /// <summary>
        /// Defines the Animation-Timer
        /// </summary>
        System.Windows.Forms.Timer FadeTimer { get; } = new System.Windows.Forms.Timer()
        {
            Enabled = false,
            Interval = 8
        };
        /// <summary>
        /// Index into the ColorList ramp of the next entry to draw when fading in. It stays between
        /// 0 and the list's Count, which is 7 for five steps.
        /// </summary>
        int fadestep = 0;

        internal DateLabel(Color border_color, Color back_color)
        {
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
            this.BorderColor = border_color;
            this.BackColor = back_color;
            // The timer runs until the label is disposed and moves the fade one colour per 8 ms
            // tick.
            FadeTimer.Start();
            FadeTimer.Tick += FadeTimer_Tick;
        }

        private void FadeTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                if (MouseOver)
                {
                    // Each hovered tick draws one more entry, so with the 7-entry list the border
                    // reaches BorderColor after 7 ticks and then stops changing.
                    if (fadestep < ColorList(this.BackColor, this.BorderColor, 5).Count)
                    {
                        using (Graphics g = this.CreateGraphics())
                        {
                            using (Pen pen = new Pen(ColorList(this.BackColor, this.BorderColor, 5)[fadestep])) g.DrawRectangle(pen, new Rectangle(0, 0, this.Width - 1, this.Height - 1));
                            g.Flush();
                        }
                        fadestep++;
                    }
                }
                else
                {
                    if (fadestep > 0)
                    {
                        using (Graphics g = this.CreateGraphics())
                        {
                            // Fading out draws entry fadestep - 1 before decrementing, so it
                            // retraces the list back to index 0, the background colour.
                            using (Pen pen = new Pen(ColorList(this.BackColor, this.BorderColor, 5)[fadestep - 1])) g.DrawRectangle(pen, new Rectangle(0, 0, this.Width - 1, this.Height - 1));
                            g.Flush();
                        }
                        fadestep--;
                    }
                }
            }
            catch(Exception exp)
            {
                // A drawing error is shown in a message box instead of leaving the tick handler.
                System.Windows.Forms.MessageBox.Show(exp.ToString());
            }
        }
        protected override void Dispose(bool disposing)
        {
            // Stops the fade timer that otherwise runs for the whole life of the label.
            if (disposing) FadeTimer.Dispose();
            base.Dispose(disposing);
        }
        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            this.MouseOver = true;
        }
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            this.MouseOver = false;
        }
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Border = new System.Drawing.Rectangle(0, 0, this.Width - 1, this.Height - 1);
        }
        /// <summary>
        /// Builds a linear ramp: the start colour, then _linear_counts steps at i/_linear_counts of
        /// the way to the end (the first equals the start), then the end colour, so 5 gives 7
        /// entries. Integer division truncates toward zero; red from 200 to 0 gives 200, 200, 160,
        /// 120, 80, 40, 0. Middle entries are built without alpha and so are fully opaque.
        /// </summary>
        List<Color> ColorList(Color _start, Color _end, int _linear_counts = 5)
        {
            int _end_red = _end.R;
            int _start_red = _start.R;

            int _end_blue = _end.B;
            int _start_blue = _start.B;

            int _end_green = _end.G;
            int _start_green = _start.G;

            List<Color> _colors = new List<Color>();
            _colors.Add(_start);

            for (int i = 0; i < _linear_counts; i++)
            {
                int _new_red = _start_red + ((_end_red - _start_red) * i) / _linear_counts;
                int _new_green = _start_green + ((_end_green - _start_green) * i) / _linear_counts;
                int _new_blue = _start_blue + ((_end_blue - _start_blue) * i) / _linear_counts;

                _colors.Add(Color.FromArgb(_new_red, _new_green, _new_blue));
            }
            _colors.Add(_end);
            return _colors;
        }
    }
}
