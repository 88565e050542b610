-- WebData's SQLite schema: one table a row class (QuabeLor.Data.Sige3.tbl<Table>).
-- Every table has ID INTEGER PRIMARY KEY and deleted (0 = active); a select skips the rest.

CREATE TABLE IF NOT EXISTS Parametro (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Nome TEXT,
    Valor TEXT
);

CREATE TABLE IF NOT EXISTS Entidade (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Nome TEXT,
    PortaDataServer INTEGER,
    Ficheiro TEXT,
    Principal INTEGER
);

CREATE TABLE IF NOT EXISTS Escola (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    DisplayName TEXT
);

CREATE TABLE IF NOT EXISTS SectorEquitrac (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Nome TEXT,
    refPlano INTEGER
);

CREATE TABLE IF NOT EXISTS AcessoPonto (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Nome TEXT,
    Endereco TEXT,
    refLocal INTEGER
);

CREATE TABLE IF NOT EXISTS AnoLectivo (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Nome TEXT,
    Ano INTEGER,
    Activo INTEGER
);

CREATE TABLE IF NOT EXISTS NotasPeriodo (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Nome TEXT,
    refAnoLectivo INTEGER,
    Ordem INTEGER
);

CREATE TABLE IF NOT EXISTS NotasUtilizador (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refUtilizador INTEGER,
    refDisciplina INTEGER,
    refNotasPeriodo INTEGER,
    Nota TEXT,
    Observacao TEXT,
    FaltasJustificadas INTEGER,
    FaltasInjustificadas INTEGER
);

CREATE TABLE IF NOT EXISTS FaltasUtilizador (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refUtilizador INTEGER,
    refDisciplina INTEGER,
    refTipoFalta INTEGER,
    HoraDisciplina DATETIME,
    Justificada INTEGER
);

CREATE TABLE IF NOT EXISTS TipoFalta (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Nome TEXT
);

CREATE TABLE IF NOT EXISTS NotasPublicacao (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Nome TEXT,
    Activo INTEGER,
    Data DATETIME
);

CREATE TABLE IF NOT EXISTS Disciplina (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Nome TEXT,
    Sigla TEXT,
    CorFundo INTEGER,
    CorTexto INTEGER
);

CREATE TABLE IF NOT EXISTS Caixa (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Nome TEXT,
    Aberta INTEGER,
    DataAbertura DATETIME
);

CREATE TABLE IF NOT EXISTS TipoDocumentoSerie (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Nome TEXT,
    Sigla TEXT,
    Tipo INTEGER,
    UltimoNumero INTEGER
);

CREATE TABLE IF NOT EXISTS TabelaPreco (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Nome TEXT
);

CREATE TABLE IF NOT EXISTS ProdutoPrecoCategoria (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refProduto INTEGER,
    Tipo INTEGER,
    refUtilizadorClasse INTEGER,
    refTabelaPreco INTEGER,
    Preco NUMERIC,
    PrecoMulta NUMERIC,
    MultaActiva INTEGER
);

CREATE TABLE IF NOT EXISTS Menu (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Nome TEXT,
    refProduto INTEGER
);

CREATE TABLE IF NOT EXISTS MenuAgenda (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refMenu INTEGER,
    refRefeicaoAgenda INTEGER,
    PreVenda INTEGER
);

CREATE TABLE IF NOT EXISTS MenuAgendaComponente (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refMenuAgenda INTEGER,
    refProduto INTEGER,
    Tipo INTEGER
);

CREATE TABLE IF NOT EXISTS MensagemOrigem (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Assunto TEXT,
    Text TEXT,
    DataEnvio DATETIME,
    refEmRespostaA INTEGER,
    refRemetente INTEGER,
    refMensagemTipo INTEGER
);

CREATE TABLE IF NOT EXISTS MensagemDestino (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refMensagemOrigem INTEGER,
    refDestinatario INTEGER,
    DataLeitura DATETIME,
    DataReposta DATETIME
);

CREATE TABLE IF NOT EXISTS MensagemEnviada (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refMensagemOrigem INTEGER
);

