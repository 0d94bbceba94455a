/*
 * Holds one file attachment as raw bytes with its file name, description and insert date, linked
 * by manx_memid to a medexamemedico.
 */
using System;

namespace ESPORT.DataModel
{
    public class medanexos
    {
        public int manx_id { get; set; }
        public Nullable<System.Guid> manx_memid { get; set; }
        public string manx_quadro { get; set; }
        public byte[] manx_anexo { get; set; }
        public string manx_nomecomextensao { get; set; }
        public Nullable<System.DateTime> manx_dtinsert { get; set; }
        public string manx_descricao { get; set; }
    
        public virtual medexamemedico medexamemedico { get; set; }
    }
}
