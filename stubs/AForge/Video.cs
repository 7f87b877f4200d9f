// Plain stand-in for the AForge webcam library (a device), holding only the members the program uses.
// The camera's frames come from the image files of the folder named by the environment variable
// WELNOZO_WEBCAM (see Video.DirectShow.cs).
using System;
using System.Drawing;

namespace AForge.Video
{
    /// <summary>Raised by a video source for every new frame, on the source's own background thread.</summary>
    public delegate void NewFrameEventHandler(object sender, NewFrameEventArgs eventArgs);

    public class NewFrameEventArgs : EventArgs
    {
        private readonly Bitmap frame;

        public NewFrameEventArgs(Bitmap frame)
        {
            this.frame = frame;
        }

        /// <summary>The frame. It belongs to the video source and is disposed once the handlers return:
        /// clone it to keep it.</summary>
        public Bitmap Frame
        {
            get { return frame; }
        }
    }
}
