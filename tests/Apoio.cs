/*
 * Runs the job tests against a local DocPortal.Servidor instead of the real portal. The server
 * listens on a free loopback port and works on a temporary copy of the JSON files, and
 * global.gsExternalBaseURL is pointed at it. Sessao then fills the login globals and the tree
 * globals through the same client calls a login makes, and gives each session its own folders. The
 * remaining helpers reach private members by reflection, pump the WinForms message loop, write
 * test images and answer modal dialogs from a timer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using _WELNOZO_Capture;

namespace WELNOZOCapture.Tests
{
    /// <summary>
    /// Shared set-up of the job tests: the portal replacement on a free loopback port over a copy
    /// of its data, the session folders under a temp folder, and reflection on the forms' private
    /// handlers.
    /// </summary>
    static class Apoio
    {
        /// <summary>
        /// Null until the first IniciaPortal. After that one server and one data copy serve every
        /// later test in the process, so numerators and documents captured into recebidos by one
        /// test are still there for the next.
        /// </summary>
        static DocPortal.Servidor servidor;
        public static string PastaDados, PastaBase;

        public static void IniciaPortal()
        {
            if (servidor != null) return;
            PastaBase = Path.Combine(Path.GetTempPath(), "welnozo-testes-" + Guid.NewGuid().ToString("N"));
            PastaDados = Path.Combine(PastaBase, "dados");
            Directory.CreateDirectory(PastaDados);
            // Only the *.json files next to the test binaries are copied, so tests change the copy
            // and never the originals.
            foreach (var f in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dados"), "*.json"))
                File.Copy(f, Path.Combine(PastaDados, Path.GetFileName(f)));
            // Port 0 lets Start pick a free port, so UrlBase is read only after Start.
            servidor = new DocPortal.Servidor(0, PastaDados);
            servidor.Start();
            global.gsExternalBaseURL = servidor.UrlBase;
        }

        /// <summary>Sets the globals that a login sets, with fresh folders, and returns the base folder.</summary>
        public static string Sessao(string usuario = "operador", string senha = "senha123")
        {
            IniciaPortal();
            // The login must exist in the copied usuarios.json, because
            // gobjLogin.Usuario.CodUsuario and CodEmpresa are read further down.
            global.gobjLogin = solveNor.util.fobjAutenticarUsuario(usuario, senha, global.gsExternalBaseURL);
            global.gsUsuario = usuario;
            global.gsSenha = senha;
            // A new GUID folder on each call keeps the files of different sessions apart while
            // they all share one server. Every folder global ends with the directory separator,
            // and none of these folders is created here.
            string baseSessao = Path.Combine(PastaBase, Guid.NewGuid().ToString("N")) + Path.DirectorySeparatorChar;
            global.gsDirHotFolder = global.gsDirArquivos = baseSessao + "arquivos" + Path.DirectorySeparatorChar;
            global.gsDirTemp = baseSessao + "temp" + Path.DirectorySeparatorChar;
            global.gsFilaEnvio = baseSessao + "fila" + Path.DirectorySeparatorChar;
            solveNor.cRetArvoreDocumental doc = null;
            solveNor.cRetArvoreOrganizacional org = null;
            solveNor.cRetArvoreProcessos proc = null;
            string erro = "";
            // The user and company codes go in as strings, and the three trees come back through
            // the ref arguments.
            new solveNor.cLogin().GetArvores(global.gobjLogin.Usuario.CodUsuario.ToString(), global.gobjLogin.Usuario.CodEmpresa.ToString(), global.gsExternalBaseURL, ref doc, ref org, ref proc, ref erro);
            global.garvoreDocumental = doc;
            global.garvoreOrganizacional = org;
            global.garvoreProcessos = proc;
            return baseSessao;
        }

        public static object Chama(object alvo, string metodo, params object[] args)
        {
            // Takes the first method found with this name and this number of arguments, whether
            // public or not and instance or static. Argument types are not compared, so overloads
            // that differ only in type cannot be told apart.
            var m = alvo.GetType().GetMethods(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .First(x => x.Name == metodo && x.GetParameters().Length == args.Length);
            try { return m.Invoke(alvo, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        public static T Campo<T>(object alvo, string nome) =>
            (T)alvo.GetType().GetField(nome, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(alvo);

        /// <summary>Runs the message loop for a while, so timers, BeginInvoke and painting happen.</summary>
        public static void Espera(int ms, Func<bool> ate = null)
        {
            // The deadline is on the wall clock, and ate is checked before each pass. For example,
            // Espera(500) makes about 25 passes of DoEvents plus a 20 ms sleep, unless ate turns
            // true sooner.
            var fim = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < fim && (ate == null || !ate()))
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        /// <summary>Makes an image file of the given size and colour, with a dark bar across it.</summary>
        public static string Imagem(string pasta, string nome, int largura = 400, int altura = 300, bool branca = false)
        {
            Directory.CreateDirectory(pasta);
            string caminho = Path.Combine(pasta, nome);
            using (var bmp = new System.Drawing.Bitmap(largura, altura))
            using (var g = System.Drawing.Graphics.FromImage(bmp))
            {
                g.Clear(System.Drawing.Color.White);
                if (!branca)
                {
                    // For 400x300 the bar is at (50,100) with size 300x50, and the ellipse is at
                    // (100,200) with size 80x60.
                    g.FillRectangle(System.Drawing.Brushes.DarkBlue, largura / 8, altura / 3, largura * 3 / 4, altura / 6);
                    g.FillEllipse(System.Drawing.Brushes.Red, largura / 4, altura * 2 / 3, largura / 5, altura / 5);
                }
                // This changes only the resolution metadata, not the pixel size.
                bmp.SetResolution(200, 200);
                // Only names ending in lowercase ".png" are saved as PNG. Any other name, even
                // ".PNG" or ".bmp", is written as JPEG.
                var formato = nome.EndsWith(".png") ? System.Drawing.Imaging.ImageFormat.Png : System.Drawing.Imaging.ImageFormat.Jpeg;
                bmp.Save(caminho, formato);
            }
            return caminho;
        }
    }

    /// <summary>
    /// Answers every modal dialog shown while it lives: message boxes take the next queued answer
    /// (Yes when none is queued) and their texts are kept; any other dialog goes to the handler.
    /// </summary>
    sealed class Dialogos : IDisposable
    {
        /// <summary>
        /// Texts of the answered message boxes, in the order they were answered. They stay readable
        /// after Dispose.
        /// </summary>
        public readonly List<string> Mensagens = new List<string>();
        readonly Queue<DialogResult> respostas = new Queue<DialogResult>();
        readonly Func<Form, bool> outros;
        /// <summary>
        /// This is the WinForms timer, so ticks run on the UI thread only while messages are
        /// pumped, for example inside ShowDialog's modal loop or in Espera.
        /// </summary>
        readonly Timer timer = new Timer { Interval = 100 };
        /// <summary>
        /// A dialog still open at the next tick, 100 ms later, is skipped, so it is not answered
        /// twice and does not take a second queued answer.
        /// </summary>
        readonly HashSet<Form> tratados = new HashSet<Form>();

        public Dialogos(Func<Form, bool> outros = null, params DialogResult[] respostas)
        {
            this.outros = outros;
            foreach (var r in respostas) this.respostas.Enqueue(r);
            timer.Tick += (s, e) =>
            {
                // The loop runs over a copy because a handler can open or close forms, which
                // changes Application.OpenForms.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!f.Modal || tratados.Contains(f)) continue;
                    // A form that has a private instance field named msgbox_text is treated as a
                    // message box. Any other modal form goes to the outros handler.
                    var texto = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    if (texto != null)
                    {
                        tratados.Add(f);
                        Mensagens.Add((string)texto.GetValue(f));
                        // Answers are used in the order given. For example, new Dialogos(null,
                        // DialogResult.No) answers the first box No and every later box Yes.
                        f.DialogResult = this.respostas.Count > 0 ? this.respostas.Dequeue() : DialogResult.Yes;
                    }
                    else if (outros != null && outros(f))
                        tratados.Add(f);
                }
            };
            timer.Start();
        }

        public string Todas => string.Join("\n", Mensagens);

        public void Dispose()
        {
            // After this, dialogs that open are no longer answered and wait for input.
            timer.Stop();
            timer.Dispose();
        }
    }
}
