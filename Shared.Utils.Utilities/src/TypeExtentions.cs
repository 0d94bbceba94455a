/*
 * Tells Parser which types get invariant-culture parsing with commas turned into dots: decimal,
 * double and their nullable forms only, not float.
 */
using System;

namespace Shared.Utils.Utilities
{ 
    public static class TypeExtentions
    {
        public static bool IsFloatNumericType(this Type t)
        {
            if (t == typeof(decimal) || t == typeof(decimal?) ||      
                t == typeof(double) || t == typeof(double?) )
            {
                return true;
            }

            return false;
        }
    }
}
