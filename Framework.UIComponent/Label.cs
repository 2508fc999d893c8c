using System.Drawing;
using System.Windows.Forms;

namespace Framework.UIComponent
{
    /// <summary>
    /// The framework's label: aligned by TextAlignmentLevel, optionally with a line under it, up to
    /// three images side by side, and ellipsis for text that does not fit.
    /// </summary>
    public class Label : System.Windows.Forms.Label
    {
        /// <summary>
        /// BOTHCENTER centres the text both ways; VCENTER centres it vertically only
        /// </summary>
        public enum AlignmentLevel
        {
            BOTHCENTER,
            VCENTER
        }

        private AlignmentLevel textAlignmentLevel = AlignmentLevel.VCENTER;

        /// <summary>A line is drawn along the foot of the label</summary>
        public bool DrawLine { get; set; }
        public Color EnabledTextColor { get; set; }
        /// <summary>How many of Image, SecondImage and ThirdImage are drawn; -1 for none</summary>
        public int ImageCount { get; set; }
        public Image SecondImage { get; set; }
        public Image ThirdImage { get; set; }

        public bool EllipsisWord
        {
            get { return AutoEllipsis; }
            set { AutoEllipsis = value; }
        }

        /// <summary>The label takes the size of its text</summary>
        public bool Sizable
        {
            get { return AutoSize; }
            set { AutoSize = value; }
        }

        public bool SetTransparency
        {
            get { return BackColor == Color.Transparent; }
            set
            {
                if (value)
                {
                    BackColor = Color.Transparent;
                }
            }
        }

        public AlignmentLevel TextAlignmentLevel
        {
            get { return textAlignmentLevel; }
            set
            {
                textAlignmentLevel = value;
                TextAlign = (value == AlignmentLevel.BOTHCENTER) ? ContentAlignment.MiddleCenter : ContentAlignment.MiddleLeft;
            }
        }

        public Label()
        {
            ImageCount = -1;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int x = 0;
            Image[] images = new Image[] { Image, SecondImage, ThirdImage };
            for (int i = 0; i < ImageCount && i < images.Length; i++)
            {
                if (images[i] != null)
                {
                    e.Graphics.DrawImage(images[i], x, (Height - images[i].Height) / 2, images[i].Width, images[i].Height);
                    x += images[i].Width;
                }
            }
            if (DrawLine)
            {
                using (Pen pen = new Pen(ForeColor))
                {
                    e.Graphics.DrawLine(pen, 0, Height - 1, Width, Height - 1);
                }
            }
        }
    }
}
