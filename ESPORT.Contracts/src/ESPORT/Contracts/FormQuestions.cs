/*
 * Four data contracts form a tree: FormQuestions holds flat per_-prefixed columns plus stored
 * description strings, a list of FormQuestionsOptions in opcoes and a list of
 * FormQuestionsTranslations, and each FormQuestionsOptions carries its own list of
 * FormQuestionsOptionsTranslations. Every class is a plain property bag with no behavior, so any
 * link between a child's id field and its parent must be set by the code that fills them. None of
 * the lists has an initializer, so each is null until assigned. Every member is a DataMember under
 * its own property name, so renaming a property changes the serialized field name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ESPORT.Enums;

namespace ESPORT.Contracts
{
    [DataContract]
    public class FormQuestions
    {

        [DataMember]
        public int per_id { get; set; }

        [DataMember]
        public int per_frmid { get; set; }

        [DataMember]
        public bool per_status { get; set; }

        [DataMember]
        public short per_ordem { get; set; }

        /// <summary>
        /// per_tipo is a raw short while tipoEnum is a FormulariosTiposPergunta; nothing here keeps
        /// them in step, so setting one does not change the other.
        /// </summary>
        [DataMember]
        public short per_tipo { get; set; }

        [DataMember]
        public string per_pergunta { get; set; }

        [DataMember]
        public string per_explicacao { get; set; }

        [DataMember]
        public bool? per_mandatorio { get; set; }

        [DataMember]
        public string per_tablename { get; set; }

        [DataMember]
        public bool per_tblfixo { get; set; }

        /// <summary>
        /// The same split holds for this short and layoutEnum further down.
        /// </summary>
        [DataMember]
        public short? per_layout { get; set; }

        [DataMember]
        public short? per_numlinhas { get; set; }

        [DataMember]
        public bool? per_intervalovalores { get; set; }

        /// <summary>
        /// Both bounds are nullable, so null leaves a bound unset rather than zero.
        /// </summary>
        [DataMember]
        public decimal? per_minimo { get; set; }

        [DataMember]
        public decimal? per_maximo { get; set; }

        /// <summary>
        /// Nullable dates, so a missing bound is not serialized as DateTime.MinValue.
        /// </summary>
        [DataMember]
        public DateTime? per_dataminimo { get; set; }

        [DataMember]
        public DateTime? per_datamaximo { get; set; }

        [DataMember]
        public int? per_datadifmin { get; set; }

        [DataMember]
        public int? per_datadifmax { get; set; }

        [DataMember]
        public string per_datadifminunid { get; set; }

        [DataMember]
        public string per_datadifmaxunid { get; set; }

        [DataMember]
        public bool? per_uploadmultiplo { get; set; }

        /// <summary>
        /// Nullable int with no range check here; zero or a negative value passes through
        /// unchanged.
        /// </summary>
        [DataMember]
        public int? per_maxfilesize { get; set; }

        [DataMember]
        public string per_grp { get; set; }

        [DataMember]
        public bool per_grphide { get; set; }

        [DataMember]
        public bool? per_preencheautom { get; set; }

        [DataMember]
        public bool? per_uploadimagens { get; set; }

        [DataMember]
        public bool? per_uploadpdf { get; set; }

        [DataMember]
        public string per_tamanhocampo { get; set; }

        [DataMember]
        public string per_validatefunction { get; set; }

        [DataMember]
        public string per_regex { get; set; }

        [DataMember]
        public bool per_qry { get; set; }

        [DataMember]
        public string per_qryid { get; set; }

        [DataMember]
        public bool per_rgpd { get; set; }

        [DataMember]
        public bool per_inline { get; set; }

        [DataMember]
        public bool per_perginline { get; set; }

        /// <summary>
        /// Each Guid and DateTime from here on is nullable, so it can be absent from the serialized
        /// data.
        /// </summary>
        [DataMember]
        public Guid? per_frdid { get; set; }

        [DataMember]
        public Guid? per_opinsert { get; set; }

        [DataMember]
        public DateTime? per_dtinsert { get; set; }

        [DataMember]
        public Guid? per_opmodified { get; set; }

        [DataMember]
        public DateTime? per_dtmodified { get; set; }

        /// <summary>
        /// tipoEnum and the Desc strings after it are stored values, not computed from the per_
        /// columns, so they must be filled alongside them.
        /// </summary>
        [DataMember]
        public FormulariosTiposPergunta tipoEnum { get; set; }

        [DataMember]
        public string tipoDesc { get; set; }

        [DataMember]
        public string tipo_layoutDesc { get; set; }

        [DataMember]
        public string optionsDesc { get; set; }
        [DataMember]
        public FormulariosTiposLayout layoutEnum { get; set; }

        [DataMember]
        public string layoutDesc { get; set; }

        [DataMember]
        public string maxSizeDesc { get; set; }

        /// <summary>
        /// Plain strings that nothing here derives from per_dataminimo or per_datamaximo, so they
        /// can differ from those dates.
        /// </summary>
        [DataMember]
        public string per_dataminimoDesc { get; set; }

        [DataMember]
        public string per_datamaximoDesc { get; set; }

        [DataMember]
        public bool per_visivel { get; set; }

        [DataMember]
        public bool per_readonly { get; set; }

        [DataMember]
        public string per_default { get; set; }


        /// <summary>
        /// Holds FormQuestionsOptions entries; the List keeps insertion order and allows
        /// duplicates.
        /// </summary>
        [DataMember]
        public List<FormQuestionsOptions> opcoes { get; set; }

        [DataMember]
        public List<FormQuestionsTranslations> Translations { get; set; }
    }

    /// <summary>
    /// Row with int ids, a string ptr_paisid and two text strings; a List in
    /// FormQuestions.Translations can hold several with the same ptr_paisid, since nothing prevents
    /// it.
    /// </summary>
    [DataContract]
    public class FormQuestionsTranslations
    {

        [DataMember]
        public int ptr_id { get; set; }


        [DataMember]
        public int ptr_perid { get; set; }

        [DataMember]
        public string ptr_paisid { get; set; }


        [DataMember]
        public string ptr_pergunta { get; set; }


        [DataMember]
        public string ptr_explicacao { get; set; }


        [DataMember]
        public Guid? ptr_opinsert { get; set; }


        [DataMember]
        public DateTime? ptr_dtinsert { get; set; }


        [DataMember]
        public Guid? ptr_opmodified { get; set; }


        [DataMember]
        public DateTime? ptr_dtmodified { get; set; }

    }

    /// <summary>
    /// prp_perid is nullable while prp_id is not, so an option can be serialized without a
    /// prp_perid value but always carries an integer prp_id, zero when unset.
    /// </summary>
    [DataContract]
    public class FormQuestionsOptions
    {
        [DataMember]
        public int? prp_perid { get; set; }

        [DataMember]
        public int prp_ordem { get; set; }

        [DataMember]
        public string prp_opcao { get; set; }

        [DataMember]
        public string prp_explicacao { get; set; }

        [DataMember]
        public int prp_id { get; set; }

        [DataMember]
        public string prp_grp { get; set; }

        /// <summary>
        /// Nested translations list for this option; null until assigned.
        /// </summary>
        [DataMember]
        public List<FormQuestionsOptionsTranslations> Translations { get; set; }

        [DataMember]
        public Guid? prp_opinsert { get; set; }

        [DataMember]
        public DateTime? prp_dtinsert { get; set; }

        [DataMember]
        public Guid? prp_opmodified { get; set; }

        [DataMember]
        public DateTime? prp_dtmodified { get; set; }
    }

    /// <summary>
    /// Same shape as FormQuestionsTranslations with a pot_ prefix and an int pot_prpid in place of
    /// ptr_perid.
    /// </summary>
    [DataContract]
    public class FormQuestionsOptionsTranslations
    {

        [DataMember]
        public int pot_id { get; set; }


        [DataMember]
        public int pot_prpid { get; set; }


        [DataMember]
        public string pot_paisid { get; set; }


        [DataMember]
        public string pot_opcao { get; set; }


        [DataMember]
        public string pot_explicacao { get; set; }


        [DataMember]
        public Guid? pot_opinsert { get; set; }


        [DataMember]
        public DateTime? pot_dtinsert { get; set; }


        [DataMember]
        public Guid? pot_opmodified { get; set; }


        [DataMember]
        public DateTime? pot_dtmodified { get; set; }

    }
}
