/*
 * Drives the capture program through its Windows Forms: the assembly entry point with file
 * arguments, the login form, and the main digitization window with its trees, filters, side panels
 * and exit prompt. Private handlers and controls are reached by name through Apoio, and a Dialogos
 * scope gathers the texts of dialogs raised inside it so they can be compared. Tests that change
 * static fields on global or the DirWelnozo setting put the earlier values back, because other
 * tests read the same shared state.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using _WELNOZO_Capture;
using Xunit;

namespace WELNOZOCapture.Tests
{
    /// <summary>Start, log in, main window, panels and exit.</summary>
    public class ProgramaTests
    {
        [Fact]
        public void Inicio_CopiaArquivosPermitidosEAbreLogin()
        {
            // The "N" format gives 32 hex digits without hyphens, so each run gets its own empty
            // source folder.
            string origem = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(origem);
            // Scan.PDF has an upper-case extension and must still be copied, nota.txt must be
            // skipped, and outro.pdf is kept for the second launch.
            string pdf = Path.Combine(origem, "Scan.PDF"), txt = Path.Combine(origem, "nota.txt"), segundo = Path.Combine(origem, "outro.pdf");
            foreach (var f in new[] { pdf, txt, segundo }) File.WriteAllText(f, "x");
            string anterior = global.gsDirHotFolder;
            // The trailing separator matters because the assertions below build file paths by
            // plain string concatenation onto this folder.
            global.gsDirHotFolder = Path.Combine(origem, "hot") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(global.gsDirHotFolder);
            bool loginAberto = false;
            // The entry point is invoked synchronously below, so the login form can only be seen
            // and closed from ticks of this Forms timer, which fire through the message loop
            // running while that form is open.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var login = Application.OpenForms.OfType<frmLogin>().FirstOrDefault();
                // Closing the login is what lets the invoked entry point return; the Visible check
                // skips a form that exists but is not shown yet.
                if (login != null && login.Visible) { loginAberto = true; login.Close(); }
            };
            timer.Start();
            try
            {
                // The entry point is static, so it is invoked with a null target, and the string
                // array is wrapped in an object array so it arrives as the single args parameter.
                var main = typeof(frmLogin).Assembly.EntryPoint;
                main.Invoke(null, new object[] { new[] { pdf, txt } });
                Assert.True(loginAberto);
                Assert.True(File.Exists(global.gsDirHotFolder + "Scan.PDF"));
                Assert.False(File.Exists(global.gsDirHotFolder + "nota.txt"));

                // A second copy finds the instance running and leaves before reading its files.
                loginAberto = false;
                // With the first instance counted as running, no login appears and outro.pdf is
                // never copied.
                main.Invoke(null, new object[] { new[] { segundo } });
                Assert.False(loginAberto);
                Assert.False(File.Exists(global.gsDirHotFolder + "outro.pdf"));
            }
            finally
            {
                // Runs even after a failed assertion, so the timer stops and the shared hot folder
                // goes back to its earlier value.
                timer.Dispose();
                global.gsDirHotFolder = anterior;
            }
        }

        [Fact]
        public void Login_RecusaVazioESenhaErradaEAbreAJanelaPrincipal()
        {
            Apoio.Sessao();
            string baseDir = Path.Combine(Apoio.PastaBase, "login") + Path.DirectorySeparatorChar;
            var settings = _WELNOZO_Capture.Properties.Settings.Default;
            string dirAnterior = settings.DirWelnozo, hotAnterior = global.gsDirHotFolder;
            // Points the program's base folder at a test folder; the Temp and FilaEnvio paths
            // checked after login are built from it.
            settings["DirWelnozo"] = baseDir;
            global.gsDirHotFolder = baseDir + "hot" + Path.DirectorySeparatorChar;
            var login = new frmLogin();
            login.Show();
            try
            {
                using (var d = new Dialogos())
                {
                    // Clicking with both boxes empty gives the first expected message; the wrong
                    // password below gives the second.
                    Apoio.Chama(login, "btnEntrar_Click", login, EventArgs.Empty);
                    Apoio.Campo<TextBox>(login, "txtUsuario").Text = "operador";
                    Apoio.Campo<TextBox>(login, "txtSenha").Text = "errada";
                    Apoio.Chama(login, "btnEntrar_Click", login, EventArgs.Empty);
                    Assert.Equal(new[] { "Informe o usuário e a senha.", "Usuário ou senha inválidos." }, d.Mensagens);
                    Assert.Null(Application.OpenForms.OfType<frmDigitalizacao>().FirstOrDefault());

                    Apoio.Campo<TextBox>(login, "txtSenha").Text = "senha123";
                    Apoio.Chama(login, "btnEntrar_Click", login, EventArgs.Empty);
                    var principal = Application.OpenForms.OfType<frmDigitalizacao>().Single();
                    // The title is polled for up to 2000 instead of read at once, and must end
                    // with the user name after the version.
                    Apoio.Espera(2000, () => principal.Text.Contains("Operador Teste"));
                    Assert.Equal("WELNOZO Desktop - versão: 1.0.0.0 - Operador Teste", principal.Text);
                    // Still two messages, so a successful login raises no dialog of its own.
                    Assert.Equal(2, d.Mensagens.Count);
                    Assert.False(login.Visible);
                    Assert.Equal(global.gsDirHotFolder, global.gsDirArquivos);
                    Assert.Equal(baseDir + "Temp" + Path.DirectorySeparatorChar, global.gsDirTemp);
                    Assert.Equal(baseDir + "FilaEnvio" + Path.DirectorySeparatorChar, global.gsFilaEnvio);

                    principal.Close();
                    // The login form was only hidden, so closing the main window is what disposes
                    // it.
                    Apoio.Espera(500, () => login.IsDisposed);
                    Assert.True(login.IsDisposed);
                }
            }
            finally
            {
                settings["DirWelnozo"] = dirAnterior;
                global.gsDirHotFolder = hotAnterior;
                if (!login.IsDisposed) login.Dispose();
            }
        }

        [Fact]
        public void JanelaPrincipal_ListaArvoresFiltrosEEstabelecimentoUnico()
        {
            string baseSessao = Apoio.Sessao();
            // One image and one text file go in, but only a.png is listed and counted.
            Apoio.Imagem(global.gsDirArquivos, "a.png");
            File.WriteAllText(global.gsDirArquivos + "b.txt", "x");
            var f = new frmDigitalizacao();
            using (var d = new Dialogos())
            {
                f.Show();
                Apoio.Espera(500);
                Assert.True(Directory.Exists(global.gsDirTemp) && Directory.Exists(global.gsFilaEnvio));
                Assert.Equal(new[] { "a.png" }, Apoio.Campo<ListView>(f, "lvArquivos").Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.Equal("1", Apoio.Campo<Label>(f, "lblQtdArquivos").Text);

                var org = Apoio.Campo<TreeView>(f, "trvArvoreOrganizacional");
                var doc = Apoio.Campo<TreeView>(f, "trvArvoreDocumental");
                Assert.Equal("Matriz", org.Nodes[0].Text);
                Assert.Equal(new[] { "Loja Centro", "Loja Norte" }, org.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text));
                // With two establishments under the root, none is selected at first.
                Assert.Null(org.SelectedNode);
                Assert.Contains(doc.Nodes.Cast<TreeNode>(), n => n.Text == "Financeiro" && n.Nodes.Count > 0);

                // Typing a filter that leaves one establishment selects it by itself.
                Apoio.Campo<TextBox>(f, "textFilterArvOrganizacional").Text = " norte ";
                // Setting Text fires no KeyUp, so the handler is called directly; " norte "
                // matching "Loja Norte" shows the filter ignores outer spaces and letter case.
                Apoio.Chama(f, "textFilterArvOrganizacional_KeyUp", f, new KeyEventArgs(Keys.E));
                Assert.Equal("Loja Norte", org.SelectedNode?.Text);
                Assert.DoesNotContain(org.Nodes[0].Nodes.Cast<TreeNode>(), n => n.Text == "Loja Centro");

                Apoio.Campo<TextBox>(f, "txtFiltroArvoreDocumental").Text = "BOLETO";
                Apoio.Chama(f, "txtFiltroArvoreDocumental_KeyUp", f, new KeyEventArgs(Keys.O));
                var folhas = doc.Nodes.Cast<TreeNode>().SelectMany(Folhas).ToList();
                // The upper-case filter still finds the single document leaf, whose text carries a
                // count in brackets.
                Assert.Equal(new[] { "Boleto (11)" }, folhas.Select(n => n.Text));

                // A portal with no organisational tree is reported.
                var arvore = global.garvoreOrganizacional;
                // An empty array, not null, stands for a portal without an organisational tree.
                global.garvoreOrganizacional = new solveNor.cRetArvoreOrganizacional { ArvoreOrganizacional = new solveNor.ArvoreOrganizacional[0] };
                Apoio.Chama(f, "prCarregaArvoreOrganizacional");
                // Restored before the assertion so a failure cannot leave the replaced tree in
                // place for other tests.
                global.garvoreOrganizacional = arvore;
                Assert.Contains("Árvore Organizacional não configurada", d.Todas);
            }
            f.Close();
            f.Dispose();
        }

        /// <summary>
        /// Collects leaf nodes recursively: a node without children is a leaf unless its Tag is an
        /// ArvoreDocumental with CodTipoItem "A", in which case it yields nothing, so an empty node
        /// of that type never shows up as a document.
        /// </summary>
        static System.Collections.Generic.IEnumerable<TreeNode> Folhas(TreeNode n) =>
            n.Nodes.Count == 0 && !(n.Tag is solveNor.ArvoreDocumental a && a.CodTipoItem == "A")
                ? new[] { n } : n.Nodes.Cast<TreeNode>().SelectMany(Folhas);

        [Fact]
        public void PaineisESair()
        {
            Apoio.Sessao();
            var f = new frmDigitalizacao();
            // Questions asked inside this scope are answered with No, which is what keeps the
            // window open at the end.
            using (var d = new Dialogos(null, DialogResult.No))
            {
                f.Show();
                Apoio.Espera(300);
                Panel esquerdo = Apoio.Campo<Panel>(f, "pnEsquerdo"), direito = Apoio.Campo<Panel>(f, "pnDireito"), superior = Apoio.Campo<Panel>(f, "pnSuperior");
                Button digitalizar = Apoio.Campo<Button>(f, "btnDigitalizar"), fotografar = Apoio.Campo<Button>(f, "btnFotografar");

                // F7 hides the left panel and moves both capture buttons into the top panel; the
                // menu item below reverses both changes.
                Apoio.Chama(f, "frmDigitalizacao_KeyDown", f, new KeyEventArgs(Keys.F7));
                Assert.False(esquerdo.Visible);
                Assert.True(superior.Visible);
                Assert.Same(superior, digitalizar.Parent);
                Assert.Same(superior, fotografar.Parent);
                Apoio.Campo<ToolStripMenuItem>(f, "mostrarOcultarMesaDeTrabalhoToolStripMenuItem").PerformClick();
                Assert.True(esquerdo.Visible);
                Assert.False(superior.Visible);
                Assert.Same(Apoio.Campo<Panel>(f, "pnTopArquivos"), digitalizar.Parent);

                // F8 hides the right panel, and the indexing button brings it back.
                Apoio.Chama(f, "frmDigitalizacao_KeyDown", f, new KeyEventArgs(Keys.F8));
                Assert.False(direito.Visible);
                Apoio.Campo<Button>(f, "btnSWIndexacao").PerformClick();
                Assert.True(direito.Visible);

                // Sair asks first; "No" keeps the program open.
                Apoio.Campo<ToolStripMenuItem>(f, "sairToolStripMenuItem").PerformClick();
                Assert.Equal(new[] { "Deseja fechar o WELNOZO Desktop?" }, d.Mensagens);
                Assert.True(f.Visible);
            }
            // The window was shown without a modal loop, so the test closes and disposes it
            // itself.
            f.Close();
            f.Dispose();
        }
    }
}
