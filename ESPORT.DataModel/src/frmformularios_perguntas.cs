/*
 * Models form questions, their selectable answer options, and the per-language texts for options.
 * A question carries its stored columns plus computed properties. These properties map the numeric
 * type and layout codes to enum values and descriptions, gather translations into dictionaries
 * keyed by language name, and format the option list and the file size limit for display. The
 * computed properties read the related collections directly, so those collections must already
 * hold the rows to show when they run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ESPORT.Enums;
using Shared.Utils.Extensions;
using Shared.Utils.Utilities;

namespace ESPORT.DataModel
{
    /// <summary>
    /// Property metadata is taken from frmformularios_perguntasExtended through this
    /// DataAnnotations attribute.
    /// </summary>
    [System.ComponentModel.DataAnnotations.MetadataType(typeof(frmformularios_perguntasExtended))]
    public class frmformularios_perguntas
    {
        /// <summary>
        /// Starts all four collections as empty sets, so the translation dictionaries and
        /// optionsDesc can enumerate them on a new object, unless a caller later replaces a
        /// collection with null.
        /// </summary>
        public frmformularios_perguntas()
        {
            this.frmformularios_perguntas_respostaspossiveis = new HashSet<frmformularios_perguntas_respostaspossiveis>();
            this.frmformularios_perguntas_traducoes = new HashSet<frmformularios_perguntas_traducoes>();
            this.frmrespostas_blobs = new HashSet<frmrespostas_blobs>();
            this.frmrespostas = new HashSet<frmrespostas>();
        }
    
        public int per_id { get; set; }
        public int per_frmid { get; set; }
        public bool per_status { get; set; }
        public short per_ordem { get; set; }
        public short per_tipo { get; set; }
        public string per_pergunta { get; set; }
        public string per_explicacao { get; set; }
        public Nullable<bool> per_mandatorio { get; set; }
        public string per_tablename { get; set; }
        public bool per_tblfixo { get; set; }
        public Nullable<short> per_layout { get; set; }
        public Nullable<short> per_numlinhas { get; set; }
        public Nullable<bool> per_intervalovalores { get; set; }
        public Nullable<decimal> per_minimo { get; set; }
        public Nullable<decimal> per_maximo { get; set; }
        public Nullable<System.DateTime> per_dataminimo { get; set; }
        public Nullable<System.DateTime> per_datamaximo { get; set; }
        public Nullable<int> per_datadifmin { get; set; }
        public Nullable<int> per_datadifmax { get; set; }
        public string per_datadifminunid { get; set; }
        public string per_datadifmaxunid { get; set; }
        public Nullable<bool> per_uploadmultiplo { get; set; }
        /// <summary>
        /// maxSizeDesc reads this as a byte count.
        /// </summary>
        public Nullable<int> per_maxfilesize { get; set; }
        public string per_grp { get; set; }
        public bool per_grphide { get; set; }
        public Nullable<bool> per_preencheautom { get; set; }
        public Nullable<bool> per_uploadimagens { get; set; }
        public Nullable<bool> per_uploadpdf { get; set; }
        public string per_tamanhocampo { get; set; }
        public string per_validatefunction { get; set; }
        public string per_regex { get; set; }
        public bool per_qry { get; set; }
        public string per_qryid { get; set; }
        public bool per_rgpd { get; set; }
        public bool per_inline { get; set; }
        public bool per_perginline { get; set; }
        public bool per_visivel { get; set; }
        public bool per_readonly { get; set; }
        public string per_default { get; set; }
        public Nullable<System.Guid> per_frdid { get; set; }
        public Nullable<System.Guid> per_opinsert { get; set; }
        public Nullable<System.DateTime> per_dtinsert { get; set; }
        public Nullable<System.Guid> per_opmodified { get; set; }
        public Nullable<System.DateTime> per_dtmodified { get; set; }
    
        public virtual frmformularios_master frmformularios_master { get; set; }
        public virtual frmformularios_queries frmformularios_queries { get; set; }
        public virtual ICollection<frmformularios_perguntas_respostaspossiveis> frmformularios_perguntas_respostaspossiveis { get; set; }
        public virtual spoformularios_detalhe spoformularios_detalhe { get; set; }
        public virtual spoindividuos spoindividuos { get; set; }
        public virtual spoindividuos spoindividuos1 { get; set; }
        public virtual ICollection<frmformularios_perguntas_traducoes> frmformularios_perguntas_traducoes { get; set; }
        public virtual ICollection<frmrespostas_blobs> frmrespostas_blobs { get; set; }
        public virtual ICollection<frmrespostas> frmrespostas { get; set; }

        /// <summary>
        /// Scans every FormulariosTiposPergunta value for one whose number equals per_tipo. If none
        /// matches, FirstOrDefault returns the enum's default, numeric zero, whether or not a
        /// member has that value. The scan repeats on each read.
        /// </summary>
        public FormulariosTiposPergunta tipoEnum => Enum.GetValues(typeof(FormulariosTiposPergunta)).Cast<FormulariosTiposPergunta>().FirstOrDefault(v => (int)v == per_tipo);
        
        /// <summary>
        /// Builds a new dictionary on each read, with one key per LanguageTypes name. Each value is
        /// ptr_pergunta from the first translation whose ptr_paisid equals that name exactly, or
        /// null. A language without a row still appears, with a null value, and later rows for the
        /// same language are ignored.
        /// </summary>
        public Dictionary<string, string> questionsTranslations
        {
            get
            {
                var d = new Dictionary<string, string>();
                foreach( LanguageTypes lang in Enum.GetValues(typeof(LanguageTypes)))
                {
                    d.Add(lang.ToString(), frmformularios_perguntas_traducoes.FirstOrDefault(t => t.ptr_paisid == lang.ToString())?.ptr_pergunta);
                }
                return d;
            }
        }

        /// <summary>
        /// Same lookup as questionsTranslations, reading ptr_explicacao instead. With an unchanged
        /// collection, both pick the same first matching row.
        /// </summary>
        public Dictionary<string, string> explanationsTranslations
        {
            get
            {
                var d = new Dictionary<string, string>();
                foreach (LanguageTypes lang in Enum.GetValues(typeof(LanguageTypes)))
                {
                    d.Add(lang.ToString(), frmformularios_perguntas_traducoes.FirstOrDefault(t => t.ptr_paisid == lang.ToString())?.ptr_explicacao);
                }
                return d;
            }
        }

        /// <summary>
        /// For an unmatched per_tipo, this describes the zero default returned by tipoEnum.
        /// </summary>
        public string tipoDesc => tipoEnum.GetEnumDescription();

        /// <summary>
        /// For the three select types, a "&lt;br /&gt;" tag and layoutDesc are appended. Every
        /// other type returns tipoDesc unchanged. Because the separator is an HTML tag, it shows as
        /// a line break only where the text is output as HTML.
        /// </summary>
        public string tipo_layoutDesc
        {
            get
            {
                var tipo = tipoDesc;
                switch (tipoEnum)
                {
                    case FormulariosTiposPergunta.SELECT_ONE_PER_ROW:
                    case FormulariosTiposPergunta.SELECT_MULTIPLE_CHECKBOX:
                    case FormulariosTiposPergunta.SELECT_A_ON_ROWS:
                        tipo += $"<br />{layoutDesc}";
                        break;
                }
                return tipo;
            }
        }

        /// <summary>
        /// Numbers the options from 1 in the set's enumeration order, not by prp_ordem. For
        /// example, options A and B give "Valores: 1: A; 2: B; ", and the trailing separator is
        /// kept. No options gives "Valores: ". The text then goes to StringUtilities.AddElipsis
        /// with 100 as its length argument.
        /// </summary>
        public string optionsDesc
        {
            get
            {
                var desc = "Valores: ";
                var index = 1;
                foreach (var r in frmformularios_perguntas_respostaspossiveis)
                {
                    desc += $"{index++}: {r.prp_opcao}; ";
                }

                return StringUtilities.AddElipsis(desc, 100);
            }
        }

        /// <summary>
        /// per_layout is nullable, so the comparison is lifted: a null matches no value and returns
        /// the zero default, the same as an unknown code.
        /// </summary>
        public FormulariosTiposLayout layoutEnum => Enum.GetValues(typeof(FormulariosTiposLayout)).Cast<FormulariosTiposLayout>().FirstOrDefault(v => (int) v == per_layout);

        public string layoutDesc => layoutEnum.GetEnumDescription();

        /// <summary>
        /// Returns null when no limit is set. The cast to decimal keeps fractions: 1536 gives 1.5,
        /// shown as "1.5 KB". 1024 gives "1.0 KB", 3145728 gives "3.0 MB", and 512 gives "512 B".
        /// Values above 1024 MB stay in MB. The "#.0" format keeps one decimal and uses the current
        /// culture's separator.
        /// </summary>
        public string maxSizeDesc
        {
            get
            {
                if (!per_maxfilesize.HasValue)
                {
                    return null;
                }

                var maxsize = (decimal)per_maxfilesize.Value;
                if (maxsize < 1024)
                {
                    return $"{maxsize} B";
                }
                if (maxsize < 1024 * 1024)
                {
                    return $"{(maxsize / 1024):#.0} KB";
                }
                return $"{(maxsize / 1024 / 1024):#.0} MB";
            }
        }
    }

    /// <summary>
    /// Per-language text for one answer option, linked by pot_prpid and keyed by pot_paisid. The
    /// question's dictionaries do not read these rows.
    /// </summary>
    public class frmformularios_perguntas_repostaspossiveis_traducoes
    {
        public int pot_id { get; set; }

        public int pot_prpid { get; set; }

        public string pot_paisid { get; set; }

        public string pot_opcao { get; set; }

        public string pot_explicacao { get; set; }

        public Nullable<Guid> pot_opinsert { get; set; }

        public Nullable<DateTime> pot_dtinsert { get; set; }

        public Nullable<Guid> pot_opmodified { get; set; }

        public Nullable<DateTime> pot_dtmodified { get; set; }

        public virtual frmformularios_perguntas_respostaspossiveis frmformularios_perguntas_respostaspossiveis { get; set; }

        public virtual spoindividuos spoindividuos { get; set; }

        public virtual spoindividuos spoindividuos1 { get; set; }

        public virtual spopaises spopaises { get; set; }
    }

    public class frmformularios_perguntas_respostaspossiveis
    {
        public frmformularios_perguntas_respostaspossiveis()
        {
            this.frmrespostas = new HashSet<frmrespostas>();
            this.frmformularios_perguntas_repostaspossiveis_traducoes = new HashSet<frmformularios_perguntas_repostaspossiveis_traducoes>();
        }
    
        public int prp_id { get; set; }
        /// <summary>
        /// Nullable, so an option row can exist without a parent question.
        /// </summary>
        public Nullable<int> prp_perid { get; set; }
        public int prp_ordem { get; set; }
        public string prp_opcao { get; set; }
        public string prp_explicacao { get; set; }
        public string prp_grp { get; set; }
        public Nullable<System.Guid> prp_opinsert { get; set; }
        public Nullable<System.DateTime> prp_dtinsert { get; set; }
        public Nullable<System.Guid> prp_opmodified { get; set; }
        public Nullable<System.DateTime> prp_dtmodified { get; set; }
    
        public virtual spoindividuos spoindividuos { get; set; }
        public virtual spoindividuos spoindividuos1 { get; set; }
        public virtual ICollection<frmrespostas> frmrespostas { get; set; }
        public virtual ICollection<frmformularios_perguntas_repostaspossiveis_traducoes> frmformularios_perguntas_repostaspossiveis_traducoes { get; set; }
        public virtual frmformularios_perguntas frmformularios_perguntas { get; set; }
    }
}
