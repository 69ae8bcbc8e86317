using System.Windows.Forms;
using System.ComponentModel;
namespace LandaNia
{
    partial class ArchiveFolderView
    {
        private IContainer components = null;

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
            this.DoubleBuffered = true;
            this.ResumeLayout(false);
        }
    }
}
