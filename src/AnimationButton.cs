/*
 * Draws a custom button with a rounded window region, an optional image area, a text area and a
 * border, and animates its colours on hover and click. CreateRegion derives the region and border
 * rectangles from ClientRectangle and Padding, then SetImageBounds and SetTextBounds derive the
 * image and text rectangles from those. Property setters and size, padding and text changes rerun
 * that chain before repainting. SetColorList precomputes colour ramps from the resting colours to
 * the target colours. Hover messages in WndProc call Animate, and mouse down and up flash brighter
 * ramps; both step through the ramps on thread-pool threads under animationlock. OnPaint draws the
 * image background, image, text and border from the stored rectangles.
 */
using Extensions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using static System.Drawing.Visualization;
using System.Linq;
using System.Threading;

namespace System.Windows.Forms
{
    /// <summary>
    /// The button keeps its own layout rectangles and colour ramps in fields, and OnPaint draws
    /// only from those fields. Any change that moves or recolours something must refresh the fields
    /// before Invalidate, or the next paint uses stale values.
    /// </summary>
    [Description("Stelle ein Schaltflächen-Steuerelement mit erweiterten Funktionen für Windows dar")]
    public class AnimationButton : Control
    {
        /// <summary>
        /// Bereich des Textbereichs
        /// </summary>
        public Rectangle TextBounds { get => _textbounds; set => _textbounds = value; }

        /// <summary>
        /// OnPaint uses this rectangle as the layout box for DrawString. A value assigned through
        /// TextBounds lasts only until the next layout pass (CreateRegion, SetTextBounds or
        /// SetTextBoxAlignByImageCenter) overwrites it.
        /// </summary>
        Rectangle _textbounds = Rectangle.Empty;

        /// <summary>
        /// Bereich des Gesamtsteuerelements
        /// </summary>
        private Rectangle regionbounds = Rectangle.Empty;

        /// <summary>
        /// Resting back colour, used as the start of the background ramp. It changes only when
        /// lockcolorchange is false, so animation frames written to BackColor never become the new
        /// start.
        /// </summary>
        private Color tempbackcolor = Color.Empty;

        /// <summary>
        /// Resting fore colour, the start of the fore colour ramp; kept in the same way as
        /// tempbackcolor.
        /// </summary>
        private Color tempforecolor = Color.Empty;

        /// <summary>
        /// Resting image background colour. It is captured only in OnHandleCreated, so a later
        /// ImageBackColor assignment does not move the start of its ramp.
        /// </summary>
        private Color tempimagebackcolor = Color.Empty;

        #region Nicht-Designer-Eigenschaften

        /// <summary>
        /// One tooltip instance per button. ToolTipText registers this control with it, and WndProc
        /// hides it when the pointer leaves.
        /// </summary>
        private ToolTipEx _tooltip = new ToolTipEx() { AutomaticDelay = 500, AutoPopDelay = 5000, InitialDelay = 250, ShowAlways = false };
        private string _tooltiptext = string.Empty;

        [Browsable(false), ToolboxItem(false)]
        public ToolTipEx ToolTip
        {
            get => _tooltip;
            // Assigning a new instance does not carry the current text over, because the text is
            // registered only in the ToolTipText setter; set ToolTipText again after swapping.
            set => _tooltip = value;
        }

        public string ToolTipText
        {
            get => _tooltiptext;
            set
            {
                _tooltiptext = value;
                // Registers the text for this control immediately, so it takes effect without a
                // repaint.
                _tooltip.SetToolTip(this, value);
            }
        }


        /// <summary>
        /// Backing field for ImageBounds. SetImageBounds overwrites it on every layout pass and
        /// sets it to Empty when there is no image.
        /// </summary>
        private Rectangle _imagebounds = Rectangle.Empty;
        /// <summary>
        /// Inset of the drawn image inside its background rectangle, applied on each side in
        /// OnPaint. For example, 4 on a 25x25 area draws the image at 17x17.
        /// </summary>
        private int _imagepadding = 0;

        /// <summary>
        /// Gap between the border and the image area. Auto-sizing subtracts it twice, once for each
        /// side.
        /// </summary>
        private int _imagemargin = 3;

        private int _radius = 0;
        [DefaultValue(0)]
        [Description("Bestimmt den Abrundungswert der Ecken in Pixeln")]
        public int Radius
        {
            get => _radius;
            set
            {
                _radius = value;
                // The region clips the window, so changing the radius must rebuild it; a repaint
                // alone would keep the old corner shape.
                CreateRegion();
                Invalidate();
            }
        }

        private bool _animation = true;
        [DefaultValue(true)]
        [Description("Bestimmt, ob Animationen stattfinden sollen")]
        public bool Animation { get => _animation; set => _animation = value; }

        /// <summary>
        /// Border animates only the border (and the image background), and Background animates
        /// back, fore and image back colours. When BorderSize is 0, Border falls back to the
        /// background animation (see Animate).
        /// </summary>
        private AnimationRgn _animationregion = AnimationRgn.Border;
        [DefaultValue(typeof(AnimationRgn), "Border")]
        [Description("Bestimmt, welcher Bereich animiert werden soll")]
        public AnimationRgn AnimationRegion
        {
            get => _animationregion;
            set
            {
                _animationregion = value;
            }
        }
        /// <summary>
        /// A fade runs frames 0 through this count inclusive. The default of 8 gives 9 frames, so
        /// each ramp must hold at least count+1 colours.
        /// </summary>
        private int _animationcolorcount = 8;
        /// <summary>
        /// Anzahl der Farben in der Animation von der anfänglichen bis zur Endfarbe
        /// </summary>
        [DefaultValue(8)]
        [Description("Anzahl der Farben in der Animation von der anfänglichen bis zur Endfarbe")]
        public int AnimationColorCount { get => _animationcolorcount; set { _animationcolorcount = value; SetColorList(); } }

