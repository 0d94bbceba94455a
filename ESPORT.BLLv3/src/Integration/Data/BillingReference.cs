/*
 * Points to a source document named by a credit note; PrepareInvoice sets only Id.
 */
using Shared.Integration.Interfaces;
using System;

namespace ESPORT.BLLv3.Integration.Data
{
    public class BillingReference : IBillingReference
    {

        public string Id { get; set; }
        public DateTime? IssueDate { get; set; }

    }
}
