/*
 * Builds the index-entry panel for a document type from field definitions loaded through gIndices,
 * stacking a label and one input control per field, and adds a viewer menu item for every field
 * except numerators. Every input records its name in gsNomeControleIndiceAtual while focused and
 * calls ConfigurarBotaoGravar on each edit, so the save button flips between publishing and
 * sending for classification as fields fill or empty. Numerator fields are read-only and change
 * only through a clear button or a next-number button that asks a web API. Saving writes the
 * viewer's pages as a PDF/A into the send queue, embeds its bytes as Base64 into the index text,
 * writes a matching .ind file and only then removes the source file from disk and from the list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Atalasoft.Imaging;
using Atalasoft.Imaging.Codec;
using Atalasoft.Imaging.Codec.Pdf;
using Tesseract;
using solveNor;
using JsonObjects = solveNor.JsonObjects;
using Atalasoft.Imaging.ImageProcessing.Document;
using Atalasoft.PdfDoc;
using Atalasoft.Imaging.ImageProcessing.Transforms;

namespace _WELNOZO_Capture
{
    public partial class frmDigitalizacao : Form
    {
        /// <summary>
        /// Rebuilds both objPainel and the viewer's index menu from nothing on each call, so no
        /// control from an earlier document type survives. Each input control is named exactly
        /// after the field's NomCampo, which is the key every handler below and
        /// ExisteIndexadorPreenchido use with Controls.Find to get back to it.
        /// </summary>
        private void prMontaCampos(int CodTipoDocumento, ref Panel objPainel)
        {
            // The menu is emptied first so its items match only the fields of the type being
            // loaded.
            mnuViewerIndices.Items.Clear();
            //Carrego os Indices

            gIndices.ExternalBaseURL = global.gsExternalBaseURL;
            // The set is cleared and the document and company codes are set before GetIndices,
            // which takes no arguments and so works from these properties.
            gIndices.Clear();
            gIndices.CodigoDocumento = CodTipoDocumento;
            gIndices.CodigoEmpresa = (int)global.gobjLogin.Usuario.CodEmpresa;
            gIndices.GetIndices();

            objPainel.Controls.Clear(); //Limpo o campo de indices no Tab de Indexação

            // Layout state: each field moves Pos_Y down 23 after its label and 30 after its
            // control, so with a first label at 7 its control sits at 30 and the next label at 60.
            int Pos_Y = 7;
            int Pos_X = 5;
            // The width comes from pnIndices whichever panel is passed, minus 20; for a 300-pixel
            // panel every control is 280 wide.
            int Larguras = pnIndices.Width - 20;

            foreach (Campo gCampo in gIndices.ConjuntoIndices.Campos)
            {
                Label lbl = new Label();
                lbl.Name = "lbl" + gCampo.NomCampo;
                lbl.Text = gCampo.DscLabelCampo;
                lbl.Padding = new Padding(0);
                lbl.Location = new Point(Pos_X, Pos_Y);
                lbl.Width = Larguras;
                // Required fields are shown by a red label with " *" appended to the caption.
                if (gCampo.IndObrigatorio)
                {
                    lbl.ForeColor = Color.Red;
                    lbl.Text += " *";
                }
                objPainel.Controls.Add(lbl);
                Pos_Y += 23;
                switch (gCampo.CodTipoCampo)
                {
                    case "S":       //String
                        // A non-empty mask gives a MaskedTextBox; an empty one gives a plain
                        // TextBox.
                        if (gCampo.DscMascara != string.Empty)
                        {
                            MaskedTextBox ctrlM = new MaskedTextBox();

                            ctrlM.Name = gCampo.NomCampo;
                            ctrlM.Padding = new Padding(0);
                            ctrlM.Location = new Point(Pos_X, Pos_Y);
                            ctrlM.Width = Larguras;
                            ctrlM.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

                            // Known mask names are matched case-insensitively through ToLower; any
                            // other text is used directly as the MaskedTextBox mask. In these
                            // masks '9' is an optional digit and ',' and '/' are culture-dependent
                            // separator placeholders, so the characters shown follow the current
                            // culture.
                            if (gCampo.DscMascara.ToLower() == "cpf")
                            {
                                ctrlM.Mask = "999,999,999-99";
                            }
                            else if (gCampo.DscMascara.ToLower() == "cnpj")
                            {
                                ctrlM.Mask = "99,999,999/9999-99";
                            }
                            else if (gCampo.DscMascara.ToLower() == "cpf_cnpj")
                            {
                                // The combined mask starts with the 14-digit layout, and
                                // txt_KeyPress swaps between the 11-digit and 14-digit masks as
                                // digits are typed.
                                ctrlM.Mask = "99,999,999/9999-99";
                                ctrlM.KeyPress += new KeyPressEventHandler(txt_KeyPress);
                            }
                            else if (gCampo.DscMascara.ToLower() == "telefone")
                            {
                                ctrlM.Mask = "9999-9999";
                            }
                            else if (gCampo.DscMascara.ToLower() == "cep")
                            {
                                ctrlM.Mask = "99999-999";
                            }
                            else if (gCampo.DscMascara.ToLower() == "celular")
                            {
                                ctrlM.Mask = "99999-9999";
                            }
                            else if (gCampo.DscMascara.ToLower() == "date")
                            {
                                ctrlM.Mask = "99/99/9999";
                            }
                            else
                            { 
                                ctrlM.Mask = gCampo.DscMascara;
                            }

                            ctrlM.Enter += new EventHandler(txt_Enter);
                            ctrlM.Leave += new EventHandler(txt_Leave);
                            ctrlM.TextChanged += new EventHandler(Txt_TextChanged);

                            objPainel.Controls.Add(ctrlM);
                        }
                        else
                        {
                            TextBox ctrlT = new TextBox();

                            ctrlT.Name = gCampo.NomCampo;
                            ctrlT.Padding = new Padding(0);
                            ctrlT.Location = new Point(Pos_X, Pos_Y);
                            ctrlT.Width = Larguras;
                            // MaxLength is set only when a character count is given; otherwise the
                            // TextBox default applies.
                            if (gCampo.QtdCaracteres.HasValue)
                            {
                                ctrlT.MaxLength = (int)gCampo.QtdCaracteres.Value;
                            }
                            ctrlT.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;


                            ctrlT.Enter += new EventHandler(txt_Enter);
                            ctrlT.Leave += new EventHandler(txt_Leave);
                            ctrlT.TextChanged += new EventHandler(Txt_TextChanged);

                            objPainel.Controls.Add(ctrlT);
                        }
                        break;
                    case "V":       //Moeda
                        // Currency fields use CurrencyTextBox with no length limit or mask.
                        CurrencyTextBox CtrlcT = new CurrencyTextBox();
                        CtrlcT.Name = gCampo.NomCampo;
                        CtrlcT.Location = new Point(Pos_X, Pos_Y);
                        CtrlcT.Width = Larguras;
                        CtrlcT.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

                        CtrlcT.Enter += new EventHandler(txt_Enter);
                        CtrlcT.Leave += new EventHandler(txt_Leave);
                        CtrlcT.TextChanged += new EventHandler(Txt_TextChanged);

                        objPainel.Controls.Add(CtrlcT);
                        break;
                    case "D":       //Data
                        MaskedTextBox ctrlMsc = new MaskedTextBox();

                        ctrlMsc.Name = gCampo.NomCampo;
                        // Date fields always get the fixed day/month/year mask, whatever
                        // DscMascara holds.
                        ctrlMsc.Mask = "99/99/9999";
                        ctrlMsc.Padding = new Padding(0);
                        ctrlMsc.Location = new Point(Pos_X, Pos_Y);
                        ctrlMsc.Width = Larguras;
                        ctrlMsc.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                        ctrlMsc.Enter += new EventHandler(txt_Enter);
                        ctrlMsc.Leave += new EventHandler(txt_Leave);
                        ctrlMsc.TextChanged += new EventHandler(Txt_TextChanged);

                        objPainel.Controls.Add(ctrlMsc);
                        break;
                    case "I":       //Inteiro
                        DecimalTextBox cdT = new DecimalTextBox();

                        cdT.Name = gCampo.NomCampo;
                        cdT.Padding = new Padding(0);
                        cdT.Location = new Point(Pos_X, Pos_Y);
                        cdT.Width = Larguras;
                        cdT.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

                        // A nullable with no value turns into an empty string, so the length limit
                        // is skipped; a value that is not an int fails TryParse and leaves
                        // MaxLength unchanged.
                        if (!string.IsNullOrEmpty(gCampo.QtdCaracteres.ToString()))
                        {
                            int tam = 0;
                            if (Int32.TryParse(gCampo.QtdCaracteres.ToString(), out tam))
                            {
                                cdT.MaxLength = tam;
                            }
                        }
                        cdT.Enter += new EventHandler(txt_Enter);
                        cdT.Leave += new EventHandler(txt_Leave);
                        cdT.TextChanged += new EventHandler(Txt_TextChanged);

                        objPainel.Controls.Add(cdT);
                        break;
                    case "L":       //Lista
                        ComboBox cl = new ComboBox();
                        cl.Name = gCampo.NomCampo;
                        cl.Location = new Point(Pos_X, Pos_Y);
                        cl.Width = Larguras;
                        cl.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                        // The combo lists a placeholder entry first and then the field's items,
                        // bound through the pair's Key and Value.
                        cl.DataSource = GetComboDataSource(gCampo.ItensTipoLista);
                        cl.ValueMember = "Key";
                        cl.DisplayMember = "Value";
                        cl.DropDownStyle = ComboBoxStyle.DropDownList;
                        cl.Enter += new EventHandler(txt_Enter);
                        cl.Leave += new EventHandler(txt_Leave);
                        // Attached after the combo joins the panel: binding it there selects its
                        // first item, and the later fields do not exist yet.
                        objPainel.Controls.Add(cl);
                        cl.SelectedIndexChanged += new EventHandler(Txt_TextChanged);
                        break;
                    case "M":       //Memo
                        TextBox ctrlTm = new TextBox();

                        ctrlTm.Name = gCampo.NomCampo;
                        ctrlTm.Padding = new Padding(0);
                        ctrlTm.Location = new Point(Pos_X, Pos_Y);
                        ctrlTm.Width = Larguras;
                        // A memo is 70 pixels tall, so Pos_Y gets an extra 50; a memo at y 30 puts
                        // the next label at 30 + 50 + 30 = 110.
                        ctrlTm.Multiline = true;
                        ctrlTm.Height = 70;
                        Pos_Y += 50;

                        if (gCampo.QtdCaracteres.HasValue)
                        {
                            ctrlTm.MaxLength = (int)gCampo.QtdCaracteres.Value;
                        }
                        ctrlTm.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

                        ctrlTm.Enter += new EventHandler(txt_Enter);
                        ctrlTm.Leave += new EventHandler(txt_Leave);
                        ctrlTm.TextChanged += new EventHandler(Txt_TextChanged);

                        objPainel.Controls.Add(ctrlTm);
                        break;
                    case "N":       //Numerador
                        // Numerator: the TextBox is disabled, so its value can change only through
                        // the two buttons beside it.
                        TextBox ctrlTn = new TextBox();

                        ctrlTn.Name = gCampo.NomCampo;
                        ctrlTn.Padding = new Padding(0);
                        ctrlTn.Location = new Point(Pos_X, Pos_Y);
                        // The box is narrowed by 60 to fit two 25-pixel buttons after an 8-pixel
                        // gap: with width 280 the box is 220, the "-" button starts at 5 + 220 + 8
                        // = 233 and the "+" button at 258, ending at 283.
                        ctrlTn.Width = Larguras - 60;
                        ctrlTn.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
                        ctrlTn.Enabled = false;
                        objPainel.Controls.Add(ctrlTn);

                        Button btnLimpar = new Button();
                        // The button names carry the field name after a prefix, which the click
                        // handlers strip off to find the box.
                        btnLimpar.Name = "btnClear_" + gCampo.NomCampo;
                        btnLimpar.Tag = gCampo.NomCampo;
                        btnLimpar.Text = "-";
                        btnLimpar.Location = new Point( Pos_X + ctrlTn.Width + 8, Pos_Y-1);
                        btnLimpar.Width = 25;
                        btnLimpar.Anchor =  AnchorStyles.Top | AnchorStyles.Right;
                        objPainel.Controls.Add(btnLimpar);
                        btnLimpar.Click += btnClear_Click;

                        Button btn = new Button();
                        btn.Name = "btnNumerador_" + gCampo.NomCampo;
                        // The "+" button keeps the field code in Tag; btnNumerador_Click unboxes
                        // it as long.
                        btn.Tag = gCampo.CodCampo;
                        btn.Text = "+";
                        btn.Location = new Point(Pos_X + ctrlTn.Width + 8 + 25, Pos_Y-1);
                        btn.Width = 25;
                        btn.Anchor = AnchorStyles.Top | AnchorStyles.Right;
                        objPainel.Controls.Add(btn);
                        btn.Click += btnNumerador_Click;

                        break;
                }
                Pos_Y += 30;
                // Numerator fields get no menu item; every other field gets one whose Name equals
                // the field's control name.
                if (gCampo.CodTipoCampo != "N")
                {
                    ToolStripMenuItem item = new ToolStripMenuItem();
                    item.Text = gCampo.DscLabelCampo;
                    item.Name = gCampo.NomCampo;
                    item.ToolTipText = "Faz o reconhecimento da área selecionada e preenche o campo de índice.";
                    mnuViewerIndices.Items.Add(item);
                }

            }

            // A blank label is added below the last field, after its final Pos_Y step.
            Label lbl1 = new Label();

            lbl1.Location = new Point(Pos_X, Pos_Y);
            lbl1.Text = "";
            objPainel.Controls.Add(lbl1);
        }

        /// <summary>
        /// Clears the numerator box next to the clicked "-" button in the panel of the active tab,
        /// then refreshes the save button.
        /// </summary>
        private void btnClear_Click(object sender, EventArgs e)
        {
            Panel PainelIndices;

            if (tbIndexacao.SelectedTab == tbIndexacao.TabPages["tbDocumentos"])
            {
                PainelIndices = this.pnIndices;
            }
            else
            {
                PainelIndices = this.pnIndicesProcessos;
            }

            // Removing the prefix leaves the field name, so "btnClear_X" looks up the control
            // named "X" among the panel's direct children only.
            string nomeControl = ((Button)sender).Name.Replace("btnClear_", "");
            Control[] controles = PainelIndices.Controls.Find(nomeControl, false);

            controles[0].Text = "";

            // The cleared field may have been the only filled one, so the button state is checked
            // again.
            ConfigurarBotaoGravar();
        }


        /// <summary>
        /// Fills the numerator box next to the clicked "+" button with the next number from the
        /// server, using the field code kept in the button's Tag.
        /// </summary>
        private void btnNumerador_Click(object sender, EventArgs e)
        {
            Panel PainelIndices;

            if (tbIndexacao.SelectedTab == tbIndexacao.TabPages["tbDocumentos"])
            {
                PainelIndices = this.pnIndices;
            }
            else
            {
                PainelIndices = this.pnIndicesProcessos;
            }

            string nomeControl = ((Button)sender).Name.Replace("btnNumerador_", "");
            Control[] controles = PainelIndices.Controls.Find(nomeControl, false);
            Control ctrlText = controles[0];

            long iCodCampo = (long)((Button)sender).Tag;

            string novoNumerador = GetProximoNumerador(iCodCampo);
            // GetProximoNumerador gives an empty string for a non-numeric reply, so the box is
            // then emptied.
            ctrlText.Text = novoNumerador;
            
            ConfigurarBotaoGravar();
        }
        
        /// <summary>
        /// Sends a GET to {base}Api/Helper/ProximoNumerador/{code} and parses the body with
        /// Json.NET. The reply is accepted only when its text parses as a long: a body of 42
        /// returns "42", while a quoted word returns "". Network and JSON errors are not caught
        /// here.
        /// </summary>
        private string GetProximoNumerador (long iCodCampo)
        {
            string retorno = "";

            using (WebClient wc = new WebClient())
            {
                string requestUri = string.Format("{0}Api/Helper/ProximoNumerador/{1}", global.gsExternalBaseURL, iCodCampo.ToString());
                
                wc.Headers[HttpRequestHeader.ContentType] = "application/json;charset=utf-8";
                dynamic retorno_rest = Newtonsoft.Json.JsonConvert.DeserializeObject(wc.DownloadString(requestUri));

                long lNumero = 0;
                if (long.TryParse(retorno_rest.ToString(), out lNumero))
                {
                    retorno = retorno_rest.ToString();
                }
            }

            return retorno;
        }

        /// <summary>
        /// Returns true as soon as any index field in the active tab's panel has content.
        /// Punctuation is stripped first, so an empty mask such as "  /  /" or "___.___" counts
        /// as empty.
        /// </summary>
        private bool ExisteIndexadorPreenchido()
        {
            // Before any field set has been loaded there is nothing to check, so the answer is
            // false.
            if (gIndices.ConjuntoIndices == null)
            {
                return false;
            }

            bool retorno = false;
            // The processes panel is the default; only the documents tab switches to pnIndices.
            Panel painel = this.pnIndicesProcessos;

            if (tbIndexacao.SelectedTab == tbIndexacao.TabPages["tbDocumentos"])
            {
                painel = this.pnIndices;
            }

            foreach (Campo campo in gIndices.ConjuntoIndices.Campos)
            {
                // A field with no control of the same name in the panel is skipped.
                Control[] controles = painel.Controls.Find(campo.NomCampo, false);
                if (controles.Length == 0)
                {
                    continue;
                }
                string valor = controles[0].Text;

                // Every character that is neither a word character nor whitespace is removed; a
                // date mask showing "  /  /" becomes empty after Trim.
                valor = new Regex("[^\\w\\s]").Replace(valor, "").Trim();

                // A list's shown text "-- Selecione --" becomes "Selecione" after stripping, so
                // the lower-case comparison treats the placeholder entry as empty.
                if (campo.CodTipoCampo == "L")
                {
                    retorno = !string.IsNullOrWhiteSpace(valor) && valor.ToLower() != "selecione";
                }
                else
                {
                    retorno = !string.IsNullOrWhiteSpace(valor);
                }

                // The loop stops at the first filled field; if none is filled, retorno keeps the
                // last field's false.
                if (retorno)
                {
                    break;
                }
            }
            

            return retorno;
        }

        /// <summary>
        /// Runs after every edit, clear and numerator fetch: image 1 and "Publicar Documento" when
        /// any field has content, otherwise image 0 and "Enviar para classificação".
        /// </summary>
        private void ConfigurarBotaoGravar()
        {
            if (ExisteIndexadorPreenchido())
            {
                btnGravarEnviar.ImageIndex = 1;
                btnGravarEnviar.Text = "Publicar Documento";
            }
            else
            {
                btnGravarEnviar.ImageIndex = 0;
                btnGravarEnviar.Text = "Enviar para classificação";
            }
        }

        /// <summary>
        /// Runs on each key press of the combined mask field, before the key's character is
        /// applied. It counts the digits by removing dots, commas, dashes and slashes, picks the
        /// mask, and moves the caret just past the digits typed by adding the number of separators
        /// before them.
        /// </summary>
        private void txt_KeyPress(object sender, KeyPressEventArgs e)
        {
            int iOffSet = 0;
            MaskedTextBox txt = (MaskedTextBox)sender;
            string vlrcampo = "";
            // When the text is 14 characters long the 14-digit mask is applied with an offset of
            // 3.
            if (txt.Text.Length == 14)
            {
                txt.Mask = "";
                vlrcampo = txt.Text.Replace(".", "").Replace(",", "").Replace("-", "").Replace("/", "").Trim();
                txt.Mask = "99,999,999/9999-99";
                iOffSet = 3;
            }
            else
            {
                txt.Mask = "";
                vlrcampo = txt.Text.Replace(".", "").Replace(",", "").Replace("-", "").Replace("/", "").Trim();

                // Up to 11 digits keep the 11-digit mask, with offset 1 for 4–6 digits, 2 for 7–9
                // and 3 for 10–11; 8 digits put the caret at 8 + 2 = 10, past two separators.
                if (vlrcampo.Length <= 11)
                {
                    if (vlrcampo.Length >= 4 && vlrcampo.Length <= 6)
                    {
                        iOffSet = 1;
                    }
                    else if (vlrcampo.Length >= 7 && vlrcampo.Length <= 9)
                    {
                        iOffSet = 2;
                    }
                    else if (vlrcampo.Length >= 10)
                    {
                        iOffSet = 3;
                    }
                    txt.Mask = "999,999,999-99";
                }
                else if (vlrcampo.Length > 11)
                {
                    txt.Mask = "99,999,999/9999-99";
                    iOffSet = 4;
                }
            }
            // With no digits the caret is left where it is.
            if (vlrcampo.Length > 0)
            {
                txt.SelectionStart = vlrcampo.Length + iOffSet;
                txt.SelectionLength = 0;
            }
        }

        private void Txt_TextChanged(object sender, EventArgs e)
        {
            ConfigurarBotaoGravar();
        }

        /// <summary>
        /// Leaving a field clears the name, so it holds a value only while an index control has
        /// focus.
        /// </summary>
        private void txt_Leave(object sender, EventArgs e)
        {
            gsNomeControleIndiceAtual = "";
        }

        /// <summary>
        /// Each branch stores the sender's Name, so whichever branch matches the result is the
        /// same; a sender of any other type leaves the earlier value unchanged.
        /// </summary>
        private void txt_Enter(object sender, EventArgs e)
        {
            if (sender is MaskedTextBox)
            {
                gsNomeControleIndiceAtual = ((MaskedTextBox)sender).Name;
            }
            else if (sender is TextBox)
            {
                gsNomeControleIndiceAtual = ((TextBox)sender).Name;
            }
            else if (sender is DecimalTextBox)
            {
                gsNomeControleIndiceAtual = ((DecimalTextBox)sender).Name;
            }
            else if (sender is CurrencyTextBox)
            {
                gsNomeControleIndiceAtual = ((CurrencyTextBox)sender).Name;
            }
            else if (sender is ComboBox)
            {
                gsNomeControleIndiceAtual = ((ComboBox)sender).Name;
            }

        }

        /// <summary>
        /// A null list gives an empty binding list with no placeholder. Otherwise the first entry
        /// has a null key and the text "-- Selecione --", followed by each non-null item keyed by
        /// CodItem converted with Convert.ToInt32, which throws when the code does not fit an int.
        /// </summary>
        public BindingList<KeyValuePair<int?, string>> GetComboDataSource(IEnumerable<JsonObjects.CAMPO_LISTA> lista)
        {
            // Criar nova coleção vinculável
            BindingList<KeyValuePair<int?, string>> retorno = new BindingList<KeyValuePair<int?, string>>();

            // Verificar se a lista é válida
            if (lista != null)
            {
                // Adicionar este item na lista
                retorno.Add(new KeyValuePair<int?, string>(null, "-- Selecione --"));

                // Percorrer todos os itens na lista
                foreach (JsonObjects.CAMPO_LISTA cl in lista)
                {
                    // Verificar se o item é válido
                    if (cl != null)
                    {
                        // Adicionar item na lista
                        retorno.Add(new KeyValuePair<int?, string>(Convert.ToInt32(cl.CodItem), cl.DscItem));
                    }
                }
            }

            // Retornar o resultado
            return retorno;
        }
        /// <summary>
        /// The active tab picks the panel and whether the queue flag is set; fbValidaIndices must
        /// succeed and fill sIndices before anything is written. The queued PDF and .ind share one
        /// base name, and the source file is deleted only after both are written.
        /// </summary>
        private void btnGravarEnviar_Click(object sender, EventArgs e)
        {
            string sErro = "";
            bool bf = false;
            string sIndices = "";

            bool filaIndexacao = true;
            Panel painel = this.pnIndicesProcessos;

            if(tbIndexacao.SelectedTab == tbIndexacao.TabPages["tbDocumentos"])
            {
                filaIndexacao = false;
                painel = this.pnIndices;
            }            

            // Validation fills sIndices and bf by reference; when it fails, nothing is saved.
            if (fbValidaIndices(filaIndexacao, ref bf, ref sIndices, painel))
            {
                PdfEncoder coder = new PdfEncoder();
                try
                {
                    // The current file is written through prGravaArquivoAtual before the viewer's
                    // pages are exported.
                    prGravaArquivoAtual(false);
                    // The queue name is the current time down to the second, used for both the
                    // .pdf and the .ind.
                    string fileName = DateTime.Now.ToString("yyyy-MM-dd-HH-mm-ss");
                    string filePdf = global.gsFilaEnvio + fileName + ".pdf";
                    // Output is PDF/A with Flate compression, and JPEG quality 75 for images
                    // encoded as JPEG.
                    coder.DocumentType = Atalasoft.PdfDoc.PdfDocumentType.PDF_A;
                    coder.JpegQuality = 75;
                    coder.Mode = PdfCompressionMode.Flate;

                    imgView.Save(filePdf, coder);
                    byte[] bConteudoPdf = new byte[0];
                    string resultado = "";
                    // The PDF is read back from disk so its bytes can be embedded in the index
                    // text.
                    if (util.fbLeArquivoByte(filePdf, ref bConteudoPdf, ref resultado))
                    {
                        string base64String = Convert.ToBase64String(bConteudoPdf);

                        // Every occurrence of the literal text byte[] in the index text is
                        // replaced by the quoted Base64 of the PDF.
                        sIndices = sIndices.Replace("byte[]", "\"" + base64String + "\"");

                        if (util.fbGravaArquivoString(global.gsFilaEnvio + fileName + ".ind", sIndices, ref resultado))
                        {
                            imgView.Clear();
                            // The source file is deleted and its list entry removed only after the
                            // .ind has been written.
                            File.Delete(global.gsDirArquivos + gsNomeArquivoAtual);

                            if(lvArquivos.FindItemWithText(gsNomeArquivoAtual) != null)
                            {
                                lvArquivos.FindItemWithText(gsNomeArquivoAtual).Remove();
                            }
                            

                            // The current name is reset before prGetInfoImagem runs, then the file
                            // count and the index fields are refreshed for the next document.
                            gsNomeArquivoAtual = "";
                            prGetInfoImagem();
                            lblQtdArquivos.Text = lvArquivos.Items.Count.ToString();
                            prLimparCampos();
                        }
                        else
                        {
                            MessageBox.Show("Falha ao gravar arquivo de indexação. Tente Novamente.\n" + resultado, "ERRO", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                            // Without its index file the PDF is removed, so the queue never holds
                            // a PDF with no .ind (the same when the PDF cannot be read back).
                            File.Delete(filePdf);
                        }
                    }
                    else
                    {
                        MessageBox.Show("Falha ao ler o arquivo pdf na finalização do documento.\n" + resultado, "ERRO", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                        File.Delete(filePdf);
                    }
                }
                catch (Exception ex)
                {
                    // Any exception in the save, including from prGravaArquivoAtual or the PDF
                    // export, is shown in a message box and the form stays as it was.
                    MessageBox.Show("Exceção ao gerar arquivo final.\n" + ex.Message, "ERRO", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
            }
        }
    }
}
