/*
 * Fetches indexing metadata from a web API and turns each JSON reply into plain model classes, and
 * also supplies file-name string helpers and a currency-entry text box for Windows Forms.
 * cLogin.GetArvores and clIndices.GetIndices build URLs of the form base +
 * "Api/Helper/{endpoint}/{first}/{second}" and download each body as a string with a WebClient.
 * Each body goes to the matching static FromJson, which reads it with Newtonsoft.Json using a
 * static Settings object. Each model group has a ToJson extension that writes with those same
 * settings, so reading and writing treat metadata and dates alike. The extension methods and
 * CurrencyTextBox stand apart from the API code and keep no shared state.
 */
using System;
using System.IO;
using System.Threading;
using System.Linq;
using Newtonsoft.Json;
using System.Net;
using System.Windows.Forms;
using System.Collections;
using System.Collections.Generic;
using solveNor.JsonObjects;

namespace solveNor
{
    public class cEmpresa
    {
        public cEmpresa() { }
    }

    /// <summary>
    /// Holds the request keys for one document type's field list and, after GetIndices, the parsed
    /// reply in ConjuntoIndices until Clear empties its field list.
    /// </summary>
    public class clIndices
    {
        public int CodigoDocumento { get; set; }
        public long CodigoEmpresa { get; set; }
        public string Erro { get; set; } = "";
        public cRetIndices ConjuntoIndices { get; set; }
        /// <summary>
        /// Prefixed directly to "Api/Helper/..." with nothing between, so it needs a trailing
        /// slash; without one, "Api" is glued onto the last path segment.
        /// </summary>
        public string ExternalBaseURL { get; set; }

        public clIndices() { }
        public clIndices(int _CodigoDocumento,long _CodigoEmpresa, string sExternalBaseUrl)
        {
            CodigoDocumento = _CodigoDocumento;
            CodigoEmpresa = _CodigoEmpresa;
            ExternalBaseURL = sExternalBaseUrl;
        }


        /// <summary>
        /// Returns true once the download and parse finish. A failure in DownloadString or FromJson
        /// surfaces as an exception to the caller rather than being caught here. Erro is only reset
        /// by this method.
        /// </summary>
        public bool GetIndices()
        {
            bool result = false;

            Erro = "";


            using (var wb = new WebClient())
            {
                var ponto = "ConsultarCamposTipoDocumento";
                string url = string.Format("{0}Api/Helper/{1}/{2}/{3}", ExternalBaseURL, ponto, CodigoDocumento, CodigoEmpresa);

                wb.Headers[HttpRequestHeader.ContentType] = "application/json;charset=utf-8";
                string json = wb.DownloadString(url);
                // Replaces any earlier result, so fields filled in from a previous call are lost.
                ConjuntoIndices = cRetIndices.FromJson(json);
                result = true;
            }

            return result;
        }

        /// <summary>
        /// Keeps the ConjuntoIndices object and its List instance and only removes their entries;
        /// either one being null is a no-op.
        /// </summary>
        public void Clear()
        {
            //Apagar campos preenchidos
            if ((ConjuntoIndices != null) && (ConjuntoIndices.Campos != null))
            {   
                ConjuntoIndices.Campos.Clear();
            }
        }
    }

    public class cLogin
    {

