/*
 * Holds one row of a working table keyed by ID, with an execution number, IDINDIVIDUO and
 * IDINSCRICAO Guids, and eleven step values PASSO1 to PASSO11. It has no constructor and no
 * navigation properties, so rows carry only raw keys.
 */
namespace ESPORT.DataModel
{
    using System;
    
    public partial class spoSelectDividasIndividoTempos_TMP
    {
        public System.Guid ID { get; set; }
        public Nullable<int> NEXECUCAO { get; set; }
        public Nullable<System.Guid> IDINDIVIDUO { get; set; }
        public Nullable<System.Guid> IDINSCRICAO { get; set; }
        /// <summary>
        /// Each PASSO value is nullable, so null stays distinct from 0 for a step that has no
        /// value.
        /// </summary>
        public Nullable<int> PASSO1 { get; set; }
        public Nullable<int> PASSO2 { get; set; }
        public Nullable<int> PASSO3 { get; set; }
        public Nullable<int> PASSO4 { get; set; }
        public Nullable<int> PASSO5 { get; set; }
        public Nullable<int> PASSO6 { get; set; }
        public Nullable<int> PASSO7 { get; set; }
        public Nullable<int> PASSO8 { get; set; }
        public Nullable<int> PASSO9 { get; set; }
        public Nullable<int> PASSO10 { get; set; }
        public Nullable<int> PASSO11 { get; set; }
    }
}
