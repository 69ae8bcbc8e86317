/*
 * Opens the main window on reset settings and checks the first-boot flag, the program paths filled
 * from the ProgramFiles folder set by Ui.OpenMain, the card button caption, and the About dialog's
 * caption and version line. Closing the window must persist IsFirstBoot as false.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using LandaNia.Properties;
using Xunit;

namespace LandaNia.Tests
{
    public class StartupTests
    {
        [Fact]
        public void MainWindowOpensClosesSavingSettingsAndShowsAbout()
        {
            Ui.Run(() =>
            {
                var form = Ui.OpenMain();
                Assert.True(Settings.Default.IsFirstBoot);
                // Load filled the external programs from ProgramFiles
                Assert.EndsWith("AvcHDPrvW.exe", Settings.Default.PlaybackApp);
                Assert.EndsWith("AvcHD2HQV.exe", Settings.Default.TranscodeApp);
                Assert.Equal("Clip A", Ui.Get<Button>(form, "_ui_clipAButton").Text);

                string about = null;
                using (new DialogWatcher(form, dialog =>
                {
                    // The captured text is the dialog caption followed by each direct child
                    // control's text, joined with a vertical bar.
                    about = dialog.Text + "|" + string.Join("|", AllTexts(dialog));
                    dialog.Close();
                }))
                {
                    Ui.Get<ToolStripMenuItem>(form, "AboutToolStripMenuItem").PerformClick();
                }
                Assert.StartsWith(Resources.String_About + "|", about);
                Assert.Contains(Resources.String_Version + " " + typeof(FormMain).Assembly.GetName().Version, about);

                Ui.Close(form);
                // Reload reads the stored value, so the assertion below shows that closing saved
                // the cleared flag.
                Settings.Default.Reload();
                Assert.False(Settings.Default.IsFirstBoot);
            });
        }

        /// <summary>
        /// Collects only direct children; text in nested containers is not included.
        /// </summary>
        static string[] AllTexts(Control parent)
        {
            var texts = new System.Collections.Generic.List<string>();
            foreach (Control child in parent.Controls)
            {
                texts.Add(child.Text);
            }
            return texts.ToArray();
        }
    }
}
