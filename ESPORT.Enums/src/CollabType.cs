using System.ComponentModel;

namespace ESPORT.Enums
{
  // Combinar o tipo de registo de COLABORADOR na Tabela COLAB com o Tpo de registo de Individuo para decidir para qual tabela escrever!!!
  public enum CollabType : short
  {
    // Colaborador => fica definitivamente em 0
    // > 0 => Terceiro <=> Valor = [Individual<ESPORT_UTENTE>.COLAB_ID]
    //     => && Individual.COLAB_ENTIDADE_ID ? --> 1 : -->2

    [Description ("Colaborador")]
    Colaborador = 0,
    /// <summary>
    /// Values above zero are third parties; see the rule above the enum.
    /// </summary>
    [Description ("Terc. Individual")]
    TerceiroIndividual_MIN = 1,
    [Description ("Terc. Empresa")]
    TerceiroEmpresa_MIN = 2
  }

}
