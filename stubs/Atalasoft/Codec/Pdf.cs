// Stand-in for the imaging SDK's PDF codec: written from the program's calls. Pages are written with
// PDFsharp (one page per image, sized from its pixels and resolution) and read by rasterising each
// page with Debian's poppler-utils (pdfinfo counts the pages, pdftoppm draws them).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text.RegularExpressions;
using Atalasoft.PdfDoc;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.Structure;
using PdfSharp.UniversalAccessibility;

namespace Atalasoft.Imaging.Codec.Pdf;

public enum PdfCompressionMode
{
    Flate
}

public class PdfEncoder : ImageEncoder
{
    /// <summary>PDF/A, the one type there is.</summary>
    public PdfDocumentType DocumentType { get; set; }

    /// <summary>Kept as set: with Flate every page is stored losslessly.</summary>
    public int JpegQuality { get; set; } = 80;

    public PdfCompressionMode Mode { get; set; }

    internal override void Write(string fileName, IList<AtalaImage> pages)
    {
        var streams = new List<MemoryStream>();
        try
        {
            var doc = new PdfDocument();
            // PDFsharp makes a PDF/A document tagged, so each page picture goes in as a figure.
            doc.SetPdfA();
            StructureBuilder tags = UAManager.ForDocument(doc).StructureBuilder;
            foreach (AtalaImage page in pages)
            {
                // PNG keeps 1-bit, grey and colour pages lossless; PDFsharp stores it Flate-compressed.
                var ms = new MemoryStream();
                streams.Add(ms);
                page.Bitmap.Save(ms, ImageFormat.Png);
                ms.Position = 0;
                XImage image = XImage.FromStream(ms);
                PdfPage p = doc.AddPage();
                p.Width = XUnit.FromPoint(page.Width * 72.0 / page.Resolution.X);
                p.Height = XUnit.FromPoint(page.Height * 72.0 / page.Resolution.Y);
                using (XGraphics g = XGraphics.FromPdfPage(p))
                {
                    tags.BeginElement(PdfIllustrationElementTag.Figure, "Page " + doc.PageCount, new XRect(0, 0, p.Width.Point, p.Height.Point));
                    g.DrawImage(image, 0, 0, p.Width.Point, p.Height.Point);
                    tags.End();
                }
            }
            doc.Save(fileName);
        }
        finally
        {
            streams.ForEach(s => s.Dispose());
        }
    }
}

public class PdfDecoder : ImageDecoder
{
    /// <summary>Dots per inch the pages are drawn at.</summary>
    public int Resolution { get; set; } = 96;

    internal override bool Accepts(byte[] head) =>
        System.Text.Encoding.ASCII.GetString(head).Contains("%PDF-");

    internal override int CountFrames(string fileName)
    {
        Match m = Regex.Match(Run("pdfinfo", Quote(fileName)), @"^Pages:\s+(\d+)", RegexOptions.Multiline);
        if (!m.Success) throw new InvalidDataException("Cannot count the pages of " + fileName + ".");
        return int.Parse(m.Groups[1].Value);
    }

    internal override Raster ReadFrame(string fileName, int frame)
    {
        string dir = Path.Combine(Path.GetTempPath(), "pdfpage-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        try
        {
            int page = frame + 1;
            Run("pdftoppm", "-r " + Resolution + " -f " + page + " -l " + page + " -png " + Quote(fileName) + " " + Quote(Path.Combine(dir, "p")));
            string[] files = Directory.GetFiles(dir, "*.png");
            if (files.Length == 0) throw new InvalidDataException("Page " + page + " of " + fileName + " could not be drawn.");
            using (var bmp = new Bitmap(new MemoryStream(File.ReadAllBytes(files[0]))))
            {
                Raster r = Raster.FromBitmap(bmp);
                r.DpiX = r.DpiY = Resolution;
                return r;
            }
        }
        finally
        {
            Directory.Delete(dir, true);
        }
    }

    static string Quote(string path)
    {
        if (Path.DirectorySeparatorChar == '/') path = path.Replace('\\', '/');
        return "\"" + Path.GetFullPath(path).Replace("\"", "\\\"") + "\"";
    }

    static string Run(string program, string arguments)
    {
        var info = new ProcessStartInfo(program, arguments)
        {
            UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true, CreateNoWindow = true
        };
        using (Process p = Process.Start(info))
        {
            var error = p.StandardError.ReadToEndAsync();
            string output = p.StandardOutput.ReadToEnd();
            p.WaitForExit();
            if (p.ExitCode != 0) throw new InvalidDataException(program + " failed: " + error.Result.Trim());
            return output;
        }
    }
}
