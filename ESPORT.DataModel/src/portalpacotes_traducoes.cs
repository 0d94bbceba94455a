/*
 * Holds its own copy of the text fields found on portalpacotes, such as titulo, subtitulo, texto,
 * mobile, popup, rodape and textovalorrecorrente. It is keyed by tpac_id and tied to one
 * portalpacotes through the nullable tpac_pacid, and to one spopaises through the string
 * tpac_paisid.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class portalpacotes_traducoes
    {
        public int tpac_id { get; set; }
        public Nullable<int> tpac_pacid { get; set; }
        public string tpac_paisid { get; set; }
        public string tpac_titulo { get; set; }
        public string tpac_subtitulo { get; set; }
        public string tpac_texto { get; set; }
        public string tpac_mobile { get; set; }
        public string tpac_popup { get; set; }
        public string tpac_textovalorrecorrente { get; set; }
        /// <summary>
        /// tpac_opinsert and tpac_opmodified are non-nullable Guids, so they read Guid.Empty until
        /// assigned.
        /// </summary>
        public System.Guid tpac_opinsert { get; set; }
        public Nullable<System.DateTime> tpac_dtinsert { get; set; }
        public System.Guid tpac_opmodified { get; set; }
        public Nullable<System.DateTime> tpac_dtmodified { get; set; }
        public string tpac_rodape { get; set; }
    
        public virtual spopaises spopaises { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
        public virtual portalpacotes portalpacotes { get; set; }
    }
}
