namespace ESPORT.Interfaces
{
    public static class Constants
    {
        /// <summary>
        /// Segment (sposegmentos.seg_id) that a person registered through the try-me-free form is
        /// put in. The code shows no other value; the settings data must hold a segment with this id.
        /// </summary>
        public const int TRY_ME_FREE_SEGID = 1;

        /// <summary>
        /// Properties of each record that a message layout can show as "#PROPERTY#" markers (the
        /// property name in upper case); MessageHelper's Create*Replacements read them.
        /// </summary>
        public static readonly string[] MESSAGE_IND_REPLACEMENT_FIELDS = { "ind_nome", "ind_nomecartao", "ind_email", "ind_email1", "ind_telemovel1", "ind_telemovel2", "ind_telurgencia", "ind_morada1", "ind_morada2", "ind_codpostal", "ind_pais", "ind_ncont", "ind_docnum", "ind_doctipo", "ind_dtnasc", "ind_sexo", "ind_estcivil", "ind_profissao", "ind_enceducacao", "ind_socion", "ind_sociol", "ind_segmento", "ind_nib", "ind_titular", "ind_termoresp", "ind_termorespvalidade", "ind_ulsaldo", "ind_ultvisita" };
        public static readonly string[] MESSAGE_CARD_REPLACEMENT_FIELDS = { "car_numero", "car_codbarras", "car_chave", "car_acompanhante", "car_dtinicio", "car_dttermino", "car_visstr" };
        public static readonly string[] MESSAGE_PRP_REPLACEMENT_FIELDS = { "prp_nome", "prp_email", "prp_email1", "prp_telemovel1", "prp_telemovel2", "prp_ncont", "prp_pais", "prp_dtnasc", "prp_sexo" };
        public static readonly string[] MESSAGE_EMP_REPLACEMENT_FIELDS = { "emp_companyname", "emp_businessname", "emp_taxregistrationnumber", "emp_addressdetail", "emp_postalcode", "emp_city", "emp_region", "emp_country", "emp_telephone", "emp_fax", "emp_email", "emp_website", "emp_capital", "emp_conservatorycity", "emp_conservatorynumber" };
        public static readonly string[] MESSAGE_ENT_REPLACEMENT_FIELDS = { "ent_nome", "ent_sigla", "ent_email", "ent_email1", "ent_telefone", "ent_telefone1", "ent_morada1", "ent_morada2", "ent_codpostal", "ent_pais", "ent_ncont", "ent_nib", "ent_socion" };
    }
}
