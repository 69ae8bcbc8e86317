using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace LandaNia.Tests
{
    /// <summary>
    /// Runs test bodies on an STA thread with the Windows Forms context, and reaches the
    /// program's private handlers the way its events would.
    /// </summary>
    static class Ui
    {
        // Mono posts every Windows Forms context to a control of the first UI thread, so all
        // tests share one UI thread that lives as long as the process.
        static readonly BlockingCollection<Action> _work = new BlockingCollection<Action>();
        static readonly Thread _thread = startThread();

        static Thread startThread()
        {
            var thread = new Thread(() =>
            {
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                foreach (var work in _work.GetConsumingEnumerable())
                {
                    work();
                }
            });
            thread.IsBackground = true;
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            return thread;
        }

        public static void Run(Action body)
        {
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                _work.Add(() =>
                {
                    try
                    {
                        body();
                    }
                    catch (Exception ex)
                    {
                        error = ex;
                    }
                    finally
                    {
                        done.Set();
                    }
                });
                done.Wait();
            }
            if (error != null)
            {
                throw new Exception("UI thread failed", error);
            }
        }

        public static void PumpUntil(Func<bool> done, int timeoutMs = 30000)
        {
            var until = DateTime.Now.AddMilliseconds(timeoutMs);
            while (!done())
            {
                if (DateTime.Now > until)
                {
                    throw new TimeoutException();
                }
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static object Call(object target, string method, params object[] args)
        {
            var info = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            try
            {
                return info.Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        public static T Get<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        /// <summary>
        /// Selects the clips at the indexes in a focused list, and returns what the list hands on
        /// for them.
        /// </summary>
        public static List<ImageItem.ImageItem> Select(ImageBrowserView view, params int[] indexes)
        {
            foreach (ListViewItem item in view.Items)
            {
                item.Selected = indexes.Contains(item.Index);
            }
            view.Focus();
            List<ImageItem.ImageItem> items;
            List<string> paths;
            view.GetSelectedItems(out items, out paths);
            return items;
        }

        /// <summary>
        /// Opens FormMain on the stand-ins and default settings, and lets its Load and Shown
        /// handlers run.
        /// </summary>
        public static FormMain OpenMain()
        {
            Environment.SetEnvironmentVariable("ProgramFiles", Path.Combine(Repo.Root, "stubs", "ProgramFiles"));
            // Default settings. On Mono, Reset and the start-up Upgrade bring back what the last
            // test saved, so the values are set here and the upgrade counts as done.
            var settings = LandaNia.Properties.Settings.Default;
            settings.Reset();
            settings.IsUpgraded = true;
            settings.IsFirstBoot = true;
            settings.PlaybackApp = string.Empty;
            settings.TranscodeApp = string.Empty;
            settings.ArchiveFolders = null;
            var form = new FormMain();
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Closes FormMain as the user would, and waits until it has saved its settings.
        /// </summary>
        public static void Close(Form form)
        {
            form.Close();
            PumpUntil(() => form.IsDisposed);
        }
    }

    /// <summary>
    /// Acts on each dialog that opens over the owner while it is alive, and records what it saw
    /// (type, caption, and the text of a message box).
    /// </summary>
    sealed class DialogWatcher : IDisposable
    {
        public readonly List<string> Seen = new List<string>();
        readonly System.Windows.Forms.Timer _timer = new System.Windows.Forms.Timer();
        readonly HashSet<Form> _handled = new HashSet<Form>();

        public DialogWatcher(Form owner, Action<Form> action = null)
        {
            _timer.Interval = 50;
            _timer.Tick += (s, e) =>
            {
                foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (form == owner || form is FormMain || !form.Visible || form is FormClipArchive || _handled.Contains(form))
                    {
                        continue;
                    }
                    _handled.Add(form);
                    var textField = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    Seen.Add(form.GetType().Name + "|" + form.Text + "|" + (textField != null ? textField.GetValue(form) : ""));
                    if (action != null)
                    {
                        action(form);
                    }
                    else
                    {
                        form.Close();
                    }
                }
            };
            _timer.Start();
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }

    static class Repo
    {
        public static string Root
        {
            get
            {
                var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
                while (!Directory.Exists(Path.Combine(dir.FullName, "stubs")))
                {
                    dir = dir.Parent;
                }
                return dir.FullName;
            }
        }

        public static string NewTempFolder()
        {
            var path = Path.Combine(Path.GetTempPath(), "landania-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }
    }

    /// <summary>
    /// Writes four card folders (tracks A to D) as the cameras lay them out:
    /// CLIPAV/MEDIA/01X_NNNN/01X_NNNN.MP4, each file holding ftyp and a free atom with sifo, satt
    /// and thum children.
    /// </summary>
    static class Cards
    {
        public static readonly Size ThumbSize = new Size(16, 9);

        /// <summary>
        /// clips: number and the sifo's file-break-previous number (0 for a clip that starts in
        /// its file). The files get increasing times in the given order.
        /// </summary>
        public static string[] Create(string root, params int[][] clips)
        {
            var cards = new string[4];
            var time = new DateTime(2026, 1, 2, 10, 0, 0);
            for (var track = 0; track < 4; track++)
            {
                var letter = (char)('A' + track);
                cards[track] = Path.Combine(root, "card" + letter);
                for (var i = 0; i < clips.Length; i++)
                {
                    var name = string.Format("01{0}_{1:0000}", letter, clips[i][0]);
                    var folder = Path.Combine(cards[track], "CLIPAV", "MEDIA", name);
                    Directory.CreateDirectory(folder);
                    var file = Path.Combine(folder, name + ".MP4");
                    File.WriteAllBytes(file, Mp4(clips[i][1], ThumbColor(clips[i][0])));
                    File.SetCreationTime(file, time.AddMinutes(i));
                    File.SetLastWriteTime(file, time.AddMinutes(i));
                }
            }
            return cards;
        }

        public static string TrackFile(string card, int number)
        {
            var letter = card[card.Length - 1];
            var name = string.Format("01{0}_{1:0000}", letter, number);
            return Path.Combine(card, "CLIPAV", "MEDIA", name, name + ".MP4");
        }

        public static Color ThumbColor(int number)
        {
            return Color.FromArgb(255, (number * 40) % 256, 100, 200);
        }

        /// <summary>
        /// positionX: where the clip stands in a multi-screen set (0 for the first screen).
        /// </summary>
        public static byte[] Mp4(int breakPrevious, Color thumbColor, int positionX = 0)
        {
            var sifo = new byte[60];
            sifo[8] = 0x0F;     // 3840
            sifo[10] = 0x08;    // 2160
            sifo[11] = 0x70;
            sifo[37] = (byte)(breakPrevious >> 8);
            sifo[38] = (byte)breakPrevious;
            var satt = new byte[20];
            satt[11] = (byte)(positionX != 0 ? 1 : 0);
            satt[16] = (byte)(positionX >> 8);
            satt[17] = (byte)positionX;

            byte[] png;
            using (var image = new Bitmap(ThumbSize.Width, ThumbSize.Height))
            using (var stream = new MemoryStream())
            {
                using (var g = Graphics.FromImage(image))
                {
                    g.Clear(thumbColor);
                }
                image.Save(stream, ImageFormat.Png);
                png = stream.ToArray();
            }
            // the four bytes before the image hold its length
            var thum = new byte[4 + png.Length];
            thum[2] = (byte)(png.Length >> 8);
            thum[3] = (byte)png.Length;
            Array.Copy(png, 0, thum, 4, png.Length);

            var free = Concat(Atom("sifo", sifo), Atom("satt", satt), Atom("thum", thum));
            return Concat(Atom("ftyp", Encoding.ASCII.GetBytes("mp42\0\0\0\0")), Atom("free", free), Atom("mdat", new byte[512 + breakPrevious]));
        }

        public static byte[] Atom(string type, byte[] payload)
        {
            var size = payload.Length + 8;
            var header = new byte[] { (byte)(size >> 24), (byte)(size >> 16), (byte)(size >> 8), (byte)size };
            return Concat(header, Encoding.ASCII.GetBytes(type), payload);
        }

        static byte[] Concat(params byte[][] parts)
        {
            return parts.SelectMany(p => p).ToArray();
        }
    }
}
