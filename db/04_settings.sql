-- Settings rows that start-up and the jobs read by fixed id, with plain values.
-- No licence rows (licenciamento stays empty).

-- The company (empresa 1): documents, themes and invoicing read it by id.
-- emp_softwarecertificatenumber: the number under which the invoicing program is certified, printed on every
-- document ("Processado por programa certificado nº .../AT").
-- emp_logo: the company's logo, which each printed ticket reads; a plain placeholder, a blank (white) 1x1 PNG.
INSERT INTO dbo.empresa (emp_id, emp_companyname, emp_businessname, emp_taxregistrationcountry, emp_country, emp_currencycode, emp_softwarecertificatenumber, emp_logo)
VALUES (1, 'Empresa', 'Empresa', 'PT', 'PT', 'EUR', '9999',
        decode('89504e470d0a1a0a0000000d49484452000000010000000108000000003a7e9b550000000a4944415478da63f80f00010101001cb08c990000000049454e44ae426082', 'hex'));

-- Text of mail configuration 1 (Companies reads mail_id 1).
INSERT INTO dbo.mailconfig (mail_id, mail_description, mail_text) VALUES (1, 'Geral', '');

-- spoconf: spo_valor holds the value as text.
INSERT INTO dbo.spoconf (spo_id, spo_desc, spo_valor) VALUES
    (7,     'Início das séries AT', NULL),
    (230,   'Prefixo 00 nos números de telefone (S/N)', 'N'),
    (231,   'Prefixo internacional nos números de telefone (S/N)', 'N'),
    (400,   'Termo da quota por idade máxima', NULL),
    (840,   'Permite repor pagamentos (1 = sim)', '1'),
    (841,   'Permite repor pagamentos online (1 = sim)', '1'),
    (918,   'Pasta dos ficheiros de registos', ''),
    (920,   'Numeração de documentos', '1'),
    (2028,  'Id da aplicação de autenticação Microsoft', NULL),
    (3050,  'Campo de mensagens', NULL),
    (3170,  'Número máximo de visitantes', '999999'),
    (3171,  'Número máximo de visitas', '999999'),
    (4100,  'Número máximo de listas de espera em simultâneo', '3'),
    (4120,  'Antecedência de horários', NULL),
    (4230,  'Centro/projeto das reservas', NULL),
    (4400,  'Prazo de pagamento (dias)', '30'),
    (4800,  'Limite do controlo de acessos', '180'),
    (5000,  'Bilhete único por inscrição (true/false)', 'false'),
    (5009,  'Imprime a morada nos documentos (true/false)', 'false'),
    (5010,  'Encerrado ao público à segunda-feira (true/false)', 'false'),
    (90104, 'Usa questionário PAR-Q (true/false)', 'false');

-- The system operator: sposaft row 2 names the individual that acts as the first user (Users.FirstUserId).
INSERT INTO dbo.spoindividuos (ind_id, ind_nome) VALUES ('00000000-0000-0000-0000-000000000001', 'Sistema');
INSERT INTO dbo.sposaft (saft_id, saft_indid) VALUES (2, '00000000-0000-0000-0000-000000000001');

-- VAT rates (spoiva): documents take each line's rate, region and kind (ISE, RED, INT, NOR) from here by code.
INSERT INTO dbo.spoiva (iva_cod, iva_descricao, iva_valor, iva_status, iva_codregiao, iva_codtaxa) VALUES
    (1, 'Isento',      0,  true, 'PT', 'ISE'),
    (2, 'Reduzida',    6,  true, 'PT', 'RED'),
    (3, 'Intermédia',  13, true, 'PT', 'INT'),
    (4, 'Normal',      23, true, 'PT', 'NOR');
ALTER TABLE dbo.spoiva ALTER COLUMN iva_cod RESTART WITH 5;

-- The layout of the security-code (NIP) e-mail that user/sendemail sends (UserMailType NIP, layout 9103).
INSERT INTO dbo.spoconfmailsms (es_id, es_assunto, es_mensagem, es_podeenviar)
VALUES (9103, 'Codigo de seguranca', '<p>Ola #IND_NOME#, o seu codigo de seguranca e #CODE#.</p>', true);

