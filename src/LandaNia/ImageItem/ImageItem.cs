/*
 * Represents one clip as a list view item over its four track files, taking its name, number and
 * creation date from the A track. Split-segment data and the thumbnail come from an atom record
 * read from the A file once, on first need, and then cached whether or not the read succeeded.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LandaNia.Properties;

namespace LandaNia.ImageItem
{
    public enum AtomReadState
    {
        AtomReadNotYet,
        AtomReadError,
        AtomReadDone
    }

    public enum ImageItemImageState
    {
        ImageItemNoImage,
        ImageItemThumbnailImage,
        ImageItemNoThumbnail,
        ImageItemHQImage,
        ImageItemNoHQImage
    }

    /// <summary>
    /// 1クリップ（A～Dの4トラックのファイル）を表すリストビューアイテム
    /// </summary>
    public class ImageItem : ListViewItem
    {
        /// <summary>
        /// Moves once from NotYet to Done or Error. Error is not retried, and later calls return
        /// the cached null.
        /// </summary>
        private AtomReadState _atomReadState = AtomReadState.AtomReadNotYet;
        private AtomInfo _atomInfo;

        /// <summary>
        /// A～Dトラックのファイルパス
        /// </summary>
        public string[] FileURLs { get; private set; }

        /// <summary>
        /// クリップ名のアンダースコア以降の番号（01A_0012なら12）
        /// </summary>
        public int FileNumber { get; private set; }

        /// <summary>
        /// Aトラックのファイルの作成日時
        /// </summary>
        public DateTime CreationDate { get; private set; }

        public bool IsFirstSegment { get; set; }
        public ImageItem PreviousImageItem { get; set; }
        public ImageItem NextImageItem { get; set; }
        public uint ItemIndex { get; set; }
        public Image ThumbnailImage { get; private set; }

        public ImageItem(string[] urls)
            : base()
        {
            FileURLs = urls;
            // クリップ名＝Aトラックのファイル名（拡張子なし）
            Text = Path.GetFileNameWithoutExtension(urls[0]);

            int fileNumber;
            // The text after the first underscore is parsed. With no underscore the whole name is
            // tried, and a failed parse leaves FileNumber at 0.
            int.TryParse(Text.Substring(Text.IndexOf('_') + 1), out fileNumber);
            FileNumber = fileNumber;

            CreationDate = File.GetCreationTime(urls[0]);
        }

        /// <summary>
        /// 分割前のファイル番号（sifo）。アトムが読めない場合は0
        /// </summary>
        public int FileBreakPreviousNumber
        {
            get
            {
                AtomInfo info = readAtomInfo();
                // 0 also means no previous segment, so an unreadable atom makes the item count as
                // a clip of its own.
                return (info != null) ? info.FileBreakPreviousNumber : 0;
            }
        }

        /// <summary>
        /// サムネイル（thum）を設定する。無い場合は動画なしの画像
        /// </summary>
        public void createThumbnailImage()
        {
            AtomInfo info = readAtomInfo();
            if (info != null && info.ThumbnailImage != null)
            {
                ThumbnailImage = info.ThumbnailImage;
            }
            else
            {
                ThumbnailImage = Resources.nothing_movie_small;
            }
        }

        // アトムは最初に必要になった時に一度だけ読む
        private AtomInfo readAtomInfo()
        {
            if (_atomReadState == AtomReadState.AtomReadNotYet)
            {
                _atomInfo = new AtomInfoBuilder(FileURLs[0]).ReadAtom();
                _atomReadState = (_atomInfo != null) ? AtomReadState.AtomReadDone : AtomReadState.AtomReadError;
            }
            return _atomInfo;
        }
    }
}
