/*
 * Models direct-debit providers as a fixed set of named text values that behaves like an enum.
 * Each static getter returns a new instance, so equality, hashing and both operators compare Value
 * instead of references.
 */
namespace Shared.Pagamentos.PagamentosInterfaces
{
    using System.Collections.Generic;

    public class DDPaymentProvider
    {
        private DDPaymentProvider(string value)
        {
            this.Value = value;
        }

        public string Value { get; private set; }

        public static DDPaymentProvider EASYPAY_DD_V2
        {
            get { return new DDPaymentProvider("Easypay DD V2"); }
        }

        /// <summary>
        /// A fresh list of the Value strings, not the instances, is built on each read, so a caller
        /// may change it without affecting anyone else.
        /// </summary>
        public static List<string> DDPaymentProviders
        {
            get
            {
                return new List<string>()
                {
                    EASYPAY_DD_V2.Value
                };
            }
        }

        public override bool Equals(object obj)
        {
            return Value == (obj as DDPaymentProvider)?.Value;
        }

        public override int GetHashCode()
        {
            return -1937169414 + EqualityComparer<string>.Default.GetHashCode(Value);
        }

        public static bool operator ==(DDPaymentProvider x, DDPaymentProvider y)
        {
            return ReferenceEquals(x, null) ? ReferenceEquals(y, null) : x.Equals(y);
        }

        public static bool operator !=(DDPaymentProvider x, DDPaymentProvider y)
        {
            return !(x == y);
        }
    }
}
