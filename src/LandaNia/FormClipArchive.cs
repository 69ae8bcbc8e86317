/*
 * Copies clips of four track files each, one file at a time, each on a fresh BackgroundWorker,
 * while a timer updates a progress bar and a time-remaining estimate. OnShown places the cursor
 * before the first item and calls copyNextFile. Each completion runs fileCopyCompleted, which
 * settles progress and calls copyNextFile again until it reports the list done. Split-clip
 * segments go into folders under the first segment's top folder. A meta file follows each item
 * that ends in a successful copy. A failure puts the whole segment chain into ErrorItems and
 * deletes its folder; a cancel deletes the current clip's folder and closes.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using LandaNia.ImageItem;
using LandaNia.Operations;
using LandaNia.Properties;

namespace LandaNia
{
    public class FormClipArchive : Form
    {
        private List<ImageItem.ImageItem> _imageItems;
        /// <summary>
        /// Progress of finished files, at 100 units per file against a bar maximum of 400 per item;
        /// each timer tick adds the running file's partial share on top.
        /// </summary>
        private int _progressValue;
        private Timer _progressTimer;
        private string _archiveFolderPath;
        private string _currentFolderPath;
        /// <summary>
        /// Cursor into the copy: the item index in _imageItems and the track index 0 to 3 within
        /// it. Track 3 means the item is finished, so the next copyNextFile call moves on to the
        /// next item.
        /// </summary>
        private int _currentItemIndex;
        private int _currentFileIndex;
        private bool _canceled;
        private Stopwatch _stopwatch;
        /// <summary>
        /// Top-level folder of the clip now being copied. It is deleted with everything in it when
        /// a copy fails or is canceled, so any earlier segments of a split clip go too.
        /// </summary>
        private string _deleteMarkFolderPath;
        /// <summary>
        /// Items whose copy failed, with every segment of their chain. Any entry makes the form
        /// close with DialogResult.Abort.
        /// </summary>
        private List<ImageItem.ImageItem> _errorItems;
        private BackgroundWorker _backgroundWorker;
        private FileCopyOperation _fileCopyOperation;

        /// <summary>
        /// Counts only files actually copied; AlreadyCopied results are not counted.
        /// </summary>
        public int CopiedFileCount { get; private set; }

        public List<ImageItem.ImageItem> ErrorItems
        {
            get { return _errorItems; }
        }

        /// <summary>
        /// Takes the items as given, relying on their existing IsFirstSegment flags and segment
        /// links.
        /// </summary>
        public FormClipArchive(string archiveFolderPath, List<ImageItem.ImageItem> imageItems)
        {
            InitializeComponent();

            Text = Application.ProductName;
            _ui_progressFormText.Text = string.Empty;
            _ui_progressFormSubText.Text = Resources.String_EstimatingTimeRemaining;
            _ui_progressFormCancelButton.Text = Resources.String_CancelButtonText;

            _imageItems = imageItems;
            _archiveFolderPath = archiveFolderPath;
            _progressValue = 0;
            _deleteMarkFolderPath = string.Empty;
            _errorItems = new List<ImageItem.ImageItem>();
            _canceled = false;

            _stopwatch = new Stopwatch();
        }

        /// <summary>
        /// Builds items from a flat path list, then links split segments by comparing each item's
        /// FileBreakPreviousNumber with the item just before it.
        /// </summary>
        public FormClipArchive(string archiveFolderPath, List<string> filePaths)
        {
            InitializeComponent();

            Text = Application.ProductName;
            _ui_progressFormText.Text = string.Empty;
            _ui_progressFormSubText.Text = Resources.String_EstimatingTimeRemaining;
            _ui_progressFormCancelButton.Text = Resources.String_CancelButtonText;

            _archiveFolderPath = archiveFolderPath;
            _progressValue = 0;
            _deleteMarkFolderPath = string.Empty;
            _errorItems = new List<ImageItem.ImageItem>();

            // create archive list
            _imageItems = new List<ImageItem.ImageItem>();

            // Each group of four consecutive paths becomes one item, taken as its A to D track
            // files, so the list length must be a multiple of four.
            for (var i = 0; i < filePaths.Count; i += 4)
            {
                var urls = new string[] { filePaths[i], filePaths[i + 1], filePaths[i + 2], filePaths[i + 3] };
                var imageItem = new ImageItem.ImageItem(urls);
                _imageItems.Add(imageItem);
            }

            // link split files
            ImageItem.ImageItem prevItem = null;
            uint itemIndex = 0;

            foreach (ImageItem.ImageItem imageItem in _imageItems)
            {
                imageItem.ItemIndex = itemIndex;
                // Example: item 0012 with FileBreakPreviousNumber 0 starts a clip. The next item,
                // 0013, has FileBreakPreviousNumber 12, which matches prevItem.FileNumber, so it
                // is chained after 0012. A segment whose number matches nothing just before it is
                // left unchained.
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

            _stopwatch = new Stopwatch();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);

            // 100 units per file and four files per item, so three items give a maximum of 1200.
            _ui_progressFormBar.Maximum = _imageItems.Count * 4 * 100;

            _stopwatch.Start();

            CopiedFileCount = 0;
            _progressTimer = new Timer();
            _progressTimer.Interval = 100;
            _progressTimer.Tick += progressTimer_Tick;
            _progressTimer.Start();

            // Starting at item -1 with track 3 makes the first copyNextFile call advance to item
            // 0, track 0, and skip the meta file step.
            _currentItemIndex = -1;
            _currentFileIndex = 3;

            copyNextFile(false);
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);

            // Closing while a copy runs becomes a cancel request and is refused, so the form stays
            // open until the completion handler closes it.
            if (_backgroundWorker.IsBusy)
            {
                _ui_progressFormCancelButton_Click(this, new EventArgs());
                e.Cancel = true;
            }
        }

        private void progressTimer_Tick(object sender, EventArgs e)
        {
            // Settled progress plus the running file's share scaled by 100; any value past the
            // maximum is ignored for this tick.
            var currentValue = _progressValue + (int)(_fileCopyOperation.ProgressValue * 100);
            if (currentValue > _ui_progressFormBar.Maximum)
            {
                return;
            }

            if (currentValue > 0)
            {
                var currentSeconds = _stopwatch.Elapsed.TotalSeconds;
                // The bar maximum over the current value gives how many times the elapsed time the
                // whole job should take. Example: 30 s elapsed at 300 of 1200 gives 4, so 30 × 4 −
                // 30 = 90 s remain.
                var totalSeconds = (double)_ui_progressFormBar.Maximum / (double)currentValue;

                var remainingSeconds = (currentSeconds * totalSeconds) - currentSeconds;
                var remaining = TimeSpan.FromSeconds(remainingSeconds);

                var h = string.Empty;
                // Whole days fold into the hour count, so times over a day still show as hours.
                var hours = remaining.Days * 24 + remaining.Hours;
                if (hours == 1)
                {
                    h = Resources.String_1hour;
                }
                else if (hours != 0)
                {
                    h = string.Format(Resources.String_Hours, hours);
                }

                var m = string.Empty;
                if (remaining.Minutes == 1)
                {
                    m = Resources.String_1minute;
                }
                else if (remaining.Minutes != 0)
                {
                    m = string.Format(Resources.String_Minutes, remaining.Minutes);
                }

                var s = string.Empty;
                // Zero seconds shows as the one-second text only when hours and minutes are also
                // zero, so the estimate never reads empty. Alongside hours or minutes, zero
                // seconds is left out.
                if (remaining.Seconds <= 1)
                {
                    if (hours == 0 && remaining.Minutes == 0 && remaining.Seconds == 0)
                    {
                        s = Resources.String_1second;
                    }
                    else if (remaining.Seconds == 1)
                    {
                        s = Resources.String_1second;
                    }
                }
                else
                {
                    s = string.Format(Resources.String_Seconds, remaining.Seconds);
                }

                var text = string.Format("{0}{1}{2}", h, m, s);
                _ui_progressFormSubText.Text = string.Format(Resources.String_TimeRemaining, text);
            }

            _ui_progressFormBar.Value = currentValue;
        }

        /// <summary>
        /// Advances the cursor and starts the next copy on a new worker. It returns true only when
        /// every item has been passed and nothing was started. When the cursor leaves an item and
        /// requestCreateMetaFile is true, that item's meta file is written into the folder its
        /// files went to.
        /// </summary>
        private bool copyNextFile(bool requestCreateMetaFile)
        {
            var isComplete = false;
            ImageItem.ImageItem currentItem = null;

            if (_currentFileIndex == 3)
            {
                // next item
                if (_currentItemIndex >= 0)
                {
                    // create meta file
                    if (requestCreateMetaFile)
                    {
                        currentItem = _imageItems[_currentItemIndex];
                        ImageItemHelper.CreateMetaFile(_currentFolderPath, currentItem);
                    }
                }

                _currentFileIndex = 0;
                _currentItemIndex++;

                if (_currentItemIndex < _imageItems.Count)
                {
                    currentItem = _imageItems[_currentItemIndex];

                    var archiveFolderName = ImageItemHelper.GetArchiveFolderName(currentItem.FileURLs[0]);

                    // A segment whose earlier part is not in the list starts a clip of its own.
                    if (currentItem.IsFirstSegment || currentItem.PreviousImageItem == null)
                    {
                        // first segment
                        _currentFolderPath = Path.Combine(_archiveFolderPath, archiveFolderName);
                        // A standalone clip copies into archive\N. The first segment of a split
                        // clip uses archive\N\N, so its later segments can sit beside it under the
                        // same top folder, which is recorded for deletion.
                        _deleteMarkFolderPath = _currentFolderPath;

                        if (currentItem.NextImageItem != null)
                        {
                            _currentFolderPath = Path.Combine(_currentFolderPath, archiveFolderName);
                        }
                    }
                    else
                    {
                        // split file
                        _currentFolderPath = Path.GetDirectoryName(_currentFolderPath);
                        // A later segment goes to a sibling folder: with the first segment N1 in
                        // archive\N1\N1, segment N2 lands in archive\N1\N2.
                        _currentFolderPath = Path.Combine(_currentFolderPath, archiveFolderName);
                    }
                }
                else
                {
                    isComplete = true;
                }
            }
            else
            {
                // next file
                _currentFileIndex++;
                currentItem = _imageItems[_currentItemIndex];
            }

            if (!isComplete)
            {
                _ui_progressFormText.Text = string.Format(Resources.String_Copying, Path.GetFileName(currentItem.FileURLs[_currentFileIndex]));

                // copy file
                var fileName = Path.GetFileName(currentItem.FileURLs[_currentFileIndex]);
                var destPath = Path.Combine(_currentFolderPath, fileName);
                var fileCopyArgs = new FileCopyArg(currentItem.FileURLs[_currentFileIndex], destPath);

                // Each file gets its own worker and FileCopyOperation. The timer reads this
                // operation's ProgressValue, and the completion handler reads its result.
                _backgroundWorker = new BackgroundWorker();
                _backgroundWorker.WorkerSupportsCancellation = true;

                _fileCopyOperation = new FileCopyOperation();

                _backgroundWorker.DoWork += _fileCopyOperation.DoWork;
                _backgroundWorker.RunWorkerCompleted += fileCopyCompleted;
                _backgroundWorker.RunWorkerAsync(fileCopyArgs);
            }

            return isComplete;
        }

        /// <summary>
        /// Returns false instead of throwing when the delete fails, so the caller can retry.
        /// </summary>
        private bool deleteFolder(string folderPath)
        {
            var isSuccess = true;

            try
            {
                if (Directory.Exists(_deleteMarkFolderPath))
                {
                    Directory.Delete(_deleteMarkFolderPath, true);
                }
            }
            catch (Exception)
            {
                isSuccess = false;
            }

            return isSuccess;
        }

        /// <summary>
        /// Tries up to 50 times, 100 ms apart, for about five seconds at most, then gives up
        /// silently; an empty path does nothing. It runs on the UI thread from the completion
        /// handler, so the form does not respond while it waits.
        /// </summary>
        private void deleteFolderWithRetry(string folderPath)
        {
            if (!string.IsNullOrEmpty(folderPath))
            {
                for (var i = 0; i < 50; ++i)
                {
                    if (deleteFolder(folderPath))
                    {
                        return;
                    }

                    System.Threading.Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// Runs when each file copy ends. A cancel or a worker exception ends the whole job.
        /// Otherwise the status decides how progress moves, and then the next file is started or
        /// the form closes.
        /// </summary>
        private void fileCopyCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Cancel is checked before the error, so a canceled copy always closes with
            // DialogResult.Cancel after the current clip's folder is removed.
            if (_canceled)
            {
                deleteFolderWithRetry(_deleteMarkFolderPath);

                _progressTimer.Stop();

                DialogResult = DialogResult.Cancel;
                Close();

                return;
            }

            if (e.Error != null)
            {
                deleteFolderWithRetry(_deleteMarkFolderPath);

                _progressTimer.Stop();

                DialogResult = DialogResult.Abort;
                Close();

                return;
            }

            var status = (FileCopyOperationStatus)e.Result;
            var isSuccess = false;

            // Any status other than the three listed leaves isSuccess false, adds no progress and
            // still moves on to the next file.
            switch (status)
            {
                case FileCopyOperationStatus.FileCopyOperationStatusComplete:
                case FileCopyOperationStatus.FileCopyOperationStatusAlreadyCopied:
                    // The finished file's share joins the settled progress; the bar only shows it
                    // while it is within the maximum.
                    _progressValue += (int)(_fileCopyOperation.ProgressValue * 100);
                    if (_progressValue <= _ui_progressFormBar.Maximum)
                    {
                        _ui_progressFormBar.Value = _progressValue;
                    }

                    isSuccess = true;
                    if (status == FileCopyOperationStatus.FileCopyOperationStatusComplete)
                    {
                        CopiedFileCount++;
                    }
                    break;

                case FileCopyOperationStatus.FileCopyOperationStatusError:
                    deleteFolderWithRetry(_deleteMarkFolderPath);

                    var errorItem = _imageItems[_currentItemIndex];
                    // The clip's files already counted come off the progress with its items
                    // below, 100 for each file before the failed one.
                    _progressValue -= _currentFileIndex * 100;

                    // create error item add
                    while (errorItem.PreviousImageItem != null)
                    {
                        // Walking back to the first segment removes 400 for each earlier segment,
                        // which was fully counted. Example: a failure on track 2 of a second
                        // segment takes off 200 for its first two tracks and 400 for the first
                        // segment.
                        errorItem = errorItem.PreviousImageItem;
                        _currentItemIndex--;
                        _progressValue -= 400;
                    }

                    // Every segment of the chain, including later ones not yet copied, is recorded
                    // as an error and has its 400 units taken off the maximum. The cursor is left
                    // on the chain's last item.
                    while (true)
                    {
                        _errorItems.Add(errorItem);
                        _ui_progressFormBar.Maximum -= 400;

                        if (errorItem.NextImageItem == null)
                        {
                            break;
                        }

                        _currentItemIndex++;
                        errorItem = errorItem.NextImageItem;
                    }

                    // Track 3 with isSuccess false moves copyNextFile past the chain without
                    // writing a meta file for it.
                    _currentFileIndex = 3;  // skip out the item
                    isSuccess = false;
                    break;
            }

            // A true return means no further copy was started, so the job ends here: Abort if any
            // item failed, otherwise OK.
            if (copyNextFile(isSuccess))
            {
                _progressTimer.Stop();

                if (_errorItems.Count > 0)
                {
                    DialogResult = DialogResult.Abort;
                }
                else
                {
                    DialogResult = DialogResult.OK;
                }

                Close();
            }
        }

        /// <summary>
        /// While a copy runs this only flags the cancel, and the completion handler then deletes
        /// the clip folder and closes. With no copy running, the form closes at once.
        /// </summary>
        private void _ui_progressFormCancelButton_Click(object sender, EventArgs e)
        {
            _canceled = true;
            if (_backgroundWorker.IsBusy)
            {
                _ui_progressFormCancelButton.Enabled = false;
                _backgroundWorker.CancelAsync();
            }
            else
            {
                Close();
            }
        }

        #region 自動生成されたコード
        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合は true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent()
		{
            _ui_progressFormSubText = new System.Windows.Forms.Label();
			_ui_progressFormCancelButton = new System.Windows.Forms.Button();
			_ui_progressFormBar = new System.Windows.Forms.ProgressBar();
			_ui_progressFormText = new System.Windows.Forms.Label();
			SuspendLayout();
			// 
			// _ui_progressFormSubText
			// 
			_ui_progressFormSubText.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			_ui_progressFormSubText.AutoEllipsis = true;
			_ui_progressFormSubText.BackColor = System.Drawing.Color.Transparent;
			_ui_progressFormSubText.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			_ui_progressFormSubText.Location = new System.Drawing.Point(8, 74);
			_ui_progressFormSubText.Name = "_ui_progressFormSubText";
			_ui_progressFormSubText.Size = new System.Drawing.Size(331, 12);
			_ui_progressFormSubText.TabIndex = 9;
			_ui_progressFormSubText.Text = "SubText";
			// 
			// _ui_progressFormCancelButton
			// 
			_ui_progressFormCancelButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			_ui_progressFormCancelButton.BackColor = System.Drawing.Color.Transparent;
			_ui_progressFormCancelButton.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			_ui_progressFormCancelButton.Location = new System.Drawing.Point(345, 69);
			_ui_progressFormCancelButton.Name = "_ui_progressFormCancelButton";
			_ui_progressFormCancelButton.Size = new System.Drawing.Size(100, 23);
			_ui_progressFormCancelButton.TabIndex = 8;
			_ui_progressFormCancelButton.Text = "Cancel";
			_ui_progressFormCancelButton.UseVisualStyleBackColor = false;
			_ui_progressFormCancelButton.Click += _ui_progressFormCancelButton_Click;
			// 
			// _ui_progressFormBar
			// 
			_ui_progressFormBar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			_ui_progressFormBar.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			_ui_progressFormBar.Location = new System.Drawing.Point(10, 42);
			_ui_progressFormBar.MarqueeAnimationSpeed = 50;
			_ui_progressFormBar.Name = "_ui_progressFormBar";
			_ui_progressFormBar.Size = new System.Drawing.Size(435, 20);
			_ui_progressFormBar.Step = 1;
			_ui_progressFormBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
			_ui_progressFormBar.TabIndex = 7;
			// 
			// _ui_progressFormText
			// 
			_ui_progressFormText.AutoEllipsis = true;
			_ui_progressFormText.BackColor = System.Drawing.Color.Transparent;
			_ui_progressFormText.Location = new System.Drawing.Point(8, 18);
			_ui_progressFormText.Name = "_ui_progressFormText";
			_ui_progressFormText.Size = new System.Drawing.Size(437, 12);
			_ui_progressFormText.TabIndex = 10;
			_ui_progressFormText.Text = "Text";
			// 
			// FormClipArchive
			// 
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			ClientSize = new System.Drawing.Size(454, 100);
			ControlBox = false;
			Controls.Add(_ui_progressFormText);
			Controls.Add(_ui_progressFormSubText);
			Controls.Add(_ui_progressFormCancelButton);
			Controls.Add(_ui_progressFormBar);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "FormClipArchive";
			ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "ProgressForm";
			ResumeLayout(false);
		}

		private System.ComponentModel.IContainer components;
		public System.Windows.Forms.Label _ui_progressFormSubText;
		public System.Windows.Forms.Button _ui_progressFormCancelButton;
		public System.Windows.Forms.ProgressBar _ui_progressFormBar;
		private System.Windows.Forms.Label _ui_progressFormText;
		#endregion
	}
}