-- The layouts the code sends by id (EmailMessage, SMSMessage, the welcome e-mail of trymefree/create): a change of
-- e-mail address (#URL#), a member's exported data, the authentication code by SMS (#CODIGO_ACESSO#), a new account (#URL#).
INSERT INTO dbo.spoconfmailsms (es_id, es_assunto, es_mensagem, es_podeenviar, es_assuntosms, es_mensagemsms, es_podeenviarsms) VALUES
    (1,    'Alteracao de e-mail', '<p>Ola #IND_NOME#, confirme o seu novo e-mail em #URL#.</p>', true, NULL, NULL, false),
    (2,    'Os seus dados', '<p>Ola #IND_NOME#, segue em anexo a exportacao dos seus dados.</p>', true, NULL, NULL, false),
    (3,    NULL, NULL, false, 'Codigo de acesso', 'O seu codigo de acesso e #CODIGO_ACESSO#.', true),
    (6001, 'Bem-vindo', '<p>Ola #IND_NOME#, a sua conta foi criada. Entre em #URL#.</p>', true, NULL, NULL, false);

-- The other layouts sent by fixed id: the first login after registration (Message.FirstLogin, 0: register/update), the
-- registration code by e-mail and SMS (1900: register/sendcode), the SMS of a paid document (9006), the MB WAY payment
-- link by SMS (MessagesSpecialCases.PaymentMBWayReference, 9007), a prospect's welcome (9011) and the answer to a member
-- who asks as a prospect (9013) (manageprospect/create), a check-in confirmed (9061 e-mail, 9062 SMS) and cancelled (9063, 9064).
INSERT INTO dbo.spoconfmailsms (es_id, es_assunto, es_mensagem, es_podeenviar, es_assuntosms, es_mensagemsms, es_podeenviarsms) VALUES
    (0,    'Registo concluido', '<p>Ola #IND_NOME#, o seu registo esta concluido. Entre em #URL# ou defina a palavra-passe em #RESET_PASS_URL#.</p>', true, NULL, NULL, false),
    (1900, 'Codigo de registo', '<p>Ola #IND_NOME#, o seu codigo de registo e #CODIGO_REGISTO#. Continue em #LINK_REGISTO#.</p>', true,
           'Codigo de registo', 'O seu codigo de registo e #CODIGO_REGISTO#.', true),
    (9006, NULL, NULL, false, 'Pagamento recebido', 'Ola #IND_NOME#, o seu pagamento foi recebido. Obrigado.', true),
    (9007, NULL, NULL, false, 'Pagamento MB WAY', 'Conclua o seu pagamento MB WAY em ##LINK##.', true),
    (9011, 'Bem-vindo', '<p>Ola #PRP_NOME#, obrigado pelo seu interesse. Saiba mais em #URL#.</p>', true, NULL, NULL, false),
    (9013, 'Ja e socio', '<p>Ola #IND_NOME#, o seu e-mail ja pertence a um socio. Entre em #URL#.</p>', true, NULL, NULL, false),
    (9061, 'Marcacao confirmada', '<p>Ola #IND_NOME#, a sua marcacao em #PRO_NOME# a #HOD_DATAINI# das #HOD_HORAINI# as #HOD_HORAFIM# esta confirmada.</p>', true, NULL, NULL, false),
    (9062, NULL, NULL, false, 'Marcacao confirmada', 'Marcacao confirmada: #PRO_NOME# a #HOD_DATAINI# das #HOD_HORAINI# as #HOD_HORAFIM#.', true),
    (9063, 'Marcacao cancelada', '<p>Ola #IND_NOME#, a sua marcacao em #PRO_NOME# a #HOD_DATAINI# das #HOD_HORAINI# as #HOD_HORAFIM# foi cancelada.</p>', true, NULL, NULL, false),
    (9064, NULL, NULL, false, 'Marcacao cancelada', 'Marcacao cancelada: #PRO_NOME# a #HOD_DATAINI# das #HOD_HORAINI# as #HOD_HORAFIM#.', true);
ALTER TABLE dbo.spoconfmailsms ALTER COLUMN es_id RESTART WITH 4;

-- The online payment gateways, served here by stubs/PaymentGateways on 127.0.0.1:8086. The payment methods
-- that the gateways' payments are recorded under (MP_ID 6 for MB references, 33 for MB WAY, as Initialization sets them; 7 for cards, as payments/update settles them),
-- the EasyPay V2 configurations (mpo_pspid_tpa = account id, mpo_userid = API key, mpo_password = notification code,
-- mpo_hashretorno = operation type, mpo_hashautorizacao = method, mpo_nomecertificado = entity), and the centre that
-- sells online through them (cen_mbmpoid, cen_mbwaympoid) with its invoice-receipt series.
INSERT INTO dbo.spomeiospagamento (mp_id, mp_descricao, mp_sigla, mp_selfservice) VALUES
    (6,  'Pagamento de Serviços', 'PS', true),
    (7,  'Visa',                  'VS', true),
    (33, 'MB WAY',                'MW', true);
INSERT INTO dbo.spomeiospagamento_online (mpo_id, mpo_status, mpo_provider, mpo_descricao, mpo_urlautorizacao, mpo_urloperacoes,
    mpo_currency, mpo_language, mpo_pspid_tpa, mpo_userid, mpo_password, mpo_hashautorizacao, mpo_hashretorno, mpo_nomecertificado, mpo_recorrente) VALUES
    (1, true, 'EASYPAY MB V2',     'Referência MB', 'http://127.0.0.1:8086/easypay/2.0/single', 'http://127.0.0.1:8086/easypay/2.0/single',
        'EUR', 'PT', 'conta-esport', 'chave-esport', 'codigo-esport', 'mb',  'sale', '12345', false),
    (2, true, 'EASYPAY MB WAY V2', 'MB WAY',        'http://127.0.0.1:8086/easypay/2.0/single', 'http://127.0.0.1:8086/easypay/2.0/single',
        'EUR', 'PT', 'conta-esport', 'chave-esport', 'codigo-esport', 'mbw', 'sale', '0', false);
ALTER TABLE dbo.spomeiospagamento_online ALTER COLUMN mpo_id RESTART WITH 3;
INSERT INTO dbo.spocentros (cen_id, cen_descricao, cen_empid, cen_status, cen_selfservice, cen_mbmpoid, cen_mbwaympoid, cen_mbwaysms) VALUES
    ('ONL', 'Loja online', 1, true, true, 1, 2, false);
-- tdo_layout: the print layout plus 100 (102 = the slip in copies, Documents maps it to ClassicoTalaoGaltaLor);
-- tdo_ncopias: the copies printed.
INSERT INTO dbo.spotdocumentos (tdo_empid, tdo_deleg, tdo_codtd, tdo_descricao, tdo_layout, tdo_ncopias) VALUES (1, 'ONL', 'VD', 'Fatura-Recibo', 102, 1);

-- What payments/update needs to e-mail the document of a settled cart. The page layout of tdo_layout 102
-- (layout_vds.lvd_layout: TICKET = the slip, A5, any other = A4); the e-mail (layout 9005) with the regions that the
-- sender keeps or cuts out (new enrolments, new tickets, other items) and the lists it fills in (#EXTRATO_...#).
INSERT INTO dbo.layout_vds (lvd_id, lvd_layout) VALUES (102, 'TICKET');
INSERT INTO dbo.spoconfmailsms (es_id, es_assunto, es_mensagem, es_podeenviar) VALUES (9005, 'Pagamento recebido',
    '<p>Ola, recebemos o seu pagamento. Segue em anexo o documento emitido.</p>'
    '##INICIO_REGIAO_NOVAS_INSCRICOES##<p>Inscricoes:</p>#EXTRATO_INSCRICOES#<br />##FIM_REGIAO_NOVAS_INSCRICOES##'
    '##INICIO_REGIAO_NOVOS_BILHETES##<p>Bilhetes:</p>#EXTRATO_BILHETES#<br />##FIM_REGIAO_NOVOS_BILHETES##'
    '##INICIO_REGIAO_PAGAMENTO_DIVIDAS##<p>Pagamentos:</p>#EXTRATO_DIVIDAS#<br />##FIM_REGIAO_PAGAMENTO_DIVIDAS##', true);

-- The form queries that BaseManager reads by name (FormulariosTiposQueries): each answers the columns of
-- FormularioBDContainer (Texto, Valor, Grupo) and ends where the caller appends ORDER BY Texto.
INSERT INTO dbo.frmformularios_queries (qry_id, qry_status, qry_query) VALUES
    ('Paises', true, 'SELECT pai_descricao AS Texto, pai_iso31661_alpha_2 AS Valor, NULL::text AS Grupo FROM dbo.spopaises WHERE pai_status'),
    ('HistoricoCodigosPostais', true, 'SELECT cp_codigo || '' '' || COALESCE(cp_descricao, '''') AS Texto, cp_codigo AS Valor, cp_localidade AS Grupo FROM dbo.spocodpostal');
