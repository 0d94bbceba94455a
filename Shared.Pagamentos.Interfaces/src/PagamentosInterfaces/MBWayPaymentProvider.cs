/*
 * Models MB WAY providers as a fixed set of named text values that behaves like an enum. Each
 * getter builds a new instance, and Equals, GetHashCode, == and != all work on Value. Two
 * instances from the same getter are therefore equal even though they are different objects.
 */
namespace Shared.Pagamentos.PagamentosInterfaces
{
    using System.Collections.Generic;

    public class MBWayPaymentProvider
    {
        private MBWayPaymentProvider(string value)
        {
            this.Value = value;
        }

        public string Value { get; private set; }

        public static MBWayPaymentProvider SIBS_MB_WAY
        {
            get { return new MBWayPaymentProvider("SIBS_MB_WAY"); }
        }

        public static MBWayPaymentProvider EASYPAY_MB_WAY
        {
            get { return new MBWayPaymentProvider("EasyPay MB Way"); }
        }

        public static MBWayPaymentProvider EASYPAY_MB_WAY_V2
        {
            get { return new MBWayPaymentProvider("Easypay MB Way V2"); }
        }

        public static MBWayPaymentProvider MEO_MB_WAY
        {
            get { return new MBWayPaymentProvider("MEO MB Way"); }
        }

        public static MBWayPaymentProvider HIPAY_MBWAY
        {
            get { return new MBWayPaymentProvider("HiPay MBWay"); }
        }

        public static MBWayPaymentProvider HIPAY_MB_WAY_V1
        {
            get { return new MBWayPaymentProvider("HiPay MBWay V1"); }
        }

        public static MBWayPaymentProvider SIBS_MB_WAY_SPG_V2
        {
            get { return new MBWayPaymentProvider("SIBS MB WAY SPG V2"); }
        }

        /// <summary>
        /// Gives a new list of all seven Value strings on each read, in getter order. A getter left
        /// out here would be missing from it.
        /// </summary>
        public static List<string> MBWayPaymentProviders
        {
            get
            {
                return new List<string>()
                {
                    SIBS_MB_WAY.Value,
                    EASYPAY_MB_WAY.Value,
                    EASYPAY_MB_WAY_V2.Value,
                    MEO_MB_WAY.Value,
                    HIPAY_MBWAY.Value,
                    HIPAY_MB_WAY_V1.Value,
                    SIBS_MB_WAY_SPG_V2.Value
                };
            }
        }

        public override bool Equals(object obj)
        {
            // Uses the ordinal, case-sensitive string ==, so "EasyPay MB Way" would not equal a
            // value cased "Easypay MB Way".
            return Value == (obj as MBWayPaymentProvider)?.Value;
        }

        public override int GetHashCode()
        {
            return -1937169414 + EqualityComparer<string>.Default.GetHashCode(Value);
        }

        public static bool operator ==(MBWayPaymentProvider x, MBWayPaymentProvider y)
        {
            // Handles a null left side here, because calling Equals on it would throw. Null equals
            // only null.
            return ReferenceEquals(x, null) ? ReferenceEquals(y, null) : x.Equals(y);
        }

        public static bool operator !=(MBWayPaymentProvider x, MBWayPaymentProvider y)
        {
            return !(x == y);
        }
    }
}
