/*
 * Lists the areas numbered 0 to 9. Each Description differs from its member name:
 * GetEnumDescription on Gestao returns "Aadministracao", not "Gestao".
 */
using System.ComponentModel;

namespace ESPORT.Enums
{
  public enum Areas
  {
    [Description ("Acomercial")] Comercial = 0,
    [Description ("Aadministracao")] Gestao = 1,
    [Description ("ArecHumanos")] Humanos = 2,
    [Description ("Amanutencao")] Manutencao = 3,
    [Description ("Aoperacional")] Operacional = 4,
    [Description ("Aqualidade")] Qualidade = 5,
    [Description ("Astocks")] Stocks = 6,
    [Description ("Atecnica")] Tecnica = 7,
    [Description ("Acontabiliade")] B_Contabilidade = 8,
    [Description ("Abilhetica")] L_Bilhetica = 9
  }
}
