namespace ESPORT.Resources {
    public partial class External {
        
        /// <summary>
        ///   Looks up a localized string similar to Ocorreu um erro ao validar o certificado..
        /// </summary>
        public static string OcorreuUmErroAoValidarOCertificado {
            get {
                return ResourceManager.GetString("OcorreuUmErroAoValidarOCertificado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ocorreu um erro na integração de faturação..
        /// </summary>
        public static string OcorreuUmErroNaIntegracaoDeFaturacao {
            get {
                return ResourceManager.GetString("OcorreuUmErroNaIntegracaoDeFaturacao", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ocorreu um erro não especificado..
        /// </summary>
        public static string OcorreuUmErroNaoEspecificado {
            get {
                return ResourceManager.GetString("OcorreuUmErroNaoEspecificado", resourceCulture);
            }
        }

        /// <summary>
        ///   Looks up a localized string similar to Ocorreu um problema com os seus dados..
        /// </summary>
        public static string OcorreuUmProblemaComOsSeusDados {
            get {
                return ResourceManager.GetString("OcorreuUmProblemaComOsSeusDados", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O dispositivo não foi encontrado: ID_.
        /// </summary>
        public static string ODispositivoNaoFoiEncontradoID_ {
            get {
                return ResourceManager.GetString("ODispositivoNaoFoiEncontradoID_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O e-mail de confirmação não coincide com o e-mail indicado..
        /// </summary>
        public static string OEmailDeConfirmacaoNaoCoincideComOEmailIndicado {
            get {
                return ResourceManager.GetString("OEmailDeConfirmacaoNaoCoincideComOEmailIndicado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O email do indivíduo com o nif indicado já foi alterado. Faça login ou recupere a senha de acesso..
        /// </summary>
        public static string OEmailDoIndividuoComONIFIndicadoJaFoiAlteradoFacaLoginOuRecupereASenhaDeAcesso {
            get {
                return ResourceManager.GetString("OEmailDoIndividuoComONIFIndicadoJaFoiAlteradoFacaLoginOuRecupereASenhaDeAcesso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O Email e UserName foram alterados para: \&quot;{0}\&quot;.
        /// </summary>
        public static string OEmailEUserNameForamAlteradosPara_0_ {
            get {
                return ResourceManager.GetString("OEmailEUserNameForamAlteradosPara_0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O e-mail indicado já se encontra registado. Faça login ou recupere a palavra passe para prosseguir..
        /// </summary>
        public static string OEmailIndicadoJaSeEncontraRegistadoFacaLoginOuRecupereAPalavraPasseParaProsseguir {
            get {
                return ResourceManager.GetString("OEmailIndicadoJaSeEncontraRegistadoFacaLoginOuRecupereAPalavraPasseParaProsseguir", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O e-mail inserido é inválido..
        /// </summary>
        public static string OEmailInseridoEInvalido {
            get {
                return ResourceManager.GetString("OEmailInseridoEInvalido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O e-mail inserido é inválido. Volte a inserir o endereço de e-mail correto..
        /// </summary>
        public static string OEmailInseridoEInvalidoVolteAInserirOEnderecoDeEmailCorreto {
            get {
                return ResourceManager.GetString("OEmailInseridoEInvalidoVolteAInserirOEnderecoDeEmailCorreto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O envio deste email está desactivado! Por favor contacte um administrador..
        /// </summary>
        public static string OEnvioDesteEmailEstaDesactivado_PorFavor_ContacteUmAdministrador {
            get {
                return ResourceManager.GetString("OEnvioDesteEmailEstaDesactivado_PorFavor_ContacteUmAdministrador", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O estado do utilizador não permite o envio do código de verificação: {0}.
        /// </summary>
        public static string OEstadoDoUtilizadorNaoPermiteEnvioDeCodigoDeVerificacao_0_ {
            get {
                return ResourceManager.GetString("OEstadoDoUtilizadorNaoPermiteEnvioDeCodigoDeVerificacao_0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O ficheiro inserido não é válido..
        /// </summary>
        public static string OFicheiroInseridoNaoEValido {
            get {
                return ResourceManager.GetString("OFicheiroInseridoNaoEValido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O IBAN indicado não é válido..
        /// </summary>
        public static string OIBANIndicadoNaoEValido {
            get {
                return ResourceManager.GetString("OIBANIndicadoNaoEValido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O indivíduo com o NIF indicado não foi encontrado..
        /// </summary>
        public static string OIndividuoComONIFIndicadoNaoFoiEncontrado {
            get {
                return ResourceManager.GetString("OIndividuoComONIFIndicadoNaoFoiEncontrado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O link é inválido. Solicite o envio de um novo e-mail com o link de acesso..
        /// </summary>
        public static string OLinkEInvalidoSoliciteOEnvioDeUmNovoEmailComOLinkDeAcesso {
            get {
                return ResourceManager.GetString("OLinkEInvalidoSoliciteOEnvioDeUmNovoEmailComOLinkDeAcesso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O link expirou. Solicite o envio de um novo e-mail com o link de acesso..
        /// </summary>
        public static string OLinkExpirouSoliciteOEnvioDeUmNovoEmailComOLinkDeAcesso {
            get {
                return ResourceManager.GetString("OLinkExpirouSoliciteOEnvioDeUmNovoEmailComOLinkDeAcesso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O Meio de pagamento escolhido tem algumas nuances e depende de processos manuais que podem causar as seguintes inconveniências..
        /// </summary>
        public static string OMeioDePagamentoEscolhidoTemAlgumasNuancesEDependeDeProcessosManuaisQuePodemCausarAsSeguintesIncoveniencias {
            get {
                return ResourceManager.GetString("OMeioDePagamentoEscolhidoTemAlgumasNuancesEDependeDeProcessosManuaisQuePodemCausarAsSeguint" +
                        "esIncoveniencias", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O Meu Cartão.
        /// </summary>
        public static string OMeuCartao {
            get {
                return ResourceManager.GetString("OMeuCartao", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O Meu Horário.
        /// </summary>
        public static string OMeuHorario {
            get {
                return ResourceManager.GetString("OMeuHorario", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O Meu Perfil.
        /// </summary>
        public static string OMeuPerfil {
            get {
                return ResourceManager.GetString("OMeuPerfil", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O nif indicado já se encontra registado no sistema. Por favor tente introduzir o seu IBAN, caso não consiga entre em contacto com os serviços administrativos para mais informações..
        /// </summary>
        public static string ONifIndicadoJaSeEncontraRegistado {
            get {
                return ResourceManager.GetString("ONifIndicadoJaSeEncontraRegistado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O nome do utente não corresponde ao nome no certificado..
        /// </summary>
        public static string ONomeDoUtenteNaoCorrespondeAoNomeNoCertificado {
            get {
                return ResourceManager.GetString("ONomeDoUtenteNaoCorrespondeAoNomeNoCertificado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Opção Escolhida.
        /// </summary>
        public static string OpcaoEscolhida {
            get {
                return ResourceManager.GetString("OpcaoEscolhida", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Opções.
        /// </summary>
        public static string Opcoes {
            get {
                return ResourceManager.GetString("Opcoes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operacao.
        /// </summary>
        public static string Operacao {
            get {
                return ResourceManager.GetString("Operacao", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operação concluida com sucesso!.
        /// </summary>
        public static string OperacaoConcluidaComSucesso {
            get {
                return ResourceManager.GetString("OperacaoConcluidaComSucesso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operações a consultar.
        /// </summary>
        public static string OperacoesAConsultar {
            get {
                return ResourceManager.GetString("OperacoesAConsultar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operador.
        /// </summary>
        public static string Operador {
            get {
                return ResourceManager.GetString("Operador", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Operadores.
        /// </summary>
        public static string Operadores {
            get {
                return ResourceManager.GetString("Operadores", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O período a cobrar para a inscrição de \ Em \ não corresponde ao período de cobrança indicado no documento..
        /// </summary>
        public static string OPeriodoACobrarParaAInscricaoDe_NOME_Em_TAXA_NaoCorrespondeAoPeriodoDeCobrancaIndicadoNoDocumento {
            get {
                return ResourceManager.GetString("OPeriodoACobrarParaAInscricaoDe_NOME_Em_TAXA_NaoCorrespondeAoPeriodoDeCobrancaIndicadoNoD" +
                        "ocumento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O plano está lotado.
        /// </summary>
        public static string OPlanoEstaLotado {
            get {
                return ResourceManager.GetString("OPlanoEstaLotado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O plano está lotado. Ao prosseguir estará a inscrever o familiar na lista de espera..
        /// </summary>
        public static string OPlanoEstaLotadoAoProsseguirEstaraAInascreverOFamiliarNaListaDeEspera {
            get {
                return ResourceManager.GetString("OPlanoEstaLotadoAoProsseguirEstaraAInascreverOFamiliarNaListaDeEspera", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O plano selecionado não está disponivel para inscrição..
        /// </summary>
        public static string OPlanoSelecionadoNaoEstaDisponivelParaInscricao {
            get {
                return ResourceManager.GetString("OPlanoSelecionadoNaoEstaDisponivelParaInscricao", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O plano selecionado não está disponivel para inscrição devido ao seu segmento..
        /// </summary>
        public static string OPlanoSelecionadoNaoEstaDisponivelParaInscricaoDevidoAoSeuSegmento {
            get {
                return ResourceManager.GetString("OPlanoSelecionadoNaoEstaDisponivelParaInscricaoDevidoAoSeuSegmento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O plano selecionado não está disponivel para inscrição devido à sua idade..
        /// </summary>
        public static string OPlanoSelecionadoNaoEstaDisponivelParaInscricaoDevidoASuaIdade {
            get {
                return ResourceManager.GetString("OPlanoSelecionadoNaoEstaDisponivelParaInscricaoDevidoASuaIdade", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O plano selecionado não está disponivel para novos utentes..
        /// </summary>
        public static string OPlanoSelecionadoNaoEstaDisponivelParaNovosUtentes {
            get {
                return ResourceManager.GetString("OPlanoSelecionadoNaoEstaDisponivelParaNovosUtentes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O plano selecionado não está disponivel para o familiar que escolheu..
        /// </summary>
        public static string OPlanoSelecionadoNaoEstaDisponivelParaOFamiliarQueEscolheu {
            get {
                return ResourceManager.GetString("OPlanoSelecionadoNaoEstaDisponivelParaOFamiliarQueEscolheu", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O plano selecionado não está disponivel para o familiar que escolheu devido à idade..
        /// </summary>
        public static string OPlanoSelecionadoNaoEstaDisponivelParaOFamiliarQueEscolheuDevidoAIdade {
            get {
                return ResourceManager.GetString("OPlanoSelecionadoNaoEstaDisponivelParaOFamiliarQueEscolheuDevidoAIdade", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O plano selecionado não está disponivel para o familiar que escolheu devido ao segmento..
        /// </summary>
        public static string OPlanoSelecionadoNaoEstaDisponivelParaOFamiliarQueEscolheuDevidoAoSegmento {
            get {
                return ResourceManager.GetString("OPlanoSelecionadoNaoEstaDisponivelParaOFamiliarQueEscolheuDevidoAoSegmento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O plano selecionado não tem horários disponiveis para inscrição devido à sua idade..
        /// </summary>
        public static string OPlanoSelecionadoNaoTemHorariosDisponiveisParaInscricaoDevidoASuaIdade {
            get {
                return ResourceManager.GetString("OPlanoSelecionadoNaoTemHorariosDisponiveisParaInscricaoDevidoASuaIdade", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O plano selecionado não tem horários disponiveis para o familiar que escolheu devido à idade..
        /// </summary>
        public static string OPlanoSelecionadoNaoTemHorariosDisponiveisParaOFamiliarQueEscolheuDevidoAIdade {
            get {
                return ResourceManager.GetString("OPlanoSelecionadoNaoTemHorariosDisponiveisParaOFamiliarQueEscolheuDevidoAIdade", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O preenchimento do campo de email abaixo é obrigatório..
        /// </summary>
        public static string OPreenchimentoDoCampoDeEmailAbaixoEObrigatorio {
            get {
                return ResourceManager.GetString("OPreenchimentoDoCampoDeEmailAbaixoEObrigatorio", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O processo que estava a decorrer na AMA não terminou com sucesso..
        /// </summary>
        public static string OProcessoQueEstavaADecorrerNaAMANaoTerminouComSucesso {
            get {
                return ResourceManager.GetString("OProcessoQueEstavaADecorrerNaAMANaoTerminouComSucesso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O proximo débito em conta  será efetuado no dia \.
        /// </summary>
        public static string OProximoDebitoEmConta__SeraEfetuadoNoDia_ {
            get {
                return ResourceManager.GetString("OProximoDebitoEmConta__SeraEfetuadoNoDia_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Orçamento.
        /// </summary>
        public static string Orcamento {
            get {
                return ResourceManager.GetString("Orcamento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ordem.
        /// </summary>
        public static string Ordem {
            get {
                return ResourceManager.GetString("Ordem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O Recinto está lotado para este horário!.
        /// </summary>
        public static string ORecintoEstaLotadoParaEsteHorario {
            get {
                return ResourceManager.GetString("ORecintoEstaLotadoParaEsteHorario", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to OS.
        /// </summary>
        public static string Os {
            get {
                return ResourceManager.GetString("Os", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Os campos de consulta de dados pessoais serão alterados:.
        /// </summary>
        public static string OsCamposDeConsultaDeDadosPessoaisSeraoAlterados {
            get {
                return ResourceManager.GetString("OsCamposDeConsultaDeDadosPessoaisSeraoAlterados", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Os dados do link são inválidos. Solicite o envio de um novo e-mail com o link de acesso..
        /// </summary>
        public static string OsDadosDoLinkSaoInvalidosSoliciteOEnvioDeUmNovoEmailComOLinkDeAcesso {
            get {
                return ResourceManager.GetString("OsDadosDoLinkSaoInvalidosSoliciteOEnvioDeUmNovoEmailComOLinkDeAcesso", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Os dados do utente serão removidos. O utente não poderá aceder novamente à plataforma..
        /// </summary>
        public static string OsDadosDoUtenteSeraoRemovidosOUtenteNaoPoderaAcederNovamenteAPlataforma {
            get {
                return ResourceManager.GetString("OsDadosDoUtenteSeraoRemovidosOUtenteNaoPoderaAcederNovamenteAPlataforma", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O seu cancelamento foi aceite.
        /// </summary>
        public static string OSeuCancelamentoFoiAceite {
            get {
                return ResourceManager.GetString("OSeuCancelamentoFoiAceite", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O seu carrinho de compras contém itens que não podem ser comprados em nome do consumidor final..
        /// </summary>
        public static string OSeuCarrinhoDeComprasContemItensQueNaoPodemSerCompradosEmNomeDoConsumidorFinal {
            get {
                return ResourceManager.GetString("OSeuCarrinhoDeComprasContemItensQueNaoPodemSerCompradosEmNomeDoConsumidorFinal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O seu carrinho de compras expira em: {0}.
        /// </summary>
        public static string OSeuCarrinhoDeComprasExpiraEm_0_ {
            get {
                return ResourceManager.GetString("OSeuCarrinhoDeComprasExpiraEm_0_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O seu código de segurança é: \.
        /// </summary>
        public static string OSeuCodigoDeSegurancaE_ {
            get {
                return ResourceManager.GetString("OSeuCodigoDeSegurancaE_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O seu medico alguma vez lhe disse que tinha complicações cardiovasculares reconmendando lhe a pratica de exercício sob orientação médica.
        /// </summary>
        public static string OSeuMedicoAlgumaVezLheDisseQueTinhaComplicaoesCardiovascularesReconmendandoLheAPraticaDeExercicioSobOrientacaoMedica {
            get {
                return ResourceManager.GetString("OSeuMedicoAlgumaVezLheDisseQueTinhaComplicaoesCardiovascularesReconmendandoLheAPraticaDeEx" +
                        "ercicioSobOrientacaoMedica", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O seu número de telefone foi adicionado.
        /// </summary>
        public static string OSeuNumeroDeTelefoneFoiAdicionado {
            get {
                return ResourceManager.GetString("OSeuNumeroDeTelefoneFoiAdicionado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O seu número de telefone foi removido.
        /// </summary>
        public static string OSeuNumeroDeTelefoneFoiRemovido {
            get {
                return ResourceManager.GetString("OSeuNumeroDeTelefoneFoiRemovido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O seu Plano.
        /// </summary>
        public static string OSeuPlano {
            get {
                return ResourceManager.GetString("OSeuPlano", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Os meus dados pessoais.
        /// </summary>
        public static string OsMeusDadosPessoais {
            get {
                return ResourceManager.GetString("OsMeusDadosPessoais", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Os meus indicadores.
        /// </summary>
        public static string OsMeusIndicadores {
            get {
                return ResourceManager.GetString("OsMeusIndicadores", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Os seguintes campos deverão ser preenchidos ou devem conter valores por omissão..
        /// </summary>
        public static string OsSeguintesCamposDeveraoSerPreenchidosOuDevemConterValoresPorOmissao {
            get {
                return ResourceManager.GetString("OsSeguintesCamposDeveraoSerPreenchidosOuDevemConterValoresPorOmissao", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Os seus dados pessoais.
        /// </summary>
        public static string OsSeusDadosPessoais {
            get {
                return ResourceManager.GetString("OsSeusDadosPessoais", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O tamanho máximo aceite é de {0}.
        /// </summary>
        public static string OTamanhoMaximoAceiteEDe {
            get {
                return ResourceManager.GetString("OTamanhoMaximoAceiteEDe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O teu carrinho de compras contém itens que não podem ser comprados em nome do consumidor final..
        /// </summary>
        public static string OTeuCarrinhoDeComprasContemItensQueNaoPodemSerCompradosEmNomeDoConsumidorFinal {
            get {
                return ResourceManager.GetString("OTeuCarrinhoDeComprasContemItensQueNaoPodemSerCompradosEmNomeDoConsumidorFinal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ou.
        /// </summary>
        public static string Ou {
            get {
                return ResourceManager.GetString("Ou", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Ou selecione outro.
        /// </summary>
        public static string OuSelecioneOutro {
            get {
                return ResourceManager.GetString("OuSelecioneOutro", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Outras Atividades.
        /// </summary>
        public static string OutrasAtividades {
            get {
                return ResourceManager.GetString("OutrasAtividades", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Outras Empresas.
        /// </summary>
        public static string OutrasEmpresas {
            get {
                return ResourceManager.GetString("OutrasEmpresas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Outras opções.
        /// </summary>
        public static string OutrasOpcoes {
            get {
                return ResourceManager.GetString("OutrasOpcoes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Outras opções de compra.
        /// </summary>
        public static string OutrasOpcoesDeCompra {
            get {
                return ResourceManager.GetString("OutrasOpcoesDeCompra", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Outros.
        /// </summary>
        public static string Outros {
            get {
                return ResourceManager.GetString("Outros", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Outros Bilhetes.
        /// </summary>
        public static string OutrosBilhetes {
            get {
                return ResourceManager.GetString("OutrosBilhetes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O valor inserido não é válido..
        /// </summary>
        public static string OValorInseridoNaoEValido {
            get {
                return ResourceManager.GetString("OValorInseridoNaoEValido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O voucher indicado está expirado..
        /// </summary>
        public static string OVoucherIndicadoEstaExpirado {
            get {
                return ResourceManager.GetString("OVoucherIndicadoEstaExpirado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to O voucher indicado não é válido no portal Web..
        /// </summary>
        public static string OVoucherIndicadoNaoEValidoNoPortal {
            get {
                return ResourceManager.GetString("OVoucherIndicadoNaoEValidoNoPortal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Apenas {0}%.
        /// </summary>
        public static string PagamApenas_perc_ {
            get {
                return ResourceManager.GetString("PagamApenas_perc_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pagamento.
        /// </summary>
        public static string Pagamento {
            get {
                return ResourceManager.GetString("Pagamento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pagamento em falta.
        /// </summary>
        public static string PagamentoEmFalta {
            get {
                return ResourceManager.GetString("PagamentoEmFalta", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pagamento MB Way.
        /// </summary>
        public static string PagamentoMBWay {
            get {
                return ResourceManager.GetString("PagamentoMBWay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pagamento No Terminal.
        /// </summary>
        public static string PagamentoNoTerminal {
            get {
                return ResourceManager.GetString("PagamentoNoTerminal", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pagamento Pendente.
        /// </summary>
        public static string PagamentoPendente {
            get {
                return ResourceManager.GetString("PagamentoPendente", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pagamento por cartão de crédito.
        /// </summary>
        public static string PagamentoPorCartaoDeCredito {
            get {
                return ResourceManager.GetString("PagamentoPorCartaoDeCredito", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pagamento por MB WAY.
        /// </summary>
        public static string PagamentoPorMBWay {
            get {
                return ResourceManager.GetString("PagamentoPorMBWay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pagamento por multibanco.
        /// </summary>
        public static string PagamentoPorMultibanco {
            get {
                return ResourceManager.GetString("PagamentoPorMultibanco", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pagamentos Recorrentes.
        /// </summary>
        public static string PagamentosRecorrentes {
            get {
                return ResourceManager.GetString("PagamentosRecorrentes", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pagar.
        /// </summary>
        public static string Pagar {
            get {
                return ResourceManager.GetString("Pagar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pagar as dividas atuais.
        /// </summary>
        public static string PagarAsDividasAtuais {
            get {
                return ResourceManager.GetString("PagarAsDividasAtuais", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pagar à hora ao final de \.
        /// </summary>
        public static string PagarAtaAoFinalDe {
            get {
                return ResourceManager.GetString("PagarAtaAoFinalDe", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pagar até.
        /// </summary>
        public static string PagarAte {
            get {
                return ResourceManager.GetString("PagarAte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pagar com cartão de crédito.
        /// </summary>
        public static string PagarComCartaoDeCredito {
            get {
                return ResourceManager.GetString("PagarComCartaoDeCredito", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pagar com Débito Direto.
        /// </summary>
        public static string PagarComDebitoDireto {
            get {
                return ResourceManager.GetString("PagarComDebitoDireto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pagar com MB WAY.
        /// </summary>
        public static string PagarComMBWay {
            get {
                return ResourceManager.GetString("PagarComMBWay", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Página Anterior.
        /// </summary>
        public static string PaginaAnterior {
            get {
                return ResourceManager.GetString("PaginaAnterior", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Página de entrada.
        /// </summary>
        public static string PaginaDeEntrada {
            get {
                return ResourceManager.GetString("PaginaDeEntrada", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Página solicitada não encontrada.
        /// </summary>
        public static string PaginaSolicitadaNaoEncontrada {
            get {
                return ResourceManager.GetString("PaginaSolicitadaNaoEncontrada", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pago.
        /// </summary>
        public static string Pago {
            get {
                return ResourceManager.GetString("Pago", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pago até.
        /// </summary>
        public static string PagoAte {
            get {
                return ResourceManager.GetString("PagoAte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pago Por.
        /// </summary>
        public static string PagoPor {
            get {
                return ResourceManager.GetString("PagoPor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pague com.
        /// </summary>
        public static string PagueCom {
            get {
                return ResourceManager.GetString("PagueCom", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pague com o seu Cartão..
        /// </summary>
        public static string PagueComOSeuCartao {
            get {
                return ResourceManager.GetString("PagueComOSeuCartao", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to País.
        /// </summary>
        public static string Pais {
            get {
                return ResourceManager.GetString("Pais", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Para a Area.
        /// </summary>
        public static string ParaAArea {
            get {
                return ResourceManager.GetString("ParaAArea", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Para a Atividade.
        /// </summary>
        public static string ParaAAtividade {
            get {
                return ResourceManager.GetString("ParaAAtividade", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Para consumir o voucher deverá efetuar o pagamento do mesmo.
        /// </summary>
        public static string ParaConsumirOVoucherDeveEfetuarOPagamentoDoMesmo {
            get {
                return ResourceManager.GetString("ParaConsumirOVoucherDeveEfetuarOPagamentoDoMesmo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Para efetuar o serviço.
        /// </summary>
        public static string ParaEfetuarOServico {
            get {
                return ResourceManager.GetString("ParaEfetuarOServico", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Para limpar o carrinho de compras e voltar ao inicio clique.
        /// </summary>
        public static string ParaLimparOCarrinhoDeComprasEVoltarAoInicioClique {
            get {
                return ResourceManager.GetString("ParaLimparOCarrinhoDeComprasEVoltarAoInicioClique", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Para mais informações envie-nos um mail para.
        /// </summary>
        public static string ParaMaisInformacoesEnvieNosUmMailPara {
            get {
                return ResourceManager.GetString("ParaMaisInformacoesEnvieNosUmMailPara", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Para mais informações, por favor dirija-se ao balcão..
        /// </summary>
        public static string ParaMaisInformacoesPorFavorDirijaSeAoBalcao {
            get {
                return ResourceManager.GetString("ParaMaisInformacoesPorFavorDirijaSeAoBalcao", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parametrizar Honorários.
        /// </summary>
        public static string ParametrizarHonorarios {
            get {
                return ResourceManager.GetString("ParametrizarHonorarios", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parametrizar Terceiros.
        /// </summary>
        public static string ParametrizarTerceiros {
            get {
                return ResourceManager.GetString("ParametrizarTerceiros", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parâmetro Inválido - \{0}\: \{1}\.
        /// </summary>
        public static string ParametroInvalido_0_1_ {
            get {
                return ResourceManager.GetString("ParametroInvalido_0_1_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Parâmetros em falta: {0}.
        /// </summary>
        public static string ParametrosEmFalta_ {
            get {
                return ResourceManager.GetString("ParametrosEmFalta_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Para o dia.
        /// </summary>
        public static string ParaODia {
            get {
                return ResourceManager.GetString("ParaODia", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Para poder pagar por MB WAY tem de indicar o Nº de telemovel..
        /// </summary>
        public static string ParaPoderPagarPorMBWayTemDeIndicarONDeTelemovel {
            get {
                return ResourceManager.GetString("ParaPoderPagarPorMBWayTemDeIndicarONDeTelemovel", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Para poder pagar por MB WAY tem de indicar um Nº de telemovel válido..
        /// </summary>
        public static string ParaPoderPagarPorMBWayTemDeIndicarUmNDeTelemovelValido {
            get {
                return ResourceManager.GetString("ParaPoderPagarPorMBWayTemDeIndicarUmNDeTelemovelValido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Para redefinir a sua password, por favor, utilize o link que lhe foi enviado por email..
        /// </summary>
        public static string ParaRedefinirASuaPasswordPorFavor {
            get {
                return ResourceManager.GetString("ParaRedefinirASuaPasswordPorFavor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Para regularizar a situação clique em.
        /// </summary>
        public static string ParaRegularizarASituacaoCliqueEm {
            get {
                return ResourceManager.GetString("ParaRegularizarASituacaoCliqueEm", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Para se autenticar com Cartão de Cidadão ou Chave Móvel Digital necessita de se registar na plataforma indicando o seu NIF..
        /// </summary>
        public static string ParaSeAutenticarComCartaoDeCidadaoOuChaveMovelDigitalNecessitaDeSeRegistarNaPlataformaIndicandoOSeuNIF {
            get {
                return ResourceManager.GetString("ParaSeAutenticarComCartaoDeCidadaoOuChaveMovelDigitalNecessitaDeSeRegistarNaPlataformaIndi" +
                        "candoOSeuNIF", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Para uma mais rápida identificação e preenchimento, use o seu Cartão de Cidadão..
        /// </summary>
        public static string ParaUmaMaisRapidaIdentificacaoEPreenchimentoUseOSeuCartaoDeCidadao {
            get {
                return ResourceManager.GetString("ParaUmaMaisRapidaIdentificacaoEPreenchimentoUseOSeuCartaoDeCidadao", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to PAR\Q Consents.
        /// </summary>
        public static string PARQConsents {
            get {
                return ResourceManager.GetString("PARQConsents", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Passaporte.
        /// </summary>
        public static string Passaporte {
            get {
                return ResourceManager.GetString("Passaporte", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password.
        /// </summary>
        public static string Password {
            get {
                return ResourceManager.GetString("Password", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Password should be at least {0} characters long..
        /// </summary>
        public static string PasswordShouldBeAtLeast_0_Characters {
            get {
                return ResourceManager.GetString("PasswordShouldBeAtLeast_0_Characters", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Payment at {0} days.
        /// </summary>
        public static string Payment_at_0_days {
            get {
                return ResourceManager.GetString("Payment_at_0_days", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pedido de anulação de dados.
        /// </summary>
        public static string PedidoDeAnulacaoDeDados {
            get {
                return ResourceManager.GetString("PedidoDeAnulacaoDeDados", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pedido de anulação e portabilidade de dados.
        /// </summary>
        public static string PedidoDeAnulacaoEPortabilidadeDeDados {
            get {
                return ResourceManager.GetString("PedidoDeAnulacaoEPortabilidadeDeDados", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pelo menos um dos paramatros fornecidos não é válido..
        /// </summary>
        public static string PeloMenosUmDosParamatrosFornecidosNaoEValido {
            get {
                return ResourceManager.GetString("PeloMenosUmDosParamatrosFornecidosNaoEValido", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pelo Preço.
        /// </summary>
        public static string PeloPreco {
            get {
                return ResourceManager.GetString("PeloPreco", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pendente.
        /// </summary>
        public static string Pendente {
            get {
                return ResourceManager.GetString("Pendente", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Percentagem.
        /// </summary>
        public static string Percentagem {
            get {
                return ResourceManager.GetString("Percentagem", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Periodicidade de Pagamento.
        /// </summary>
        public static string PeriodicidadeDePagamento {
            get {
                return ResourceManager.GetString("PeriodicidadeDePagamento", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Periodo.
        /// </summary>
        public static string Periodo {
            get {
                return ResourceManager.GetString("Periodo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Período a consultar.
        /// </summary>
        public static string PeriodoAConsultar {
            get {
                return ResourceManager.GetString("PeriodoAConsultar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Período em aprovação.
        /// </summary>
        public static string PeriodoEmAprovacao {
            get {
                return ResourceManager.GetString("PeriodoEmAprovacao", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Planos de Pagamentos.
        /// </summary>
        public static string PlanoPagamentos {
            get {
                return ResourceManager.GetString("PlanoPagamentos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Planos.
        /// </summary>
        public static string Planos {
            get {
                return ResourceManager.GetString("Planos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Please use characters from at least three of these groups: lowercase, uppercase, digits and special symbols.
        /// </summary>
        public static string PleaseUseCharactersFromAtLeastThreeOfTheseGroupsLowercaseUppercaseDigitsAndSpecialSymbols {
            get {
                return ResourceManager.GetString("PleaseUseCharactersFromAtLeastThreeOfTheseGroupsLowercaseUppercaseDigitsAndSpecialSymbols" +
                        "", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pode adicionar novo membro.
        /// </summary>
        public static string PodeAdicionarNovoMembro {
            get {
                return ResourceManager.GetString("PodeAdicionarNovoMembro", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pode consultar dados de utilizadores.
        /// </summary>
        public static string PodeConsultarDadosDeUtilizadores {
            get {
                return ResourceManager.GetString("PodeConsultarDadosDeUtilizadores", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pode mudar para os seguintes Planos.
        /// </summary>
        public static string PodeMudarParaOsSeguintesPlanos {
            get {
                return ResourceManager.GetString("PodeMudarParaOsSeguintesPlanos", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pode também indicar os dados .
        /// </summary>
        public static string PodeTambemIndicarOsDados {
            get {
                return ResourceManager.GetString("PodeTambemIndicarOsDados", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pode voltar a aderir a um novo plano assim que pretender..
        /// </summary>
        public static string PodeVoltarAAderirAUmNovoPlanoAssimQuePretender {
            get {
                return ResourceManager.GetString("PodeVoltarAAderirAUmNovoPlanoAssimQuePretender", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Política de privacidade.
        /// </summary>
        public static string PoliticaDePrivacidade {
            get {
                return ResourceManager.GetString("PoliticaDePrivacidade", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Política de Privacidade e Segurança.
        /// </summary>
        public static string PoliticaDePrivacidadeESeguranca {
            get {
                return ResourceManager.GetString("PoliticaDePrivacidadeESeguranca", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Por bilhete(s) no.
        /// </summary>
        public static string PorBilhete_s_No {
            get {
                return ResourceManager.GetString("PorBilhete_s_No", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Por bilhete para amanhã no.
        /// </summary>
        public static string PorBilheteParaAmanhaNo {
            get {
                return ResourceManager.GetString("PorBilheteParaAmanhaNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Por bilhete para hoje no.
        /// </summary>
        public static string PorBilheteParaHojeNo {
            get {
                return ResourceManager.GetString("PorBilheteParaHojeNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Por favor indique o tipo de Utilizador..
        /// </summary>
        public static string PorFavor_IndiqueOTipoDeUtilizador {
            get {
                return ResourceManager.GetString("PorFavor_IndiqueOTipoDeUtilizador", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Por favor preencha o código..
        /// </summary>
        public static string PorFavor_PreenchaOCodigo {
            get {
                return ResourceManager.GetString("PorFavor_PreenchaOCodigo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Por favor aguarde .
        /// </summary>
        public static string PorFavorAguarde {
            get {
                return ResourceManager.GetString("PorFavorAguarde", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Por favor, antes de colocar os bilhetes no carrinho verifique que está a solicitá-los para a data pretendida..
        /// </summary>
        public static string PorFavorAntesDeColocarOsBilhetesNoCarrinhoVerifiqueQueEstaASolicitaLosParaADataPretendida {
            get {
                return ResourceManager.GetString("PorFavorAntesDeColocarOsBilhetesNoCarrinhoVerifiqueQueEstaASolicitaLosParaADataPretendida" +
                        "", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Por favor confirme que assinalou correctamente os períodos a cobrar e caso o problema persista contacte o seu administrador de sistemas.
        /// </summary>
        public static string PorFavorConfirmeQueAssinalouCorrectamenteOsPeriodosACobrarECasoOProblemaPersistaContacteOSeuAdministradorDeSistemas {
            get {
                return ResourceManager.GetString("PorFavorConfirmeQueAssinalouCorrectamenteOsPeriodosACobrarECasoOProblemaPersistaContacteOS" +
                        "euAdministradorDeSistemas", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Por favor introduza um código.
        /// </summary>
        public static string PorFavorIntroduzaUmCodigo {
            get {
                return ResourceManager.GetString("PorFavorIntroduzaUmCodigo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Por favor remova o cartão do cidadão do leitor, e tente novamente.
        /// </summary>
        public static string PorFavorRemovaOCartaoDoCidadaoDoLeitor {
            get {
                return ResourceManager.GetString("PorFavorRemovaOCartaoDoCidadaoDoLeitor", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Português.
        /// </summary>
        public static string Portugues {
            get {
                return ResourceManager.GetString("Portugues", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preço.
        /// </summary>
        public static string Preco {
            get {
                return ResourceManager.GetString("Preco", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preço estimado.
        /// </summary>
        public static string PrecoEstimado {
            get {
                return ResourceManager.GetString("PrecoEstimado", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preço máximo.
        /// </summary>
        public static string PrecoMaximo {
            get {
                return ResourceManager.GetString("PrecoMaximo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preço Unitario.
        /// </summary>
        public static string PrecoUnitario {
            get {
                return ResourceManager.GetString("PrecoUnitario", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Preencha os dados para fatura.
        /// </summary>
        public static string PreenchaOsDadosParaFatura {
            get {
                return ResourceManager.GetString("PreenchaOsDadosParaFatura", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Pré-visualização do contrato de \.
        /// </summary>
        public static string PreVisualizacaoDoContratoDe_ {
            get {
                return ResourceManager.GetString("PreVisualizacaoDoContratoDe_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Problemas com o login? Mande mail para.
        /// </summary>
        public static string ProblemasComOLoginMandeMailPara_ {
            get {
                return ResourceManager.GetString("ProblemasComOLoginMandeMailPara_", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Processamento de dados.
        /// </summary>
        public static string ProcessamentoDeDados {
            get {
                return ResourceManager.GetString("ProcessamentoDeDados", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Processo automático.
        /// </summary>
        public static string ProcessoAutomatico {
            get {
                return ResourceManager.GetString("ProcessoAutomatico", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Procurar.
        /// </summary>
        public static string Procurar {
            get {
                return ResourceManager.GetString("Procurar", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Procurar Alguma Coisa....
        /// </summary>
        public static string ProcurarAlgumaCoisa {
            get {
                return ResourceManager.GetString("ProcurarAlgumaCoisa", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profissionais.
        /// </summary>
        public static string Profissionais {
            get {
                return ResourceManager.GetString("Profissionais", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profissional.
        /// </summary>
        public static string Profissional {
            get {
                return ResourceManager.GetString("Profissional", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Profissional Do Desporto.
        /// </summary>
        public static string ProfissionalDoDesporto {
            get {
                return ResourceManager.GetString("ProfissionalDoDesporto", resourceCulture);
            }
        }
        
        /// <summary>
        ///   Looks up a localized string similar to Projeto.
        /// </summary>
        public static string Projeto {
            get {
                return ResourceManager.GetString("Projeto", resourceCulture);
            }
        }
    }
}
