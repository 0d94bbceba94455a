namespace Shared.Integration.Interfaces
{
    public interface ITranslator
    {
        /// <param name="source"></param>
        /// <param name="invert"></param>
        /// <returns></returns>
        object Translate(object source, bool invert);
    }
}