        /// <summary>
        /// Fills the three trees through ref parameters in a fixed order: organizational,
        /// documental, then process types. Returns true only when all three downloads and parses
        /// succeed. Any exception is caught and its message is appended to a fixed prefix in sErro.
        /// Trees assigned before the failing call keep their new values; for example, a failure on
        /// the third call leaves the first two filled and returns false.
        /// </summary>
        public bool GetArvores(string CodigoUsuario, string CodigoEmpresa, string sExternalBaseUrl, 
            ref cRetArvoreDocumental _arvoreDocumental, 
            ref cRetArvoreOrganizacional _arvoreOrganizacional , 
            ref cRetArvoreProcessos _arvoreProcessos, ref string sErro)
        {
            bool ret = false;
            string url = "";
            string txt = "";

            sErro = "";

            try
            {
                // One WebClient is reused for all three sequential requests and is disposed when
                // the block ends, including on an exception.
                using (var wb = new WebClient())
                {
                    var ponto = "ConsultarArvoreOrganizacional";
                    url = string.Format("{0}Api/Helper/{1}/{2}/{3}", sExternalBaseUrl, ponto, CodigoUsuario, CodigoEmpresa);

                    wb.Headers[HttpRequestHeader.ContentType] = "application/json;charset=utf-8";
                    txt = wb.DownloadString(url);
                    _arvoreOrganizacional = cRetArvoreOrganizacional.FromJson(txt);

                    ponto = "ConsultarArvoreDocumental";
                    url = string.Format("{0}Api/Helper/{1}/{2}/{3}", sExternalBaseUrl, ponto, CodigoUsuario, CodigoEmpresa);

                    wb.Headers[HttpRequestHeader.ContentType] = "application/json;charset=utf-8";
                    txt = wb.DownloadString(url);
                    _arvoreDocumental = cRetArvoreDocumental.FromJson(txt);

                    ponto = "ConsultarTiposProcessos";
                    // This endpoint takes the company code before the user code, the reverse of
                    // the two calls above.
                    url = string.Format("{0}Api/Helper/{1}/{2}/{3}", sExternalBaseUrl, ponto, CodigoEmpresa, CodigoUsuario);

                    wb.Headers[HttpRequestHeader.ContentType] = "application/json;charset=utf-8";
                    txt = wb.DownloadString(url);
                    _arvoreProcessos = cRetArvoreProcessos.FromJson(txt);

                    ret = true;
                }
            }
            catch (Exception ex)
            {
                sErro = "Falha ao recuperar informações para indexação. " + ex.Message;
            }

            return ret;
        }
    }

    /// <summary>
    /// Pairs a display string with any payload object. List controls that render items through
    /// ToString show Text, while Value carries the payload.
    /// </summary>
    public class ComboboxItem
    {
        public string Text { get; set; }
        public object Value { get; set; }

        public override string ToString()
        {
            return Text;
        }
    }

    /// <summary>
    /// Wrapper matching a reply whose top-level "ArvoreDocumental" property is an array of tree
    /// nodes.
    /// </summary>
    public class cRetArvoreDocumental
    {
        [JsonProperty("ArvoreDocumental")]
        public ArvoreDocumental[] ArvoreDocumental { get; set; }
        public static cRetArvoreDocumental FromJson(string json) => Newtonsoft.Json.JsonConvert.DeserializeObject<cRetArvoreDocumental>(json, ConverterArvoreDocumental.Settings);
    }

    /// <summary>
    /// One node of the document tree. Children nest recursively through Itens, so walking the whole
    /// tree means recursing into Itens on every node. The nullable longs accept JSON null or an
    /// absent property.
    /// </summary>
    public class ArvoreDocumental
    {
        [JsonProperty("DscTipoArquivoPermitido")]
        public string DscTipoArquivoPermitido { get; set; }

        [JsonProperty("CodTipoDocumento")]
        public long? CodTipoDocumento { get; set; }

        [JsonProperty("CodItemPai")]
        public long? CodItemPai { get; set; }

        [JsonProperty("CodItem")]
        public long CodItem { get; set; }

        [JsonProperty("CodNivel")]
        public long CodNivel { get; set; }

        [JsonProperty("DscItem")]
        public string DscItem { get; set; }

        [JsonProperty("CodTipoItem")]
        public string CodTipoItem { get; set; }

        [JsonProperty("DscItemNivel")]
        public string DscItemNivel { get; set; }

        [JsonProperty("IsEditing")]
        public bool IsEditing { get; set; }

        [JsonProperty("IsChanged")]
        public bool IsChanged { get; set; }

        [JsonProperty("Errors")]
        public string Errors { get; set; }

