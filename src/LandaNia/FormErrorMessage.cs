/*
 * A resizable dialog that shows a one-line message above a read-only, scrollable text box of
 * details. Its title is the product name and its OK button text is localised.
 */
using System;
using System.Windows.Forms;
using LandaNia.Properties;

namespace LandaNia
{
    /// <summary>
    /// エラーの内容（対象ファイルの一覧など）を表示するダイアログ
    /// </summary>
    public class FormErrorMessage : Form
    {
        public FormErrorMessage(string message, string details)
        {
            InitializeComponent();

            Text = Application.ProductName;
            _ui_messageLabel.Text = message;
            // The details box has word wrap off and scroll bars on both axes, so each line of the
            // details text, such as a file path, stays on one row.
            _ui_detailsText.Text = details;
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
            _ui_messageLabel = new System.Windows.Forms.Label();
            _ui_detailsText = new System.Windows.Forms.TextBox();
            _ui_okButton = new System.Windows.Forms.Button();
            SuspendLayout();
            // 
            // _ui_messageLabel
            // 
            _ui_messageLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            _ui_messageLabel.AutoEllipsis = true;
            _ui_messageLabel.Location = new System.Drawing.Point(10, 12);
            _ui_messageLabel.Name = "_ui_messageLabel";
            _ui_messageLabel.Size = new System.Drawing.Size(434, 20);
            _ui_messageLabel.TabIndex = 0;
            _ui_messageLabel.Text = "Message";
            // 
            // _ui_detailsText
            // 
            _ui_detailsText.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            _ui_detailsText.Location = new System.Drawing.Point(10, 38);
            _ui_detailsText.Multiline = true;
            _ui_detailsText.Name = "_ui_detailsText";
            _ui_detailsText.ReadOnly = true;
            _ui_detailsText.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            _ui_detailsText.Size = new System.Drawing.Size(434, 160);
            _ui_detailsText.TabIndex = 1;
            _ui_detailsText.WordWrap = false;
            // 
            // _ui_okButton
            // 
            _ui_okButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            _ui_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            _ui_okButton.Location = new System.Drawing.Point(344, 208);
            _ui_okButton.Name = "_ui_okButton";
            _ui_okButton.Size = new System.Drawing.Size(100, 23);
            _ui_okButton.TabIndex = 2;
            _ui_okButton.Text = "OK";
            _ui_okButton.UseVisualStyleBackColor = true;
            // 
            // FormErrorMessage
            // 
            AcceptButton = _ui_okButton;
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            ClientSize = new System.Drawing.Size(454, 241);
            Controls.Add(_ui_messageLabel);
            Controls.Add(_ui_detailsText);
            Controls.Add(_ui_okButton);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormErrorMessage";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "ErrorMessage";
            ResumeLayout(false);
            PerformLayout();
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label _ui_messageLabel;
        private System.Windows.Forms.TextBox _ui_detailsText;
        private System.Windows.Forms.Button _ui_okButton;
        #endregion
    }
}
