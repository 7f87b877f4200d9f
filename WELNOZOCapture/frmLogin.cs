/*
 * Collects a user name and password and turns them into session state held in the static global
 * class: the login answer, the credentials, the program version, three working folders and three
 * trees. Everything is written in a fixed order, with the login answer set before the trees are
 * requested, because the tree request takes its user and company codes from that answer. The main
 * window is built only after all of this state is in place.
 */
using solveNor;
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace _WELNOZO_Capture
{
    public partial class frmLogin : Form
    {
        public frmLogin()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Authenticates against the portal, keeps its answer in global.gobjLogin, sets the
        /// session's folders, loads the three trees and opens the main window. Closing the main
        /// window closes this one, which ends the program.
        /// </summary>
        private void btnEntrar_Click(object sender, EventArgs e)
        {
            // Only the user name is trimmed, so a user name of spaces is refused while a password
            // of spaces is sent as typed.
            if (txtUsuario.Text.Trim() == "" || txtSenha.Text == "")
            {
                MessageBox.Show("Informe o usuário e a senha.", "MENSAGEM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            this.Cursor = Cursors.WaitCursor;
            try
            {
                global.gobjLogin = util.fobjAutenticarUsuario(txtUsuario.Text.Trim(), txtSenha.Text, global.gsExternalBaseURL);
                string sErro = global.gobjLogin.Error;
                // Failure is either a non-blank Error or a missing Usuario; Usuario must be
                // present because the tree request below reads its codes.
                if (!string.IsNullOrWhiteSpace(sErro) || global.gobjLogin.Usuario == null)
                {
                    // Each early return skips the final cursor reset, so the cursor is restored
                    // here.
                    this.Cursor = Cursors.Default;
                    MessageBox.Show(sErro, "MENSAGEM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                global.gsUsuario = txtUsuario.Text.Trim();
                global.gsSenha = txtSenha.Text;
                global.cVERSAO = Assembly.GetExecutingAssembly().GetName().Version.ToString();
                // The files folder is the hot folder, so files handed to the program at its start
                // are listed; temp and send queue sit beside it.
                global.gsDirArquivos = global.gsDirHotFolder;
                // The trailing separator lets callers append a bare file name, e.g. DirWelnozo
                // "C:\W" gives "C:\W\Temp\", as frmWebcam does with gsDirTemp + name.
                global.gsDirTemp = Path.Combine(Properties.Settings.Default.DirWelnozo, "Temp") + Path.DirectorySeparatorChar;
                global.gsFilaEnvio = Path.Combine(Properties.Settings.Default.DirWelnozo, "FilaEnvio") + Path.DirectorySeparatorChar;

                cRetArvoreDocumental arvoreDocumental = null;
                cRetArvoreOrganizacional arvoreOrganizacional = null;
                cRetArvoreProcessos arvoreProcessos = null;
                // sErro is reused here and receives the tree-loading error message.
                if (!new cLogin().GetArvores(global.gobjLogin.Usuario.CodUsuario.ToString(), global.gobjLogin.Usuario.CodEmpresa.ToString(), global.gsExternalBaseURL,
                    ref arvoreDocumental, ref arvoreOrganizacional, ref arvoreProcessos, ref sErro))
                {
                    this.Cursor = Cursors.Default;
                    MessageBox.Show(sErro, "ERRO", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return;
                }
                global.garvoreDocumental = arvoreDocumental;
                global.garvoreOrganizacional = arvoreOrganizacional;
                global.garvoreProcessos = arvoreProcessos;

                frmDigitalizacao frmPrincipal = new frmDigitalizacao();
                frmPrincipal.FormClosed += (s, a) => this.Close();
                this.Hide();
                frmPrincipal.Show();
            }
            catch (Exception ex)
            {
                // Exceptions from authentication, tree loading or building the main window all
                // land here; globals already written stay set.
                MessageBox.Show("Falha ao conectar com o servidor.\n" + ex.Message, "ERRO", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            this.Cursor = Cursors.Default;
        }
    }
}
