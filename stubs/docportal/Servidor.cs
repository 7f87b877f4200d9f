// Stand-in for the document portal's REST API, written from the client's calls: the HTTP side (loopback only).
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace DocPortal
{
    /// <summary>
    /// Serves the portal routes on http://127.0.0.1:{porta}/ from the JSON files of a data folder.
    /// Port 0 picks a free port at Start; <see cref="Porta"/> and <see cref="UrlBase"/> then tell
    /// which. Usable in-process (tests) or through Program.Main.
    /// </summary>
    public class Servidor : IDisposable
    {
        readonly Portal portal;
        HttpListener ouvinte;
        Thread laco;

        public int Porta { get; private set; }
        public string PastaDados { get; }
        /// <summary>Base URL as the client wants it, ending with '/'.</summary>
        public string UrlBase => "http://127.0.0.1:" + Porta + "/";
        /// <summary>When set, one line per request is written here.</summary>
        public TextWriter Log { get; set; }

        public Servidor(int porta, string pastaDados)
        {
            if (porta < 0 || porta > 65535) throw new ArgumentOutOfRangeException(nameof(porta));
            if (!Directory.Exists(pastaDados)) throw new DirectoryNotFoundException("Pasta de dados não encontrada: " + pastaDados);
            Porta = porta;
            PastaDados = Path.GetFullPath(pastaDados);
            portal = new Portal(PastaDados);
        }

        public void Start()
        {
            if (ouvinte != null) return;
            if (Porta == 0)
            {
                var t = new TcpListener(IPAddress.Loopback, 0);
                t.Start();
                Porta = ((IPEndPoint)t.LocalEndpoint).Port;
                t.Stop();
            }
            var o = new HttpListener();
            o.Prefixes.Add(UrlBase);
            o.Start();
            ouvinte = o;
            laco = new Thread(() => Escutar(o)) { IsBackground = true, Name = "docportal" };
            laco.Start();
        }

        void Escutar(HttpListener o)
        {
            while (o.IsListening)
            {
                HttpListenerContext c;
                try { c = o.GetContext(); }
                catch { break; }
                ThreadPool.QueueUserWorkItem(_ => Responder(c));
            }
        }

        void Responder(HttpListenerContext c)
        {
            int status = 200;
            JToken corpo;
            try
            {
                string texto;
                using (var r = new StreamReader(c.Request.InputStream, new UTF8Encoding(false)))
                    texto = r.ReadToEnd();
                corpo = portal.Tratar(c.Request.HttpMethod, c.Request.Url.AbsolutePath, c.Request.QueryString["token"], texto);
            }
            catch (ErroPortal ex) { status = ex.Status; corpo = new JObject { ["Error"] = ex.Message }; }
            catch (Exception ex) { status = 500; corpo = new JObject { ["Error"] = "Erro interno: " + ex.Message }; }
            try
            {
                byte[] b = new UTF8Encoding(false).GetBytes(corpo.ToString(Formatting.None));
                c.Response.StatusCode = status;
                c.Response.ContentType = "application/json; charset=utf-8";
                c.Response.ContentLength64 = b.Length;
                c.Response.OutputStream.Write(b, 0, b.Length);
                c.Response.Close();
                Log?.WriteLine("{0:HH:mm:ss} {1} {2} -> {3}", DateTime.Now, c.Request.HttpMethod, c.Request.Url.PathAndQuery, status);
            }
            catch { /* client went away */ }
        }

        public void Stop()
        {
            var o = ouvinte;
            ouvinte = null;
            if (o == null) return;
            try { o.Stop(); o.Close(); } catch { }
            laco?.Join(2000);
        }

        public void Dispose() => Stop();
    }

    /// <summary>A refusal that is answered with this HTTP status and {"Error": message}.</summary>
    public class ErroPortal : Exception
    {
        public int Status { get; }
        public ErroPortal(int status, string mensagem) : base(mensagem) { Status = status; }
    }

    static class Program
    {
        static int Main(string[] args)
        {
            int porta;
            if (args.Length < 1 || !int.TryParse(args[0], out porta) || porta < 0 || porta > 65535)
            {
                Console.Error.WriteLine("uso: mono docportal.exe <porta> [pastaDeDados]");
                return 2;
            }
            string dados = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "dados");
            try
            {
                var s = new Servidor(porta, dados) { Log = Console.Out };
                s.Start();
                Console.WriteLine("docportal listening on " + s.UrlBase);
                Console.Out.Flush();
                Thread.Sleep(Timeout.Infinite);
                return 0;
            }
            catch (Exception ex)
            {
                Console.Error.WriteLine("docportal: " + ex.Message);
                return 1;
            }
        }
    }
}