        private bool _autosizewidth = false;
        public bool AutoSizeWidth
        {
            get => _autosizewidth;
            set
            {
                // CreateRegion measures the text to size the region when this is on.
                _autosizewidth = value;
                CreateRegion();
                Invalidate();
            }
        }


        private bool _doublebuffering = true;
        [DefaultValue(true)]
        [Description("Soll das Steuerelement zu Gunsten der Qualität ein weiteres Mal gezeichnet werden")]
        public bool DoubleBuffering
        {
            get => _doublebuffering;

            set
            {
                _doublebuffering = value;
                // Toggles buffered painting through the extension helper; the stored flag only
                // remembers the setting.
                Extentions.DoubleBuffer(this, _doublebuffering);
            }
        }

        /// <summary>
        /// Anfängliche Größe des Steuerelements
        /// </summary>
        [DefaultValue(typeof(Size), "85; 35")]
        [Description("Anfängliche Größe des Steuerelements")]
        protected override Size DefaultSize => new Size(85, 35);
        #endregion

        #region Eigenschaften für die Grafik
        /// <summary>
        /// Pen width of the border. Its parity drives the half-pixel corrections in every layout
        /// method, and 0 disables border drawing and border animation.
        /// </summary>
        private int _bordersize = 2;
        /// <summary>
        /// Bestimmt die Rahmenbreite
        /// </summary>
        [DefaultValue(2)]
        [Description("Bestimmt die Rahmenbreite")]
        public int BorderSize
        {
            get => _bordersize;

            set
            {
                _bordersize = value;
                CreateRegion();
                Invalidate();
            }
        }

        private Color _bordercolor = SystemColors.ActiveBorder;
        [DefaultValue(typeof(Color), "ActiveBorder")]
        [Description("Bestimmt die Farbe des Steuerelementrahmens")]
        public Color BorderColor
        {
            get => _bordercolor;

            set
            {
                _bordercolor = value;
                // The border ramp starts from this field, so it must be rebuilt whenever the
                // border colour changes.
                SetColorList();
                CreateRegion();
                Invalidate();
            }
        }

        #endregion

        /// <summary>
        /// Bereich des Rahmenbereichs
        /// </summary>
        [Browsable(false), ToolboxItem(false)]
        [Description("Bereich des Rahmenbereichs")]
        private Rectangle _borderbounds = Rectangle.Empty;

        /// <summary>
        /// Read-only view of the rectangle the border is drawn on. CreateRegion inset it from the
        /// region, and the image and text layouts are measured against it.
        /// </summary>
        public Rectangle BorderBounds { get => _borderbounds; }

        /// <summary>
        /// Used as the image size only in Manual mode. In the auto modes SetImageBounds overwrites
        /// it with the computed square.
        /// </summary>
        private Size _imagesize = new Size(35, 35);

        public Rectangle ImageBounds
        {
            get => _imagebounds;
            set
            {
                _imagebounds = value;
                Invalidate();
            }
        }

        public int ImagePadding
        {
            get => _imagepadding;
            set
            {
                _imagepadding = value;
                // Padding is applied only at paint time, but the whole layout is rebuilt anyway
                // through CreateRegion.
                CreateRegion();
                Invalidate();
            }
        }

        public int ImageMargin
        {
            get => _imagemargin;
            set
            {
                _imagemargin = value;
                CreateRegion();
                Invalidate();
            }
        }

        private ImageAutoSizeDirection _imageautosize = ImageAutoSizeDirection.Manual;
        /// <summary>
        /// Ermöglicht das Strecken des Bildes
        /// </summary>
        [DefaultValue(false)]
        [Description("Passt das Bild automatisch an die Größe des Steurelements an")]
        public ImageAutoSizeDirection ImageAutoSize
        {
            get => _imageautosize;
            set
            {
                _imageautosize = value;
                // CreateRegion reruns SetImageBounds, which computes the new automatic size.
                CreateRegion();
                // With a centred image, the text rectangle depends on the new image size, so it is
                // placed again.
                if (_imagealign == AnchorStyles.None) SetTextBoxAlignByImageCenter(_textboxalign);
                Invalidate();
            }
        }

        /// <summary>
        /// Bestimmt die Größe des zu zeichnenden Bildes
        /// </summary>

        [DefaultValue(typeof(Size), "35, 35")]
        [Description("Bestimmt die Größe des zu zeichnenden Bildes")]
        public Size ImageSize
        {
            get => _imagesize;

            set
            {
                _imagesize = value;
                // In an auto mode SetImageBounds replaces the assigned size with the computed one,
                // so this assignment matters only in Manual mode. The image is placed first
                // because SetTextBounds reads _imagebounds.
                SetImageBounds(_imagealign);
                SetTextBounds(_imagealign);
                Invalidate();
            }
        }

        /// <summary>
        /// Shared between the UI thread and animation threads. It is set around each burst of
        /// colour writes so the BackColor and ForeColor change handlers ignore the frames.
        /// </summary>
        private bool lockcolorchange = false;

        /// <summary>
        /// Held by each fade and click flash, so only one of them writes the colours at a time.
        /// </summary>
        private readonly object animationlock = new object();

        protected override void OnBackColorChanged(EventArgs e)
        {
            // Raises the change event before the resting colour is updated.
            base.OnBackColorChanged(e);
            // While an animation runs, the lock stops the frame colours written to BackColor from
            // replacing the stored start colour. Without it, the next colour list would start from
            // a half-faded colour. Any other change rebuilds the lists from the new colour.
            if (!lockcolorchange) { tempbackcolor = BackColor; SetColorList(); }
        }

        protected override void OnForeColorChanged(EventArgs e)
        {
            base.OnForeColorChanged(e);
            // Same rule as for BackColor: only changes made outside an animation become the new
            // resting fore colour.
            if (!lockcolorchange) { tempforecolor = ForeColor; SetColorList(); }
        }

