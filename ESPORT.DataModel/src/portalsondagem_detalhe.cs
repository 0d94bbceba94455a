/*
 * Holds one row keyed by snd_id, with a portalsondagem_master link and a nullable snd_sonid. It
 * also holds a nullable int snd_resposta, a snd_texto string, a nullable int snd_contagem and
 * nullable insert and modify pairs.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class portalsondagem_detalhe
    {
        public int snd_id { get; set; }
        public Nullable<int> snd_sonid { get; set; }
        public Nullable<int> snd_resposta { get; set; }
        public string snd_texto { get; set; }
        public Nullable<int> snd_contagem { get; set; }
        public Nullable<System.Guid> snd_opinsert { get; set; }
        public Nullable<System.DateTime> snd_dtinsert { get; set; }
        public Nullable<System.Guid> snd_opmodified { get; set; }
        public Nullable<System.DateTime> snd_dtmodified { get; set; }
    
        public virtual portalsondagem_master portalsondagem_master { get; set; }
    }
}
