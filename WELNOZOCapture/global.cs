/*
 * Static fields and properties shared across the application: the logged-in user's object,
 * credentials and folders, the document, organizational and process trees, and settings-based
 * folder paths.
 */
using System.Security.Cryptography;
using System.Windows.Forms;

namespace _WELNOZO_Capture
{
    static class @global
    {
        /// <summary>
        /// Declared dynamic, so member access on it is resolved only at run time.
        /// </summary>
        public static dynamic gobjLogin;

        public static solveNor.cRetArvoreDocumental garvoreDocumental { get; set; }
        public static solveNor.cRetArvoreOrganizacional garvoreOrganizacional { get; set; }
        public static solveNor.cRetArvoreProcessos garvoreProcessos { get; set; }
        public static string gsDirUsuarioLogado { get; set; }
        /// <summary>
        /// Ends with a directory separator because callers append a file name by plain
        /// concatenation; with DirWelnozo "C:\W" this yields "C:\W\WELNOZO-HotFolder\".
        /// </summary>
        public static string gsDirHotFolder { get; set; } = System.IO.Path.Combine(Properties.Settings.Default.DirWelnozo, "WELNOZO-HotFolder") + System.IO.Path.DirectorySeparatorChar;
        public static string gsUsuario { get; set; }
        public static string gsSenha { get; set; }
        public static string gsNomeFotoWebcam { get; set; }

        public static string gsExternalBaseURL = Properties.Settings.Default.ExternalBaseURL;
        
        public static string cVERSAO = "";

        public static string gsDirApp = "";

        public static string gsDirArquivos = "";
        public static string gsDirTemp = "";

        public static string gsFilaEnvio = "";
    }
}
