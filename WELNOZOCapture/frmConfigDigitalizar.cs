/*
 * Lets the user pick a TWAIN scanner and scan options, and keeps them in the application settings.
 * On load it fills the scanner list from the TWAIN devices, then, if a scanner was saved before,
 * reselects each saved option by its text. The button requires all five lists to have a value,
 * then writes them and the blank-page flag to settings, saves, and closes with OK.
 */
using Atalasoft.Twain;
using System;
using System.Windows.Forms;

namespace _WELNOZO_Capture
{
    public partial class frmConfigDigitalizar : Form
    {
        public frmConfigDigitalizar()
        {
            InitializeComponent();
        }

        private void frmConfigDigitalizar_Load(object sender, EventArgs e)
        {
            prGetScannersInstalados();

            //Dados padroes

            if (Properties.Settings.Default.myScanner != "")
            {
                // FindStringExact matches the whole name, ignoring case, and returns -1 on no match,
                // leaving the list unselected, so a scanner no longer installed blocks saving.
                ddlScanner.SelectedIndex = ddlScanner.FindStringExact(Properties.Settings.Default.myScanner);
                // FindString matches a case-insensitive prefix and gives -1 when nothing matches,
                // leaving that list unselected so it must be chosen again before saving.
                ddlModoCor.SelectedIndex = ddlModoCor.FindString(Properties.Settings.Default.myModoCor);
                ddlQualidade.SelectedIndex = ddlQualidade.FindString(Properties.Settings.Default.myResolucao);
                cbFrenteVerso.SelectedIndex = cbFrenteVerso.FindString(Properties.Settings.Default.myDuplex);
                cbPaginas.SelectedIndex = cbPaginas.FindString(Properties.Settings.Default.myPaginas);
                cbIgnorarPaginasBranco.Checked = Properties.Settings.Default.myRemoveBlankPages;
            }
        }

        private void btnDigitalizar_Click(object sender, EventArgs e)
        {
            // In a DropDownList, Text is empty when nothing is selected or when the blank scanner
            // entry is chosen, so either case stops here.
            if(ddlScanner.Text == "" | ddlQualidade.Text == "" | ddlModoCor.Text == "" | cbPaginas.Text == "" | cbFrenteVerso.Text == "")
            {
                MessageBox.Show("Somente a configuração de ignorar páginas em branco é opcional.", "MENSAGEM", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            prGravaConfigScanner();
            // OK tells a caller that used ShowDialog that the settings were saved.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void prGravaConfigScanner()
        {
            _WELNOZO_Capture.Properties.Settings.Default.myScanner = ddlScanner.Text;
            _WELNOZO_Capture.Properties.Settings.Default.myModoCor = ddlModoCor.Text;
            _WELNOZO_Capture.Properties.Settings.Default.myResolucao = ddlQualidade.Text;
            _WELNOZO_Capture.Properties.Settings.Default.myDuplex = cbFrenteVerso.Text;
            _WELNOZO_Capture.Properties.Settings.Default.myPaginas = cbPaginas.Text;
            _WELNOZO_Capture.Properties.Settings.Default.myRemoveBlankPages = cbIgnorarPaginasBranco.Checked;
            // The load handler reads these saved values back the next time the form opens.
            _WELNOZO_Capture.Properties.Settings.Default.Save();
        }

        private void prGetScannersInstalados()
        {
            ddlScanner.Items.Clear();
            ddlScanner.Text = "";
            foreach (Device item in dTwain.Devices)
            {
                ddlScanner.Items.Add(item.Identity.ProductName.ToString());
            }

            if (ddlScanner.Items.Count > 0)
            {
                // Choosing this empty first entry leaves Text empty, which the click handler
                // rejects; with no devices the list stays empty.
                ddlScanner.Items.Insert(0, "");
            }
        }

    }
}
