using Shared.Integration.Interfaces;

namespace Shared.Integration.Common
{
    /// <summary>
    /// Outcome of a write operation of an integrator.
    /// </summary>
    public class OperationResult : IOperationResult
    {
        public bool IsSuccess { get; set; }
        public string Message { get; set; }
        public object Result { get; set; }
    }
}
