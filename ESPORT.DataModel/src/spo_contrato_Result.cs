/*
 * A single wide record of 144 independent properties with no behaviour: each is set and read on
 * its own, and none is derived from another in code. Most are strings or Nullable values, so an
 * absent value shows as null. A few are plain value types that can never be null and read as zero,
 * false or DateTime.MinValue when unset. Several facts are held twice, once as a number and once
 * as text, and the EMP_ block is repeated with a 1 suffix; keeping each pair in step is up to
 * whoever fills the object.
 */
using System;

namespace ESPORT.DataModel
{
    using System;

    public class spo_contrato_Result
    {
        public Nullable<int> CONTRATO { get; set; }
        /// <summary>
        /// INU_RVERDE is a plain bool, so an unset value cannot be told apart from false.
        /// </summary>
        public bool INU_RVERDE { get; set; }
        public Nullable<System.DateTime> INICIO_CONTRATO { get; set; }
        /// <summary>
        /// CAR_VISNUM and CAR_VISSTR are separate fields; changing one leaves the other as it was.
        /// </summary>
        public Nullable<int> CAR_VISNUM { get; set; }
        public string CAR_VISSTR { get; set; }
        public string SEG_DESCRICAO { get; set; }
        public string IND_NOME { get; set; }
        public string IND_NOMECARTAO { get; set; }
        public byte[] IFO_FOTO { get; set; }
        public string SEX_DESCRICAO { get; set; }
        public string ECV_DESCRICAO { get; set; }
        public string IND_NCONT { get; set; }
        public Nullable<int> IND_DOCTIPO { get; set; }
        public string DOC_DESCRICAO { get; set; }
        public string IND_DOCNUM { get; set; }
        /// <summary>
        /// IND_DOCDATA is a non-nullable DateTime, unlike IND_DTNASC; when never set it reads
        /// DateTime.MinValue, which callers must treat as no date.
        /// </summary>
        public System.DateTime IND_DOCDATA { get; set; }
        public string IND_DOCLOCAL { get; set; }
        public string IND_TITULAR { get; set; }
        public string IND_NIB { get; set; }
        public string IND_REFSDD { get; set; }
        public string NOME_BANCO { get; set; }
        public string AGENCIA { get; set; }
        public string ENTIDADECREDORA { get; set; }
        public string BIC_BANCO { get; set; }
        public string IND_PROFISSAO { get; set; }
        public string IND_ENTIDADE { get; set; }
        public string IND_TELEMOVEL1 { get; set; }
        public string IND_TELEMOVEL2 { get; set; }
        public string IND_TELURGENCIA { get; set; }
        public string IND_ENCEDUCACAO { get; set; }
        public string IND_EMAIL { get; set; }
        public string IND_EMAIL1 { get; set; }
        /// <summary>
        /// TAX_NXPMES and NXPMES_EXT hold one figure as a number and again as a string, as do
        /// TAX_NXPSEMANA with NXPSEMANA_EXT and INS_VALOR with INS_VALOR_EXT. Nothing here converts
        /// between them, so a 3 in TAX_NXPMES says nothing about the contents of NXPMES_EXT.
        /// </summary>
        public Nullable<short> TAX_NXPMES { get; set; }
        public string NXPMES_EXT { get; set; }
        public Nullable<short> TAX_NXPSEMANA { get; set; }
        public string NXPSEMANA_EXT { get; set; }
        /// <summary>
        /// VALIDADE is a string, so it cannot be compared or sorted as a date without parsing.
        /// </summary>
        public string VALIDADE { get; set; }
        public Nullable<decimal> INS_VALOR { get; set; }
        public string INS_VALOR_EXT { get; set; }
        public Nullable<int> TAX_DURACAO { get; set; }
        public string TAX_UNIDMEDREN { get; set; }
        public string TAX_UNIDMED { get; set; }
        public string PRO_NOME { get; set; }
        public string TAX_DESCRICAO { get; set; }
        public string CEN_DESCRICAO { get; set; }
        public string CEN_LOCAL { get; set; }
        public string IND_MORADA1 { get; set; }
        public string IND_MORADA2 { get; set; }
        public string IND_CODPOSTAL { get; set; }
        public string CP_DESCRICAO { get; set; }
        public Nullable<System.DateTime> IND_DTNASC { get; set; }
        /// <summary>
        /// IDADE is stored on its own and is not worked out from IND_DTNASC, so the two can
        /// disagree.
        /// </summary>
        public Nullable<int> IDADE { get; set; }
        /// <summary>
        /// IND_SOCION, INS_CONTRATO, INS_JOIA and IND_IDSAFT are plain int, so 0 is both their
        /// default and a possible real value.
        /// </summary>
        public int IND_SOCION { get; set; }
        public string IND_SOCIOL { get; set; }
        public int INS_CONTRATO { get; set; }
        public string PAI_DESCRICAO { get; set; }
        public string CON_DESCRICAO { get; set; }
        public string CAR_CHAVE { get; set; }
        public Nullable<decimal> INS_PRECO { get; set; }
        public Nullable<System.DateTime> INS_INICIO { get; set; }
        public Nullable<System.DateTime> INS_TERMINO { get; set; }
        public string DOCU_NOMEFICHEIROCOMEXTENSAO { get; set; }
        /// <summary>
        /// DIA, MES_INT and ANO are nullable ints while MES is a string; none is checked against
        /// the others, so no date is validated here.
        /// </summary>
        public Nullable<int> DIA { get; set; }
        public string MES { get; set; }
        public Nullable<int> MES_INT { get; set; }
        public Nullable<int> ANO { get; set; }
        public string PT_NOME { get; set; }
        public string PT_MORADA { get; set; }
        public string PT_LOCALIDADE { get; set; }
        public string PT_NCONT { get; set; }
        public Nullable<int> PT_BITIPO { get; set; }
        public string PT_BI { get; set; }
        /// <summary>
        /// PT_BIEMI, like IND_DOCDATA, is a non-nullable DateTime that defaults to
        /// DateTime.MinValue.
        /// </summary>
        public System.DateTime PT_BIEMI { get; set; }
        public string PT_DOCLOCAL { get; set; }
        public string EMP_COMPANYNAME { get; set; }
        public string EMP_BUSINESSNAME { get; set; }
        public string EMP_STREETNAME { get; set; }
        public string EMP_TAXREGISTRATIONNUMBER { get; set; }
        public string EMP_BUILDINGNUMBER { get; set; }
        public string EMP_ADDRESSDETAIL { get; set; }
        public string EMP_CITY { get; set; }
        public string EMP_COUNTRY { get; set; }
        public string EMP_PRODUCTCOMPANYTAXID { get; set; }
        public string EMP_CONSERVATORYCITY { get; set; }
        public string EMP_CONSERVATORYNUMBER { get; set; }
        public Nullable<decimal> EMP_CAPITAL { get; set; }
        public string EMP_HEADERCOMMENT { get; set; }
        public int INS_JOIA { get; set; }
        public string EMP_POSTALCODE { get; set; }
        public string EMP_CURRENCYCODE { get; set; }
        public string EMP_TELEPHONE { get; set; }
        public string EMP_TELEPHONEINFO { get; set; }
        public string HOM_DESCRICAO { get; set; }
        public string IND_ADICIONAL1 { get; set; }
        /// <summary>
        /// The EMP_ block repeats from here with a 1 suffix, but its phone pair is spelled
        /// EMP_TELEFPHONE1 and EMP_TELEFPHONEINFO1. Any code that pairs the two blocks by name must
        /// map those two properties by hand.
        /// </summary>
        public string EMP_COMPANYNAME1 { get; set; }
        public string EMP_BUSINESSNAME1 { get; set; }
        public string EMP_STREETNAME1 { get; set; }
        public string EMP_TAXREGISTRATIONNUMBER1 { get; set; }
        public string EMP_BUILDINGNUMBER1 { get; set; }
        public string EMP_ADDRESSDETAIL1 { get; set; }
        public string EMP_CITY1 { get; set; }
        public string EMP_COUNTRY1 { get; set; }
        public string EMP_PRODUCTCOMPANYTAXID1 { get; set; }
        public string EMP_CONSERVATORYCITY1 { get; set; }
        public string EMP_CONSERVATORYNUMBER1 { get; set; }
        public Nullable<decimal> EMP_CAPITAL1 { get; set; }
        public string EMP_HEADERCOMMENT1 { get; set; }
        public string EMP_POSTALCODE1 { get; set; }
        public string EMP_CURRENCYCODE1 { get; set; }
        public string EMP_TELEFPHONE1 { get; set; }
        public string EMP_TELEFPHONEINFO1 { get; set; }
        public int IND_IDSAFT { get; set; }
        public string IND_PAIS { get; set; }
        public Nullable<bool> IND_COLABORADOR { get; set; }
        public Nullable<bool> IND_USER { get; set; }
        /// <summary>
        /// IND_FACEBOOKID is a long, so it can hold ids beyond the int limit of 2,147,483,647.
        /// </summary>
        public Nullable<long> IND_FACEBOOKID { get; set; }
        public string IND_EXTERNALID { get; set; }
        public string IND_SEXO { get; set; }
        public string IND_ESTCIVIL { get; set; }
        public string IND_REFMB { get; set; }
        public string IND_REFULMB { get; set; }
        public Nullable<System.DateTime> IND_DATASEGID { get; set; }
        public Nullable<int> IND_ESTADO { get; set; }
        public Nullable<System.DateTime> IND_DATAESTADO { get; set; }
        public string IND_DISC { get; set; }
        public Nullable<int> IND_PONTOS { get; set; }
        public Nullable<decimal> IND_ULSALDO { get; set; }
        public Nullable<System.DateTime> IND_ULTVISITA { get; set; }
        public Nullable<int> IND_FORMAENTRADA { get; set; }
        public string IND_REDESOCIAL { get; set; }
        public Nullable<bool> IND_TERMORESP { get; set; }
        public Nullable<System.DateTime> IND_TERMORESPVALIDADE { get; set; }
        public string IND_CENIDINSC { get; set; }
        public string IND_CENIDRECEITA { get; set; }
        public string IND_NOTAS { get; set; }
        public string IND_MSGINTERNA { get; set; }
        public Nullable<bool> IND_ENTREGUE { get; set; }
        public Nullable<System.DateTime> IND_DATAENTREGUE { get; set; }
        public Nullable<bool> IND_BLOQUEADO { get; set; }
        public Nullable<System.DateTime> IND_DTPROXCONTACTO { get; set; }
        public string IND_CONTACNT { get; set; }
        public string IND_CONTACNTADICIONAL { get; set; }
        public Nullable<bool> IND_RECEBEMAIL { get; set; }
        public string TECNICO { get; set; }
    }
}
