/*
 * Runs as a BackgroundWorker body that finds clips under four root folders and returns them in
 * e.Result as linked ImageItems with thumbnails. It collects every .MP4 file below the first
 * root's media path and maps each to its four track paths by swapping the track letter and the
 * root. It then sorts the items by creation date, links split segments and loads thumbnails.
 * Cancellation is checked between steps. A cancel during the search empties the result, while a
 * later cancel returns the items built so far.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Collections.Generic;
using LandaNia.ImageItem;
using LandaNia.Properties;

namespace LandaNia.Operations
{
    class ClipSearchOperation
    {
        /// <summary>
        /// Depth-first walk that adds each folder's own .MP4 matches before visiting its
        /// subfolders; it returns false when it sees a pending cancel before or between folders.
        /// </summary>
        private bool getFiles(string searchURL, ref List<string> allFiles, BackgroundWorker sender)
        {
            if (sender.CancellationPending)
            {
                return false;
            }

            var files = Directory.GetFiles(searchURL, "*.MP4", SearchOption.TopDirectoryOnly);

            if (files.Length > 0)
            {
                allFiles.AddRange(files);
            }

            if (sender.CancellationPending)
            {
                return false;
            }

            var folders = Directory.GetDirectories(searchURL);

            if (folders != null)
            {
                if (sender.CancellationPending)
                {
                    return false;
                }

                foreach (var folder in folders)
                {
                    if (sender.CancellationPending)
                    {
                        return false;
                    }

                    getFiles(folder, ref allFiles, sender);
                }
            }

            return true;
        }

        public void DoWork(object sender, DoWorkEventArgs e)
        {
            // The argument holds one root path per track, A to D; at least four are needed because
            // urls[i] uses args[i].
            var args = (string[])e.Argument;

            var imageItems = new List<ImageItem.ImageItem>();

            var clipHomePath = Path.Combine(args[0], Resources.String_ClipMediaPath);
            var allFiles = new List<string>();

            // Exceptions from the walk are swallowed, so an unreadable folder stops the search but
            // keeps the files already found.
            try
            {
                if (!getFiles(clipHomePath, ref allFiles, (BackgroundWorker)sender))
                {
                    e.Cancel = true;
                    allFiles.Clear();
                }
            }
            catch (Exception) { }

            if (allFiles.Count > 0)
            {
                foreach (var file in allFiles)
                {
                    if (((BackgroundWorker)sender).CancellationPending)
                    {
                        e.Cancel = true;
                        break;
                    }

                    var attribute = File.GetAttributes(file);
                    if ((attribute & FileAttributes.Hidden) == FileAttributes.Hidden)
                    {
                        continue;
                    }

                    // Path relative to the first root; whether it starts with a separator depends
                    // on how args[0] ends.
                    var path = file.Substring(args[0].Length);

                    var urls = new string[4];
                    var codes = new [] { 'A', 'B', 'C', 'D' };

                    for (var i = 0; i < 4; ++i)
                    {
                        // replace code
                        var chars = path.ToCharArray();
                        string replaced;
                        // In CLIPAV\MEDIA\01A_0012\01A_0012.MP4 the slot letters stand at 15 (folder)
                        // and 24 (file); a leading separator shifts both right by one.
                        if (chars[0] == Path.DirectorySeparatorChar)
                        {
                            // path contains "\" (start)
                            chars[16] = codes[i];
                            chars[25] = codes[i];
                            replaced = new string(chars, 1, chars.Length - 1);
                        }
                        else
                        {
                            chars[15] = codes[i];
                            chars[24] = codes[i];
                            replaced = new string(chars, 0, chars.Length);
                        }

                        // Each track's file path is that track's own root joined to the relative
                        // path carrying that track's letter.
                        urls[i] = Path.Combine(args[i], replaced);
                    }

                    var imageItem = new ImageItem.ImageItem(urls);
                    imageItem.ToolTipText = imageItem.CreationDate.ToLongDateString() + " " + imageItem.CreationDate.ToShortTimeString();

                    imageItems.Add(imageItem);
                }

                // Sorting by the A file's creation time puts the segments of a split clip next to
                // each other. The linking pass needs this because it only compares each item with
                // the one before it.
                imageItems.Sort((x, y) =>
                    x.CreationDate.CompareTo(y.CreationDate));

                ImageItem.ImageItem prevItem = null;
                uint itemIndex = 0;

                foreach (var imageItem in imageItems)
                {
                    if (((BackgroundWorker)sender).CancellationPending)
                    {
                        e.Cancel = true;
                        break;
                    }

                    imageItem.ItemIndex = itemIndex;

                    // Reading FileBreakPreviousNumber loads and caches each item's atom, so the
                    // thumbnail pass below reuses it.
                    if (imageItem.FileBreakPreviousNumber == 0)
                    {
                        // not split file
                        imageItem.IsFirstSegment = true;
                        imageItem.PreviousImageItem = null;
                        imageItem.NextImageItem = null;
                    }
                    else if (prevItem != null && imageItem.FileBreakPreviousNumber == prevItem.FileNumber)
                    {
                        // split file
                        imageItem.IsFirstSegment = false;
                        prevItem.NextImageItem = imageItem;
                        imageItem.PreviousImageItem = prevItem;
                        imageItem.NextImageItem = null;
                    }
                    else
                    {
                        // split file, but previous file is not registerd archive list
                        imageItem.IsFirstSegment = false;
                        imageItem.PreviousImageItem = null;
                        imageItem.NextImageItem = null;
                    }

                    prevItem = imageItem;
                    itemIndex++;
                }

                foreach (var imageItem in imageItems)
                {
                    if (((BackgroundWorker)sender).CancellationPending)
                    {
                        e.Cancel = true;
                        break;
                    }

                    imageItem.createThumbnailImage();
                }
            }

            // The list is returned even after a cancel, holding whatever was built by then.
            e.Result = imageItems;
        }
    }
}