CREATE TABLE IF NOT EXISTS MensagenPerguntaRepostasPossivel (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refMensagemOrigem INTEGER,
    Texto TEXT
);

CREATE TABLE IF NOT EXISTS MensagemRegraEnvio (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Nome TEXT,
    Informativa INTEGER,
    Mensagem INTEGER,
    Pergunta INTEGER,
    Comunicado INTEGER
);

CREATE TABLE IF NOT EXISTS MensagemRegraEnvioDestinatario (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refDestinatarioEscola INTEGER,
    refMensagemRegraEnvio INTEGER,
    refUtente INTEGER,
    refTurma INTEGER,
    refGrupo INTEGER,
    refAnoEscolaridade INTEGER
);

CREATE TABLE IF NOT EXISTS MensagemPermissaoAluno (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Escola INTEGER,
    DirectorTurma INTEGER,
    GestorConta INTEGER,
    refDestinatario INTEGER
);

CREATE TABLE IF NOT EXISTS MensagemPermissaoEncarregado (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Escola INTEGER,
    DirectorTurma INTEGER,
    GestorConta INTEGER,
    DestinatarioEscola INTEGER
);

CREATE TABLE IF NOT EXISTS Utilizador (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Codigo TEXT,
    Nome TEXT,
    NomeCompleto TEXT,
    Tipo INTEGER,
    Processo INTEGER,
    ExternalID TEXT,
    BI TEXT,
    BIArquivo TEXT,
    BIDataEmissao DATETIME,
    BIValidade DATETIME,
    NContribuinte TEXT,
    Morada TEXT,
    CodigoPostal TEXT,
    Localidade TEXT,
    TelCasa TEXT,
    TelEmprego TEXT,
    Telemovel TEXT,
    Email TEXT,
    EncEducacao TEXT,
    Pin TEXT,
    Salt TEXT,
    AcesoWeb TEXT,
    DataAlteracaoPinEncarregado DATETIME,
    refImagem INTEGER,
    UtilizadorRegistadoSIGEPT INTEGER,
    EncarregadoRegistadoSIGEPT INTEGER,
    RefeicoesMultiplas INTEGER,
    refRefeitorio INTEGER,
    refUtilizadorClasse INTEGER,
    refTerceiro INTEGER,
    refEscalao INTEGER,
    refOperador INTEGER,
    refGestorConta INTEGER
);

CREATE TABLE IF NOT EXISTS Imagem (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Dados BLOB
);

CREATE TABLE IF NOT EXISTS UtilizadorClasse (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Nome TEXT
);

CREATE TABLE IF NOT EXISTS UtilizadorAnoLectivo (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refUtilizador INTEGER,
    refAnoLectivo INTEGER,
    AcessoAlmoco INTEGER,
    AcessoUltimoTempo INTEGER,
    AcessoFuros INTEGER,
    AcessoLivre INTEGER,
    UsaHorarioTurma INTEGER
);

CREATE TABLE IF NOT EXISTS UtilizadorAcesso (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refUtilizador INTEGER,
    refAcessoPonto INTEGER,
    Data DATETIME,
    InOut INTEGER,
    TipoAcesso INTEGER,
    Motivo TEXT
);

CREATE TABLE IF NOT EXISTS Local (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Nome TEXT
);

CREATE TABLE IF NOT EXISTS UtilizadorConta (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refUtilizador INTEGER,
    refPlano INTEGER,
    Tipo INTEGER,
    Prioridade INTEGER,
    refSectorEquitrac INTEGER
);

CREATE TABLE IF NOT EXISTS UtilizadorGrupo (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Nome TEXT,
    Tipo INTEGER
);

CREATE TABLE IF NOT EXISTS UtilizadorGrupoUtilizador (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refUtilizador INTEGER,
    refUtilizadorGrupo INTEGER
);

CREATE TABLE IF NOT EXISTS Horario (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refUtilizador INTEGER,
    refTurma INTEGER,
    refDisciplina INTEGER,
    DiaDaSemana INTEGER,
    Inicio DATETIME,
    Fim DATETIME
);

CREATE TABLE IF NOT EXISTS HorarioSala (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refHorario INTEGER,
    SalaNome TEXT
);

