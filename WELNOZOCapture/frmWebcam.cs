using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using AForge.Video;
using AForge.Video.DirectShow;

namespace _WELNOZO_Capture
{
    /// <summary>
    /// Shows the live picture of the first camera. "Capturar" saves the current frame as a JPEG in
    /// global.gsDirTemp and puts its bare file name in global.gsNomeFotoWebcam; closing without a
    /// capture leaves global.gsNomeFotoWebcam empty.
    /// </summary>
    public partial class frmWebcam : Form
    {
        private VideoCaptureDevice oCamera;

        // The frame shown in picCamera; touched only on the UI thread.
        private Bitmap oQuadroAtual;

        // Set when the form starts closing: frames arriving later are dropped.
        private volatile bool bFechando;

        public frmWebcam()
        {
            InitializeComponent();
        }

        private void frmWebcam_Load(object sender, EventArgs e)
        {
            global.gsNomeFotoWebcam = "";

            FilterInfoCollection oCameras = new FilterInfoCollection(FilterCategory.VideoInputDevice);
            if (oCameras.Count == 0)
            {
                MessageBox.Show("Nenhuma câmera encontrada.", "MENSAGEM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.BeginInvoke(new MethodInvoker(this.Close));
                return;
            }

            this.Text = "Fotografar - " + oCameras[0].Name;
            oCamera = new VideoCaptureDevice(oCameras[0].MonikerString);
            oCamera.NewFrame += new NewFrameEventHandler(this.oCamera_NewFrame);
            oCamera.Start();
        }

        // Runs on the camera's thread: the frame belongs to the camera, so a copy goes to the UI thread.
        private void oCamera_NewFrame(object sender, NewFrameEventArgs eventArgs)
        {
            if (bFechando)
                return;

            Bitmap oQuadro = (Bitmap)eventArgs.Frame.Clone();
            try
            {
                this.BeginInvoke(new Action<Bitmap>(this.prMostraQuadro), oQuadro);
            }
            catch (Exception)
            {
                // The form's window is already gone.
                oQuadro.Dispose();
            }
        }

        private void prMostraQuadro(Bitmap oQuadro)
        {
            if (bFechando || this.IsDisposed)
            {
                oQuadro.Dispose();
                return;
            }

            Bitmap oAnterior = oQuadroAtual;
            oQuadroAtual = oQuadro;
            picCamera.Image = oQuadro;
            if (oAnterior != null)
                oAnterior.Dispose();
            btnCapturar.Enabled = true;
        }

        private void btnCapturar_Click(object sender, EventArgs e)
        {
            if (oQuadroAtual == null)
                return;

            string sBase = "foto" + DateTime.Now.ToString("yyyyMMddHHmmssfff");
            string sNome = sBase + ".jpg";
            for (int i = 1; File.Exists(global.gsDirTemp + sNome); i++)
                sNome = sBase + "_" + i + ".jpg";

            try
            {
                oQuadroAtual.Save(global.gsDirTemp + sNome, ImageFormat.Jpeg);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Falha ao gravar a foto.\n" + ex.Message, "MENSAGEM", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            global.gsNomeFotoWebcam = sNome;
            this.Close();
        }

        private void frmWebcam_FormClosing(object sender, FormClosingEventArgs e)
        {
            bFechando = true;
            if (oCamera != null)
            {
                oCamera.NewFrame -= new NewFrameEventHandler(this.oCamera_NewFrame);
                oCamera.SignalToStop();
                oCamera.WaitForStop();
                oCamera = null;
            }
        }

        private void frmWebcam_FormClosed(object sender, FormClosedEventArgs e)
        {
            picCamera.Image = null;
            if (oQuadroAtual != null)
            {
                oQuadroAtual.Dispose();
                oQuadroAtual = null;
            }
        }
    }
}
