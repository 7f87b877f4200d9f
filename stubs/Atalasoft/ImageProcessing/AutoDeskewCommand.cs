// Stand-in for the imaging SDK's automatic deskew: written from the program's calls. The skew is
// the angle, within 10 degrees either way, at which the dark pixels' projection onto the page's
// height is most uneven (text lines fall into the fewest rows); the page is then turned back by it.
using System;
using System.Collections.Generic;
using System.Drawing;
using Atalasoft.Imaging.ImageProcessing.Transforms;

namespace Atalasoft.Imaging.ImageProcessing.Document;

/// <summary>Both modes keep the page's size: what turns out of it is cut and the corners it uncovers take the background colour.</summary>
public enum AutoDeskewCropMode { Trim, AutoCropOrPad }

public class AutoDeskewCommand : ImageCommand
{
    public Color BackgroundColor { get; set; } = Color.White;

    public AutoDeskewCropMode CropMode { get; set; }

    /// <summary>Search steps after the 0.5 degree pass: 1 refines to 0.1 degree, 2 or more to 0.02 degree.</summary>
    public int Precision { get; set; } = 1;

    /// <summary>Kept as set: the angle always comes from all dark pixels.</summary>
    public bool ExtractBoundary { get; set; }

    internal override Raster Process(Raster s)
    {
        double skew = FindSkew(s);
        return Math.Abs(skew) < 0.05 ? s : RotateCommand.Rotate(s, -skew, BackgroundColor, s.Width, s.Height);
    }

    /// <summary>The clockwise tilt of the page's text lines, in degrees.</summary>
    double FindSkew(Raster s)
    {
        int w = s.Width, h = s.Height, step = Math.Max(1, w / 800);
        bool[] dark = s.DarkMask();
        var xs = new List<int>();
        var ys = new List<int>();
        for (int y = 0; y < h; y++)
            for (int x = 0; x < w; x += step)
                if (dark[y * w + x]) { xs.Add(x); ys.Add(y); }
        if (xs.Count < 50) return 0;
        var bins = new long[h + 2 * w + 2];
        double best = 0, span = 10, pace = 0.5;
        for (int pass = 0; pass <= Math.Min(2, Math.Max(0, Precision)); pass++)
        {
            double centre = best, top = double.MinValue;
            for (double a = centre - span; a <= centre + span + 1e-9; a += pace)
            {
                double rad = a * Math.PI / 180, sin = Math.Sin(rad), cos = Math.Cos(rad), score = 0;
                Array.Clear(bins, 0, bins.Length);
                for (int i = 0; i < xs.Count; i++) bins[(int)(ys[i] * cos - xs[i] * sin) + w]++;
                foreach (long n in bins) score += n * (double)n;
                if (score > top) { top = score; best = a; }
            }
            span = pace;
            pace /= 5;
        }
        return best;
    }
}
