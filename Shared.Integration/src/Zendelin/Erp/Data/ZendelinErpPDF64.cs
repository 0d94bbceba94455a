/*
 * Holds a document id and a named PDF, carried both as a string in DULPDF and as raw bytes, set
 * independently.
 */
using Shared.Utils.Extensions;
using Shared.Utils.Utilities;

namespace Shared.Integration.Zendelin.Erp.Data
{
    public class ZendelinErpPDF64
    {
        //<DOCREC>        
        public int IdDoc { get; set; }
        //</DOCREC> 

        //<PT_PDF64>
        public string Name { get; set; }
        public string DULPDF { get; set; }
        public byte[] Bytes { get; set; }        
        //</PT_PDF64>
 
    }
}
