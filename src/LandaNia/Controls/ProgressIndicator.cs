/*
 * Draws a ring of circles in which the darkest circle advances one slot on each timer tick, with a
 * fading tail behind it, plus an optional percentage in the middle. Start and Stop only drive the
 * timer. The head position survives a Stop, so a later Start resumes where it left off. Every
 * property change calls Invalidate, and OnPaint recomputes all geometry from the current client
 * size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace LandaNia.Controls
{
    // 処理中に円が回転するインジケータ
    public class ProgressIndicator : Control
    {
        private Timer _timer;
        private int _headPosition;
        private int _numberOfCircles = 8;
        private int _numberOfVisibleCircles = 8;
        private Color _circleColor = Color.Black;
        private float _percentage;
        private RotationType _rotation = RotationType.Clockwise;

        public ProgressIndicator()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer
                | ControlStyles.ResizeRedraw | ControlStyles.UserPaint
                | ControlStyles.SupportsTransparentBackColor, true);

            // A Windows Forms timer ticks on the UI thread, so timer_Tick can change state and
            // invalidate without marshalling.
            _timer = new Timer();
            _timer.Interval = 100;
            _timer.Tick += timer_Tick;
        }

        /// <summary>
        /// 1コマの間隔（ミリ秒）
        /// </summary>
        [DefaultValue(100)]
        public int AnimationSpeed
        {
            get { return _timer.Interval; }
            set { _timer.Interval = value; }
        }

        public Color CircleColor
        {
            get { return _circleColor; }
            set
            {
                _circleColor = value;
                Invalidate();
            }
        }

        [DefaultValue(8)]
        public int NumberOfCircles
        {
            get { return _numberOfCircles; }
            set
            {
                _numberOfCircles = Math.Max(1, value);
                Invalidate();
            }
        }

        [DefaultValue(8)]
        public int NumberOfVisibleCircles
        {
            get { return _numberOfVisibleCircles; }
            set
            {
                _numberOfVisibleCircles = Math.Max(1, value);
                Invalidate();
            }
        }

        /// <summary>
        /// 中央に表示する進捗（0より大きい場合のみ表示）
        /// </summary>
        [DefaultValue(0F)]
        public float Percentage
        {
            get { return _percentage; }
            set
            {
                _percentage = value;
                Invalidate();
            }
        }

        public void Start()
        {
            _timer.Start();
        }

        public void Stop()
        {
            _timer.Stop();
            Invalidate();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // Adding _numberOfCircles keeps the dividend non-negative if the rotation step is
            // negative: with head 0, step -1 and 8 circles, (0 - 1 + 8) % 8 = 7. The modulo also
            // pulls the head back into range after NumberOfCircles shrinks.
            _headPosition = (_headPosition + (int)_rotation + _numberOfCircles) % _numberOfCircles;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            float size = Math.Min(ClientSize.Width, ClientSize.Height);
            float circleRadius = size / 10F;
            // The ring is inset by one circle radius plus one pixel so the circles stay inside the
            // square. For a 100-pixel side, each circle has radius 10 and its centre sits 39 from
            // the middle, so its edge reaches 49.
            float ringRadius = size / 2F - circleRadius - 1F;
            PointF center = new PointF(ClientSize.Width / 2F, ClientSize.Height / 2F);
            int visible = Math.Min(_numberOfVisibleCircles, _numberOfCircles);

            // 先頭の円ほど濃く、回転と逆向きに薄くなっていく
            for (int i = 0; i < visible; i++)
            {
                // Trailing circles step backwards against the rotation. The double modulo handles
                // negative values, e.g. head 1, i 3, step 1, 8 circles: (1 - 3) % 8 = -2, then (-2
                // + 8) % 8 = 6.
                int position = ((_headPosition - i * (int)_rotation) % _numberOfCircles + _numberOfCircles) % _numberOfCircles;
                // Position 0 is at the top, and because screen y grows downward, rising angles
                // move clockwise.
                double angle = 2.0 * Math.PI * position / _numberOfCircles - Math.PI / 2.0;
                float x = center.X + ringRadius * (float)Math.Cos(angle);
                float y = center.Y + ringRadius * (float)Math.Sin(angle);
                // Opacity falls linearly: with 8 visible circles the head gets 255 and the last
                // circle gets 255 * 1 / 8 = 31.
                int alpha = 255 * (visible - i) / visible;
                using (Brush brush = new SolidBrush(Color.FromArgb(alpha, _circleColor)))
                {
                    e.Graphics.FillEllipse(brush, x - circleRadius, y - circleRadius, circleRadius * 2F, circleRadius * 2F);
                }
            }

            if (_percentage > 0F)
            {
                TextRenderer.DrawText(e.Graphics, string.Format("{0:0}%", _percentage), Font,
                    ClientRectangle, ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
