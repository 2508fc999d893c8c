namespace Framework.AppBar.ContextMenu
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;
    
    public class ContextMenu : ContextMenuStrip
    {
        #region Fields

        #region Components
        /// <summary>
        /// 必需的設計工具變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #endregion Components

        #region Colors & Strings

        private static Bitmap line = null;

        #endregion Colors & Strings

        #region Bitmaps
        private static Bitmap[] borderBitmaps = null;
        
        private enum BorderSections // division of border into
		{
			LT = 0, 
			TM = 1, 
			RT = 2, 
			RM = 3, 
			RB = 4, 
			BM = 5, 
			LB = 6, 
			LM = 7,
			Length = 8,  // Length gives us the number of items
		}
       
        #endregion

        #endregion Fields

        #region Properties

        private static Bitmap Line
        {
            get
            {
                if (line == null)
                {
                    if (AppBar.Skin == UIComponent.Common.SkinEnum.Commercial)
                    {
                        line = UIComponent.Utility.Drawing.preRender(ContextMenuRes.Commercial_DropDownBg_Line);
                    }
                    else
                    {
                        line = UIComponent.Utility.Drawing.preRender(ContextMenuRes.Consumer_DropDownBg_Line);
                    }
                }
                return line;
            }
        }
        
        private static Bitmap[] BorderBitmaps
        {
            get
            {
                if (borderBitmaps == null)
                {
                    borderBitmaps = new Bitmap[(int)BorderSections.Length];
                    if (borderBitmaps != null)
                    {
                        if (AppBar.Skin == UIComponent.Common.SkinEnum.Commercial)
                        {
                            borderBitmaps[(int)BorderSections.LT] = UIComponent.Utility.Drawing.preRender(ContextMenuRes.Commercial_DropDownBg_LT);
                            borderBitmaps[(int)BorderSections.TM] = UIComponent.Utility.Drawing.preRender(ContextMenuRes.Commercial_DropDownBg_MT);
                            borderBitmaps[(int)BorderSections.RT] = UIComponent.Utility.Drawing.preRender(ContextMenuRes.Commercial_DropDownBg_RT);
                            borderBitmaps[(int)BorderSections.RM] = UIComponent.Utility.Drawing.preRender(ContextMenuRes.Commercial_DropDownBg_RM);
                            borderBitmaps[(int)BorderSections.RB] = UIComponent.Utility.Drawing.preRender(ContextMenuRes.Commercial_DropDownBg_RB);
                            borderBitmaps[(int)BorderSections.BM] = UIComponent.Utility.Drawing.preRender(ContextMenuRes.Commercial_DropDownBg_MB);
                            borderBitmaps[(int)BorderSections.LB] = UIComponent.Utility.Drawing.preRender(ContextMenuRes.Commercial_DropDownBg_LB);
                            borderBitmaps[(int)BorderSections.LM] = UIComponent.Utility.Drawing.preRender(ContextMenuRes.Commercial_DropDownBg_LM);
                        }
                        else
                        {
                            borderBitmaps[(int)BorderSections.LT] = UIComponent.Utility.Drawing.preRender(ContextMenuRes.Consumer_DropDownBg_LT);
                            borderBitmaps[(int)BorderSections.TM] = UIComponent.Utility.Drawing.preRender(ContextMenuRes.Consumer_DropDownBg_MT);
                            borderBitmaps[(int)BorderSections.RT] = UIComponent.Utility.Drawing.preRender(ContextMenuRes.Consumer_DropDownBg_RT);
                            borderBitmaps[(int)BorderSections.RM] = UIComponent.Utility.Drawing.preRender(ContextMenuRes.Consumer_DropDownBg_RM);
                            borderBitmaps[(int)BorderSections.RB] = UIComponent.Utility.Drawing.preRender(ContextMenuRes.Consumer_DropDownBg_RB);
                            borderBitmaps[(int)BorderSections.BM] = UIComponent.Utility.Drawing.preRender(ContextMenuRes.Consumer_DropDownBg_MB);
                            borderBitmaps[(int)BorderSections.LB] = UIComponent.Utility.Drawing.preRender(ContextMenuRes.Consumer_DropDownBg_LB);
                            borderBitmaps[(int)BorderSections.LM] = UIComponent.Utility.Drawing.preRender(ContextMenuRes.Consumer_DropDownBg_LM);
                        }
                    }
                }
                return borderBitmaps;
            }
        }
        #endregion Properties

        #region Ctors

        public ContextMenu()
        {
            InitializeComponent();

            this.SuspendLayout();

            this.Renderer = new ContextMenuStripRenderer(this);
            this.DropShadowEnabled = true;

            this.ResumeLayout();
        }

        public ContextMenu(System.ComponentModel.IContainer container)
            : this()
        {
            container.Add(this);
        }

        #endregion Ctors

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        

        #region ContextMenuStripRenderer

        internal class ContextMenuStripRenderer : ToolStripRenderer
        {
            #region Fields

            private ToolStrip toolStrip = null;
            private Rectangle backgroundRect = new Rectangle();
            private Color backgroundColor = Color.FromArgb(222, 39, 39, 39);
            private Color hoveredItemBackColor = Color.FromArgb(0, 75, 95);

            private ContextMenu contextMenu = null;

            private Bitmap bgBitmap = null;

            #endregion Fields

            #region Ctors

            public ContextMenuStripRenderer(ContextMenu contexmenu)
            {
                this.contextMenu = contexmenu;
                // The strip this renderer draws; Initialize sets it again where WinForms calls it (Mono's does not)
                this.toolStrip = contexmenu;
            }

            #endregion Ctors

            #region Overrides

            protected override void Initialize(ToolStrip ts)
            {
                this.toolStrip = ts;

                base.Initialize(this.toolStrip);
            }

            protected override void InitializeItem(ToolStripItem item)
            {
                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                if (menuItem != null)
                {
                    menuItem.AutoSize = true;
                    menuItem.MouseEnter += new EventHandler(this.MenuItem_MouseEnter);
                    menuItem.MouseLeave += new EventHandler(this.MenuItem_MouseLeave);
                }
            }

            private void MenuItem_MouseLeave(Object sender, EventArgs e)
            {
                ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
                if (menuItem != null)
                {
                    menuItem.BackColor = this.backgroundColor;
                    menuItem.Invalidate();
                }
            }

            private void MenuItem_MouseEnter(Object sender, EventArgs e)
            {
                ToolStripMenuItem menuItem = sender as ToolStripMenuItem;
                if (menuItem != null)
                {
                    menuItem.BackColor = this.hoveredItemBackColor;
                    menuItem.Invalidate();
                }
            }

            protected override void OnRenderToolStripBackground(ToolStripRenderEventArgs e)
            {
                if (bgBitmap != null)
                {
                    bgBitmap.Dispose();
                    bgBitmap = null;
                }

                bgBitmap = new Bitmap(e.AffectedBounds.Width, e.AffectedBounds.Height);

                if (bgBitmap != null)
                {
                    using (Graphics g = Graphics.FromImage(bgBitmap))
                    {
                        #region "Draw background color"
                        using (SolidBrush bgBrush = new SolidBrush(this.backgroundColor))
                        {
                            try
                            {
                                e.Graphics.FillRectangle(bgBrush, e.AffectedBounds);
                            }
                            catch (ArgumentNullException)
                            { }
                            catch (System.Runtime.InteropServices.ExternalException)
                            { }
                        }
                        #endregion


                        DrawBorder(g, e.AffectedBounds);
                    }

                    Framework.Library.DrawingHelper.ApplyAlphaBlendedMap(this.contextMenu.Handle, bgBitmap, new Framework.Library.Struct.POINT(this.contextMenu.Left, this.contextMenu.Top));
                }


            }

            private void DrawBorder(Graphics g, Rectangle rect)
            {
                #region "Draw borbder" - Left Top
                backgroundRect.X = 0;
                backgroundRect.Y = 0;
                backgroundRect.Width = 15;
                backgroundRect.Height = 15;
                g.DrawImage(BorderBitmaps[(int)BorderSections.LT], backgroundRect);
                #endregion

                #region "Draw borbder" - Left Middle
                backgroundRect.X = 0;
                backgroundRect.Y = 15;
                backgroundRect.Width = 15;
                backgroundRect.Height = rect.Height - 30;
                this.DrawBorderPart(g, BorderBitmaps[(int)BorderSections.LM],
                    backgroundRect);
                #endregion

                #region "Draw borbder" - Left Bottom
                backgroundRect.X = 0;
                backgroundRect.Y = rect.Bottom - 15;
                backgroundRect.Width = 15;
                backgroundRect.Height = 15;
                g.DrawImage(BorderBitmaps[(int)BorderSections.LB], backgroundRect);
                #endregion

                #region "Draw borbder" - Right Top
                backgroundRect.X = rect.Right - 15;
                backgroundRect.Y = 0;
                backgroundRect.Width = 15;
                backgroundRect.Height = 15;
                g.DrawImage(BorderBitmaps[(int)BorderSections.RT], backgroundRect);
                #endregion

                #region "Draw borbder" - Right Middle
                backgroundRect.X = rect.Right - 15;
                backgroundRect.Y = 15;
                backgroundRect.Width = 15;
                backgroundRect.Height = rect.Height - 30;
                this.DrawBorderPart(g, BorderBitmaps[(int)BorderSections.RM],
                    backgroundRect);
                #endregion

                #region "Draw borbder" - Right Bottom
                backgroundRect.X = rect.Right - 15;
                backgroundRect.Y = rect.Bottom - 15;
                backgroundRect.Width = 15;
                backgroundRect.Height = 15;
                g.DrawImage(BorderBitmaps[(int)BorderSections.RB], backgroundRect);
                #endregion

                #region "Draw borbder" - Top Middle
                backgroundRect.X = 15;
                backgroundRect.Y = 0;
                backgroundRect.Width = rect.Width - 30;
                backgroundRect.Height = 15;
                this.DrawBorderPart(g, BorderBitmaps[(int)BorderSections.TM],
                    backgroundRect);
                #endregion

                #region "Draw borbder" - Bottom Middle
                backgroundRect.X = 15;
                backgroundRect.Y = rect.Bottom - 15;
                backgroundRect.Width = rect.Width - 30;
                backgroundRect.Height = 15;
                this.DrawBorderPart(g, BorderBitmaps[(int)BorderSections.BM],
                    backgroundRect);
                #endregion

            }

            private void DrawBorderPart(Graphics graphic, Bitmap bitmap,
                Rectangle rect)
            {
                if (bitmap == null)
                {
                    return;
                }

                using (TextureBrush b = new TextureBrush(bitmap, System.Drawing.Drawing2D.WrapMode.Tile))
                {
                    b.TranslateTransform(rect.X, rect.Y);
                    try
                    {
                        graphic.FillRectangle(b, this.backgroundRect);
                    }
                    catch (ArgumentNullException)
                    { }
                    catch (System.Runtime.InteropServices.ExternalException)
                    { }
                }
            }

            protected override void OnRenderMenuItemBackground(ToolStripItemRenderEventArgs e)
            {
                if (e.Item.Size.Width < e.ToolStrip.Size.Width - 2)
                {
                    e.Item.AutoSize = false;
                    e.Item.Size = new Size(e.ToolStrip.Size.Width - 2, e.Item.Size.Height);
                }
                

                if (e.Item.Selected && e.Item.Enabled)
                {
                    using (SolidBrush b = new SolidBrush(e.Item.BackColor))
                    {
                        try
                        {
                            e.Graphics.FillRectangle(b, e.Item.ContentRectangle);
                        }
                        catch (ArgumentNullException)
                        { }
                        catch (System.Runtime.InteropServices.ExternalException)
                        { }
                    }
                }
            }

            protected override void OnRenderItemText(ToolStripItemTextRenderEventArgs e)
            {
                e.TextColor = Color.White;
                base.OnRenderItemText(e);
            }

            protected override void OnRenderSeparator(ToolStripSeparatorRenderEventArgs e)
            {
                base.OnRenderSeparator(e);

                backgroundRect.X = 2;
                backgroundRect.Y = e.Item.Height / 2;
                backgroundRect.Height = Line.Height;
                backgroundRect.Width = this.toolStrip.Width - 2;

                using (TextureBrush b = new TextureBrush(Line,
                    System.Drawing.Drawing2D.WrapMode.Tile))
                {
                    b.TranslateTransform(backgroundRect.X, backgroundRect.Y);
                    try
                    {
                        e.Graphics.FillRectangle(b, this.backgroundRect);
                    }
                    catch (ArgumentNullException)
                    { }
                    catch (System.Runtime.InteropServices.ExternalException)
                    { }
                }
            }
            #endregion Overrides

        }
        #endregion

    }
}
