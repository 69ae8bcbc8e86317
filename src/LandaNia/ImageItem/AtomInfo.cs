/*
 * Holds the values read from a clip file's sifo, satt and thum atoms: frame size, file-break and
 * sample counts, the multi-screen layout and the thumbnail image. It has no logic of its own;
 * every property is a plain settable value.
 */
using System.Drawing;

namespace LandaNia.ImageItem
{
    /// <summary>
    /// AtomInfoBuilder が読み取ったクリップファイルのアトム情報
    /// </summary>
    public class AtomInfo
    {
        // sifo
        public Size Size { get; set; }
        public ushort FileBreakPreviousNumber { get; set; }
        public uint LastVideoChunkSize { get; set; }
        public uint FirstVideoSampleSize { get; set; }
        public uint FileBreakContinuousVideoSamples { get; set; }
        public uint FileBreakContinuousAudioSamples { get; set; }

        // satt
        public bool Overlap { get; set; }
        public bool IsMultipleScreen { get; set; }
        public Size CombinedSize { get; set; }
        public Point Position { get; set; }

        // thum
        public Image ThumbnailImage { get; set; }
    }
}