CREATE TABLE IF NOT EXISTS HorarioSalaProfessor (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refHorarioSala INTEGER,
    refProfessor INTEGER
);

CREATE TABLE IF NOT EXISTS ReferenciaUtilizador (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refUtilizador INTEGER,
    Referencia TEXT,
    Entidade TEXT,
    DataInicio DATETIME,
    DataLimite DATETIME,
    Activa INTEGER,
    MontanteMaximo NUMERIC,
    MontanteMinimo NUMERIC,
    NomeCliente TEXT,
    MoradaCliente TEXT,
    LocalidadeCliente TEXT,
    CodigoPostal TEXT,
    NIFCliente TEXT,
    EmailCliente TEXT,
    Telemovel TEXT,
    TelemovelAlternativo TEXT
);

CREATE TABLE IF NOT EXISTS Cartao (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refUtilizador INTEGER,
    CardNumber INTEGER,
    Serial TEXT,
    DataEmissao DATETIME,
    DataValidade DATETIME,
    ValidadeActiva INTEGER,
    Estado INTEGER,
    refCartaoTipo INTEGER
);

CREATE TABLE IF NOT EXISTS CartaoTipo (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Nome TEXT,
    Tipo INTEGER
);

CREATE TABLE IF NOT EXISTS Turma (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Nome TEXT,
    refDirectorTurma INTEGER,
    refAnoEscolaridade INTEGER
);

CREATE TABLE IF NOT EXISTS TurmaUtilizador (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refTurma INTEGER,
    refUtilizador INTEGER
);

CREATE TABLE IF NOT EXISTS AnoEscolaridade (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Nome TEXT
);

CREATE TABLE IF NOT EXISTS Terceiro (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Codigo TEXT,
    Nome TEXT,
    NIF TEXT,
    Morada TEXT,
    CodigoPostal TEXT,
    Localidade TEXT,
    email TEXT,
    ReceberFacturasEmail INTEGER,
    Pin TEXT,
    Salt TEXT,
    DataAlteracaoPin DATETIME,
    refPlano INTEGER
);

CREATE TABLE IF NOT EXISTS Plano (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Nome TEXT,
    Tipo INTEGER
);

CREATE TABLE IF NOT EXISTS PlanoCC (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refPlano INTEGER,
    refDocumento INTEGER,
    Data DATETIME,
    Descricao TEXT,
    Valor NUMERIC
);

CREATE TABLE IF NOT EXISTS Documento (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refTipoDocumentoSerie INTEGER,
    Numero INTEGER,
    Descricao TEXT,
    Data DATETIME,
    refUtilizador INTEGER,
    refUtilizadorConta INTEGER,
    refTerceiro INTEGER,
    refOperador INTEGER,
    refPosto INTEGER,
    Total NUMERIC
);

CREATE TABLE IF NOT EXISTS DocumentoLinha (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refDocumento INTEGER,
    refProduto INTEGER,
    Descricao TEXT,
    Quant NUMERIC,
    PrecoUnitario NUMERIC,
    TaxaIva NUMERIC
);

CREATE TABLE IF NOT EXISTS DocumentoAPI (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refUtilizador INTEGER,
    Valor INTEGER,
    Estado TEXT,
    DataEstado DATETIME,
    Telemovel TEXT
);

CREATE TABLE IF NOT EXISTS DocumentoCarregamentoMB (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    OperationID TEXT,
    refDocumento INTEGER
);

CREATE TABLE IF NOT EXISTS Posto (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Nome TEXT
);

CREATE TABLE IF NOT EXISTS Produto (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Nome TEXT,
    Tipo INTEGER,
    Preco NUMERIC,
    TaxaIva NUMERIC,
    PlanosAtivos TEXT
);

CREATE TABLE IF NOT EXISTS ProdPeriodo (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Nome TEXT,
    HoraInicio DATETIME,
    HoraFim DATETIME
);

CREATE TABLE IF NOT EXISTS ProdutoIO (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refProduto INTEGER,
    refArmazem INTEGER,
    Tipo INTEGER,
    Quant NUMERIC,
    PrecoUnitario NUMERIC,
    Descricao TEXT,
    Data DATETIME
);

