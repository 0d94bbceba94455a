using Shared.Utils.Utilities;

namespace Shared.Integration.Zendelin.Erp.Data
{
    /// <summary>
    /// DETREC
    /// </summary>
    public class ZendelinErpDocReceitaLine
    {
        /// <summary> ;<DETREC> </summary>
        public int IdLinha { get; set; }                                               
        /// <summary> ORDEM    </summary>
        public int Ordem { get; set; }                                                 
        /// <summary> IDARTIGO </summary>
        public int IdArtigo { get; set; }                                              
        /// <summary> IDPRODUTO        </summary>
        public int IdProduto { get; set; }                                            
        /// <summary> DESCRICAO        </summary>
        public string Descricao { get; set; }                                           
        /// <summary> QUANTIDADE       </summary>
        public decimal? Quantidade { get; set; }                                             
        /// <summary> VALUNIT  </summary>
        public decimal? ValUnit { get; set; }                                               
        /// <summary> IDDESC   </summary>
        public int IdDesc { get; set; }                                                
        /// <summary> TAXADESC </summary>
        public decimal? TaxaDesc { get; set; }                                             
        /// <summary> TAXAIVA  </summary>
        public decimal? TaxaIVA { get; set; }                                              
        /// <summary> QTDDESC  </summary>
        public decimal? QtdDesc { get; set; }                                              
        /// <summary> VALORDESC        </summary>
        public decimal? ValorDesc { get; set; }                                            
        /// <summary> SOMAVALOR </summary>
        public int SomaValor { get; set; }                                              
        /// <summary> TOTAL    </summary>
        public decimal? Total { get; set; }  
    //</DETREC>                                               

        public ZendelinErpDocReceitaLine()
        { }
    }
}
