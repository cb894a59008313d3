using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace DriveManagerCtrl.Source
{
    // Convert a control's DeviceDpi to a scale relative to 96 DPI.
    internal static class DpiUtil
    {
        public const int BaseDpi = 96;
        /// <summary>
        /// A null control or a non-positive DeviceDpi falls back to 96, so every scale derived from
        /// it is at least meaningful (1.0 at worst).
        /// </summary>
        public static int GetDpi(Control c)
            => (c != null && c.DeviceDpi > 0) ? c.DeviceDpi : BaseDpi;
        // Scalar multiplier (baseline → target-DPI).
        public static float GetScale(Control c) => GetDpi(c) / (float)BaseDpi;
        // Scaled value for an int dimension, rounded to nearest pixel.
        public static int Scale(int value, Control c)
            => (int)Math.Round(value * GetScale(c));
        // Scaled Size for a Size dimension.
        public static Size Scale(Size s, Control c)
        {
            float k = GetScale(c);
            return new Size(
                (int)Math.Round(s.Width  * k),
                (int)Math.Round(s.Height * k));
        }
        // Scaled Point for a Point dimension.
        public static Point Scale(Point p, Control c)
        {
            float k = GetScale(c);
            return new Point(
                (int)Math.Round(p.X * k),
                (int)Math.Round(p.Y * k));
        }
        // Convert a pixel value recorded at a saved DPI to baseline-DPI form.
        // A non-positive saved DPI leaves the value unchanged.
        public static int ToBaseline(int devicePixels, int savedDpi)
            => savedDpi <= 0 ? devicePixels : (int)Math.Round(devicePixels * (BaseDpi / (float)savedDpi));
        // Convert a baseline pixel value to the target control's DPI.
        public static int FromBaseline(int baselinePixels, Control target)
            => (int)Math.Round(baselinePixels * GetScale(target));
        // Per-DPI cache for scaled images.
        // Key = (source-image identity, target-dpi).
        private static readonly Dictionary<(object SrcId, int Dpi), Image> _cache = new Dictionary<(object SrcId, int Dpi), Image>();
        /// <summary>
        /// Returns src itself at or below 96 DPI, so callers must not dispose the result
        /// independently of the source.
        /// </summary>
        public static Image ScaleImage(Image src, int dpi)
        {
            if (src == null) return null;
            if (dpi <= BaseDpi) return src;
            // Keyed by reference identity of src; a different Image object with the same pixels
            // gets its own cache entry.
            var key = (src, dpi);
            if (_cache.TryGetValue(key, out var cached)) return cached;
            float k = dpi / (float)BaseDpi;
            // Example: a 16x16 icon at 144 DPI gives k = 1.5 and a 24x24 bitmap; Math.Max keeps
            // tiny images from reaching zero size.
            int w = Math.Max(1, (int)Math.Round(src.Width  * k));
            int h = Math.Max(1, (int)Math.Round(src.Height * k));
            var bmp = new Bitmap(w, h);
            using (var g = Graphics.FromImage(bmp))
            {
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.PixelOffsetMode   = PixelOffsetMode.HighQuality;
                g.DrawImage(src, 0, 0, w, h);
            }
            // Cached bitmaps are shared across callers and never evicted or disposed here.
            _cache[key] = bmp;
            return bmp;
        }
    }
}
