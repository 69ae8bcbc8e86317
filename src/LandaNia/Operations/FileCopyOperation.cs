/*
 * Copies one file on a BackgroundWorker thread and exposes its size, copied bytes and progress
 * fraction for other threads to poll. DoWork resets the counters, checks for cancellation and
 * calls prepare to check the source and set up the destination. It then copies in 128 KB blocks,
 * checking for cancellation before each one, and finally copies the creation time and attributes.
 * The outcome goes into e.Result as a FileCopyOperationStatus. Apart from the field initializers,
 * every read and write of the three counters happens under lockObject.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.ComponentModel;

namespace LandaNia.Operations
{
    public class FileCopyOperation
    {
        private readonly object lockObject = new object();
        private ulong _copyFileSize = 0;
        public ulong CopyFileSize
        {
            get
            {
                ulong ret;

                lock (lockObject)
                {
                    ret = _copyFileSize;
                }
                return ret;
            }
        }

        private ulong _copiedFileSize = 0;
        public ulong CopiedFileSize
        {
            get
            {
                ulong ret;

                lock (lockObject)
                {
                    ret = _copiedFileSize;
                }
                return ret;
            }
        }

        /// <summary>
        /// Fraction copied from 0 to 1, copied bytes divided by file size; for a 300 KB file it
        /// reads about 0.43, 0.85 and 1.0 after the three blocks.
        /// </summary>
        private double _progressValue = 0;
        public double ProgressValue
        {
            get
            {
                double ret;

                lock (lockObject)
                {
                    ret = _progressValue;
                }
                return ret;
            }
        }

        /// <summary>
        /// Returns Error when the source is missing or any step throws, AlreadyCopied when a
        /// destination of the same length exists, and PrepareOK after creating the destination's
        /// directory and an empty destination file. Only lengths are compared, not contents.
        /// </summary>
        private FileCopyOperationStatus prepare(FileCopyArg arg)
        {
            FileCopyOperationStatus result;

            try
            {
                // 転送するファイルサイズを取得しておく
                if (File.Exists(arg.SourceFilePath) == false)
                {
                    result = FileCopyOperationStatus.FileCopyOperationStatusError;
                    return result;
                }

                FileInfo fi = new FileInfo(arg.SourceFilePath);
                lock (lockObject)
                {
                    _copyFileSize = (ulong)fi.Length;
                }

                // 転送先にファイルがすでに有る場合はファイルの大きさを比較して
                // もし同じであれば、すでに転送されているファイルなので
                // ここで終了する。
                if (File.Exists(arg.DestinationFilePath) == true)
                {
                    FileInfo srcFi = new FileInfo(arg.SourceFilePath);
                    FileInfo destFi = new FileInfo(arg.DestinationFilePath);
                    if (srcFi.Length == destFi.Length)
                    {
                        // すでに転送済み
                        lock (lockObject)
                        {
                            // Reporting the whole size as copied lets pollers see full progress
                            // without any copying.
                            _copiedFileSize = _copyFileSize;
                            _progressValue = ((double)_copiedFileSize / (double)_copyFileSize);
                        }
                        result = FileCopyOperationStatus.FileCopyOperationStatusAlreadyCopied;
                        return result;
                    }
                    // サイズが違う場合は、後段でコピー先にファイルサイズの大きいファイルを
                    // 作成して先頭から上書きコピー（元のサイズよりも大きい場合は結果的に小さくなる)する。
                }

                // 転送先のファイル（すでにあれば削除）を作成しておく
                System.IO.Directory.CreateDirectory(Path.GetDirectoryName(arg.DestinationFilePath));
                // Close releases the handle at once, so DoWork's File.OpenWrite can open the same
                // file.
                File.Create(arg.DestinationFilePath).Close();

                result = FileCopyOperationStatus.FileCopyOperationStatusPrepareOK;
            }
            catch (Exception)
            {
                result = FileCopyOperationStatus.FileCopyOperationStatusError;
            }
            return result;
        }

        /// <summary>
        /// The counters are reset first so the same instance can run another copy. A cancel
        /// requested before the work starts ends with Cancelled before the destination is touched.
        /// </summary>
        public void DoWork(object sender, DoWorkEventArgs e)
        {
            lock (lockObject)
            {
                _copyFileSize = 0;
                _copiedFileSize = 0;
                _progressValue = 0;
            }

            FileCopyArg arg = (FileCopyArg)e.Argument;
            if (((BackgroundWorker)sender).CancellationPending == true)
            {
                e.Cancel = true;
                e.Result = FileCopyOperationStatus.FileCopyOperationStatusCancelled;
                return;
            }

            FileCopyOperationStatus result = prepare(arg);
            if (result != FileCopyOperationStatus.FileCopyOperationStatusPrepareOK)
            {
                e.Result = result;
                return;
            }
            // Running is an interim result; the copy below replaces it with Complete, Cancelled or
            // Error.
            e.Result = FileCopyOperationStatus.FileCopyOperationStatusRunning;

            BackgroundWorker bw = (sender as BackgroundWorker);
            FileStream srcStream = null;
            FileStream destStream = null;
            try
            {
                srcStream = File.OpenRead(arg.SourceFilePath);
                // OpenWrite does not truncate, but prepare left the file empty, so the copy writes
                // from offset 0 into an empty file.
                destStream = File.OpenWrite(arg.DestinationFilePath);

                //128KB
                byte[] buf = new byte[0x20000];
                int size = 0;
                while (true)
                {
                    if (bw.CancellationPending == true)
                    {
                        e.Result = FileCopyOperationStatus.FileCopyOperationStatusCancelled;
                        e.Cancel = true;
                        break;
                    }

                    size = srcStream.Read(buf, 0, buf.Length);
                    // A read of 0 bytes means the end of the source was reached.
                    if (size == 0)
                        break;
                    destStream.Write(buf, 0, size);
                    lock (lockObject)
                    {
                        _copiedFileSize += (ulong)size;
                        _progressValue = ((double)_copiedFileSize / (double)_copyFileSize);
                    }
                }
                if (e.Cancel == false)
                {
                    e.Result = FileCopyOperationStatus.FileCopyOperationStatusComplete;
                }
            }
            catch 
            {
                e.Result = FileCopyOperationStatus.FileCopyOperationStatusError;
            }
            finally
            {
                if (srcStream != null)
                {
                    srcStream.Close();
                    srcStream.Dispose();
                }
                if (destStream != null)
                {
                    destStream.Close();
                    destStream.Dispose();
                }
            }
            // Times and attributes are copied only after a complete copy; a cancelled or failed
            // copy leaves the partial file as it is.
            if (e.Result.Equals(FileCopyOperationStatus.FileCopyOperationStatusComplete) == true)
            {
                // コピー成功ファイルの属性を元ファイルと同じにする
                try
                {
                    FileInfo srcFi = new FileInfo(arg.SourceFilePath);
                    FileInfo destFi = new FileInfo(arg.DestinationFilePath);
                    // 読み取り専用にすると日時を書けないので、属性は最後に設定する
                    destFi.CreationTime = srcFi.CreationTime;
                    destFi.CreationTimeUtc = srcFi.CreationTimeUtc;
                    destFi.Attributes = srcFi.Attributes;
                }
                catch(System.Exception)
                {
                    // 失敗しても無視
                }
            }
        }
    }
}
