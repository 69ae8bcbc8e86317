/*
 * Checks how the main window lists clips from four card folders. Each clip must get its four track
 * paths, its embedded thumbnail and its chain links. A folder without the expected track layout is
 * refused. Files whose atoms are missing, cut short or belong to a later screen fall back as
 * expected. Clips is the layout the other test classes build their cards from, and ListCards is
 * how they fill the source list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LandaNia.Controls;
using LandaNia.Properties;
using Xunit;

namespace LandaNia.Tests
{
    public class SourceClipTests
    {
        /// <summary>
        /// Two single clips and one clip split over two files (13 goes on in 14).
        /// </summary>
        public static readonly int[][] Clips = { new[] { 12, 0 }, new[] { 13, 0 }, new[] { 14, 13 }, new[] { 15, 0 } };

        /// <summary>
        /// Sets each card button in A to D order. It then waits for Clips.Length items, so cards
        /// holding a different number of clips would time out after the default 30 seconds.
        /// </summary>
        public static ImageBrowserView ListCards(FormMain form, string[] cards)
        {
            var buttons = new[] { "_ui_clipAButton", "_ui_clipBButton", "_ui_clipCButton", "_ui_clipDButton" };
            for (var i = 0; i < 4; i++)
            {
                Ui.Get<PathControl>(form, buttons[i]).FolderPath = cards[i];
            }
            var view = Ui.Get<ImageBrowserView>(form, "_ui_sourceView");
            Ui.PumpUntil(() => view.Items.Count == Clips.Length);
            return view;
        }

        [Fact]
        public void FourCardFoldersListEveryClipWithItsTracksThumbnailAndChain()
        {
            var cards = Cards.Create(Repo.NewTempFolder(), Clips);
            Ui.Run(() =>
            {
                var form = Ui.OpenMain();
                var items = ListCards(form, cards).Items.Cast<ImageItem.ImageItem>().ToList();

                Assert.Equal(new[] { "01A_0012", "01A_0013", "01A_0014", "01A_0015" }, items.Select(i => i.Text));
                foreach (var item in items)
                {
                    // Paths are compared after GetFullPath, so track N of each clip must come from
                    // card N.
                    Assert.Equal(cards.Select(card => Cards.TrackFile(card, item.FileNumber)), item.FileURLs.Select(Path.GetFullPath));
                    var thumb = (Bitmap)item.ThumbnailImage;
                    Assert.Equal(Cards.ThumbSize, thumb.Size);
                    // Pixel 4,4 lies inside the 16 by 9 thumbnail. For clip 12, ThumbColor gives a
                    // red value of 480 mod 256, which is 224.
                    Assert.Equal(Cards.ThumbColor(item.FileNumber).ToArgb(), thumb.GetPixel(4, 4).ToArgb());
                    Assert.True(item.ImageIndex >= 0);
                }
                Assert.Same(items[2], items[1].NextImageItem);
                Assert.Same(items[1], items[2].PreviousImageItem);
                // Only 14 is not a first segment, because it continues 13.
                Assert.Equal(new[] { true, true, false, true }, items.Select(i => i.IsFirstSegment));
                Assert.Null(items[0].NextImageItem);
                Ui.Close(form);
            });
        }

        [Fact]
        public void FolderWithoutTheTracksClipIsRefusedAndOldPathStays()
        {
            var cards = Cards.Create(Repo.NewTempFolder(), Clips);
            Ui.Run(() =>
            {
                var form = Ui.OpenMain();
                var buttonB = Ui.Get<PathControl>(form, "_ui_clipBButton");
                // A valid path is set first, so there is an old value to keep.
                buttonB.FolderPath = cards[1];
                using (var watcher = new DialogWatcher(form))
                {
                    // card A holds no 01B_NNNN folder
                    buttonB.FolderPath = cards[0];
                    Ui.PumpUntil(() => watcher.Seen.Count > 0);
                    Assert.Contains(Resources.String_Error_VolumeSelect, watcher.Seen[0]);
                }
                Assert.Equal(cards[1], buttonB.FolderPath);
                // The form's private source table must still hold card B at index 1, the B track,
                // under the manual-source key.
                Assert.Equal(cards[1], Ui.Get<Dictionary<string, string[]>>(form, "_sourceVolumes")["_ui_manualSource"][1]);
                Ui.Close(form);
            });
        }

        [Fact]
        public void FileWithoutAtomsHasNoBreakNumberAndTheNoMovieImage()
        {
            var folder = Repo.NewTempFolder();
            var urls = "ABCD".Select(c => Path.Combine(folder, "01" + c + "_0020.MP4")).ToArray();
            foreach (var url in urls)
            {
                // The file is a single 9-byte mdat atom with no sifo or thum, which is why the
                // break number falls back to 0 and the thumbnail to nothing_movie_small.
                File.WriteAllBytes(url, new byte[] { 0, 0, 0, 9, (byte)'m', (byte)'d', (byte)'a', (byte)'t', 1 });
            }
            var item = new ImageItem.ImageItem(urls);
            item.createThumbnailImage();

            Assert.Equal(0, item.FileBreakPreviousNumber);
            // The file number still comes out as 20, matching _0020 in the file names.
            Assert.Equal(20, item.FileNumber);
            Assert.Equal(Resources.nothing_movie_small.Size, item.ThumbnailImage.Size);
        }

        [Fact]
        public void ClipOffTheFirstScreenKeepsItsBreakNumberAndAFileCutShortReadsAsNoAtoms()
        {
            var folder = Repo.NewTempFolder();
            var urls = "ABCD".Select(c => Path.Combine(folder, "01" + c + "_0014.MP4")).ToArray();
            foreach (var url in urls)
            {
                // A nonzero X position of 1920 marks a clip that is not on the first screen, while
                // its break number is 13.
                File.WriteAllBytes(url, Cards.Mp4(13, Color.Red, 1920));
            }
            var item = new ImageItem.ImageItem(urls);
            item.createThumbnailImage();

            // the thumbnail of the first screen stands for the set, this one is stepped over
            Assert.Equal(13, item.FileBreakPreviousNumber);
            Assert.Equal(Resources.nothing_movie_small.Size, item.ThumbnailImage.Size);

            // a sifo too short to read
            File.WriteAllBytes(urls[0], Cards.Atom("free", Cards.Atom("sifo", new byte[20])));
            // The sifo carries only 20 bytes of payload, so ReadAtom returns null instead of a
            // partial AtomInfo.
            Assert.Null(new ImageItem.AtomInfoBuilder(urls[0]).ReadAtom());
        }
    }
}
