/*
 * A fixed-size About dialog whose designer layout is filled in at construction with the localised
 * title and button text, the application icon, the product name and the assembly version.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using LandaNia.Properties;

namespace LandaNia
{
    /// <summary>
    /// バージョン情報を表示するダイアログ
    /// </summary>
    public class FormAboutBox : Form
    {
        public FormAboutBox()
        {
            InitializeComponent();

            // These assignments run after InitializeComponent, so they replace the designer's
            // placeholder texts.
            Text = Resources.String_About;
            // The Zoom size mode scales this image to fit the 128 by 128 picture box.
            _ui_iconPicture.Image = Resources.AppIcon128;
            _ui_productNameLabel.Text = Application.ProductName;
            // The version is the executing assembly's own version number, prefixed with the
            // localised label.
            _ui_versionLabel.Text = string.Format("{0} {1}", Resources.String_Version,
                Assembly.GetExecutingAssembly().GetName().Version);
            _ui_okButton.Text = Resources.String_OkButtonText;
        }

        #region 自動生成されたコード
        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合は true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            _ui_iconPicture = new System.Windows.Forms.PictureBox();
            _ui_productNameLabel = new System.Windows.Forms.Label();
            _ui_versionLabel = new System.Windows.Forms.Label();
            _ui_okButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(_ui_iconPicture)).BeginInit();
            SuspendLayout();
            // 
            // _ui_iconPicture
            // 
            _ui_iconPicture.Location = new System.Drawing.Point(12, 12);
            _ui_iconPicture.Name = "_ui_iconPicture";
            _ui_iconPicture.Size = new System.Drawing.Size(128, 128);
            _ui_iconPicture.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            _ui_iconPicture.TabIndex = 0;
            _ui_iconPicture.TabStop = false;
            // 
            // _ui_productNameLabel
            // 
            _ui_productNameLabel.AutoEllipsis = true;
            _ui_productNameLabel.Location = new System.Drawing.Point(156, 24);
            _ui_productNameLabel.Name = "_ui_productNameLabel";
            _ui_productNameLabel.Size = new System.Drawing.Size(230, 20);
            _ui_productNameLabel.TabIndex = 1;
            _ui_productNameLabel.Text = "ProductName";
            // 
            // _ui_versionLabel
            // 
            _ui_versionLabel.AutoEllipsis = true;
            _ui_versionLabel.Location = new System.Drawing.Point(156, 52);
            _ui_versionLabel.Name = "_ui_versionLabel";
            _ui_versionLabel.Size = new System.Drawing.Size(230, 20);
            _ui_versionLabel.TabIndex = 2;
            _ui_versionLabel.Text = "Version";
            // 
            // _ui_okButton
            // 
            _ui_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            _ui_okButton.Location = new System.Drawing.Point(286, 117);
            _ui_okButton.Name = "_ui_okButton";
            _ui_okButton.Size = new System.Drawing.Size(100, 23);
            _ui_okButton.TabIndex = 3;
            _ui_okButton.Text = "OK";
            _ui_okButton.UseVisualStyleBackColor = true;
            // 
            // FormAboutBox
            // 
            AcceptButton = _ui_okButton;
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            ClientSize = new System.Drawing.Size(398, 152);
            Controls.Add(_ui_iconPicture);
            Controls.Add(_ui_productNameLabel);
            Controls.Add(_ui_versionLabel);
            Controls.Add(_ui_okButton);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormAboutBox";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "About";
            ((System.ComponentModel.ISupportInitialize)(_ui_iconPicture)).EndInit();
            ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.PictureBox _ui_iconPicture;
        private System.Windows.Forms.Label _ui_productNameLabel;
        private System.Windows.Forms.Label _ui_versionLabel;
        private System.Windows.Forms.Button _ui_okButton;
        #endregion
    }
}
