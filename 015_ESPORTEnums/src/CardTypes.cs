using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace ESPORT.Enums
{
  /// <summary>
  /// Numbers are grouped in ranges with gaps; new cards should keep within their group and never
  /// reuse a number.
  /// </summary>
  public enum CardTypes
  {
    /// <summary>
    /// Description and Display hold the same text for each card, except the scheduled-cancellation
    /// card.
    /// </summary>
    [Description ("Inscritos em Horários/turmas"), Display (Name = "Inscritos em Horários/turmas")]
    HorariosInscritos = 100,
    [Description ("Inscritos por Profissional"), Display (Name = "Inscritos por Profissional")]
    HorariosProfissional = 101,

    [Description ("Horários/turmas com aula hoje"), Display (Name = "Horários/turmas com aula hoje")]
    HorariosDeHoje = 105,
    [Description ("Renovados/Não Renovados"), Display (Name = "Renovados/Não Renovados")]
    RenovadosNaoRenovados = 106,

    [Description ("Todos os Inscritos em Horários/turmas"), Display (Name = "Todos os Inscritos em Horários/turmas")]
    TodosHorariosInscritos = 108,

    [Description ("Inscritos em Lista de espera"), Display (Name = "Inscritos em Lista de espera")]
    ListaDeEspera = 110,

    [Description ("Inscritos em Utilização Livre"), Display (Name = "Inscritos em Utilização Livre")]
    UtilizacaoLivre = 111,

    [Description ("Inscritos em Livres-trânsito"), Display (Name = "Inscritos em Livres-trânsito")]
    LivresTransito = 200,
    
    [Description ("Frequência de Aulas de Grupo"), Display (Name = "Frequência de Aulas de Grupo")]
    FrequenciaAulasGrupo = 201,

    [Description ("Utentes com serviço de PT"), Display (Name = "Utentes com serviço de PT")]
    UtentesComServicoPT = 202,

    [Description ("Utentes com Visitas ao Clube"), Display (Name = "Utentes com Visitas ao Clube")]
    UtentesVisitasAoClube = 203,

    [Description ("Utentes Regularizados"), Display (Name = "Utentes Regularizados")]
    UtentesRegularizados = 302,
    [Description ("Utentes com Pagamento em atraso"), Display (Name = "Utentes com Pagamento em atraso")]
    UtentesComPagamentoEmAtraso = 303,
    [Description ("Utentes Suspensos"), Display (Name = "Utentes Suspensos")]
    UtentesSuspensos = 304,
    [Description ("Utentes Ativos"), Display (Name = "Utentes Ativos")]
    UtentesAtivos = 305,
    [Description ("Utentes Desistentes"), Display (Name = "Utentes Desistentes")]
    UtentesDesistentes = 306,
    /// <summary>
    /// The Display name repeats "Utentes" while the Description does not.
    /// </summary>
    [Description ("Utentes com cancelamento agendado"), Display (Name = "Utentes Utentes com cancelamento agendado")]
    UtentesCancelamentoAgendado = 307,

    [Description ("Utentes Com/Sem Seguro"), Display (Name = "Utentes Com/Sem Seguro")]
    UtentesSeguros = 310,

    [Description ("Utentes Inscritos/Não Inscritos"), Display (Name = "Utentes Inscritos/Não Inscritos")]
    UtentesInscritos = 321,

    [Description ("Aniversariantes"), Display (Name = "Aniversariantes")]
    Aniversariantes = 322,

    [Description ("Utentes inscritos em Quinzenas/Semanas"), Display (Name = "Utentes inscritos em Quinzenas/Semanas")]
    UtentesEmQuinzenasSemanas = 323,

    [Description ("Adesões/Readesões"), Display (Name = "Adesões/Readesões")]
    AdesoesReadesoes = 324

  }
}
