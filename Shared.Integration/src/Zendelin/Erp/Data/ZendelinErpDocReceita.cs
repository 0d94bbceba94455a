using Shared.Utils.Extensions;
using Shared.Utils.Utilities;
using System.Collections.Generic;
using Shared.Integration.Interfaces;

namespace Shared.Integration.Zendelin.Erp.Data
{
    /// <summary>
    /// DOCREC
    /// </summary>
    public class ZendelinErpDocReceita
    {
        // <DOCREC> 
        /// <summary> IDDOC    </summary>
        public int IdDoc { get; set; }                                                   
        /// <summary> SERIEDOC </summary>
        public int SerieDoc { get; set; }                                                
        /// <summary> NUMERODOC </summary>
        public int NumeroDoc { get; set; }                                               
        /// <summary> ANODOC   </summary>
        public int AnoDoc { get; set; }                                                  
        /// <summary> TIPOEMISSAO       </summary>
        public int TipoEmissao { get; set; }                           
        /// <summary> ACCAO </summary>
        public string Accao { get; set; }                                                
        /// <summary> IDTPDOC  </summary>
        public int IdTpDoc { get; set; }
        /// <summary> IDDOCFACT        </summary>
        public int IdDocFact { get; set; }                                      
        /// <summary> SERVICO  </summary>
        public string Servico { get; set; }                                              
        /// <summary> DATADOC  </summary>
        public string DataDoc { get; set; }                                              
        /// <summary> DATAPAG  </summary>
        public string DataPag { get; set; }                                              
        /// <summary> DATALIMPAG       </summary>
        public string DataLimPag { get; set; }                                  
        /// <summary> REGIAOFISCAL </summary>
        public string RegiaoFiscal { get; set; }                      
        /// <summary> TOTALDOC </summary>
        public string TotalDoc { get; set; }                                             
        /// <summary> OBSERVACOES      </summary>
        public string Observacoes { get; set; }                                 
        /// <summary> SITUACAO </summary>
        public string Situacao { get; set; }                                             
        /// <summary> OPERADOR </summary>
        public string Operador { get; set; }                                             
        /// <summary> IDTPAG   </summary>
        public string IdTPag { get; set; }                                               
        /// <summary> ADITIONAL1       </summary>
        public string Aditional1 { get; set; }                                  
        /// <summary> ADITIONAL2       </summary>
        public string Aditional2 { get; set; }                                  
        /// <summary> HASH     </summary>
        public string Hash { get; set; }                                                 
        /// <summary> CERTIFICADO      </summary>
        public string Certificado { get; set; }                                 
        /// <summary> VERSAOCHAVEPRIVADA </summary>
        public int VersaoChavePrivada { get; set; }           
        /// <summary> ATCUD    </summary>
        public string ATCUD { get; set; }                                                
        /// <summary> QRCODE   </summary>
        public string QRCode { get; set; }                                               
        /// <summary> IDENTIFICACAODOCUMENTO </summary>
        public string IdentificacaoDocumento { get; set; }
    	/// <summary> DATAANUL </summary>
	    public string DataAnul { get; set; }
	    /// <summary> IDMOTIVOANUL </summary>
	    public int IdMotivoAnul { get; set; }
	    /// <summary> OBSMOTIVOANUL </summary>
	    public string ObsMotivoAnul { get; set; }
    // </DOCREC>

    // <ENTIDADE ENTIDADE>
        /// <summary> IDENTIDADE </summary>
        public int Identidade { get; set; }
    // </ENTIDADE>

    // <MORADA ENTIDADE> 
        /// <summary> IDMORADA </summary>
        public int IdMorada { get; set; }
    // </MORADA>

    // <MORADA ENTIDADE> - NEcessário para gerar o SAFT
        /// <summary> TPACTIVIDADE </summary>
        public string TpActividade { get; set; }
    // </MORADA>

        public string EntityCountry { get; set; }
        /// <summary>
        /// Entity and payment-reference fields are flat strings with no format checks; any
        /// validation happens wherever they are consumed.
        /// </summary>
        public string EntityName { get; set; }
        public string EntityAddress { get; set; }
        public string EntityZipCode { get; set; }
        public string EntityLocality { get; set; }
        public string EntityVatNo { get; set; }
        public string EntMB { get; set; }
        public string RefMB { get; set; }
        public string EntCTT { get; set; }
        public string RefOptCTT { get; set; }
        public string EntBanc { get; set; }
        public string RefBanc { get; set; }

        /// <summary>
        /// Lines, tax lines, payments and related document ids all start null. Code reading them
        /// must handle a null list as well as an empty one.
        /// </summary>
        public List<ZendelinErpDocReceitaLine> Details { get; set; }

        public List<ZendelinErpDocReceitaTaxLine> TaxLines { get; set; }

        public List<IReceipt> PaymentList { get; set; }

        /// <summary>
        /// Ids of related documents, held as plain ints with no series or year attached.
        /// </summary>
        public List<int> IdDocRels { get; set; }        

        /// <summary>
        /// Revenue document row. Dates and the document total are held as strings, so parsing and
        /// formatting are left to whoever builds or reads it.
        /// </summary>
        public ZendelinErpDocReceita()
        { }
    }
}
