/*
 * The values are stored as short and grouped in tens: 10 to 12, 20, then 30 to 33.
 */
namespace ESPORT.Enums
{
  public enum DynamicFormTypes : short
  {
    Individual = 10,
    FacebookUpdate = 11,
    FacebookAdd = 12,
    Entity = 20,
    Evaluation = 30,
    FormularioRecursosAssumidoEntidade = 31,
    FormulariodeRecursosOrganizac = 32,
    SubscriptionForm = 33,
  }

}
