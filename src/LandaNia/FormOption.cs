/*
 * A dialog for choosing the paths of two external programs, one for playback and one for
 * transcoding. The constructor fills both text boxes from the caller's current values. Each browse
 * button opens a file picker seeded with its box's text, and the two read-only properties hand the
 * box contents back. OK and Cancel close the dialog through their DialogResult settings.
 */
using System;
using System.Windows.Forms;
using LandaNia.Properties;

namespace LandaNia
{
    /// <summary>
    /// 外部アプリケーション（プレビュー・トランスコード）のパスを設定するダイアログ
    /// </summary>
    public class FormOption : Form
    {
        /// <summary>
        /// The properties read the text boxes directly, so they return whatever was typed or
        /// picked, whether the dialog closed with OK or with Cancel.
        /// </summary>
        public string PlaybackAppPath
        {
            get { return _ui_playbackAppText.Text; }
        }

        public string TranscodeAppPath
        {
            get { return _ui_transcodeAppText.Text; }
        }

        public FormOption(string playbackApp, string transcodeApp)
        {
            InitializeComponent();

            Text = Resources.String_Option;
            _ui_externalAppGroup.Text = Resources.String_ExternalApplicationSettings;
            _ui_playbackAppLabel.Text = Resources.String_SelectPlaybackApplication;
            _ui_transcodeAppLabel.Text = Resources.String_SelectTranscodeApplication;
            _ui_okButton.Text = Resources.String_OkButtonText;
            _ui_cancelButton.Text = Resources.String_CancelButtonText;

            _ui_playbackAppText.Text = playbackApp;
            _ui_transcodeAppText.Text = transcodeApp;
        }

