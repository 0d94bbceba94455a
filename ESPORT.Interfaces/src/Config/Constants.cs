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
        /// End date that stands for "no end" (the date the code writes into open-ended cards and
        /// fees).
        /// </summary>
        public static readonly System.DateTime MAX_DATE = new System.DateTime(2099, 12, 31);

        /// <summary>
        /// Registration form fields (spoformularios_detalhe.frd_nomecampo) that the member's
        /// register form reads and fills.
        /// </summary>
        public static readonly string[] REGISTER_FIELDS =
        {
            "ind_nome", "ind_ncont", "ind_email", "ind_socion", "ind_utenten", "ind_cenidinsc", "ind_segid", "ind_foto",
            "ind_telemovel1", "ind_morada1", "ind_morada2", "ind_codpostal", "ind_localidade", "ind_dtnasc", "ind_enceducacao",
            "ind_telurgencia", "ind_sexo", "ind_docnum", "ind_titular", "ind_nib", "ind_atestadomedico", "ind_segcomprovativo",
            "ind_upload1", "ind_upload2", "ind_upload3", "ind_texto1", "ind_texto2", "ind_texto3", "ind_opcao1", "ind_opcao2",
            "ind_opcao3", "ind_opcao4", "ind_opcao5", "ind_opcao6", "ind_opcao7", "ind_opcao8", "ind_opcao9"
        };

        /// <summary>
        /// Text columns of spoindividuos that the register form does not ask for and that a new
        /// member gets from the form's default when the field is mandatory.
        /// </summary>
        public static readonly string[] REGISTER_ADDITIONAL_FIELDS =
        {
            "ind_pais", "ind_estcivil", "ind_profissao", "ind_doctipo", "ind_cenidreceita", "ind_email1", "ind_telemovel2", "ind_disc"
        };

        /// <summary>
        /// Registration form fields that the prospect's form reads and fills.
        /// </summary>
        public static readonly string[] REGISTER_PROSPECT_FIELDS =
        {
            "prp_nome", "prp_ncont", "prp_email", "prp_cprid", "prp_telemovel1", "prp_dtnasc", "prp_sexo"
        };

        /// <summary>
        /// Properties whose values messages may show as #NAME# placeholders, per record type.
        /// </summary>
        public static readonly string[] MESSAGE_IND_REPLACEMENT_FIELDS =
        {
            "ind_nome", "ind_nomecartao", "ind_email", "ind_ncont", "ind_socion", "ind_morada1", "ind_morada2", "ind_codpostal",
            "ind_telemovel1", "ind_telemovel2", "ind_dtnasc", "ind_sexo", "ind_docnum", "ind_nib", "ind_titular", "ind_refmb"
        };

        public static readonly string[] MESSAGE_CARD_REPLACEMENT_FIELDS =
        {
            "car_visnum", "car_visstr", "car_codbarras", "car_chave", "car_acompanhante", "car_dtinicio", "car_dttermino"
        };

        public static readonly string[] MESSAGE_PRP_REPLACEMENT_FIELDS =
        {
            "prp_nome", "prp_email", "prp_ncont", "prp_telemovel1", "prp_telemovel2", "prp_dtnasc", "prp_sexo"
        };

        public static readonly string[] MESSAGE_EMP_REPLACEMENT_FIELDS =
        {
            "emp_companyname", "emp_businessname", "emp_taxregistrationnumber", "emp_addressdetail", "emp_city", "emp_postalcode",
            "emp_country", "emp_capital", "emp_telephone", "emp_email", "emp_website", "emp_conservatorycity", "emp_conservatorynumber"
        };

        public static readonly string[] MESSAGE_ENT_REPLACEMENT_FIELDS =
        {
            "ent_nome", "ent_sigla", "ent_ncont", "ent_email", "ent_morada1", "ent_morada2", "ent_codpostal", "ent_telefone", "ent_socion"
        };
    }
}
