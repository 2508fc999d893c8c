/*
 * Draws the whole button itself. The mouse handlers and the Enabled handler record hover and press
 * state and invalidate. OnPaint then layers a background fill, the current state's image stretched
 * over the button, the centred AppImage, AppNameImage along the bottom edge, and optionally an
 * icon and the text. CurrentImage falls back to NormalImage for any state without its own image,
 * so a NormalImage alone is enough for a working button.
 */
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Framework.UIComponent
{
    /// <summary>
    /// A button drawn from the image of its state (normal, hover, pressed, disabled), with the
    /// application's image and name image over it and, when TextVisible, its text.
    /// </summary>
    public class ImageButton : Button
    {
        /// <summary>
        /// Backing field for NormalImage, which is also the fallback image whenever the current
        /// state's own image is null.
        /// </summary>
        private Image normalImage = null;
        /// <summary>
        /// Set only by the mouse handlers below and read only by CurrentImage.
        /// </summary>
        private bool hovered = false;
        private bool pressed = false;

        public ImageButton()
        {
            // UserPaint with AllPaintingInWmPaint hands all drawing to OnPaint, and
            // OptimizedDoubleBuffer composes the layers off screen so they do not flicker.
            // SupportsTransparentBackColor is what allows BackColor to be Color.Transparent.
            SetStyle(ControlStyles.SupportsTransparentBackColor | ControlStyles.UserPaint |
                     ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            FlatStyle = FlatStyle.Flat;
            FlatAppearance.BorderSize = 0;
            // Defaults: the text is shown, white while enabled and in the common disabled colour
            // otherwise.
            TextVisible = true;
            EnabledTextColor = Color.White;
            DisableTextColor = Common.commonDisabledTextColor;
            TextRendering = TextRenderingHint.SystemDefault;
        }

        /// <summary>The image of the normal state; with AutoResizeWithText the button takes its size</summary>
        public Image NormalImage
        {
            get { return normalImage; }
            set
            {
                normalImage = value;
                // The resize happens only here, so turning AutoResizeWithText on after the image
                // is set changes nothing until the image is set again. For example, a 120x40 image
                // makes the button 120x40.
                if (AutoResizeWithText && value != null)
                {
                    Size = value.Size;
                }
                Invalidate();
            }
        }

        public Image HoverImage { get; set; }
        public Image PressedImage { get; set; }
        public Image DisabledImage { get; set; }
        /// <summary>The application's image, drawn centred over the state image</summary>
        public Image AppImage { get; set; }
        /// <summary>The application's name as an image, drawn along the foot of the button</summary>
        public Image AppNameImage { get; set; }
        /// <summary>An icon drawn left of the text</summary>
        public Image ButtonIcon { get; set; }
        public bool AutoResizeWithText { get; set; }
        public bool TextVisible { get; set; }
        public Color EnabledTextColor { get; set; }
        public Color DisableTextColor { get; set; }
        public TextRenderingHint TextRendering { get; set; }
        /// <summary>The parent is a glass (translucent) window</summary>
        public bool DocksOnTranslucentParent { get; set; }

        /// <summary>The parent shows through where the images are transparent</summary>
        public bool SetTransparency
        {
            get { return BackColor == Color.Transparent; }
            set
            {
                // Setting false does nothing, so undoing transparency means assigning BackColor
                // directly.
                if (value)
                {
                    BackColor = Color.Transparent;
                }
            }
        }

        /// <summary>The image of the button's state; the normal image where that state has none</summary>
        private Image CurrentImage
        {
            get
            {
                // Disabled outranks pressed, which outranks hovered. A disabled button under the
                // mouse still shows DisabledImage, and a press while hovered shows PressedImage.
                Image image = !Enabled ? DisabledImage : pressed ? PressedImage : hovered ? HoverImage : normalImage;
                return image ?? normalImage;
            }
        }

        protected override void OnMouseEnter(System.EventArgs e)
        {
            hovered = true;
            Invalidate();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(System.EventArgs e)
        {
            hovered = false;
            // Leaving also drops the press, so dragging out with the button held shows the normal
            // image. Coming back in does not restore the pressed image.
            pressed = false;
            Invalidate();
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Only the left button shows the pressed image, but every button still reaches the
            // base handler.
            if (e.Button == MouseButtons.Left)
            {
                pressed = true;
                Invalidate();
            }
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Any button release clears the pressed state.
            pressed = false;
            Invalidate();
            base.OnMouseUp(e);
        }

        protected override void OnEnabledChanged(System.EventArgs e)
        {
            // Repaints so that CurrentImage and the text colour follow the new Enabled value.
            Invalidate();
            base.OnEnabledChanged(e);
        }

        protected override void OnPaint(PaintEventArgs pevent)
        {
            Graphics g = pevent.Graphics;
            // A transparent button fills with its parent's colour instead. With no parent it falls
            // back to its own BackColor.
            Color back = (BackColor == Color.Transparent && Parent != null) ? Parent.BackColor : BackColor;
            // DocksOnTranslucentParent overrides either colour with black.
            g.Clear(DocksOnTranslucentParent ? Color.Black : back);

            Image state = CurrentImage;
            if (state != null)
            {
                g.DrawImage(state, ClientRectangle);
            }
            if (AppImage != null)
            {
                // Drawn at natural size and centred with integer division: an 80x80 button with a
                // 48x48 image draws it at (16,16).
                g.DrawImage(AppImage, (Width - AppImage.Width) / 2, (Height - AppImage.Height) / 2, AppImage.Width, AppImage.Height);
            }
            if (AppNameImage != null)
            {
                // Centred horizontally, with its bottom edge on the button's bottom edge.
                g.DrawImage(AppNameImage, (Width - AppNameImage.Width) / 2, Height - AppNameImage.Height, AppNameImage.Width, AppNameImage.Height);
            }
            if (TextVisible && Text.Length > 0)
            {
                Rectangle textArea = ClientRectangle;
                if (ButtonIcon != null)
                {
                    g.DrawImage(ButtonIcon, 2, (Height - ButtonIcon.Height) / 2, ButtonIcon.Width, ButtonIcon.Height);
                    // The text is then centred in the space right of the icon. On a 100-wide
                    // button a 16-wide icon sits at x=2, and the text area starts at x=20 with
                    // width 80.
                    textArea = new Rectangle(ButtonIcon.Width + 4, 0, Width - ButtonIcon.Width - 4, Height);
                }
                g.TextRenderingHint = TextRendering;
                TextRenderer.DrawText(g, Text, Font, textArea, Enabled ? EnabledTextColor : DisableTextColor,
                                      TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }
    }
}
