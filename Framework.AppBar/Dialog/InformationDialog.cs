/*
 * Shows a message box with a title, a message, one of four icons and one of four button sets, and
 * leaves the user's choice in DialogResult. The constructor fills in the text, then SetImage picks
 * the icon and SetButton labels the buttons and subscribes click handlers only for the visible
 * ones. Each handler decides the result by comparing the clicked button's current text with the
 * localized strings that SetButton assigned, then disposes the form. The extended button means
 * Yes, the left button means No, Retry or OK, and the right button means Cancel or OK.
 */
using System;
using System.Windows.Forms;

using Framework.AppBar.Dialog.Resources;

namespace Framework.AppBar.Dialog
{
    public class InformationDialog : UIComponent.DialogTemplate
    {
        public InformationDialog(string title, string msg, ImageEnum icon, ButtonEnum buttons)
        {
            // Must come before the assignments below, because it creates infoLabel and pictureBox
            // and sets Text to the designer value "InformationDialog", which would overwrite the
            // title.
            InitializeComponent();
            this.Text = title;
            infoLabel.Text = msg;
            SetImage(icon);
            SetButton(buttons);
        }

        /// <summary>
        /// 顯示圖示
        /// </summary>
        /// <param name="icon"></param>
        private void SetImage(ImageEnum icon)
        {
            // An icon value not listed here leaves the picture box empty.
            switch (icon)
            {
                case ImageEnum.ERROR:
                    pictureBox.Image = DialogRes.Error;
                    break;
                case ImageEnum.HELP:
                    pictureBox.Image = DialogRes.Help;
                    break;
                case ImageEnum.INFO:
                    pictureBox.Image = DialogRes.Info;
                    break;
                case ImageEnum.WARNING:
                    pictureBox.Image = DialogRes.Warning;
                    break;
            }
        }

        /// <summary>
        /// 顯示按鈕
        /// </summary>
        /// <param name="buttons"></param>
        private void SetButton(ButtonEnum buttons)
        {
            // YesNoCancel keeps all three buttons visible from InitializeComponent; the other
            // cases hide the buttons they do not use. Any other value keeps the designer labels
            // "No" and "Cancel" and subscribes no handler, so those clicks set no result here.
            switch (buttons)
            {
                case ButtonEnum.YesNoCancel:
                    ExtendedButtonText = InformationDialogStrings.Yes;
                    LeftButtonText = InformationDialogStrings.No;
                    RightButtonText = InformationDialogStrings.Cancel;
                    OnExtendedButtonClick += new EventHandler(InformationDialog_OnExtendedButtonClick);
                    OnLeftButtonClick += new EventHandler(InformationDialog_OnLeftButtonClick);
                    OnRightButtonClick += new EventHandler(InformationDialog_OnRightButtonClick);
                    break;
                case ButtonEnum.RetryCancel:
                    ExtendedButtonVisible = false;
                    LeftButtonText = InformationDialogStrings.Retry;
                    RightButtonText = InformationDialogStrings.Cancel;
                    OnLeftButtonClick += new EventHandler(InformationDialog_OnLeftButtonClick);
                    OnRightButtonClick += new EventHandler(InformationDialog_OnRightButtonClick);
                    break;
                case ButtonEnum.OKCancel:
                    ExtendedButtonVisible = false;
                    LeftButtonText = InformationDialogStrings.OK;
                    RightButtonText = InformationDialogStrings.Cancel;
                    OnLeftButtonClick += new EventHandler(InformationDialog_OnLeftButtonClick);
                    OnRightButtonClick += new EventHandler(InformationDialog_OnRightButtonClick);
                    break;
                case ButtonEnum.OK:
                    ExtendedButtonVisible = false;
                    LeftButtonVisible = false;
                    RightButtonText = InformationDialogStrings.OK;
                    OnRightButtonClick += new EventHandler(InformationDialog_OnRightButtonClick);
                    break;
                default:
                    break;
            }
        }

