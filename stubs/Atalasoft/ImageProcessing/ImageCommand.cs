// Stand-in for the imaging SDK's image command base, its results and the crop and pixel-format
// commands: written from the program's calls. A command never changes the image it is given; it
// returns a new one in ImageResults.Image.
using System;
using System.Drawing;

namespace Atalasoft.Imaging.ImageProcessing;

public class ImageResults
{
    internal ImageResults(AtalaImage image) { Image = image; }

    public AtalaImage Image { get; }
}

public abstract class ImageCommand
{
    internal static readonly PixelFormat[] AllFormats = { PixelFormat.Pixel24bppBgr, PixelFormat.Pixel8bppGrayscale, PixelFormat.Pixel1bppIndexed };
    internal static readonly PixelFormat[] ToneFormats = { PixelFormat.Pixel8bppGrayscale, PixelFormat.Pixel24bppBgr };

    /// <summary>When set, an image of an unsupported format is first converted to the first supported one.</summary>
    public bool ApplyToAnyPixelFormat { get; set; }

    internal virtual PixelFormat[] SupportedFormats => AllFormats;

    public virtual bool IsPixelFormatSupported(PixelFormat pixelFormat) => Array.IndexOf(SupportedFormats, pixelFormat) >= 0;

    public virtual ImageResults Apply(AtalaImage image)
    {
        if (image == null) throw new ArgumentNullException(nameof(image));
        Raster source = image.ToRaster();
        if (!IsPixelFormatSupported(image.PixelFormat))
        {
            if (!ApplyToAnyPixelFormat)
                throw new NotSupportedException(GetType().Name + " does not work on " + image.PixelFormat + " images.");
            source = source.Convert(SupportedFormats[0]);
        }
        return Run(source);
    }

    internal virtual ImageResults Run(Raster source) => new ImageResults(Process(source).ToImage());

    /// <summary>The command's work on a private copy of the page, which it may change and return.</summary>
    internal abstract Raster Process(Raster source);
}

public class CropCommand : ImageCommand
{
    public Rectangle CropRect { get; set; }

    internal override Raster Process(Raster source) => source.Crop(CropRect);
}

public class ChangePixelFormatCommand : ImageCommand
{
    /// <summary>1-bit black and white, 8-bit grey or 24-bit colour.</summary>
    public PixelFormat NewPixelFormat { get; set; } = PixelFormat.Pixel8bppGrayscale;

    internal override Raster Process(Raster source) => source.Convert(NewPixelFormat);
}
