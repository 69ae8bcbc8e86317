/*
 * Flat-style button whose Selectable control style is turned off, so it cannot take input focus;
 * its border, hover and pressed colors come from system colors.
 */
using System.ComponentModel;
namespace LandaNia.Controls
{
    // ボタンにフォーカスしないようにしたボタンコントロール
    public class UnfocasubleButton : System.Windows.Forms.Button
    {
        private System.ComponentModel.IContainer components;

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

            this.SuspendLayout();
            this.UseVisualStyleBackColor = true;
            this.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.FlatAppearance.MouseOverBackColor = System.Drawing.SystemColors.MenuHighlight;
            this.FlatAppearance.MouseDownBackColor = System.Drawing.SystemColors.HotTrack;
            this.SetStyle(System.Windows.Forms.ControlStyles.Selectable, false);
            this.ResumeLayout(false);
        }

        public UnfocasubleButton()
            : base()
        {
            InitializeComponent();
        }
    }
}
