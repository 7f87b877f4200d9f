// Stand-in for the imaging SDK's document clean-up commands: written from the program's calls.
// "Dark" means darker than mid grey; what a command removes turns white. Each works on 1-bit, 8-bit
// grey and 24-bit colour pages alike. SpeedFactor is kept as set: every command runs one way.
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Atalasoft.Imaging.ImageProcessing.Document;

public enum RunSpeed { Best, Fastest }

public enum ImageEdges { Automatic, Left }

public enum LineOrientations { Horizontal, Vertical }

/// <summary>Thicken and Dilate grow the light paper into the strokes (lighter, thinner text); Thin and Erode shrink it (darker, bolder text).</summary>
public enum MorphoDocumentMode { Thicken, Thin, Dilate, Erode }

/// <summary>Removes isolated dark specks (8-connected groups smaller than about 0.35 mm across).</summary>
public class DocumentDespeckleCommand : ImageCommand
{
    internal override Raster Process(Raster s)
    {
        s.Whiten(Blobs.Small(s.DarkMask(), s.Width, s.Height, Blobs.SpeckArea(s, 70)));
        return s;
    }
}

public class BlankPageDetectionResults : ImageResults
{
    internal BlankPageDetectionResults(AtalaImage image, bool blank) : base(image) { IsImageBlank = blank; }

    public bool IsImageBlank { get; }
}

/// <summary>A page is blank when under 0.03 % of it is dark, leaving out a 3 % band along the edges (scanner shadows) and, with Denoise, specks under about 0.85 mm across.</summary>
public class BlankPageDetectionCommand : ImageCommand
{
    public bool Denoise { get; set; }

    internal override Raster Process(Raster s) => s;

    internal override ImageResults Run(Raster s)
    {
        int w = s.Width, h = s.Height, mx = w * 3 / 100, my = h * 3 / 100;
        bool[] dark = s.DarkMask();
        bool[] specks = Denoise ? Blobs.Small(dark, w, h, Blobs.SpeckArea(s, 30)) : new bool[dark.Length];
        long count = 0;
        for (int y = my; y < h - my; y++)
            for (int x = mx; x < w - mx; x++)
                if (dark[y * w + x] && !specks[y * w + x]) count++;
        return new BlankPageDetectionResults(s.ToImage(), count < (w - 2 * mx) * (long)(h - 2 * my) * 0.0003);
    }
}

/// <summary>Dark regions that touch the page's edges (scanner borders) turn white: a flood fill from the edges.</summary>
public class AdvancedBorderRemovalCommand : ImageCommand
{
    public RunSpeed SpeedFactor { get; set; }

    internal override Raster Process(Raster s)
    {
        int w = s.Width, h = s.Height;
        bool[] dark = s.DarkMask(), seen = new bool[dark.Length];
        var stack = new Stack<int>();
        var part = new List<int>();
        for (int i = 0; i < dark.Length; i++)
        {
            int x = i % w, y = i / w;
            if ((x == 0 || y == 0 || x == w - 1 || y == h - 1) && dark[i] && !seen[i])
                Blobs.Fill(dark, seen, w, h, i, stack, part, 0);
        }
        s.Whiten(seen);
        return s;
    }
}

/// <summary>Cuts the white margins away, keeping a 1.3 mm rim around what is on the page (specks ignored).</summary>
public class MarginCropCommand : ImageCommand
{
    public RunSpeed SpeedFactor { get; set; }

    internal override Raster Process(Raster s)
    {
        int w = s.Width, h = s.Height, x0 = w, y0 = h, x1 = -1, y1 = -1;
        bool[] dark = s.DarkMask(), specks = Blobs.Small(dark, w, h, Blobs.SpeckArea(s, 50));
        for (int y = 0; y < h; y++)
            for (int x = 0; x < w; x++)
                if (dark[y * w + x] && !specks[y * w + x])
                {
                    x0 = Math.Min(x0, x); x1 = Math.Max(x1, x); y0 = Math.Min(y0, y); y1 = Math.Max(y1, y);
                }
        if (x1 < 0) return s;
        int pad = (int)(s.Dpi / 20);
        return s.Crop(Rectangle.FromLTRB(x0 - pad, y0 - pad, x1 + 1 + pad, y1 + 1 + pad));
    }
}

/// <summary>Whitens round solid dark blobs 4 to 10 mm across within 25 mm of the left edge (Left) or any edge (Automatic).</summary>
public class HolePunchRemovalCommand : ImageCommand
{
    public RunSpeed SpeedFactor { get; set; }

    public ImageEdges HolePunchLocation { get; set; }

    internal override Raster Process(Raster s)
    {
        int w = s.Width, h = s.Height;
        double mm = s.Dpi / 25.4;
        int min = (int)(4 * mm), max = (int)(10 * mm) + 1, band = (int)(25 * mm);
        var holes = new bool[w * h];
        Blobs.ForEach(s.DarkMask(), w, h, max * max, (part, area) =>
        {
            if (area > max * max || area < min * min / 2) return;
            int x0 = w, y0 = h, x1 = 0, y1 = 0;
            foreach (int p in part)
            {
                x0 = Math.Min(x0, p % w); x1 = Math.Max(x1, p % w); y0 = Math.Min(y0, p / w); y1 = Math.Max(y1, p / w);
            }
            int bw = x1 - x0 + 1, bh = y1 - y0 + 1;
            double fill = area / (double)(bw * bh);
            bool round = bw >= min && bw <= max && bh >= min && bh <= max && Math.Abs(bw - bh) * 4 <= Math.Max(bw, bh) && fill > 0.6 && fill < 0.95;
            bool nearEdge = x1 < band || (HolePunchLocation == ImageEdges.Automatic && (x0 >= w - band || y1 < band || y0 >= h - band));
            if (round && nearEdge) foreach (int p in part) holes[p] = true;
        });
        s.Whiten(holes);
        return s;
    }
}