        [JsonProperty("IsDeleted")]
        public bool IsDeleted { get; set; }

        [JsonProperty("Itens")]
        public ArvoreDocumental[] Itens { get; set; }

        [JsonProperty("PctQualidadePadrao")]
        public long PctQualidadePadrao { get; set; }

        [JsonProperty("IsInserted")]
        public bool IsInserted { get; set; }

        [JsonProperty("NumSequencia")]
        public long? NumSequencia { get; set; }

        [JsonProperty("QtdDpi")]
        public long QtdDpi { get; set; }
    }

    public static class SerializeArvoreDocumental
    {
        public static string ToJson(this cRetArvoreDocumental self) => Newtonsoft.Json.JsonConvert.SerializeObject(self, ConverterArvoreDocumental.Settings);
    }

    public class ConverterArvoreDocumental
    {
        /// <summary>
        /// Ignore makes "$"-prefixed properties such as "$id" or "$type" be read as ordinary
        /// properties rather than as serializer metadata. DateParseHandling.None leaves
        /// date-looking strings as strings instead of converting them to DateTime.
        /// </summary>
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            MetadataPropertyHandling = Newtonsoft.Json.MetadataPropertyHandling.Ignore,
            DateParseHandling = Newtonsoft.Json.DateParseHandling.None,
        };
    }


    /// <summary>
    /// Wrapper matching a reply whose top-level "ArvoreOrganizacional" property is an array of
    /// organizational nodes.
    /// </summary>
    public class cRetArvoreOrganizacional
    {
        [JsonProperty("ArvoreOrganizacional")]
        public ArvoreOrganizacional[] ArvoreOrganizacional { get; set; }

        public static cRetArvoreOrganizacional FromJson(string json) => Newtonsoft.Json.JsonConvert.DeserializeObject<cRetArvoreOrganizacional>(json, ConverterArvoreOrganizacional.Settings);
    }

    /// <summary>
    /// One node of the organizational tree, nested recursively through Itens like the document
    /// tree.
    /// </summary>
    public class ArvoreOrganizacional
    {
        [JsonProperty("DscItemNivel")]
        public string DscItemNivel { get; set; }

        [JsonProperty("CodItemPai")]
        public long? CodItemPai { get; set; }

        [JsonProperty("CodIntegracaoContabil")]
        public string CodIntegracaoContabil { get; set; }

        [JsonProperty("CodEstabelecimento")]
        public long? CodEstabelecimento { get; set; }

        [JsonProperty("CodItem")]
        public long CodItem { get; set; }

        [JsonProperty("CodTipoItem")]
        public string CodTipoItem { get; set; }

        [JsonProperty("CodNivel")]
        public long CodNivel { get; set; }

        [JsonProperty("DscItem")]
        public string DscItem { get; set; }

        [JsonProperty("IsEditing")]
        public bool IsEditing { get; set; }

        [JsonProperty("IsChanged")]
        public bool IsChanged { get; set; }

        [JsonProperty("Errors")]
        public string Errors { get; set; }

        [JsonProperty("IsDeleted")]
        public bool IsDeleted { get; set; }

        [JsonProperty("Itens")]
        public ArvoreOrganizacional[] Itens { get; set; }

        [JsonProperty("IsInserted")]
        public bool IsInserted { get; set; }

        [JsonProperty("NumSequencia")]
        public long? NumSequencia { get; set; }
    }

    public static class SerializeArvoreOrganizacional
    {
        public static string ToJson(this cRetArvoreOrganizacional self) => Newtonsoft.Json.JsonConvert.SerializeObject(self, ConverterArvoreOrganizacional.Settings);
    }

    public class ConverterArvoreOrganizacional
    {
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            MetadataPropertyHandling = Newtonsoft.Json.MetadataPropertyHandling.Ignore,
            DateParseHandling = Newtonsoft.Json.DateParseHandling.None,
        };
    }

    


    /// <summary>
    /// Wrapper for the process-type list. Unlike the two trees, it is a List, so a missing property
    /// stays null rather than becoming an empty list.
    /// </summary>
    public class cRetArvoreProcessos
    {
        [JsonProperty("TiposProcessos")]
        public List<TiposProcesso> TiposProcessos { get; set; }
        public static cRetArvoreProcessos FromJson(string json) => Newtonsoft.Json.JsonConvert.DeserializeObject<cRetArvoreProcessos>(json, ConverterArvoreProcessos.Settings);
    }

    /// <summary>
    /// Properties typed object take whatever JSON token arrives: a primitive value, or a JObject or
    /// JArray for nested structures. Callers must check the runtime type before using them.
    /// </summary>
    public class TiposProcesso
    {
        [JsonProperty("CodTipoProcesso")]
        public long CodTipoProcesso { get; set; }

        [JsonProperty("DscTipoProcesso")]
        public string DscTipoProcesso { get; set; }

        [JsonProperty("DscTipoProcessoAnterior")]
        public object DscTipoProcessoAnterior { get; set; }

        [JsonProperty("NumSequencia")]
        public long? NumSequencia { get; set; }

        [JsonProperty("CodNivel")]
        public long CodNivel { get; set; }

        [JsonProperty("DscTipoProcessoNivel")]
        public string DscTipoProcessoNivel { get; set; }

        [JsonProperty("CodTipoProcessoPai")]
        public object CodTipoProcessoPai { get; set; }

        [JsonProperty("IndFolha")]
        public bool IndFolha { get; set; }

        [JsonProperty("QtdDiasFechamentoProcesso")]
        public long? QtdDiasFechamentoProcesso { get; set; }

        [JsonProperty("QtdDiasNotificaExpiracao")]
        public long? QtdDiasNotificaExpiracao { get; set; }

        [JsonProperty("IndNaoPossuiFolhas")]
        public bool IndNaoPossuiFolhas { get; set; }

        /// <summary>
        /// Typed List&lt;object&gt;, so nested entries are not parsed into TiposProcesso; each one
        /// stays a raw JSON object.
        /// </summary>
        [JsonProperty("TiposProcessos")]
        public List<object> TiposProcessos { get; set; }

        [JsonProperty("IsInserted")]
        public bool IsInserted { get; set; }

        [JsonProperty("IsChanged")]
        public bool IsChanged { get; set; }

        [JsonProperty("IsDeleted")]
        public bool IsDeleted { get; set; }

        [JsonProperty("IsEditing")]
        public bool IsEditing { get; set; }

        [JsonProperty("Errors")]
        public string Errors { get; set; }
    }

    public static class SerializeArvoreProcessos
    {
        public static string ToJson(this cRetArvoreProcessos self) => Newtonsoft.Json.JsonConvert.SerializeObject(self, ConverterArvoreProcessos.Settings);
    }

    public class ConverterArvoreProcessos
    {
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            MetadataPropertyHandling = Newtonsoft.Json.MetadataPropertyHandling.Ignore,
            DateParseHandling = Newtonsoft.Json.DateParseHandling.None,
        };
    }

    /// <summary>
    /// Reply for one document type's index fields. GetIndices stores it in
    /// clIndices.ConjuntoIndices.
    /// </summary>
    public class cRetIndices
    {
        [JsonProperty("Campos")]
        public List<Campo> Campos { get; set; }
        public static cRetIndices FromJson(string json) => Newtonsoft.Json.JsonConvert.DeserializeObject<cRetIndices>(json, ConverterIndices.Settings);
    }

    /// <summary>
    /// Describes one index field and its rules. Valor and the other object-typed members hold
    /// whatever JSON token the server sends.
    /// </summary>
    public class Campo
    {
        [JsonProperty("Errors")]
        public string Errors { get; set; }

        [JsonProperty("IsInserted")]
        public bool IsInserted { get; set; }

        [JsonProperty("CodTipoLista")]
        public object CodTipoLista { get; set; }

        [JsonProperty("CodLista")]
        public object CodLista { get; set; }

        [JsonProperty("CodCampo")]
        public long CodCampo { get; set; }

        [JsonProperty("CodTipoCampo")]
        public string CodTipoCampo { get; set; }

        [JsonProperty("DscLabelCampoAnterior")]
        public object DscLabelCampoAnterior { get; set; }

        [JsonProperty("DscLabelCampo")]
        public string DscLabelCampo { get; set; }

        [JsonProperty("DscMascara")]
        public string DscMascara { get; set; }

        [JsonProperty("IndOpcaoAuxiliar")]
        public bool IndOpcaoAuxiliar { get; set; }

        [JsonProperty("IndLancamentoPadraoContabil")]
        public bool IndLancamentoPadraoContabil { get; set; }

        [JsonProperty("IndEnviaNotificacao")]
        public bool IndEnviaNotificacao { get; set; }

        [JsonProperty("IndObrigatorio")]
        public bool IndObrigatorio { get; set; }

        [JsonProperty("IsDeleted")]
        public bool IsDeleted { get; set; }

        [JsonProperty("IsChanged")]
        public bool IsChanged { get; set; }

        [JsonProperty("IsEditing")]
        public bool IsEditing { get; set; }

        [JsonProperty("NumCampo")]
        public object NumCampo { get; set; }

        [JsonProperty("NomCampo")]
        public string NomCampo { get; set; }

        /// <summary>
        /// Deserialized through an IEnumerable&lt;CAMPO_LISTA&gt; declaration.
        /// </summary>
        [JsonProperty("ItensTipoLista")]
        public IEnumerable<CAMPO_LISTA> ItensTipoLista { get; set; }

        [JsonProperty("NomCampoAnterior")]
        public object NomCampoAnterior { get; set; }

        [JsonProperty("Numerador")]
        public Numerador Numerador { get; set; }

        [JsonProperty("QtdDiasEnvio")]
        public object QtdDiasEnvio { get; set; }

        [JsonProperty("NumOrdem")]
        public long NumOrdem { get; set; }

        [JsonProperty("QtdCaracteres")]
        public long? QtdCaracteres { get; set; }

        [JsonProperty("TipoIdentificador")]
        public TipoIdentificador TipoIdentificador { get; set; }

        [JsonProperty("Valor")]
        public object Valor { get; set; }
    }

    /// <summary>
    /// Counter settings nested in a field. The JSON names are mapped one-to-one onto long and bool
    /// properties, so null or missing numbers become 0 and missing flags become false.
    /// </summary>
    public class Numerador
    {
        [JsonProperty("ValInicio")]
        public long ValInicio { get; set; }

        [JsonProperty("IndReciclar")]
        public bool IndReciclar { get; set; }

        [JsonProperty("IndAtualizarValSeguinte")]
        public bool IndAtualizarValSeguinte { get; set; }

        [JsonProperty("QtdIncremento")]
        public long QtdIncremento { get; set; }

        [JsonProperty("ValMinimo")]
        public long ValMinimo { get; set; }

        [JsonProperty("ValMaximo")]
        public long ValMaximo { get; set; }

        [JsonProperty("ValSeguinte")]
        public long ValSeguinte { get; set; }
    }

    /// <summary>
    /// Identifier-type details nested in a field. DscMascara and QtdCaracteres are object-typed
    /// here, so a null value or a value of any JSON type is accepted.
    /// </summary>
    public class TipoIdentificador
    {
        [JsonProperty("DscTipoIdentificador")]
        public string DscTipoIdentificador { get; set; }

        [JsonProperty("DscClasseValidacao")]
        public string DscClasseValidacao { get; set; }

        [JsonProperty("CodTipoIdentificador")]
        public long CodTipoIdentificador { get; set; }

        [JsonProperty("DscMascara")]
        public object DscMascara { get; set; }

        [JsonProperty("IsChanged")]
        public bool IsChanged { get; set; }

        [JsonProperty("IsEditing")]
        public bool IsEditing { get; set; }

        [JsonProperty("Errors")]
        public string Errors { get; set; }

        [JsonProperty("IsDeleted")]
        public bool IsDeleted { get; set; }

        [JsonProperty("IsInserted")]
        public bool IsInserted { get; set; }

        [JsonProperty("QtdCaracteres")]
        public object QtdCaracteres { get; set; }
    }

    public static class SerializeIndices
    {
        public static string ToJson(this cRetIndices self) => Newtonsoft.Json.JsonConvert.SerializeObject(self, ConverterIndices.Settings);
    }

    public class ConverterIndices
    {
        public static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            MetadataPropertyHandling = Newtonsoft.Json.MetadataPropertyHandling.Ignore,
            DateParseHandling = Newtonsoft.Json.DateParseHandling.None,
        };
    }

    /// <summary>
    /// File-path and digit helpers written as string extension methods. Path work is delegated to
    /// System.IO.Path.
    /// </summary>
    public static class cStringExtensions
    {
        public static string NomeArquivoSemExtensao(this string value)
        {
            return Path.GetFileNameWithoutExtension(value);
        }
        public static string NomeArquivoComExtensao(this string value)
        {
            return Path.GetFileName(value);
        }
        public static string GetExtensaoArquivo(this string value)
        {
            // Drops every dot and lower-cases the result, so "C:\x\Scan.PDF" gives "pdf", and a
            // name without an extension gives "".
            return Path.GetExtension(value).Replace(".", "").ToLower();
        }
        /// <summary>
        /// Adds a trailing backslash so a file name can be appended directly; "C:\docs\a.pdf" gives
        /// "C:\docs\".
        /// </summary>
        public static string PastadoArquivo(this string value)
        {
            string ps = Path.GetDirectoryName(value);
            if (!ps.EndsWith(@"\")) ps += @"\";
            return ps;
        }
        /// <summary>
        /// Keeps only characters that char.IsDigit accepts, so "(11) 98765-4321" gives
        /// "11987654321".
        /// </summary>
        public static string SomenteNumeros(this string value)
        {
            string sNumeros = new string(value.Where(char.IsDigit).ToArray());
            if (sNumeros == null) sNumeros = "";
            return sNumeros;
        }

        /// <summary>
        /// Returns only a file name: any directory in value is dropped by NomeArquivoSemExtensao,
        /// so callers must rejoin it with the folder themselves.
        /// </summary>
        public static string NovoNomeArquivoSequencial(this string value)
        {
            string sNovoNome = "";

            string Extensao = GetExtensaoArquivo(value);
            string ArquivoBase = NomeArquivoSemExtensao(value);
            int v;
            // Only the last four characters of the base name are read as the counter.
            // "scan0007.PDF" becomes "scan0008.pdf" (the extension comes back lower-cased), and
            // "doc-0001.pdf" becomes "doc-0002.pdf". A shorter base name has no counter.
            if (ArquivoBase.Length >= 4 && int.TryParse(ArquivoBase.Substring(ArquivoBase.Length - 4, 4), out v))
            {
                v = v + 1;
                // The counter stops at 9999, so "scan9999.pdf" yields "scan9999.pdf" again rather
                // than growing to five digits.
                if (v == 10000) v = 9999;
                sNovoNome = ArquivoBase.Substring(0, ArquivoBase.Length - 4) + v.ToString("D4") + "." + Extensao;
            }
            else
            {
                // No four-digit counter was found, so a new one is started: "a.pdf" becomes
                // "a-0001.pdf".
                sNovoNome = ArquivoBase + "-0001." + Extensao;
            }
            return sNovoNome;
        }
    }

    /// <summary>
    /// A text box that builds a two-decimal amount from digit keys alone. The unformatted digits
    /// are kept in str, and the whole Text is rewritten on each key, using the current thread
    /// culture's currency decimal and group separators.
    /// </summary>
    public class CurrencyTextBox : TextBox
    {
        string str = string.Empty;
        public CurrencyTextBox() { }

        /// <summary>
        /// Adding the control to the container lets the container dispose it along with its other
        /// components.
        /// </summary>
        public CurrencyTextBox(System.ComponentModel.IContainer container)
        {
            container.Add(this);
        }

        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
            }
        }

        /// <summary>
        /// Marking every key press as handled stops characters from being inserted directly; all
        /// text changes come from OnKeyDown.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            e.Handled = true;
            base.OnKeyPress(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            int n = e.KeyValue;
            // Recovers the raw digits by removing '.' and ','; this matches the separators only
            // for cultures that use those two characters.
            str = Text.Replace(".", "").Replace(",", "");
            string CurrDecSep = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyDecimalSeparator;
            string CurrGrpSep = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.CurrencyGroupSeparator;
            // Keys other than digits, Backspace and Delete are swallowed and return early, so
            // base.OnKeyDown and the caret move are skipped for them.
            if (!IsNumeric(n)) { e.Handled = true; return; }
            e.Handled = true;
            // Backspace and Delete both drop the last digit, wherever the caret is.
            if ((n == (int)Keys.Back || n == (int)Keys.Delete) && str.Length > 0) str = str.Substring(0, str.Length - 1);
            else if (n == (int)Keys.Back || n == (int)Keys.Delete) ;
            else
            {
                // Numpad digit codes are shifted down to the character codes of '0'–'9'; top-row
                // digit codes are already those characters.
                if (n >= (int)Keys.NumPad0)
                    n -= Keys.NumPad0 - Keys.D0;
                str += Convert.ToChar(n);
            }
            // Clearing on empty or "00" leaves the box blank rather than showing "0,00".
            if (str.Length == 0 || str.Equals("00"))
            {
                str = string.Empty;
                Text = string.Empty;
            }
            else while (str.Length > 0 && str.Substring(0, 1) == "0")
                    str = str.Substring(1);
            // With ',' as the decimal separator, one digit 5 shows as "0,05", two digits 45 as
            // "0,45", and three digits 345 as "3,45".
            if (str.Length == 1) Text = "0" + CurrDecSep + "0" + str;
            else if (str.Length == 2) Text = "0" + CurrDecSep + str;
            else if (str.Length == 3) Text = str.Substring(0, 1) + CurrDecSep + str.Substring(1);
            else if (str.Length > 3)
            {
                // The decimal separator goes before the last two digits: "1234567" becomes
                // "12345,67".
                str = str.Substring(0, (str.Length - 2)) + CurrDecSep + str.Substring(str.Length - 2);
                // Group separators are inserted at 6, 10 and 14 characters from the end, counting
                // the decimal part. "12345,67" has 8 characters, so a separator goes at index 2,
                // giving "12.345,67". The next step stops because 9 <= 10. Amounts needing more
                // than three group separators get no more than three.
                int[] ia = { 6, 10, 14 };
                for (int i = 0; i < ia.Length; i++)
                {
                    if (str.Length <= ia[i]) break;
                    str = str.Insert(str.Length - ia[i], CurrGrpSep);
                }
                Text = str;
            }
            // Called after Text is rewritten, so KeyDown handlers already see the formatted value.
            base.OnKeyDown(e);
            // posiciona cursor no final
            this.SelectionStart = this.Text.Length;
        }

        /// <summary>
        /// Accepts top-row digits, numpad digits, Backspace and Delete; everything else counts as
        /// non-numeric.
        /// </summary>
        private bool IsNumeric(int Val)
        {
            if (((Val < (int)Keys.D0 || Val > (int)Keys.D9) && Val != (int)Keys.Back && Val != (int)Keys.Delete && (Val < (int)Keys.NumPad0 || Val > (int)Keys.NumPad9)))
                return false;
            return true;
        }
    }

    /// <summary>
    /// Keeps the response text passed to the constructor in a private field.
    /// </summary>
    public class Response
    {
        private string responseText;

        public Response(string responseText)
        {
            this.responseText = responseText;
        }
    }
}
