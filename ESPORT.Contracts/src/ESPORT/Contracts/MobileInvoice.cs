/*
 * Adds no members, so it serializes exactly the inherited Invoices fields under its own contract
 * name.
 */
using System.Runtime.Serialization;

namespace ESPORT.Contracts
{
    [DataContract]
    public class MobileInvoice : Invoices
    {
    }
}
