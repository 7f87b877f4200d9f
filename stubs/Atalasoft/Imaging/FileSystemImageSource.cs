// Stand-in for the imaging SDK's page source over a file: written from the program's calls.
// Pages are decoded one at a time as they are asked for, through the registered decoders.
using System;
using Atalasoft.Imaging.Codec;

namespace Atalasoft.Imaging;

public class FileSystemImageSource : IDisposable
{
    readonly string fileName;
    readonly ImageDecoder decoder;
    int next;

    public FileSystemImageSource(string fileName, bool allFrames)
    {
        this.fileName = fileName;
        decoder = RegisteredDecoders.Find(fileName);
        Count = allFrames ? decoder.CountFrames(fileName) : 1;
    }

    public int Count { get; }

    public void Reset() => next = 0;

    public bool HasMoreImages() => next < Count;

    public AtalaImage AcquireNext()
    {
        if (!HasMoreImages()) throw new InvalidOperationException("The source has no more images.");
        return decoder.ReadFrame(fileName, next++).ToImage();
    }

    /// <summary>Drops the source's hold on a page; the page itself stays usable by whoever has it.</summary>
    public void Release(AtalaImage image) { }

    public void Dispose() => next = Count;
}
