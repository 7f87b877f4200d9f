// Stand-in for the Tesseract .NET wrapper, written from the program's calls only (fsReconhecer in
// frmDigitalizacao.FotoReconhecimentoPaineis.cs: new TesseractEngine(dataPath, "por", EngineMode),
// Process(Bitmap), Page.GetText(), Dispose() of both). The recognition itself is handed to Debian's
// libtesseract.so.5 through its C API (P/Invoke).
// It always runs the LSTM engine, whatever EngineMode says: Debian's "por" data has no legacy
// (TesseractOnly) model, so asking libtesseract for the legacy engine would fail to initialise.
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Text;

namespace Tesseract
{
    /// <summary>The engine modes of the wrapper. Accepted and ignored: the LSTM engine always runs (see top of file).</summary>
    public enum EngineMode
    {
        TesseractOnly = 0,
        LstmOnly = 1,
        TesseractAndLstm = 2,
        Default = 3
    }

    /// <summary>The result of <see cref="TesseractEngine.Process(Bitmap)"/>: the recognised text.</summary>
    public sealed class Page : IDisposable
    {
        private readonly string text;

        internal Page(string text)
        {
            this.text = text ?? "";
        }

        /// <summary>The recognised text, as libtesseract gives it (lines end with "\n").</summary>
        public string GetText()
        {
            return text;
        }

        /// <summary>Holds only the text, so there is nothing to release.</summary>
        public void Dispose()
        {
        }
    }

    /// <summary>One libtesseract instance, initialised for a language.</summary>
    public sealed class TesseractEngine : IDisposable
    {
        private const string Lib = "libtesseract.so.5";
        private const int OEM_LSTM_ONLY = 1;

        [DllImport(Lib)] private static extern IntPtr TessBaseAPICreate();
        [DllImport(Lib)] private static extern int TessBaseAPIInit2(IntPtr handle, IntPtr datapath, IntPtr language, int oem);
        [DllImport(Lib)] private static extern void TessBaseAPISetImage(IntPtr handle, byte[] imagedata, int width, int height, int bytes_per_pixel, int bytes_per_line);
        [DllImport(Lib)] private static extern void TessBaseAPISetSourceResolution(IntPtr handle, int ppi);
        [DllImport(Lib)] private static extern IntPtr TessBaseAPIGetUTF8Text(IntPtr handle);
        [DllImport(Lib)] private static extern void TessDeleteText(IntPtr text);
        [DllImport(Lib)] private static extern void TessBaseAPIClear(IntPtr handle);
        [DllImport(Lib)] private static extern void TessBaseAPIEnd(IntPtr handle);
        [DllImport(Lib)] private static extern void TessBaseAPIDelete(IntPtr handle);

        private IntPtr handle;

        /// <param name="datapath">Folder of the .traineddata files; null or "" uses libtesseract's default
        /// (Debian: /usr/share/tesseract-ocr/5/tessdata).</param>
        /// <param name="language">Language code(s), e.g. "por".</param>
        /// <param name="engineMode">Ignored: the LSTM engine always runs.</param>
        public TesseractEngine(string datapath, string language, EngineMode engineMode)
        {
            handle = TessBaseAPICreate();
            if (handle == IntPtr.Zero)
                throw new InvalidOperationException("Tesseract: não foi possível criar a instância do libtesseract.");

            IntPtr pPath = string.IsNullOrEmpty(datapath) ? IntPtr.Zero : Utf8(datapath);
            IntPtr pLang = Utf8(language ?? "");
            int rc;
            try
            {
                rc = TessBaseAPIInit2(handle, pPath, pLang, OEM_LSTM_ONLY);
            }
            finally
            {
                if (pPath != IntPtr.Zero) Marshal.FreeHGlobal(pPath);
                Marshal.FreeHGlobal(pLang);
            }
            if (rc != 0)
            {
                TessBaseAPIDelete(handle);
                handle = IntPtr.Zero;
                throw new InvalidOperationException("Tesseract: falha ao iniciar o idioma '" + language + "' (pasta de dados: "
                    + (string.IsNullOrEmpty(datapath) ? "padrão do libtesseract" : datapath)
                    + "). Verifique se o arquivo " + language + ".traineddata está instalado.");
            }
        }

        /// <summary>Recognises the whole bitmap and returns its text.</summary>
        public Page Process(Bitmap image)
        {
            if (handle == IntPtr.Zero) throw new ObjectDisposedException("TesseractEngine");
            if (image == null) throw new ArgumentNullException(nameof(image));

            int width = image.Width, height = image.Height;
            int stride = width * 3;
            byte[] rgb = new byte[stride * height];

            // Any pixel format (1bpp, indexed, 32bpp with alpha...) is drawn onto white 24bpp, then BGR -> RGB.
            using (Bitmap b24 = new Bitmap(width, height, PixelFormat.Format24bppRgb))
            {
                using (Graphics g = Graphics.FromImage(b24))
                {
                    g.Clear(Color.White);
                    g.DrawImage(image, new Rectangle(0, 0, width, height), 0, 0, width, height, GraphicsUnit.Pixel);
                }
                BitmapData data = b24.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                try
                {
                    byte[] row = new byte[Math.Abs(data.Stride)];
                    for (int y = 0; y < height; y++)
                    {
                        Marshal.Copy(IntPtr.Add(data.Scan0, y * data.Stride), row, 0, row.Length);
                        int o = y * stride;
                        for (int x = 0; x < width; x++)
                        {
                            rgb[o + x * 3] = row[x * 3 + 2];
                            rgb[o + x * 3 + 1] = row[x * 3 + 1];
                            rgb[o + x * 3 + 2] = row[x * 3];
                        }
                    }
                }
                finally
                {
                    b24.UnlockBits(data);
                }
            }

            int dpi = (int)Math.Round(image.HorizontalResolution);
            TessBaseAPISetImage(handle, rgb, width, height, 3, stride);
            TessBaseAPISetSourceResolution(handle, dpi >= 70 ? dpi : 300);

            IntPtr pText = TessBaseAPIGetUTF8Text(handle);
            string text = "";
            if (pText != IntPtr.Zero)
            {
                try { text = FromUtf8(pText); }
                finally { TessDeleteText(pText); }
            }
            TessBaseAPIClear(handle);
            return new Page(text);
        }

        public void Dispose()
        {
            if (handle != IntPtr.Zero)
            {
                TessBaseAPIEnd(handle);
                TessBaseAPIDelete(handle);
                handle = IntPtr.Zero;
            }
            GC.SuppressFinalize(this);
        }

        ~TesseractEngine()
        {
            if (handle != IntPtr.Zero)
            {
                TessBaseAPIEnd(handle);
                TessBaseAPIDelete(handle);
                handle = IntPtr.Zero;
            }
        }

        private static IntPtr Utf8(string s)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(s);
            IntPtr p = Marshal.AllocHGlobal(bytes.Length + 1);
            Marshal.Copy(bytes, 0, p, bytes.Length);
            Marshal.WriteByte(p, bytes.Length, 0);
            return p;
        }

        private static string FromUtf8(IntPtr p)
        {
            int len = 0;
            while (Marshal.ReadByte(p, len) != 0) len++;
            byte[] bytes = new byte[len];
            Marshal.Copy(p, bytes, 0, len);
            return Encoding.UTF8.GetString(bytes);
        }
    }
}