CREATE TABLE IF NOT EXISTS Refeicao (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refUtilizador INTEGER,
    refRefeitorio INTEGER,
    refProduto INTEGER,
    refPeriodo INTEGER,
    refRefeicaoRegra INTEGER,
    refDocumentoLinha INTEGER,
    Data DATETIME,
    Quantidade INTEGER,
    Consumidas INTEGER,
    Anuladas INTEGER,
    Preco NUMERIC,
    IsMulta INTEGER
);

CREATE TABLE IF NOT EXISTS RefeicaoAgenda (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refProduto INTEGER,
    refPeriodo INTEGER,
    refRefeitorio INTEGER,
    refRefeicaoRegra INTEGER,
    Data DATETIME,
    Ativo INTEGER,
    Prato1 TEXT,
    Prato2 TEXT,
    Sopa TEXT,
    Sobremesa TEXT,
    Outros TEXT,
    EmentaPrato1 INTEGER,
    EmentaPrato2 INTEGER,
    EmentaSopa INTEGER,
    EmentaSobremesa INTEGER
);

CREATE TABLE IF NOT EXISTS RefeicaoAgendaRefeitorio (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refRefeicaoAgenda INTEGER,
    refRefeitorio INTEGER
);

CREATE TABLE IF NOT EXISTS RefeicaoEmenta (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Titulo TEXT,
    Alergenicos TEXT
);

CREATE TABLE IF NOT EXISTS ProdutoAlergenico (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refProduto INTEGER,
    Cat1 INTEGER,
    Cat2 INTEGER,
    Cat3 INTEGER,
    Cat4 INTEGER,
    Cat5 INTEGER,
    Cat6 INTEGER,
    Cat7 INTEGER,
    Cat8 INTEGER,
    Cat9 INTEGER,
    Cat10 INTEGER,
    Cat11 INTEGER,
    Cat12 INTEGER,
    Cat13 INTEGER,
    Cat14 INTEGER
);

CREATE TABLE IF NOT EXISTS Refeitorio (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Nome TEXT
);

CREATE TABLE IF NOT EXISTS UtilizadorRefeitorio (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refUtilizador INTEGER,
    refRefeitorio INTEGER
);

CREATE TABLE IF NOT EXISTS RefeicaoRegra (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Nome TEXT,
    HoraLimiteMarcacao INTEGER,
    DiasAntecedenciaMarcacao INTEGER,
    HoraLimiteAnulacao INTEGER,
    DiasAntecedenciaAnulacao INTEGER,
    HoraLimiteMulta INTEGER
);

CREATE TABLE IF NOT EXISTS Feriado (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Nome TEXT,
    Data DATETIME
);

CREATE TABLE IF NOT EXISTS TakeawayPostos (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Nome TEXT,
    refPosto INTEGER
);

CREATE TABLE IF NOT EXISTS TakeawayAgenda (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refProduto INTEGER,
    refPosto INTEGER,
    refPeriodo INTEGER,
    Data DATETIME,
    DataLimiteReserva DATETIME,
    Peso INTEGER,
    TempoPreparacao INTEGER
);

CREATE TABLE IF NOT EXISTS TakeawayBebidas (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refProduto INTEGER
);

CREATE TABLE IF NOT EXISTS TakeawayAcompanhamento (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refProduto INTEGER,
    Peso INTEGER
);

CREATE TABLE IF NOT EXISTS TakeawayEncomendas (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refUtilizador INTEGER,
    refRefeitorio INTEGER,
    refPeriodo INTEGER,
    refDocumento INTEGER,
    DataEncomenda DATETIME,
    HoraEncomenda DATETIME
);

CREATE TABLE IF NOT EXISTS TakeawayEncomendaLinha (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refTakeawayEncomendas INTEGER,
    refProduto INTEGER,
    Quant NUMERIC
);

CREATE TABLE IF NOT EXISTS Requisicao (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Nome TEXT,
    refProduto INTEGER,
    DiasDePreparacao INTEGER
);

