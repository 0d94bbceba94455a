/*
 * Links one reference string to one periodicity code, with two optional emission numbers and
 * navigation to the owning spoSDDReferencias and to two spoSDDEmissoes records; it has no
 * constructor, so all three references start null.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class spoSDDReferenciasPeriodos
    {
        public string rep_referencia { get; set; }
        public string rep_periodicidade { get; set; }
        public Nullable<int> rep_nemissaoenvcob { get; set; }
        public Nullable<int> rep_nemissaoreccob { get; set; }
    
        public virtual spoSDDEmissoes spoSDDEmissoes { get; set; }
        public virtual spoSDDEmissoes spoSDDEmissoes1 { get; set; }
        public virtual spoSDDReferencias spoSDDReferencias { get; set; }
    }
}
