/*
 * Request and response for taxes: an Id with tax parameters goes in, and a Tax sequence comes out.
 */
using ESPORT.Contracts;
using System.Collections.Generic;

namespace ESPORT.Data.Taxes
{
    public class TaxesRequest
    {
        public string Id { get; set; }
        public TaxInputParameters Parameters { get; set; }
    }
    public class TaxesResponse : BaseResponse
    {
        public IEnumerable<Tax> Taxes { get; set; }
    }
}
