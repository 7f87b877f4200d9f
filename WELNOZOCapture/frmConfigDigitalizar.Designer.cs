namespace _WELNOZO_Capture
{
    partial class frmConfigDigitalizar
    {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código gerado pelo Windows Form Designer

        /// <summary>
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmConfigDigitalizar));
            this.label8 = new System.Windows.Forms.Label();
            this.cbFrenteVerso = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cbPaginas = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.ddlModoCor = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.ddlQualidade = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.ddlScanner = new System.Windows.Forms.ComboBox();
            this.cbIgnorarPaginasBranco = new System.Windows.Forms.CheckBox();
            this.btnDigitalizar = new System.Windows.Forms.Button();
            this.dTwain = new Atalasoft.Twain.Acquisition();
            this.SuspendLayout();
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(433, 70);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(102, 17);
            this.label8.TabIndex = 28;
            this.label8.Text = "Frente e Verso";
            // 
            // cbFrenteVerso
            // 
            this.cbFrenteVerso.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFrenteVerso.FormattingEnabled = true;
            this.cbFrenteVerso.Items.AddRange(new object[] {
            "Não",
            "Sim"});
            this.cbFrenteVerso.Location = new System.Drawing.Point(433, 91);
            this.cbFrenteVerso.Name = "cbFrenteVerso";
            this.cbFrenteVerso.Size = new System.Drawing.Size(112, 24);
            this.cbFrenteVerso.TabIndex = 27;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(280, 70);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(59, 17);
            this.label5.TabIndex = 26;
            this.label5.Text = "Páginas";
            // 
            // cbPaginas
            // 
            this.cbPaginas.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbPaginas.FormattingEnabled = true;
            this.cbPaginas.Items.AddRange(new object[] {
            "Uma",
            "Todas"});
            this.cbPaginas.Location = new System.Drawing.Point(280, 91);
            this.cbPaginas.Name = "cbPaginas";
            this.cbPaginas.Size = new System.Drawing.Size(112, 24);
            this.cbPaginas.TabIndex = 25;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(124, 70);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(89, 17);
            this.label4.TabIndex = 24;
            this.label4.Text = "Modo de Cor";
            // 
            // ddlModoCor
            // 
            this.ddlModoCor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlModoCor.FormattingEnabled = true;
            this.ddlModoCor.Items.AddRange(new object[] {
            "Preto e Branco",
            "Tons de Cinza",
            "Colorido"});
            this.ddlModoCor.Location = new System.Drawing.Point(124, 91);
            this.ddlModoCor.Name = "ddlModoCor";
            this.ddlModoCor.Size = new System.Drawing.Size(112, 24);
            this.ddlModoCor.TabIndex = 23;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 70);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(73, 17);
            this.label3.TabIndex = 22;
            this.label3.Text = "Qualidade";
            // 
            // ddlQualidade
            // 
            this.ddlQualidade.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlQualidade.FormattingEnabled = true;
            this.ddlQualidade.Items.AddRange(new object[] {
            "200",
            "300",
            "600"});
            this.ddlQualidade.Location = new System.Drawing.Point(12, 91);
            this.ddlQualidade.Name = "ddlQualidade";
            this.ddlQualidade.Size = new System.Drawing.Size(79, 24);
            this.ddlQualidade.TabIndex = 21;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 17);
            this.label1.TabIndex = 20;
            this.label1.Text = "Scanner";
            // 
            // ddlScanner
            // 
            this.ddlScanner.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ddlScanner.FormattingEnabled = true;
            this.ddlScanner.Location = new System.Drawing.Point(12, 30);
            this.ddlScanner.Name = "ddlScanner";
            this.ddlScanner.Size = new System.Drawing.Size(533, 24);
            this.ddlScanner.TabIndex = 19;
            // 
            // cbIgnorarPaginasBranco
            // 
            this.cbIgnorarPaginasBranco.AutoSize = true;
            this.cbIgnorarPaginasBranco.Location = new System.Drawing.Point(12, 146);
            this.cbIgnorarPaginasBranco.Name = "cbIgnorarPaginasBranco";
            this.cbIgnorarPaginasBranco.Size = new System.Drawing.Size(200, 21);
            this.cbIgnorarPaginasBranco.TabIndex = 30;
            this.cbIgnorarPaginasBranco.Text = "Ignorar páginas em branco";
            this.cbIgnorarPaginasBranco.UseVisualStyleBackColor = true;
            // 
            // btnDigitalizar
            // 
            this.btnDigitalizar.FlatAppearance.BorderSize = 0;
            this.btnDigitalizar.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnDigitalizar.Image = global::_WELNOZO_Capture.Properties.Resources.digitalizar;
            this.btnDigitalizar.Location = new System.Drawing.Point(392, 136);
            this.btnDigitalizar.Name = "btnDigitalizar";
            this.btnDigitalizar.Size = new System.Drawing.Size(153, 41);
            this.btnDigitalizar.TabIndex = 31;
            this.btnDigitalizar.UseVisualStyleBackColor = true;
            this.btnDigitalizar.Click += new System.EventHandler(this.btnDigitalizar_Click);
            // 
            // dTwain
            // 
            this.dTwain.ApplicationIdentity.Country = Atalasoft.Twain.CountryCode.Usa;
            this.dTwain.ApplicationIdentity.Info = "";
            this.dTwain.ApplicationIdentity.Language = Atalasoft.Twain.LanguageType.Portugese_Brazil;
            this.dTwain.ApplicationIdentity.Manufacturer = "Atalasoft";
            this.dTwain.ApplicationIdentity.ProductFamily = "Imaging";
            this.dTwain.ApplicationIdentity.ProductName = "DotTwain";
            this.dTwain.ApplicationIdentity.ProtocolMajor = ((short)(1));
            this.dTwain.ApplicationIdentity.ProtocolMinor = ((short)(9));
            this.dTwain.ApplicationIdentity.SupportedGroups = ((Atalasoft.Twain.TwainDataGroupFlags)((Atalasoft.Twain.TwainDataGroupFlags.Document | Atalasoft.Twain.TwainDataGroupFlags.Image)));
            this.dTwain.ApplicationIdentity.VersionMajor = ((short)(11));
            this.dTwain.ApplicationIdentity.VersionMinor = ((short)(0));
            this.dTwain.Parent = this;
            // 
            // frmConfigDigitalizar
            // 
            this.AcceptButton = this.btnDigitalizar;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(562, 192);
            this.Controls.Add(this.btnDigitalizar);
            this.Controls.Add(this.cbIgnorarPaginasBranco);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.cbFrenteVerso);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.cbPaginas);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.ddlModoCor);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.ddlQualidade);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.ddlScanner);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmConfigDigitalizar";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Configurar Digitalização";
            this.Load += new System.EventHandler(this.frmConfigDigitalizar_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.ComboBox cbFrenteVerso;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cbPaginas;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox ddlModoCor;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox ddlQualidade;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox ddlScanner;
        private System.Windows.Forms.CheckBox cbIgnorarPaginasBranco;
        private System.Windows.Forms.Button btnDigitalizar;
        private Atalasoft.Twain.Acquisition dTwain;
    }
}