        private RectangleCorners _rectanglecorners = RectangleCorners.All;
        [DefaultValue(typeof(RectangleCorners), "All")]
        [Description("Bestimmt, welche Ecken abgerundet werden sollen")]
        public RectangleCorners RectangleCorners
        {
            get => _rectanglecorners;
            set
            {
                // Corners not listed stay square in both the region and the border path.
                _rectanglecorners = value;
                CreateRegion();
                Invalidate();
            }
        }

        private Color _animatecolor = Color.CornflowerBlue;
        [DefaultValue(typeof(Color), "CornflowerBlue")]
        [Description("Bestimmt die Endfarbe der Animation für den Rahmen und/oder den Hintergrund")]
        public Color AnimateColor { get => _animatecolor; set => _animatecolor = value; }


        private Color _animateforecolor = Color.White;
        [DefaultValue(typeof(Color), "White")]
        [Description("Bestimmt die Endfarbe der Animation für die Schrift")]
        public Color AnimateForeColor { get => _animateforecolor; set => _animateforecolor = value; }

        private Color _animateimagebackcolor = Color.Empty;
        [DefaultValue(typeof(Color), "CornflowerBlue")]
        [Description("Bestimmt die Endfarbe der Animation für den Symbolhintergrund")]
        public Color AnimateImageBackColor { get => _animateimagebackcolor == Color.Empty ? _animatecolor : _animateimagebackcolor; set => _animateimagebackcolor = value; }

        private bool _wordwrap = false;
        [DefaultValue(false)]
        [Description("Bestimmt, ob ein Umbruch des Textes in die nächste Zeile stattfinden soll, oder ob eine Ellipse den Text verkürzt")]
        public bool WordWrap { get => _wordwrap; set { _wordwrap = value; Invalidate(); } }

        private int _imageradius = 0;
        /// <summary>
        /// Bestimmt einen Radius für das Bild und dessen Hintergrund in der Schaltfläche. Ist kein Bild vorhanden, wird der Hintergrund dennoch abgerundet
        /// </summary>
        [DefaultValue(0)]
        [Description("Bestimmt einen Radius für das Bild und dessen Hintergrund in der Schaltfläche. Ist kein Bild vorhanden, wird der Hintergrund dennoch abgerundet")]
        public int ImageRadius { get => _imageradius; set { _imageradius = value; Invalidate(); } }

        private Color _imagebackcolor = Color.Empty;
        /// <summary>
        /// Legt eine Hintergrundfarbe für das Bild fest
        /// </summary>
        [DefaultValue(typeof(Color), "Empty")]
        [Description("Legt eine Hintergrundfarbe für das Bild fest")]
        public Color ImageBackColor { get => _imagebackcolor; set { _imagebackcolor = value; Invalidate(); } }

        private ContentAlignment _textalign = ContentAlignment.MiddleCenter;
        /// <summary>
        /// Legt die Ausrichtung des Textes im Textbreich fest
        /// </summary>
        [DefaultValue(typeof(ContentAlignment), "MiddleCenter")]
        [Description("Legt die Ausrichtung des Textes im Textbreich fest")]
        public ContentAlignment TextAlign { get => _textalign; set { _textalign = value; Invalidate(); } }

        private AnchorStyles _imagealign = AnchorStyles.Left;
        /// <summary>
        /// Legt die Position des Bildbereichs in der Schaltfläche fest
        /// </summary>
        [DefaultValue(typeof(AnchorStyles), "Left")]
        [Description("Legt die Position des Bildbereichs in der Schaltfläche fest")]
        public AnchorStyles ImageAlign
        {
            get => _imagealign;
            set
            {
                _imagealign = value;
                // The image is placed before the text, because every text layout reads
                // _imagebounds.
                SetImageBounds(_imagealign);
                SetTextBounds(_imagealign);
                Invalidate();
            }
        }

        private AnchorStyles _textboxalign = AnchorStyles.Left;
        /// <summary>
        /// Legt die Position des Textbereichs in der Schaltfläche fest. Wird nur bei zentrierter Position des Bildbereichs berücksichtigt
        /// </summary>
        [DefaultValue(typeof(AnchorStyles), "Left")]
        [Description("Legt die Position des Textbereichs in der Schaltfläche fest. Wird nur bei zentrierter Position des Bildbereichs berücksichtigt")]
        public AnchorStyles TextBoxAlign
        {
            get => _textboxalign;
            set
            {
                _textboxalign = value;
                // Only a centred image (None) lets the text box be placed separately. For the
                // other values SetTextBounds fixes the text beside the image.
                if (_imagealign == AnchorStyles.None) SetTextBoxAlignByImageCenter(_textboxalign);
                Invalidate();
            }
        }

        private Image _image = null;
        /// <summary>
        /// Definiert ein Bild für den Bildbereich der Schaltfläche
        /// </summary>
        [Description("Definiert ein Bild für den Bildbereich der Schaltfläche")]
        public Image Image { get => _image; set { _image = value; SetImageBounds(_imagealign); SetTextBounds(_imagealign); if (_imagealign == AnchorStyles.None) SetTextBoxAlignByImageCenter(_textboxalign); Invalidate(); } }

        /// <summary>
        /// Synchrone Darstellung von Farben in den Animationsfarblisten.
        /// </summary>
        List<Color> colors_border;

        /// <summary>
        /// Frame i of every list belongs to the same animation step.
        /// </summary>
        List<Color> colors_background;

        List<Color> colors_forecolor;

        List<Color> colors_imagebackcolor;

        /// <summary>
        /// Last region built by CreateRegion; it is also assigned to the control's Region.
        /// </summary>
        Region region;

        /// <summary>
        /// Container created in InitializeComponent and disposed in Dispose.
        /// </summary>
        private IContainer components = null;

        public AnimationButton()
        {
            InitializeComponent();
            // Gives the default-size control its region and rectangles before the first paint. The
            // colour ramps are not built yet at this point.
            CreateRegion();
        }

