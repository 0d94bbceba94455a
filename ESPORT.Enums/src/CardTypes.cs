/*
 * Lists the card kinds by fixed number, each with a Portuguese label held twice, once as a
 * Description and once as a Display name. EnumExtensions.GetEnumDescription reads the Description
 * text, and GetAttribute<DisplayAttribute> reads the Display one. Because the two texts match for
 * every card but one, either lookup gives the same label. An edit to one text should therefore be
 * copied to the other to keep them equal.
 */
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
    /// <summary>
    /// Follows HorariosInscritos at 100 with 101, which leaves 102 to 104 free inside the schedule
    /// group.
    /// </summary>
    [Description ("Inscritos por Profissional"), Display (Name = "Inscritos por Profissional")]
    HorariosProfissional = 101,

    [Description ("Horários/turmas com aula hoje"), Display (Name = "Horários/turmas com aula hoje")]
    HorariosDeHoje = 105,
    [Description ("Renovados/Não Renovados"), Display (Name = "Renovados/Não Renovados")]
    RenovadosNaoRenovados = 106,

    [Description ("Todos os Inscritos em Horários/turmas"), Display (Name = "Todos os Inscritos em Horários/turmas")]
    TodosHorariosInscritos = 108,

    /// <summary>
    /// The waiting-list and free-use cards close the 100 group at 110 and 111.
    /// </summary>
    [Description ("Inscritos em Lista de espera"), Display (Name = "Inscritos em Lista de espera")]
    ListaDeEspera = 110,

    [Description ("Inscritos em Utilização Livre"), Display (Name = "Inscritos em Utilização Livre")]
    UtilizacaoLivre = 111,

    /// <summary>
    /// Starts the 200 group, so (int)CardTypes.LivresTransito gives 200.
    /// </summary>
    [Description ("Inscritos em Livres-trânsito"), Display (Name = "Inscritos em Livres-trânsito")]
    LivresTransito = 200,
    
    [Description ("Frequência de Aulas de Grupo"), Display (Name = "Frequência de Aulas de Grupo")]
    FrequenciaAulasGrupo = 201,

    /// <summary>
    /// This is a separate member from UtentesComServicosPT at 338, whose label is worded
    /// differently, so the two numbers cannot stand in for each other.
    /// </summary>
    [Description ("Utentes com serviço de PT"), Display (Name = "Utentes com serviço de PT")]
    UtentesComServicoPT = 202,

    [Description ("Utentes com Visitas ao Clube"), Display (Name = "Utentes com Visitas ao Clube")]
    UtentesVisitasAoClube = 203,

    /// <summary>
    /// The group of cards about utentes starts at 302, and no member takes 300 or 301.
    /// </summary>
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

    /// <summary>
    /// After UtentesCancelamentoAgendado at 307 the numbers jump to 310, and after this card they
    /// jump again to 321.
    /// </summary>
    [Description ("Utentes Com/Sem Seguro"), Display (Name = "Utentes Com/Sem Seguro")]
    UtentesSeguros = 310,

    [Description ("Utentes Inscritos/Não Inscritos"), Display (Name = "Utentes Inscritos/Não Inscritos")]
    UtentesInscritos = 321,

    /// <summary>
    /// This is a separate member from UtentesAniversariantes at 327, with its own number and label.
    /// </summary>
    [Description ("Aniversariantes"), Display (Name = "Aniversariantes")]
    Aniversariantes = 322,

    [Description ("Utentes inscritos em Quinzenas/Semanas"), Display (Name = "Utentes inscritos em Quinzenas/Semanas")]
    UtentesEmQuinzenasSemanas = 323,

    [Description ("Adesões/Readesões"), Display (Name = "Adesões/Readesões")]
    AdesoesReadesoes = 324,
    /// <summary>
    /// From 325 onward the labels are the member names split into words without accents, and
    /// GetEnumDescription returns them exactly as written, for example "Insuficients Perderam
    /// Exccedeu".
    /// </summary>
    [Description ("Horarios Turma"), Display (Name = "Horarios Turma")]
    HorariosTurma = 325,
    [Description ("Insuficients Perderam Exccedeu"), Display (Name = "Insuficients Perderam Exccedeu")]
    Insuficients_Perderam_Exccedeu = 326,
    [Description ("Utentes Aniversariantes"), Display (Name = "Utentes Aniversariantes")]
    UtentesAniversariantes = 327,
    [Description ("Utentes Com Aulas Faltadas"), Display (Name = "Utentes Com Aulas Faltadas")]
    UtentesComAulasFaltadas = 328,
    /// <summary>
    /// This is a separate member from UtentesCancelamentoAgendado at 307, and its Description and
    /// Display texts match.
    /// </summary>
    [Description ("Utentes Com Canelamentos Agendados"), Display (Name = "Utentes Com Canelamentos Agendados")]
    UtentesComCanelamentosAgendados = 329,
    [Description ("Utentes Com Desconto Familiar"), Display (Name = "Utentes Com Desconto Familiar")]
    UtentesComDescontoFamiliar = 330,
    [Description ("Utentes Com Horas Livres Transito"), Display (Name = "Utentes Com Horas Livres Transito")]
    UtentesComHorasLivresTransito = 331,
    [Description ("Utentes Com LTHorario No Transito"), Display (Name = "Utentes Com LTHorario No Transito")]
    UtentesComLTHorarioNoTransito = 332,
    [Description ("Utentes Com Mensalidades Divida"), Display (Name = "Utentes Com Mensalidades Divida")]
    UtentesComMensalidadesDivida = 333,
    [Description ("Utentes Com Mensalidades Regularizadas"), Display (Name = "Utentes Com Mensalidades Regularizadas")]
    UtentesComMensalidadesRegularizadas = 334,
    [Description ("Utentes Com PTs Cancelados No Transito"), Display (Name = "Utentes Com PTs Cancelados No Transito")]
    UtentesComPTsCanceladosNoTransito = 335,
    /// <summary>
    /// This is a separate member from UtentesEmQuinzenasSemanas at 323.
    /// </summary>
    [Description ("Utentes Com Quinzenas Semanas"), Display (Name = "Utentes Com Quinzenas Semanas")]
    UtentesComQuinzenas_Semanas = 336,
    [Description ("Utentes Com Quinzenas Semanas Anuais"), Display (Name = "Utentes Com Quinzenas Semanas Anuais")]
    UtentesComQuinzenas_SemanasAnuais = 337,
    [Description ("Utentes Com Servicos PT"), Display (Name = "Utentes Com Servicos PT")]
    UtentesComServicosPT = 338,
    [Description ("Utentes Com Taxas Divida"), Display (Name = "Utentes Com Taxas Divida")]
    UtentesComTaxasDivida = 339,
    [Description ("Utentes Com Tec Horario No Transito"), Display (Name = "Utentes Com Tec Horario No Transito")]
    UtentesComTecHorarioNoTransito = 340,
    [Description ("Utentes Com Tephorario No Transito"), Display (Name = "Utentes Com Tephorario No Transito")]
    UtentesComTephorarioNoTransito = 341,
    [Description ("Utentes Em Auxilio Financeiro"), Display (Name = "Utentes Em Auxilio Financeiro")]
    UtentesEmAuxilioFinanceiro = 342,
    [Description ("Utentes Em Inscricoes"), Display (Name = "Utentes Em Inscricoes")]
    UtentesEmInscricoes = 343,
    [Description ("Utentes Em Livre Transito"), Display (Name = "Utentes Em Livre Transito")]
    UtentesEmLivreTransito = 344,
    [Description ("Utentes Em PTNo Transito"), Display (Name = "Utentes Em PTNo Transito")]
    UtentesEmPTNoTransito = 345,
    [Description ("Utentes Em Suspensao No Transito"), Display (Name = "Utentes Em Suspensao No Transito")]
    UtentesEmSuspensaoNoTransito = 346,
    [Description ("Utentes Em Vales De Refeicao"), Display (Name = "Utentes Em Vales De Refeicao")]
    UtentesEmValesDeRefeicao = 347,
    /// <summary>
    /// This is a separate member from UtentesSeguros at 310, whose label reads "Com/Sem Seguro".
    /// </summary>
    [Description ("Utentes Seguro"), Display (Name = "Utentes Seguro")]
    UtentesSeguro = 348,
    [Description ("Utentes Sem Servicos PT"), Display (Name = "Utentes Sem Servicos PT")]
    UtentesSemServicosPT = 349,
    /// <summary>
    /// The last member, at 350. Numbers 325 to 350 are taken without a gap, so the next card in
    /// this group would take 351.
    /// </summary>
    [Description ("Utilizacao No Transito"), Display (Name = "Utilizacao No Transito")]
    UtilizacaoNoTransito = 350,
  }
}
