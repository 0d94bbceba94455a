/*
 * Extension methods on object sort a runtime value by kind: date-time, nullable, nullable
 * date-time or a built-in numeric type. Each test except IsNullableDateTime calls o.GetType(), so
 * a null receiver throws NullReferenceException.
 */
using System;

namespace ESPORT.BLLv3.Messenger
{
    public static class ESUtilExtentions
    {
        public static bool IsDateTimeType(this object o)
        {
            if (Type.GetTypeCode(o.GetType()) == TypeCode.DateTime)
                return true;
            else
                return false;
        }

        public static bool IsNullable(this object o)
        {
            return Nullable.GetUnderlyingType(o.GetType()) != null;
        }

        public static bool IsNullableDateTime(this object o)
        {
            // Boxing unwraps DateTime?, so a boxed DateTime? that holds a value is a boxed
            // DateTime and passes this test; a null reference does not.
            return o is DateTime?;
        }

        public static bool IsNumericType(this object o)
        {
            // Type.GetTypeCode reports an enum by its underlying integral code, so enum values
            // count as numeric here. Boolean, Char, String, DateTime and Object fall to default.
            switch (Type.GetTypeCode(o.GetType()))
            {
                    case TypeCode.Byte:
                    case TypeCode.SByte:
                    case TypeCode.UInt16:
                    case TypeCode.UInt32:
                    case TypeCode.UInt64:
                    case TypeCode.Int16:
                    case TypeCode.Int32:
                    case TypeCode.Int64:
                    case TypeCode.Decimal:
                    case TypeCode.Double:
                    case TypeCode.Single:
                    return true;

                default:
                    return false;
            }
        }
    }
}
