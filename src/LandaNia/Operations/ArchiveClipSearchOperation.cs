/*
 * Runs on a BackgroundWorker to turn an archive folder into a list of ImageItem clips for the
 * worker's result. Each folder found by its meta file becomes one item built from its four MP4
 * tracks. The items are then sorted by creation date, numbered, and chained where a split clip
 * continues the one before it, and only after that given thumbnails. Every pass checks for
 * cancellation, sets e.Cancel and stops that pass.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Collections.Generic;
using LandaNia.Properties;

namespace LandaNia.Operations
{
    class ArchiveClipSearchOperation
    {
        /// <summary>
        /// Argument is the archive folder. Every folder below it that holds a meta file is a clip
        /// that FormClipArchive finished copying; its four MP4 files are the tracks A to D.
        /// </summary>
        public void DoWork(object sender, DoWorkEventArgs e)
        {
            var worker = (BackgroundWorker)sender;
            var archiveFolderPath = (string)e.Argument;

            var imageItems = new List<ImageItem.ImageItem>();
            // Empty by default, so a folder that cannot be searched gives an empty result instead
            // of an error.
            var metaFiles = new string[0];

            try
            {
                metaFiles = Directory.GetFiles(archiveFolderPath, Resources.String_MetaFileName, SearchOption.AllDirectories);
            }
            catch (Exception) { }

            foreach (var metaFile in metaFiles)
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }

                var urls = Directory.GetFiles(Path.GetDirectoryName(metaFile), "*.MP4", SearchOption.TopDirectoryOnly);
                // A folder with three or five MP4 files is skipped without any report.
                if (urls.Length != 4)
                {
                    continue;
                }

                // the third character of the file name is the slot letter
                Array.Sort(urls, (x, y) => Path.GetFileName(x)[2].CompareTo(Path.GetFileName(y)[2]));

                // After the sort the URLs run from A to D, so 01B_0002.MP4 lands at index 1.
                var imageItem = new ImageItem.ImageItem(urls);
                imageItem.ToolTipText = imageItem.CreationDate.ToLongDateString() + " " + imageItem.CreationDate.ToShortTimeString();

                imageItems.Add(imageItem);
            }

            // Copies made within the same second keep the order of their folders.
            imageItems.Sort((x, y) =>
                x.CreationDate != y.CreationDate ? x.CreationDate.CompareTo(y.CreationDate) : string.CompareOrdinal(x.FileURLs[0], y.FileURLs[0]));

            ImageItem.ImageItem prevItem = null;
            uint itemIndex = 0;

            foreach (var imageItem in imageItems)
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }

                imageItem.ItemIndex = itemIndex;
                // linked as ClipSearchOperation does
                var isSplit = imageItem.FileBreakPreviousNumber != 0;
                // An item whose break-previous number is 3 links to a previous item numbered 3.
                // After an item numbered 2 it is still not a first segment, but it has no previous
                // item.
                var isLinked = isSplit && prevItem != null && imageItem.FileBreakPreviousNumber == prevItem.FileNumber;

                imageItem.IsFirstSegment = !isSplit;
                imageItem.PreviousImageItem = isLinked ? prevItem : null;
                // Cleared here so that only a later linked item sets it.
                imageItem.NextImageItem = null;
                if (isLinked)
                {
                    prevItem.NextImageItem = imageItem;
                }

                prevItem = imageItem;
                itemIndex++;
            }

            foreach (var imageItem in imageItems)
            {
                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    break;
                }

                imageItem.createThumbnailImage();
            }

            // Set even after a cancel, and holds whatever the passes reached.
            e.Result = imageItems;
        }
    }
}
