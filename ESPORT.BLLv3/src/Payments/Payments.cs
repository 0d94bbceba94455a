/*
 * Handles a payment read request in the Payments manager by returning a newly built Payment
 * contract.
 */
using ESPORT.Contracts;
using ESPORT.Enums;
using Shared.Utils.Interfaces;
using System;
using System.Collections.Generic;

namespace ESPORT.BLLv3.Payments
{
    public partial class Payments : BaseManager
    {
        public Contracts.Payment Payment_Read(string id, PaymentInputParameters request, Guid FirstUser, IEnumerable<Contracts.Configuration> LstConf, ILogger Logger)
        {
            // No parameter is read, so each call returns a separate Payment from its parameterless
            // constructor, never null.
            return new Contracts.Payment();
        }

    }
}
