/*
 * Join row keyed by dnai_id that links one portaldirectorionacional to one portalareasinteresse
 * through two integer id fields.
 */
namespace ESPORT.DataModel
{
    public partial class portaldirnacareasint
    {
        public int dnai_id { get; set; }
        public int dnai_dnid { get; set; }
        public int dnai_aiid { get; set; }
    
        public virtual portalareasinteresse portalareasinteresse { get; set; }
        public virtual portaldirectorionacional portaldirectorionacional { get; set; }
    }
}
