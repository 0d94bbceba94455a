namespace ESPORT.Interfaces.Initialize
{
    using System;

    /// <summary>
    /// A failure of one initialization step, kept in IInitialize.Errors.
    /// </summary>
    public class InitializeException : Exception
    {
        public InitializeException(string message, Exception innerException = null) : base(message, innerException)
        {
        }
    }
}