/// <summary>Whitens straight dark runs of at least 19 mm that are at most 0.85 mm thick; with ReconnectBrokenCharacters a run stays where a stroke crosses it.</summary>
public class LineRemovalCommand : ImageCommand
{
    public RunSpeed SpeedFactor { get; set; }

    public bool ReconnectBrokenCharacters { get; set; }

    public LineOrientations Orientation { get; set; }

    internal override Raster Process(Raster s)
    {
        bool vertical = Orientation == LineOrientations.Vertical;
        int w = s.Width, h = s.Height;
        double dpi = vertical ? s.DpiY : s.DpiX;
        bool[] dark = s.DarkMask();
        if (vertical) { dark = Transpose(dark, w, h); (w, h) = (h, w); }
        bool[] remove = HorizontalLines(dark, w, h, (int)Math.Max(30, dpi * 0.75), (int)Math.Max(2, dpi / 30));
        s.Whiten(vertical ? Transpose(remove, w, h) : remove);
        return s;
    }

    bool[] HorizontalLines(bool[] dark, int w, int h, int minLength, int maxThickness)
    {
        var run = new bool[dark.Length];
        for (int y = 0; y < h; y++)
            for (int x = 0; x < w;)
            {
                int end = x;
                while (end < w && dark[y * w + end]) end++;
                if (end - x >= minLength) for (int i = x; i < end; i++) run[y * w + i] = true;
                x = end + 1;
            }
        // Down each column, a thin stack of run pixels is a line; a tall one is a dark area.
        var remove = new bool[dark.Length];
        for (int x = 0; x < w; x++)
            for (int y = 0; y < h;)
            {
                int end = y;
                while (end < h && run[end * w + x]) end++;
                bool crossed = ReconnectBrokenCharacters && y > 0 && end < h && dark[(y - 1) * w + x] && dark[end * w + x];
                if (end > y && end - y <= maxThickness && !crossed)
                    for (int i = y; i < end; i++) remove[i * w + x] = true;
                y = end + 1;
            }
        return remove;
    }

    static bool[] Transpose(bool[] m, int w, int h)
    {
        var t = new bool[m.Length];
        for (int y = 0; y < h; y++)
            for (int x = 0; x < w; x++) t[x * h + y] = m[y * w + x];
        return t;
    }
}

/// <summary>A 2 x 2 grey-level dilation (lightest neighbour) or erosion (darkest neighbour) on every channel.</summary>
public class MorphoDocumentCommand : ImageCommand
{
    public MorphoDocumentMode Mode { get; set; }

    internal override Raster Process(Raster s)
    {
        bool lighter = Mode == MorphoDocumentMode.Thicken || Mode == MorphoDocumentMode.Dilate;
        int c = s.Channels, w = s.Width, h = s.Height;
        byte[] a = s.Data, b = new byte[a.Length];
        for (int i = 0; i < a.Length; i++)
            b[i] = (i / c) % w == w - 1 ? a[i] : Pick(a[i], a[i + c], lighter);
        for (int i = 0; i < a.Length; i++)
            a[i] = i / c / w == h - 1 ? b[i] : Pick(b[i], b[i + w * c], lighter);
        return s;
    }

    static byte Pick(byte p, byte q, bool lighter) => lighter ? Math.Max(p, q) : Math.Min(p, q);
}

internal static class Blobs
{
    /// <summary>The area, in pixels, of a square 1/divisor inch across (at least 2).</summary>
    public static int SpeckArea(Raster s, double divisor) => Math.Max(2, (int)Math.Pow(s.Dpi / divisor, 2));

    /// <summary>Marks the 8-connected dark groups of at most maxArea pixels.</summary>
    public static bool[] Small(bool[] dark, int w, int h, int maxArea)
    {
        var small = new bool[dark.Length];
        ForEach(dark, w, h, maxArea + 1, (part, area) => { if (area <= maxArea) foreach (int p in part) small[p] = true; });
        return small;
    }

    /// <summary>Calls visit for each 8-connected dark group with up to keep of its pixels and its full area.</summary>
    public static void ForEach(bool[] dark, int w, int h, int keep, Action<List<int>, int> visit)
    {
        var seen = new bool[dark.Length];
        var stack = new Stack<int>();
        var part = new List<int>();
        for (int i = 0; i < dark.Length; i++)
            if (dark[i] && !seen[i]) visit(part, Fill(dark, seen, w, h, i, stack, part, keep));
    }

    /// <summary>Marks in seen the dark group holding start; part gets up to keep of its pixels. Returns its area.</summary>
    public static int Fill(bool[] dark, bool[] seen, int w, int h, int start, Stack<int> stack, List<int> part, int keep)
    {
        part.Clear();
        seen[start] = true;
        stack.Push(start);
        int area = 0;
        while (stack.Count > 0)
        {
            int p = stack.Pop(), px = p % w, py = p / w;
            if (area++ < keep) part.Add(p);
            for (int ny = Math.Max(0, py - 1); ny <= Math.Min(h - 1, py + 1); ny++)
                for (int nx = Math.Max(0, px - 1); nx <= Math.Min(w - 1, px + 1); nx++)
                {
                    int n = ny * w + nx;
                    if (dark[n] && !seen[n]) { seen[n] = true; stack.Push(n); }
                }
        }
        return area;
    }
}