        // アプリケーションを選択してテキストボックスに設定する
        private void selectApplication(TextBox target, string title)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = title;
                // Seeding FileName with the current text lets the picker open on the existing
                // choice. An empty box gives an empty file name.
                dialog.FileName = target.Text;
                // A cancelled picker leaves the text box unchanged.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    target.Text = dialog.FileName;
                }
            }
        }

        /// <summary>
        /// Both handlers share selectApplication and differ only in the target box and the
        /// localised title.
        /// </summary>
        private void _ui_playbackAppButton_Click(object sender, EventArgs e)
        {
            selectApplication(_ui_playbackAppText, Resources.String_SelectPlaybackApplication);
        }

        private void _ui_transcodeAppButton_Click(object sender, EventArgs e)
        {
            selectApplication(_ui_transcodeAppText, Resources.String_SelectTranscodeApplication);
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
            _ui_externalAppGroup = new System.Windows.Forms.GroupBox();
            _ui_playbackAppLabel = new System.Windows.Forms.Label();
            _ui_playbackAppText = new System.Windows.Forms.TextBox();
            _ui_playbackAppButton = new System.Windows.Forms.Button();
            _ui_transcodeAppLabel = new System.Windows.Forms.Label();
            _ui_transcodeAppText = new System.Windows.Forms.TextBox();
            _ui_transcodeAppButton = new System.Windows.Forms.Button();
            _ui_okButton = new System.Windows.Forms.Button();
            _ui_cancelButton = new System.Windows.Forms.Button();
            _ui_externalAppGroup.SuspendLayout();
            SuspendLayout();
            // 
            // _ui_externalAppGroup
            // 
            _ui_externalAppGroup.Controls.Add(_ui_playbackAppLabel);
            _ui_externalAppGroup.Controls.Add(_ui_playbackAppText);
            _ui_externalAppGroup.Controls.Add(_ui_playbackAppButton);
            _ui_externalAppGroup.Controls.Add(_ui_transcodeAppLabel);
            _ui_externalAppGroup.Controls.Add(_ui_transcodeAppText);
            _ui_externalAppGroup.Controls.Add(_ui_transcodeAppButton);
            _ui_externalAppGroup.Location = new System.Drawing.Point(10, 10);
            _ui_externalAppGroup.Name = "_ui_externalAppGroup";
            _ui_externalAppGroup.Size = new System.Drawing.Size(454, 130);
            _ui_externalAppGroup.TabIndex = 0;
            _ui_externalAppGroup.TabStop = false;
            _ui_externalAppGroup.Text = "ExternalApplication";
            // 
            // _ui_playbackAppLabel
            // 
            _ui_playbackAppLabel.AutoSize = true;
            _ui_playbackAppLabel.Location = new System.Drawing.Point(10, 22);
            _ui_playbackAppLabel.Name = "_ui_playbackAppLabel";
            _ui_playbackAppLabel.TabIndex = 0;
            _ui_playbackAppLabel.Text = "PlaybackApp";
            // 
            // _ui_playbackAppText
            // 
            _ui_playbackAppText.Location = new System.Drawing.Point(10, 40);
            _ui_playbackAppText.Name = "_ui_playbackAppText";
            _ui_playbackAppText.Size = new System.Drawing.Size(396, 19);
            _ui_playbackAppText.TabIndex = 1;
            // 
            // _ui_playbackAppButton
            // 
            _ui_playbackAppButton.Location = new System.Drawing.Point(412, 38);
            _ui_playbackAppButton.Name = "_ui_playbackAppButton";
            _ui_playbackAppButton.Size = new System.Drawing.Size(32, 23);
            _ui_playbackAppButton.TabIndex = 2;
            _ui_playbackAppButton.Text = "...";
            _ui_playbackAppButton.UseVisualStyleBackColor = true;
            _ui_playbackAppButton.Click += _ui_playbackAppButton_Click;
            // 
            // _ui_transcodeAppLabel
            // 
            _ui_transcodeAppLabel.AutoSize = true;
            _ui_transcodeAppLabel.Location = new System.Drawing.Point(10, 72);
            _ui_transcodeAppLabel.Name = "_ui_transcodeAppLabel";
            _ui_transcodeAppLabel.TabIndex = 3;
            _ui_transcodeAppLabel.Text = "TranscodeApp";
            // 
            // _ui_transcodeAppText
            // 
            _ui_transcodeAppText.Location = new System.Drawing.Point(10, 90);
            _ui_transcodeAppText.Name = "_ui_transcodeAppText";
            _ui_transcodeAppText.Size = new System.Drawing.Size(396, 19);
            _ui_transcodeAppText.TabIndex = 4;
            // 
            // _ui_transcodeAppButton
            // 
            _ui_transcodeAppButton.Location = new System.Drawing.Point(412, 88);
            _ui_transcodeAppButton.Name = "_ui_transcodeAppButton";
            _ui_transcodeAppButton.Size = new System.Drawing.Size(32, 23);
            _ui_transcodeAppButton.TabIndex = 5;
            _ui_transcodeAppButton.Text = "...";
            _ui_transcodeAppButton.UseVisualStyleBackColor = true;
            _ui_transcodeAppButton.Click += _ui_transcodeAppButton_Click;
            // 
            // _ui_okButton
            // 
            _ui_okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            _ui_okButton.Location = new System.Drawing.Point(258, 150);
            _ui_okButton.Name = "_ui_okButton";
            _ui_okButton.Size = new System.Drawing.Size(100, 23);
            _ui_okButton.TabIndex = 1;
            _ui_okButton.Text = "OK";
            _ui_okButton.UseVisualStyleBackColor = true;
            // 
            // _ui_cancelButton
            // 
            _ui_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            _ui_cancelButton.Location = new System.Drawing.Point(364, 150);
            _ui_cancelButton.Name = "_ui_cancelButton";
            _ui_cancelButton.Size = new System.Drawing.Size(100, 23);
            _ui_cancelButton.TabIndex = 2;
            _ui_cancelButton.Text = "Cancel";
            _ui_cancelButton.UseVisualStyleBackColor = true;
            // 
            // FormOption
            // 
            AcceptButton = _ui_okButton;
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            CancelButton = _ui_cancelButton;
            ClientSize = new System.Drawing.Size(474, 184);
            Controls.Add(_ui_externalAppGroup);
            Controls.Add(_ui_okButton);
            Controls.Add(_ui_cancelButton);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "FormOption";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            Text = "Option";
            _ui_externalAppGroup.ResumeLayout(false);
            _ui_externalAppGroup.PerformLayout();
            ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox _ui_externalAppGroup;
        private System.Windows.Forms.Label _ui_playbackAppLabel;
        private System.Windows.Forms.TextBox _ui_playbackAppText;
        private System.Windows.Forms.Button _ui_playbackAppButton;
        private System.Windows.Forms.Label _ui_transcodeAppLabel;
        private System.Windows.Forms.TextBox _ui_transcodeAppText;
        private System.Windows.Forms.Button _ui_transcodeAppButton;
        private System.Windows.Forms.Button _ui_okButton;
        private System.Windows.Forms.Button _ui_cancelButton;
        #endregion
    }
}
