namespace Shared.Integration.Zendelin.Constants
{
    /// <summary>
    /// Values are explicit and numbered from 0 in declaration order, so inserting or renumbering a
    /// member shifts every value after it. The GRL-prefixed sets mirror the unprefixed sets further
    /// down but are kept as separate types.
    /// </summary>
    public enum GrlEntMarkers : short
    {
        ///<summary>N.o de Atividade Profissional</summary>
        GRLNUMFENTI = 0,
        ///<summary>Tipo de ENTIDADE</summary>
        GRLTPENTI = 1,
        ///<summary>Nome da ENTIDADE</summary>
        GRLNOMEFENTI = 2,
        ///<summary>Data de Nascimento da Entidade</summary>
        GRLDTNASC = 3,
        ///<summary>Sexo</summary>
        GRLSEXO = 4,
        ///<summary>C.o de Acesso a Naciona-lidade</summary>
        GRLCODCNACI = 5,
        ///<summary>N.o de Contribuinte</summary>
        GRLNUMCONTRIB = 6,
        ///<summary>Telefone</summary>
        GRLTELEFONE = 7,
        ///<summary>E-mail</summary>
        GRLEMAIL = 8,
        ///<summary>C.o de Acesso ao Tp de Identifica</summary>
        GRLCODTPIDENT = 9,
        ///<summary>N.o de Identifica</summary>
        GRLNUMIDENT = 10,
        ///<summary>Código do Tipo de Morada</summary>
        GRLTPMORAD = 11,
        ///<summary>Número da Porta na Morada</summary>
        GRLNUMMORA = 12,
        ///<summary>Designação do Arruamen</summary>
        GRLDESIGRUARESID = 13,
        ///<summary>S˜Ao/Sublanço do Número da Porta</summary>
        GRLSONUMERORESID = 14,
        ///<summary>Número do Posta Postal</summary>
        GRLNUMPOST = 15,
        ///<summary>C.o de Acesso da Freguesia para o Posta Postal</summary>
        GRLCODPOSTRESID = 16,
        ///<summary>Designação da Freguesia do Código de Postal</summary>
        GRLDESIGPOSTRESID = 17,
        ///<summary>Código de Acesso da Freguesia de Residência</summary>
        GRLCODFREGRESID = 18,
        ///<summary>Designação da Freguesia de Residência</summary>
        GRLDESIGFREGRESID = 19,
        ///<summary>Código de Aceso do Concelho de Residência</summary>
        GRLCODCONCRESID = 20,
        ///<summary>Designação do Concelho de Residência</summary>
        GRLDESIGCONCRESID = 21,
        ///<summary>Sítio da Residência</summary>
        GRLSITIO = 22,
        ///<summary>Código do Pais</summary>
        GRLCODPAIS = 23,
    }
    /// <summary>
    /// Parish marker set; GRLFREGUESIA here and in GrlSitiosMarkers are separate members of
    /// distinct types, not one shared value.
    /// </summary>
    public enum GrlFregMarkers : short
    {
        ///<summary>Freguesia</summary>
        GRLFREGUESIA = 0,
        ///<summary>Designação da Freguesia</summary>
        GRLDESIGFREG = 1,
        ///<summary>Nível de Freguesia</summary>
        GRLNIVELFREG = 2,
        ///<summary>Designação do Concelho da Freguesia</summary>
        GRLDESIGCONCFRG = 3,
    }
    public enum GrlIdentMarkers : short
    {
        ///<summary>Código do Tipo de Identificação</summary>
        GRLCODTPIDENT = 0,
        ///<summary>Designação do Tipo de Identificação</summary>
        GRLDESIGIDENT = 1,
    }
    public enum GrlNaciMarkers : short
    {
        ///<summary>Código da Nacionalidade</summary>
        GRLCODCNACI = 0,
        ///<summary>Designação da Nacionalidade</summary>
        GRLDESIGNACI = 1,
    }
    public enum GrlPaisMarkers : short
    {
        ///<summary>Código do País de Residência</summary>
        GRLCODPAIS = 0,
        ///<summary>Designação do País de Residência</summary>
        GRLDESIGPAIS = 1,
    }
    public enum GrlPostalMarkers : short
    {
        ///<summary>N.o de Posta Postal</summary>
        GRLNUMPOST = 0,
        ///<summary>C.o Freguesia a que pertence o Posta Postal</summary>
        GRLCODFPOST = 1,
        ///<summary>Designação da Freguesia do Código de Posta Postal</summary>
        GRLDESIGPOST = 2,
        ///<summary>Posta Postal Ativo</summary>
        GRLATIVOPOST = 3,
    }
    /// <summary>
    /// Has five markers where SitiosMarkers has three; the last two have no unprefixed counterpart,
    /// so converting between the two sets needs a case for them.
    /// </summary>
    public enum GrlSitiosMarkers : short
    {
        ///<summary>Freguesia</summary>
        GRLFREGUESIA = 0,
        ///<summary>Código do Sítio</summary>
        GRLSITIO = 1,
        ///<summary>Designação do Sítio</summary>
        GRLDESIGSITIO = 2,
        ///<summary>Informação de Sítio</summary>
        GRLINFORMSITIO = 3,
        ///<summary>Código da INE do Sítio</summary>
        GRLCODINESITIO = 4,
    }
    /// <summary>
    /// The description member is named GRLTPMORDESIG, unlike the GRLDESIG... pattern of the other
    /// sets.
    /// </summary>
    public enum GrlTpMorMarkers : short
    {
        ///<summary>Tipo de Morada</summary>
        GRLTPMORADA = 0,
        ///<summary>Descrição do Tipo de Morada</summary>
        GRLTPMORDESIG = 1,
    }

