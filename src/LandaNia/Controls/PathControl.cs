/*
 * A button that holds one folder path, set either by clicking it to open a folder browser or by
 * dropping a folder onto it. The caption mirrors the path, or shows NullText when no path is set.
 * Both user actions assign FolderPath, which raises FolderPathChanged, while FolderPathNoEvent
 * lets code set the path silently. The drag handlers run only when AllowDrop is turned on for the
 * control.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace LandaNia.Controls
{
    // フォルダを選択、またはドロップして保持するボタンコントロール
    public class PathControl : Button
    {
        public delegate void FolderPathChangedEventHandler(object sender);

        /// <summary>
        /// FolderPath が設定された
        /// </summary>
        public event FolderPathChangedEventHandler FolderPathChanged;

        private string _folderPath;
        private string _nullText;

        /// <summary>
        /// 選択中のフォルダ（設定すると FolderPathChanged を発生させる）
        /// </summary>
        [DefaultValue(null)]
        public string FolderPath
        {
            get { return _folderPath; }
            set
            {
                // The event fires on every assignment, even when the value is unchanged or null.
                FolderPathNoEvent = value;
                if (FolderPathChanged != null)
                {
                    FolderPathChanged(this);
                }
            }
        }

        /// <summary>
        /// 選択中のフォルダ（イベントなしで設定する）
        /// </summary>
        [DefaultValue(null)]
        public string FolderPathNoEvent
        {
            get { return _folderPath; }
            set
            {
                _folderPath = value;
                updateText();
            }
        }

        /// <summary>
        /// フォルダ選択ダイアログの説明
        /// </summary>
        [DefaultValue(null)]
        public string FolderSelectionDescription { get; set; }

        /// <summary>
        /// フォルダ未設定時に表示する文字列
        /// </summary>
        [DefaultValue(null)]
        public string NullText
        {
            get { return _nullText; }
            set
            {
                _nullText = value;
                updateText();
            }
        }

        private void updateText()
        {
            // A null path falls back to NullText. An empty string is not null, so it shows as an
            // empty caption.
            Text = (_folderPath != null) ? _folderPath : _nullText;
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = FolderSelectionDescription;
                // Without a current path, the dialog keeps its own default starting folder.
                if (_folderPath != null)
                {
                    dialog.SelectedPath = _folderPath;
                }
                // Cancelling the dialog leaves the path as it was and raises no event.
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    FolderPath = dialog.SelectedPath;
                }
            }
        }

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            // Copy is offered only if at least one dropped item is an existing folder, so drops of
            // plain files are refused.
            drgevent.Effect = (getDroppedFolder(drgevent) != null) ? DragDropEffects.Copy : DragDropEffects.None;
            base.OnDragEnter(drgevent);
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            string folder = getDroppedFolder(drgevent);
            if (folder != null)
            {
                FolderPath = folder;
            }
            base.OnDragDrop(drgevent);
        }

        // ドロップされたものの中の最初のフォルダ
        private static string getDroppedFolder(DragEventArgs drgevent)
        {
            // Drops that carry no file list return null. With several items, the first one that
            // exists as a directory wins, e.g. [a.txt, C:\Photos, C:\Music] yields C:\Photos.
            if (drgevent.Data.GetDataPresent(DataFormats.FileDrop))
            {
                foreach (string path in (string[])drgevent.Data.GetData(DataFormats.FileDrop))
                {
                    if (Directory.Exists(path))
                    {
                        return path;
                    }
                }
            }
            return null;
        }
    }
}
