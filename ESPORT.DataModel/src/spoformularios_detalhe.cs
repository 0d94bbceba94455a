/*
 * Holds one Guid-keyed spoformularios_detalhe row with display strings, numeric limits, ordering
 * and nullable flags. It links to one spoformularios_master, one spoformularios_paginas, and a set
 * of frmformularios_perguntas that the constructor starts empty. Scalar ids such as frd_frmid sit
 * beside these references, but no code here keeps the two in step.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoformularios_detalhe
    {
        public spoformularios_detalhe()
        {
            this.frmformularios_perguntas = new HashSet<frmformularios_perguntas>();
        }
    
        public System.Guid frd_id { get; set; }
        public Nullable<bool> frd_anonimizar { get; set; }
        /// <summary>
        /// A nullable short, ranging from -32768 to 32767; nothing here keeps it non-negative.
        /// </summary>
        public Nullable<short> frd_casasdecimais { get; set; }
        public string frd_default { get; set; }
        public Nullable<System.DateTime> frd_dtinsert { get; set; }
        public Nullable<System.DateTime> frd_dtmodified { get; set; }
        public string frd_especial { get; set; }
        public Nullable<int> frd_frmid { get; set; }
        public string frd_hintcampo { get; set; }
        public Nullable<bool> frd_inicial { get; set; }
        public string frd_labelcampo { get; set; }
        /// <summary>
        /// Each flag is a nullable bool, so readers must treat null separately from false.
        /// </summary>
        public Nullable<bool> frd_mandatorio { get; set; }
        public string frd_mascara { get; set; }
        /// <summary>
        /// frd_maximo and frd_minimo are independent nullable decimals; no check here keeps
        /// frd_minimo at or below frd_maximo.
        /// </summary>
        public Nullable<decimal> frd_maximo { get; set; }
        public Nullable<int> frd_maximovisivel { get; set; }
        public Nullable<decimal> frd_minimo { get; set; }
        public string frd_msgcampovazio { get; set; }
        public string frd_nomecampo { get; set; }
        /// <summary>
        /// frd_npagina is a nullable Guid, while frp_npagina on spoformularios_paginas is a
        /// nullable short, so the two cannot be compared directly.
        /// </summary>
        public Nullable<System.Guid> frd_npagina { get; set; }
        public Nullable<System.Guid> frd_opinsert { get; set; }
        public Nullable<System.Guid> frd_opmodified { get; set; }
        public Nullable<short> frd_ordem { get; set; }
        public Nullable<bool> frd_pk { get; set; }
        public string frd_qryfk { get; set; }
        public Nullable<bool> frd_readonly { get; set; }
        public Nullable<bool> frd_selfservice { get; set; }
        public Nullable<int> frd_tamanhomaximo { get; set; }
        public Nullable<int> frd_tipocampo { get; set; }
        public Nullable<bool> frd_visivel { get; set; }
    
        public virtual ICollection<frmformularios_perguntas> frmformularios_perguntas { get; set; }
        public virtual spoformularios_master spoformularios_master { get; set; }
        public virtual spoformularios_paginas spoformularios_paginas { get; set; }
    }
}