        /// <summary>
        /// Each ramp fades from a start colour to a target over _animationcolorcount steps. The
        /// border ramp starts from the live _bordercolor field, while the others start from the
        /// stored resting colours. The lists stay null until this runs (on handle creation, or on a
        /// change to BackColor, ForeColor, BorderColor or AnimationColorCount).
        /// </summary>
        private void SetColorList()
        {
            colors_border = Coloring.ColorList(_bordercolor, _animatecolor, _animationcolorcount);
            colors_background = Coloring.ColorList(tempbackcolor, _animatecolor, _animationcolorcount);
            colors_forecolor = Coloring.ColorList(tempforecolor, _animateforecolor, _animationcolorcount);
            colors_imagebackcolor = Coloring.ColorList(tempimagebackcolor, AnimateImageBackColor, _animationcolorcount);
        }


        /// <summary>
        /// Bestimmt die Lage des Bildbereichs
        /// </summary>
        /// <param name="imagealign"></param>
        private void SetImageBounds(AnchorStyles imagealign)
        {
            //Lösung ist ein Bild gesetzt
            if (_image != null)
            {
                #region Hilfsvariablen für den Rahmen

                // Rahmenbreitenhälfte für den x-Wert des oberen linken Randes des Bildbereichs
                int borderhalf = _bordersize != 0 ? (int)Math.Floor((decimal)_bordersize / 2) : 0;

                // Zusatz zur Rahmenbreite, falls dieser eine ungerade Zahl enthält, Zeichenungenauigkeiten beheben
                int oddborder = _bordersize % 2 == 0 ? 0 : 1;

                // Hilfswert für die Positionierung des Bildbereichs
                int imagehalf = borderhalf + oddborder;

                #endregion

                // Bildgröße bestimmen
                Size imagesize = Size.Empty;

                #region Automatische Bildgrößenänderung

                // Auto-sizing makes a square that fills the inner height or width. Default
                // control, border 2, margin 3: the border height is 33, so the side is 33-2-6=25
                // and the image is 25x25. Width mode uses the border width instead: 83-2-6=75.
                if (_imageautosize != ImageAutoSizeDirection.Manual)
                {
                    if (_imageautosize == ImageAutoSizeDirection.Height)
                        imagesize = new Size(_borderbounds.Bottom - _borderbounds.Top - _bordersize - _imagemargin * 2, _borderbounds.Bottom - _borderbounds.Top - _bordersize - _imagemargin * 2);
                    else
                        if (_imageautosize == ImageAutoSizeDirection.Width) imagesize = new Size(_borderbounds.Right - _borderbounds.Left - _bordersize - _imagemargin * 2, _borderbounds.Right - _borderbounds.Left - _bordersize - _imagemargin * 2);

                    // Written back so ImageSize reports the size in use.
                    _imagesize = imagesize;
                }
                else imagesize = _imagesize;
                #endregion

                // Bildumrandung
                int bordercenterx = (_borderbounds.Right - imagesize.Width + _borderbounds.Left) / 2;

                // Centres the image vertically inside the border and adds 1 when the border width
                // is odd. Default control with a 25-high image: (34-25+1)/2=5; with the manual
                // 35x35 image: (34-35+1)/2=0.
                int bordercentery = (_borderbounds.Bottom - imagesize.Height + _borderbounds.Top) / 2 + (_bordersize % 2 == 0 ? 0 : 1);

                // Only the image position depends on the alignment; the size was fixed above.
                switch (imagealign)
                {
                    case AnchorStyles.Top:
                        // Stelle das Bild über die linke obere Ecke +_bordersize ein, um den Rand aufzufüllen
                        _imagebounds = new Rectangle(new Point(bordercenterx, _borderbounds.Top + imagehalf + _imagemargin), imagesize);
                        break;
                    case AnchorStyles.Bottom:
                        _imagebounds = new Rectangle(new Point(bordercenterx, _borderbounds.Bottom - _bordersize + imagehalf - imagesize.Height - _imagemargin), imagesize);
                        break;
                    case AnchorStyles.Left:
                        // Border 2, margin 3: x=1+1+3=5, so the default control with height
                        // auto-size gets the image at (5,5,25,25).
                        _imagebounds = new Rectangle(new Point(_borderbounds.Left + imagehalf + _imagemargin, bordercentery), imagesize);
                        break;
                    case AnchorStyles.Right:
                        // Mirrors the Left case from the right border edge, subtracting the full
                        // border width and adding imagehalf back.
                        _imagebounds = new Rectangle(new Point(_borderbounds.Right - _bordersize - _imagemargin + imagehalf - imagesize.Width, bordercentery), imagesize);
                        break;
                    case AnchorStyles.None:
                        // Centred in both directions and shifted by imagehalf. An odd border adds
                        // another pixel vertically, so border 3 moves the image down 1+2+1=4
                        // pixels from its plain centre.
                        _imagebounds = new Rectangle(new Point(bordercenterx + imagehalf, bordercentery + imagehalf + (_bordersize % 2 == 0 ? 0 : 1)), imagesize);
                        // A centred image has no side for the text, so the text rectangle is
                        // placed here from TextBoxAlign. SetTextBounds then leaves it alone.
                        SetTextBoxAlignByImageCenter(_textboxalign);
                        break;
                }
            }
            else
            {
                // OnPaint skips the image block when no image is set, so this Empty area is never
                // filled.
                _imagebounds = Rectangle.Empty;
            }
        }

