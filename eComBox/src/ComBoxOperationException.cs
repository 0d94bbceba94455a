/*
 * Raised by the ComBox send, submit and statistics workers, with the ComHttpClient failure kept as
 * InnerException.
 */
using System;

namespace eComBox {
    public class ComBoxOperationException : Exception {
        public ComBoxOperationException( ) {
        }

        public ComBoxOperationException( string message )
            : base( message ) {
        }

        public ComBoxOperationException( string message, Exception inner )
            : base( message, inner ) {
        }
    }
}
