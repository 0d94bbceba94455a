/*
 * Exercise record with name, objective and description, a type id, three risk-stratification
 * flags, colour text, a muscle-group id, a project Guid, film text and audit fields. Single
 * navigations reach its muscle group, exercise type, project and two spoindusers. Six one-to-many
 * collections link it to equipment join rows, images, template details, training details,
 * programme exercises and summary exercises. The constructor creates each collection as an empty
 * HashSet.
 */
using System;
using System.Collections.Generic;

namespace ESPORT.DataModel
{
    public partial class spoavaexercicios
    {
        public spoavaexercicios()
        {
            // All six sets are created up front, so adding to any of them never meets a null
            // collection.
            this.spoavaexercicio_equipamento = new HashSet<spoavaexercicio_equipamento>();
            this.spoavaimages = new HashSet<spoavaimages>();
            this.spoavatemplate_detalhe = new HashSet<spoavatemplate_detalhe>();
            this.spoavatreinos_detalhe = new HashSet<spoavatreinos_detalhe>();
            this.spoprograma_exercicios = new HashSet<spoprograma_exercicios>();
            this.sposumarios_exercicios = new HashSet<sposumarios_exercicios>();
        }

        public int exe_id { get; set; }
        public Nullable<bool> exe_status { get; set; }
        public string exe_nome { get; set; }
        public string exe_objetivo { get; set; }
        public string exe_descricao { get; set; }
        public Nullable<int> exe_texid { get; set; }
        /// <summary>
        /// These are three independent nullable flags; nothing here stops more than one from being
        /// set.
        /// </summary>
        public Nullable<bool> exe_estratificacaorisco1 { get; set; }
        public Nullable<bool> exe_estratificacaorisco2 { get; set; }
        public Nullable<bool> exe_estratificacaorisco3 { get; set; }
        /// <summary>
        /// The colour is free text with no format check in this class.
        /// </summary>
        public string exe_cor { get; set; }
        public Nullable<int> exe_gmuid { get; set; }
        public Nullable<System.Guid> exe_proid { get; set; }
        /// <summary>
        /// The film is stored as a string, not as bytes, unlike the images in spoavaimages.
        /// </summary>
        public string exe_filme { get; set; }
        public Nullable<System.Guid> exe_opinsert { get; set; }
        public Nullable<System.DateTime> exe_dtinsert { get; set; }
        public Nullable<System.Guid> exe_opmodified { get; set; }
        public Nullable<System.DateTime> exe_dtmodified { get; set; }

        public virtual ICollection<spoavaexercicio_equipamento> spoavaexercicio_equipamento { get; set; }
        public virtual spoavagruposmusculares spoavagruposmusculares { get; set; }
        public virtual spoavatexercicio spoavatexercicio { get; set; }
        public virtual spoindusers spoindusers { get; set; }
        public virtual spoindusers spoindusers1 { get; set; }
        public virtual spoprojectos spoprojectos { get; set; }
        public virtual ICollection<spoavaimages> spoavaimages { get; set; }
        public virtual ICollection<spoavatemplate_detalhe> spoavatemplate_detalhe { get; set; }
        public virtual ICollection<spoavatreinos_detalhe> spoavatreinos_detalhe { get; set; }
        public virtual ICollection<spoprograma_exercicios> spoprograma_exercicios { get; set; }
        public virtual ICollection<sposumarios_exercicios> sposumarios_exercicios { get; set; }
    }
}