        /// <summary>
        /// Bestimmt die Lage des Textbereichs
        /// </summary>
        /// <param name="imagealign"></param>
        private void SetTextBounds(AnchorStyles imagealign)
        {
            // Rahmenbreitenhälfte für den x-Wert des oberen linken Randes des Bildbereichs
            int borderhalf = (int)Math.Floor((decimal)_bordersize / 2);
            // Zusatz zur Rahmenbreite, falls dieser eine ungerade Zahl enthält, Zeichenungenauigkeiten beheben
            int oddborder = _bordersize % 2 == 0 ? 0 : 1;
            // Hilfswert für die Positionierung des Bildbereichs
            int imagehalf = borderhalf + oddborder;

            //Lösung ist ein Bild gesetzt
            if (_image != null)
            {
                // Stelle das Textbereicheines vorhandenen Bildes ein
                switch (imagealign)
                {
                    // Text fills the full inner width below the image; its height is the border
                    // height minus the image height and the border width.
                    case AnchorStyles.Top:
                        _textbounds = new Rectangle(_borderbounds.Left + imagehalf, _imagebounds.Bottom, (_borderbounds.Right - _borderbounds.Left) - _bordersize, _borderbounds.Bottom - _borderbounds.Top - _imagebounds.Height - _bordersize);
                        break;
                    case AnchorStyles.Bottom:
                        // Starts at the inner top and gets the same height as in the Top case, so
                        // it ends where the image begins.
                        _textbounds = new Rectangle(_borderbounds.Left + imagehalf, _borderbounds.Top + imagehalf, _borderbounds.Right - _borderbounds.Left - _bordersize, _borderbounds.Bottom - _borderbounds.Top - (_imagebounds.Height) - _bordersize);
                        break;
                    case AnchorStyles.Left:
                        // Continuing the default example with the image at (5,5,25,25): x=30, y=2,
                        // width 84-30-1=53, height 33-2=31.
                        _textbounds = new Rectangle(_imagebounds.Right, _borderbounds.Top + imagehalf, _borderbounds.Right - _imagebounds.Right - imagehalf, _borderbounds.Bottom - _borderbounds.Top - _bordersize);
                        break;
                    case AnchorStyles.Right:
                        // Runs from the inner left edge to the left edge of the image.
                        _textbounds = new Rectangle(_borderbounds.Left + imagehalf, _borderbounds.Top + imagehalf, _imagebounds.Left - _borderbounds.Left - imagehalf, _borderbounds.Bottom - _borderbounds.Top - _bordersize);
                        break;
                    // Nothing is written here. SetImageBounds has already placed the text for a
                    // centred image, and overwriting it would undo that placement.
                    case AnchorStyles.None:
                        // Übergebe Lage zur Bestimmung des Textbereichs zur Positionierung über /unter der Mittel des Bildbereichs
                        break;

                }
            }
            else
            {
                // Without an image the text is inset by the radius on every side to stay clear of
                // rounded corners. Default control, border 2, radius 0: (2,2,81,31); radius 5:
                // (7,7,71,21).
                _textbounds = new Rectangle(_borderbounds.Left + imagehalf + _radius, _borderbounds.Top + imagehalf + _radius, _borderbounds.Right - _borderbounds.Left - _bordersize - _radius * 2, _borderbounds.Bottom - _borderbounds.Top - _bordersize - _radius * 2);
            }
        }

        /// <summary>
        /// Bestimmt die Position des Textbereichs, der sich über oder unter dem Bildbereich befindet
        /// </summary>
        /// <param name="textboxalign"></param>
        private void SetTextBoxAlignByImageCenter(AnchorStyles textboxalign)
        {
            // Rahmenbreitenhälfte für den x-Wert des oberen linken Randes des Bildbereichs
            int borderhalf = (int)Math.Floor((decimal)_bordersize / 2);
            // Zusatz zur Rahmenbreite, falls dieser eine ungerade Zahl enthält, Zeichenungenauigkeiten beheben
            int oddborder = _bordersize % 2 == 0 ? 0 : 1;
            // Hilfswert für die Positionierung des Bildbereichs
            int imagehalf = borderhalf + oddborder;

            //Lösung ist ein Bild gesetzt
            if (_image != null)
            {
                // Stelle das Textbereicheines vorhandenen Bildes ein
                switch (textboxalign)
                {
                    case AnchorStyles.Top:
                        // Text above the centred image; its height is cut at the image bottom,
                        // with 1 pixel removed when the control height is even.
                        _textbounds = new Rectangle(_borderbounds.Left + imagehalf, _borderbounds.Top + imagehalf, (_borderbounds.Right - _borderbounds.Left) - _bordersize, _borderbounds.Bottom - _borderbounds.Top - _imagebounds.Bottom + _bordersize - (Height % 2 == 0 ? 1 : 0));
                        break;
                    case AnchorStyles.Bottom:
                        // Text starts at the image bottom and runs down over the remaining inner
                        // height.
                        _textbounds = new Rectangle(_borderbounds.Left + imagehalf, _imagebounds.Bottom, (_borderbounds.Right - _borderbounds.Left) - _bordersize, _borderbounds.Bottom - _borderbounds.Top - _imagebounds.Bottom + _bordersize);
                        break;
                    case AnchorStyles.Left:
                        // Text fills the space left of the centred image, like the Right case of
                        // SetTextBounds.
                        _textbounds = new Rectangle(_borderbounds.Left + imagehalf, _borderbounds.Top + imagehalf, _imagebounds.Left - _borderbounds.Left - imagehalf, _borderbounds.Bottom - _borderbounds.Top - _bordersize);
                        break;
                    case AnchorStyles.Right:
                        // Text right of the centred image. Default 85-wide control with border 2
                        // and a 25-wide image at x=31: x=84-31+1-0=54, width 31-1-1+0=29.
                        _textbounds = new Rectangle(_borderbounds.Right - _imagebounds.Left + imagehalf - (Width % 2 == 0 ? 1 : 0), _borderbounds.Top + imagehalf, _imagebounds.Left - _borderbounds.Left - 0 - imagehalf + (Width % 2 == 0 ? 1 : 0), _borderbounds.Bottom - _borderbounds.Top - _bordersize);
                        break;
                    case AnchorStyles.None:
                        // TextBoxAlign None puts no separate text box beside a centred image.
                        _textbounds = Rectangle.Empty;
                        break;

                }
            }
            else
            {
                // Without an image the whole border rectangle is used, with no inset for the
                // border or radius.
                _textbounds = _borderbounds;
            }
        }

