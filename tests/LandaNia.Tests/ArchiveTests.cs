/*
 * Drives the archive side of the main window through its private handlers. The tests check that
 * archive folders persist in settings, that dragged or pasted clips are copied into per-clip
 * folders with a meta file and are listed back with their chain links, and that a failing clip is
 * reported without stopping the others. Each test builds four card folders and a fresh archive
 * folder in the temp directory, then runs on the shared UI thread through Ui.Run. Because the copy
 * completes asynchronously, results are awaited with Ui.PumpUntil.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LandaNia.Operations;
using LandaNia.Properties;
using Xunit;

namespace LandaNia.Tests
{
    public class ArchiveTests
    {
        [Fact]
        public void ArchiveFoldersAreAddedReorderedRemovedAndComeBackAtTheNextStart()
        {
            // Three separate temp folders, so every node name, which is the full folder path, is
            // distinct.
            var folders = Enumerable.Range(0, 3).Select(i => Repo.NewTempFolder()).ToArray();
            Ui.Run(() =>
            {
                var form = Ui.OpenMain();
                var view = Ui.Get<ArchiveFolderView>(form, "_ui_archiveFolderView");
                view.AddFolder(folders[0]);
                view.AddFolder(folders[1]);
                // a folder dropped on the tree
                var drop = new DragEventArgs(new DataObject(DataFormats.FileDrop, new[] { folders[2] }), 0, 0, 0, DragDropEffects.All, DragDropEffects.None);
                // Enter runs before Drop, in the same order the framework raises them for a real
                // drop.
                Ui.Call(view, "OnDragEnter", drop);
                Ui.Call(view, "OnDragDrop", drop);
                // Nodes are expected in the order the folders were added, each named by its path.
                Assert.Equal(folders, view.Nodes.Cast<TreeNode>().Select(n => n.Name));

                view.SelectedNode = view.Nodes[2];
                // Moving the last folder up gives the order 0, 2, 1, and the selection must follow
                // the moved folder.
                Ui.Call(form, "_ui_upButton_Click", null, EventArgs.Empty);
                Assert.Equal(folders[2], view.SelectedFolder);
                view.SelectedNode = view.Nodes[0];
                // Folder 0 is already at the top, so Up leaves the order 0, 2, 1, and Minus then
                // removes it, leaving 2, 1.
                Ui.Call(form, "_ui_upButton_Click", null, EventArgs.Empty);
                Ui.Call(form, "_ui_minusButton_Click", null, EventArgs.Empty);
                Ui.Close(form);

                // Reload rereads the saved settings, so a fresh view proves the list was persisted
                // when the form closed and was not only held in memory.
                Settings.Default.Reload();
                var next = new ArchiveFolderView();
                Assert.Equal(new[] { folders[2], folders[1] }, next.Nodes.Cast<TreeNode>().Select(n => n.Name));
                Assert.Equal(folders[2], next.SelectedFolder);
            });
        }

        /// <summary>
        /// Fills all four card buttons, waiting until the source list is complete, then adds the
        /// archive folder. The form comes back through out because the tests call its handlers
        /// directly.
        /// </summary>
        static ImageBrowserView OpenWithArchive(out FormMain form, string[] cards, string archive)
        {
            form = Ui.OpenMain();
            SourceClipTests.ListCards(form, cards);
            Ui.Get<ArchiveFolderView>(form, "_ui_archiveFolderView").AddFolder(archive);
            return Ui.Get<ImageBrowserView>(form, "_ui_archiveView");
        }

        static void Drag(FormMain form, ImageBrowserView archiveView, List<ImageItem.ImageItem> items)
        {
            // The items travel under the list's own clipboard format, which is the only data the
            // archive view is expected to accept here.
            var drag = new DragEventArgs(new DataObject(ImageBrowserView.DALVITRO4KImageItem, items), 0, 0, 0, DragDropEffects.Copy, DragDropEffects.None);
            Ui.Call(archiveView, "OnDragEnter", drag);
            // OnDragEnter must set Copy; the test stops here if it does not.
            Assert.Equal(DragDropEffects.Copy, drag.Effect);
            // The form's DragDrop handler is called directly, with the archive view as the sender.
            Ui.Call(form, "_ui_archiveView_DragDrop", archiveView, drag);
        }

        [Fact]
        public void DraggedClipsAreCopiedWithMetaFilesAndListedBackLinked()
        {
            var cards = Cards.Create(Repo.NewTempFolder(), SourceClipTests.Clips);
            var archive = Repo.NewTempFolder();
            Ui.Run(() =>
            {
                FormMain form;
                var archiveView = OpenWithArchive(out form, cards, archive);
                var source = Ui.Get<ImageBrowserView>(form, "_ui_sourceView");
                // the single clip 12, and the second segment of 13+14, which widens to its chain
                var items = Ui.Select(source, 0, 2);
                Assert.Equal(new[] { "01A_0012", "01A_0013", "01A_0014" }, items.Select(i => i.Text));

                // With no action given, the watcher closes any dialog that opens and records it,
                // so an empty Seen list shows that no error appeared.
                using (var watcher = new DialogWatcher(form))
                {
                    Drag(form, archiveView, items);
                    // The copy runs in the background, so messages are pumped until all three
                    // clips are listed.
                    Ui.PumpUntil(() => archiveView.Items.Count == 3);
                    Assert.Empty(watcher.Seen);
                }

                // A single clip gets one folder at the archive root. A chain gets a folder named
                // after its first segment, and inside it one subfolder per segment named after
                // that segment's A track.
                var single = Path.Combine(archive, ImageItem.ImageItemHelper.GetArchiveFolderName(items[0].FileURLs[0]));
                var chain = Path.Combine(archive, ImageItem.ImageItemHelper.GetArchiveFolderName(items[1].FileURLs[0]));
                var segment = Path.Combine(chain, ImageItem.ImageItemHelper.GetArchiveFolderName(items[2].FileURLs[0]));
                // The expected contents are the four track files plus the meta file. The names are
                // sorted ordinally so the comparison depends on neither the culture nor the order
                // in which the file system lists them.
                Assert.Equal(new[] { "01A_0012.MP4", "01B_0012.MP4", "01C_0012.MP4", "01D_0012.MP4", Resources.String_MetaFileName },
                    Directory.GetFiles(single).Select(Path.GetFileName).OrderBy(n => n, StringComparer.Ordinal));
                // One subfolder each for segments 13 and 14.
                Assert.Equal(2, Directory.GetDirectories(chain).Length);
                // Track D of segment 14 must be a byte-for-byte copy of the card file.
                Assert.Equal(File.ReadAllBytes(items[2].FileURLs[3]), File.ReadAllBytes(Path.Combine(segment, "01D_0014.MP4")));
                var meta = File.ReadAllText(Path.Combine(segment, Resources.String_MetaFileName));
                Assert.Contains("01A_0014", meta);
                Assert.Contains("01C_0014.MP4", meta);

                var listed = archiveView.Items.Cast<ImageItem.ImageItem>().ToList();
                Assert.Equal(items.Select(i => i.Text), listed.Select(i => i.Text));
                // Listed items point at the archive copies, not the cards; index 1 of FileURLs is
                // the B track.
                Assert.Equal(Path.Combine(segment, "01B_0014.MP4"), listed[2].FileURLs[1]);
                Assert.Null(listed[0].NextImageItem);
                // The chain links are rebuilt from the copied files, so 13 links to 14 and back.
                Assert.Same(listed[2], listed[1].NextImageItem);
                Assert.Same(listed[1], listed[2].PreviousImageItem);
                // The thumbnail is read from the copied file and keeps the 16 by 9 size it was
                // written with.
                Assert.Equal(Cards.ThumbSize, listed[2].ThumbnailImage.Size);
                Ui.Close(form);
            });
        }

        [Fact]
        public void CopyThenPasteArchivesTheSelectedClips()
        {
            var cards = Cards.Create(Repo.NewTempFolder(), SourceClipTests.Clips);
            var archive = Repo.NewTempFolder();
            Ui.Run(() =>
            {
                FormMain form;
                var archiveView = OpenWithArchive(out form, cards, archive);
                var source = Ui.Get<ImageBrowserView>(form, "_ui_sourceView");
                // Index 1 is clip 13, which widens to its chain 13+14, and index 3 is the single
                // clip 15, so three clips are pasted.
                Ui.Select(source, 1, 3);
                Ui.Get<ToolStripMenuItem>(form, "CopyToolStripMenuItem").PerformClick();
                // Focus moves to the archive list before Paste, as it would when the user clicks
                // there.
                archiveView.Focus();
                Ui.Get<ToolStripMenuItem>(form, "PasteToolStripMenuItem").PerformClick();
                Ui.PumpUntil(() => archiveView.Items.Count == 3);

                var listed = archiveView.Items.Cast<ImageItem.ImageItem>().ToList();
                Assert.Equal(new[] { "01A_0013", "01A_0014", "01A_0015" }, listed.Select(i => i.Text));
                Assert.Same(listed[1], listed[0].NextImageItem);
                // Clip 15 is not part of any chain, so it has no previous link.
                Assert.Null(listed[2].PreviousImageItem);
                Ui.Close(form);
            });
        }

        [Fact]
        public void SegmentWhoseFirstPartIsNotOnTheCardsIsArchivedAsAClipOfItsOwn()
        {
            // 14 and 23 go on from 13 and 22, which are not on the cards; 20 goes on in 21
            var cards = Cards.Create(Repo.NewTempFolder(), new[] { 14, 13 }, new[] { 20, 0 }, new[] { 21, 20 }, new[] { 23, 22 });
            var archive = Repo.NewTempFolder();
            Ui.Run(() =>
            {
                FormMain form;
                var archiveView = OpenWithArchive(out form, cards, archive);
                var items = Ui.Select(Ui.Get<ImageBrowserView>(form, "_ui_sourceView"), 0, 1, 2, 3);
                // Deleting the D track of clip 23 makes only that clip fail to copy.
                File.Delete(items[3].FileURLs[3]);

                using (var watcher = new DialogWatcher(form))
                {
                    Drag(form, archiveView, items);
                    Ui.PumpUntil(() => watcher.Seen.Count == 1);
                    // The single dialog must be the error form, not a message box.
                    Assert.StartsWith("FormErrorMessage|", watcher.Seen[0]);
                }
                Ui.PumpUntil(() => archiveView.Items.Count == 3);
                // Clip 14 is archived on its own because 13 is missing, and 20 and 21 are archived
                // as a chain. Clip 23 is absent because its copy failed.
                Assert.Equal(new[] { "01A_0014", "01A_0020", "01A_0021" }, archiveView.Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.True(File.Exists(Path.Combine(archive, ImageItem.ImageItemHelper.GetArchiveFolderName(items[0].FileURLs[0]), "01D_0014.MP4")));
                // A failed clip leaves no folder behind in the archive.
                Assert.False(Directory.Exists(Path.Combine(archive, ImageItem.ImageItemHelper.GetArchiveFolderName(items[3].FileURLs[0]))));
                Ui.Close(form);
            });
        }

        [Fact]
        public void MissingTrackAbortsThatClipAndACopyAgainCopiesNothing()
        {
            var cards = Cards.Create(Repo.NewTempFolder(), SourceClipTests.Clips);
            var archive = Repo.NewTempFolder();
            Ui.Run(() =>
            {
                FormMain form;
                var archiveView = OpenWithArchive(out form, cards, archive);
                var source = Ui.Get<ImageBrowserView>(form, "_ui_sourceView");
                // Indexes 0 and 3 are clips 12 and 15. Deleting the C track of 15 makes that clip
                // fail.
                var items = Ui.Select(source, 0, 3);
                File.Delete(items[1].FileURLs[2]);

                string details = null;
                using (var watcher = new DialogWatcher(form, dialog =>
                {
                    // The dialog's details text is captured before the dialog is closed, so it can
                    // be checked after the watcher is disposed.
                    details = Ui.Get<TextBox>(dialog, "_ui_detailsText").Text;
                    dialog.Close();
                }))
                {
                    Drag(form, archiveView, items);
                    Ui.PumpUntil(() => watcher.Seen.Count == 1);
                    Assert.StartsWith("FormErrorMessage|", watcher.Seen[0]);
                }
                // The details list all four track paths of the failed clip, one per line,
                // including the tracks that still exist.
                Assert.Equal(items[1].FileURLs, details.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
                Assert.False(Directory.Exists(Path.Combine(archive, ImageItem.ImageItemHelper.GetArchiveFolderName(items[1].FileURLs[0]))));
                Ui.PumpUntil(() => archiveView.Items.Count == 1);
                // Only clip 12, which copied, appears in the archive list.
                Assert.Equal("01A_0012", archiveView.Items[0].Text);

                using (var watcher = new DialogWatcher(form))
                {
                    // The archive folder name for clip 12 comes out the same again, so a second
                    // drag finds the earlier copy and must report it as already copied.
                    Drag(form, archiveView, new List<ImageItem.ImageItem> { items[0] });
                    Ui.PumpUntil(() => watcher.Seen.Count == 1);
                    Assert.Contains(Resources.String_Error_AlreadyCopy, watcher.Seen[0]);
                }
                Ui.Close(form);
            });
        }
    }
}
