/*
 * Holds one flat report row that pairs the shared IND_ block with a subset of TAX_ and HOR_
 * members and a set of ESP_ members. It has no behaviour and no INS_ID, so rows here are not keyed
 * by that id. The non-nullable value types are IND_ID and ESP_ORDEMENTRADA; every other value-type
 * member is nullable.
 */
using System;

namespace ESPORT.DataModel
{
    public class v_ReportingListaEspera
    {
        public string ICONE{get;set;}
        /// <summary>
        /// Non-nullable Guid, so a new instance holds default(Guid) until it is assigned.
        /// </summary>
        public Guid IND_ID{get;set;}
        public string IND_NIF{get;set;}
        public Guid? IND_FOTO{get;set;}
        public string IND_NCARTAO{get;set;}
        public string IND_SOCION{get;set;}
        public string IND_NOME{get;set;}
        public string IND_NOMECARTAO{get;set;}
        public string IND_EMAIL{get;set;}
        public string IND_EMAIL1{get;set;}
        public string IND_TELEMOVEL1{get;set;}
        public string IND_TELEMOVEL2{get;set;}
        public string IND_TELURGENCIA{get;set;}
        public string IND_ENCEDUCACAO{get;set;}
        public string IND_MORADA1{get;set;}
        public string IND_MORADA2{get;set;}
        public string IND_CODPOSTAL{get;set;}
        public string IND_ENTIDADE{get;set;}
        /// <summary>
        /// These birth-date and age members are stored separately, and nothing keeps them in step
        /// with IND_DTNASC.
        /// </summary>
        public DateTime? IND_DTNASC{get;set;}
        public int? IND_ANO_NASCIMENTO{get;set;}
        public int? IND_MES_NASCIMENTO{get;set;}
        public int? IND_DIA_NASCIMENTO{get;set;}
        public int? IND_IDADE_ANOS{get;set;}
        public int? IND_IDADE_MESES{get;set;}
        public string IND_SEXO{get;set;}
        public string IND_ESTCIVIL{get;set;}
        public string IND_DOCTIPO{get;set;}
        public string IND_DOCNUM{get;set;}
        public string IND_PROFISSAO{get;set;}
        public string IND_ESTADO{get;set;}
        public string IND_SEGID{get;set;}
        public int? IND_PONTOS{get;set;}
        public decimal? IND_ULSALDO{get;set;}
        public DateTime? IND_ULTVISITA{get;set;}
        public string IND_NOTAS{get;set;}
        public string IND_MSGINTERNA{get;set;}
        public string IND_BLOQUEADO{get;set;}
        public DateTime? IND_DTBLOQUEADO{get;set;}
        public string IND_OPBLOQUEADO{get;set;}
        public string IND_TERMORESP{get;set;}
        public DateTime? IND_TERMORESPVALIDADE{get;set;}
        public int? IND_TEMPO_ANOS{get;set;}
        public int? IND_TEMPO_MESES{get;set;}
        public DateTime? IND_DTINSERT{get;set;}
        /// <summary>
        /// Only the INS_TAX pair is taken from the INS_ group, along with TAX_UNIDMED, TAX_ENTNOME,
        /// TAX_EPOCA and TAX_TERCEIRO; the other TAX_ flags and dates found in the sibling classes
        /// are absent.
        /// </summary>
        public string INS_TAXDESCRICAO{get;set;}
        public decimal? INS_TAXPRECO{get;set;}
        public string TAX_UNIDMED{get;set;}
        public string TAX_ENTNOME{get;set;}
        public string TAX_EPOCA{get;set;}
        public bool? TAX_TERCEIRO{get;set;}
        public string HOR_DESCRICAO{get;set;}
        public string HOR_CENID{get;set;}
        public string HOR_CENDESCRICAO{get;set;}
        public string HOR_CENSIGLA{get;set;}
        /// <summary>
        /// HOR_HOMID and HOR_PROID appear in this class and in none of the other reporting classes
        /// shown; both are nullable.
        /// </summary>
        public Guid? HOR_HOMID{get;set;}
        public string HOR_PRODESCRICAO{get;set;}
        public string HOR_PROSIGLA{get;set;}
        public string HOR_PROCOR{get;set;}
        public Guid? HOR_PROID{get;set;}
        public string HOR_PROFESSOR{get;set;}
        /// <summary>
        /// No check keeps HOR_INICIO before HOR_TERMINO.
        /// </summary>
        public DateTime? HOR_INICIO{get;set;}
        public DateTime? HOR_TERMINO{get;set;}
        public string ESP_TIPO{get;set;}
        public string ESP_HORARIOORIGEM{get;set;}
        public string ESP_OBSERVACOES{get;set;}
        /// <summary>
        /// ESP_POSICAO is nullable, but ESP_ORDEMENTRADA on the next line is a plain int that
        /// defaults to 0 when unassigned; neither is checked for range or uniqueness.
        /// </summary>
        public int? ESP_POSICAO{get;set;}
        public int ESP_ORDEMENTRADA{get;set;}
        /// <summary>
        /// ESP_SITUACAO and ESP_TIPO are free strings, with no set of allowed values enforced here.
        /// </summary>
        public string ESP_SITUACAO{get;set;}
        /// <summary>
        /// ESP_DTINSERTED and ESP_DTMODIFIED are independent nullable dates; no rule keeps the
        /// modified date at or after the inserted one.
        /// </summary>
        public DateTime? ESP_DTINSERTED{get;set;}
        public DateTime? ESP_DTMODIFIED{get;set;}
        public string ESP_ULTMODIFICACAO{get;set;}
        public Guid? ESP_CPRID{get;set;}
    }
}
