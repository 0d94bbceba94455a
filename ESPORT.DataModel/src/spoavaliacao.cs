/*
 * Partial entity class holding a member id, several free-text answer columns, a status flag, an
 * observation text and references to anamnesis, spodores and enrolment.
 */
namespace ESPORT.DataModel
{
    using System;
    using System.Collections.Generic;
    
    public partial class spoavaliacao
    {
        public int ava_id { get; set; }
        public Nullable<System.Guid> ava_indid { get; set; }
        public string ava_obj_dorid { get; set; }
        public string ava_pq_cardio { get; set; }
        public string ava_pq_equilibrio { get; set; }
        public string ava_pq_ossos { get; set; }
        public string ava_pq_outra { get; set; }
        public string ava_pq_peitocom { get; set; }
        public string ava_pq_peitosem { get; set; }
        public string ava_pq_pressao { get; set; }
        /// <summary>
        /// Nullable, so code reading it needs to handle null as well as true and false.
        /// </summary>
        public Nullable<bool> ava_status { get; set; }
        public string ava_xobs { get; set; }
    
        public virtual spoavaliacao_anamnese spoavaliacao_anamnese { get; set; }
        public virtual spodores spodores { get; set; }
        public virtual spoinscricoes spoinscricoes { get; set; }
    }
}
