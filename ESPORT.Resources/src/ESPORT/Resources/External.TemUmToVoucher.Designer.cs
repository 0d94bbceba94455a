namespace ESPORT.Resources {
    public partial class External {
        
        public static string TemUmDescontoDe_perc_ {
            get {
                return ResourceManager.GetString("TemUmDescontoDe_perc_", resourceCulture);
            }
        }
        
        public static string TensUmCodigoPromocional_IndicaOAqui {
            get {
                return ResourceManager.GetString("TensUmCodigoPromocional_IndicaOAqui", resourceCulture);
            }
        }
        
        public static string TentativaDeAcessoFalhada {
            get {
                return ResourceManager.GetString("TentativaDeAcessoFalhada", resourceCulture);
            }
        }
        
        public static string TerceiroEmNomeIndividual {
            get {
                return ResourceManager.GetString("TerceiroEmNomeIndividual", resourceCulture);
            }
        }
        
        public static string Terceiros {
            get {
                return ResourceManager.GetString("Terceiros", resourceCulture);
            }
        }
        
        public static string TerceirosComRendas {
            get {
                return ResourceManager.GetString("TerceirosComRendas", resourceCulture);
            }
        }
        
        public static string TerceirosSemRendasParametrizadas {
            get {
                return ResourceManager.GetString("TerceirosSemRendasParametrizadas", resourceCulture);
            }
        }
        
        public static string Terminada {
            get {
                return ResourceManager.GetString("Terminada", resourceCulture);
            }
        }
        
        public static string Terminar {
            get {
                return ResourceManager.GetString("Terminar", resourceCulture);
            }
        }
        
        public static string Termino {
            get {
                return ResourceManager.GetString("Termino", resourceCulture);
            }
        }
        
        public static string TermosDeUsoDoSite {
            get {
                return ResourceManager.GetString("TermosDeUsoDoSite", resourceCulture);
            }
        }
        
        public static string TermosECcondicoes {
            get {
                return ResourceManager.GetString("TermosECcondicoes", resourceCulture);
            }
        }
        
        public static string Testagem {
            get {
                return ResourceManager.GetString("Testagem", resourceCulture);
            }
        }
        
        public static string Texto {
            get {
                return ResourceManager.GetString("Texto", resourceCulture);
            }
        }
        
        public static string TFeira {
            get {
                return ResourceManager.GetString("TFeira", resourceCulture);
            }
        }
        
        public static string Tipo {
            get {
                return ResourceManager.GetString("Tipo", resourceCulture);
            }
        }
        
        public static string TipoDeAvaliacao {
            get {
                return ResourceManager.GetString("TipoDeAvaliacao", resourceCulture);
            }
        }
        
        public static string TipoDeCategoriaDoEventoQueFoiAuditado {
            get {
                return ResourceManager.GetString("TipoDeCategoriaDoEventoQueFoiAuditado", resourceCulture);
            }
        }
        
        public static string TipoDeFicheiroInvalidoTemDeSelecionarFicheiros {
            get {
                return ResourceManager.GetString("TipoDeFicheiroInvalidoTemDeSelecionarFicheiros", resourceCulture);
            }
        }
        
        public static string TipoDeFicheiroInvalidoTemDeSelecionarFicheirosDeImagem {
            get {
                return ResourceManager.GetString("TipoDeFicheiroInvalidoTemDeSelecionarFicheirosDeImagem", resourceCulture);
            }
        }
        
        public static string TipoDeOperacaoQueFoiAuditada {
            get {
                return ResourceManager.GetString("TipoDeOperacaoQueFoiAuditada", resourceCulture);
            }
        }
        
        public static string TipoDePolitica {
            get {
                return ResourceManager.GetString("TipoDePolitica", resourceCulture);
            }
        }
        
        public static string TipoDePreco {
            get {
                return ResourceManager.GetString("TipoDePreco", resourceCulture);
            }
        }
        
        public static string TipoDeProfissional {
            get {
                return ResourceManager.GetString("TipoDeProfissional", resourceCulture);
            }
        }
        
        public static string TipodeProjecto {
            get {
                return ResourceManager.GetString("TipodeProjecto", resourceCulture);
            }
        }
        
        public static string Titulo {
            get {
                return ResourceManager.GetString("Titulo", resourceCulture);
            }
        }
        
        public static string TodasAsNoticias {
            get {
                return ResourceManager.GetString("TodasAsNoticias", resourceCulture);
            }
        }
        
        public static string TodasAsOpcoes {
            get {
                return ResourceManager.GetString("TodasAsOpcoes", resourceCulture);
            }
        }
        
        public static string Todos {
            get {
                return ResourceManager.GetString("Todos", resourceCulture);
            }
        }
        
        public static string TodosOsUtilizadores {
            get {
                return ResourceManager.GetString("TodosOsUtilizadores", resourceCulture);
            }
        }
        
        public static string ToleranciaEm_Minutos_AntesDaHoraDeInicioDaAula {
            get {
                return ResourceManager.GetString("ToleranciaEm_Minutos_AntesDaHoraDeInicioDaAula", resourceCulture);
            }
        }
        
        public static string ToleranciaEm_Minutos_AposAHoraDeTerminoDaAula {
            get {
                return ResourceManager.GetString("ToleranciaEm_Minutos_AposAHoraDeTerminoDaAula", resourceCulture);
            }
        }
        
        public static string Total {
            get {
                return ResourceManager.GetString("Total", resourceCulture);
            }
        }
        
        public static string TotalAPagar {
            get {
                return ResourceManager.GetString("TotalAPagar", resourceCulture);
            }
        }
        
        public static string TotalConsumidoNaSemanaAnterior_ {
            get {
                return ResourceManager.GetString("TotalConsumidoNaSemanaAnterior_", resourceCulture);
            }
        }
        
        public static string TotalConsumidoNaSemanaAtual_ {
            get {
                return ResourceManager.GetString("TotalConsumidoNaSemanaAtual_", resourceCulture);
            }
        }
        
        public static string TotalDeAulasSelecionadas {
            get {
                return ResourceManager.GetString("TotalDeAulasSelecionadas", resourceCulture);
            }
        }
        
        public static string TotalDeVisitasNaSemanaAnterior_ {
            get {
                return ResourceManager.GetString("TotalDeVisitasNaSemanaAnterior_", resourceCulture);
            }
        }
        
        public static string TotalDeVisitasNaSemanaAtual_ {
            get {
                return ResourceManager.GetString("TotalDeVisitasNaSemanaAtual_", resourceCulture);
            }
        }
        
        public static string TratamentoDosMeusDadosPessoais {
            get {
                return ResourceManager.GetString("TratamentoDosMeusDadosPessoais", resourceCulture);
            }
        }
        
        public static string Trimestral {
            get {
                return ResourceManager.GetString("Trimestral", resourceCulture);
            }
        }
        
        public static string UltimaFaturacao {
            get {
                return ResourceManager.GetString("UltimaFaturacao", resourceCulture);
            }
        }
        
        public static string UltimasNoticias {
            get {
                return ResourceManager.GetString("UltimasNoticias", resourceCulture);
            }
        }
        
        public static string UltimoDebito {
            get {
                return ResourceManager.GetString("UltimoDebito", resourceCulture);
            }
        }
        
        public static string UltimoPeriodoFaturado {
            get {
                return ResourceManager.GetString("UltimoPeriodoFaturado", resourceCulture);
            }
        }
        
        public static string Ultimos5Acessos {
            get {
                return ResourceManager.GetString("Ultimos5Acessos", resourceCulture);
            }
        }
        
        public static string UltimosDocumentos {
            get {
                return ResourceManager.GetString("UltimosDocumentos", resourceCulture);
            }
        }
        
        public static string UmaVirgula {
            get {
                return ResourceManager.GetString("UmaVirgula", resourceCulture);
            }
        }
        
        public static string UmNovoFamiliar {
            get {
                return ResourceManager.GetString("UmNovoFamiliar", resourceCulture);
            }
        }
        
        public static string UmPonto {
            get {
                return ResourceManager.GetString("UmPonto", resourceCulture);
            }
        }
        
        public static string Unid {
            get {
                return ResourceManager.GetString("Unid", resourceCulture);
            }
        }
        
        public static string Ups {
            get {
                return ResourceManager.GetString("Ups", resourceCulture);
            }
        }
        
        public static string Url {
            get {
                return ResourceManager.GetString("Url", resourceCulture);
            }
        }
        
        public static string UsarCodigoPromocional {
            get {
                return ResourceManager.GetString("UsarCodigoPromocional", resourceCulture);
            }
        }
        
        public static string UseAAreaAbaixoParaAssinarNoEspacoPorBaixo {
            get {
                return ResourceManager.GetString("UseAAreaAbaixoParaAssinarNoEspacoPorBaixo", resourceCulture);
            }
        }
        
        public static string UseORatoParaAssinarNoEspacoPorBaixo {
            get {
                return ResourceManager.GetString("UseORatoParaAssinarNoEspacoPorBaixo", resourceCulture);
            }
        }
        
        public static string Utente {
            get {
                return ResourceManager.GetString("Utente", resourceCulture);
            }
        }
        
        public static string UtenteAnonimizadoComSucesso {
            get {
                return ResourceManager.GetString("UtenteAnonimizadoComSucesso", resourceCulture);
            }
        }
        
        public static string UtilizacaoLivre {
            get {
                return ResourceManager.GetString("UtilizacaoLivre", resourceCulture);
            }
        }
        
        public static string Utilizador {
            get {
                return ResourceManager.GetString("Utilizador", resourceCulture);
            }
        }
        
        public static string UtilizadorComOEmailIndicadoJaSeEncontraRegistadoFacaLoginOuRecupereAPalavraPasseParaProsseguir {
            get {
                return ResourceManager.GetString("UtilizadorComOEmailIndicadoJaSeEncontraRegistadoFacaLoginOuRecupereAPalavraPasseParaPr" +
                        "osseguir", resourceCulture);
            }
        }
        
        public static string Utilizadores {
            get {
                return ResourceManager.GetString("Utilizadores", resourceCulture);
            }
        }
        
        public static string UtilizadorExistente {
            get {
                return ResourceManager.GetString("UtilizadorExistente", resourceCulture);
            }
        }
        
        public static string UtilizadorInexistente {
            get {
                return ResourceManager.GetString("UtilizadorInexistente", resourceCulture);
            }
        }
        
        public static string UtilizadorNaoEncontrado_0_1_ {
            get {
                return ResourceManager.GetString("UtilizadorNaoEncontrado_0_1_", resourceCulture);
            }
        }
        
        public static string UtilizadorNaoRegistadoConfirmeOEmailParaSeRegistar {
            get {
                return ResourceManager.GetString("UtilizadorNaoRegistadoConfirmeOEmailParaSeRegistar", resourceCulture);
            }
        }
        
        public static string UtilizadorQueAlterou {
            get {
                return ResourceManager.GetString("UtilizadorQueAlterou", resourceCulture);
            }
        }
        
        public static string UtilizeEsteQRCodeParaAcederAsInstalacoes {
            get {
                return ResourceManager.GetString("UtilizeEsteQRCodeParaAcederAsInstalacoes", resourceCulture);
            }
        }
        
        public static string UtilizeEsteQRCodeParaOSeuConvidado {
            get {
                return ResourceManager.GetString("UtilizeEsteQRCodeParaOSeuConvidado", resourceCulture);
            }
        }
        
        public static string UtilizeOsDadosDaSuaContaParaIniciarSessao {
            get {
                return ResourceManager.GetString("UtilizeOsDadosDaSuaContaParaIniciarSessao", resourceCulture);
            }
        }
        
        public static string Vacinacao {
            get {
                return ResourceManager.GetString("Vacinacao", resourceCulture);
            }
        }
        
        public static string ValidadeDoCarrinhoDeCompras {
            get {
                return ResourceManager.GetString("ValidadeDoCarrinhoDeCompras", resourceCulture);
            }
        }
        
        public static string ValidadeEmDias {
            get {
                return ResourceManager.GetString("ValidadeEmDias", resourceCulture);
            }
        }
        
        public static string ValidoAte_ {
            get {
                return ResourceManager.GetString("ValidoAte_", resourceCulture);
            }
        }
        
        public static string Valor {
            get {
                return ResourceManager.GetString("Valor", resourceCulture);
            }
        }
        
        public static string ValorAdicionalAFaturarNoIncumprimento {
            get {
                return ResourceManager.GetString("ValorAdicionalAFaturarNoIncumprimento", resourceCulture);
            }
        }
        
        public static string ValorENulo {
            get {
                return ResourceManager.GetString("ValorENulo", resourceCulture);
            }
        }
        
        public static string ValoresPorRegularizar {
            get {
                return ResourceManager.GetString("ValoresPorRegularizar", resourceCulture);
            }
        }
        
        public static string ValorHora {
            get {
                return ResourceManager.GetString("ValorHora", resourceCulture);
            }
        }
        
        public static string ValorInvalido {
            get {
                return ResourceManager.GetString("ValorInvalido", resourceCulture);
            }
        }
        
        public static string ValorMaximo {
            get {
                return ResourceManager.GetString("ValorMaximo", resourceCulture);
            }
        }
        
        public static string ValorMinimo {
            get {
                return ResourceManager.GetString("ValorMinimo", resourceCulture);
            }
        }
        
        public static string VamosEncaminhaLoParaAAreaDeAdesaoEm {
            get {
                return ResourceManager.GetString("VamosEncaminhaLoParaAAreaDeAdesaoEm", resourceCulture);
            }
        }
        
        public static string VamosEncaminhaLoParaAPaginaInicialEm {
            get {
                return ResourceManager.GetString("VamosEncaminhaLoParaAPaginaInicialEm", resourceCulture);
            }
        }
        
        public static string Variaveis {
            get {
                return ResourceManager.GetString("Variaveis", resourceCulture);
            }
        }
        
        public static string Variavel {
            get {
                return ResourceManager.GetString("Variavel", resourceCulture);
            }
        }
        
        public static string VerContrato {
            get {
                return ResourceManager.GetString("VerContrato", resourceCulture);
            }
        }
        
        public static string Verificado {
            get {
                return ResourceManager.GetString("Verificado", resourceCulture);
            }
        }
        
        public static string VerificadoPor {
            get {
                return ResourceManager.GetString("VerificadoPor", resourceCulture);
            }
        }
        
        public static string Verificar {
            get {
                return ResourceManager.GetString("Verificar", resourceCulture);
            }
        }
        
        public static string VerificarTerceiros {
            get {
                return ResourceManager.GetString("VerificarTerceiros", resourceCulture);
            }
        }
        
        public static string VerifiqueSeOCartaoSeEncontraNoLeitorEAguarde {
            get {
                return ResourceManager.GetString("VerifiqueSeOCartaoSeEncontraNoLeitorEAguarde", resourceCulture);
            }
        }
        
        public static string VerifiqueSeuEmailParaConfirmarAlteracaoDeSenhaDeAcesso {
            get {
                return ResourceManager.GetString("VerifiqueSeuEmailParaConfirmarAlteracaoDeSenhaDeAcesso", resourceCulture);
            }
        }
        
        public static string VerMapaDeAulas {
            get {
                return ResourceManager.GetString("VerMapaDeAulas", resourceCulture);
            }
        }
        
        public static string VerNoticia {
            get {
                return ResourceManager.GetString("VerNoticia", resourceCulture);
            }
        }
        
        public static string Versao {
            get {
                return ResourceManager.GetString("Versao", resourceCulture);
            }
        }
        
        public static string VerTodas {
            get {
                return ResourceManager.GetString("VerTodas", resourceCulture);
            }
        }
        
        public static string Visivel {
            get {
                return ResourceManager.GetString("Visivel", resourceCulture);
            }
        }
        
        public static string Voltar {
            get {
                return ResourceManager.GetString("Voltar", resourceCulture);
            }
        }
        
        public static string VoltarAoInicioEm {
            get {
                return ResourceManager.GetString("VoltarAoInicioEm", resourceCulture);
            }
        }
        
        public static string VoltarAPaginaAnterior {
            get {
                return ResourceManager.GetString("VoltarAPaginaAnterior", resourceCulture);
            }
        }
        
        public static string VoltarParaO {
            get {
                return ResourceManager.GetString("VoltarParaO", resourceCulture);
            }
        }
        
        public static string Voucher {
            get {
                return ResourceManager.GetString("Voucher", resourceCulture);
            }
        }
        
        public static string VoucherConsumido {
            get {
                return ResourceManager.GetString("VoucherConsumido", resourceCulture);
            }
        }
        
        public static string VoucherExpirado {
            get {
                return ResourceManager.GetString("VoucherExpirado", resourceCulture);
            }
        }
        
        public static string VoucherPorConsumir {
            get {
                return ResourceManager.GetString("VoucherPorConsumir", resourceCulture);
            }
        }
    }
}
