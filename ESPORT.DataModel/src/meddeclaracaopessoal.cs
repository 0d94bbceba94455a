/*
 * Stores one personal health declaration, linked to a person, an entity, an activity and
 * optionally a medical exam record. Most of its fields form a run of condition questions. Each
 * question is a nullable flag followed by a nullable year. The class holds data only and has no
 * logic of its own.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public class meddeclaracaopessoal
    {
        /// <summary>
        /// Only the medexamemedico1 collection starts empty. The single medexamemedico reference
        /// stays null until it is set.
        /// </summary>
        public meddeclaracaopessoal()
        {
            this.medexamemedico1 = new HashSet<medexamemedico>();
        }
    
        /// <summary>
        /// The key is a Guid, as are the person, entity and exam references below.
        /// </summary>
        public System.Guid mdp_id { get; set; }
        public Nullable<System.Guid> mdp_indid { get; set; }
        public Nullable<System.DateTime> mdp_datapreenchimento { get; set; }
        public Nullable<System.DateTime> mdp_datavalidade { get; set; }
        /// <summary>
        /// mdp_entnif and mdp_entnome hold text next to the mdp_entid reference. Nothing here keeps
        /// them in step with spoentidades.
        /// </summary>
        public string mdp_entnif { get; set; }
        public string mdp_entnome { get; set; }
        public Nullable<System.Guid> mdp_entid { get; set; }
        public Nullable<int> mdp_atvid { get; set; }
        public string mdp_escalao { get; set; }
        /// <summary>
        /// From here to mdp_examemedicoano, each Nullable&lt;bool&gt; is followed by a
        /// Nullable&lt;int&gt; whose name ends in "ano". A null flag is a third state apart from
        /// false. Flag and number are independent, so nothing here stops a number being set while
        /// its flag is false or null.
        /// </summary>
        public Nullable<bool> mdp_internado { get; set; }
        public Nullable<int> mdp_internadoano { get; set; }
        public Nullable<bool> mdp_operado { get; set; }
        public Nullable<int> mdp_operadorano { get; set; }
        public Nullable<bool> mdp_consciencia { get; set; }
        public Nullable<int> mdp_conscienciaano { get; set; }
        public Nullable<bool> mdp_lesao { get; set; }
        public Nullable<int> mdp_lesaoano { get; set; }
        public Nullable<bool> mdp_alcoolico { get; set; }
        public Nullable<int> mdp_alcoolicoano { get; set; }
        public Nullable<bool> mdp_narcoticos { get; set; }
        public Nullable<int> mdp_narcoticosano { get; set; }
        public Nullable<bool> mdp_medicamento { get; set; }
        public Nullable<int> mdp_medicamentoano { get; set; }
        public Nullable<bool> mdp_alergico { get; set; }
        public Nullable<int> mdp_alergicoano { get; set; }
        public Nullable<bool> mdp_asma { get; set; }
        public Nullable<int> mdp_asmaano { get; set; }
        public Nullable<bool> mdp_digestivo { get; set; }
        public Nullable<int> mdp_digestivoano { get; set; }
        public Nullable<bool> mdp_coracao { get; set; }
        public Nullable<int> mdp_coracaoano { get; set; }
        public Nullable<bool> mdp_renais { get; set; }
        public Nullable<int> mdp_renaisano { get; set; }
        public Nullable<bool> mdp_osseas { get; set; }
        public Nullable<int> mdp_osseasano { get; set; }
        public Nullable<bool> mdp_diabetes { get; set; }
        public Nullable<int> mdp_diabetesano { get; set; }
        public Nullable<bool> mdp_sangue { get; set; }
        public Nullable<int> mdp_sangueano { get; set; }
        public Nullable<bool> mdp_mentais { get; set; }
        public Nullable<int> mdp_mentaisano { get; set; }
        public Nullable<bool> mdp_pele { get; set; }
        public Nullable<int> mdp_peleano { get; set; }
        public Nullable<bool> mdp_naomencionada { get; set; }
        public Nullable<int> mdp_naomencionadaano { get; set; }
        public Nullable<bool> mdp_examemedico { get; set; }
        public Nullable<int> mdp_examemedicoano { get; set; }
        /// <summary>
        /// Free text. No code here ties it to the flags above.
        /// </summary>
        public string mdp_resultado { get; set; }
        public Nullable<System.Guid> mdp_memid { get; set; }
        /// <summary>
        /// mdp_codigo and mdp_atvdesc are plain text. mdp_atvdesc sits beside the numeric mdp_atvid
        /// without any link enforced here.
        /// </summary>
        public string mdp_codigo { get; set; }
        public string mdp_atvdesc { get; set; }
    
        /// <summary>
        /// medexamemedico is a single reference, while medexamemedico1 is a collection. They are
        /// separate properties and are not kept consistent by this class.
        /// </summary>
        public virtual medexamemedico medexamemedico { get; set; }
        public virtual spoentidades spoentidades { get; set; }
        public virtual spoindividuos spoindividuos { get; set; }
        public virtual ICollection<medexamemedico> medexamemedico1 { get; set; }
    }
}