        /// <summary>
        /// Erstellen der Region, denen der Rahmen und die abgerundeten Ecken entsprechen
        /// </summary>
        private void CreateRegion()
        {

            #region Rahmengrößenbehandlung

            // Hilfswert für den oberen linken Rahmen
            int borderhalf;

            // The parity rule here is the reverse of the one in the layout methods: an even border
            // gets 1 and an odd border gets 0. Border 2 gives 1; border 3 gives 0.
            if (_bordersize % 2 != 0) borderhalf = 0;
            else borderhalf = 1;
            #endregion

            // Bestimmung des Bereichs, aus denen die Region erstellt wird

            regionbounds = _autosizewidth ? new Rectangle(Padding.Left, Padding.Top, _imagebounds.Width + (int)(TextRenderer.MeasureText(Text, Font).Width * 1.2) + Padding.Horizontal + 2 * _bordersize, ClientRectangle.Height - Padding.Vertical) : new Rectangle(Padding.Left, Padding.Top, ClientRectangle.Width - Padding.Horizontal, ClientRectangle.Height - Padding.Vertical);

            // Bestimmung des Bereichs, aus dem der Rahmen des Steuerelements gezeichnet wird

            _borderbounds = new Rectangle(regionbounds.Left + borderhalf, regionbounds.Top + borderhalf, regionbounds.Right - regionbounds.Left - 1 - borderhalf, regionbounds.Bottom - regionbounds.Top - 1 - borderhalf);

            // Default 85x35, Padding 0, border 2: regionbounds (0,0,85,35) and border bounds
            // (1,1,83,33). With AutoSizeWidth the region width is image width + 1.2 x text width +
            // horizontal padding + 2 x border; for 50-pixel text, no image and border 2 that is
            // 64. It reads the image bounds of the previous pass, because the image is placed only
            // below.
            region = new Region(regionbounds.ToRoundedRectangle(_radius, _rectanglecorners));

            // Assigning Control.Region clips painting and mouse hits to the rounded shape.
            Region = region;


            // The image goes first, since every text layout measures against _imagebounds.
            SetImageBounds(_imagealign);
            SetTextBounds(_imagealign);
        }

        /// <summary>
        /// true fades toward the animate colours and false fades back to the resting ones. Frames
        /// are read from the precomputed ramps by index, so SetColorList must have run first.
        /// </summary>
        public void Animate(bool mousein)
        {
            if (_animation)
            {
                // Queued so the UI thread returns at once; the frames are written and invalidated
                // from a pool thread.
                ThreadPool.QueueUserWorkItem(a =>
                {
                    // The lock is held for the whole fade, so every BackColor and ForeColor frame
                    // set below leaves the resting colours untouched, and a fade that starts
                    // meanwhile waits for this one to end.
                    Monitor.Enter(animationlock);
                    lockcolorchange = true;
                    if (mousein)
                    {
                        // Frames 0 through count; the default of 8 gives 9 frames about 10 ms
                        // apart.
                        for (int i = 0; i <= _animationcolorcount; i++)
                        {
                            // The border is recoloured only when there is a border to draw and the
                            // Background-only mode is off.
                            if (_bordersize > 0 && _animationregion != AnimationRgn.Background)
                            {
                                _bordercolor = colors_border[i];
                                _imagebackcolor = colors_imagebackcolor[i];
                            }
                            // && binds tighter than ||. Background always passes; Border passes
                            // only with BorderSize 0, so a button with no border fades its
                            // background instead.
                            if (_animationregion != AnimationRgn.Border || _bordersize == 0 && _animationregion != AnimationRgn.Background)
                            {
                                BackColor = colors_background[i];
                                ForeColor = colors_forecolor[i];
                                _imagebackcolor = colors_imagebackcolor[i];
                            }
                            // The pause paces the fade; Invalidate makes each new frame visible.
                            Thread.Sleep(10);
                            Invalidate();
                        }
                    }
                    else
                    {
                        // Same frames in reverse, ending at index 0, the resting colours.
                        for (int i = _animationcolorcount; i >= 0; i--)
                        {
                            if (_bordersize > 0 && _animationregion != AnimationRgn.Background)
                            {
                                _bordercolor = colors_border[i];
                                _imagebackcolor = colors_imagebackcolor[i];
                            }
                            if (_animationregion != AnimationRgn.Border || _bordersize == 0 && _animationregion != AnimationRgn.Background)
                            {
                                BackColor = colors_background[i];
                                ForeColor = colors_forecolor[i];
                                _imagebackcolor = colors_imagebackcolor[i];
                            }
                            Thread.Sleep(10);
                            Invalidate();
                        }
                    }

                    // Cleared before the lock is released, so the next animation starts with
                    // normal change handling.
                    lockcolorchange = false;
                    Monitor.Exit(animationlock);
                });
            }
            else
            {
                // Without animation the end colours are applied in one step on the calling thread.
                lockcolorchange = true;
                if (mousein)
                {
                    if (_bordersize > 0 && _animationregion != AnimationRgn.Background)
                    {
                        // Last() is the target colour of each ramp and First() the start, so the
                        // two branches reproduce the final frame of each fade.
                        _bordercolor = colors_border.Last();
                        _imagebackcolor = colors_imagebackcolor.Last();
                    }
                    if (_animationregion != AnimationRgn.Border || _bordersize == 0 && _animationregion != AnimationRgn.Background)
                    {
                        BackColor = colors_background.Last();
                        ForeColor = colors_forecolor.Last();
                        _imagebackcolor = colors_imagebackcolor.Last();
                    }
                }
                else
                {
                    if (_bordersize > 0 && _animationregion != AnimationRgn.Background)
                    {
                        _bordercolor = colors_border.First();
                        _imagebackcolor = colors_imagebackcolor.First();
                    }
                    if (_animationregion != AnimationRgn.Border || _bordersize == 0 && _animationregion != AnimationRgn.Background)
                    {
                        BackColor = colors_background.First();
                        ForeColor = colors_forecolor.First();
                        _imagebackcolor = colors_imagebackcolor.First();
                    }
                }
                lockcolorchange = false;
                // The border colour is only a field, so nothing else repaints it.
                Invalidate();
            }
        }

