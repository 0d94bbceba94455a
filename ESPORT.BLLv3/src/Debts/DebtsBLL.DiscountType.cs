using ESPORT.Data;
using ESPORT.DataModel;
using ESPORT.Contracts;
using Shared.Utils;
using ESPORT.Enums;
using ESPORT.Resources;
using Shared.Utils.Extensions;
using System.Collections.Generic;
using System.Transactions;
using System.Web;

namespace ESPORT.BLLv3.Debts
{
    /// <summary>
    /// Treats two discounts as equal when their NumberOfPeriods and Percent match, ignoring every
    /// other member, so sets and Distinct keep one rule per period count and percentage.
    /// </summary>
    public class QuantityDiscountEquality : IEqualityComparer<QuantityDiscount>
    {
        public bool Equals(QuantityDiscount x, QuantityDiscount y)
        {
            //Check whether both compared objects are null.
            if (x is null && y is null) return true;

            //Check whether any of the compared objects is null.
            if (x is null || y is null)
                return false;

            //Check whether the discounts' properties are equal.
            return x.NumberOfPeriods == y.NumberOfPeriods && x.Percent == y.Percent;
        }

        /// <summary>
        /// Equal discounts have equal fields, so the summed hashes agree as Equals requires.
        /// </summary>
        public int GetHashCode(QuantityDiscount obj)
        {
            //Get hash code for the NumberOfPeriods field if it is not null.
            int hashCode = !(obj.NumberOfPeriods == null) ? obj.NumberOfPeriods.GetHashCode() : 0;

            //Get hash code for the Percent field.
            int hashPercent = !(obj.Percent == null) ? obj.Percent.GetHashCode() : 0;

            // Addition is order-blind: 3 periods at 10 and 10 periods at 3 share a bucket but stay
            // unequal.
            return hashCode + hashPercent;
        }
    }

}
