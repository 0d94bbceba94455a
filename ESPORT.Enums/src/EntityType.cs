/*
 * Two entity kinds: Individuo 0 and Entidade 1.
 */
namespace ESPORT.Enums
{
  public enum EntityType
  {
    Individuo,
    Entidade
  }
}
