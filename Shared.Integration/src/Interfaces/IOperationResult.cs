/*
 * Outcome of a write: a success flag, a message and an untyped result object.
 */
namespace Shared.Integration.Interfaces
{
    public interface IOperationResult
    {
        bool IsSuccess { get; }
        string Message { get; }
        object Result { get; }
    }
}
