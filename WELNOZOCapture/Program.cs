using System;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace _WELNOZO_Capture
{
    internal static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            bool isSingleInstance;
            // Prevent multi-instance of the main Form
            Mutex firstInstanceMutex = new Mutex(true, "WELNOZO-Desktop", out isSingleInstance);
            // A second copy exits before reading its arguments, so files passed to it are not
            // copied.
            if (!isSingleInstance)
            {
                // Don't allow another instance to run when we already have one
                return;
            }

            if (args.Length > 0)
            {
                // ToLower makes the match case-insensitive: "Scan.PDF" gives "pdf".
                foreach (var name in args)
                {
                    // Gets the received filetype
                    var fileExt = Path.GetExtension(name).Replace(".", "").ToLower();

                    // Verifies if the filetype found is acceptable 
                    if (fileExt == "pdf" |fileExt == "tif" |fileExt == "tiff" |fileExt == "jpg" |fileExt == "png" |fileExt == "bmp" |fileExt == "wmf")
                    {
                        // Gets the filename with it's extension
                        string filename = Path.GetFileName(name);

                        // Copies the file to the HotFolder
                        try
                        {
                            // Copy never overwrites; an existing name or a missing folder throws,
                            // and only that file is skipped, with a message.
                            File.Copy(name, global.gsDirHotFolder + filename);
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show("O arquivo " + filename + " não foi copiado para a pasta de arquivos.\n" + ex.Message, "MENSAGEM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }

                    }
                }
            }


            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new frmLogin());

            // Keeps the mutex reachable until the login form closes, so collection cannot release
            // it early.
            GC.KeepAlive(firstInstanceMutex);
        }
    }
}