        /// <summary>
        /// The region and every rectangle depend on ClientRectangle, so each resize rebuilds them.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            CreateRegion();
        }

        /// <summary>
        /// The resting colours are captured here, once the designer or caller has applied the
        /// initial BackColor, ForeColor and ImageBackColor, and the ramps are built from them.
        /// </summary>
        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            tempbackcolor = BackColor;
            tempforecolor = ForeColor;
            tempimagebackcolor = ImageBackColor;
            SetColorList();
        }
        protected override void OnMarginChanged(EventArgs e)
        {
            base.OnMarginChanged(e);
            // Rebuilds the layout; CreateRegion itself reads Padding, not Margin.
            CreateRegion();
        }

        /// <summary>
        /// A left press flashes from the hover end colours (the Last() of each ramp) toward a copy
        /// brightened by 80.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (e.Button == MouseButtons.Left)
            {
                // Ramps of 5 steps give 6 frames, indexes 0 through 5.
                const int clickcolorcount = 5;
                // Built from the ramp ends rather than the current colours, so the flash starts
                // from the fully hovered look even if the hover fade has not finished.
                List<Color> tempbackgroundcolors = Coloring.ColorList(colors_background.Last(), colors_background.Last().AddBirghtness(80), clickcolorcount);
                List<Color> tempbordercolors = Coloring.ColorList(colors_border.Last(), colors_border.Last().AddBirghtness(80), clickcolorcount);
                List<Color> tempforecolors = Coloring.ColorList(colors_forecolor.Last(), colors_forecolor.Last().AddBirghtness(80), clickcolorcount);
                List<Color> tempimagebackcolors = Coloring.ColorList(colors_imagebackcolor.Last(), colors_imagebackcolor.Last().AddBirghtness(80), clickcolorcount);

                if (_animation)
                {
                    // Takes the same lock as the hover fades, so a flash and a fade never write
                    // colours at the same time; whichever starts second waits.
                    ThreadPool.QueueUserWorkItem(a =>
                    {
                        Monitor.Enter(animationlock);
                        lockcolorchange = true;
                        for (int i = 0; i <= clickcolorcount; i++)
                        {
                            if (_bordersize > 0 && _animationregion != AnimationRgn.Background)
                            {
                                _bordercolor = tempbordercolors[i];
                                _imagebackcolor = tempimagebackcolors[i];
                            }
                            if (_animationregion != AnimationRgn.Border || _bordersize == 0 && _animationregion != AnimationRgn.Background)
                            {
                                BackColor = tempbackgroundcolors[i];
                                ForeColor = tempforecolors[i];
                                _imagebackcolor = tempimagebackcolors[i];
                            }
                            // 25 ms per frame makes the press slower than the 10 ms hover and
                            // release steps.
                            Thread.Sleep(25);
                            Invalidate();
                        }
                        lockcolorchange = false;
                        Monitor.Exit(animationlock);
                    });
                }
                else
                {
                    // Without animation the brightest colours are applied at once.
                    lockcolorchange = true;
                    if (_bordersize > 0 && _animationregion != AnimationRgn.Background) _bordercolor = tempbordercolors.Last();
                    if (_animationregion != AnimationRgn.Border || _bordersize == 0 && _animationregion != AnimationRgn.Background)
                    {
                        BackColor = tempbackgroundcolors.Last();
                        ForeColor = tempforecolors.Last();
                        _imagebackcolor = tempimagebackcolors.Last();
                    }
                    lockcolorchange = false;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Rebuilds the same ramps as OnMouseDown from the same inputs, then plays them backward.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button == MouseButtons.Left)
            {
                const int clickcolorcount = 5;
                List<Color> tempbackgroundcolors = Coloring.ColorList(colors_background.Last(), colors_background.Last().AddBirghtness(80), clickcolorcount);
                List<Color> tempbordercolors = Coloring.ColorList(colors_border.Last(), colors_border.Last().AddBirghtness(80), clickcolorcount);
                List<Color> tempforecolors = Coloring.ColorList(colors_forecolor.Last(), colors_forecolor.Last().AddBirghtness(80), clickcolorcount);
                List<Color> tempimagebackcolors = Coloring.ColorList(colors_imagebackcolor.Last(), colors_imagebackcolor.Last().AddBirghtness(80), clickcolorcount);

                if (_animation)
                {
                    ThreadPool.QueueUserWorkItem(a =>
                    {
                        Monitor.Enter(animationlock);
                        lockcolorchange = true;
                        // Runs 5 down to 0, ending on the hover end colours. The button stays in
                        // its hovered look until a leave message fades it back.
                        for (int i = clickcolorcount; i >= 0; i--)
                        {
                            if (_bordersize > 0 && _animationregion != AnimationRgn.Background)
                            {
                                _bordercolor = tempbordercolors[i];
                                _imagebackcolor = tempimagebackcolors[i];
                            }
                            if (_animationregion != AnimationRgn.Border || _bordersize == 0 && _animationregion != AnimationRgn.Background)
                            {
                                BackColor = tempbackgroundcolors[i];
                                ForeColor = tempforecolors[i];
                                _imagebackcolor = tempimagebackcolors[i];
                            }
                            Thread.Sleep(10);
                            Invalidate();
                        }
                        lockcolorchange = false;
                        Monitor.Exit(animationlock);
                    });
                }
                else
                {
                    lockcolorchange = true;
                    if (_bordersize > 0 && _animationregion != AnimationRgn.Background)
                    {
                        // Index 0 is the hover end colour, the same point the animated release
                        // ends on.
                        _bordercolor = tempbordercolors[0];
                        _imagebackcolor = tempimagebackcolors[0];
                    }
                    if (_animationregion != AnimationRgn.Border || _bordersize == 0 && _animationregion != AnimationRgn.Background)
                    {
                        BackColor = tempbackgroundcolors[0];
                        ForeColor = tempforecolors[0];
                        _imagebackcolor = tempimagebackcolors[0];

                    }
                    lockcolorchange = false;
                    Invalidate();
                }
            }
        }
        /// <summary>
        /// Drawing order sets what overlaps: image background, image, text, then the border on top.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);

            //Bildebereich mit Hintergrundfarbe malen
            if (_image != null)
            {
                // The background is filled with the current _imagebackcolor, which the animations
                // step through, and rounded by ImageRadius.
                pe.Graphics.FillPath(new SolidBrush(_imagebackcolor), RoundedRectangle.Create(_imagebounds, _imageradius));

                // An exception while drawing the image is caught, so the text and border are still
                // drawn.
                try
                {
                    // The image is shrunk by ImagePadding on each side of its background
                    // rectangle.
                    pe.Graphics.DrawImage(_image, new Rectangle(_imagebounds.X + _imagepadding, _imagebounds.Y + _imagepadding, _imagebounds.Width - 2 * _imagepadding, _imagebounds.Height - 2 * _imagepadding));
                }
                catch (Exception) { }
            }

            // Text darstellen
            StringFormat StringFormattext = new StringFormat()
            {
                LineAlignment = _textalign == ContentAlignment.TopLeft | _textalign == ContentAlignment.TopCenter | _textalign == ContentAlignment.TopRight ? StringAlignment.Near : (_textalign == ContentAlignment.BottomLeft | _textalign == ContentAlignment.BottomCenter | _textalign == ContentAlignment.BottomRight ? StringAlignment.Far : StringAlignment.Center),
                Alignment = _textalign == ContentAlignment.TopLeft | _textalign == ContentAlignment.MiddleLeft | _textalign == ContentAlignment.BottomLeft ? StringAlignment.Near : (_textalign == ContentAlignment.TopCenter | _textalign == ContentAlignment.MiddleCenter | _textalign == ContentAlignment.BottomCenter ? StringAlignment.Center : StringAlignment.Far)
            };
            // Without wrapping the text stays on one line and ends in an ellipsis when it is too
            // long for the text rectangle.
            if (!_wordwrap)
            {
                StringFormattext.Trimming = StringTrimming.EllipsisCharacter;
                StringFormattext.FormatFlags = StringFormatFlags.NoWrap;
            }

            // Draws into _textbounds, so text placement follows the last layout pass.
            pe.Graphics.DrawString(Text, Font, new SolidBrush(ForeColor), _textbounds, StringFormattext);

            // Rahmen um das Steuerelement zeichnen
            if (_bordersize > 0)
            {
                // Wurde ein Wert zur Abrundung der Ecken übergeben und Eckengrößen bestimmt, nutzte die Methode zum Zeichnen des Pfads
                if (_rectanglecorners != RectangleCorners.None && _radius > 0)
                {
                    // Two outset passes, the second 1 pixel larger with radius+1, cover the gaps a
                    // single pen leaves along rounded edges.
                    pe.Graphics.DrawPath(new Pen(new SolidBrush(_bordercolor), _bordersize) { Alignment = PenAlignment.Outset }, _borderbounds.ToRoundedRectangle(_radius, _rectanglecorners));
                    pe.Graphics.DrawPath(new Pen(new SolidBrush(_bordercolor), _bordersize) { Alignment = PenAlignment.Outset }, new Rectangle(_borderbounds.X, _borderbounds.Y, _borderbounds.Width + 1, _borderbounds.Height + 1).ToRoundedRectangle(_radius + 1, _rectanglecorners));
                }
                else
                {
                    // Same double pass for square corners, used when no corners are selected or
                    // the radius is 0.
                    pe.Graphics.DrawRectangle(new Pen(new SolidBrush(_bordercolor), _bordersize) { Alignment = PenAlignment.Outset }, _borderbounds);
                    pe.Graphics.DrawRectangle(new Pen(new SolidBrush(_bordercolor), _bordersize) { Alignment = PenAlignment.Outset }, new Rectangle(_borderbounds.X, _borderbounds.Y, _borderbounds.Width + 1, _borderbounds.Height + 1));
                }
            }
        }

        /// <summary>
        /// Raises Click directly, without any press or release colour effect.
        /// </summary>
        public virtual void PerformClick() => OnClick(EventArgs.Empty);

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            // With AutoSizeWidth the region is measured from the text.
            CreateRegion();
            // Repaints so the new text shows even when the layout did not change.
            Invalidate();
        }

        protected override void OnPaddingChanged(EventArgs e)
        {
            base.OnPaddingChanged(e);
            // The region and border bounds are inset by Padding, and the image and text bounds
            // follow them.
            CreateRegion();
            // Places the text around a centred image again from TextBoxAlign after the layout
            // rebuild.
            if (_imagealign == AnchorStyles.None) SetTextBoxAlignByImageCenter(_textboxalign);
            Invalidate();
        }

        /// <summary>
        /// Hover effects are started from WndProc, not from this override.
        /// </summary>
        protected override void OnMouseEnter(EventArgs e) { base.OnMouseEnter(e); }

        /// <summary>
        /// The first message number starts the fade toward the animate colours. Each of the other
        /// three fades back and hides the tooltip. Every message is then passed to base.WndProc.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            // Bestimmung von Ereignissen

            if (m.Msg == 0x2a1) Animate(true);// When mouse is hovered

            else if (m.Msg == 675 || m.Msg == 160 || m.Msg == 674)
            {
                Animate(false);// If mouse is out
                // Hides any tooltip still showing for this control when the pointer goes.
                _tooltip?.Hide(this);
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// Disposes the component container before the base control cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the container that Dispose releases.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }
    }
}
