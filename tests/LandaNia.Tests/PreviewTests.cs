/*
 * Checks that preview and export start the external playback and transcode programs with the
 * expected arguments, that a missing playback program starts nothing and shows an error, and that
 * the option dialog saves both program paths on OK and keeps them on Cancel. StubArguments waits
 * for a file named after the program, with an .args extension, in the folder named by
 * STUB_ARGS_DIR.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LandaNia.Properties;
using Xunit;

namespace LandaNia.Tests
{
    public class PreviewTests
    {
        /// <summary>
        /// The arguments the stand-in recorded, its track paths made full as the test writes them.
        /// </summary>
        static string[] StubArguments(string folder, string stub)
        {
            var file = Path.Combine(folder, stub + ".args");
            Ui.PumpUntil(() => File.Exists(file) && File.ReadAllText(file).EndsWith(".MP4\n"));
            return File.ReadAllLines(file).Select(a => a.EndsWith(".MP4") && a.Contains("/") ? Path.GetFullPath(a) : a).ToArray();
        }

        [Fact]
        public void PreviewOfAClipAndExportOfASplitChainStartTheExternalPrograms()
        {
            var cards = Cards.Create(Repo.NewTempFolder(), SourceClipTests.Clips);
            var stubOutput = Repo.NewTempFolder();
            // The variable is set in this process, so programs started from it inherit the folder.
            Environment.SetEnvironmentVariable("STUB_ARGS_DIR", stubOutput);
            Ui.Run(() =>
            {
                var form = Ui.OpenMain();
                var source = SourceClipTests.ListCards(form, cards);

                Ui.Select(source, 0);
                // The double-click handler is called directly, with the source list as the sender.
                Ui.Call(form, "imageBrowserView_DoubleClick", source, EventArgs.Empty);
                // The expected arguments are -V and -J, then clip 12's four track paths in A to D
                // order, then the output name 01Q_0012.MP4.
                var expected = new[] { "-V", "-J" }.Concat(cards.Select(c => Cards.TrackFile(c, 12))).Concat(new[] { "01Q_0012.MP4" });
                Assert.Equal(expected, StubArguments(stubOutput, "AvcHDPrvW"));

                // the second segment selected: its whole chain 13+14 goes out, one -Z group a track
                Ui.Select(source, 2);
                Ui.Get<ToolStripMenuItem>(form, "ExportToolStripMenuItem").PerformClick();
                // For track index t equal to 2, for example, the group is -Z2, the C files for 13
                // and 14, then 01C_0013+0014.MP4.
                expected = new[] { "-V", "-J" }
                    .Concat(cards.SelectMany((c, t) => new[] { "-Z2", Cards.TrackFile(c, 13), Cards.TrackFile(c, 14), "01" + "ABCD"[t] + "_0013+0014.MP4" }))
                    .Concat(new[] { "01Q_0013+0014.MP4" });
                Assert.Equal(expected, StubArguments(stubOutput, "AvcHD2HQV"));
                Ui.Close(form);
            });
        }

        [Fact]
        public void MissingPreviewProgramStartsNothingAndSaysSo()
        {
            var cards = Cards.Create(Repo.NewTempFolder(), SourceClipTests.Clips);
            var stubOutput = Repo.NewTempFolder();
            Environment.SetEnvironmentVariable("STUB_ARGS_DIR", stubOutput);
            Ui.Run(() =>
            {
                var form = Ui.OpenMain();
                var source = SourceClipTests.ListCards(form, cards);
                // This is set after OpenMain, which resets the settings, and it names a file that
                // does not exist in the empty output folder.
                Settings.Default.PlaybackApp = Path.Combine(stubOutput, "AvcHDPrvW.exe");

                Ui.Select(source, 1);
                using (var watcher = new DialogWatcher(form))
                {
                    Ui.Get<ToolStripMenuItem>(form, "PreviewToolStripMenuItem").PerformClick();
                    Ui.PumpUntil(() => watcher.Seen.Count == 1);
                    Assert.Contains(Resources.String_Error_MissingPreviewApp, watcher.Seen[0]);
                }
                // No arguments file was written, which shows that no program was started.
                Assert.Empty(Directory.GetFiles(stubOutput));
                Ui.Close(form);
            });
        }

        [Fact]
        public void OptionOkSavesBothPathsAndCancelKeepsThem()
        {
            Ui.Run(() =>
            {
                var form = Ui.OpenMain();
                var option = Ui.Get<ToolStripMenuItem>(form, "OptionToolStripMenuItem");
                // Builds a dialog action that fills both path boxes with values tagged by the
                // button's name, then clicks that button.
                Func<string, Action<Form>> choose = button => dialog =>
                {
                    Ui.Get<TextBox>(dialog, "_ui_playbackAppText").Text = "/opt/play-" + button;
                    Ui.Get<TextBox>(dialog, "_ui_transcodeAppText").Text = "/opt/transcode-" + button;
                    Ui.Get<Button>(dialog, button).PerformClick();
                };

                using (new DialogWatcher(form, choose("_ui_okButton")))
                {
                    option.PerformClick();
                }
                // Reload proves that OK saved the values to the settings store.
                Settings.Default.Reload();
                Assert.Equal("/opt/play-_ui_okButton", Settings.Default.PlaybackApp);
                Assert.Equal("/opt/transcode-_ui_okButton", Settings.Default.TranscodeApp);

                using (new DialogWatcher(form, choose("_ui_cancelButton")))
                {
                    option.PerformClick();
                }
                // After Cancel the values still match the earlier OK, checked without a reload.
                Assert.Equal("/opt/play-_ui_okButton", Settings.Default.PlaybackApp);
                Assert.Equal("/opt/transcode-_ui_okButton", Settings.Default.TranscodeApp);
                Ui.Close(form);
            });
        }
    }
}
