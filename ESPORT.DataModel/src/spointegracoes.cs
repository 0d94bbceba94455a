/*
 * Holds one spointegracoes record: a type code, an active flag, three endpoint strings, credential
 * and parameter strings, and audit fields linked to two spoindusers references. It is a plain data
 * holder and calls no endpoint itself.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class spointegracoes
    {
        public int int_id { get; set; }
        public Nullable<short> int_tipo { get; set; }
        /// <summary>
        /// int_ativo is a plain bool, so unlike the nullable fields it is always either true or
        /// false.
        /// </summary>
        public bool int_ativo { get; set; }
        public string int_descricao { get; set; }
        public string int_endpointGET { get; set; }
        public string int_endpointSET { get; set; }
        public string int_endpoint3 { get; set; }
        public string int_username { get; set; }
        public string int_password { get; set; }
        public string int_seed { get; set; }
        public string int_hash { get; set; }
        public string int_parametros { get; set; }
        public string int_configuracao { get; set; }
        public System.Guid int_opinserted { get; set; }
        public Nullable<System.DateTime> int_dtinserted { get; set; }
        public System.Guid int_opmodified { get; set; }
        public Nullable<System.DateTime> int_dtmodified { get; set; }
    
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
    }
}
