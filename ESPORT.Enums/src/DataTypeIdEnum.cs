/*
 * Only the first value is set, so the values run from AUTOCOMPLETAR 1 to UPLOAD 12.
 */
namespace ESPORT.Enums
{
  public enum DataTypeIdEnum
  {
    AUTOCOMPLETAR = 1,
    DATAHORA,
    ESCOLHA,
    IMAGEM,
    NUMERICO,
    OPCOES,
    PERCENTAGEM,
    TEXTO,
    UNIQUEIDENTIFIER,
    LOGICO,
    MONETARIO,
    UPLOAD
  }
}