CREATE TABLE IF NOT EXISTS RequisicaoUtilizador (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refRequisicao INTEGER,
    refUtilizador INTEGER,
    refRequisicaoUtilizadorEstado INTEGER,
    DataPedido DATETIME,
    DataPrevistaEntrega DATETIME,
    Preco NUMERIC
);

CREATE TABLE IF NOT EXISTS SenhaCustom (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refUtilizador INTEGER,
    refPeriodo INTEGER,
    Codigo TEXT,
    Nome TEXT,
    Data DATETIME,
    Status INTEGER
);

CREATE TABLE IF NOT EXISTS PortalInformacao (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refChaveLocalizacao INTEGER,
    Titulo TEXT,
    Texto TEXT,
    FormatacaoAutomatica INTEGER,
    refImagem INTEGER
);

CREATE TABLE IF NOT EXISTS MenuItem (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Nome TEXT,
    Url TEXT,
    refMenuItemPai INTEGER,
    Ordem INTEGER
);

CREATE TABLE IF NOT EXISTS AcessoPortalInvalido (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    IP TEXT,
    Cartao TEXT,
    Pass TEXT,
    Data DATETIME,
    DataLimite DATETIME
);

CREATE TABLE IF NOT EXISTS RegistoLogin (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Login TEXT,
    Tipo TEXT,
    Aplicacao TEXT,
    Sucesso INTEGER,
    Data DATETIME
);

CREATE TABLE IF NOT EXISTS dbEscalao (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Nome TEXT
);

CREATE TABLE IF NOT EXISTS Operador (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Nome TEXT,
    refUtilizador INTEGER
);

CREATE TABLE IF NOT EXISTS OperadorPermissao (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refOperador INTEGER,
    Tipo INTEGER,
    Accao TEXT
);

CREATE TABLE IF NOT EXISTS BonificacaoContaCorrente (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refUtilizador INTEGER,
    DataMovimento DATETIME,
    InvoiceNo TEXT,
    Nome TEXT,
    PontosGanhos INTEGER,
    pontosDescontados INTEGER,
    Validade DATETIME
);

CREATE TABLE IF NOT EXISTS Language (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Nome TEXT,
    ExternalID INTEGER,
    Cultura TEXT,
    MoneySymbol TEXT,
    DecimalPlaces INTEGER
);

CREATE TABLE IF NOT EXISTS TranslationKey (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    Text TEXT
);

CREATE TABLE IF NOT EXISTS TranslationText (
    ID INTEGER PRIMARY KEY,
    deleted INTEGER NOT NULL DEFAULT 0,
    refTranslationKey INTEGER,
    refLanguage INTEGER,
    Text TEXT
);

CREATE VIEW IF NOT EXISTS UtilizadorAcessoBus AS
SELECT a.ID, a.deleted, a.refUtilizador, a.refAcessoPonto, a.Data, a.InOut, a.TipoAcesso AS ValidacaoAcesso,
       p.Nome AS NomePontoAcesso, l.Nome AS NomeLocal
FROM UtilizadorAcesso a
LEFT JOIN AcessoPonto p ON p.ID = a.refAcessoPonto
LEFT JOIN Local l ON l.ID = p.refLocal;

CREATE VIEW IF NOT EXISTS MenuAgendaInfo AS
SELECT c.ID, c.deleted, ra.ID AS RefeicaoAgendaID, ra.Data, ra.refRefeitorio, ra.refPeriodo AS ProdPeriodoID, pp.Nome AS PeriodoNome,
       ra.refProduto AS ProdutoID, p.Nome AS Nome, pc.Nome AS ComponenteNome, c.Tipo
FROM MenuAgendaComponente c
JOIN MenuAgenda ma ON ma.ID = c.refMenuAgenda AND ma.deleted = 0
JOIN RefeicaoAgenda ra ON ra.ID = ma.refRefeicaoAgenda AND ra.deleted = 0
LEFT JOIN ProdPeriodo pp ON pp.ID = ra.refPeriodo
LEFT JOIN Produto p ON p.ID = ra.refProduto
LEFT JOIN Produto pc ON pc.ID = c.refProduto;
