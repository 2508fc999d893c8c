using System;
using System.Windows.Forms;
using Framework.UIComponent;
using Framework.AppBar.Dialog.Resources;

namespace Framework.AppBar.Dialog
{
    public class AboutDialog : DialogTemplate
    {
        public AboutDialog()
        {
            InitializeComponent();

            // Set Copyright Text
            if (Common.SkinStyle == Common.SkinEnum.Commercial)
                copyrightLabel.ForeColor = copyrightLabel.Enabled ? Common.commercialEnabledTextColor : Common.commonDisabledTextColor;
            else
                copyrightLabel.ForeColor = copyrightLabel.Enabled ? Common.consumerEnabledTextColor : Common.commonDisabledTextColor;

            //Set Extended Button Text
            LeftButtonVisible = false;
            // These settings only hold because they come after InitializeComponent, which sets
            // LeftButtonVisible and ExtendedButtonVisible to true.
            ExtendedButtonVisible = false;
            RightButtonText = AboutDialogStrings.OK;
            copyrightLabel.Text = AboutDialogStrings.Copyright;

            // OK sets no DialogResult; it only clears the running flag and disposes the form.
            OnRightButtonClick += new EventHandler(AboutDialog_OnRightButtonClick);

            // Application.ProductVersion is a string, so the string overload pads its third part.
            AddItem("Alririo Empowering Technology Framework", Application.ProductVersion);

            //Resolution ratio 125% width and height should resizes
            int dpi = (int)this.CurrentAutoScaleDimensions.ToPointF().X;
            // Because AutoScaleMode is Dpi, CurrentAutoScaleDimensions holds the current DPI, so
            // 120 means 125% of 96. Any other value keeps the widths from the resources.
            if (dpi == 120)
            {
                listView.Columns[0].Width = 323;
                listView.Columns[1].Width = 180;
            }
        }

        /// <summary>
        /// Shows Major.Minor.Revision and skips Build; {2:0000} pads Revision to four digits, so
        /// new Version(1, 2, 3, 45) appears as "1.2.0045".
        /// </summary>
        public void AddItem(string software, Version version)
        {
            Framework.UIComponent.ListViewItem item = new Framework.UIComponent.ListViewItem(software);
            string data = string.Format("{0:0}.{1:0}.{2:0000}", version.Major, version.Minor, version.Revision);
            item.SubItems.Add(data);
            listView.Items.Add(item);
        }

        public void AddItem(string software, string version)
        {
            char[] separator = new char[] { '.' };
            Framework.UIComponent.ListViewItem item = new Framework.UIComponent.ListViewItem(software);
            string[] arrayData = version.Split(separator);

            if (arrayData.Length > 2)
            {
                // missingDigits is zero or negative when the part already has four or more
                // characters, and then the loop adds nothing.
                int missingDigits = 4 - arrayData[2].ToCharArray().Length;
                for (int i = 0; i < missingDigits; i++)
                    arrayData[2] = "0" + arrayData[2];
                version = arrayData[0] + '.' + arrayData[1] + '.' + arrayData[2];
            }
            item.SubItems.Add(version);
            listView.Items.Add(item);
        }

        #region Event method

        /// <summary>
        /// Static, so it is shared by every instance and readable without one: true from Load until
        /// the form is closed or OK is clicked.
        /// </summary>
        public static bool isAboutDialogRunning = false; //dll内部判断AboutDialog是否弹出

        /// <summary>
        /// 点击了关闭的事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void AboutDialog_OnRightButtonClick(object sender, EventArgs e)
        {
            isAboutDialogRunning = false;
            this.Dispose();
        }

        private void AboutDialog_Load(object sender, EventArgs e)
        {
            listView.Scrollable = false;
            isAboutDialogRunning = true;
        }

        private void AboutDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            isAboutDialogRunning = false;
            this.Dispose();
        }

        #endregion

        #region About Dialog auto generate code
        /// <summary>
        /// 清理任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置受控資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// 此為標準之 Windows 設計工具的支援功能 - 不要使用程式碼編輯器
        /// 來修改這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutDialog));
            this.copyrightLabel = new Framework.UIComponent.Label();
            this.listView = new Framework.UIComponent.ListView();
            this.softwareColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.versionColumnHeader = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // copyrightLabel
            // 
            this.copyrightLabel.BackColor = System.Drawing.Color.FromArgb(246, 246, 246);
            this.copyrightLabel.DrawLine = false;
            this.copyrightLabel.EllipsisWord = false;
            this.copyrightLabel.EnabledTextColor = System.Drawing.Color.FromArgb(2,41, 68);
            resources.ApplyResources(this.copyrightLabel, "copyrightLabel");
            this.copyrightLabel.ForeColor = System.Drawing.Color.FromArgb(2, 41, 68);
            this.copyrightLabel.Image = null;
            this.copyrightLabel.ImageCount = -1;
            this.copyrightLabel.Name = "copyrightLabel";
            this.copyrightLabel.SecondImage = null;
            this.copyrightLabel.SetTransparency = false;
            this.copyrightLabel.Sizable = false;
            this.copyrightLabel.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.BOTHCENTER;
            this.copyrightLabel.ThirdImage = null;
            // 
            // listView
            // 
            this.listView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.softwareColumnHeader,
            this.versionColumnHeader});
            this.listView.ColumnSplitter = true;
            this.listView.CustomBackgroundColor1 = System.Drawing.Color.FromArgb(230, 230, 230);
            this.listView.CustomBackgroundColor2 = System.Drawing.Color.FromArgb(246, 246, 246);
            resources.ApplyResources(this.listView, "listView");
            this.listView.FullRowSelect = true;
            this.listView.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listView.IsCustomBackground = true;
            this.listView.Name = "listView";
            this.listView.UseCompatibleStateImageBehavior = false;
            this.listView.View = System.Windows.Forms.View.Details;
            // 
            // softwareColumnHeader
            // 
            this.softwareColumnHeader.Text = AboutDialogStrings.Software;
            resources.ApplyResources(this.softwareColumnHeader, "softwareColumnHeader");
            // 
            // versionColumnHeader
            // 
            this.versionColumnHeader.Text = AboutDialogStrings.Version;
            resources.ApplyResources(this.versionColumnHeader, "versionColumnHeader");
            // 
            // AboutDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.listView);
            this.Controls.Add(this.copyrightLabel);
            this.ExtendedButtonVisible = true;
            this.LeftButtonVisible = true;
            this.MinimizeBox = false;
            this.Name = "AboutDialog";
            this.RightButtonVisible = true;
            this.Load += new System.EventHandler(this.AboutDialog_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.AboutDialog_FormClosed);
            this.Controls.SetChildIndex(this.copyrightLabel, 0);
            this.Controls.SetChildIndex(this.listView, 0);
            this.ResumeLayout(false);

        }

        private Framework.UIComponent.Label copyrightLabel;
        private System.ComponentModel.IContainer components = null;
        private Framework.UIComponent.ListView listView;
        private System.Windows.Forms.ColumnHeader softwareColumnHeader;
        private System.Windows.Forms.ColumnHeader versionColumnHeader;
        #endregion
    }
}
