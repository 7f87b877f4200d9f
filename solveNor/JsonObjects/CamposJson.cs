/*
 * Plain classes for a JSON answer that describes a process type's fields: CamposJson carries
 * RESPONSE, STATUS and CODE beside CAMPOS_TIPO_PROCESSO, whose CAMPOS list wraps one CAMPO per
 * entry, and a CAMPO may hold LISTA items.
 */
using System.Collections.Generic;

namespace solveNor.JsonObjects
{
    public class CAMPO
    {
        public string NOM_CAMPO { get; set; }
        public string DSC_LABEL_CAMPO { get; set; }
        public string COD_TIPO_CAMPO { get; set; }
        /// <summary>
        /// Counts, order numbers and flags are kept as strings, so callers must parse them before
        /// doing arithmetic or comparisons.
        /// </summary>
        public string QTD_CARACTERES { get; set; }
        public string NUM_ORDEM { get; set; }
        public string IND_OBRIGATORIO { get; set; }
        public string COD_TIPO_IDENTIFICADOR { get; set; }
        public string DSC_MASCARA { get; set; }
        public string DSC_TIPO_IDENTIFICADOR { get; set; }
        public string DSC_CLASSE_VALIDACAO { get; set; }
        public string COD_TIPO_LISTA { get; set; }
        public string COD_ORIGEM { get; set; }
        public List<CAMPO_LISTA> LISTA { get; set; }
        public string COD_CAMPO { get; set; }
    }

    public class CAMPO_LISTA
    {
        public string CodItem { get; set; }
        public string DscItem { get; set; }
        public string CodTipoLista { get; set; }
        public string CodPeso { get; set; }
    }

    /// <summary>
    /// Each entry adds a nesting level, so a field is reached as CAMPOS[i].CAMPO.
    /// </summary>
    public class CAMPOS
    {
        public CAMPO CAMPO { get; set; }
    }

    public class CAMPOSTIPOPROCESSO
    {
        public List<CAMPOS> CAMPOS { get; set; }
    }

    public class CamposJson
    {
        public CAMPOSTIPOPROCESSO CAMPOS_TIPO_PROCESSO { get; set; }
        public string RESPONSE { get; set; }
        public string STATUS { get; set; }
        public string CODE { get; set; }
    }
}
