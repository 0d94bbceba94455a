namespace Shared.Printing.EPrint.Interfaces
{
    /// <summary>
    /// Explicit values keep the integer codes stable for callers that pass them as numbers.
    /// </summary>
    public enum ResultType
    {
        FILE = 0,
        IMAGE = 1,
        STREAM = 2,
    }
}
