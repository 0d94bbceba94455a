/*
 * Models Multibanco reference providers as a fixed set of named text values that behaves like an
 * enum. The static getters are the only way to get an instance, and each call builds a new one.
 * Code must therefore compare with == or Equals, which match on Value, and never by reference.
 */
namespace Shared.Pagamentos.PagamentosInterfaces
{
    using System.Collections.Generic;

    public class MBPaymentProvider
    {
        private MBPaymentProvider(string value)
        {
            this.Value = value;
        }

        public string Value { get; private set; }

        public static MBPaymentProvider SIBS_MB
        {
            get { return new MBPaymentProvider("SIBS_MB"); }
        }

        public static MBPaymentProvider EASYPAY_MB
        {
            get { return new MBPaymentProvider("Easypay MB"); }
        }

        public static MBPaymentProvider EASYPAY_MB_V2
        {
            get { return new MBPaymentProvider("Easypay MB V2"); }
        }

        public static MBPaymentProvider MEO_MB
        {
            get { return new MBPaymentProvider("MEO MB"); }
        }

        public static MBPaymentProvider HIPAY_MB
        {
            get { return new MBPaymentProvider("HiPay MB"); }
        }

        public static MBPaymentProvider HIPAY_MB_V1
        {
            get { return new MBPaymentProvider("HiPay MB V1"); }
        }

        public static MBPaymentProvider SIBS_MB_SPG_V2
        {
            get { return new MBPaymentProvider("SIBS MB SPG V2"); }
        }

        public static MBPaymentProvider SIBS_CHECKDIGIT
        {
            get { return new MBPaymentProvider("SIBS CheckDigit"); }
        }

        /// <summary>
        /// Returns the Value of all eight getters above, in the same order, in a new list on each
        /// read. A getter left out here is absent from the list.
        /// </summary>
        public static List<string> MBPaymentProviders
        {
            get
            {
                return new List<string>()
                {
                    SIBS_MB.Value,
                    EASYPAY_MB.Value,
                    EASYPAY_MB_V2.Value,
                    MEO_MB.Value,
                    HIPAY_MB.Value,
                    HIPAY_MB_V1.Value,
                    SIBS_MB_SPG_V2.Value,
                    SIBS_CHECKDIGIT.Value
                };
            }
        }

        /// <summary>
        /// Returns false for null or for any other type, even another provider class holding the
        /// same text, because the as cast yields null there.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Value == (obj as MBPaymentProvider)?.Value;
        }

        public override int GetHashCode()
        {
            // Hashes only Value, which keeps it consistent with Equals, so equal instances share a
            // hash code.
            return -1937169414 + EqualityComparer<string>.Default.GetHashCode(Value);
        }

        public static bool operator ==(MBPaymentProvider x, MBPaymentProvider y)
        {
            return ReferenceEquals(x, null) ? ReferenceEquals(y, null) : x.Equals(y);
        }

        public static bool operator !=(MBPaymentProvider x, MBPaymentProvider y)
        {
            return !(x == y);
        }
    }
}