    /// <summary>
    /// Unprefixed counterpart of GrlIdentMarkers with the same 0 and 1 values; the types are
    /// distinct, so converting between them needs a cast.
    /// </summary>
    public enum IdentMarkers : short
    {
        ///<summary>Código do Tipo de Identificação</summary>
        CODTPIDENT = 0,
        ///<summary>Designação do Tipo de Identificação</summary>
        DESIGIDENT = 1,
    }
    public enum NaciMarkers : short
    {
        ///<summary>Código da Nacionalidade</summary>
        CODCNACI = 0,
        ///<summary>Designação da Nacionalidade</summary>
        DESIGNACI = 1,
    }
    public enum PaisMarkers : short
    {
        ///<summary>Código do País de Residência</summary>
        CODPAIS = 0,
        ///<summary>Designação do País de Residência</summary>
        DESIGPAIS = 1,
    }


    /// <summary>
    /// Same numbering as GrlPostalMarkers: 0 number, 1 parish code, 2 parish name, 3 active flag.
    /// </summary>
    public enum PostalMarkers : short
    {
        ///<summary>N.o de Posta Postal</summary>
        NUMPOST = 0,
        ///<summary>C.o Freguesia a que pertence o Posta Postal</summary>
        CODFPOST = 1,
        ///<summary>Designação da Freguesia do Código de Posta Postal</summary>
        DESIGPOST = 2,
        ///<summary>Posta Postal Ativo</summary>
        ATIVOPOST = 3,
    }
    /// <summary>
    /// Only three markers, 0 to 2; GrlSitiosMarkers adds 3 and 4.
    /// </summary>
    public enum SitiosMarkers : short
    {
        ///<summary>Freguesia</summary>
        FREGUESIA = 0,
        ///<summary>Código do sítio</summary>
        SITIO = 1,
        ///<summary>Designação do sítio</summary>
        DESIGSITIO = 2,
    }
    public enum TpMorMarkers : short
    {
        ///<summary>Tipo de Morada</summary>
        TPMORADA = 0,
        ///<summary>Designação do Tipo de Morada</summary>
        TPMORDESIG = 1,
    }
    /// <summary>
    /// Areas (tables) of the GRL service, sent as the aplic of a consult and read back as the
    /// record element names.
    /// </summary>
    public enum GrlAreas : short
    {
        GRLENT = 0,
        GRLFFREG = 1,
        GRLIDENT = 2,
        GRLNACI = 3,
        GRLPAIS = 4,
        GRLPOSTAL = 5,
        GRLSITIOS = 6,
        GRLTPMOR = 7,
    }
    /// <summary>
    /// Filters of the GRLENT area.
    /// </summary>
    public enum EntMarkers : short
    {
        ///<summary>N.o de Atividade Profissional</summary>
        NUMFENTI = 0,
        ///<summary>N.o de Contribuinte</summary>
        NUMCONTRIB = 1,
        ///<summary>N.o do Cartão de Cidadão</summary>
        CCNUMCC = 2,
    }
    /// <summary>
    /// Unprefixed counterpart of GrlFregMarkers.
    /// </summary>
    public enum FregMarkers : short
    {
        ///<summary>Freguesia</summary>
        FREGUESIA = 0,
        ///<summary>Designação da Freguesia</summary>
        DESIGFREG = 1,
        ///<summary>Nível de Freguesia</summary>
        NIVELFREG = 2,
    }
}
