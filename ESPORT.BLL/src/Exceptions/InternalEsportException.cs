/*
 * A custom exception type whose constructors pass an optional message and inner cause straight to
 * Exception.
 */
using System;

namespace ESPORT.BLL.Exceptions
{
    public class InternalEsportException : Exception
    {
        public InternalEsportException()
        { }

        public InternalEsportException(string message)
			: base(message)
        {
        }

        /// <summary>
        /// Stores the wrapped exception as InnerException, so its stack trace stays available to
        /// handlers.
        /// </summary>
        public InternalEsportException(
           string message,
           Exception inner)
			: base(message, inner)
        {
        }
    }
}
