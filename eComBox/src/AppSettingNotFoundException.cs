/*
 * Exception type with the three usual constructors: none, a message, or a message plus an inner
 * exception kept as the cause.
 */
using System;

namespace eComBox {
    public class AppSettingNotFoundException : Exception
    {
        public AppSettingNotFoundException( )
        {
        }

        public AppSettingNotFoundException( string message )
            : base( message )
        {
        }

        public AppSettingNotFoundException( string message, Exception inner )
            : base( message, inner )
        {
        }
    }
}
