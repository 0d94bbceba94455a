/*
 * Contract for a document printer. PrintDocument takes a document string and a ResultType, while
 * the drawing methods receive their graphics surface as an untyped object.
 */
namespace Shared.Printing.EPrint.Interfaces
{
    public interface IEPrint
    {
        object PrintDocument(string _documento, ResultType _resultType);
        void DrawHeader(Header _header, int _paginaNumero, int _paginasTotal, int _copia, object _graphics);
        object DrawDetails(Header _header, object _graphics);
        object DrawFooter(Header _header, int _paginaNo, int _paginasTotal, object _graphics);
    }
}
