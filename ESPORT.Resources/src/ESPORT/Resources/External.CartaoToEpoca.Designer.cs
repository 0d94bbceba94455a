namespace ESPORT.Resources {
    public partial class External {
        
        public static string CartaoDeCredito_3DSecure_ {
            get {
                return ResourceManager.GetString("CartaoDeCredito_3DSecure_", resourceCulture);
            }
        }
        
        public static string CartaoEstaInserido {
            get {
                return ResourceManager.GetString("CartaoEstaInserido", resourceCulture);
            }
        }
        
        public static string CartaoNaoEstaInserido {
            get {
                return ResourceManager.GetString("CartaoNaoEstaInserido", resourceCulture);
            }
        }
        
        public static string CartaoRFID {
            get {
                return ResourceManager.GetString("CartaoRFID", resourceCulture);
            }
        }
        
        public static string CasoEstaEscolhaNaoCorrespondaASuaSituacaoPodeAcederAoCarrinhoDeComprasOUPodeRemoverAsInscricoes {
            get {
                return ResourceManager.GetString("CasoEstaEscolhaNaoCorrespondaASuaSituacaoPodeAcederAoCarrinhoDeComprasOUPodeRemoverAsInscricoes", resourceCulture);
            }
        }
        
        public static string CasoNaoPretendaDarOSeuConsentimentoParaAsFinalidadesDeTratamentoDeDadosPessoais {
            get {
                return ResourceManager.GetString("CasoNaoPretendaDarOSeuConsentimentoParaAsFinalidadesDeTratamentoDeDadosPessoais", resourceCulture);
            }
        }
        
        public static string CasoPretendaIrParaAPaginaDeEntradaCliqueNaOpcaoAbaixo {
            get {
                return ResourceManager.GetString("CasoPretendaIrParaAPaginaDeEntradaCliqueNaOpcaoAbaixo", resourceCulture);
            }
        }
        
        public static string CasoQueiraVoltarParaAPaginaAnteriorEContinuarOSeuTrabalhoCliqueNaOpcaoAbaixo {
            get {
                return ResourceManager.GetString("CasoQueiraVoltarParaAPaginaAnteriorEContinuarOSeuTrabalhoCliqueNaOpcaoAbaixo", resourceCulture);
            }
        }
        
        public static string Categoria {
            get {
                return ResourceManager.GetString("Categoria", resourceCulture);
            }
        }
        
        public static string Centro {
            get {
                return ResourceManager.GetString("Centro", resourceCulture);
            }
        }
        
        public static string Centros {
            get {
                return ResourceManager.GetString("Centros", resourceCulture);
            }
        }
        
        public static string CentrosComFaturacaoAEmitirA {
            get {
                return ResourceManager.GetString("CentrosComFaturacaoAEmitirA", resourceCulture);
            }
        }
        
        public static string CentrosDeQueSouResponsavel {
            get {
                return ResourceManager.GetString("CentrosDeQueSouResponsavel", resourceCulture);
            }
        }
        
        public static string CentrosSemResponsavelDeAprovacao {
            get {
                return ResourceManager.GetString("CentrosSemResponsavelDeAprovacao", resourceCulture);
            }
        }
        
        public static string CertidaoDeNascimento {
            get {
                return ResourceManager.GetString("CertidaoDeNascimento", resourceCulture);
            }
        }
        
        public static string CertificadoDe_ {
            get {
                return ResourceManager.GetString("CertificadoDe_", resourceCulture);
            }
        }
        
        public static string CertificadoDigitalCovid19 {
            get {
                return ResourceManager.GetString("CertificadoDigitalCovid19", resourceCulture);
            }
        }
        
        public static string ClickHereToLogIn {
            get {
                return ResourceManager.GetString("ClickHereToLogIn", resourceCulture);
            }
        }
        
        public static string CliqueAqui {
            get {
                return ResourceManager.GetString("CliqueAqui", resourceCulture);
            }
        }
        
        public static string CliqueAquiParaConsultarEAlterarOsSeusDadosPessoais {
            get {
                return ResourceManager.GetString("CliqueAquiParaConsultarEAlterarOsSeusDadosPessoais", resourceCulture);
            }
        }
        
        public static string CliqueAquiParaIniciarSessao {
            get {
                return ResourceManager.GetString("CliqueAquiParaIniciarSessao", resourceCulture);
            }
        }
        
        public static string CliqueNoNomeDoProjetoParaMarcarDesmarcarConformeQueiraVeloOuNaoNaLista {
            get {
                return ResourceManager.GetString("CliqueNoNomeDoProjetoParaMarcarDesmarcarConformeQueiraVeloOuNaoNaLista", resourceCulture);
            }
        }
        
        public static string CliqueNoNomeDoProjetoParaMarcarDesmarcarConformeQueiraVeloOuNaoNoMapa {
            get {
                return ResourceManager.GetString("CliqueNoNomeDoProjetoParaMarcarDesmarcarConformeQueiraVeloOuNaoNoMapa", resourceCulture);
            }
        }
        
        public static string CliqueParaDesmarcar {
            get {
                return ResourceManager.GetString("CliqueParaDesmarcar", resourceCulture);
            }
        }
        
        public static string CliqueParaVisualizarOFicheiro {
            get {
                return ResourceManager.GetString("CliqueParaVisualizarOFicheiro", resourceCulture);
            }
        }
        
        public static string CobrancaDeMensalidadesOuDeDocumentos {
            get {
                return ResourceManager.GetString("CobrancaDeMensalidadesOuDeDocumentos", resourceCulture);
            }
        }
        
        public static string Codigo {
            get {
                return ResourceManager.GetString("Codigo", resourceCulture);
            }
        }
        
        public static string CodigoDoSeuVoucher {
            get {
                return ResourceManager.GetString("CodigoDoSeuVoucher", resourceCulture);
            }
        }
        
        public static string CodigoInvalido {
            get {
                return ResourceManager.GetString("CodigoInvalido", resourceCulture);
            }
        }
        
        public static string CodigoPostal {
            get {
                return ResourceManager.GetString("CodigoPostal", resourceCulture);
            }
        }
        
        public static string CodigoPostalInvalido {
            get {
                return ResourceManager.GetString("CodigoPostalInvalido", resourceCulture);
            }
        }
        
        public static string CodigoQR {
            get {
                return ResourceManager.GetString("CodigoQR", resourceCulture);
            }
        }
        
        public static string CodigoVerificacao {
            get {
                return ResourceManager.GetString("CodigoVerificacao", resourceCulture);
            }
        }
        
        public static string Colaboradores {
            get {
                return ResourceManager.GetString("Colaboradores", resourceCulture);
            }
        }
        
        public static string ComoSeparadorDecimal {
            get {
                return ResourceManager.GetString("ComoSeparadorDecimal", resourceCulture);
            }
        }
        
        public static string ComoTalAconselhamosQueGuardeConsigoOComprovativoDoPagamentoParaEfeitosDeConfirmacaoDeQueOPagamentoJaFoiEfetuadoCasoOMesmoAindaNaoSeEncontreRegistadoNoSistema {
            get {
                return ResourceManager.GetString("ComoTalAconselhamosQueGuardeConsigoOComprovativoDoPagamentoParaEfeitosDeConfirmacaoDeQueOPagamentoJaFoiEfetuadoCasoOMesmoAindaNaoSeEncontreRegistadoNoSistema", resourceCulture);
            }
        }
        
        public static string Comprar {
            get {
                return ResourceManager.GetString("Comprar", resourceCulture);
            }
        }
        
        public static string ComprarBilhetesPara {
            get {
                return ResourceManager.GetString("ComprarBilhetesPara", resourceCulture);
            }
        }
        
        public static string ComprarParaFamiliar {
            get {
                return ResourceManager.GetString("ComprarParaFamiliar", resourceCulture);
            }
        }
        
        public static string ComprimentoDaSenhaTemDeTer {
            get {
                return ResourceManager.GetString("ComprimentoDaSenhaTemDeTer", resourceCulture);
            }
        }
        
        public static string ComTamanhoMaximo {
            get {
                return ResourceManager.GetString("ComTamanhoMaximo", resourceCulture);
            }
        }
        
        public static string Comunicacoes {
            get {
                return ResourceManager.GetString("Comunicacoes", resourceCulture);
            }
        }
        
        public static string Concelho {
            get {
                return ResourceManager.GetString("Concelho", resourceCulture);
            }
        }
        
        public static string Concluido {
            get {
                return ResourceManager.GetString("Concluido", resourceCulture);
            }
        }
        
        public static string ConcluirCompra {
            get {
                return ResourceManager.GetString("ConcluirCompra", resourceCulture);
            }
        }
        
        public static string ConcluirInscricao {
            get {
                return ResourceManager.GetString("ConcluirInscricao", resourceCulture);
            }
        }
        
        public static string ConfiguracaoDeRendas {
            get {
                return ResourceManager.GetString("ConfiguracaoDeRendas", resourceCulture);
            }
        }
        
        public static string ConfiguracaoDeTaxas {
            get {
                return ResourceManager.GetString("ConfiguracaoDeTaxas", resourceCulture);
            }
        }
        
        public static string Configuracoes {
            get {
                return ResourceManager.GetString("Configuracoes", resourceCulture);
            }
        }
        
        public static string Configurar {
            get {
                return ResourceManager.GetString("Configurar", resourceCulture);
            }
        }
        
        public static string ConfirmaAAnulacaoDoColaboradorNaHierarquiaDeAprovacoes {
            get {
                return ResourceManager.GetString("ConfirmaAAnulacaoDoColaboradorNaHierarquiaDeAprovacoes", resourceCulture);
            }
        }
        
        public static string ConfirmacaoDeCompraDoBilhete {
            get {
                return ResourceManager.GetString("ConfirmacaoDeCompraDoBilhete", resourceCulture);
            }
        }
        
        public static string ConfirmacaoDeEmail {
            get {
                return ResourceManager.GetString("ConfirmacaoDeEmail", resourceCulture);
            }
        }
        
        public static string ConfirmacaoDePassword {
            get {
                return ResourceManager.GetString("ConfirmacaoDePassword", resourceCulture);
            }
        }
        
        public static string ConfirmacaoDeRecuperacaoDaPassword {
            get {
                return ResourceManager.GetString("ConfirmacaoDeRecuperacaoDaPassword", resourceCulture);
            }
        }
        
        public static string Confirmar {
            get {
                return ResourceManager.GetString("Confirmar", resourceCulture);
            }
        }
        
        public static string ConfirmarCancelamento {
            get {
                return ResourceManager.GetString("ConfirmarCancelamento", resourceCulture);
            }
        }
        
        public static string ConfirmarEmail {
            get {
                return ResourceManager.GetString("ConfirmarEmail", resourceCulture);
            }
        }
        
        public static string ConfirmarSenhaDeAcesso {
            get {
                return ResourceManager.GetString("ConfirmarSenhaDeAcesso", resourceCulture);
            }
        }
        
        public static string ConfirmeAltereOSeuEmail {
            get {
                return ResourceManager.GetString("ConfirmeAltereOSeuEmail", resourceCulture);
            }
        }
        
        public static string ConfirmeASenhaDeAcesso {
            get {
                return ResourceManager.GetString("ConfirmeASenhaDeAcesso", resourceCulture);
            }
        }
        
        public static string ConfirmeCorrijaOSeuEmailParaConcluirORegistoAutomatico {
            get {
                return ResourceManager.GetString("ConfirmeCorrijaOSeuEmailParaConcluirORegistoAutomatico", resourceCulture);
            }
        }
        
        public static string ConfirmeEmail {
            get {
                return ResourceManager.GetString("ConfirmeEmail", resourceCulture);
            }
        }
        
        public static string ConheceAlgumaRazaoPelaQualNaoDeveriaPraticarAtividadeFisica {
            get {
                return ResourceManager.GetString("ConheceAlgumaRazaoPelaQualNaoDeveriaPraticarAtividadeFisica", resourceCulture);
            }
        }
        
        public static string Consentimento {
            get {
                return ResourceManager.GetString("Consentimento", resourceCulture);
            }
        }
        
        public static string ConsentimentoExplicito {
            get {
                return ResourceManager.GetString("ConsentimentoExplicito", resourceCulture);
            }
        }
        
        public static string ConsentimentoImplicitoNaoVisivel {
            get {
                return ResourceManager.GetString("ConsentimentoImplicitoNaoVisivel", resourceCulture);
            }
        }
        
        public static string ConsentimentoImplicitoVisivel {
            get {
                return ResourceManager.GetString("ConsentimentoImplicitoVisivel", resourceCulture);
            }
        }
        
        public static string Consentimentos {
            get {
                return ResourceManager.GetString("Consentimentos", resourceCulture);
            }
        }
        
        public static string Conservatoria {
            get {
                return ResourceManager.GetString("Conservatoria", resourceCulture);
            }
        }
        
        public static string Consulta {
            get {
                return ResourceManager.GetString("Consulta", resourceCulture);
            }
        }
        
        public static string ConsultaDeDados {
            get {
                return ResourceManager.GetString("ConsultaDeDados", resourceCulture);
            }
        }
        
        public static string Consultar {
            get {
                return ResourceManager.GetString("Consultar", resourceCulture);
            }
        }
        
        public static string ConsultarAcessos {
            get {
                return ResourceManager.GetString("ConsultarAcessos", resourceCulture);
            }
        }
        
        public static string ConsultarFamilias {
            get {
                return ResourceManager.GetString("ConsultarFamilias", resourceCulture);
            }
        }
        
        public static string ConsultarHorarios {
            get {
                return ResourceManager.GetString("ConsultarHorarios", resourceCulture);
            }
        }
        
        public static string Consulte {
            get {
                return ResourceManager.GetString("Consulte", resourceCulture);
            }
        }
        
        public static string ConsulteASuaCaixaDeCorreioParaMaisInformacoes {
            get {
                return ResourceManager.GetString("ConsulteASuaCaixaDeCorreioParaMaisInformacoes", resourceCulture);
            }
        }
        
        public static string ContaBloqueada {
            get {
                return ResourceManager.GetString("ContaBloqueada", resourceCulture);
            }
        }
        
        public static string Contactar {
            get {
                return ResourceManager.GetString("Contactar", resourceCulture);
            }
        }
        
        public static string Contactos {
            get {
                return ResourceManager.GetString("Contactos", resourceCulture);
            }
        }
        
        public static string ContatosTelefonicos {
            get {
                return ResourceManager.GetString("ContatosTelefonicos", resourceCulture);
            }
        }
        
        public static string Continuar {
            get {
                return ResourceManager.GetString("Continuar", resourceCulture);
            }
        }
        
        public static string Contrato {
            get {
                return ResourceManager.GetString("Contrato", resourceCulture);
            }
        }
        
        public static string Controlo {
            get {
                return ResourceManager.GetString("Controlo", resourceCulture);
            }
        }
        
        public static string Cookies {
            get {
                return ResourceManager.GetString("Cookies", resourceCulture);
            }
        }
        
        public static string Copiar {
            get {
                return ResourceManager.GetString("Copiar", resourceCulture);
            }
        }
        
        public static string CopiarParaAAreaDeTransferencia {
            get {
                return ResourceManager.GetString("CopiarParaAAreaDeTransferencia", resourceCulture);
            }
        }
        
        public static string Cor {
            get {
                return ResourceManager.GetString("Cor", resourceCulture);
            }
        }
        
        public static string CorreioEletronico {
            get {
                return ResourceManager.GetString("CorreioEletronico", resourceCulture);
            }
        }
        
        public static string Corrigir {
            get {
                return ResourceManager.GetString("Corrigir", resourceCulture);
            }
        }
        
        public static string DadosAtuais {
            get {
                return ResourceManager.GetString("DadosAtuais", resourceCulture);
            }
        }
        
        public static string DadosAtualizadosDuranteOEventoDeAuditoria {
            get {
                return ResourceManager.GetString("DadosAtualizadosDuranteOEventoDeAuditoria", resourceCulture);
            }
        }
        
        public static string DadosDePagamento {
            get {
                return ResourceManager.GetString("DadosDePagamento", resourceCulture);
            }
        }
        
        public static string DadosDePagamentoPorReferenciaMB {
            get {
                return ResourceManager.GetString("DadosDePagamentoPorReferenciaMB", resourceCulture);
            }
        }
        
        public static string DadosDoTerceiro {
            get {
                return ResourceManager.GetString("DadosDoTerceiro", resourceCulture);
            }
        }
        
        public static string DadosInconsistentesSeASituacaoPersistirEntreEmContactoComOsServicosAdministrativos {
            get {
                return ResourceManager.GetString("DadosInconsistentesSeASituacaoPersistirEntreEmContactoComOsServicosAdministrativos", resourceCulture);
            }
        }
        
        public static string DadosParaAcessoAAreaDoCliente {
            get {
                return ResourceManager.GetString("DadosParaAcessoAAreaDoCliente", resourceCulture);
            }
        }
        
        public static string DadosParaAutenticacao {
            get {
                return ResourceManager.GetString("DadosParaAutenticacao", resourceCulture);
            }
        }
        
        public static string DadosParaPagamentoPorDebitoDireto {
            get {
                return ResourceManager.GetString("DadosParaPagamentoPorDebitoDireto", resourceCulture);
            }
        }
        
        public static string DadosPessoais {
            get {
                return ResourceManager.GetString("DadosPessoais", resourceCulture);
            }
        }
        
        public static string DadosProfissionais {
            get {
                return ResourceManager.GetString("DadosProfissionais", resourceCulture);
            }
        }
        
        public static string DandoExpressamenteOMeuConsentimentoParaOTratamentoDosMeusDadosPessoaisConstantesDoPresenteFormularios {
            get {
                return ResourceManager.GetString("DandoExpressamenteOMeuConsentimentoParaOTratamentoDosMeusDadosPessoaisConstantesDoPresenteFormularios", resourceCulture);
            }
        }
        
        public static string Das {
            get {
                return ResourceManager.GetString("Das", resourceCulture);
            }
        }
        
        public static string Das_As_ {
            get {
                return ResourceManager.GetString("Das_As_", resourceCulture);
            }
        }
        
        public static string Data {
            get {
                return ResourceManager.GetString("Data", resourceCulture);
            }
        }
        
        public static string DataDaAlteracao {
            get {
                return ResourceManager.GetString("DataDaAlteracao", resourceCulture);
            }
        }
        
        public static string DataDeCancelamento {
            get {
                return ResourceManager.GetString("DataDeCancelamento", resourceCulture);
            }
        }
        
        public static string DataDeDebito {
            get {
                return ResourceManager.GetString("DataDeDebito", resourceCulture);
            }
        }
        
        public static string DataDeFimDeBloqueio {
            get {
                return ResourceManager.GetString("DataDeFimDeBloqueio", resourceCulture);
            }
        }
        
        public static string DataDeInicio {
            get {
                return ResourceManager.GetString("DataDeInicio", resourceCulture);
            }
        }
        
        public static string DataDeNascimento {
            get {
                return ResourceManager.GetString("DataDeNascimento", resourceCulture);
            }
        }
        
        public static string DataDeNascimentoInvalida {
            get {
                return ResourceManager.GetString("DataDeNascimentoInvalida", resourceCulture);
            }
        }
        
        public static string DataDeRegisto {
            get {
                return ResourceManager.GetString("DataDeRegisto", resourceCulture);
            }
        }
        
        public static string DataDeTermino {
            get {
                return ResourceManager.GetString("DataDeTermino", resourceCulture);
            }
        }
        
        public static string DataDeValidade {
            get {
                return ResourceManager.GetString("DataDeValidade", resourceCulture);
            }
        }
        
        public static string DataDeValidadeDoCertificado {
            get {
                return ResourceManager.GetString("DataDeValidadeDoCertificado", resourceCulture);
            }
        }
        
        public static string DataDoPagamento {
            get {
                return ResourceManager.GetString("DataDoPagamento", resourceCulture);
            }
        }
        
        public static string DataLimite {
            get {
                return ResourceManager.GetString("DataLimite", resourceCulture);
            }
        }
        
        public static string DataQueAAuditoriaOcorreu {
            get {
                return ResourceManager.GetString("DataQueAAuditoriaOcorreu", resourceCulture);
            }
        }
        
        public static string DatasIndisponiveis {
            get {
                return ResourceManager.GetString("DatasIndisponiveis", resourceCulture);
            }
        }
        
        public static string De {
            get {
                return ResourceManager.GetString("De", resourceCulture);
            }
        }
        
        public static string DebitoDireto {
            get {
                return ResourceManager.GetString("DebitoDireto", resourceCulture);
            }
        }
        
        public static string DeclaracaoDoConsentimentoDoCertificadoDigitalCovidDaEU {
            get {
                return ResourceManager.GetString("DeclaracaoDoConsentimentoDoCertificadoDigitalCovidDaEU", resourceCulture);
            }
        }
        
        public static string DeclaroQueAsInformacoesPrestadasSaoVerdadeiras {
            get {
                return ResourceManager.GetString("DeclaroQueAsInformacoesPrestadasSaoVerdadeiras", resourceCulture);
            }
        }
        
        public static string DeclaroQueFuiDevidamenteInformadoNoQueDizRespeitoAoTratamentoDosMeusDadosPessoais {
            get {
                return ResourceManager.GetString("DeclaroQueFuiDevidamenteInformadoNoQueDizRespeitoAoTratamentoDosMeusDadosPessoais", resourceCulture);
            }
        }
        
        public static string DeclaroQueLiECompreendi {
            get {
                return ResourceManager.GetString("DeclaroQueLiECompreendi", resourceCulture);
            }
        }
        
        public static string DeclaroTerMaisDoQue16Anos {
            get {
                return ResourceManager.GetString("DeclaroTerMaisDoQue16Anos", resourceCulture);
            }
        }
        
        public static string Definicao {
            get {
                return ResourceManager.GetString("Definicao", resourceCulture);
            }
        }
        
        public static string DefinicoesDePesquisaDeUtentes {
            get {
                return ResourceManager.GetString("DefinicoesDePesquisaDeUtentes", resourceCulture);
            }
        }
        
        public static string DeFormaAPermitirAUtilizacaoDeApenasUmaIdentidadeNosNossosDiferentesCanaisOnline_AgradecemosAConfirmacaoDosSeusDadosDeAcesso {
            get {
                return ResourceManager.GetString("DeFormaAPermitirAUtilizacaoDeApenasUmaIdentidadeNosNossosDiferentesCanaisOnline_AgradecemosAC" +
                        "onfirmacaoDosSeusDadosDeAcesso", resourceCulture);
            }
        }
        
        public static string Descricao {
            get {
                return ResourceManager.GetString("Descricao", resourceCulture);
            }
        }
        
        public static string Desde {
            get {
                return ResourceManager.GetString("Desde", resourceCulture);
            }
        }
        
        public static string Desmarcar {
            get {
                return ResourceManager.GetString("Desmarcar", resourceCulture);
            }
        }
        
        public static string DetalheDaInscricao {
            get {
                return ResourceManager.GetString("DetalheDaInscricao", resourceCulture);
            }
        }
        
        public static string DetalheDoPagamento {
            get {
                return ResourceManager.GetString("DetalheDoPagamento", resourceCulture);
            }
        }
        
        public static string Detalhes {
            get {
                return ResourceManager.GetString("Detalhes", resourceCulture);
            }
        }
        
        public static string DetalhesDaMarcacao {
            get {
                return ResourceManager.GetString("DetalhesDaMarcacao", resourceCulture);
            }
        }
        
        public static string DetalhesDaReserva {
            get {
                return ResourceManager.GetString("DetalhesDaReserva", resourceCulture);
            }
        }
        
        public static string DevidoAosPlanosQueSelecionouAEscolhaDeDataDeNascimentoEstaLimitadaAIdadesEntreOs_0_e_1_Anos {
            get {
                return ResourceManager.GetString("DevidoAosPlanosQueSelecionouAEscolhaDeDataDeNascimentoEstaLimitadaAIdadesEntreOs_0_e_1_Anos", resourceCulture);
            }
        }
        
        public static string DevidoAosPlanosQueSelecionouAEscolhaDeSegmentoEstaLimitada {
            get {
                return ResourceManager.GetString("DevidoAosPlanosQueSelecionouAEscolhaDeSegmentoEstaLimitada", resourceCulture);
            }
        }
        
        public static string DevidoAosPlanosQueSelecionouOPreenchimentoDOIBANEObrigatorio {
            get {
                return ResourceManager.GetString("DevidoAosPlanosQueSelecionouOPreenchimentoDOIBANEObrigatorio", resourceCulture);
            }
        }
        
        public static string Dia {
            get {
                return ResourceManager.GetString("Dia", resourceCulture);
            }
        }
        
        public static string Diaapartirdoqualsecobramultaeimpedeentradanocontrolodeacessos {
            get {
                return ResourceManager.GetString("Diaapartirdoqualsecobramultaeimpedeentradanocontrolodeacessos", resourceCulture);
            }
        }
        
        public static string Dias {
            get {
                return ResourceManager.GetString("Dias", resourceCulture);
            }
        }
        
        public static string Diferidos {
            get {
                return ResourceManager.GetString("Diferidos", resourceCulture);
            }
        }
        
        public static string DiferimentoDosProveitos {
            get {
                return ResourceManager.GetString("DiferimentoDosProveitos", resourceCulture);
            }
        }
        
        public static string DireitoAoEsquecimento {
            get {
                return ResourceManager.GetString("DireitoAoEsquecimento", resourceCulture);
            }
        }
        
        public static string DireitoAPortabilidade {
            get {
                return ResourceManager.GetString("DireitoAPortabilidade", resourceCulture);
            }
        }
        
        public static string Distrito {
            get {
                return ResourceManager.GetString("Distrito", resourceCulture);
            }
        }
        
        public static string DivulgacaoDeDados {
            get {
                return ResourceManager.GetString("DivulgacaoDeDados", resourceCulture);
            }
        }
        
        public static string Documento {
            get {
                return ResourceManager.GetString("Documento", resourceCulture);
            }
        }
        
        public static string DocumentoDeIdentificacao {
            get {
                return ResourceManager.GetString("DocumentoDeIdentificacao", resourceCulture);
            }
        }
        
        public static string Domingo {
            get {
                return ResourceManager.GetString("Domingo", resourceCulture);
            }
        }
        
        public static string DOR_OBJECTIVO {
            get {
                return ResourceManager.GetString("DOR_OBJECTIVO", resourceCulture);
            }
        }
        
        public static string DPO {
            get {
                return ResourceManager.GetString("DPO", resourceCulture);
            }
        }
        
        public static string DuplicacaoDeDados {
            get {
                return ResourceManager.GetString("DuplicacaoDeDados", resourceCulture);
            }
        }
        
        public static string Duracao {
            get {
                return ResourceManager.GetString("Duracao", resourceCulture);
            }
        }
        
        public static string DuranteOUltimoMesSentiuDoresNoPeitoSemEstarAPraticarAtividadeFisica {
            get {
                return ResourceManager.GetString("DuranteOUltimoMesSentiuDoresNoPeitoSemEstarAPraticarAtividadeFisica", resourceCulture);
            }
        }
        
        public static string E {
            get {
                return ResourceManager.GetString("E", resourceCulture);
            }
        }
        
        public static string Editar {
            get {
                return ResourceManager.GetString("Editar", resourceCulture);
            }
        }
        
        public static string EditarColaborador {
            get {
                return ResourceManager.GetString("EditarColaborador", resourceCulture);
            }
        }
        
        public static string EditarConfiguracaoDeAnonimizacaoAutomatica {
            get {
                return ResourceManager.GetString("EditarConfiguracaoDeAnonimizacaoAutomatica", resourceCulture);
            }
        }
        
        public static string EditarConfiguracaoDeMailDeAvisoDeAnonimizacao {
            get {
                return ResourceManager.GetString("EditarConfiguracaoDeMailDeAvisoDeAnonimizacao", resourceCulture);
            }
        }
        
        public static string EditarDadosPessoais {
            get {
                return ResourceManager.GetString("EditarDadosPessoais", resourceCulture);
            }
        }
        
        public static string EditareMail {
            get {
                return ResourceManager.GetString("EditareMail", resourceCulture);
            }
        }
        
        public static string EditarRendas {
            get {
                return ResourceManager.GetString("EditarRendas", resourceCulture);
            }
        }
        
        public static string EditarTerceiro {
            get {
                return ResourceManager.GetString("EditarTerceiro", resourceCulture);
            }
        }
        
        public static string EfectuarPagamento {
            get {
                return ResourceManager.GetString("EfectuarPagamento", resourceCulture);
            }
        }
        
        public static string Efetuado {
            get {
                return ResourceManager.GetString("Efetuado", resourceCulture);
            }
        }
        
        public static string EfetuarAReservaDoRecinto {
            get {
                return ResourceManager.GetString("EfetuarAReservaDoRecinto", resourceCulture);
            }
        }
        
        public static string EfetuaRetencaoNaFonte {
            get {
                return ResourceManager.GetString("EfetuaRetencaoNaFonte", resourceCulture);
            }
        }
        
        public static string Email {
            get {
                return ResourceManager.GetString("Email", resourceCulture);
            }
        }
        
        public static string EmailAlteradoComSucesso {
            get {
                return ResourceManager.GetString("EmailAlteradoComSucesso", resourceCulture);
            }
        }
        
        public static string eMailDeAprovacao {
            get {
                return ResourceManager.GetString("eMailDeAprovacao", resourceCulture);
            }
        }
        
        public static string eMailDeReprovacao {
            get {
                return ResourceManager.GetString("eMailDeReprovacao", resourceCulture);
            }
        }
        
        public static string EmailInvalido {
            get {
                return ResourceManager.GetString("EmailInvalido", resourceCulture);
            }
        }
        
        public static string EmailJaSeEncontraRegistado {
            get {
                return ResourceManager.GetString("EmailJaSeEncontraRegistado", resourceCulture);
            }
        }
        
        public static string Emails {
            get {
                return ResourceManager.GetString("Emails", resourceCulture);
            }
        }
        
        public static string EmailTemDeSerAlterado {
            get {
                return ResourceManager.GetString("EmailTemDeSerAlterado", resourceCulture);
            }
        }
        
        public static string EmiteFatura_Recibo {
            get {
                return ResourceManager.GetString("EmiteFatura_Recibo", resourceCulture);
            }
        }
        
        public static string EmitidoEm {
            get {
                return ResourceManager.GetString("EmitidoEm", resourceCulture);
            }
        }
        
        public static string Emitir {
            get {
                return ResourceManager.GetString("Emitir", resourceCulture);
            }
        }
        
        public static string EmitirAFaturaEmNomeDeConsumidorFinal {
            get {
                return ResourceManager.GetString("EmitirAFaturaEmNomeDeConsumidorFinal", resourceCulture);
            }
        }
        
        public static string EmitirEEnviarFicheirosSAF_TPT {
            get {
                return ResourceManager.GetString("EmitirEEnviarFicheirosSAF_TPT", resourceCulture);
            }
        }
        
        public static string EmitirFatura {
            get {
                return ResourceManager.GetString("EmitirFatura", resourceCulture);
            }
        }
        
        public static string EmitirFaturacao {
            get {
                return ResourceManager.GetString("EmitirFaturacao", resourceCulture);
            }
        }
        
        public static string Empresa {
            get {
                return ResourceManager.GetString("Empresa", resourceCulture);
            }
        }
        
        public static string EmpresasDoConcelho {
            get {
                return ResourceManager.GetString("EmpresasDoConcelho", resourceCulture);
            }
        }
        
        public static string Entidade {
            get {
                return ResourceManager.GetString("Entidade", resourceCulture);
            }
        }
        
        public static string Entrada {
            get {
                return ResourceManager.GetString("Entrada", resourceCulture);
            }
        }
        
        public static string EntradaParaODia {
            get {
                return ResourceManager.GetString("EntradaParaODia", resourceCulture);
            }
        }
        
        public static string Entrar {
            get {
                return ResourceManager.GetString("Entrar", resourceCulture);
            }
        }
        
        public static string EntrarUtilizando {
            get {
                return ResourceManager.GetString("EntrarUtilizando", resourceCulture);
            }
        }
        
        public static string Entre_E_AulasPorSemana {
            get {
                return ResourceManager.GetString("Entre_E_AulasPorSemana", resourceCulture);
            }
        }
        
        public static string EnviadoPor {
            get {
                return ResourceManager.GetString("EnviadoPor", resourceCulture);
            }
        }
        
        public static string EnviarParaOMeueMail {
            get {
                return ResourceManager.GetString("EnviarParaOMeueMail", resourceCulture);
            }
        }
        
        public static string EnviarPedidoDePagamento {
            get {
                return ResourceManager.GetString("EnviarPedidoDePagamento", resourceCulture);
            }
        }
        
        public static string EnvioDeComunicacoes {
            get {
                return ResourceManager.GetString("EnvioDeComunicacoes", resourceCulture);
            }
        }
        
        public static string Epoca {
            get {
                return ResourceManager.GetString("Epoca", resourceCulture);
            }
        }
    }
}