        #region 事件

        private void InformationDialog_OnRightButtonClick(object sender, EventArgs e)
        {
            // The result follows the label: in OK mode the right button reads OK, so the result is
            // OK; in every other mode it reads Cancel, so the result is Cancel. Text matching
            // neither leaves DialogResult unchanged.
            if (this.RightButtonText.Equals(InformationDialogStrings.OK))
            {
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
            }
            else
            {
                if (this.RightButtonText.Equals(InformationDialogStrings.Cancel))
                {
                    this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                }
            }
            this.Dispose();
        }

        private void InformationDialog_OnLeftButtonClick(object sender, EventArgs e)
        {
            // The label comes from the mode: YesNoCancel gives No, RetryCancel gives Retry and
            // OKCancel gives OK. Each label maps to the DialogResult of the same name.
            if (this.LeftButtonText.Equals(InformationDialogStrings.No))
            {
                this.DialogResult = System.Windows.Forms.DialogResult.No;
            }
            else
            {
                if (this.LeftButtonText.Equals(InformationDialogStrings.Retry))
                {
                    this.DialogResult = System.Windows.Forms.DialogResult.Retry;
                }
                else
                {
                    if (this.LeftButtonText.Equals(InformationDialogStrings.OK))
                    {
                        this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    }
                }
            }
            this.Dispose();
        }

        private void InformationDialog_OnExtendedButtonClick(object sender, EventArgs e)
        {
            // Only the YesNoCancel case subscribes this handler, so no text check is needed and
            // the result is always Yes.
            this.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.Dispose();
        }

        #endregion

        #region 程序自動生成的代碼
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InformationDialog));
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.infoLabel = new Framework.UIComponent.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // pictureBox
            // 
            this.pictureBox.Location = new System.Drawing.Point(29, 39);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(56, 56);
            this.pictureBox.TabIndex = 2;
            this.pictureBox.TabStop = false;
            // 
            // infoLabel
            // 
            this.infoLabel.BackColor = System.Drawing.Color.FromArgb(246, 246, 246);
            this.infoLabel.DrawLine = false;
            this.infoLabel.EllipsisWord = false;
            this.infoLabel.EnabledTextColor = System.Drawing.Color.FromArgb(2, 41, 68);
            this.infoLabel.Font = new System.Drawing.Font("Segoe UI", 9F);
            this.infoLabel.ForeColor = System.Drawing.Color.FromArgb(2, 41, 68);
            this.infoLabel.Image = null;
            this.infoLabel.ImageCount = -1;
            this.infoLabel.Location = new System.Drawing.Point(101, 53);
            this.infoLabel.Name = "infoLabel";
            this.infoLabel.SecondImage = null;
            this.infoLabel.SetTransparency = false;
            this.infoLabel.Sizable = false;
            this.infoLabel.Size = new System.Drawing.Size(316, 75);
            this.infoLabel.TabIndex = 3;
            this.infoLabel.Text = "info";
            this.infoLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.infoLabel.TextAlignmentLevel = Framework.UIComponent.Label.AlignmentLevel.VCENTER;
            this.infoLabel.ThirdImage = null;
            // 
            // InformationDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(444, 194);
            this.Controls.Add(this.pictureBox);
            this.Controls.Add(this.infoLabel);
            this.ExtendedButtonVisible = true;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.LeftButtonText = "No";
            this.LeftButtonVisible = true;
            this.Name = "InformationDialog";
            this.RightButtonText = "Cancel";
            this.RightButtonVisible = true;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "InformationDialog";
            this.Controls.SetChildIndex(this.infoLabel, 0);
            this.Controls.SetChildIndex(this.pictureBox, 0);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Holds the icon chosen by SetImage, while infoLabel shows the message passed to the
        /// constructor.
        /// </summary>
        private PictureBox pictureBox;
        private Framework.UIComponent.Label infoLabel;
        private System.ComponentModel.IContainer components = null;
        #endregion
    }
}
