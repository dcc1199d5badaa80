-- GerenteRural base schema: every table that the mappings name; the constraints that the code looks for in database errors
-- and a row for each system parameter; the views that the code reads, over the tables that the save jobs write (the views
-- that no code reads, and the fleet system's view_frotas_integracao_*, stay tables holding their columns); the schema version
-- row, the initial user (admin, password admin) and the first (empty) version of the permissions by function.
-- Batches are separated by GO lines.
CREATE TABLE [AbastecimentoDeCombustivel] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdAnoAgricola] INT NOT NULL DEFAULT 0,
    [IdLocalDeArmazenagem] INT NOT NULL DEFAULT 0,
    [IdItemDeEstoque] INT NOT NULL DEFAULT 0,
    [IdItemDeImobilizado] INT NULL,
    [DataReferencia] DATETIME NOT NULL,
    [Quantidade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [HorimetroOdometro] INT NOT NULL DEFAULT 0,
    [IdOperacao] INT NULL,
    [IdOperador] INT NULL,
    [IdFazenda] INT NULL,
    [IdUsuario] INT NOT NULL DEFAULT 0,
    [DataEHora] DATETIME NOT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Adiantamento] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [CustoMedio] DECIMAL(29,10) NULL,
    [Data] DATETIME NOT NULL,
    [DataEHora] DATETIME NOT NULL,
    [Historico] NVARCHAR(MAX) NULL,
    [IdAnoAgricola] INT NULL,
    [IdContaCorrente] INT NULL,
    [IdContaDeAdiantamento] INT NOT NULL DEFAULT 0,
    [IdImovelRural] INT NULL,
    [IdItemDeEstoque] INT NULL,
    [IdLocalArmazenagem] INT NULL,
    [IdMovimentacaoFinanceira] INT NULL,
    [IdOrigemDaBaixa] INT NULL,
    [IdUnidadeDeNegocio] INT NULL,
    [IdUsuario] INT NOT NULL DEFAULT 0,
    [Natureza] NVARCHAR(MAX) NULL,
    [NumeroDocumento] NVARCHAR(MAX) NULL,
    [OrigemDaBaixa] NVARCHAR(MAX) NULL,
    [PrecoUnitario] DECIMAL(29,10) NULL,
    [Quantidade] DECIMAL(29,10) NULL,
    [Saldo] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Tipo] NVARCHAR(MAX) NULL,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [AjusteDeCompetencia] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [IdContaContabil] INT NOT NULL DEFAULT 0,
    [IdUnidadeDeNegocio] INT NULL,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [DataDeReferenciaOriginal] DATETIME NOT NULL,
    [DataDeReferenciaAjustada] DATETIME NOT NULL,
    [NumeroDocumento] NVARCHAR(MAX) NULL,
    [IdLancamento] INT NULL,
    [Observacoes] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [AlteracaoItemSped] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdItemDeEstoque] INT NOT NULL DEFAULT 0,
    [DataAlteracao] DATETIME NOT NULL,
    [DescricaoAnterior] NVARCHAR(MAX) NULL,
    [DataInicial] DATETIME NOT NULL,
    [DataFinal] DATETIME NOT NULL,
    [DataExportacao] DATETIME NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [AlteracaoParticipanteSped] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdClienteFornecedor] INT NOT NULL DEFAULT 0,
    [DataAlteracao] DATETIME NOT NULL,
    [NumeroDoCampo] NVARCHAR(MAX) NULL,
    [ConteudoAnterior] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [AnaliseDeMilho] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [NumeroDaAmostra] NVARCHAR(MAX) NULL,
    [DataEHora] DATETIME NOT NULL,
    [IdFornecedor] INT NULL,
    [PlacaDoVeiculo] NVARCHAR(MAX) NULL,
    [IdPesagem] INT NULL,
    [PesoAmostraSuja] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PesoAmostraLimpa] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PesoImpurezas] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PesoQuebrados] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PesoCarunchados] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PesoArdidos] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PesoAvariados] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PesoArdidosEAvariados] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PesoSadiosQuebrados] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PesoGraosBons] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PercentualUmidade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PercentualAmostraSuja] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PercentualAmostraLimpa] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PercentualImpurezas] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PercentualQuebrados] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PercentualCarunchados] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PercentualArdidos] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PercentualAvariados] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PercentualArdidosEAvariados] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PercentualSadiosQuebrados] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PercentualGraosBons] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Tipo] SMALLINT NOT NULL DEFAULT 0,
    [NumeroNotaFiscal] NVARCHAR(MAX) NULL,
    [Observacoes] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [AnaliseDeSoloMacro] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdTalhao] INT NOT NULL DEFAULT 0,
    [DataDaAmostragem] DATETIME NOT NULL,
    [DataDoLaudo] DATETIME NOT NULL,
    [IdLaboratorio] INT NOT NULL DEFAULT 0,
    [NumeroDaAmostra] NVARCHAR(MAX) NULL,
    [Profundidade] INT NOT NULL DEFAULT 0,
    [NumeroDoLaboratorio] INT NOT NULL DEFAULT 0,
    [PhCaCl2] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PhSmp] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Hal] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Al] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [C] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [N] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Mo] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PMehlich] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PResina] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [K] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Ca] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Mg] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [S] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Ctc] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [V] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Animal] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Codigo] NVARCHAR(MAX) NULL,
    [Codigo2] NVARCHAR(MAX) NULL,
    [Codigo3] NVARCHAR(MAX) NULL,
    [IdRaca] INT NOT NULL DEFAULT 0,
    [Categoria] NVARCHAR(MAX) NULL,
    [Procedencia] NVARCHAR(MAX) NULL,
    [CodigoAntigo] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [AnoAgricola] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [AnoInicial] INT NOT NULL DEFAULT 0,
    [AnoFinal] INT NOT NULL DEFAULT 0,
    [Ativo] INT NOT NULL DEFAULT 0,
    [AnoFormatado] NVARCHAR(MAX) NULL,
    [DataInicial] DATETIME NOT NULL,
    [DataFinal] DATETIME NOT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Anotacao] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdMotivo] INT NULL,
    [IdVinculo] INT NOT NULL DEFAULT 0,
    [IdObjeto] INT NOT NULL DEFAULT 0,
    [DataDeCriacao] DATETIME NOT NULL,
    [IdUsuario] INT NOT NULL DEFAULT 0,
    [Texto] NVARCHAR(MAX) NULL,
    [DataDeAlteracao] DATETIME NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [AplicacaoDeInsumo] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Uid] UNIQUEIDENTIFIER NOT NULL,
    [IdFicha] INT NOT NULL DEFAULT 0,
    [IdItemDeEstoque] INT NOT NULL DEFAULT 0,
    [IdLavoura] INT NOT NULL DEFAULT 0,
    [Dose] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Area] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [QuantidadeTotal] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ApontamentoDeMaoDeObra] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdOrdemDeServico] INT NOT NULL DEFAULT 0,
    [DataDeReferencia] DATETIME NOT NULL,
    [Meta] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [RemuneracaoPorUnidade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [RemuneracaoPorUnidadeAcimaDaMeta] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ApontamentoDeOrdemDeServico] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdOrdemDeServico] INT NOT NULL DEFAULT 0,
    [IdLavoura] INT NULL,
    [IdOperador] INT NULL,
    [IdMaquina] INT NULL,
    [IdImplemento1] INT NULL,
    [IdImplemento2] INT NULL,
    [DataEHoraInicio] DATETIME NULL,
    [DataEHoraTermino] DATETIME NULL,
    [HorimetroInicial] DECIMAL(29,10) NULL,
    [HorimetroFinal] DECIMAL(29,10) NULL,
    [HorasTrabalhadas] DECIMAL(29,10) NULL,
    [AreaRealizada] DECIMAL(29,10) NULL,
    [PercentagemRealizada] DECIMAL(29,10) NULL,
    [Observacoes] NVARCHAR(MAX) NULL,
    [IdCombustivel] INT NULL,
    [IdLocalDeAbastecimento] INT NULL,
    [QuantidadeDeCombustivel] DECIMAL(29,10) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ApropriacaoDeEntregaAContratoDeVenda] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdItemDeConfirmacaoDeEntrega] INT NOT NULL DEFAULT 0,
    [IdContrato] INT NOT NULL DEFAULT 0,
    [Quantidade] DECIMAL(17,4) NOT NULL DEFAULT 0,
    [Percentagem] DECIMAL(17,8) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ApropriacaoDoBudget] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdContaDoBudget] INT NOT NULL DEFAULT 0,
    [Origem] NVARCHAR(MAX) NULL,
    [IdOrigem] INT NOT NULL DEFAULT 0,
    [Percentagem] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Arquivo] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdPasta] INT NULL,
    [Nome] NVARCHAR(MAX) NULL,
    [Extensao] NVARCHAR(MAX) NULL,
    [Comentarios] NVARCHAR(MAX) NULL,
    [Tamanho] INT NOT NULL DEFAULT 0,
    [Dados] VARBINARY(MAX) NULL,
    [IdTipoDeDocumento] INT NOT NULL DEFAULT 0,
    [IdUsuario] INT NOT NULL DEFAULT 0,
    [ArquivadoEm] DATETIME NOT NULL,
    [Origem] NVARCHAR(MAX) NULL,
    [IdOrigem] INT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ArquivoDeRetornoDeCobranca] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdContaCorrente] INT NOT NULL DEFAULT 0,
    [Sequencia] INT NOT NULL DEFAULT 0,
    [Nome] NVARCHAR(MAX) NULL,
    [DataDaGravacao] DATETIME NOT NULL,
    [DataDaImportacao] DATETIME NOT NULL,
    [IdUsuario] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [AssociacaoDeTag] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdTag] INT NOT NULL DEFAULT 0,
    [Tela] NVARCHAR(200) NULL,
    [Rotulo] NVARCHAR(MAX) NULL,
    [Obrigatorio] SMALLINT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [AtivacaoDeCustos] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [IdAnoAgricola] INT NOT NULL DEFAULT 0,
    [IdCultura] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [AtividadeAgricola] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdLavoura] INT NOT NULL DEFAULT 0,
    [Nome] NVARCHAR(MAX) NULL,
    [IdAtividadeMae] INT NULL,
    [Ordem] INT NOT NULL DEFAULT 0,
    [DataInicio] DATETIME NULL,
    [DataTermino] DATETIME NULL,
    [Duracao] INT NOT NULL DEFAULT 0,
    [IdOperador] INT NULL,
    [IdItemDeImobilizado] INT NULL,
    [IdItemDeImobilizado2] INT NULL,
    [RecursoProprio] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [AutorizacaoDeLancamentoForaDoPrazo] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Uid] UNIQUEIDENTIFIER NOT NULL,
    [IdUsuario] INT NOT NULL DEFAULT 0,
    [DataDeReferenciaInicial] DATETIME NOT NULL,
    [DataDeReferenciaFinal] DATETIME NOT NULL,
    [DataDeVigenciaInicial] DATETIME NOT NULL,
    [DataDeVigenciaFinal] DATETIME NOT NULL,
    [DataEHoraDaCriacao] DATETIME NOT NULL,
    [DataEHoraDoCancelamento] DATETIME NULL,
    [IdUsuarioCriador] INT NOT NULL DEFAULT 0,
    [IdUsuarioCancelador] INT NULL,
    [Motivo] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [AutorizacaoDePagamento] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [DataDeReferencia] DATETIME NOT NULL,
    [IdContaCorrente] INT NOT NULL DEFAULT 0,
    [PagamentoAutorizado] SMALLINT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [AutorizacaoDePagamentoDeServicos] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Data] DATETIME NOT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [IdFornecedor] INT NOT NULL DEFAULT 0,
    [TipoDeServico] NVARCHAR(MAX) NULL,
    [ValorAutorizado] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Balanca] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [Nome] NVARCHAR(200) NULL,
    [Prefixo] NVARCHAR(50) NULL,
    [Ativa] SMALLINT NOT NULL DEFAULT 0,
    [Porta] NVARCHAR(MAX) NULL,
    [TaxaDeTransmissao] NVARCHAR(MAX) NULL,
    [BitsDeDados] NVARCHAR(MAX) NULL,
    [Paridade] NVARCHAR(MAX) NULL,
    [BitsDeParada] NVARCHAR(MAX) NULL,
    [ControleDeFluxo] NVARCHAR(MAX) NULL,
    [Comunicacao] NVARCHAR(MAX) NULL,
    [EnderecoIP] NVARCHAR(MAX) NULL,
    [NumeroDaPorta] INT NULL,
    [PadraoDeLeitura] NVARCHAR(MAX) NULL,
    [IdUsuarioBloqueador] INT NULL,
    [DataEHoraDoBloqueio] DATETIME NULL,
    [IdBalancaAuxiliar] INT NULL,
    [CoeficienteDeCorrecao] INT NOT NULL DEFAULT 0,
    [LayoutTicket] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Banco] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Codigo] NVARCHAR(MAX) NULL,
    [Nome] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [BateladaDeRacao] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [DataDeProducao] DATETIME NOT NULL,
    [NumeroDaBatelada] INT NOT NULL DEFAULT 0,
    [IdItemDeEstoque] INT NOT NULL DEFAULT 0,
    [QuantidadeAProduzir] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [QuantidadeProduzida] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [IsAvulsa] INT NOT NULL DEFAULT 0,
    [Observacoes] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Beneficiamento] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Data] DATETIME NOT NULL,
    [IdMateriaPrima] INT NOT NULL DEFAULT 0,
    [IdLocalDeArmazenagemDaMateriaPrima] INT NOT NULL DEFAULT 0,
    [NumeroDoLoteDeMateriaPrima] NVARCHAR(MAX) NULL,
    [QuantidadeDeMateriaPrima] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [BoletimDeVersao] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Versao] NVARCHAR(MAX) NULL,
    [Data] DATETIME NOT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [BoletoBancario] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdContaCorrente] INT NOT NULL DEFAULT 0,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [CodigoDoBanco] NVARCHAR(MAX) NULL,
    [CodigoDaAgencia] NVARCHAR(MAX) NULL,
    [NumeroDaContaCorrente] NVARCHAR(MAX) NULL,
    [CodigoDoCedente] NVARCHAR(MAX) NULL,
    [NossoNumero] NVARCHAR(MAX) NULL,
    [NossoNumeroCompleto] NVARCHAR(MAX) NULL,
    [IdContaAReceber] INT NOT NULL DEFAULT 0,
    [Demonstrativo] NVARCHAR(MAX) NULL,
    [NomeDoSacado] NVARCHAR(MAX) NULL,
    [CNPJDoSacado] NVARCHAR(MAX) NULL,
    [CPFDoSacado] NVARCHAR(MAX) NULL,
    [EnderecoDoSacado] NVARCHAR(MAX) NULL,
    [BairroDoSacado] NVARCHAR(MAX) NULL,
    [CidadeDoSacado] NVARCHAR(MAX) NULL,
    [EstadoDoSacado] NVARCHAR(MAX) NULL,
    [CepDoSacado] NVARCHAR(MAX) NULL,
    [DataDoDocumento] DATETIME NOT NULL,
    [DataDeVencimento] DATETIME NOT NULL,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorAbatimento] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDesconto] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorJuros] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorMulta] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorOutrosAcrescimos] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorFinal] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Aceite] NVARCHAR(MAX) NULL,
    [TipoDeDocumento] NVARCHAR(MAX) NULL,
    [InstrucoesCaixa] NVARCHAR(MAX) NULL,
    [NumeroDocumento] NVARCHAR(MAX) NULL,
    [IsProtestar] SMALLINT NOT NULL DEFAULT 0,
    [DiasProtesto] SMALLINT NOT NULL DEFAULT 0,
    [CodigoDaCarteiraDeCobranca] NVARCHAR(MAX) NULL,
    [LogradouroDoSacado] NVARCHAR(MAX) NULL,
    [NumeroDoEnderecoDoSacado] NVARCHAR(MAX) NULL,
    [ComplementoDoEnderecoDoSacado] NVARCHAR(MAX) NULL,
    [NomeDoMunicipioDoSacado] NVARCHAR(MAX) NULL,
    [SiglaDoEstadoDoSacado] NVARCHAR(MAX) NULL,
    [EmailDoSacado] NVARCHAR(MAX) NULL,
    [IdBeneficiarioFinal] INT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Budget] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Numero] INT NOT NULL DEFAULT 0,
    [Versao] INT NOT NULL DEFAULT 0,
    [IdAnoAgricola] INT NOT NULL DEFAULT 0,
    [Titulo] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [CategoriaDeClienteFornecedor] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Nome] NVARCHAR(200) NULL,
    [Ativa] SMALLINT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [CategoriaDeFinanciamento] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IsAtiva] SMALLINT NOT NULL DEFAULT 0,
    [Nome] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [CategoriaDeImobilizado] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Nome] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [CentroDeCusto] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Ativo] BIT NOT NULL DEFAULT 0,
    [Capacidade] INT NULL,
    [IdItemDeEstoque] INT NULL,
    [IdOrigem] INT NOT NULL DEFAULT 0,
    [IdUnidade] INT NOT NULL DEFAULT 0,
    [IdUnidadeDeMedida] INT NULL,
    [Nome] NVARCHAR(MAX) NULL,
    [Origem] NVARCHAR(MAX) NULL,
    [Periodo] NVARCHAR(MAX) NULL,
    [QuantidadeProduzida] INT NULL,
    [Tipo] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [CentroDeCustoEmGranja] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdCentroDeCusto] INT NOT NULL DEFAULT 0,
    [IdGranja] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Cfop] (
    [Id] INT NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Nome] NVARCHAR(MAX) NULL,
    [ForaDoEstado] SMALLINT NOT NULL DEFAULT 0,
    [UtilizavelEmNFSe] SMALLINT NOT NULL DEFAULT 0,
    [UtilizavelEmCTe] SMALLINT NOT NULL DEFAULT 0,
    [CreditoIcms] SMALLINT NOT NULL DEFAULT 0,
    [CreditoIcmsST] SMALLINT NOT NULL DEFAULT 0,
    [CreditoIpi] SMALLINT NOT NULL DEFAULT 0,
    [Natureza] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Cheque] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdSequencia] INT NOT NULL DEFAULT 0,
    [Numero] INT NOT NULL DEFAULT 0,
    [Situacao] NVARCHAR(MAX) NULL,
    [IdClienteFornecedor] INT NULL,
    [NomeDoFavorecido] NVARCHAR(MAX) NULL,
    [DataDeEmissao] DATETIME NULL,
    [Valor] DECIMAL(29,10) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ChequeAEmitir] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdContaCorrente] INT NOT NULL DEFAULT 0,
    [Data] DATETIME NOT NULL,
    [IdClienteFornecedor] INT NULL,
    [NomeDoFavorecido] NVARCHAR(MAX) NULL,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Chuva] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Data] DATETIME NOT NULL,
    [IdPluviometro] INT NOT NULL DEFAULT 0,
    [Valor] INT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ClasseDeContaAPagar] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [Nome] NVARCHAR(MAX) NULL,
    [DiasInicial] INT NULL,
    [DiasFinal] INT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ClasseDeContaAReceber] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [Nome] NVARCHAR(MAX) NULL,
    [DiasInicial] INT NULL,
    [DiasFinal] INT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ClassificacaoDeProduto] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdCultura] INT NOT NULL DEFAULT 0,
    [IdFazenda] INT NULL,
    [IdFornecedor] INT NULL,
    [IdTabela] INT NOT NULL DEFAULT 0,
    [IdPesagem] INT NULL,
    [QuantidadeBase] INT NULL,
    [DataEHora] DATETIME NOT NULL,
    [PlacaDoVeiculo] NVARCHAR(MAX) NULL,
    [Tipo] NVARCHAR(MAX) NULL,
    [DeclarouSojaIntacta] SMALLINT NOT NULL DEFAULT 0,
    [NumeroTesteSojaIntacta] NVARCHAR(MAX) NULL,
    [TesteSojaIntactaPositivo] SMALLINT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ClienteFornecedor] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Nome] NVARCHAR(MAX) NULL,
    [NomeFantasia] NVARCHAR(MAX) NULL,
    [Juridica] INT NOT NULL DEFAULT 0,
    [Cnpj] NVARCHAR(MAX) NULL,
    [Cpf] NVARCHAR(MAX) NULL,
    [Rg] NVARCHAR(MAX) NULL,
    [InscricaoEstadual] NVARCHAR(MAX) NULL,
    [Logradouro] NVARCHAR(MAX) NULL,
    [Numero] NVARCHAR(MAX) NULL,
    [Complemento] NVARCHAR(MAX) NULL,
    [IdMunicipio] INT NOT NULL DEFAULT 0,
    [Cep] NVARCHAR(MAX) NULL,
    [Email] NVARCHAR(MAX) NULL,
    [EmailNotificacaoPagamentos] NVARCHAR(MAX) NULL,
    [Telefone] NVARCHAR(MAX) NULL,
    [Fax] NVARCHAR(MAX) NULL,
    [Telefone1] NVARCHAR(MAX) NULL,
    [Telefone2] NVARCHAR(MAX) NULL,
    [IsCliente] INT NOT NULL DEFAULT 0,
    [IsFornecedor] INT NOT NULL DEFAULT 0,
    [IsFuncionario] INT NOT NULL DEFAULT 0,
    [Ativo] INT NOT NULL DEFAULT 0,
    [IdContaCliente] INT NULL,
    [IdContaFornecedor] INT NULL,
    [IdContaFuncionario] INT NULL,
    [Bairro] NVARCHAR(MAX) NULL,
    [InscricaoMunicipal] NVARCHAR(MAX) NULL,
    [FormaDeLancamentoDosRebates] NVARCHAR(MAX) NULL,
    [PercentagemDeRebateMateriais] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PercentagemDeRebateServicos] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [IdModeloNFServicos] INT NULL,
    [TaxaDeAdministracao] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [FormaDeCobranca] NVARCHAR(MAX) NULL,
    [IdContaDeReceita] INT NULL,
    [IdUnidadeDeNegocio] INT NULL,
    [EmailNFe] NVARCHAR(MAX) NULL,
    [Pais] NVARCHAR(MAX) NULL,
    [IsProtestar] SMALLINT NOT NULL DEFAULT 0,
    [DiasProtesto] SMALLINT NOT NULL DEFAULT 0,
    [IsEnvioAutomaticoNFSe] SMALLINT NOT NULL DEFAULT 0,
    [InscricaoSuframa] NVARCHAR(MAX) NULL,
    [ChavesPix] NVARCHAR(MAX) NULL,
    [IdBancoPix] INT NULL,
    [TipoDeChavePix] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ClienteFornecedorCategoria] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdCategoria] INT NOT NULL DEFAULT 0,
    [IdClienteFornecedor] INT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ClienteObrigacao] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [AnoInicial] INT NOT NULL DEFAULT 0,
    [Dia] INT NOT NULL DEFAULT 0,
    [Email] NVARCHAR(MAX) NULL,
    [IdCliente] INT NOT NULL DEFAULT 0,
    [IdObrigacao] INT NOT NULL DEFAULT 0,
    [IdUsuario] INT NULL,
    [MesInicial] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Cobertura] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdAnimal] INT NOT NULL DEFAULT 0,
    [DataDaCobertura] DATETIME NOT NULL,
    [NomeDoTouro] NVARCHAR(MAX) NULL,
    [IdPesagemVacinacao] INT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ComponenteDeValorDeCTe] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdCTe] INT NOT NULL DEFAULT 0,
    [Nome] NVARCHAR(MAX) NULL,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [CompraVinculadaAContratoDeVenda] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdContrato] INT NOT NULL DEFAULT 0,
    [IdItemDeOrdem] INT NOT NULL DEFAULT 0,
    [Quantidade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [CompromissoDeFolhaDePagamento] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdFolha] INT NOT NULL DEFAULT 0,
    [IdContaContabil] INT NOT NULL DEFAULT 0,
    [IdFornecedor] INT NOT NULL DEFAULT 0,
    [IdContaAPagar] INT NULL,
    [Vencimento] DATETIME NULL,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ConciliacaoDeSaldo] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Data] DATETIME NULL,
    [IdContaCorrente] INT NOT NULL DEFAULT 0,
    [IdUsuario] INT NOT NULL DEFAULT 0,
    [Saldo] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Condutor] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdFornecedor] INT NULL,
    [IsAtivo] SMALLINT NOT NULL DEFAULT 0,
    [Cpf] NVARCHAR(MAX) NULL,
    [Nome] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [CondutorDeMDFe] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdMDFe] INT NOT NULL DEFAULT 0,
    [IdCondutor] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ConfirmacaoDeEntrega] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [DataDaEntrega] DATETIME NOT NULL,
    [IdNota] INT NOT NULL DEFAULT 0,
    [NumeroNFEntrada] NVARCHAR(MAX) NULL,
    [NumeroRomaneioEntrada] NVARCHAR(MAX) NULL,
    [NumeroTicketEntrada] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ConhecimentoDeTransporte] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [IdAnoAgricola] INT NOT NULL DEFAULT 0,
    [DataDeEmissao] DATETIME NOT NULL,
    [DataDeEntrada] DATETIME NOT NULL,
    [Numero] INT NULL,
    [Serie] NVARCHAR(MAX) NULL,
    [IdTransportadora] INT NULL,
    [NomeDoMotorista] NVARCHAR(MAX) NULL,
    [PlacaDoVeiculo1] NVARCHAR(MAX) NULL,
    [PlacaDoVeiculo2] NVARCHAR(MAX) NULL,
    [PesoBruto] INT NOT NULL DEFAULT 0,
    [Tara] INT NOT NULL DEFAULT 0,
    [PesoLiquido] INT NOT NULL DEFAULT 0,
    [ValorPorTonelada] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorTotalBruto] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PesoBaseDesconto] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PrecoDesconto] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDesconto] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorTotalLiquido] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Observacoes] NVARCHAR(MAX) NULL,
    [DataDeFechamento] DATETIME NULL,
    [IdAutorizacaoDePagamento] INT NULL,
    [Origem] NVARCHAR(MAX) NULL,
    [IdOrigem] INT NULL,
    [TipoDeSincronizacaoDePesos] SMALLINT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ConsumoDeRacao] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [ConsumoPorAnimal] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [DataDeReferencia] DATETIME NOT NULL,
    [IdAnoAgricola] INT NOT NULL DEFAULT 0,
    [IdCentroDeCusto] INT NOT NULL DEFAULT 0,
    [IdItemDeEstoque] INT NOT NULL DEFAULT 0,
    [IdLocalDeArmazenagem] INT NOT NULL DEFAULT 0,
    [NumeroDeAnimais] INT NOT NULL DEFAULT 0,
    [Quantidade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ConsumoDeRacaoDaPecuaria] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdConsumoDeRacoes] INT NOT NULL DEFAULT 0,
    [IdLocalDeArmazenagem] INT NOT NULL DEFAULT 0,
    [IdItemDeEstoque] INT NOT NULL DEFAULT 0,
    [ConsumoPorBezerro] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ConsumoPorBezerra] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ConsumoPorNovilho] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ConsumoPorNovilha] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ConsumoPorBoi] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ConsumoPorVaca] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ConsumoPorTouro] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ConsumoDeRacoesDaPecuaria] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [DataDeReferencia] DATETIME NOT NULL,
    [IdLocalDePecuaria] INT NOT NULL DEFAULT 0,
    [NumeroDeBezerros] INT NOT NULL DEFAULT 0,
    [NumeroDeBezerras] INT NOT NULL DEFAULT 0,
    [NumeroDeNovilhos] INT NOT NULL DEFAULT 0,
    [NumeroDeNovilhas] INT NOT NULL DEFAULT 0,
    [NumeroDeBois] INT NOT NULL DEFAULT 0,
    [NumeroDeVacas] INT NOT NULL DEFAULT 0,
    [NumeroDeTouros] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ContaAPagar] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [CodigoDeBarras] NVARCHAR(MAX) NULL,
    [CodigoDoTipoDeDocumento] NVARCHAR(MAX) NULL,
    [DataEmissao] DATETIME NULL,
    [DataFluxoDeCaixa] DATETIME NOT NULL,
    [DataVencimento] DATETIME NOT NULL,
    [FormaDeCobranca] NVARCHAR(MAX) NULL,
    [FormaPagamento] NVARCHAR(MAX) NULL,
    [HistoricoLCDPR] NVARCHAR(MAX) NULL,
    [IdAnoAgricola] INT NOT NULL DEFAULT 0,
    [IdContratoDeFinanciamento] INT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [IdFornecedor] INT NOT NULL DEFAULT 0,
    [IdMoeda] INT NOT NULL DEFAULT 0,
    [IdOrigem] INT NULL,
    [IdUnidadeDeNegocio] INT NULL,
    [NumeroCheque] NVARCHAR(MAX) NULL,
    [NumeroComprovante] NVARCHAR(MAX) NULL,
    [NumeroDocumento] NVARCHAR(MAX) NULL,
    [NumeroDoPedido] NVARCHAR(MAX) NULL,
    [NumeroParcela] NVARCHAR(MAX) NULL,
    [Observacoes] NVARCHAR(MAX) NULL,
    [Origem] NVARCHAR(MAX) NULL,
    [Tag1] NVARCHAR(MAX) NULL,
    [Tag2] NVARCHAR(MAX) NULL,
    [Tipo] NVARCHAR(MAX) NULL,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDaMulta] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDaVariacaoCambial] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDeOutrosAcrescimos] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDosDescontos] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDosJurosPagos] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDosJurosProvisionados] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorPrincipal] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ContaAReceber] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [CodigoDoTipoDeDocumento] NVARCHAR(MAX) NULL,
    [DataEmissao] DATETIME NOT NULL,
    [DataFluxoDeCaixa] DATETIME NOT NULL,
    [DataLiquidacao] DATETIME NULL,
    [DataRecebimento] DATETIME NULL,
    [DataVencimento] DATETIME NOT NULL,
    [DiasProtesto] INT NOT NULL DEFAULT 0,
    [IdAnoAgricola] INT NOT NULL DEFAULT 0,
    [IdCliente] INT NOT NULL DEFAULT 0,
    [IdContaCorrente] INT NOT NULL DEFAULT 0,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [IdFatura] INT NULL,
    [IdMoeda] INT NOT NULL DEFAULT 0,
    [IdMovimentacaoFinanceira] INT NULL,
    [IdNotaFiscal] INT NULL,
    [IdOrigem] INT NULL,
    [IdUnidadeDeNegocio] INT NULL,
    [IsProtestar] BIT NOT NULL DEFAULT 0,
    [NfEntrada] NVARCHAR(MAX) NULL,
    [NumeroDaDotacao] NVARCHAR(MAX) NULL,
    [NumeroDaLiquidacao] NVARCHAR(MAX) NULL,
    [NumeroDocumento] NVARCHAR(MAX) NULL,
    [NumeroParcela] NVARCHAR(MAX) NULL,
    [Observacoes] NVARCHAR(MAX) NULL,
    [Origem] NVARCHAR(MAX) NULL,
    [Tipo] NVARCHAR(MAX) NULL,
    [ValorDaMultaAReceber] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDaVariacaoCambial] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDeOutrosAcrescimosAReceber] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDosDescontosAAplicar] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDosJurosAReceber] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorPrincipal] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Contabilista] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Nome] NVARCHAR(MAX) NULL,
    [Cpf] NVARCHAR(MAX) NULL,
    [Crc] NVARCHAR(MAX) NULL,
    [Cnpj] NVARCHAR(MAX) NULL,
    [Cep] NVARCHAR(MAX) NULL,
    [Logradouro] NVARCHAR(MAX) NULL,
    [NumeroDoImovel] NVARCHAR(MAX) NULL,
    [ComplementoDoEndereco] NVARCHAR(MAX) NULL,
    [Bairro] NVARCHAR(MAX) NULL,
    [Telefone] NVARCHAR(MAX) NULL,
    [Fax] NVARCHAR(MAX) NULL,
    [Email] NVARCHAR(MAX) NULL,
    [IdMunicipio] INT NOT NULL DEFAULT 0,
    [Ativo] SMALLINT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ContaContabil] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Ativa] BIT NOT NULL DEFAULT 0,
    [Classificacao] NVARCHAR(MAX) NULL,
    [ClassificacaoDestino] NVARCHAR(MAX) NULL,
    [CodigoReduzido] INT NOT NULL DEFAULT 0,
    [Grau] INT NOT NULL DEFAULT 0,
    [GrupoDeOrcamentoAgricola] NVARCHAR(MAX) NULL,
    [GrupoDoDRE] NVARCHAR(MAX) NULL,
    [IdContaDaDfc] INT NULL,
    [IdContaIRPF] INT NULL,
    [IdContaMae] INT NULL,
    [IsEbitda] BIT NOT NULL DEFAULT 0,
    [Natureza] NVARCHAR(MAX) NULL,
    [Nome] NVARCHAR(MAX) NULL,
    [SequenciaClassificacao] NVARCHAR(MAX) NULL,
    [TipoDeCustoVariavel] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ContaCorrente] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [TipoDeConta] NVARCHAR(MAX) NULL,
    [Nome] NVARCHAR(MAX) NULL,
    [IdBanco] INT NOT NULL DEFAULT 0,
    [Numero] NVARCHAR(MAX) NULL,
    [CodigoAgencia] NVARCHAR(MAX) NULL,
    [Situacao] NVARCHAR(MAX) NULL,
    [IdContaContabil] INT NULL,
    [IdUnidadeDeNegocio] INT NULL,
    [DiaDeVencimento] INT NULL,
    [PossuiCobranca] SMALLINT NOT NULL DEFAULT 0,
    [CodigoDoCedente] NVARCHAR(MAX) NULL,
    [ProximoNossoNumero] NVARCHAR(MAX) NULL,
    [Aceite] SMALLINT NOT NULL DEFAULT 0,
    [InstrucoesCaixa] NVARCHAR(MAX) NULL,
    [NomeLogotipoBoleto] NVARCHAR(MAX) NULL,
    [AceitarRepeticaoDeSequenciaDeRetorno] SMALLINT NOT NULL DEFAULT 0,
    [AceitarRepeticaoDeNomeDeRetorno] SMALLINT NOT NULL DEFAULT 0,
    [CobrancaRegistrada] SMALLINT NOT NULL DEFAULT 0,
    [CodigoDoConvenioDePagamentos] NVARCHAR(MAX) NULL,
    [NumeroDoArquivoDePagamentos] INT NOT NULL DEFAULT 0,
    [IdContaCorrenteVinculada] INT NULL,
    [CodigoTransmissaoCobranca] NVARCHAR(MAX) NULL,
    [CodigoDaCarteiraDeCobranca] NVARCHAR(MAX) NULL,
    [IdBeneficiarioFinal] INT NULL,
    [CodigoAgenciaBeneficiarioFinal] NVARCHAR(MAX) NULL,
    [NumeroContaBeneficiarioFinal] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ContaCorrenteDeClienteFornecedor] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [CodigoAgencia] NVARCHAR(MAX) NULL,
    [IdBanco] INT NOT NULL DEFAULT 0,
    [IdClienteFornecedor] INT NOT NULL DEFAULT 0,
    [NomeDoFavorecido] NVARCHAR(MAX) NULL,
    [Numero] NVARCHAR(MAX) NULL,
    [Operacao] NVARCHAR(MAX) NULL,
    [TipoDeConta] NVARCHAR(MAX) NULL,
    [Variacao] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ContaCorrenteParaDeposito] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdContaCorrente] INT NOT NULL DEFAULT 0,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ContaDaDemonstracaoDeFluxoDeCaixa] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdGrupo] INT NOT NULL DEFAULT 0,
    [Nome] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ContaDeAdiantamento] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdTitular] INT NULL,
    [Nome] NVARCHAR(MAX) NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [IdContaContabil] INT NOT NULL DEFAULT 0,
    [Ativa] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ContaDeEmail] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Descricao] NVARCHAR(200) NULL,
    [ServidorSMTP] NVARCHAR(MAX) NULL,
    [Porta] INT NOT NULL DEFAULT 0,
    [Dominio] NVARCHAR(MAX) NULL,
    [Usuario] NVARCHAR(200) NULL,
    [Senha] NVARCHAR(MAX) NULL,
    [IsSslHabilitado] SMALLINT NOT NULL DEFAULT 0,
    [Token] NVARCHAR(MAX) NULL,
    [EmailParaResposta] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ContaDoBudget] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Grau] INT NOT NULL DEFAULT 0,
    [IdContaMae] INT NULL,
    [Natureza] NVARCHAR(MAX) NULL,
    [Nome] NVARCHAR(MAX) NULL,
    [Ordem] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ContaIRPF] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Ativa] BIT NOT NULL DEFAULT 0,
    [Classificacao] NVARCHAR(MAX) NULL,
    [ClassificacaoDestino] NVARCHAR(MAX) NULL,
    [CodigoReduzido] INT NOT NULL DEFAULT 0,
    [Grau] INT NOT NULL DEFAULT 0,
    [GrupoDoDRE] NVARCHAR(MAX) NULL,
    [IdContaMae] INT NULL,
    [Natureza] NVARCHAR(MAX) NULL,
    [Nome] NVARCHAR(MAX) NULL,
    [SequenciaClassificacao] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ContraparteDeImovelRural] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdImovel] INT NOT NULL DEFAULT 0,
    [CodigoDoTipo] SMALLINT NOT NULL DEFAULT 0,
    [IdEmpresa] INT NULL,
    [Nome] NVARCHAR(MAX) NULL,
    [Natureza] NVARCHAR(MAX) NULL,
    [Cnpj] NVARCHAR(MAX) NULL,
    [Cpf] NVARCHAR(MAX) NULL,
    [PercentagemDeParticipacao] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ContratoDeFinanciamento] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [IdFornecedor] INT NOT NULL DEFAULT 0,
    [DataDaContratacao] DATETIME NOT NULL,
    [NumeroDoContrato] NVARCHAR(MAX) NULL,
    [Objeto] NVARCHAR(MAX) NULL,
    [IdMoeda] INT NOT NULL DEFAULT 0,
    [IdUnidadeDeNegocio] INT NULL,
    [IdCategoria] INT NULL,
    [ValorTomado] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [NumeroDeParcelas] INT NOT NULL DEFAULT 0,
    [Carencia] SMALLINT NOT NULL DEFAULT 0,
    [PagaJurosNaCarencia] SMALLINT NOT NULL DEFAULT 0,
    [TaxaAnualDeJuros] DECIMAL(29,10) NULL,
    [DataDoPrimeiroVencimento] DATETIME NULL,
    [DataDoPrimeiroVencimentoJuros] DATETIME NULL,
    [FrequenciaAmortizacoes] NVARCHAR(MAX) NULL,
    [FrequenciaPgtoJuros] NVARCHAR(MAX) NULL,
    [SistemaDeAmortizacao] NVARCHAR(MAX) NULL,
    [IdContaDebitoCapital] INT NULL,
    [IdContaDebitoProvisaoJuros] INT NULL,
    [IdContaCredito] INT NULL,
    [IdImovelRural] INT NULL,
    [TaxaDeCambioInicial] DECIMAL(29,10) NULL,
    [ValorTotalDoInvestimento] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [TipoDeRecurso] NVARCHAR(MAX) NULL,
    [Garantia] NVARCHAR(MAX) NULL,
    [FormaDeCobranca] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ContratoDeMutuo] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Ativo] BIT NOT NULL DEFAULT 0,
    [Data] DATETIME NOT NULL,
    [IdCedente] INT NOT NULL DEFAULT 0,
    [IdContaContabilCedente] INT NOT NULL DEFAULT 0,
    [IdContaContabilFavorecido] INT NOT NULL DEFAULT 0,
    [IdContaCorrentePagamentos] INT NOT NULL DEFAULT 0,
    [IdFavorecido] INT NOT NULL DEFAULT 0,
    [PermitePagamentos] BIT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ContratoDeServicos] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [DataContratacao] DATETIME NOT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [IdUnidadeDeNegocio] INT NOT NULL DEFAULT 0,
    [IdCliente] INT NOT NULL DEFAULT 0,
    [IdRepresentante] INT NULL,
    [NumeroContrato] NVARCHAR(100) NULL,
    [DataInicio] DATETIME NOT NULL,
    [DataTermino] DATETIME NOT NULL,
    [Observacao] NVARCHAR(MAX) NULL,
    [Ativo] SMALLINT NOT NULL DEFAULT 0,
    [NomeDoProjeto] NVARCHAR(MAX) NULL,
    [SituacaoDoProjeto] NVARCHAR(MAX) NULL,
    [NomeDoIndiceDeReajuste] NVARCHAR(MAX) NULL,
    [DataDoUltimoReajuste] DATETIME NULL,
    [FormaDeCobranca] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ContratoDeVendaDeGraos] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdAnoAgricola] INT NOT NULL DEFAULT 0,
    [DataDoContrato] DATETIME NOT NULL,
    [Tipo] NVARCHAR(MAX) NULL,
    [Criterio] NVARCHAR(MAX) NULL,
    [ResponsabilidadeDoFrete] NVARCHAR(MAX) NULL,
    [Numero] NVARCHAR(MAX) NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [IdCliente] INT NOT NULL DEFAULT 0,
    [IdItemDeEstoque] INT NOT NULL DEFAULT 0,
    [LocalDeEntrega] NVARCHAR(MAX) NULL,
    [VolumeNegociado] INT NOT NULL DEFAULT 0,
    [PrecoDeVenda] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Custos] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Observacoes] NVARCHAR(MAX) NULL,
    [NumeroDoContratoDoCliente] NVARCHAR(MAX) NULL,
    [Situacao] NVARCHAR(MAX) NULL,
    [IdUnidadeDeNegocio] INT NOT NULL DEFAULT 0,
    [DispensaFatura] SMALLINT NOT NULL DEFAULT 0,
    [IdCorretor] INT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ControleNotasFiscais] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [NumeroDaUltimaNota] INT NOT NULL DEFAULT 0,
    [NumeroDoUltimoLoteDeRPS] INT NOT NULL DEFAULT 0,
    [NumeroDoUltimoRPS] INT NOT NULL DEFAULT 0,
    [Serie] NVARCHAR(MAX) NULL,
    [TipoDeNota] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ControleNsu] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [CnpjCpfDestinatario] NVARCHAR(MAX) NULL,
    [UltimoNsu] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [CorrespondenciaCfop] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Atividade] NVARCHAR(MAX) NULL,
    [Cfop] INT NOT NULL DEFAULT 0,
    [CfopCorrespondente] INT NOT NULL DEFAULT 0,
    [Procedencia] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [CTe] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [IdInscricaoEstadual] INT NOT NULL DEFAULT 0,
    [IdCfop] INT NOT NULL DEFAULT 0,
    [IdNaturezaOperacao] INT NOT NULL DEFAULT 0,
    [CodigoDaUFEmitente] INT NOT NULL DEFAULT 0,
    [CodigoDoMunicipioEnvio] NVARCHAR(MAX) NULL,
    [NomeDoMunicipioEnvio] NVARCHAR(MAX) NULL,
    [SiglaDaUFEnvio] NVARCHAR(MAX) NULL,
    [CodigoDoCTe] NVARCHAR(MAX) NULL,
    [ModeloDoDocumento] SMALLINT NOT NULL DEFAULT 0,
    [SerieDoCTe] NVARCHAR(MAX) NULL,
    [NumeroDoCTe] NVARCHAR(MAX) NULL,
    [DataDeEmissao] DATETIME NOT NULL,
    [FormatoDeImpressao] SMALLINT NOT NULL DEFAULT 0,
    [FormaDeEmissao] SMALLINT NOT NULL DEFAULT 0,
    [DigitoVerificadorDoCTe] NVARCHAR(MAX) NULL,
    [Ambiente] NVARCHAR(MAX) NULL,
    [TipoDeCTe] SMALLINT NOT NULL DEFAULT 0,
    [VersaoDoProcessoDeEmissao] NVARCHAR(MAX) NULL,
    [IsGlobalizado] SMALLINT NOT NULL DEFAULT 0,
    [Modal] SMALLINT NOT NULL DEFAULT 0,
    [TipoDeServico] SMALLINT NOT NULL DEFAULT 0,
    [IsRetira] SMALLINT NOT NULL DEFAULT 0,
    [DetalhesRetirada] NVARCHAR(MAX) NULL,
    [IndicadorIcmsTomador] SMALLINT NOT NULL DEFAULT 0,
    [TipoDeTomador] SMALLINT NOT NULL DEFAULT 0,
    [IdTomador] INT NULL,
    [IdRemetente] INT NOT NULL DEFAULT 0,
    [IdExpedidor] INT NULL,
    [IdDestinatario] INT NOT NULL DEFAULT 0,
    [IdRecebedor] INT NULL,
    [IdMunicipioInicio] INT NOT NULL DEFAULT 0,
    [IdMunicipioFim] INT NOT NULL DEFAULT 0,
    [ValorTotalPrestacaoServico] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorAReceber] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [CstIcms] NVARCHAR(MAX) NULL,
    [ValorBcIcms] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [AliquotaIcms] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorIcms] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PercReducaoBcIcms] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorBcIcmsStRetido] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [AliquotaIcmsStRetido] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorIcmsStRetido] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorCreditoIcms] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PercReducaoBcIcmsOutraUF] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorBcIcmsOutraUF] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [AliquotaIcmsOutraUF] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorIcmsOutraUF] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorTotalTributos] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorBcUFFim] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [AliquotaFcpUFFim] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [AliquotaIcmsUFFim] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [AliquotaIcmsInter] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorFcpUFFim] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorIcmsUFFim] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorIcmsUFIni] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [IndicadorSimplesNacional] SMALLINT NOT NULL DEFAULT 0,
    [SituacaoCTe] NVARCHAR(MAX) NULL,
    [NumeroReciboSefaz] NVARCHAR(MAX) NULL,
    [ChaveDeAcesso] NVARCHAR(MAX) NULL,
    [NumeroProtocoloAutorizacao] NVARCHAR(MAX) NULL,
    [InfoAdicionaisFisco] NVARCHAR(MAX) NULL,
    [InfoComplementaresContribuinte] NVARCHAR(MAX) NULL,
    [ValorTotalDaCarga] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ProdutoPredominante] NVARCHAR(MAX) NULL,
    [OutrasCaracteristicasDaCarga] NVARCHAR(MAX) NULL,
    [ValorTotalDaCargaAverbacao] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ArquivoXml] NVARCHAR(MAX) NULL,
    [ValorOriginalDaFatura] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDoDescontoDaFatura] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorLiquidoDaFatura] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [IdMDFe] INT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Cultura] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Nome] NVARCHAR(MAX) NULL,
    [Comercial] INT NOT NULL DEFAULT 0,
    [Cobertura] INT NOT NULL DEFAULT 0,
    [Ativo] INT NOT NULL DEFAULT 0,
    [IdUnidadeDeMedida] INT NOT NULL DEFAULT 0,
    [IdContaCulturasEmFormacao] INT NULL,
    [IdContaCmv] INT NULL,
    [FatorDeConversaoBushelSaca] DECIMAL(12,6) NOT NULL DEFAULT 0,
    [PesoEspecifico] INT NOT NULL DEFAULT 0,
    [IdContaDeReceita] INT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [CustoDeArmazenagem] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Ano] INT NOT NULL DEFAULT 0,
    [BaseDeCalculo] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [CustoArmazenagem] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [CustoRecepcao] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Entradas] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Estoque] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [IdItemDeEstoque] INT NOT NULL DEFAULT 0,
    [IdLocalDeArmazenagem] INT NOT NULL DEFAULT 0,
    [Mes] INT NOT NULL DEFAULT 0,
    [QuebraTecnica] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Quinzena] INT NOT NULL DEFAULT 0,
    [Saidas] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [CustoFabrilRacoes] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdGranja] INT NOT NULL DEFAULT 0,
    [Ano] SMALLINT NOT NULL DEFAULT 0,
    [Mes] SMALLINT NOT NULL DEFAULT 0,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [CustoVariavelDeLavoura] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdVersao] INT NOT NULL DEFAULT 0,
    [IdLavoura] INT NOT NULL DEFAULT 0,
    [IdContaContabil] INT NOT NULL DEFAULT 0,
    [IdItemDeEstoque] INT NULL,
    [IdServico] INT NULL,
    [CoeficienteDeUso] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [NumeroDeAplicacoes] INT NOT NULL DEFAULT 0,
    [PrecoDeCompra] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [CustoPorUnidadeDeArea] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [CustoVariavelTotal] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [DeducaoDeBaseDeClassificaoDeGraos] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdVariavel] INT NOT NULL DEFAULT 0,
    [IdVariavelDeducao] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [DescontoEmFatura] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdFatura] INT NOT NULL DEFAULT 0,
    [IdContaContabil] INT NOT NULL DEFAULT 0,
    [NomeDoDesconto] NVARCHAR(MAX) NULL,
    [Percentagem] DECIMAL(12,6) NOT NULL DEFAULT 0,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [DescontoEmFaturaPadrao] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdContaContabil] INT NOT NULL DEFAULT 0,
    [IdFaturaPadrao] INT NOT NULL DEFAULT 0,
    [Percentagem] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [DescontoEmFolhaDePagamento] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdFolha] INT NOT NULL DEFAULT 0,
    [IdEvento] INT NOT NULL DEFAULT 0,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [DescontoEmRomaneio] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdRomaneio] INT NOT NULL DEFAULT 0,
    [IdVariavel] INT NOT NULL DEFAULT 0,
    [IsDescontoFixado] BIT NOT NULL DEFAULT 0,
    [PercentagemDesconto] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PercentagemObservada] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PesoBase] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PesoDesconto] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Tipo] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [DescricaoParaNotaDeDebito] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Descricao] NVARCHAR(200) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [DestinoDeBatelada] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdBatelada] INT NOT NULL DEFAULT 0,
    [IdItemDePedido] INT NOT NULL DEFAULT 0,
    [Quantidade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [DeterminacaoDeUmidade] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [DataEHora] DATETIME NOT NULL,
    [PlacaDoVeiculo] NVARCHAR(MAX) NULL,
    [NumeroDoLote] NVARCHAR(MAX) NULL,
    [NumeroDaAmostra] INT NULL,
    [NomeDoProduto] NVARCHAR(MAX) NULL,
    [Umidade] DECIMAL(29,10) NULL,
    [Temperatura] DECIMAL(29,10) NULL,
    [PesoHectolitrico] DECIMAL(29,10) NULL,
    [Impurezas] DECIMAL(29,10) NULL,
    [Avariados] DECIMAL(29,10) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [DocumentoEmMoedaEstrangeira] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [TipoDeDocumento] NVARCHAR(MAX) NULL,
    [IdDocumento] INT NOT NULL DEFAULT 0,
    [IdMoeda] INT NOT NULL DEFAULT 0,
    [ValorPrincipal] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDosJuros] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorTotal] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [DataDoCambioInicial] DATETIME NOT NULL,
    [DataDoCambioFinal] DATETIME NOT NULL,
    [TaxaDeCambioInicial] FLOAT NOT NULL DEFAULT 0,
    [TaxaDeCambioFinal] FLOAT NOT NULL DEFAULT 0,
    [ValorPrincipalAoCambioInicial] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDosJurosAoCambioInicial] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorTotalAoCambioInicial] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorPrincipalAoCambioFinal] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDosJurosAoCambioFinal] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorTotalAoCambioFinal] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDaVariacaoCambialDoPrincipal] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDaVariacaoCambialDosJuros] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDaVariacaoCambialTotal] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [IdSituacaoDoCambio] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [DocumentoReceber] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ElementoDeInterface] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdElementoPai] INT NULL,
    [Nome] NVARCHAR(MAX) NULL,
    [Disponivel] SMALLINT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Empenho] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [NumeroEmpenho] VARCHAR(20) NULL,
    [NumeroDotacao] VARCHAR(20) NULL,
    [DataInicioVigencia] DATE NOT NULL,
    [DataTerminoVigencia] DATE NOT NULL,
    [ValorPecas] DECIMAL(16,5) NOT NULL DEFAULT 0,
    [ValorServicos] DECIMAL(16,5) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Empresa] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Nome] NVARCHAR(MAX) NULL,
    [Natureza] NVARCHAR(MAX) NULL,
    [CnpjCpf] NVARCHAR(MAX) NULL,
    [CpfProdutorRural] NVARCHAR(MAX) NULL,
    [Ativa] SMALLINT NOT NULL DEFAULT 0,
    [RazaoSocial] NVARCHAR(MAX) NULL,
    [Logotipo] IMAGE NULL,
    [SerieNFServicos] NVARCHAR(MAX) NULL,
    [MunicipioNFSe] NVARCHAR(MAX) NULL,
    [OptanteSimplesNacional] NVARCHAR(MAX) NULL,
    [NaturezaTributacaoMunicipal] INT NULL,
    [IdRegimeTributacaoMunicipal] INT NULL,
    [IncentivadorCultural] NVARCHAR(MAX) NULL,
    [NumeroCertificadoNFSe] NVARCHAR(MAX) NULL,
    [AtividadePrincipal] NVARCHAR(MAX) NULL,
    [Telefone] NVARCHAR(MAX) NULL,
    [Email] NVARCHAR(MAX) NULL,
    [NomeCertificadoNFe] NVARCHAR(MAX) NULL,
    [CodigoRegimeTributario] INT NOT NULL DEFAULT 0,
    [ControlarComprasPorEmpenho] SMALLINT NOT NULL DEFAULT 0,
    [IdEmpresaPrincipal] INT NULL,
    [UrlWebServiceNFSe] NVARCHAR(MAX) NULL,
    [UrlWebServiceHomologacaoNFSe] NVARCHAR(MAX) NULL,
    [SenhaWebServiceNFSe] NVARCHAR(MAX) NULL,
    [IsPossuiIncentivoFiscalMunicipio] SMALLINT NOT NULL DEFAULT 0,
    [IsAmbienteDeProducaoNFSe] SMALLINT NOT NULL DEFAULT 0,
    [NumeroCertificadoCTe] NVARCHAR(MAX) NULL,
    [Rntrc] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [EnderecoDeEmpresa] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [Logradouro] NVARCHAR(MAX) NULL,
    [Numero] NVARCHAR(MAX) NULL,
    [Complemento] NVARCHAR(MAX) NULL,
    [Bairro] NVARCHAR(MAX) NULL,
    [Cep] NVARCHAR(MAX) NULL,
    [IsCorrespondencia] INT NOT NULL DEFAULT 0,
    [IsEntrega] INT NOT NULL DEFAULT 0,
    [IsCobranca] INT NOT NULL DEFAULT 0,
    [IsFaturamento] INT NOT NULL DEFAULT 0,
    [IsSede] INT NOT NULL DEFAULT 0,
    [InscricaoEstadual] NVARCHAR(MAX) NULL,
    [Roteiro] NVARCHAR(MAX) NULL,
    [IdMunicipio] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [EnderecoDeEstoque] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdItem] INT NOT NULL DEFAULT 0,
    [IdLocal] INT NOT NULL DEFAULT 0,
    [Prateleira] NVARCHAR(MAX) NULL,
    [Secao] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [EntregaDeCompra] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdItemDeOrdemDeCompra] INT NOT NULL DEFAULT 0,
    [IdItemDeNotaFiscalDeFornecedor] INT NOT NULL DEFAULT 0,
    [Quantidade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PrecoUnitario] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [EntregaDeContratoDeVendaDeGraos] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdContratoDeVenda] INT NOT NULL DEFAULT 0,
    [DataInicial] DATETIME NOT NULL,
    [DataFinal] DATETIME NOT NULL,
    [Quantidade] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Equivalencia] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Dominio] NVARCHAR(MAX) NULL,
    [Variavel] NVARCHAR(MAX) NULL,
    [ValorOriginal] NVARCHAR(MAX) NULL,
    [ValorEquivalente] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [EquivalenciaFornecedor] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdFornecedor] INT NOT NULL DEFAULT 0,
    [Classe] NVARCHAR(MAX) NULL,
    [Valor] NVARCHAR(MAX) NULL,
    [IdEquivalente] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ErroDeImportacaoDeDados] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdImportacao] INT NOT NULL DEFAULT 0,
    [SequenciaDoItem] INT NULL,
    [Sequencia] INT NOT NULL DEFAULT 0,
    [DescricaoDoErro] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Evento] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [DataEHoraDaCriacao] DATETIME NOT NULL,
    [IdUsuario] INT NOT NULL DEFAULT 0,
    [Origem] NVARCHAR(MAX) NULL,
    [IdOrigem] INT NOT NULL DEFAULT 0,
    [Classe] NVARCHAR(MAX) NULL,
    [Dados] NVARCHAR(MAX) NULL,
    [DataEHoraDoProcessamento] DATETIME NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [EventoDeFolhaDePagamento] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdContaContabilADebitar] INT NULL,
    [IdContaContabilACreditar] INT NULL,
    [Codigo] NVARCHAR(MAX) NULL,
    [Nome] NVARCHAR(MAX) NULL,
    [Tipo] NVARCHAR(MAX) NULL,
    [Categoria] NVARCHAR(MAX) NULL,
    [Situacao] SMALLINT NOT NULL DEFAULT 0,
    [IdContaCreditoLiquidoAPagar] INT NULL,
    [IdContaDebitoSalarioMensal] INT NULL,
    [IdContaDebitoDecimoTerceiro] INT NULL,
    [IdContaDebitoProLabore] INT NULL,
    [IdContaDebitoAdtoSalario] INT NULL,
    [IdContaDebitoAdtoDecimoTerceiro] INT NULL,
    [IdContaDebitoFerias] INT NULL,
    [IdContaDebitoRescisao] INT NULL,
    [IdContaDebitoAutonomos] INT NULL,
    [IdContaDebitoTributo] INT NULL,
    [IdContaCreditoSalarioMensal] INT NULL,
    [IdContaCreditoDecimoTerceiro] INT NULL,
    [IdContaCreditoProLabore] INT NULL,
    [IdContaCreditoAdtoSalario] INT NULL,
    [IdContaCreditoAdtoDecimoTerceiro] INT NULL,
    [IdContaCreditoFerias] INT NULL,
    [IdContaCreditoRescisao] INT NULL,
    [IdContaCreditoAutonomos] INT NULL,
    [IdContaCreditoTributo] INT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [EventoDeIntegracaoDORNEVO] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [DataEHoraDaCriacao] DATETIME NOT NULL,
    [IdUsuario] INT NOT NULL DEFAULT 0,
    [Origem] NVARCHAR(MAX) NULL,
    [IdOrigem] INT NOT NULL DEFAULT 0,
    [Classe] NVARCHAR(MAX) NULL,
    [Dados] NVARCHAR(MAX) NULL,
    [DataEHoraDoProcessamento] DATETIME NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [EventoFinanceiro] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Nome] NVARCHAR(200) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [EventoNotaFiscalDeSaida] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdNota] INT NOT NULL DEFAULT 0,
    [CodigoSituacao] NVARCHAR(MAX) NULL,
    [NomeEvento] NVARCHAR(MAX) NULL,
    [NumeroProtocolo] NVARCHAR(MAX) NULL,
    [DataEHora] DATETIME NOT NULL,
    [ArquivoXml] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ExcecaoDORNEVO] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdLeitura] INT NOT NULL DEFAULT 0,
    [Objeto] NVARCHAR(MAX) NULL,
    [IdObjeto] INT NOT NULL DEFAULT 0,
    [Numero] INT NOT NULL DEFAULT 0,
    [Descricao] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ExploracaoDeImovelRural] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdImovel] INT NOT NULL DEFAULT 0,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [DataInicial] DATETIME2 NOT NULL,
    [DataFinal] DATETIME2 NULL,
    [CodigoDoTipoDeExploracao] SMALLINT NOT NULL DEFAULT 0,
    [PercentagemDeParticipacao] DECIMAL(16,5) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ExportacaoContabil] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [DataDeRealizacao] DATETIME NOT NULL,
    [DataInicial] DATETIME NOT NULL,
    [DataFinal] DATETIME NOT NULL,
    [SistemaDeContabilidade] NVARCHAR(MAX) NULL,
    [NumeroDeLancamentos] INT NOT NULL DEFAULT 0,
    [ValorTotal] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ExportacaoDeDados] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Tipo] NVARCHAR(MAX) NULL,
    [DataEHora] DATETIME NOT NULL,
    [IdUsuario] INT NOT NULL DEFAULT 0,
    [IdUnidadeDeNegocio] INT NOT NULL DEFAULT 0,
    [DataInicial] DATETIME NOT NULL,
    [DataFinal] DATETIME NOT NULL,
    [Sumario] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ExportacaoDeNotasFiscaisDeServicos] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ExportacaoEFD] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdInscricaoEstadual] INT NOT NULL DEFAULT 0,
    [DataDeRealizacao] DATETIME NOT NULL,
    [CodigoFinalidade] NVARCHAR(MAX) NULL,
    [DataInicial] DATETIME NOT NULL,
    [DataFinal] DATETIME NOT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ExportacaoIRPF] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [DataDeRealizacao] DATETIME NOT NULL,
    [DataInicial] DATETIME NOT NULL,
    [DataFinal] DATETIME NOT NULL,
    [SistemaDeContabilidade] NVARCHAR(MAX) NULL,
    [NumeroDeLancamentos] INT NOT NULL DEFAULT 0,
    [ValorTotal] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Fabricacao] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Data] DATETIME NOT NULL,
    [IdProduto] INT NOT NULL DEFAULT 0,
    [IdLocalDeArmazenagemDoProduto] INT NOT NULL DEFAULT 0,
    [NumeroDoLoteDoProduto] NVARCHAR(MAX) NULL,
    [QuantidadeDeProduto] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [NumeroProducao] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [FaixaDeCustoDeRecepcao] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdTabela] INT NOT NULL DEFAULT 0,
    [Umidade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [CustoPorTonelada] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [FaixaDePrazoDePagamento] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [ValorLimite] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Fatura] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdAnoAgricola] INT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [IdUnidadeDeNegocio] INT NULL,
    [IdCliente] INT NOT NULL DEFAULT 0,
    [IdFaturaPadrao] INT NULL,
    [DataDeEmissao] DATETIME NOT NULL,
    [ValorTotalBruto] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorLiquidoDosItens] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorTotalLiquido] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDescontoComercial] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDescontoCalculado] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [BaseDeCalculoDosDescontos] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Observacoes] NVARCHAR(MAX) NULL,
    [TipoDeFatura] NVARCHAR(MAX) NULL,
    [ValorDoFrete] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDevolucoes] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [IdImovelRural] INT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [FaturaDeFornecedor] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Uid] UNIQUEIDENTIFIER NOT NULL,
    [IdFornecedor] INT NOT NULL DEFAULT 0,
    [DataDeEntrada] DATETIME NOT NULL,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [FaturaPadrao] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Nome] NVARCHAR(200) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Faturavel] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [IdCliente] INT NOT NULL DEFAULT 0,
    [IdSacado] INT NOT NULL DEFAULT 0,
    [Origem] NVARCHAR(MAX) NULL,
    [IdOrigem] INT NOT NULL DEFAULT 0,
    [Descricao] NVARCHAR(MAX) NULL,
    [Quantidade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [UnidadeDeMedida] NVARCHAR(MAX) NULL,
    [ValorUnitario] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorTotal] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [DataDeVencimento] DATETIME NOT NULL,
    [IdItemDeNotaFiscal] INT NULL,
    [IdItemDeRecibo] INT NULL,
    [Situacao] NVARCHAR(MAX) NULL,
    [ValorMateriais] DECIMAL(29,10) NULL,
    [ValorServicos] DECIMAL(29,10) NULL,
    [NumeroDaNotaDeEmpenho] NVARCHAR(MAX) NULL,
    [NumeroDaDotacao] NVARCHAR(MAX) NULL,
    [NomeDoDepartamento] NVARCHAR(MAX) NULL,
    [NomeDaUnidade] NVARCHAR(MAX) NULL,
    [NomeDoCentroDeCustos] NVARCHAR(MAX) NULL,
    [PlacaOuIdentificacao] NVARCHAR(MAX) NULL,
    [DataDeCriacao] DATETIME NULL,
    [Observacoes] NVARCHAR(MAX) NULL,
    [NumerosNFsCanceladas] NVARCHAR(MAX) NULL,
    [ValorAjuste] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Fazenda] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Ativa] INT NOT NULL DEFAULT 0,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [Nome] NVARCHAR(200) NULL,
    [InscricaoEstadual] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [FichaDeAplicacaoDeInsumos] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdAnoAgricola] INT NOT NULL DEFAULT 0,
    [IdFazenda] INT NOT NULL DEFAULT 0,
    [IdLocalDeArmazenagem] INT NOT NULL DEFAULT 0,
    [DataDaAplicacao] DATETIME NOT NULL,
    [NomeDoAutor] NVARCHAR(MAX) NULL,
    [DataAtualizacao] DATETIME NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [FiltroDeFluxoDeCaixa] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [ConsiderarContasAPagarVencidas] BIT NOT NULL DEFAULT 0,
    [ConsiderarContasAReceberVencidas] BIT NOT NULL DEFAULT 0,
    [ConsiderarOrdensDeCompra] BIT NOT NULL DEFAULT 0,
    [ConsiderarServicosAFaturar] BIT NOT NULL DEFAULT 0,
    [CriterioVencimento] INT NOT NULL DEFAULT 0,
    [DataAlteracao] DATETIME NOT NULL,
    [IdUsuario] INT NOT NULL DEFAULT 0,
    [Nome] NVARCHAR(200) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [FixacaoDePreco] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdContrato] INT NOT NULL DEFAULT 0,
    [NumeroDoContratoDeFixacao] NVARCHAR(100) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [FolhaDePagamento] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [IdCentroDeCusto] INT NOT NULL DEFAULT 0,
    [IdAnoAgricola] INT NOT NULL DEFAULT 0,
    [DataDeReferencia] DATETIME NOT NULL,
    [DataDeLancamento] DATETIME NOT NULL,
    [Historico] NVARCHAR(MAX) NULL,
    [ContemProventos] SMALLINT NOT NULL DEFAULT 0,
    [ValorTotalLiquido] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [MatriculaCEI] NVARCHAR(MAX) NULL,
    [IdFuncionario] INT NULL,
    [Categoria] NVARCHAR(MAX) NULL,
    [IdImovelRural] INT NULL,
    [IsConferida] SMALLINT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [FolhaDeServicos] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [DataDeAbertura] DATETIME NOT NULL,
    [DataDeReferenciaFinal] DATETIME NULL,
    [DataDeVencimento] DATETIME NULL,
    [DescricaoDosServicos] NVARCHAR(MAX) NULL,
    [DescricaoParaNF] NVARCHAR(MAX) NULL,
    [IdCliente] INT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [IdSacado] INT NULL,
    [Profissional] NVARCHAR(MAX) NULL,
    [ValorTotal] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorUnitario] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [FormulaDeRacao] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [DataDaAtivacao] DATETIME NULL,
    [DataDaImplantacao] DATETIME NULL,
    [DataDaInativacao] DATETIME NULL,
    [IdProduto] INT NOT NULL DEFAULT 0,
    [IdUsuario] INT NOT NULL DEFAULT 0,
    [PercentagemMilhoSeco] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PercentagemMilhoUmido] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Versao] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Granja] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdLocalDeArmazenagem] INT NOT NULL DEFAULT 0,
    [IdUnidadeDeNegocio] INT NOT NULL DEFAULT 0,
    [Nome] NVARCHAR(200) NULL,
    [Situacao] BIT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [GrauDeContaContabil] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Digitos] INT NOT NULL DEFAULT 0,
    [Grau] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [GrupoDaDemonstracaoDeFluxoDeCaixa] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Nome] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [GrupoDeEstoque] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Nome] NVARCHAR(MAX) NULL,
    [Ativo] INT NOT NULL DEFAULT 0,
    [IdContaOrcamento] INT NULL,
    [IdContaContabil] INT NOT NULL DEFAULT 0,
    [IdCustoDespesa] INT NULL,
    [idContaMercadoriasAReceber] INT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ImovelRural] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Matricula] CHAR(8) NULL,
    [Nirf] VARCHAR(16) NULL,
    [Caepf] VARCHAR(9) NULL,
    [IdInscricaoEstadual] INT NULL,
    [IsImovelPrincipalDaInscricao] SMALLINT NOT NULL DEFAULT 0,
    [IsHabilitadoParaLancamentos] SMALLINT NOT NULL DEFAULT 0,
    [Nome] TEXT NULL,
    [Endereco] TEXT NULL,
    [Numero] VARCHAR(60) NULL,
    [Complemento] TEXT NULL,
    [Bairro] TEXT NULL,
    [IdMunicipio] INT NOT NULL DEFAULT 0,
    [Cep] VARCHAR(8) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ImportacaoDeDados] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Tipo] NVARCHAR(MAX) NULL,
    [DataDaTransacao] DATETIME NOT NULL,
    [DataEHora] DATETIME NOT NULL,
    [IdUsuario] INT NOT NULL DEFAULT 0,
    [IdUnidadeDeNegocio] INT NULL,
    [Sumario] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Imposto] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [Nome] NVARCHAR(200) NULL,
    [ValorMinimoRetencao] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ImpostoSobreNotaFiscal] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [TipoDeNota] NVARCHAR(MAX) NULL,
    [IdNota] INT NOT NULL DEFAULT 0,
    [IdImposto] INT NOT NULL DEFAULT 0,
    [Aliquota] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PercentagemRetencao] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [BaseDeCalculoDoImposto] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [BaseDeCalculoDaRetencao] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDevido] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorRetido] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [AliquotaFormacaoDePreco] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorFormacaoDePreco] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [IngredienteDeBatelada] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdBatelada] INT NOT NULL DEFAULT 0,
    [IdProduto] INT NOT NULL DEFAULT 0,
    [Quantidade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [CustoMedio] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [InscricaoEstadual] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Numero] NVARCHAR(MAX) NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [Nome] NVARCHAR(MAX) NULL,
    [Ativa] SMALLINT NOT NULL DEFAULT 0,
    [IdEndereco] INT NULL,
    [SerieNF] NVARCHAR(MAX) NULL,
    [IsNumeracaoAutomatica] SMALLINT NOT NULL DEFAULT 0,
    [IsEmissaoDeNFeHabilitada] SMALLINT NOT NULL DEFAULT 0,
    [AmbienteNFe] NVARCHAR(MAX) NULL,
    [ModoNFe] NVARCHAR(MAX) NULL,
    [DataEHoraContingencia] DATETIME NULL,
    [PerfilEFD] NVARCHAR(MAX) NULL,
    [IdContabilista] INT NULL,
    [PossuiDireitoCreditoIcms] SMALLINT NOT NULL DEFAULT 0,
    [IndicadorAtividadeSped] SMALLINT NULL,
    [SerieMDFe] NVARCHAR(MAX) NULL,
    [IsNumeracaoAutomaticaMDFe] SMALLINT NOT NULL DEFAULT 0,
    [AmbienteMDFe] NVARCHAR(MAX) NULL,
    [SerieCTe] NVARCHAR(MAX) NULL,
    [IsNumeracaoAutomaticaCTe] SMALLINT NOT NULL DEFAULT 0,
    [AmbienteCTe] NVARCHAR(MAX) NULL,
    [ModoCTe] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [InsumoDeOrdemDeServico] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdOrdemDeServico] INT NOT NULL DEFAULT 0,
    [IdItemDeEstoque] INT NOT NULL DEFAULT 0,
    [Dose] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [QuantidadeTotal] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [DosePorTanque] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [InsumoDePesagemVacinacao] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdPesagemVacinacao] INT NOT NULL DEFAULT 0,
    [IdItemDeEstoque] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [IntegracaoDeNotaFiscalDeFornecedor] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Data] DATETIME NOT NULL,
    [DataVencimento] DATETIME NULL,
    [IdNotaFiscal] INT NOT NULL DEFAULT 0,
    [IdObjeto] INT NOT NULL DEFAULT 0,
    [TipoDeIntegracao] NVARCHAR(MAX) NULL,
    [UidFatura] UNIQUEIDENTIFIER NOT NULL,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDoObjeto] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [InutilizacaoDeNFes] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Data] DATETIME NOT NULL,
    [IdInscricaoEstadual] INT NOT NULL DEFAULT 0,
    [ModeloNFe] NVARCHAR(MAX) NULL,
    [SerieNFe] NVARCHAR(MAX) NULL,
    [NumeroInicialNFe] INT NOT NULL DEFAULT 0,
    [NumeroFinalNFe] INT NOT NULL DEFAULT 0,
    [Justificativa] NVARCHAR(MAX) NULL,
    [Situacao] NVARCHAR(MAX) NULL,
    [ArquivoXml] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [InventarioDeRacoesEmGranja] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdGranja] INT NOT NULL DEFAULT 0,
    [IdLocalDeArmazenagem] INT NOT NULL DEFAULT 0,
    [IdAnoAgricola] INT NOT NULL DEFAULT 0,
    [Ano] INT NOT NULL DEFAULT 0,
    [Mes] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ItemDeApontamentoDeMaoDeObra] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdApontamento] INT NOT NULL DEFAULT 0,
    [IdFuncionario] INT NOT NULL DEFAULT 0,
    [HorasTrabalhadas] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Producao] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Remuneracao] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ItemDeAutorizacaoDePagamento] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdContaAPagar] INT NOT NULL DEFAULT 0,
    [IdAutorizacao] INT NOT NULL DEFAULT 0,
    [ValorAutorizado] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ItemDeClassificacaoDeProduto] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdClassificacao] INT NOT NULL DEFAULT 0,
    [IdVariavel] INT NOT NULL DEFAULT 0,
    [QuantidadeBase] INT NOT NULL DEFAULT 0,
    [Leitura] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PercentagemDesconto] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [QuantidadeDesconto] INT NOT NULL DEFAULT 0,
    [IsDescontoFixado] SMALLINT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ItemDeClassificacaoNoDestino] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdItemDeConfirmacaoDeEntrega] INT NOT NULL DEFAULT 0,
    [IdVariavel] INT NOT NULL DEFAULT 0,
    [QuantidadeBase] INT NOT NULL DEFAULT 0,
    [Leitura] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PercentagemDesconto] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [QuantidadeDesconto] INT NOT NULL DEFAULT 0,
    [IsDescontoFixado] SMALLINT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ItemDeConfirmacaoDeEntrega] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdConfirmacao] INT NOT NULL DEFAULT 0,
    [IdItemDeNota] INT NOT NULL DEFAULT 0,
    [Quantidade] DECIMAL(29,10) NULL,
    [ValorUnitario] DECIMAL(17,10) NULL,
    [ValorTotal] DECIMAL(29,10) NULL,
    [IdTabelaDeClassificacao] INT NULL,
    [QuantidadeBaseClassificacao] INT NULL,
    [PesoBruto] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Tara] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PesoLiquido] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ItemDeContratoDeServicos] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdContrato] INT NOT NULL DEFAULT 0,
    [IdServico] INT NOT NULL DEFAULT 0,
    [DescricaoParaNF] NVARCHAR(MAX) NULL,
    [FormaDeRemuneracao] NVARCHAR(MAX) NULL,
    [ValorTotal] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [DiaDeVencimento] INT NOT NULL DEFAULT 0,
    [VencimentoPrimeiraFatura] DATETIME NULL,
    [Comissao] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [IdSacado] INT NOT NULL DEFAULT 0,
    [IdContaDeReceita] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ItemDeEstoque] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Nome] NVARCHAR(MAX) NULL,
    [Ativo] INT NOT NULL DEFAULT 0,
    [IdGrupo] INT NOT NULL DEFAULT 0,
    [Codigo] NVARCHAR(MAX) NULL,
    [IdUnidade] INT NOT NULL DEFAULT 0,
    [IdCultura] INT NULL,
    [ExigeRequisicao] INT NOT NULL DEFAULT 0,
    [DeduzirDescontos] INT NOT NULL DEFAULT 0,
    [ReferenciaAlternativa] NVARCHAR(MAX) NULL,
    [Aplicacao] NVARCHAR(MAX) NULL,
    [GTIN] NVARCHAR(MAX) NULL,
    [IdTipo] INT NOT NULL DEFAULT 0,
    [ControlarEstoquePorLote] SMALLINT NOT NULL DEFAULT 0,
    [PesagemHabilitada] SMALLINT NOT NULL DEFAULT 0,
    [PesagemObrigatoria] SMALLINT NOT NULL DEFAULT 0,
    [PrecoReferenciaDescontoFrete] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [CodigoNcm] NVARCHAR(MAX) NULL,
    [OrigemMercadoria] NVARCHAR(MAX) NULL,
    [IdUnidadeDeMedidaTributavel] INT NULL,
    [CodigoSped] NVARCHAR(MAX) NULL,
    [CodigoExcecaoIpi] NVARCHAR(MAX) NULL,
    [IdServicoISS] INT NULL,
    [AliquotaIcms] DECIMAL(29,10) NULL,
    [Cest] NVARCHAR(MAX) NULL,
    [CodigoAnp] NVARCHAR(MAX) NULL,
    [NomeAnp] NVARCHAR(MAX) NULL,
    [AliquotaIcmsAdRem] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ItemDeExportacaoDeDados] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdExportacao] INT NOT NULL DEFAULT 0,
    [Sequencia] INT NOT NULL DEFAULT 0,
    [Dados] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ItemDeFatura] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdFatura] INT NOT NULL DEFAULT 0,
    [TipoDeOrigem] NVARCHAR(MAX) NULL,
    [IdOrigem] INT NOT NULL DEFAULT 0,
    [IdContrato] INT NULL,
    [Especificacao] NVARCHAR(MAX) NULL,
    [Quantidade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [UnidadeDeMedida] NVARCHAR(MAX) NULL,
    [PrecoUnitario] DECIMAL(17,6) NOT NULL DEFAULT 0,
    [ValorAcrescimosEDescontos] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorBruto] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorLiquido] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDaBaseDeCalculoDasRetencoes] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ItemDeFiltroDeFluxoDeCaixa] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Classe] NVARCHAR(MAX) NULL,
    [IdFiltro] INT NOT NULL DEFAULT 0,
    [IdObjeto] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ItemDeFolhaDePagamento] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdFolha] INT NOT NULL DEFAULT 0,
    [IdContaContabil] INT NOT NULL DEFAULT 0,
    [Natureza] NVARCHAR(MAX) NULL,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ItemDeFolhaDeServicos] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [DescricaoParaNF] NVARCHAR(MAX) NULL,
    [IdCliente] INT NULL,
    [IdFolhaDeServicos] INT NOT NULL DEFAULT 0,
    [IdSacado] INT NULL,
    [Quantidade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorUnitario] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [IdUnidadeDeMedida] INT NULL,
    [IsTotal] BIT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ItemDeFormulaDeRacao] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdFormulaDeRacao] INT NOT NULL DEFAULT 0,
    [IdProduto] INT NOT NULL DEFAULT 0,
    [Quantidade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ItemDeImobilizado] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdItemPrincipal] INT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [IdCategoria] INT NOT NULL DEFAULT 0,
    [Codigo] NVARCHAR(MAX) NULL,
    [CodigoDeFrota] NVARCHAR(MAX) NULL,
    [Descricao] NVARCHAR(MAX) NULL,
    [Marca] NVARCHAR(MAX) NULL,
    [Modelo] NVARCHAR(MAX) NULL,
    [NumeroDeSerie] NVARCHAR(MAX) NULL,
    [Chassi] NVARCHAR(MAX) NULL,
    [AnoDeFabricacao] INT NOT NULL DEFAULT 0,
    [DataDeAquisicao] DATETIME NOT NULL,
    [DataDaReforma] DATETIME NULL,
    [IdContaContabil] INT NOT NULL DEFAULT 0,
    [IdUnidadeDeMedida] INT NOT NULL DEFAULT 0,
    [Quantidade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Localizacao] NVARCHAR(MAX) NULL,
    [IdUnidadeDeNegocio] INT NULL,
    [IdFazenda] INT NULL,
    [ValorDeAquisicao] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorAtual] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Ativo] INT NOT NULL DEFAULT 0,
    [Observacoes] NVARCHAR(MAX) NULL,
    [ConsomeCombustivel] INT NOT NULL DEFAULT 0,
    [UnidadeDeTrabalho] NVARCHAR(MAX) NULL,
    [TipoDeUso] NVARCHAR(MAX) NULL,
    [Potencia] INT NULL,
    [Capacidade] NVARCHAR(MAX) NULL,
    [Cor] NVARCHAR(MAX) NULL,
    [Placa] NVARCHAR(MAX) NULL,
    [Renavam] NVARCHAR(MAX) NULL,
    [Adquirido] NVARCHAR(MAX) NULL,
    [CpfCnpj] NVARCHAR(MAX) NULL,
    [ValorDeMercado] DECIMAL(29,10) NULL,
    [FrequenciaDeDepreciacao] NVARCHAR(MAX) NULL,
    [VidaUtil] INT NULL,
    [TaxaDeValorResidual] DECIMAL(29,10) NULL,
    [IdContaContabilDepreciacao] INT NULL,
    [IdCentroDeCustoDepreciacao] INT NULL,
    [RelacaoDePosse] NVARCHAR(MAX) NULL,
    [NumeroParcelasCiap] INT NULL,
    [IdInscricaoEstadual] INT NULL,
    [Funcao] NVARCHAR(MAX) NULL,
    [IdItemDeNotaFiscalDeFornecedor] INT NULL,
    [DescricaoDetalhada] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ItemDeImportacaoDeDados] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdImportacao] INT NOT NULL DEFAULT 0,
    [Sequencia] INT NOT NULL DEFAULT 0,
    [Dados] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ItemDeManutencaoAtivoFixo] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdManutencao] INT NOT NULL DEFAULT 0,
    [Descricao] NVARCHAR(MAX) NULL,
    [Quantidade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Unidade] NVARCHAR(MAX) NULL,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ItemDeNotaDeDebito] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdNota] INT NOT NULL DEFAULT 0,
    [DataDoDocumento] DATETIME NOT NULL,
    [NumeroDoDocumento] NVARCHAR(MAX) NULL,
    [IdFornecedor] INT NULL,
    [NomeDoFornecedor] NVARCHAR(MAX) NULL,
    [Descricao] NVARCHAR(MAX) NULL,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Origem] NVARCHAR(MAX) NULL,
    [IdOrigem] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ItemDeNotaFiscalDeFornecedor] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [AliquotaCofins] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [AliquotaCofinsSt] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [AliquotaIcms] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [AliquotaIcmsSt] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [AliquotaPis] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [AliquotaPisSt] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [CfopEntrada] INT NULL,
    [CfopSaida] INT NULL,
    [CodigoDoProduto] NVARCHAR(MAX) NULL,
    [CstCofins] NVARCHAR(MAX) NULL,
    [CstIcmsDestino] NVARCHAR(MAX) NULL,
    [CstIcmsOrigem] NVARCHAR(MAX) NULL,
    [CstPis] NVARCHAR(MAX) NULL,
    [Destino] NVARCHAR(MAX) NULL,
    [Especialidade] NVARCHAR(MAX) NULL,
    [Especificacoes] NVARCHAR(MAX) NULL,
    [GeraCreditoIcms] BIT NOT NULL DEFAULT 0,
    [GeraCreditoIcmsSt] BIT NOT NULL DEFAULT 0,
    [GeraCreditoIpi] BIT NOT NULL DEFAULT 0,
    [IdClassificacaoDeProduto] INT NULL,
    [IdItem] INT NULL,
    [IdItemDeImobilizado] INT NULL,
    [IdItemDeOrdemDeCompra] INT NULL,
    [IdLocalDeArmazenagem] INT NULL,
    [IdLocalDeArmazenagemDeOrigem] INT NULL,
    [IdNota] INT NOT NULL DEFAULT 0,
    [IdUnidade] INT NULL,
    [LeituraHorimetro] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [NumeroDoLote] NVARCHAR(MAX) NULL,
    [Quantidade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [QuantidadeDescontos] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [QuantidadeLiquida] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorAcrescimosEDescontos] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorBcCofins] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorBcCofinsSt] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorBcIcms] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorBcIcmsSt] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorBcPis] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorBcPisSt] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorCofins] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorCofinsSt] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDesconto] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorFinalLiquido] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorFrete] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorIcms] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorIcmsSt] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorIpi] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorLiquido] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorNaoReembolsavel] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorOutrasDespesas] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorPis] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorPisSt] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorRateioFrete] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorSeguro] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorUnitario] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ItemDeNotaFiscalDeSaida] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [AliquotaCofins] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [AliquotaCofinsSt] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [AliquotaIcms] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [AliquotaIcmsDesonerado] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [AliquotaIcmsSt] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [AliquotaIpi] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [AliquotaPis] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [AliquotaPisSt] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [CEnqIpi] NVARCHAR(MAX) NULL,
    [CfopSaida] INT NULL,
    [CodigoBeneficioFiscalUF] NVARCHAR(MAX) NULL,
    [Csosn] NVARCHAR(MAX) NULL,
    [CstCofins] NVARCHAR(MAX) NULL,
    [CstIcms] NVARCHAR(MAX) NULL,
    [CstIpi] NVARCHAR(MAX) NULL,
    [CstPis] NVARCHAR(MAX) NULL,
    [Especificacoes] NVARCHAR(MAX) NULL,
    [IdCentroDeCusto] INT NULL,
    [IdCentroDeCustoDebito] INT NULL,
    [IdContaDebito] INT NULL,
    [IdContaDeReceita] INT NULL,
    [IdContratoDeServicos] INT NULL,
    [IdContratoDeVendaDeGraos] INT NULL,
    [IdImovelRural] INT NULL,
    [IdItem] INT NULL,
    [IdLocalDeArmazenagem] INT NULL,
    [IdNota] INT NOT NULL DEFAULT 0,
    [IdRomaneio] INT NULL,
    [IdUnidadeDeMedida] INT NULL,
    [IdUnidadeDeNegocio] INT NULL,
    [IdUnidadeDeNegocioDebito] INT NULL,
    [IsIsentoDeRetencoes] BIT NOT NULL DEFAULT 0,
    [ModalidadeBcIcms] NVARCHAR(MAX) NULL,
    [ModalidadeBcIcmsSt] NVARCHAR(MAX) NULL,
    [MotivoDesoneracaoIcms] NVARCHAR(MAX) NULL,
    [NumeroDoLote] NVARCHAR(MAX) NULL,
    [PercDiferimentoIcms] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PercReducaoBcIcms] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Quantidade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorAcrescimosEDescontos] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorBcCofins] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorBcCofinsSt] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorBcIcms] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorBcIcmsDesonerado] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorBcIcmsSt] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorBcPis] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorBcPisSt] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorCofins] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorCofinsSt] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDesconto] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorFrete] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorIcms] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorIcmsDesonerado] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorIcmsSt] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorIpi] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorLiquido] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorOutrasDespesas] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorPis] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorPisSt] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorSeguro] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorTotal] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorUnitario] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ItemDeNotaFiscalDeServicos] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdNota] INT NOT NULL DEFAULT 0,
    [IdServico] INT NULL,
    [Descricao] NVARCHAR(MAX) NULL,
    [Quantidade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [UnidadeDeMedida] NVARCHAR(MAX) NULL,
    [ValorUnitario] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [IdContrato] INT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ItemDeOrdemDeCarregamentoDeRacao] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdOrdem] INT NOT NULL DEFAULT 0,
    [IdItemDePedido] INT NOT NULL DEFAULT 0,
    [Quantidade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [IdBatelada] INT NULL,
    [NumeroDaCaixa] INT NULL,
    [NumeroDoLacre] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ItemDeOrdemDeCompra] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdUnidadeDeMedida] INT NULL,
    [Quantidade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [IdOrdem] INT NOT NULL DEFAULT 0,
    [IdItemDeEstoque] INT NOT NULL DEFAULT 0,
    [PrecoUnitario] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ItemDePedidoDeRacao] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdItemDeEstoque] INT NOT NULL DEFAULT 0,
    [IdPedidoDeRacao] INT NOT NULL DEFAULT 0,
    [Quantidade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ItemDePedidoDeVenda] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdPedido] INT NOT NULL DEFAULT 0,
    [IdItemDeEstoque] INT NOT NULL DEFAULT 0,
    [IdLocalDeArmazenagem] INT NULL,
    [IdLavoura] INT NULL,
    [PrecoUnitario] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Quantidade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ItemDePesagemVacinacao] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdPesagemVacinacao] INT NOT NULL DEFAULT 0,
    [IdAnimal] INT NOT NULL DEFAULT 0,
    [IdLocalDeDestino] INT NULL,
    [Peso] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [CodigoAnimal] NVARCHAR(MAX) NULL,
    [CodigoAntigo] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ItemDeReciboDeServicos] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdRecibo] INT NOT NULL DEFAULT 0,
    [IdContaCredito] INT NOT NULL DEFAULT 0,
    [IdUnidadeDeNegocio] INT NOT NULL DEFAULT 0,
    [Descricao] NVARCHAR(MAX) NULL,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ItemDeRequisicaoDeCompra] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Aplicacao] NVARCHAR(MAX) NULL,
    [Destino] NVARCHAR(MAX) NULL,
    [IdItemDeEstoque] INT NULL,
    [IdItemDeImobilizado] INT NULL,
    [IdRequisicaoDeCompra] INT NOT NULL DEFAULT 0,
    [IdUnidadeDeMedida] INT NULL,
    [NomeDoItem] NVARCHAR(MAX) NULL,
    [Observacoes] NVARCHAR(MAX) NULL,
    [Prioridade] NVARCHAR(MAX) NULL,
    [Quantidade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Referencia] NVARCHAR(MAX) NULL,
    [ReferenciaAlternativa] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ItemDeRequisicaoDeMaterial] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdRequisicaoDeMaterial] INT NOT NULL DEFAULT 0,
    [IdItemDeEstoque] INT NOT NULL DEFAULT 0,
    [IdUnidadeDeMedida] INT NOT NULL DEFAULT 0,
    [Quantidade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Destino] NVARCHAR(MAX) NULL,
    [IdItemDeImobilizado] INT NULL,
    [LeituraHorimetro] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Especialidade] NVARCHAR(MAX) NULL,
    [IdContaDebito] INT NULL,
    [NumeroDoLote] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ItemDeTributoSobreFolha] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdTributoSobreFolha] INT NOT NULL DEFAULT 0,
    [IdReceitaESocial] INT NOT NULL DEFAULT 0,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Codigo] NVARCHAR(MAX) NULL,
    [TipoItemTributoSobreFolha] NVARCHAR(MAX) NULL,
    [DescontarDosVencimentos] BIT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [JustificativaDeDiferencaDePesagem] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdPesagem] INT NOT NULL DEFAULT 0,
    [IdUsuario] INT NOT NULL DEFAULT 0,
    [Data] DATETIME NOT NULL,
    [PesoJustificadoEntrada] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PesoJustificadoSaida] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Texto] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [LancamentoContabil] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [IdAnoAgricola] INT NOT NULL DEFAULT 0,
    [DataReferencia] DATETIME NOT NULL,
    [Historico] NVARCHAR(MAX) NULL,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [NumeroDocumento] NVARCHAR(MAX) NULL,
    [Origem] NVARCHAR(MAX) NULL,
    [IdOrigem] INT NOT NULL DEFAULT 0,
    [IsPrevisao] INT NOT NULL DEFAULT 0,
    [IsTransferenciaDeSaldo] INT NOT NULL DEFAULT 0,
    [DataEHoraAtualizacao] DATETIME NOT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [LancamentoIRPF] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdOrigem] INT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [DataReferencia] DATETIME NOT NULL,
    [NumeroDocumento] NVARCHAR(MAX) NULL,
    [Historico] NVARCHAR(MAX) NULL,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [IsEncerramentoDeExercicio] SMALLINT NOT NULL DEFAULT 0,
    [DataEHoraAtualizacao] DATETIME NOT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Lavoura] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Area] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [CoeficienteDeAjuste] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [DataDePlantioFinal] DATETIME NULL,
    [DataDePlantioInicial] DATETIME NULL,
    [DataMedia] DATETIME NULL,
    [Germinacao] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [IdAnoAgricola] INT NOT NULL DEFAULT 0,
    [IdCentroDeCusto] INT NOT NULL DEFAULT 0,
    [IdCultura] INT NOT NULL DEFAULT 0,
    [IdFazenda] INT NOT NULL DEFAULT 0,
    [IdTalhao] INT NULL,
    [IdUnidadeDeNegocio] INT NOT NULL DEFAULT 0,
    [IdVariedade] INT NULL,
    [OrdemDePlantio] INT NULL,
    [PercentagemColhida] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Pms] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Populacao] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Producao] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Produtividade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [QuantidadeTotalDeSementes] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [QuantidadeUnitariaDeSementes] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Safra] NVARCHAR(MAX) NULL,
    [Situacao] BIT NOT NULL DEFAULT 0,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [TipoDeCultura] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [LavouraDeOrdemDeServico] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdOrdemDeServico] INT NOT NULL DEFAULT 0,
    [Sequencia] INT NOT NULL DEFAULT 0,
    [IdLavoura] INT NOT NULL DEFAULT 0,
    [Area] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [LavouraDeOrigemDeNotaFiscalDeSaida] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdItemDeNota] INT NOT NULL DEFAULT 0,
    [IdLavoura] INT NOT NULL DEFAULT 0,
    [Quantidade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Percentagem] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [LeituraDORNEVO] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [DataEHora] DATETIME NOT NULL,
    [IdCliente] INT NOT NULL DEFAULT 0,
    [NumeroDeOrdensDeServico] INT NOT NULL DEFAULT 0,
    [NumeroDeOrcamentos] INT NOT NULL DEFAULT 0,
    [NumeroDeTaxasDeManutencao] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [LicencaCobranca] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdContaCorrente] INT NOT NULL DEFAULT 0,
    [Licenca] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [LocalDeArmazenagem] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [Nome] NVARCHAR(MAX) NULL,
    [IdUnidadeDeNegocio] INT NULL,
    [ArmazenaGraos] INT NOT NULL DEFAULT 0,
    [ArmazenaInsumos] INT NOT NULL DEFAULT 0,
    [ArmazenaCombustivel] INT NOT NULL DEFAULT 0,
    [ArmazenaRacoes] INT NOT NULL DEFAULT 0,
    [CalculaCustosDeArmazenagem] INT NOT NULL DEFAULT 0,
    [InscricaoEstadual] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [LocalDePecuaria] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Ativo] BIT NOT NULL DEFAULT 0,
    [Capacidade] INT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [IdItemDeEstoque] INT NULL,
    [IdUnidadeDeMedidaDaCapacidade] INT NULL,
    [IdUnidadeDeNegocio] INT NULL,
    [Nome] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [LogEstoque] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [DataRecalculo] DATETIME NULL,
    [DataReferencia] DATETIME NOT NULL,
    [IdItem] INT NOT NULL DEFAULT 0,
    [IdLocal] INT NOT NULL DEFAULT 0,
    [NumeroDoLote] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [LogNotificacao] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [DataExecucao] DATETIME NOT NULL,
    [Descricao] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [LoteDeRPS] (
    [Id] INT NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [NumeroDoLote] INT NOT NULL DEFAULT 0,
    [DataRecebimento] DATETIME NULL,
    [NumeroProtocolo] NVARCHAR(MAX) NULL,
    [Situacao] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ManutencaoAgendada] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdRegra] INT NULL,
    [IdItemDeImobilizado] INT NOT NULL DEFAULT 0,
    [IdTipoDeManutencao] INT NOT NULL DEFAULT 0,
    [TipoDeCiclo] NVARCHAR(MAX) NULL,
    [HorimetroPrevisto] INT NULL,
    [KmPrevisto] INT NULL,
    [DataPrevista] DATETIME NULL,
    [HorimetroRealizado] INT NULL,
    [KmRealizado] INT NULL,
    [DataRealizada] DATETIME NULL,
    [Observacoes] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ManutencaoAtivoFixo] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Tipo] NVARCHAR(MAX) NULL,
    [IdItemDeImobilizado] INT NOT NULL DEFAULT 0,
    [DataReferencia] DATETIME NOT NULL,
    [Notas] NVARCHAR(MAX) NULL,
    [HorimetroOdometro] INT NULL,
    [IdAnoAgricola] INT NOT NULL DEFAULT 0,
    [IdFornecedor] INT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [MaquinaDeOrdemDeServico] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdOrdemDeServico] INT NOT NULL DEFAULT 0,
    [IdItemDeImobilizado] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [MateriaPrimaDeFabricacao] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdFabricacao] INT NOT NULL DEFAULT 0,
    [IdItemDeEstoque] INT NOT NULL DEFAULT 0,
    [IdLocalDeArmazenagem] INT NOT NULL DEFAULT 0,
    [NumeroDoLote] NVARCHAR(MAX) NULL,
    [Quantidade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [MDFe] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [IdInscricaoEstadual] INT NOT NULL DEFAULT 0,
    [Ambiente] NVARCHAR(MAX) NULL,
    [SituacaoMDFe] NVARCHAR(MAX) NULL,
    [NumeroReciboSefaz] NVARCHAR(MAX) NULL,
    [ChaveDeAcesso] NVARCHAR(MAX) NULL,
    [NumeroProtocoloAutorizacao] NVARCHAR(MAX) NULL,
    [CodigoDaUFDoEmitente] NVARCHAR(MAX) NULL,
    [TipoDoEmitente] SMALLINT NOT NULL DEFAULT 0,
    [TipoDoTransportador] SMALLINT NOT NULL DEFAULT 0,
    [ModeloDoManifesto] SMALLINT NOT NULL DEFAULT 0,
    [SerieDoManifesto] NVARCHAR(MAX) NULL,
    [NumeroDoManifesto] NVARCHAR(MAX) NULL,
    [CodigoDoManifesto] NVARCHAR(MAX) NULL,
    [DigitoVerificadorDoManifesto] NVARCHAR(MAX) NULL,
    [Modal] SMALLINT NOT NULL DEFAULT 0,
    [DataDeEmissao] DATETIME NOT NULL,
    [TipoDeEmissao] SMALLINT NOT NULL DEFAULT 0,
    [ProcessoDeEmissao] SMALLINT NOT NULL DEFAULT 0,
    [VersaoDoProcessoDeEmissao] NVARCHAR(MAX) NULL,
    [SiglaDaUFInicio] NVARCHAR(MAX) NULL,
    [SiglaDaUFFim] NVARCHAR(MAX) NULL,
    [CodigoDoMunicipioInicio] NVARCHAR(MAX) NULL,
    [NomeDoMunicipioInicio] NVARCHAR(MAX) NULL,
    [VersaoModal] NVARCHAR(MAX) NULL,
    [IsTransportadorTerceirizado] SMALLINT NOT NULL DEFAULT 0,
    [Ciot] NVARCHAR(MAX) NULL,
    [CpfResponsavelCiot] NVARCHAR(MAX) NULL,
    [CnpjResponsavelCiot] NVARCHAR(MAX) NULL,
    [CpfContratante] NVARCHAR(MAX) NULL,
    [CnpjContratante] NVARCHAR(MAX) NULL,
    [SiglasDasUFsDoPercurso] NVARCHAR(MAX) NULL,
    [CodigoAgendamentoPorto] NVARCHAR(MAX) NULL,
    [IsPossuiSeguro] SMALLINT NOT NULL DEFAULT 0,
    [TipoDeResponsavelSeguro] SMALLINT NULL,
    [CnpjResponsavelSeguro] NVARCHAR(MAX) NULL,
    [CpfResponsavelSeguro] NVARCHAR(MAX) NULL,
    [IdSeguradora] INT NULL,
    [CnpjSeguradora] NVARCHAR(MAX) NULL,
    [NomeSeguradora] NVARCHAR(MAX) NULL,
    [NumeroDaApolice] NVARCHAR(MAX) NULL,
    [AverbacoesDoSeguro] NVARCHAR(MAX) NULL,
    [InfoAdicionaisFisco] NVARCHAR(MAX) NULL,
    [InfoComplementaresContribuinte] NVARCHAR(MAX) NULL,
    [ArquivoXml] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ModeloDeDocumento] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Nome] NVARCHAR(200) NULL,
    [Texto] NVARCHAR(MAX) NULL,
    [TipoDeDocumento] NVARCHAR(100) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ModeloDeEmail] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Tipo] NVARCHAR(MAX) NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [IdConta] INT NOT NULL DEFAULT 0,
    [Assunto] NVARCHAR(MAX) NULL,
    [Texto] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Moeda] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Nome] NVARCHAR(MAX) NULL,
    [Simbolo] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [MovimentacaoFinanceira] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdContaCorrente] INT NOT NULL DEFAULT 0,
    [Data] DATETIME NOT NULL,
    [DataVencimento] DATETIME NOT NULL,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Descricao] NVARCHAR(MAX) NULL,
    [Situacao] NVARCHAR(MAX) NULL,
    [IdConciliacaoDeSaldo] INT NULL,
    [Origem] NVARCHAR(MAX) NULL,
    [Natureza] NVARCHAR(MAX) NULL,
    [IdAnoAgricola] INT NOT NULL DEFAULT 0,
    [NomeFavorecido] NVARCHAR(MAX) NULL,
    [NumeroDoDocumento] NVARCHAR(MAX) NULL,
    [IdClienteFornecedor] INT NOT NULL DEFAULT 0,
    [NumeroDoDocumentoBancario] NVARCHAR(MAX) NULL,
    [IdTransferencia] INT NULL,
    [IdOperacao] INT NOT NULL DEFAULT 0,
    [IdContratoDeFinanciamento] INT NULL,
    [CodigoDoTipoDeDocumento] SMALLINT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [MovimentoDeAnimal] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdMovimento] INT NOT NULL DEFAULT 0,
    [IdAnimal] INT NOT NULL DEFAULT 0,
    [Peso] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Idade] INT NOT NULL DEFAULT 0,
    [FaixaEtaria] NVARCHAR(MAX) NULL,
    [PesoCarcaca] DECIMAL(29,10) NULL,
    [RendimentoCarcaca] DECIMAL(29,10) NULL,
    [ValorFrete] DECIMAL(29,10) NULL,
    [ValorComissao] DECIMAL(29,10) NULL,
    [Observacoes] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [MovimentoDeEstoque] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [CustoMedio] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [DataEHora] DATETIME NOT NULL,
    [DataReferencia] DATETIME NULL,
    [Historico] NVARCHAR(MAX) NULL,
    [IdAnoAgricola] INT NULL,
    [IdItem] INT NOT NULL DEFAULT 0,
    [IdLocal] INT NOT NULL DEFAULT 0,
    [IdOrigem] INT NOT NULL DEFAULT 0,
    [IdPesagem] INT NULL,
    [IdUnidadeDeMedida] INT NULL,
    [IdUnidadeDeVolume] INT NULL,
    [IdUsuario] INT NOT NULL DEFAULT 0,
    [Multiplo] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Natureza] NVARCHAR(MAX) NULL,
    [NumeroDeVolumes] DECIMAL(29,10) NULL,
    [NumeroDocumento] NVARCHAR(MAX) NULL,
    [NumeroDoLote] NVARCHAR(MAX) NULL,
    [Origem] NVARCHAR(MAX) NULL,
    [Quantidade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [MovimentoDeImobilizado] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdItem] INT NOT NULL DEFAULT 0,
    [IdTipo] INT NOT NULL DEFAULT 0,
    [IdUsuario] INT NOT NULL DEFAULT 0,
    [IdAnoAgricola] INT NULL,
    [DataDeReferencia] DATETIME NULL,
    [DataDoMovimento] DATETIME NOT NULL,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [MovimentoDeRebanho] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Data] DATETIME NOT NULL,
    [IdLocal] INT NOT NULL DEFAULT 0,
    [IdTipoDeMovimento] INT NOT NULL DEFAULT 0,
    [NumeroDocumento] NVARCHAR(MAX) NULL,
    [PrecoUnitario] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [UnidadeDoPreco] NVARCHAR(MAX) NULL,
    [NumeroDaGTA] NVARCHAR(MAX) NULL,
    [IdEmpresaGTA] INT NULL,
    [IdPesagemVacinacao] INT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [MovimentoDeRebanhoNotaFiscalDeFornecedor] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdMovimento] INT NOT NULL DEFAULT 0,
    [IdNota] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [MovimentoDeRebanhoNotaFiscalDeSaida] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdMovimento] INT NOT NULL DEFAULT 0,
    [IdNota] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Municipio] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Nome] NVARCHAR(MAX) NULL,
    [CodigoIBGE] NVARCHAR(MAX) NULL,
    [CodigoTom] NVARCHAR(MAX) NULL,
    [IdEstado] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [NaturezaDeOperacao] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Nome] NVARCHAR(MAX) NULL,
    [Descricao] NVARCHAR(MAX) NULL,
    [IsAtiva] SMALLINT NOT NULL DEFAULT 0,
    [IsHabilitadoParaNFe] SMALLINT NOT NULL DEFAULT 0,
    [IsMovimentacaoDeMercadorias] SMALLINT NOT NULL DEFAULT 0,
    [IsContabilizavel] SMALLINT NOT NULL DEFAULT 0,
    [IsContratoDeVendaObrigatorio] SMALLINT NOT NULL DEFAULT 0,
    [Cfop] INT NULL,
    [CEnqIpi] NVARCHAR(MAX) NULL,
    [CstIcms] NVARCHAR(MAX) NULL,
    [CstPis] NVARCHAR(MAX) NULL,
    [CstCofins] NVARCHAR(MAX) NULL,
    [CstIpi] NVARCHAR(MAX) NULL,
    [Csosn] NVARCHAR(MAX) NULL,
    [ModalidadeBcIcms] NVARCHAR(MAX) NULL,
    [ModalidadeBcIcmsSt] NVARCHAR(MAX) NULL,
    [PercReducaoBcIcms] DECIMAL(29,10) NULL,
    [AliquotaIcms] DECIMAL(29,10) NULL,
    [AliquotaIcmsSt] DECIMAL(29,10) NULL,
    [AliquotaPis] DECIMAL(29,10) NULL,
    [AliquotaPisSt] DECIMAL(29,10) NULL,
    [AliquotaCofins] DECIMAL(29,10) NULL,
    [AliquotaCofinsSt] DECIMAL(29,10) NULL,
    [AliquotaIpi] DECIMAL(29,10) NULL,
    [CodigoBeneficioFiscalUF] NVARCHAR(MAX) NULL,
    [InformacoesAdicionaisFisco] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [NFDeCTe] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdCTe] INT NOT NULL DEFAULT 0,
    [NumeroDoRomaneio] NVARCHAR(MAX) NULL,
    [NumeroDoPedido] NVARCHAR(MAX) NULL,
    [ModeloDaNF] SMALLINT NOT NULL DEFAULT 0,
    [Serie] NVARCHAR(MAX) NULL,
    [Numero] NVARCHAR(MAX) NULL,
    [DataDeEmissao] DATETIME NOT NULL,
    [ValorBcIcms] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorIcms] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorBcIcmsSt] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorIcmsSt] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorTotalDosProdutos] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorTotalDaNota] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [CfopPredominante] NVARCHAR(MAX) NULL,
    [PesoTotalEmKg] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PinSuframa] NVARCHAR(MAX) NULL,
    [DataPrevistaDeEntrega] DATETIME NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [NFeDeCTe] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdCTe] INT NOT NULL DEFAULT 0,
    [ChaveDeAcesso] NVARCHAR(MAX) NULL,
    [PinSuframa] NVARCHAR(MAX) NULL,
    [DataPrevistaDeEntrega] DATETIME NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [NotaDeDebito] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [DataDeEmissao] DATETIME NOT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [IdCliente] INT NOT NULL DEFAULT 0,
    [IdContaCredito] INT NOT NULL DEFAULT 0,
    [IdUnidadeDeNegocio] INT NULL,
    [IdCentroDeCusto] INT NULL,
    [ValorDoDesconto] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Observacoes] NVARCHAR(MAX) NULL,
    [NomeDoContato] NVARCHAR(MAX) NULL,
    [DataDeReferenciaInicial] DATETIME NULL,
    [DataDeReferenciaFinal] DATETIME NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [NotaFiscalDeFornecedor] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [DataDeEntrada] DATETIME NOT NULL,
    [DataDeEmissao] DATETIME NOT NULL,
    [DataDeVencimento] DATETIME NULL,
    [NumeroNotaFiscal] INT NOT NULL DEFAULT 0,
    [SerieNotaFiscal] NVARCHAR(20) NULL,
    [IdFornecedor] INT NOT NULL DEFAULT 0,
    [ValorLiquido] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Observacao] NVARCHAR(MAX) NULL,
    [IdEmpresa] INT NULL,
    [VerificarOrdemDeCompra] SMALLINT NOT NULL DEFAULT 0,
    [ValorTotalDosProdutos] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ChaveDeAcesso] NVARCHAR(MAX) NULL,
    [NaturezaDaOperacao] NVARCHAR(MAX) NULL,
    [SiglaDoEstadoDeOrigem] NVARCHAR(MAX) NULL,
    [SiglaDoEstadoDeDestino] NVARCHAR(MAX) NULL,
    [TipoDeOperacao] NVARCHAR(MAX) NULL,
    [IdUnidadeDeNegocio] INT NULL,
    [ValorDaBaseDeCalculoDasRetencoes] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PercentagemTotalDasRetencoes] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorTotalDasRetencoes] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [IdPesagem] INT NULL,
    [ValorDoDesconto] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Tag1] NVARCHAR(MAX) NULL,
    [IdTipoDeEntrada] INT NOT NULL DEFAULT 0,
    [InformacoesComplementares] NVARCHAR(MAX) NULL,
    [IdInscricaoEstadual] INT NULL,
    [CodigoDocumentoFiscalIcms] NVARCHAR(MAX) NULL,
    [IdRemetente] INT NULL,
    [ModalidadeFrete] SMALLINT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [NotaFiscalDeMDFe] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdMDFe] INT NOT NULL DEFAULT 0,
    [IdNotaFiscalDeSaida] INT NULL,
    [IdNotaFiscalDeEntrada] INT NULL,
    [CodigoDoMunicipioDescarga] NVARCHAR(MAX) NULL,
    [NomeDoMunicipioDescarga] NVARCHAR(MAX) NULL,
    [ChaveDeAcesso] NVARCHAR(MAX) NULL,
    [NumeroNotaFiscal] NVARCHAR(MAX) NULL,
    [SerieNotaFiscal] NVARCHAR(MAX) NULL,
    [DataDeEmissao] DATETIME NOT NULL,
    [Quantidade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [DescricaoProdutoPredominante] NVARCHAR(MAX) NULL,
    [QuantidadeProdutoPredominante] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [GtinProdutoPredominante] NVARCHAR(MAX) NULL,
    [NcmProdutoPredominante] NVARCHAR(MAX) NULL,
    [CepCarregamento] NVARCHAR(MAX) NULL,
    [CepDescarregamento] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [NotaFiscalDeSaida] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [TipoDeNotaFiscal] SMALLINT NOT NULL DEFAULT 0,
    [DataDeEmissao] DATETIME NOT NULL,
    [DataDeSaida] DATETIME NOT NULL,
    [NumeroNotaFiscal] NVARCHAR(MAX) NULL,
    [SerieNotaFiscal] NVARCHAR(MAX) NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [IdCliente] INT NOT NULL DEFAULT 0,
    [ValorTotalDosProdutos] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorAcrescimosEDescontos] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorLiquido] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ChaveDeAcesso] NVARCHAR(MAX) NULL,
    [IdNaturezaDeOperacao] INT NOT NULL DEFAULT 0,
    [Observacoes] NVARCHAR(MAX) NULL,
    [IdAnoAgricola] INT NULL,
    [IdInscricaoEstadual] INT NULL,
    [IdPesagem] INT NULL,
    [IdTipo] INT NOT NULL DEFAULT 0,
    [DispensaConfirmacao] SMALLINT NOT NULL DEFAULT 0,
    [ArquivoXml] NVARCHAR(MAX) NULL,
    [NumeroReciboSefaz] NVARCHAR(MAX) NULL,
    [CodigoSituacaoSefaz] NVARCHAR(MAX) NULL,
    [MotivoRejeicaoSefaz] NVARCHAR(MAX) NULL,
    [Finalidade] SMALLINT NULL,
    [IsConsumidorFinal] SMALLINT NULL,
    [InformacoesAdicionaisFisco] NVARCHAR(MAX) NULL,
    [InformacoesComplementares] NVARCHAR(MAX) NULL,
    [IdTransportadora] INT NULL,
    [PlacaDoVeiculo] NVARCHAR(MAX) NULL,
    [IdUnidadeDaFederacaoDoVeiculo] INT NULL,
    [PlacaDoReboque] NVARCHAR(MAX) NULL,
    [IdUnidadeDaFederacaoDoReboque] INT NULL,
    [ModalidadeFrete] SMALLINT NULL,
    [SituacaoNFe] NVARCHAR(MAX) NULL,
    [IdPedido] INT NULL,
    [IdLocalDeEntrega] INT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [NotaFiscalDeSaidaReferenciada] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdNota] INT NOT NULL DEFAULT 0,
    [ChaveDeAcesso] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [NotaFiscalDeServicos] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdCfop] INT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [IdCliente] INT NOT NULL DEFAULT 0,
    [Serie] NVARCHAR(MAX) NULL,
    [NumeroDaNota] INT NOT NULL DEFAULT 0,
    [CodigoDeVerificacao] NVARCHAR(MAX) NULL,
    [DataDeEmissao] DATETIME NOT NULL,
    [NomeDoCfop] NVARCHAR(MAX) NULL,
    [NomeDoCliente] NVARCHAR(MAX) NULL,
    [NomeFantasiaDoCliente] NVARCHAR(MAX) NULL,
    [EnderecoDoCliente] NVARCHAR(MAX) NULL,
    [CepDoCliente] NVARCHAR(MAX) NULL,
    [MunicipioDoCliente] NVARCHAR(MAX) NULL,
    [EstadoDoCliente] NVARCHAR(MAX) NULL,
    [EmailDoCliente] NVARCHAR(MAX) NULL,
    [CnpjCpfDoCliente] NVARCHAR(MAX) NULL,
    [InscricaoEstadualDoCliente] NVARCHAR(MAX) NULL,
    [CondicoesDePagamento] NVARCHAR(MAX) NULL,
    [DataDeVencimento] DATETIME NULL,
    [ValorTotalBruto] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorImpostosRetidos] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorTotalLiquido] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [DataDoCancelamento] DATETIME NULL,
    [ModoDeDescricaoDosServicos] NVARCHAR(MAX) NULL,
    [NumeroDoRPS] INT NULL,
    [IdLoteDeRPS] INT NULL,
    [NaturezaTributacaoMunicipal] INT NULL,
    [OptanteSimplesNacional] NVARCHAR(MAX) NULL,
    [IncentivadorCultural] NVARCHAR(MAX) NULL,
    [IdRegimeTributacaoMunicipal] INT NULL,
    [IdServicoISS] INT NULL,
    [NumeroDoEnderecoDoCliente] NVARCHAR(MAX) NULL,
    [ComplementoDoEnderecoDoCliente] NVARCHAR(MAX) NULL,
    [BairroDoCliente] NVARCHAR(MAX) NULL,
    [CodigoDoIbgeDoMunicipioDoCliente] NVARCHAR(MAX) NULL,
    [ValorDeducoes] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDescontoIncondicionado] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDescontoCondicionado] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [BaseDeCalculoPersonalizada] SMALLINT NOT NULL DEFAULT 0,
    [InscricaoMunicipalDoCliente] NVARCHAR(MAX) NULL,
    [NomeDoMunicipioDePrestacao] NVARCHAR(MAX) NULL,
    [CodigoDoIbgeDoMunicipioDePrestacao] NVARCHAR(MAX) NULL,
    [IdAnoAgricola] INT NOT NULL DEFAULT 0,
    [DiscriminacaoDosServicos] NVARCHAR(MAX) NULL,
    [DataDeReferencia] DATETIME NULL,
    [CodigoCnae] NVARCHAR(MAX) NULL,
    [ChaveDeAcesso] NVARCHAR(MAX) NULL,
    [LinkNFSe] NVARCHAR(MAX) NULL,
    [DescricaoResumida] NVARCHAR(MAX) NULL,
    [ValorDoReembolso] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorTotalDaNota] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [NotaReferenciadaPorNotaDeFornecedor] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdNota] INT NOT NULL DEFAULT 0,
    [IdNotaDeSaidaReferenciada] INT NULL,
    [IdNotaDeFornecedorReferenciada] INT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [NotificacaoDeObrigacao] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [DataEnvio] DATETIME NOT NULL,
    [DataVencimento] DATETIME NOT NULL,
    [IdObrigacao] INT NOT NULL DEFAULT 0,
    [IdCliente] INT NOT NULL DEFAULT 0,
    [IdUsuario] INT NULL,
    [NumeroDoAviso] SMALLINT NOT NULL DEFAULT 0,
    [Destinatarios] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [NotificacaoDePagamento] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [IdFornecedor] INT NOT NULL DEFAULT 0,
    [ValorTotal] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [DataDoPagamento] DATETIME NOT NULL,
    [DataDoEnvio] DATETIME NOT NULL,
    [FormaDePagamento] NVARCHAR(MAX) NULL,
    [IdModeloDoRecibo] INT NULL,
    [Email] NVARCHAR(MAX) NULL,
    [Texto] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Obrigacao] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [AnoInicial] INT NOT NULL DEFAULT 0,
    [AnteciparDiasNaoUteis] BIT NOT NULL DEFAULT 0,
    [Ativo] BIT NOT NULL DEFAULT 0,
    [AvisarCliente] BIT NOT NULL DEFAULT 0,
    [AvisarClienteAposVencimento] BIT NOT NULL DEFAULT 0,
    [AvisarUsuario] BIT NOT NULL DEFAULT 0,
    [AvisarUsuarioAposVencimento] BIT NOT NULL DEFAULT 0,
    [Dia] INT NOT NULL DEFAULT 0,
    [DiasPrimeiroAviso] INT NOT NULL DEFAULT 0,
    [DiasSegundoAviso] INT NOT NULL DEFAULT 0,
    [DiaUtil] BIT NOT NULL DEFAULT 0,
    [DocumentoObrigatorio] BIT NOT NULL DEFAULT 0,
    [IsIncluirDomingos] BIT NOT NULL DEFAULT 0,
    [IsIncluirSabados] BIT NOT NULL DEFAULT 0,
    [MesInicial] INT NOT NULL DEFAULT 0,
    [Nome] NVARCHAR(200) NULL,
    [Observacao] NVARCHAR(MAX) NULL,
    [Periodicidade] NVARCHAR(MAX) NULL,
    [PrazoPorCliente] BIT NOT NULL DEFAULT 0,
    [Recorrente] BIT NOT NULL DEFAULT 0,
    [Tipo] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ObrigacaoAgendada] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdCliente] INT NOT NULL DEFAULT 0,
    [IdObrigacao] INT NULL,
    [IdUsuario] INT NULL,
    [DataAgendada] DATETIME NOT NULL,
    [Nome] NVARCHAR(MAX) NULL,
    [Situacao] NVARCHAR(MAX) NULL,
    [NumeroDocumento] NVARCHAR(MAX) NULL,
    [DataDaUltimaAtualizacao] DATETIME NULL,
    [Observacao] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [OcorrenciaDeCobranca] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [DataDaOcorrencia] DATETIME NOT NULL,
    [IdArquivo] INT NOT NULL DEFAULT 0,
    [NossoNumero] NVARCHAR(MAX) NULL,
    [IsPagamento] SMALLINT NOT NULL DEFAULT 0,
    [Codigo] NVARCHAR(MAX) NULL,
    [IdTipo] INT NULL,
    [Mensagem] NVARCHAR(MAX) NULL,
    [ValorAbatimento] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDesconto] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorMulta] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorJuros] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorOutrosAcrescimos] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorPrincipal] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Descricao] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [OpcaoDeVenda] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdProduto] INT NOT NULL DEFAULT 0,
    [IdVendedor] INT NOT NULL DEFAULT 0,
    [IdComprador] INT NOT NULL DEFAULT 0,
    [IdAnoAgricola] INT NOT NULL DEFAULT 0,
    [DataDaOpcao] DATETIME NOT NULL,
    [Quantidade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Preco] DECIMAL(17,6) NOT NULL DEFAULT 0,
    [TaxaDeDescontos] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [DataDoExercicio] DATETIME NULL,
    [DataDoCancelamento] DATETIME NULL,
    [IdUnidadeDeNegocio] INT NOT NULL DEFAULT 0,
    [IdMoeda] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [OperacaoAgricola] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Nome] NVARCHAR(MAX) NULL,
    [IdUnidadeDeMedida] INT NOT NULL DEFAULT 0,
    [Ativa] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Operador] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Nome] NVARCHAR(MAX) NULL,
    [Ativo] INT NOT NULL DEFAULT 0,
    [IdFazenda] INT NULL,
    [IdFuncionario] INT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [OperadorDeOrdemDeServico] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdOrdemDeServico] INT NOT NULL DEFAULT 0,
    [IdOperador] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Orcamento] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Numero] INT NOT NULL DEFAULT 0,
    [Versao] INT NOT NULL DEFAULT 0,
    [Titulo] NVARCHAR(MAX) NULL,
    [DataInicial] DATETIME NOT NULL,
    [DataFinal] DATETIME NOT NULL,
    [Abrangencia] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [OrcamentoDORNEVO] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdOrdem] INT NOT NULL DEFAULT 0,
    [CnpjDoCliente] NVARCHAR(MAX) NULL,
    [IdFornecedor] INT NULL,
    [NumeroDaOS] INT NOT NULL DEFAULT 0,
    [NumeroDoOrcamento] INT NOT NULL DEFAULT 0,
    [CnpjDoFornecedor] NVARCHAR(MAX) NULL,
    [ValorDasPecas] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDosServicos] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorTotal] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Sequencia] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [OrdemDeCarregamentoDeRacao] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdGranja] INT NOT NULL DEFAULT 0,
    [DataDeEmissao] DATETIME NOT NULL,
    [IdUsuarioDeEmissao] INT NOT NULL DEFAULT 0,
    [DataDeEmbarque] DATETIME NULL,
    [IdUsuarioDeEmbarque] INT NULL,
    [DataDeEntrega] DATETIME NULL,
    [IdUsuarioDeEntrega] INT NULL,
    [NomeDoMotorista] NVARCHAR(MAX) NULL,
    [PlacaDoVeiculo] NVARCHAR(MAX) NULL,
    [IdPesagem] INT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [OrdemDeCompra] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [IdMoeda] INT NOT NULL DEFAULT 0,
    [IdFornecedor] INT NOT NULL DEFAULT 0,
    [DataDeElaboracao] DATETIME NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [OrdemDeServico] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdAnoAgricola] INT NOT NULL DEFAULT 0,
    [Safra] NVARCHAR(MAX) NULL,
    [DataDeEmissao] DATETIME NOT NULL,
    [DataExecucaoInicial] DATETIME NOT NULL,
    [DataExecucaoFinal] DATETIME NOT NULL,
    [IdUsuario] INT NOT NULL DEFAULT 0,
    [IdFazenda] INT NOT NULL DEFAULT 0,
    [IdOperacaoAgricola] INT NOT NULL DEFAULT 0,
    [IdCultura] INT NOT NULL DEFAULT 0,
    [Situacao] NVARCHAR(MAX) NULL,
    [QuantidadeDeLavouras] INT NOT NULL DEFAULT 0,
    [AreaTotal] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Observacao] NVARCHAR(MAX) NULL,
    [Numero] NVARCHAR(MAX) NULL,
    [ValorPorHa] DECIMAL(29,10) NULL,
    [DataLiquidacao] DATETIME NULL,
    [DataCancelamento] DATETIME NULL,
    [MotivoCancelamento] NVARCHAR(MAX) NULL,
    [IdContratoDeServico] INT NULL,
    [Vazao] INT NOT NULL DEFAULT 0,
    [CapacidadeDoTanque] INT NOT NULL DEFAULT 0,
    [NumerodeTanques] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [UmidadeRelativa] DECIMAL(29,10) NULL,
    [Temperatura] DECIMAL(29,10) NULL,
    [VelocidadeDoVento] DECIMAL(29,10) NULL,
    [IdAutorizacaoDePagamento] INT NULL,
    [QuantidadeDeAgua] INT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [OrdemDeServicoDeRequisicaoDeMaterial] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdRequisicaoDeMaterial] INT NOT NULL DEFAULT 0,
    [IdOrdemDeServico] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [OrdemDeServicoDORNEVO] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Uid] UNIQUEIDENTIFIER NOT NULL,
    [CnpjDoCliente] NVARCHAR(MAX) NULL,
    [IdCliente] INT NOT NULL DEFAULT 0,
    [NumeroDaOS] INT NOT NULL DEFAULT 0,
    [Medicao] INT NULL,
    [NumeroDoOrcamento] INT NULL,
    [CnpjDoOrgaoDoEmpenho] NVARCHAR(MAX) NULL,
    [NumeroDaNotaDeEmpenho] NVARCHAR(MAX) NULL,
    [NumeroDaDotacao] NVARCHAR(MAX) NULL,
    [DataDeFaturamento] DATETIME NOT NULL,
    [ValorTotal] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDasPecas] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDosServicos] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [SituacaoOS] NVARCHAR(MAX) NULL,
    [NomeOrgao] NVARCHAR(MAX) NULL,
    [NomeDepartamento] NVARCHAR(MAX) NULL,
    [NomeUnidade] NVARCHAR(MAX) NULL,
    [NomeCentroDeCusto] NVARCHAR(MAX) NULL,
    [PlacaOuIdentificacao] NVARCHAR(MAX) NULL,
    [Sequencia] INT NOT NULL DEFAULT 0,
    [ValorDescontoContratualPecas] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDescontoContratualServicos] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PercentagemDeRebatePecas] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PercentagemDeRebateServicos] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [FormaDePagamento] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [OrigemDeIntegracao] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdCliente] INT NOT NULL DEFAULT 0,
    [NomeDoServidor] NVARCHAR(MAX) NULL,
    [Porta] INT NOT NULL DEFAULT 0,
    [NomeDoBancoDeDados] NVARCHAR(MAX) NULL,
    [NomeDoUsuario] NVARCHAR(MAX) NULL,
    [Senha] NVARCHAR(MAX) NULL,
    [NomeDoLinkedServer] NVARCHAR(MAX) NULL,
    [NumeroDeOrdensDeServico] INT NOT NULL DEFAULT 0,
    [NumeroDeOrcamentos] INT NOT NULL DEFAULT 0,
    [NumeroDeTaxasAdm] INT NOT NULL DEFAULT 0,
    [DiasVencimentoFaturas] INT NOT NULL DEFAULT 0,
    [MetodoDeCalculoVencimentoFaturas] NVARCHAR(MAX) NULL,
    [IdContaDebito] INT NULL,
    [IdContaCreditoFornecedores] INT NULL,
    [IdContaCreditoRebates] INT NULL,
    [IdCentroDeCustos] INT NULL,
    [IdUnidadeDeNegocio] INT NULL,
    [IdContaDebitoValorNaoReembolsavel] INT NULL,
    [IdCentroDeCustoValorNaoReembolsavel] INT NULL,
    [IdTipoDeEntrada] INT NULL,
    [DescontoContratualPecas] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [DescontoContratualServicos] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [IsNotificarFornecedores] SMALLINT NOT NULL DEFAULT 0,
    [IsNomearXmlComChaveDeAcesso] SMALLINT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [OrigemDeItemDeOrdemDeCompra] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdItemDeOrdem] INT NOT NULL DEFAULT 0,
    [IdItemDeRequisicao] INT NOT NULL DEFAULT 0,
    [Quantidade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [PagamentoDeTitulo] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [DataPagamento] DATETIME NOT NULL,
    [FormaPagamento] NVARCHAR(MAX) NULL,
    [IdContaAPagar] INT NOT NULL DEFAULT 0,
    [IdContaCorrente] INT NULL,
    [IdAdiantamento] INT NULL,
    [IdMovimentacaoFinanceira] INT NULL,
    [IdNotificacao] INT NULL,
    [NumeroCheque] NVARCHAR(MAX) NULL,
    [NumeroComprovante] NVARCHAR(MAX) NULL,
    [ValorBaixaProvisaoJuros] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDaMulta] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDaVariacaoCambial] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDeOutrosAcrescimos] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDosDescontos] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDosJuros] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorPago] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorPrincipal] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ParametroDeClassificacaoDeGraos] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Desconto] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [IdVariavel] INT NOT NULL DEFAULT 0,
    [Tolerancia] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ParametroDeFolhaDePagamento] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdContaContabil] INT NOT NULL DEFAULT 0,
    [IdFornecedor] INT NOT NULL DEFAULT 0,
    [IsAgruparPorCEI] SMALLINT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ParametroDeSistema] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Nome] NVARCHAR(MAX) NULL,
    [Valor] NVARCHAR(MAX) NULL,
    [Descricao] NVARCHAR(MAX) NULL,
    [Protegido] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ParcelaDeFinanciamento] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdContrato] INT NOT NULL DEFAULT 0,
    [Sequencia] SMALLINT NOT NULL DEFAULT 0,
    [DataDeVencimento] DATETIME NOT NULL,
    [DiasTranscorridos] INT NOT NULL DEFAULT 0,
    [PercentagemDeJuros] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDosJuros] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDosJurosAPagar] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDaAmortizacao] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDaPrestacao] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDoSaldoDevedor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ParcelaDeOrdemDeCompra] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdOrdemDeCompra] INT NOT NULL DEFAULT 0,
    [NumeroParcela] INT NOT NULL DEFAULT 0,
    [DataVencimento] DATETIME NOT NULL,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [PartidaContabil] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [DataReferencia] DATETIME NOT NULL,
    [Historico] NVARCHAR(MAX) NULL,
    [IdCentroDeCusto] INT NULL,
    [IdClienteFornecedor] INT NOT NULL DEFAULT 0,
    [IdContaContabil] INT NOT NULL DEFAULT 0,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [IdImovelRural] INT NULL,
    [IdLancamento] INT NOT NULL DEFAULT 0,
    [IdUnidadeDeNegocio] INT NULL,
    [IdVinculo] INT NULL,
    [IsPrevisao] BIT NOT NULL DEFAULT 0,
    [Natureza] NVARCHAR(MAX) NULL,
    [Quantidade] DECIMAL(29,10) NULL,
    [TipoDeVinculo] NVARCHAR(MAX) NULL,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [PartidaIRPF] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdLancamento] INT NOT NULL DEFAULT 0,
    [IdLancamentoProvisao] INT NOT NULL DEFAULT 0,
    [IdPartidaProvisao] INT NOT NULL DEFAULT 0,
    [IdContaIRPF] INT NOT NULL DEFAULT 0,
    [IdClienteFornecedor] INT NULL,
    [IdImovelRural] INT NULL,
    [Natureza] VARCHAR(50) NULL,
    [Historico] VARCHAR(MAX) NULL,
    [Valor] DECIMAL(14,2) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Pasta] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdPastaMae] INT NULL,
    [Nome] VARCHAR(50) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [PedidoDeRacao] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [DataDeCancelamento] DATETIME NULL,
    [IdGranja] INT NOT NULL DEFAULT 0,
    [DataDoPedido] DATETIME NOT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [PedidoDeVenda] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [IdCliente] INT NOT NULL DEFAULT 0,
    [DataDeEmissao] DATETIME NOT NULL,
    [NumeroDoPedido] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Perfil] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Nome] VARCHAR(50) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [PermissaoDeAcessoABalanca] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdBalanca] INT NOT NULL DEFAULT 0,
    [IdUsuario] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [PermissaoDeAcessoACentroDeCustos] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdCentroDeCustos] INT NOT NULL DEFAULT 0,
    [IdUsuario] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [PermissaoDeAcessoAEmpresa] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [IdUsuario] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [PermissaoDeAcessoAUnidadeDeNegocio] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdUnidadeDeNegocio] INT NOT NULL DEFAULT 0,
    [IdUsuario] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [PermissaoDeContaCorrente] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdContaCorrente] INT NOT NULL DEFAULT 0,
    [IdUsuario] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [PermissaoDeLocalDeArmazenagem] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdLocalDeArmazenagem] INT NOT NULL DEFAULT 0,
    [IdUsuario] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [PermissaoPasta] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdPasta] INT NOT NULL DEFAULT 0,
    [IdUsuario] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [PermissaoPorFuncionalidade] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdPerfil] INT NOT NULL DEFAULT 0,
    [IdElementoDeInterface] INT NOT NULL DEFAULT 0,
    [IdVersao] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Pesagem] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdBalanca] INT NOT NULL DEFAULT 0,
    [NumeroDoTicket] INT NOT NULL DEFAULT 0,
    [TipoDeMovimentacao] VARCHAR(50) NULL,
    [NomeDoMotorista] VARCHAR(50) NULL,
    [PrimeiraPlaca] VARCHAR(50) NULL,
    [SegundaPlaca] VARCHAR(50) NULL,
    [DataEHoraDaEntrada] DATETIME NULL,
    [DataEHoraDaSaida] DATETIME NULL,
    [PesoNaEntrada] INT NULL,
    [PesoNaSaida] INT NULL,
    [PesoLiquido] INT NULL,
    [DataEHoraDaEmissaoDoTicket] DATETIME NULL,
    [DataEHoraDoCancelamento] DATETIME NULL,
    [IdItemDeEstoque] INT NULL,
    [IdLavoura] INT NULL,
    [Observacoes] VARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [PesagemVacinacao] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [DataRealizacao] DATETIME NOT NULL,
    [IdLocalDePecuaria] INT NOT NULL DEFAULT 0,
    [IdLocalDeArmazenagem] INT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Pluviometro] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Nome] NVARCHAR(200) NULL,
    [IdFazenda] INT NOT NULL DEFAULT 0,
    [Ativo] SMALLINT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [PrazoDePagamento] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [DiasDePrazo] INT NOT NULL DEFAULT 0,
    [IdFaixa] INT NOT NULL DEFAULT 0,
    [NumeroDaParcela] INT NOT NULL DEFAULT 0,
    [Percentagem] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [PrecoDeInsumo] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdAnoAgricola] INT NOT NULL DEFAULT 0,
    [IdItemDeEstoque] INT NOT NULL DEFAULT 0,
    [PrecoUnitario] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Safra] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [PreferenciaDeColuna] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdUsuario] INT NOT NULL DEFAULT 0,
    [IsVisivel] BIT NOT NULL DEFAULT 0,
    [NomeDaColuna] NVARCHAR(MAX) NULL,
    [NomeDaTela] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [PreferenciaDeUsuario] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdUsuario] INT NOT NULL DEFAULT 0,
    [NomeDaVariavel] NVARCHAR(MAX) NULL,
    [ValorDaVariavel] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ProdutoDeBeneficiamento] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdBeneficiamento] INT NOT NULL DEFAULT 0,
    [IdItemDeEstoque] INT NOT NULL DEFAULT 0,
    [IdLocalDeArmazenagem] INT NOT NULL DEFAULT 0,
    [NumeroDoLote] NVARCHAR(MAX) NULL,
    [Quantidade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [QuantidadeEmUnidadesBasicas] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Rendimento] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ProdutoPredominanteDeMDFe] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdMDFe] INT NOT NULL DEFAULT 0,
    [TipoDeCarga] SMALLINT NOT NULL DEFAULT 0,
    [Descricao] NVARCHAR(MAX) NULL,
    [Gtin] NVARCHAR(MAX) NULL,
    [Ncm] NVARCHAR(MAX) NULL,
    [CepCarregamento] NVARCHAR(MAX) NULL,
    [CepDescarregamento] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ProprietarioDeVeiculo] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdUnidadeDaFederacao] INT NOT NULL DEFAULT 0,
    [IdFornecedor] INT NULL,
    [IsAtivo] SMALLINT NOT NULL DEFAULT 0,
    [Natureza] NVARCHAR(MAX) NULL,
    [Cnpj] NVARCHAR(MAX) NULL,
    [Cpf] NVARCHAR(MAX) NULL,
    [Rntrc] NVARCHAR(MAX) NULL,
    [Nome] NVARCHAR(MAX) NULL,
    [InscricaoEstadual] NVARCHAR(MAX) NULL,
    [TipoDeProprietario] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ProventoEmFolhaDePagamento] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdFolha] INT NOT NULL DEFAULT 0,
    [IdEvento] INT NOT NULL DEFAULT 0,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [QuantidadeDeCargaDeCTe] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdCTe] INT NOT NULL DEFAULT 0,
    [CodigoDaUnidadeDeMedida] INT NOT NULL DEFAULT 0,
    [TipoDaMedida] NVARCHAR(MAX) NULL,
    [Quantidade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorAverbado] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [QuebraTecnica] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Data] DATETIME NOT NULL,
    [IdItemDeEstoque] INT NOT NULL DEFAULT 0,
    [IdLocalDeArmazenagem] INT NOT NULL DEFAULT 0,
    [NumeroDoLote] NVARCHAR(MAX) NULL,
    [Percentagem] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Quantidade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [RacaAnimal] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Nome] NVARCHAR(200) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [RateioDeItemDeTributoSobreFolha] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdItemDeTributoSobreFolha] INT NOT NULL DEFAULT 0,
    [IdCentroDeCustos] INT NOT NULL DEFAULT 0,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [RecebimentoDeTitulo] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [DataRecebimento] DATETIME NOT NULL,
    [IdContaAReceber] INT NOT NULL DEFAULT 0,
    [IdContaCorrente] INT NULL,
    [IdMovimentacaoFinanceira] INT NOT NULL DEFAULT 0,
    [NumeroDoCheque] NVARCHAR(MAX) NULL,
    [ValorDaMulta] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDaVariacaoCambial] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDeOutrosAcrescimos] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDosDescontos] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDosJuros] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorPrincipal] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorRecebido] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ReceitaDeNotaFiscalDeServicos] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdNota] INT NOT NULL DEFAULT 0,
    [IdContaContabil] INT NOT NULL DEFAULT 0,
    [IdUnidadeDeNegocio] INT NULL,
    [IdContrato] INT NULL,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ReceitaESocial] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Codigo] NVARCHAR(MAX) NULL,
    [Descricao] NVARCHAR(MAX) NULL,
    [IdContaDebito] INT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Recibo] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [DataDeEmissao] DATETIME NOT NULL,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Origem] NVARCHAR(MAX) NULL,
    [IdOrigem] INT NOT NULL DEFAULT 0,
    [Texto] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ReciboDeServicos] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [DataDeEmissao] DATETIME NOT NULL,
    [DataDeVencimento] DATETIME NOT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [IdCliente] INT NOT NULL DEFAULT 0,
    [ValorDoDesconto] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Observacoes] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ReembolsoDeNotaFiscalDeServicos] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdNota] INT NOT NULL DEFAULT 0,
    [Descricao] NVARCHAR(MAX) NULL,
    [ValorDoReembolso] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDoDesconto] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorLiquido] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [RegimeTributacaoMunicipal] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Descricao] NVARCHAR(200) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [RegraDeManutencao] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdItemDeImobilizado] INT NOT NULL DEFAULT 0,
    [IdTipoDeManutencao] INT NOT NULL DEFAULT 0,
    [TipoDeCiclo] NVARCHAR(MAX) NULL,
    [Ciclo] INT NOT NULL DEFAULT 0,
    [HorasPrimeiraOcorrencia] INT NULL,
    [KmPrimeiraOcorrencia] INT NULL,
    [DataPrimeiraOcorrencia] DATETIME NULL,
    [IsAtiva] SMALLINT NOT NULL DEFAULT 0,
    [Observacoes] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [RelacaoBudgetEmpresa] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdBudget] INT NOT NULL DEFAULT 0,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [RelacaoBudgetUnidadeDeNegocio] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdBudget] INT NOT NULL DEFAULT 0,
    [IdUnidade] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [RelacaoOrcamentoCentroDeCusto] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdOrcamento] INT NOT NULL DEFAULT 0,
    [IdCentro] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [RelacaoOrcamentoEmpresa] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdOrcamento] INT NOT NULL DEFAULT 0,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [RelacaoOrcamentoUnidadeDeNegocio] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdOrcamento] INT NOT NULL DEFAULT 0,
    [IdUnidade] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [RequisicaoDeCompra] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdCentroDeCusto] INT NULL,
    [Data] DATETIME NOT NULL,
    [Titulo] NVARCHAR(MAX) NULL,
    [SituacaoDaRequisicao] NVARCHAR(MAX) NULL,
    [IdUsuario] INT NOT NULL DEFAULT 0,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [NomeDoSolicitante] NVARCHAR(MAX) NULL,
    [IsCompraEncerradaManualmente] SMALLINT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [RequisicaoDeMaterial] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdLocalDeArmazenagem] INT NOT NULL DEFAULT 0,
    [IdCentroDeCusto] INT NULL,
    [NomeRequisitante] NVARCHAR(MAX) NULL,
    [IdAprovador] INT NULL,
    [IdAnoAgricola] INT NOT NULL DEFAULT 0,
    [DataDeEmissao] DATETIME NOT NULL,
    [Situacao] NVARCHAR(MAX) NULL,
    [Observacao] NVARCHAR(MAX) NULL,
    [Origem] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [RequisitosParaFaturamento] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdCliente] INT NOT NULL DEFAULT 0,
    [NotaFiscalEmPdf] SMALLINT NOT NULL DEFAULT 0,
    [NotaFiscalEmXml] SMALLINT NOT NULL DEFAULT 0,
    [RequisicaoDeServicoExterno] SMALLINT NOT NULL DEFAULT 0,
    [AutorizacaoDeServico] SMALLINT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ResumoNFe] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Nsu] NVARCHAR(MAX) NULL,
    [ChaveDeAcesso] NVARCHAR(MAX) NULL,
    [Cnpj] NVARCHAR(MAX) NULL,
    [Cpf] NVARCHAR(MAX) NULL,
    [RazaoSocial] NVARCHAR(MAX) NULL,
    [InscricaoEstadual] NVARCHAR(MAX) NULL,
    [DataDeEmissao] DATETIME NOT NULL,
    [TipoDeOperacao] SMALLINT NOT NULL DEFAULT 0,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [DigestValue] NVARCHAR(MAX) NULL,
    [DataDoRecebimento] DATETIME NOT NULL,
    [NumeroDoProtocolo] NVARCHAR(MAX) NULL,
    [SituacaoNFe] SMALLINT NOT NULL DEFAULT 0,
    [CodigoManifestacao] SMALLINT NOT NULL DEFAULT 0,
    [CnpjCpfDestinatario] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [RetencaoEmNotaFiscalDeFornecedor] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdNota] INT NOT NULL DEFAULT 0,
    [NomeDoImposto] NVARCHAR(MAX) NULL,
    [Percentagem] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Romaneio] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [DataDaEntrada] DATETIME NOT NULL,
    [Finalidade] NVARCHAR(MAX) NULL,
    [IdAnoAgricola] INT NOT NULL DEFAULT 0,
    [IdAutorizacaoDePagamentoDoFrete] INT NOT NULL DEFAULT 0,
    [IdFazenda] INT NULL,
    [IdItemDeEstoque] INT NOT NULL DEFAULT 0,
    [IdLavoura] INT NULL,
    [IdLocalDestino] INT NULL,
    [IdProdutor] INT NULL,
    [NomeDoLocalDeDestino] NVARCHAR(MAX) NULL,
    [PesoLiquidoFinalDestino] INT NOT NULL DEFAULT 0,
    [TipoDeOrigem] NVARCHAR(MAX) NULL,
    [PlacaDoVeiculo1] NVARCHAR(MAX) NULL,
    [NomeDoMotorista] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [SaldoInicialIRPF] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [DataDeReferencia] DATETIME NOT NULL,
    [IdConta] INT NOT NULL DEFAULT 0,
    [ValorDebito] DECIMAL(29,10) NULL,
    [ValorCredito] DECIMAL(29,10) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [SequenciaDeCheques] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdContaCorrente] INT NOT NULL DEFAULT 0,
    [DataDeRegistro] DATETIME NOT NULL,
    [NumeroInicial] INT NOT NULL DEFAULT 0,
    [NumeroFinal] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Servico] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdUnidadeDeMedida] INT NULL,
    [Nome] NVARCHAR(200) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ServicoISS] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Codigo] NVARCHAR(MAX) NULL,
    [Descricao] NVARCHAR(MAX) NULL,
    [CodigoCnae] NVARCHAR(MAX) NULL,
    [CodigoMunicipal] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [SubItemDePesagemVacinacao] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdItemDePesagemVacinacao] INT NOT NULL DEFAULT 0,
    [IdInsumoDePesagemVacinacao] INT NOT NULL DEFAULT 0,
    [Quantidade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [TabelaDeClassificacaoDeGraos] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdCultura] INT NOT NULL DEFAULT 0,
    [Nome] NVARCHAR(MAX) NULL,
    [Ativa] SMALLINT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [TabelaDeCustosDeRecepcao] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdItemDeEstoque] INT NOT NULL DEFAULT 0,
    [Nome] NVARCHAR(200) NULL,
    [Ativa] SMALLINT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Tag] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Nome] NVARCHAR(200) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Talhao] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [AreaUtil] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Codigo] NVARCHAR(MAX) NULL,
    [IdAnoAgricola] INT NOT NULL DEFAULT 0,
    [IdFazenda] INT NOT NULL DEFAULT 0,
    [Nome] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [TaxaDeAdministracaoDORNEVO] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Sequencia] INT NOT NULL DEFAULT 0,
    [CnpjDoCliente] NVARCHAR(MAX) NULL,
    [CnpjDoOrgaoDoEmpenho] NVARCHAR(MAX) NULL,
    [NomeDoCentroDeCustos] NVARCHAR(MAX) NULL,
    [NumeroDaNotaDeEmpenho] NVARCHAR(MAX) NULL,
    [NumeroDaDotacao] NVARCHAR(MAX) NULL,
    [MesDeReferencia] NVARCHAR(MAX) NULL,
    [DataDeFaturamento] DATETIME NOT NULL,
    [NumeroDeVeiculosAtivos] INT NOT NULL DEFAULT 0,
    [NumeroDeVeiculosEmManutencao] INT NOT NULL DEFAULT 0,
    [ValorTotal] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [SequenciaRegistro] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [TipoDeDocumento] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Tipo] NVARCHAR(200) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [TipoDeManutencao] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Descricao] NVARCHAR(MAX) NULL,
    [IsAtivo] SMALLINT NOT NULL DEFAULT 0,
    [Observacoes] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [TipoDeMovimentoDeRebanho] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Nome] NVARCHAR(MAX) NULL,
    [Natureza] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [TipoDeOcorrenciaDeCobranca] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [CodigoDoBanco] NVARCHAR(MAX) NULL,
    [CodigoDaOcorrencia] NVARCHAR(MAX) NULL,
    [Descricao] NVARCHAR(MAX) NULL,
    [Significado] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [TransacaoRealizada] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [DataEHora] DATETIME NOT NULL,
    [Descricao] NVARCHAR(MAX) NULL,
    [Duracao] INT NOT NULL DEFAULT 0,
    [IdOrigem] INT NULL,
    [Ip] NVARCHAR(MAX) NULL,
    [NomeDoComputador] NVARCHAR(MAX) NULL,
    [NomeDoUsuario] NVARCHAR(MAX) NULL,
    [Tela] NVARCHAR(MAX) NULL,
    [Transacao] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [TransferenciaDeAnimais] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdMovimentoDeOrigem] INT NOT NULL DEFAULT 0,
    [IdMovimentoDeDestino] INT NOT NULL DEFAULT 0,
    [IdPesagemVacinacao] INT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [TransferenciaDeEstoque] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [DataReferencia] DATETIME NOT NULL,
    [IdLocalDeOrigem] INT NOT NULL DEFAULT 0,
    [IdLocalDeDestino] INT NOT NULL DEFAULT 0,
    [IdItemDeEstoque] INT NOT NULL DEFAULT 0,
    [NumeroDoLote] NVARCHAR(MAX) NULL,
    [Quantidade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [NumeroDocumento] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [TransferenciaEntreContas] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Data] DATETIME NOT NULL,
    [IdTipoDeTransferencia] INT NOT NULL DEFAULT 0,
    [NumeroDoDocumento] NVARCHAR(MAX) NULL,
    [Descricao] NVARCHAR(MAX) NULL,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [TributoEmFolhaDePagamento] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdFolha] INT NOT NULL DEFAULT 0,
    [IdEvento] INT NOT NULL DEFAULT 0,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [TributoSobreFolha] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [AnoDeCompetencia] INT NOT NULL DEFAULT 0,
    [MesDeCompetencia] INT NOT NULL DEFAULT 0,
    [DataDeLancamento] DATETIME NOT NULL,
    [DataDeVencimento] DATETIME NOT NULL,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [UnidadeDaFederacao] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Sigla] NVARCHAR(MAX) NULL,
    [Nome] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [UnidadeDeMedida] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Abreviatura] NVARCHAR(MAX) NULL,
    [IdUnidadeBasica] INT NULL,
    [FatorDeConversaoParaKg] DECIMAL(29,10) NULL,
    [Multiplo] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [UnidadeDeNegocio] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Nome] NVARCHAR(MAX) NULL,
    [IdUnidadeMae] INT NULL,
    [Ativa] SMALLINT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [UnidadeDeTransporteDeNFDeCTe] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdNFDeCTe] INT NOT NULL DEFAULT 0,
    [TipoDeUnidade] SMALLINT NOT NULL DEFAULT 0,
    [Identificacao] NVARCHAR(MAX) NULL,
    [NumerosDosLacres] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [UnidadeDeTransporteDeNFeDeCTe] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdNFeDeCTe] INT NOT NULL DEFAULT 0,
    [TipoDeUnidade] SMALLINT NOT NULL DEFAULT 0,
    [Identificacao] NVARCHAR(MAX) NULL,
    [NumerosDosLacres] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [UnidadeDeTransporteDeNotaFiscalDeMDFe] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdNotaFiscal] INT NOT NULL DEFAULT 0,
    [TipoDeUnidade] SMALLINT NOT NULL DEFAULT 0,
    [IdentificacaoDaUnidade] NVARCHAR(MAX) NULL,
    [QuantidadeRateada] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Usuario] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Nome] NVARCHAR(MAX) NULL,
    [Senha] NVARCHAR(MAX) NULL,
    [Ativo] INT NOT NULL DEFAULT 0,
    [IdPerfil] INT NOT NULL DEFAULT 0,
    [Email] NVARCHAR(MAX) NULL,
    [IdUsuarioGestor] INT NULL,
    [ValorAlcadaCompras] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [UsuarioEmGranja] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdGranja] INT NOT NULL DEFAULT 0,
    [IdUsuario] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ValorDeMoeda] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdMoeda] INT NOT NULL DEFAULT 0,
    [ValorCompra] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorVenda] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Data] DATETIME NOT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ValorDeTag] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdTag] INT NOT NULL DEFAULT 0,
    [Valor] NVARCHAR(200) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [VariavelDeClassificacaoDeGraos] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdTabela] INT NOT NULL DEFAULT 0,
    [Sequencia] INT NOT NULL DEFAULT 0,
    [Nome] NVARCHAR(MAX) NULL,
    [Tolerancia] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [MetodoDeArredondamento] NVARCHAR(MAX) NULL,
    [DeduzirTolerancia] SMALLINT NOT NULL DEFAULT 0,
    [ToleranciaConjunta] SMALLINT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Variedade] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [Nome] NVARCHAR(MAX) NULL,
    [IdCultura] INT NOT NULL DEFAULT 0,
    [Ativo] INT NOT NULL DEFAULT 0,
    [Ciclo] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [Veiculo] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdProprietario] INT NULL,
    [IdUnidadeDaFederacao] INT NOT NULL DEFAULT 0,
    [IsVeiculoDeTracao] SMALLINT NOT NULL DEFAULT 0,
    [IsAtivo] SMALLINT NOT NULL DEFAULT 0,
    [Placa] NVARCHAR(MAX) NULL,
    [Renavam] NVARCHAR(MAX) NULL,
    [Tara] INT NOT NULL DEFAULT 0,
    [CapacidadeKg] INT NULL,
    [CapacidadeM3] INT NULL,
    [TipoDeRodado] NVARCHAR(MAX) NULL,
    [TipoDeCarroceria] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [VeiculoDeMDFe] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdMDFe] INT NOT NULL DEFAULT 0,
    [IdVeiculo] INT NOT NULL DEFAULT 0,
    [IdProprietario] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [VencimentoDeContratoDeVendaDeGraos] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdContratoDeVenda] INT NOT NULL DEFAULT 0,
    [Data] DATETIME NOT NULL,
    [Quantidade] INT NOT NULL DEFAULT 0,
    [ValorEstimado] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [VerbaDeBudget] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdBudget] INT NOT NULL DEFAULT 0,
    [IdConta] INT NOT NULL DEFAULT 0,
    [ValorInicial] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Valor01] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Valor02] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Valor03] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Valor04] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Valor05] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Valor06] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Valor07] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Valor08] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Valor09] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Valor10] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Valor11] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Valor12] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [VerbaDeOrcamento] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdOrcamento] INT NOT NULL DEFAULT 0,
    [IdConta] INT NOT NULL DEFAULT 0,
    [Valor01] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Valor02] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Valor03] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Valor04] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Valor05] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Valor06] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Valor07] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Valor08] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Valor09] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Valor10] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Valor11] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Valor12] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [VersaoDeItemDeOrdemDeCompra] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdOrdem] INT NOT NULL DEFAULT 0,
    [IdItemDeOrdem] INT NOT NULL DEFAULT 0,
    [Versao] INT NOT NULL DEFAULT 0,
    [DataEHora] DATETIME NOT NULL,
    [IdUsuario] INT NOT NULL DEFAULT 0,
    [Quantidade] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PrecoUnitario] DECIMAL(29,10) NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [VersaoDeOrcamentoAgricola] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdAnoAgricola] INT NOT NULL DEFAULT 0,
    [Safra] NVARCHAR(MAX) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [VersaoDePermissaoPorFuncionalidade] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [DataEHora] DATETIME NOT NULL,
    [IdUsuario] INT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [view_balanca] (
    [idBalanca] INT NOT NULL DEFAULT 0,
    [NumeroDoUltimoTicket] INT NOT NULL DEFAULT 0
)
GO
CREATE TABLE [view_balancoContratoDeServicos] (
    [IdContrato] INT NOT NULL DEFAULT 0,
    [ValorFaturado] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorRecebido] DECIMAL(29,10) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [view_cargaPorLavoura] (
    [IdCultura] INT NOT NULL DEFAULT 0,
    [IdAnoAgricola] INT NOT NULL DEFAULT 0,
    [IdDocumento] INT NOT NULL DEFAULT 0,
    [TipoDeDocumento] NVARCHAR(MAX) NULL,
    [IdEmpresa] INT NULL,
    [NomeDaEmpresa] NVARCHAR(MAX) NULL,
    [AnoAgricola] NVARCHAR(MAX) NULL,
    [Safra] NVARCHAR(MAX) NULL,
    [NumeroRomaneio] INT NULL,
    [NotaFiscal] NVARCHAR(MAX) NULL,
    [Data] DATETIME NOT NULL,
    [PlacaDoVeiculo] NVARCHAR(MAX) NULL,
    [NomeDoMotorista] NVARCHAR(MAX) NULL,
    [Fazenda] NVARCHAR(MAX) NULL,
    [Talhao] NVARCHAR(MAX) NULL,
    [Variedade] NVARCHAR(MAX) NULL,
    [Area] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Destino] NVARCHAR(MAX) NULL,
    [PesoLiquido] INT NULL,
    [PesoDescontado] INT NULL,
    [PesoLimpoSeco] INT NULL
)
GO
CREATE TABLE [view_confirmacoesPorNFDeSaida] (
    [IdNota] INT NOT NULL DEFAULT 0,
    [NumeroDeItens] INT NOT NULL DEFAULT 0,
    [PesoLiquido] INT NOT NULL DEFAULT 0,
    [ValorTotal] DECIMAL(29,10) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [view_consumoDeCombustivelPorOrdemDeServico] (
    [IdOrdemDeServico] INT NOT NULL DEFAULT 0,
    [QuantidadeDeCombustivel] DECIMAL(29,10) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [view_contaAPagar] (
    [Id] INT NOT NULL DEFAULT 0,
    [DataEmissao] DATETIME NULL,
    [DataVencimento] DATETIME NOT NULL,
    [DataFluxoDeCaixa] DATETIME NOT NULL,
    [FormaDeCobranca] NVARCHAR(MAX) NULL,
    [Origem] NVARCHAR(MAX) NULL,
    [IdAnoAgricola] INT NOT NULL DEFAULT 0,
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [IdFornecedor] INT NOT NULL DEFAULT 0,
    [IdMoeda] INT NOT NULL DEFAULT 0,
    [IdOrigem] INT NULL,
    [IdSituacaoDoCambio] INT NULL,
    [IdUnidadeDeNegocio] INT NULL,
    [NumeroDocumento] NVARCHAR(MAX) NULL,
    [NumeroParcela] NVARCHAR(MAX) NULL,
    [Observacoes] NVARCHAR(MAX) NULL,
    [HistoricoLCDPR] NVARCHAR(MAX) NULL,
    [CodigoDeBarras] NVARCHAR(MAX) NULL,
    [Tag1] NVARCHAR(MAX) NULL,
    [Tag2] NVARCHAR(MAX) NULL,
    [Tipo] NVARCHAR(MAX) NULL,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorAutorizado] DECIMAL(29,10) NULL,
    [ValorPrincipal] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorTotalEmMoedaEstrangeira] DECIMAL(29,10) NULL,
    [NomeDoFornecedor] NVARCHAR(MAX) NULL,
    [NomeFantasiaDoFornecedor] NVARCHAR(MAX) NULL,
    [CnpjDoFornecedor] NVARCHAR(MAX) NULL,
    [NomeDaEmpresa] NVARCHAR(MAX) NULL,
    [NomeDoAnoAgricola] NVARCHAR(MAX) NULL,
    [NomeDaUnidadeDeNegocio] NVARCHAR(MAX) NULL,
    [NomeDaMoeda] NVARCHAR(MAX) NULL,
    [NumeroDoPedido] NVARCHAR(MAX) NULL,
    [IdContratoDeFinanciamento] INT NULL,
    [NumeroDoContratoDeFinanciamento] NVARCHAR(MAX) NULL,
    [Contabilizacao] NVARCHAR(MAX) NULL,
    [ContagemDeAnotacoes] INT NULL
)
GO
CREATE TABLE [View_ContaAPagarDeOrdemDeCompra] (
    [IdOrdem] INT NOT NULL DEFAULT 0,
    [Valor] INT NOT NULL DEFAULT 0
)
GO
CREATE TABLE [view_contaAReceberPorOrigem] (
    [Origem] NVARCHAR(MAX) NULL,
    [IdOrigem] INT NOT NULL DEFAULT 0,
    [ValorPrincipal] DECIMAL(29,10) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [view_contabilizacaoDeContaAPagar] (
    [IdContaAPagar] INT NOT NULL DEFAULT 0,
    [Tipo] NVARCHAR(MAX) NULL,
    [ValorContabilizado] DECIMAL(29,10) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [view_contagemDeAnotacoes] (
    [IdVinculo] INT NOT NULL DEFAULT 0,
    [IdObjeto] INT NOT NULL DEFAULT 0,
    [Quantidade] INT NOT NULL DEFAULT 0
)
GO
CREATE TABLE [view_contagemDeArquivosPorOrigem] (
    [Origem] NVARCHAR(MAX) NULL,
    [IdOrigem] INT NOT NULL DEFAULT 0,
    [NumeroDeArquivos] BIGINT NOT NULL DEFAULT 0
)
GO
CREATE TABLE [view_contagemDeComponentesDoImobilizado] (
    [IdItem] INT NOT NULL DEFAULT 0,
    [NumeroDeComponentes] INT NOT NULL DEFAULT 0
)
GO
CREATE TABLE [view_contagemDeInsumosDeOrdemDeServico] (
    [IdOrdem] INT NOT NULL DEFAULT 0,
    [NumeroDeItensComSaldoARetirar] INT NOT NULL DEFAULT 0,
    [NumeroDeItensSemSaldoARetirar] INT NOT NULL DEFAULT 0
)
GO
CREATE TABLE [View_ContaPagaDeOrdemDeCompra] (
    [IdOrdem] INT NOT NULL DEFAULT 0,
    [ValorPago] DECIMAL(29,10) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [view_contratoDeVendaDeGraos] (
    [IdContrato] INT NOT NULL DEFAULT 0,
    [DataDeEntregaInicial] DATETIME NULL,
    [DataDeEntregaFinal] DATETIME NULL,
    [DataDeVencimentoInicial] DATETIME NULL,
    [DataDeVencimentoFinal] DATETIME NULL,
    [VolumeEntregue] INT NOT NULL DEFAULT 0,
    [VolumeEmTransito] INT NOT NULL DEFAULT 0,
    [VolumeFaturado] INT NOT NULL DEFAULT 0,
    [ValorAdiantamentos] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorBrutoFaturado] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorLiquidoFaturado] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorPrincipalRecebido] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorLiquidoRecebido] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [VolumeFixadoCBOT] INT NOT NULL DEFAULT 0,
    [VolumeFixadoPremio] INT NOT NULL DEFAULT 0,
    [VolumeFixadoCustos] INT NOT NULL DEFAULT 0,
    [VolumeFixadoCambio] INT NOT NULL DEFAULT 0,
    [VolumeFixadoFlatDolares] INT NOT NULL DEFAULT 0,
    [VolumeFixadoFlatReais] INT NOT NULL DEFAULT 0,
    [ValorMedioCBOT] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorMedioPremio] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorMedioCustos] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorMedioCambio] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorMedioFlatDolares] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorMedioFlatReais] DECIMAL(29,10) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [view_datasPorAnimal] (
    [IdAnimal] INT NOT NULL DEFAULT 0,
    [DataDaEntrada] DATETIME NULL,
    [DataDaSaida] DATETIME NULL
)
GO
CREATE TABLE [view_deducoesDaReceitaPorCultura] (
    [IdAnoAgricola] INT NOT NULL DEFAULT 0,
    [IdContaContabil] INT NOT NULL DEFAULT 0,
    [IdUnidadeDeNegocio] INT NOT NULL DEFAULT 0,
    [IdCultura] INT NOT NULL DEFAULT 0,
    [Valor] DECIMAL(29,10) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [view_estadoSedeDeEmpresa] (
    [IdEmpresa] INT NOT NULL DEFAULT 0,
    [SiglaDoEstado] NVARCHAR(MAX) NULL
)
GO
CREATE TABLE [view_faturamentoPorCultura] (
    [IdAnoAgricola] INT NOT NULL DEFAULT 0,
    [IdContaContabil] INT NOT NULL DEFAULT 0,
    [IdUnidadeDeNegocio] INT NOT NULL DEFAULT 0,
    [IdCultura] INT NOT NULL DEFAULT 0,
    [ValorLiquido] DECIMAL(29,10) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [view_frotas_integracao_orcamentos] (
    [IdCliente] INT NOT NULL DEFAULT 0,
    [CnpjDoCliente] NVARCHAR(MAX) NULL,
    [NumeroDaOS] INT NOT NULL DEFAULT 0,
    [Medicao] INT NULL,
    [NumeroDoOrcamento] INT NOT NULL DEFAULT 0,
    [IdFornecedor] INT NOT NULL DEFAULT 0,
    [CnpjDoFornecedor] NVARCHAR(MAX) NULL,
    [ValorTotal] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDasPecas] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDosServicos] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Sequencia] INT NOT NULL DEFAULT 0
)
GO
CREATE TABLE [view_frotas_integracao_os] (
    [IdCliente] INT NOT NULL DEFAULT 0,
    [CnpjDoCliente] NVARCHAR(MAX) NULL,
    [NumeroDaOS] INT NOT NULL DEFAULT 0,
    [Medicao] INT NULL,
    [NumeroDoOrcamento] INT NULL,
    [CnpjDoOrgaoDoEmpenho] NVARCHAR(MAX) NULL,
    [NumeroDaNotaDeEmpenho] NVARCHAR(MAX) NULL,
    [NumeroDaDotacao] NVARCHAR(MAX) NULL,
    [DataDeFaturamento] DATETIME NOT NULL,
    [ValorTotal] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDasPecas] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDosServicos] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [SituacaoDaOS] NVARCHAR(MAX) NULL,
    [NomeDepartamento] NVARCHAR(MAX) NULL,
    [NomeUnidade] NVARCHAR(MAX) NULL,
    [NomeCentroDeCusto] NVARCHAR(MAX) NULL,
    [PlacaOuIdentificacao] NVARCHAR(MAX) NULL,
    [Sequencia] INT NOT NULL DEFAULT 0,
    [RebaitePecas] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [RebaiteServicos] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorPrejuizoPecas] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorPrejuizoServicos] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [FormaPgto] NVARCHAR(MAX) NULL
)
GO
CREATE TABLE [view_frotas_integracao_taxa_de_administracao] (
    [IdCliente] INT NOT NULL DEFAULT 0,
    [CnpjDoCliente] NVARCHAR(MAX) NULL,
    [CnpjDoOrgaoDoEmpenho] NVARCHAR(MAX) NULL,
    [NomeDoCentroDeCustos] NVARCHAR(MAX) NULL,
    [NumeroDaNotaDeEmpenho] NVARCHAR(MAX) NULL,
    [NumeroDaDotacao] NVARCHAR(MAX) NULL,
    [MesDeReferencia] NVARCHAR(MAX) NULL,
    [DataDeFaturamento] DATETIME NOT NULL,
    [NumeroDeVeiculosAtivos] INT NOT NULL DEFAULT 0,
    [NumeroDeVeiculosEmManutencao] INT NOT NULL DEFAULT 0,
    [ValorTotal] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [Sequencia] INT NOT NULL DEFAULT 0,
    [SequenciaRegistro] INT NOT NULL DEFAULT 0
)
GO
CREATE TABLE [view_ImpostoPorFazendaECultura] (
    [IdVersao] INT NOT NULL DEFAULT 0,
    [IdAnoAgricola] INT NOT NULL DEFAULT 0,
    [Safra] NVARCHAR(MAX) NULL,
    [IdFazenda] INT NOT NULL DEFAULT 0,
    [NomeDaFazenda] NVARCHAR(MAX) NULL,
    [IdCultura] INT NULL,
    [NomeDaCultura] NVARCHAR(MAX) NULL,
    [Aliquota] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PercBaseDeCalculo] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PercDasVendas] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ReceitaBruta] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorDoImposto] DECIMAL(29,10) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [view_integracaoConsolidadaDeNotaFiscalDeFornecedor] (
    [IdNotaFiscal] INT NOT NULL DEFAULT 0,
    [ValorIntegrado] DECIMAL(29,10) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [view_itemDeRequisicaoDeMaterial] (
    [IdRequisicao] INT NOT NULL DEFAULT 0,
    [IdItemDeRequisicao] INT NOT NULL DEFAULT 0,
    [QuantidadeRequisitada] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [QuantidadeRetirada] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorRetiradas] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [QuantidadeARetirar] DECIMAL(29,10) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [view_NotaDeDebito] (
    [IdNota] INT NOT NULL DEFAULT 0,
    [ValorTotal] DECIMAL(29,10) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [view_NotaFiscalDeSaida] (
    [IdNota] INT NOT NULL DEFAULT 0,
    [ValorTotalDasDuplicatas] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorRecebido] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [IdFatura] INT NULL
)
GO
CREATE TABLE [view_parcelaDeOrdemDeCompra] (
    [IdOrdem] INT NOT NULL DEFAULT 0,
    [DataVencimento] DATETIME NOT NULL,
    [ValorTotal] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorAReceber] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorOriginalDaParcela] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorAjustadoDaParcela] DECIMAL(29,10) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [view_pedidoDeRacao] (
    [IdPedidoDeRacao] INT NOT NULL DEFAULT 0,
    [IdGranja] INT NOT NULL DEFAULT 0,
    [NomeDaGranja] NVARCHAR(MAX) NULL,
    [DataDeEmissao] DATETIME NOT NULL,
    [DataDeCancelamento] DATETIME NULL,
    [QuantidadePedida] INT NOT NULL DEFAULT 0,
    [QuantidadeAjustada] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [QuantidadeProgramada] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [QuantidadeProduzida] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [QuantidadeExpedida] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [QuantidadeRecebida] DECIMAL(29,10) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [view_pedidoDeVenda] (
    [IdPedido] INT NOT NULL DEFAULT 0,
    [ValorDosItens] DECIMAL(29,10) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [view_PrimeiroVencimentoDeNotaFiscalDeFornecedor] (
    [IdNota] INT NOT NULL DEFAULT 0,
    [DataVencimento] DATETIME NOT NULL
)
GO
CREATE TABLE [view_quantidadeARetirarPorRequisicao] (
    [IdRequisicao] INT NOT NULL DEFAULT 0,
    [QuantidadeARetirar] DECIMAL(29,10) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [view_RacaoFormulada] (
    [IdItemDeEstoque] INT NOT NULL DEFAULT 0,
    [NomeDoItemDeEstoque] NVARCHAR(MAX) NULL
)
GO
CREATE TABLE [view_RecebidoPorFatura] (
    [IdFatura] INT NOT NULL DEFAULT 0,
    [ValorRecebido] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [DataRecebimento] DATETIME NOT NULL
)
GO
CREATE TABLE [view_ReciboDeServicos] (
    [IdRecibo] INT NOT NULL DEFAULT 0,
    [ValorTotal] DECIMAL(29,10) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [view_relacaoContaAReceberContratoDeServicos] (
    [IdContaAReceber] INT NOT NULL DEFAULT 0,
    [IdContrato] INT NOT NULL DEFAULT 0
)
GO
CREATE TABLE [view_relacaoSacadoCliente] (
    [IdSacado] INT NOT NULL DEFAULT 0,
    [IdCliente] INT NOT NULL DEFAULT 0
)
GO
CREATE TABLE [view_relacaoSacadoDepartamento] (
    [IdSacado] INT NOT NULL DEFAULT 0,
    [NomeDoDepartamento] NVARCHAR(MAX) NULL
)
GO
CREATE TABLE [view_ResumoParcelasDeContratoDeFinanciamento] (
    [IdContrato] INT NOT NULL DEFAULT 0,
    [ValorTotal] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [ValorTotalPago] DECIMAL(29,10) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [view_situacaoDeBoleto] (
    [idBoleto] INT NOT NULL DEFAULT 0,
    [Situacao] NVARCHAR(MAX) NULL
)
GO
CREATE TABLE [view_SumarioDeErrosDeImportacaoDeDados] (
    [IdImportacao] INT NOT NULL DEFAULT 0,
    [NumeroDeErros] INT NOT NULL DEFAULT 0
)
GO
CREATE TABLE [view_SumarioDeItensDeExportacaoDeDados] (
    [IdExportacao] INT NOT NULL DEFAULT 0,
    [NumeroDeItens] INT NOT NULL DEFAULT 0
)
GO
CREATE TABLE [view_SumarioDeItensDeImportacaoDeDados] (
    [IdImportacao] INT NOT NULL DEFAULT 0,
    [NumeroDeItens] INT NOT NULL DEFAULT 0
)
GO
CREATE TABLE [view_sumarioDescontosNaOrigem] (
    [IdClassificacao] INT NOT NULL DEFAULT 0,
    [QuantidadeDesconto] INT NOT NULL DEFAULT 0
)
GO
CREATE TABLE [view_sumarioDescontosNoDestino] (
    [IdItemDeConfirmacaoDeEntrega] INT NOT NULL DEFAULT 0,
    [QuantidadeDesconto] INT NOT NULL DEFAULT 0
)
GO
CREATE TABLE [view_valorDeManutencaoDeAtivoFixo] (
    [IdManutencao] INT NOT NULL DEFAULT 0,
    [ValorTotal] DECIMAL(29,10) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [view_VinculosDePesagem] (
    [IdPesagem] INT NOT NULL DEFAULT 0,
    [NumeroDeDocumentos] INT NOT NULL DEFAULT 0,
    [PesoVinculadoEntrada] DECIMAL(29,10) NOT NULL DEFAULT 0,
    [PesoVinculadoSaida] DECIMAL(29,10) NOT NULL DEFAULT 0
)
GO
CREATE TABLE [VisualizacaoDeBoletimDeVersao] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdBoletim] INT NOT NULL DEFAULT 0,
    [IdUsuario] INT NOT NULL DEFAULT 0,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [VolumeDeConfirmacaoDeEntrega] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdConfirmacao] INT NOT NULL DEFAULT 0,
    [IdVolumeDeNota] INT NOT NULL DEFAULT 0,
    [Quantidade] INT NULL,
    [PesoBruto] DECIMAL(29,10) NULL,
    [PesoLiquido] DECIMAL(29,10) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [VolumeDeNotaFiscalDeSaida] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdNota] INT NOT NULL DEFAULT 0,
    [Quantidade] INT NULL,
    [Especie] NVARCHAR(MAX) NULL,
    [PesoBruto] DECIMAL(29,10) NULL,
    [PesoLiquido] DECIMAL(29,10) NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE TABLE [ZeramentoDeHorimetroOdometro] (
    [Id] INT IDENTITY(1,1) NOT NULL,
    [TimeStamp] ROWVERSION NOT NULL,
    [IdItemDeImobilizado] INT NOT NULL DEFAULT 0,
    [DataDeReferencia] DATETIME NOT NULL,
    PRIMARY KEY ([Id])
)
GO
CREATE VIEW [Contrato] AS
-- the contracts, each with its type (Domain.Constants.Tipo.Contrato): the grain sale contracts that ContratoDeVendaDeGraosRepository saves
SELECT [Id], [TimeStamp], [IdAnoAgricola], [IdCliente], [IdEmpresa], [IdItemDeEstoque], 1 AS [IdTipoDeContrato], [Numero] AS [NumeroContrato], [VolumeNegociado] AS [Quantidade]
FROM [ContratoDeVendaDeGraos]
GO
-- Constraints that the code looks for by name or suffix in a database error (cascading where a delete job removes only
-- the parent row), and the system parameters that the code reads, each with the value its readers take as unset.
ALTER TABLE [ArquivoDeRetornoDeCobranca] ADD CONSTRAINT [ARQUIVODERETORNODECOBRANCA_FK01] FOREIGN KEY ([IdContaCorrente]) REFERENCES [ContaCorrente] ([Id])
GO
ALTER TABLE [ArquivoDeRetornoDeCobranca] ADD CONSTRAINT [ARQUIVODERETORNODECOBRANCA_FK02] FOREIGN KEY ([IdUsuario]) REFERENCES [Usuario] ([Id])
GO
ALTER TABLE [OcorrenciaDeCobranca] ADD CONSTRAINT [OCORRENCIADECOBRANCABANCARIA_FK01] FOREIGN KEY ([IdArquivo]) REFERENCES [ArquivoDeRetornoDeCobranca] ([Id])
GO
ALTER TABLE [Arquivo] ADD CONSTRAINT [ARQUIVO_FK01] FOREIGN KEY ([IdPasta]) REFERENCES [Pasta] ([Id])
GO
ALTER TABLE [AssociacaoDeTag] ADD CONSTRAINT [ASSOCIACAODETAG_FK01] FOREIGN KEY ([IdTag]) REFERENCES [Tag] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [Balanca] ADD CONSTRAINT [BALANCA_FK01] FOREIGN KEY ([IdEmpresa]) REFERENCES [Empresa] ([Id])
GO
ALTER TABLE [Balanca] ADD CONSTRAINT [BALANCA_FK02] FOREIGN KEY ([IdUsuarioBloqueador]) REFERENCES [Usuario] ([Id])
GO
ALTER TABLE [ClienteFornecedorCategoria] ADD CONSTRAINT [CLIENTEFORNECEDORCATEGORIA_FK02] FOREIGN KEY ([IdCategoria]) REFERENCES [CategoriaDeClienteFornecedor] ([Id])
GO
ALTER TABLE [ContaAPagar] ADD CONSTRAINT [CONTAAPAGAR_FK01] FOREIGN KEY ([IdEmpresa]) REFERENCES [Empresa] ([Id])
GO
ALTER TABLE [ContaAPagar] ADD CONSTRAINT [CONTAAPAGAR_FK02] FOREIGN KEY ([IdFornecedor]) REFERENCES [ClienteFornecedor] ([Id])
GO
ALTER TABLE [ContaAPagar] ADD CONSTRAINT [CONTAAPAGAR_FK05] FOREIGN KEY ([IdAnoAgricola]) REFERENCES [AnoAgricola] ([Id])
GO
ALTER TABLE [ContaAPagar] ADD CONSTRAINT [CONTAAPAGAR_FK06] FOREIGN KEY ([IdUnidadeDeNegocio]) REFERENCES [UnidadeDeNegocio] ([Id])
GO
ALTER TABLE [ContaCorrenteParaDeposito] ADD CONSTRAINT [CONTACORRENTEPARADEPOSITO_FK01] FOREIGN KEY ([IdEmpresa]) REFERENCES [Empresa] ([Id])
GO
ALTER TABLE [ContaCorrenteParaDeposito] ADD CONSTRAINT [CONTACORRENTEPARADEPOSITO_FK02] FOREIGN KEY ([IdContaCorrente]) REFERENCES [ContaCorrente] ([Id])
GO
ALTER TABLE [ContratoDeServicos] ADD CONSTRAINT [CONTRATODESERVICOS_FK01] FOREIGN KEY ([IdCliente]) REFERENCES [ClienteFornecedor] ([Id])
GO
ALTER TABLE [ContratoDeServicos] ADD CONSTRAINT [CONTRATODESERVICOS_FK02] FOREIGN KEY ([IdEmpresa]) REFERENCES [Empresa] ([Id])
GO
ALTER TABLE [ContratoDeServicos] ADD CONSTRAINT [CONTRATODESERVICOS_FK03] FOREIGN KEY ([IdRepresentante]) REFERENCES [ClienteFornecedor] ([Id])
GO
ALTER TABLE [Pasta] ADD CONSTRAINT [ESTRUTURAARQUIVO_FK01] FOREIGN KEY ([IdPastaMae]) REFERENCES [Pasta] ([Id])
GO
ALTER TABLE [FaixaDeCustoDeRecepcao] ADD CONSTRAINT [FAIXADECUSTODERECEPCAO_FK01] FOREIGN KEY ([IdTabela]) REFERENCES [TabelaDeCustosDeRecepcao] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [Fatura] ADD CONSTRAINT [FATURA_FK01] FOREIGN KEY ([IdAnoAgricola]) REFERENCES [AnoAgricola] ([Id])
GO
ALTER TABLE [Fatura] ADD CONSTRAINT [FATURA_FK02] FOREIGN KEY ([IdEmpresa]) REFERENCES [Empresa] ([Id])
GO
ALTER TABLE [Fatura] ADD CONSTRAINT [FATURA_FK03] FOREIGN KEY ([IdCliente]) REFERENCES [ClienteFornecedor] ([Id])
GO
ALTER TABLE [Fatura] ADD CONSTRAINT [FATURA_FK04] FOREIGN KEY ([IdFaturaPadrao]) REFERENCES [FaturaPadrao] ([Id])
GO
ALTER TABLE [Fatura] ADD CONSTRAINT [FATURA_FK05] FOREIGN KEY ([IdUnidadeDeNegocio]) REFERENCES [UnidadeDeNegocio] ([Id])
GO
ALTER TABLE [ItemDeContratoDeServicos] ADD CONSTRAINT [ITEMDECONTRATODESERVICOS_FK02] FOREIGN KEY ([IdServico]) REFERENCES [Servico] ([Id])
GO
ALTER TABLE [ItemDeContratoDeServicos] ADD CONSTRAINT [ITEMDECONTRATODESERVICOS_FK03] FOREIGN KEY ([IdSacado]) REFERENCES [ClienteFornecedor] ([Id])
GO
ALTER TABLE [ItemDeFatura] ADD CONSTRAINT [ITEMDEFATURA_FK01] FOREIGN KEY ([IdFatura]) REFERENCES [Fatura] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [ItemDeFiltroDeFluxoDeCaixa] ADD CONSTRAINT [ITEMDEFILTRODEFLUXODECAIXA_FK01] FOREIGN KEY ([IdFiltro]) REFERENCES [FiltroDeFluxoDeCaixa] ([Id])
GO
ALTER TABLE [ItemDeNotaFiscalDeFornecedor] ADD CONSTRAINT [ITEMDENOTAFISCALDEFORNECEDOR_FK01] FOREIGN KEY ([IdNota]) REFERENCES [NotaFiscalDeFornecedor] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [ItemDeNotaFiscalDeFornecedor] ADD CONSTRAINT [ITEMDENOTAFISCALDEFORNECEDOR_FK02] FOREIGN KEY ([IdItem]) REFERENCES [ItemDeEstoque] ([Id])
GO
ALTER TABLE [ItemDeNotaFiscalDeFornecedor] ADD CONSTRAINT [ITEMDENOTAFISCALDEFORNECEDOR_FK03] FOREIGN KEY ([IdUnidade]) REFERENCES [UnidadeDeMedida] ([Id])
GO
ALTER TABLE [ItemDeNotaFiscalDeFornecedor] ADD CONSTRAINT [ITEMDENOTAFISCALDEFORNECEDOR_FK04] FOREIGN KEY ([IdItemDeOrdemDeCompra]) REFERENCES [ItemDeOrdemDeCompra] ([Id])
GO
ALTER TABLE [ItemDeNotaFiscalDeFornecedor] ADD CONSTRAINT [ITEMDENOTAFISCALDEFORNECEDOR_FK05] FOREIGN KEY ([IdLocalDeArmazenagem]) REFERENCES [LocalDeArmazenagem] ([Id])
GO
ALTER TABLE [ItemDeNotaFiscalDeFornecedor] ADD CONSTRAINT [ITEMDENOTAFISCALDEFORNECEDOR_FK06] FOREIGN KEY ([IdItemDeImobilizado]) REFERENCES [ItemDeImobilizado] ([Id])
GO
ALTER TABLE [ItemDeNotaFiscalDeFornecedor] ADD CONSTRAINT [ITEMDENOTAFISCALDEFORNECEDOR_FK07] FOREIGN KEY ([CfopEntrada]) REFERENCES [Cfop] ([Id])
GO
ALTER TABLE [ItemDeNotaFiscalDeFornecedor] ADD CONSTRAINT [ITEMDENOTAFISCALDEFORNECEDOR_FK08] FOREIGN KEY ([CfopSaida]) REFERENCES [Cfop] ([Id])
GO
ALTER TABLE [ItemDeNotaFiscalDeServicos] ADD CONSTRAINT [ITEMDENOTAFISCALDESERVICOS_FK03] FOREIGN KEY ([IdContrato]) REFERENCES [ContratoDeServicos] ([Id])
GO
ALTER TABLE [MovimentoDeEstoque] ADD CONSTRAINT [MOVIMENTODEESTOQUE_FK01] FOREIGN KEY ([IdLocal]) REFERENCES [LocalDeArmazenagem] ([Id])
GO
ALTER TABLE [MovimentoDeEstoque] ADD CONSTRAINT [MOVIMENTODEESTOQUE_FK02] FOREIGN KEY ([IdItem]) REFERENCES [ItemDeEstoque] ([Id])
GO
ALTER TABLE [MovimentoDeEstoque] ADD CONSTRAINT [MOVIMENTODEESTOQUE_FK03] FOREIGN KEY ([IdUsuario]) REFERENCES [Usuario] ([Id])
GO
ALTER TABLE [MovimentoDeEstoque] ADD CONSTRAINT [MOVIMENTODEESTOQUE_FK04] FOREIGN KEY ([IdUnidadeDeMedida]) REFERENCES [UnidadeDeMedida] ([Id])
GO
ALTER TABLE [MovimentoDeEstoque] ADD CONSTRAINT [MOVIMENTODEESTOQUE_FK05] FOREIGN KEY ([IdUnidadeDeVolume]) REFERENCES [UnidadeDeMedida] ([Id])
GO
ALTER TABLE [MovimentoDeEstoque] ADD CONSTRAINT [MOVIMENTODEESTOQUE_FK06] FOREIGN KEY ([IdPesagem]) REFERENCES [Pesagem] ([Id])
GO
ALTER TABLE [NotaFiscalDeFornecedor] ADD CONSTRAINT [NOTAFISCALDEFORNECEDOR_FK01] FOREIGN KEY ([IdFornecedor]) REFERENCES [ClienteFornecedor] ([Id])
GO
ALTER TABLE [NotaFiscalDeFornecedor] ADD CONSTRAINT [NOTAFISCALDEFORNECEDOR_FK04] FOREIGN KEY ([IdEmpresa]) REFERENCES [Empresa] ([Id])
GO
ALTER TABLE [NotaFiscalDeFornecedor] ADD CONSTRAINT [NOTAFISCALDEFORNECEDOR_FK07] FOREIGN KEY ([IdUnidadeDeNegocio]) REFERENCES [UnidadeDeNegocio] ([Id])
GO
ALTER TABLE [NotaFiscalDeFornecedor] ADD CONSTRAINT [NOTAFISCALDEFORNECEDOR_FK08] FOREIGN KEY ([IdPesagem]) REFERENCES [Pesagem] ([Id])
GO
ALTER TABLE [NotificacaoDePagamento] ADD CONSTRAINT [NOTIFICACAODEPAGAMENTO_FK01] FOREIGN KEY ([IdEmpresa]) REFERENCES [Empresa] ([Id])
GO
ALTER TABLE [NotificacaoDePagamento] ADD CONSTRAINT [NOTIFICACAODEPAGAMENTO_FK02] FOREIGN KEY ([IdFornecedor]) REFERENCES [ClienteFornecedor] ([Id])
GO
ALTER TABLE [OpcaoDeVenda] ADD CONSTRAINT [OPCAODEVENDA_FK01] FOREIGN KEY ([IdAnoAgricola]) REFERENCES [AnoAgricola] ([Id])
GO
ALTER TABLE [OpcaoDeVenda] ADD CONSTRAINT [OPCAODEVENDA_FK02] FOREIGN KEY ([IdProduto]) REFERENCES [ItemDeEstoque] ([Id])
GO
ALTER TABLE [OpcaoDeVenda] ADD CONSTRAINT [OPCAODEVENDA_FK03] FOREIGN KEY ([IdVendedor]) REFERENCES [Empresa] ([Id])
GO
ALTER TABLE [OpcaoDeVenda] ADD CONSTRAINT [OPCAODEVENDA_FK04] FOREIGN KEY ([IdComprador]) REFERENCES [ClienteFornecedor] ([Id])
GO
ALTER TABLE [OpcaoDeVenda] ADD CONSTRAINT [OPCAODEVENDA_FK05] FOREIGN KEY ([IdUnidadeDeNegocio]) REFERENCES [UnidadeDeNegocio] ([Id])
GO
ALTER TABLE [OpcaoDeVenda] ADD CONSTRAINT [OPCAODEVENDA_FK06] FOREIGN KEY ([IdMoeda]) REFERENCES [Moeda] ([Id])
GO
ALTER TABLE [OrigemDeIntegracao] ADD CONSTRAINT [ORIGEMDEINTEGRACAO_FK01] FOREIGN KEY ([IdCliente]) REFERENCES [ClienteFornecedor] ([Id])
GO
ALTER TABLE [PagamentoDeTitulo] ADD CONSTRAINT [PAGAMENTODETITULO_FK01] FOREIGN KEY ([IdContaAPagar]) REFERENCES [ContaAPagar] ([Id])
GO
ALTER TABLE [PagamentoDeTitulo] ADD CONSTRAINT [PAGAMENTODETITULO_FK02] FOREIGN KEY ([IdContaCorrente]) REFERENCES [ContaCorrente] ([Id])
GO
ALTER TABLE [PagamentoDeTitulo] ADD CONSTRAINT [PAGAMENTODETITULO_FK03] FOREIGN KEY ([IdMovimentacaoFinanceira]) REFERENCES [MovimentacaoFinanceira] ([Id])
GO
ALTER TABLE [PermissaoDeAcessoABalanca] ADD CONSTRAINT [PERMISSAODEACESSOABALANCA_FK01] FOREIGN KEY ([IdBalanca]) REFERENCES [Balanca] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [PermissaoDeAcessoABalanca] ADD CONSTRAINT [PERMISSAODEACESSOABALANCA_FK02] FOREIGN KEY ([IdUsuario]) REFERENCES [Usuario] ([Id])
GO
ALTER TABLE [PermissaoPasta] ADD CONSTRAINT [PERMISSAOESTRUTURAARQUIVO_FK01] FOREIGN KEY ([IdPasta]) REFERENCES [Pasta] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [PermissaoPasta] ADD CONSTRAINT [PERMISSAOESTRUTURAARQUIVO_FK02] FOREIGN KEY ([IdUsuario]) REFERENCES [Usuario] ([Id])
GO
ALTER TABLE [RequisitosParaFaturamento] ADD CONSTRAINT [REQUISITOSPARAFATURAMENTO_FK01] FOREIGN KEY ([IdCliente]) REFERENCES [ClienteFornecedor] ([Id])
GO
ALTER TABLE [RetencaoEmNotaFiscalDeFornecedor] ADD CONSTRAINT [RETENCAOEMNOTAFISCALDEFORNECEDOR_FK01] FOREIGN KEY ([IdNota]) REFERENCES [NotaFiscalDeFornecedor] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [ValorDeTag] ADD CONSTRAINT [VALORDETAG_FK01] FOREIGN KEY ([IdTag]) REFERENCES [Tag] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [ZeramentoDeHorimetroOdometro] ADD CONSTRAINT [ZERAMENTODEHORIMETROODOMETRO_FK01] FOREIGN KEY ([IdItemDeImobilizado]) REFERENCES [ItemDeImobilizado] ([Id])
GO
ALTER TABLE [Pluviometro] ADD CONSTRAINT [PLUVIOMETRO_FK01] FOREIGN KEY ([IdFazenda]) REFERENCES [Fazenda] ([Id])
GO
ALTER TABLE [Chuva] ADD CONSTRAINT [CHUVA_FK01] FOREIGN KEY ([IdPluviometro]) REFERENCES [Pluviometro] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [AjusteDeCompetencia] ADD CONSTRAINT [AJUSTEDECOMPETENCIA_FK01] FOREIGN KEY ([IdEmpresa]) REFERENCES [Empresa] ([Id])
GO
ALTER TABLE [AjusteDeCompetencia] ADD CONSTRAINT [AJUSTEDECOMPETENCIA_FK02] FOREIGN KEY ([IdContaContabil]) REFERENCES [ContaContabil] ([Id])
GO
ALTER TABLE [AjusteDeCompetencia] ADD CONSTRAINT [AJUSTEDECOMPETENCIA_FK03] FOREIGN KEY ([IdUnidadeDeNegocio]) REFERENCES [UnidadeDeNegocio] ([Id])
GO
ALTER TABLE [AjusteDeCompetencia] ADD CONSTRAINT [AJUSTEDECOMPETENCIA_FK04] FOREIGN KEY ([IdLancamento]) REFERENCES [LancamentoContabil] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [MovimentoDeRebanhoNotaFiscalDeFornecedor] ADD CONSTRAINT [MOVIMENTODEREBANHONOTAFISCALDEFORNECEDOR_FK01] FOREIGN KEY ([IdMovimento]) REFERENCES [MovimentoDeRebanho] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [MovimentoDeRebanhoNotaFiscalDeSaida] ADD CONSTRAINT [MOVIMENTODEREBANHONOTAFISCALDESAIDA_FK01] FOREIGN KEY ([IdMovimento]) REFERENCES [MovimentoDeRebanho] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [ConsumoDeRacao] ADD CONSTRAINT [CONSUMODERACAO_FK01] FOREIGN KEY ([IdCentroDeCusto]) REFERENCES [CentroDeCusto] ([Id])
GO
ALTER TABLE [ConsumoDeRacao] ADD CONSTRAINT [CONSUMODERACAO_FK02] FOREIGN KEY ([IdAnoAgricola]) REFERENCES [AnoAgricola] ([Id])
GO
ALTER TABLE [ConsumoDeRacao] ADD CONSTRAINT [CONSUMODERACAO_FK03] FOREIGN KEY ([IdItemDeEstoque]) REFERENCES [ItemDeEstoque] ([Id])
GO
ALTER TABLE [ConsumoDeRacao] ADD CONSTRAINT [CONSUMODERACAO_FK04] FOREIGN KEY ([IdLocalDeArmazenagem]) REFERENCES [LocalDeArmazenagem] ([Id])
GO
ALTER TABLE [ContratoDeMutuo] ADD CONSTRAINT [CONTRATODEMUTUO_FK01] FOREIGN KEY ([IdCedente]) REFERENCES [Empresa] ([Id])
GO
ALTER TABLE [ContratoDeMutuo] ADD CONSTRAINT [CONTRATODEMUTUO_FK02] FOREIGN KEY ([IdFavorecido]) REFERENCES [Empresa] ([Id])
GO
ALTER TABLE [ContratoDeMutuo] ADD CONSTRAINT [CONTRATODEMUTUO_FK03] FOREIGN KEY ([IdContaContabilCedente]) REFERENCES [ContaContabil] ([Id])
GO
ALTER TABLE [ContratoDeMutuo] ADD CONSTRAINT [CONTRATODEMUTUO_FK04] FOREIGN KEY ([IdContaContabilFavorecido]) REFERENCES [ContaContabil] ([Id])
GO
ALTER TABLE [ContratoDeMutuo] ADD CONSTRAINT [CONTRATODEMUTUO_FK05] FOREIGN KEY ([IdContaCorrentePagamentos]) REFERENCES [ContaCorrente] ([Id])
GO
ALTER TABLE [ItemDeRequisicaoDeMaterial] ADD CONSTRAINT [ITEMDEREQUISICAODEMATERIAL_FK01] FOREIGN KEY ([IdRequisicaoDeMaterial]) REFERENCES [RequisicaoDeMaterial] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [OrdemDeServicoDeRequisicaoDeMaterial] ADD CONSTRAINT [ORDEMDESERVICODEREQUISICAODEMATERIAL_FK01] FOREIGN KEY ([IdRequisicaoDeMaterial]) REFERENCES [RequisicaoDeMaterial] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [AbastecimentoDeCombustivel] ADD CONSTRAINT [ABASTECIMENTODECOMBUSTIVEL_FK01] FOREIGN KEY ([IdFazenda]) REFERENCES [Fazenda] ([Id])
GO
ALTER TABLE [ClassificacaoDeProduto] ADD CONSTRAINT [CLASSIFICACAODEPRODUTO_FK01] FOREIGN KEY ([IdFazenda]) REFERENCES [Fazenda] ([Id])
GO
ALTER TABLE [FichaDeAplicacaoDeInsumos] ADD CONSTRAINT [FICHADEAPLICACAODEINSUMOS_FK01] FOREIGN KEY ([IdFazenda]) REFERENCES [Fazenda] ([Id])
GO
ALTER TABLE [ItemDeImobilizado] ADD CONSTRAINT [ITEMDEIMOBILIZADO_FK01] FOREIGN KEY ([IdFazenda]) REFERENCES [Fazenda] ([Id])
GO
ALTER TABLE [Lavoura] ADD CONSTRAINT [LAVOURA_FK01] FOREIGN KEY ([IdFazenda]) REFERENCES [Fazenda] ([Id])
GO
ALTER TABLE [Operador] ADD CONSTRAINT [OPERADOR_FK01] FOREIGN KEY ([IdFazenda]) REFERENCES [Fazenda] ([Id])
GO
ALTER TABLE [OrdemDeServico] ADD CONSTRAINT [ORDEMDESERVICO_FK01] FOREIGN KEY ([IdFazenda]) REFERENCES [Fazenda] ([Id])
GO
ALTER TABLE [Romaneio] ADD CONSTRAINT [ROMANEIO_FK01] FOREIGN KEY ([IdFazenda]) REFERENCES [Fazenda] ([Id])
GO
ALTER TABLE [Talhao] ADD CONSTRAINT [TALHAO_FK01] FOREIGN KEY ([IdFazenda]) REFERENCES [Fazenda] ([Id])
GO
ALTER TABLE [AbastecimentoDeCombustivel] ADD CONSTRAINT [ABASTECIMENTODECOMBUSTIVEL_FK02] FOREIGN KEY ([IdItemDeImobilizado]) REFERENCES [ItemDeImobilizado] ([Id])
GO
ALTER TABLE [ApontamentoDeOrdemDeServico] ADD CONSTRAINT [APONTAMENTODEORDEMDESERVICO_FK01] FOREIGN KEY ([IdMaquina]) REFERENCES [ItemDeImobilizado] ([Id])
GO
ALTER TABLE [AtividadeAgricola] ADD CONSTRAINT [ATIVIDADEAGRICOLA_FK01] FOREIGN KEY ([IdItemDeImobilizado]) REFERENCES [ItemDeImobilizado] ([Id])
GO
ALTER TABLE [AtividadeAgricola] ADD CONSTRAINT [ATIVIDADEAGRICOLA_FK02] FOREIGN KEY ([IdItemDeImobilizado2]) REFERENCES [ItemDeImobilizado] ([Id])
GO
ALTER TABLE [ItemDeRequisicaoDeCompra] ADD CONSTRAINT [ITEMDEREQUISICAODECOMPRA_FK01] FOREIGN KEY ([IdItemDeImobilizado]) REFERENCES [ItemDeImobilizado] ([Id])
GO
ALTER TABLE [ItemDeRequisicaoDeMaterial] ADD CONSTRAINT [ITEMDEREQUISICAODEMATERIAL_FK02] FOREIGN KEY ([IdItemDeImobilizado]) REFERENCES [ItemDeImobilizado] ([Id])
GO
ALTER TABLE [ManutencaoAgendada] ADD CONSTRAINT [MANUTENCAOAGENDADA_FK01] FOREIGN KEY ([IdItemDeImobilizado]) REFERENCES [ItemDeImobilizado] ([Id])
GO
ALTER TABLE [ManutencaoAtivoFixo] ADD CONSTRAINT [MANUTENCAOATIVOFIXO_FK01] FOREIGN KEY ([IdItemDeImobilizado]) REFERENCES [ItemDeImobilizado] ([Id])
GO
ALTER TABLE [MaquinaDeOrdemDeServico] ADD CONSTRAINT [MAQUINADEORDEMDESERVICO_FK01] FOREIGN KEY ([IdItemDeImobilizado]) REFERENCES [ItemDeImobilizado] ([Id])
GO
ALTER TABLE [MovimentoDeImobilizado] ADD CONSTRAINT [MOVIMENTODEIMOBILIZADO_FK01] FOREIGN KEY ([IdItem]) REFERENCES [ItemDeImobilizado] ([Id])
GO
ALTER TABLE [RegraDeManutencao] ADD CONSTRAINT [REGRADEMANUTENCAO_FK01] FOREIGN KEY ([IdItemDeImobilizado]) REFERENCES [ItemDeImobilizado] ([Id])
GO
ALTER TABLE [ItemDeManutencaoAtivoFixo] ADD CONSTRAINT [ITEMDEMANUTENCAOATIVOFIXO_FK01] FOREIGN KEY ([IdManutencao]) REFERENCES [ManutencaoAtivoFixo] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [PartidaContabil] ADD CONSTRAINT [PARTIDACONTABIL_FK01] FOREIGN KEY ([IdLancamento]) REFERENCES [LancamentoContabil] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [PartidaIRPF] ADD CONSTRAINT [PARTIDAIRPF_FK01] FOREIGN KEY ([IdLancamento]) REFERENCES [LancamentoIRPF] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [ProventoEmFolhaDePagamento] ADD CONSTRAINT [PROVENTOEMFOLHADEPAGAMENTO_FK01] FOREIGN KEY ([IdFolha]) REFERENCES [FolhaDePagamento] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [DescontoEmFolhaDePagamento] ADD CONSTRAINT [DESCONTOEMFOLHADEPAGAMENTO_FK01] FOREIGN KEY ([IdFolha]) REFERENCES [FolhaDePagamento] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [TributoEmFolhaDePagamento] ADD CONSTRAINT [TRIBUTOEMFOLHADEPAGAMENTO_FK01] FOREIGN KEY ([IdFolha]) REFERENCES [FolhaDePagamento] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [ItemDeFolhaDePagamento] ADD CONSTRAINT [ITEMDEFOLHADEPAGAMENTO_FK01] FOREIGN KEY ([IdFolha]) REFERENCES [FolhaDePagamento] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [CompromissoDeFolhaDePagamento] ADD CONSTRAINT [COMPROMISSODEFOLHADEPAGAMENTO_FK01] FOREIGN KEY ([IdFolha]) REFERENCES [FolhaDePagamento] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [ItemDeTributoSobreFolha] ADD CONSTRAINT [ITEMDETRIBUTOSOBREFOLHA_FK01] FOREIGN KEY ([IdTributoSobreFolha]) REFERENCES [TributoSobreFolha] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [RateioDeItemDeTributoSobreFolha] ADD CONSTRAINT [RATEIODEITEMDETRIBUTOSOBREFOLHA_FK01] FOREIGN KEY ([IdItemDeTributoSobreFolha]) REFERENCES [ItemDeTributoSobreFolha] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [ItemDeContratoDeServicos] ADD CONSTRAINT [ITEMDECONTRATODESERVICOS_FK01] FOREIGN KEY ([IdContrato]) REFERENCES [ContratoDeServicos] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [ItemDeAutorizacaoDePagamento] ADD CONSTRAINT [ITEMDEAUTORIZACAODEPAGAMENTO_FK01] FOREIGN KEY ([IdAutorizacao]) REFERENCES [AutorizacaoDePagamento] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [NotaFiscalDeMDFe] ADD CONSTRAINT [NOTAFISCALDEMDFE_FK01] FOREIGN KEY ([IdMDFe]) REFERENCES [MDFe] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [UnidadeDeTransporteDeNotaFiscalDeMDFe] ADD CONSTRAINT [UNIDADEDETRANSPORTEDENOTAFISCALDEMDFE_FK01] FOREIGN KEY ([IdNotaFiscal]) REFERENCES [NotaFiscalDeMDFe] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [CondutorDeMDFe] ADD CONSTRAINT [CONDUTORDEMDFE_FK01] FOREIGN KEY ([IdMDFe]) REFERENCES [MDFe] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [VeiculoDeMDFe] ADD CONSTRAINT [VEICULODEMDFE_FK01] FOREIGN KEY ([IdMDFe]) REFERENCES [MDFe] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [ProdutoPredominanteDeMDFe] ADD CONSTRAINT [PRODUTOPREDOMINANTEDEMDFE_FK01] FOREIGN KEY ([IdMDFe]) REFERENCES [MDFe] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [CTe] ADD CONSTRAINT [CTE_FK01] FOREIGN KEY ([IdMDFe]) REFERENCES [MDFe] ([Id]) ON DELETE SET NULL
GO
ALTER TABLE [ComponenteDeValorDeCTe] ADD CONSTRAINT [COMPONENTEDEVALORDECTE_FK01] FOREIGN KEY ([IdCTe]) REFERENCES [CTe] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [QuantidadeDeCargaDeCTe] ADD CONSTRAINT [QUANTIDADEDECARGADECTE_FK01] FOREIGN KEY ([IdCTe]) REFERENCES [CTe] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [NFeDeCTe] ADD CONSTRAINT [NFEDECTE_FK01] FOREIGN KEY ([IdCTe]) REFERENCES [CTe] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [NFDeCTe] ADD CONSTRAINT [NFDECTE_FK01] FOREIGN KEY ([IdCTe]) REFERENCES [CTe] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [UnidadeDeTransporteDeNFeDeCTe] ADD CONSTRAINT [UNIDADEDETRANSPORTEDENFEDECTE_FK01] FOREIGN KEY ([IdNFeDeCTe]) REFERENCES [NFeDeCTe] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [UnidadeDeTransporteDeNFDeCTe] ADD CONSTRAINT [UNIDADEDETRANSPORTEDENFDECTE_FK01] FOREIGN KEY ([IdNFDeCTe]) REFERENCES [NFDeCTe] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [ItemDeConfirmacaoDeEntrega] ADD CONSTRAINT [ITEMDECONFIRMACAODEENTREGA_FK01] FOREIGN KEY ([IdConfirmacao]) REFERENCES [ConfirmacaoDeEntrega] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [VolumeDeConfirmacaoDeEntrega] ADD CONSTRAINT [VOLUMEDECONFIRMACAODEENTREGA_FK01] FOREIGN KEY ([IdConfirmacao]) REFERENCES [ConfirmacaoDeEntrega] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [ItemDeClassificacaoNoDestino] ADD CONSTRAINT [ITEMDECLASSIFICACAONODESTINO_FK01] FOREIGN KEY ([IdItemDeConfirmacaoDeEntrega]) REFERENCES [ItemDeConfirmacaoDeEntrega] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [ApropriacaoDeEntregaAContratoDeVenda] ADD CONSTRAINT [APROPRIACAODEENTREGAACONTRATODEVENDA_FK01] FOREIGN KEY ([IdItemDeConfirmacaoDeEntrega]) REFERENCES [ItemDeConfirmacaoDeEntrega] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [CustoVariavelDeLavoura] ADD CONSTRAINT [CUSTOVARIAVELDELAVOURA_FK01] FOREIGN KEY ([IdVersao]) REFERENCES [VersaoDeOrcamentoAgricola] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [MovimentoDeAnimal] ADD CONSTRAINT [MOVIMENTODEANIMAL_FK01] FOREIGN KEY ([IdMovimento]) REFERENCES [MovimentoDeRebanho] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [VerbaDeBudget] ADD CONSTRAINT [VERBADEBUDGET_FK01] FOREIGN KEY ([IdBudget]) REFERENCES [Budget] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [RelacaoBudgetEmpresa] ADD CONSTRAINT [RELACAOBUDGETEMPRESA_FK01] FOREIGN KEY ([IdBudget]) REFERENCES [Budget] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [RelacaoBudgetUnidadeDeNegocio] ADD CONSTRAINT [RELACAOBUDGETUNIDADEDENEGOCIO_FK01] FOREIGN KEY ([IdBudget]) REFERENCES [Budget] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [VerbaDeOrcamento] ADD CONSTRAINT [VERBADEORCAMENTO_FK01] FOREIGN KEY ([IdOrcamento]) REFERENCES [Orcamento] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [RelacaoOrcamentoEmpresa] ADD CONSTRAINT [RELACAOORCAMENTOEMPRESA_FK01] FOREIGN KEY ([IdOrcamento]) REFERENCES [Orcamento] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [RelacaoOrcamentoUnidadeDeNegocio] ADD CONSTRAINT [RELACAOORCAMENTOUNIDADEDENEGOCIO_FK01] FOREIGN KEY ([IdOrcamento]) REFERENCES [Orcamento] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [RelacaoOrcamentoCentroDeCusto] ADD CONSTRAINT [RELACAOORCAMENTOCENTRODECUSTO_FK01] FOREIGN KEY ([IdOrcamento]) REFERENCES [Orcamento] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [ProdutoDeBeneficiamento] ADD CONSTRAINT [PRODUTODEBENEFICIAMENTO_FK01] FOREIGN KEY ([IdBeneficiamento]) REFERENCES [Beneficiamento] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [EntregaDeContratoDeVendaDeGraos] ADD CONSTRAINT [ENTREGADECONTRATODEVENDADEGRAOS_FK01] FOREIGN KEY ([IdContratoDeVenda]) REFERENCES [ContratoDeVendaDeGraos] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [VencimentoDeContratoDeVendaDeGraos] ADD CONSTRAINT [VENCIMENTODECONTRATODEVENDADEGRAOS_FK01] FOREIGN KEY ([IdContratoDeVenda]) REFERENCES [ContratoDeVendaDeGraos] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [CompraVinculadaAContratoDeVenda] ADD CONSTRAINT [COMPRAVINCULADAACONTRATODEVENDA_FK01] FOREIGN KEY ([IdContrato]) REFERENCES [ContratoDeVendaDeGraos] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [ConsumoDeRacaoDaPecuaria] ADD CONSTRAINT [CONSUMODERACAODAPECUARIA_FK01] FOREIGN KEY ([IdConsumoDeRacoes]) REFERENCES [ConsumoDeRacoesDaPecuaria] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [AplicacaoDeInsumo] ADD CONSTRAINT [APLICACAODEINSUMO_FK01] FOREIGN KEY ([IdFicha]) REFERENCES [FichaDeAplicacaoDeInsumos] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [InsumoDePesagemVacinacao] ADD CONSTRAINT [INSUMODEPESAGEMVACINACAO_FK01] FOREIGN KEY ([IdPesagemVacinacao]) REFERENCES [PesagemVacinacao] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [ItemDePesagemVacinacao] ADD CONSTRAINT [ITEMDEPESAGEMVACINACAO_FK01] FOREIGN KEY ([IdPesagemVacinacao]) REFERENCES [PesagemVacinacao] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [SubItemDePesagemVacinacao] ADD CONSTRAINT [SUBITEMDEPESAGEMVACINACAO_FK01] FOREIGN KEY ([IdItemDePesagemVacinacao]) REFERENCES [ItemDePesagemVacinacao] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [MateriaPrimaDeFabricacao] ADD CONSTRAINT [MATERIAPRIMADEFABRICACAO_FK01] FOREIGN KEY ([IdFabricacao]) REFERENCES [Fabricacao] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [DescontoEmFatura] ADD CONSTRAINT [DESCONTOEMFATURA_FK01] FOREIGN KEY ([IdFatura]) REFERENCES [Fatura] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [ContaAReceber] ADD CONSTRAINT [CONTAARECEBER_FK01] FOREIGN KEY ([IdFatura]) REFERENCES [Fatura] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [ItemDeApontamentoDeMaoDeObra] ADD CONSTRAINT [ITEMDEAPONTAMENTODEMAODEOBRA_FK01] FOREIGN KEY ([IdApontamento]) REFERENCES [ApontamentoDeMaoDeObra] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [IngredienteDeBatelada] ADD CONSTRAINT [INGREDIENTEDEBATELADA_FK01] FOREIGN KEY ([IdBatelada]) REFERENCES [BateladaDeRacao] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [DestinoDeBatelada] ADD CONSTRAINT [DESTINODEBATELADA_FK01] FOREIGN KEY ([IdBatelada]) REFERENCES [BateladaDeRacao] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [ItemDeNotaDeDebito] ADD CONSTRAINT [ITEMDENOTADEDEBITO_FK01] FOREIGN KEY ([IdNota]) REFERENCES [NotaDeDebito] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [ItemDeRequisicaoDeCompra] ADD CONSTRAINT [ITEMDEREQUISICAODECOMPRA_FK02] FOREIGN KEY ([IdRequisicaoDeCompra]) REFERENCES [RequisicaoDeCompra] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [ItemDeClassificacaoDeProduto] ADD CONSTRAINT [ITEMDECLASSIFICACAODEPRODUTO_FK01] FOREIGN KEY ([IdClassificacao]) REFERENCES [ClassificacaoDeProduto] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [ItemDeNotaFiscalDeSaida] ADD CONSTRAINT [ITEMDENOTAFISCALDESAIDA_FK01] FOREIGN KEY ([IdNota]) REFERENCES [NotaFiscalDeSaida] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [LavouraDeOrigemDeNotaFiscalDeSaida] ADD CONSTRAINT [LAVOURADEORIGEMDENOTAFISCALDESAIDA_FK01] FOREIGN KEY ([IdItemDeNota]) REFERENCES [ItemDeNotaFiscalDeSaida] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [VolumeDeNotaFiscalDeSaida] ADD CONSTRAINT [VOLUMEDENOTAFISCALDESAIDA_FK01] FOREIGN KEY ([IdNota]) REFERENCES [NotaFiscalDeSaida] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [EventoNotaFiscalDeSaida] ADD CONSTRAINT [EVENTONOTAFISCALDESAIDA_FK01] FOREIGN KEY ([IdNota]) REFERENCES [NotaFiscalDeSaida] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [NotaFiscalDeSaidaReferenciada] ADD CONSTRAINT [NOTAFISCALDESAIDAREFERENCIADA_FK01] FOREIGN KEY ([IdNota]) REFERENCES [NotaFiscalDeSaida] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [EnderecoDeEmpresa] ADD CONSTRAINT [ENDERECODEEMPRESA_FK01] FOREIGN KEY ([IdEmpresa]) REFERENCES [Empresa] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [ContraparteDeImovelRural] ADD CONSTRAINT [CONTRAPARTEDEIMOVELRURAL_FK01] FOREIGN KEY ([IdImovel]) REFERENCES [ImovelRural] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [ExploracaoDeImovelRural] ADD CONSTRAINT [EXPLORACAODEIMOVELRURAL_FK01] FOREIGN KEY ([IdImovel]) REFERENCES [ImovelRural] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [ClienteObrigacao] ADD CONSTRAINT [CLIENTEOBRIGACAO_FK01] FOREIGN KEY ([IdObrigacao]) REFERENCES [Obrigacao] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [ItemDeReciboDeServicos] ADD CONSTRAINT [ITEMDERECIBODESERVICOS_FK01] FOREIGN KEY ([IdRecibo]) REFERENCES [ReciboDeServicos] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [ClienteFornecedorCategoria] ADD CONSTRAINT [CLIENTEFORNECEDORCATEGORIA_FK01] FOREIGN KEY ([IdClienteFornecedor]) REFERENCES [ClienteFornecedor] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [ContaCorrenteDeClienteFornecedor] ADD CONSTRAINT [CONTACORRENTEDECLIENTEFORNECEDOR_FK01] FOREIGN KEY ([IdClienteFornecedor]) REFERENCES [ClienteFornecedor] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [PermissaoDeContaCorrente] ADD CONSTRAINT [PERMISSAODECONTACORRENTE_FK01] FOREIGN KEY ([IdContaCorrente]) REFERENCES [ContaCorrente] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [PermissaoDeLocalDeArmazenagem] ADD CONSTRAINT [PERMISSAODELOCALDEARMAZENAGEM_FK01] FOREIGN KEY ([IdLocalDeArmazenagem]) REFERENCES [LocalDeArmazenagem] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [LavouraDeOrdemDeServico] ADD CONSTRAINT [LAVOURADEORDEMDESERVICO_FK01] FOREIGN KEY ([IdOrdemDeServico]) REFERENCES [OrdemDeServico] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [InsumoDeOrdemDeServico] ADD CONSTRAINT [INSUMODEORDEMDESERVICO_FK01] FOREIGN KEY ([IdOrdemDeServico]) REFERENCES [OrdemDeServico] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [MaquinaDeOrdemDeServico] ADD CONSTRAINT [MAQUINADEORDEMDESERVICO_FK02] FOREIGN KEY ([IdOrdemDeServico]) REFERENCES [OrdemDeServico] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [OperadorDeOrdemDeServico] ADD CONSTRAINT [OPERADORDEORDEMDESERVICO_FK01] FOREIGN KEY ([IdOrdemDeServico]) REFERENCES [OrdemDeServico] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [ApontamentoDeOrdemDeServico] ADD CONSTRAINT [APONTAMENTODEORDEMDESERVICO_FK02] FOREIGN KEY ([IdOrdemDeServico]) REFERENCES [OrdemDeServico] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [ItemDeOrdemDeCarregamentoDeRacao] ADD CONSTRAINT [ITEMDEORDEMDECARREGAMENTODERACAO_FK01] FOREIGN KEY ([IdOrdem]) REFERENCES [OrdemDeCarregamentoDeRacao] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [ItemDePedidoDeVenda] ADD CONSTRAINT [ITEMDEPEDIDODEVENDA_FK01] FOREIGN KEY ([IdPedido]) REFERENCES [PedidoDeVenda] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [VariavelDeClassificacaoDeGraos] ADD CONSTRAINT [VARIAVELDECLASSIFICACAODEGRAOS_FK01] FOREIGN KEY ([IdTabela]) REFERENCES [TabelaDeClassificacaoDeGraos] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [ParametroDeClassificacaoDeGraos] ADD CONSTRAINT [PARAMETRODECLASSIFICACAODEGRAOS_FK01] FOREIGN KEY ([IdVariavel]) REFERENCES [VariavelDeClassificacaoDeGraos] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [DeducaoDeBaseDeClassificaoDeGraos] ADD CONSTRAINT [DEDUCAODEBASEDECLASSIFICAODEGRAOS_FK01] FOREIGN KEY ([IdVariavel]) REFERENCES [VariavelDeClassificacaoDeGraos] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [ParcelaDeFinanciamento] ADD CONSTRAINT [PARCELADEFINANCIAMENTO_FK01] FOREIGN KEY ([IdContrato]) REFERENCES [ContratoDeFinanciamento] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [NotaReferenciadaPorNotaDeFornecedor] ADD CONSTRAINT [NOTAREFERENCIADAPORNOTADEFORNECEDOR_FK01] FOREIGN KEY ([IdNota]) REFERENCES [NotaFiscalDeFornecedor] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [ItemDeFolhaDeServicos] ADD CONSTRAINT [ITEMDEFOLHADESERVICOS_FK01] FOREIGN KEY ([IdFolhaDeServicos]) REFERENCES [FolhaDeServicos] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [DescontoEmFaturaPadrao] ADD CONSTRAINT [DESCONTOEMFATURAPADRAO_FK01] FOREIGN KEY ([IdFaturaPadrao]) REFERENCES [FaturaPadrao] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [PrazoDePagamento] ADD CONSTRAINT [PRAZODEPAGAMENTO_FK01] FOREIGN KEY ([IdFaixa]) REFERENCES [FaixaDePrazoDePagamento] ([Id]) ON DELETE CASCADE
GO
ALTER TABLE [ItemDeAutorizacaoDePagamento] ADD CONSTRAINT [ITEMDEAUTORIZACAODEPAGAMENTO_FK02] FOREIGN KEY ([IdContaAPagar]) REFERENCES [ContaAPagar] ([Id])
GO
ALTER TABLE [CentroDeCustoEmGranja] ADD CONSTRAINT [CENTRODECUSTOEMGRANJA_FK01] FOREIGN KEY ([IdCentroDeCusto]) REFERENCES [CentroDeCusto] ([Id])
GO
ALTER TABLE [FolhaDePagamento] ADD CONSTRAINT [FOLHADEPAGAMENTO_FK01] FOREIGN KEY ([IdCentroDeCusto]) REFERENCES [CentroDeCusto] ([Id])
GO
ALTER TABLE [Lavoura] ADD CONSTRAINT [LAVOURA_FK02] FOREIGN KEY ([IdCentroDeCusto]) REFERENCES [CentroDeCusto] ([Id])
GO
ALTER TABLE [PartidaContabil] ADD CONSTRAINT [PARTIDACONTABIL_FK02] FOREIGN KEY ([IdCentroDeCusto]) REFERENCES [CentroDeCusto] ([Id])
GO
ALTER TABLE [RequisicaoDeCompra] ADD CONSTRAINT [REQUISICAODECOMPRA_FK01] FOREIGN KEY ([IdCentroDeCusto]) REFERENCES [CentroDeCusto] ([Id])
GO
ALTER TABLE [RequisicaoDeMaterial] ADD CONSTRAINT [REQUISICAODEMATERIAL_FK01] FOREIGN KEY ([IdCentroDeCusto]) REFERENCES [CentroDeCusto] ([Id])
GO
ALTER TABLE [AssociacaoDeTag] ADD CONSTRAINT [ASSOCIACAODETAG_UK01] UNIQUE ([IdTag], [Tela])
GO
ALTER TABLE [Balanca] ADD CONSTRAINT [BALANCA_UK01] UNIQUE ([Nome])
GO
ALTER TABLE [Balanca] ADD CONSTRAINT [BALANCA_UK02] UNIQUE ([Prefixo])
GO
ALTER TABLE [ContaCorrenteParaDeposito] ADD CONSTRAINT [CONTACORRENTEPARADEPOSITO_UK01] UNIQUE ([IdEmpresa], [IdContaCorrente])
GO
ALTER TABLE [ContaDeEmail] ADD CONSTRAINT [CONTADEEMAIL_UK01] UNIQUE ([Descricao])
GO
ALTER TABLE [ContaDeEmail] ADD CONSTRAINT [CONTADEEMAIL_UK02] UNIQUE ([Usuario])
GO
ALTER TABLE [ContratoDeServicos] ADD CONSTRAINT [CONTRATODESERVICOS_IX01] UNIQUE ([NumeroContrato])
GO
ALTER TABLE [DescricaoParaNotaDeDebito] ADD CONSTRAINT [DESCRICAOPARANOTADEDEBITO_UK01] UNIQUE ([Descricao])
GO
ALTER TABLE [Pasta] ADD CONSTRAINT [ESTRUTURAARQUIVO_UQ01] UNIQUE ([IdPastaMae], [Nome])
GO
ALTER TABLE [EventoFinanceiro] ADD CONSTRAINT [EVENTOFINANCEIRO_UK01] UNIQUE ([Nome])
GO
ALTER TABLE [FaixaDeCustoDeRecepcao] ADD CONSTRAINT [FAIXADECUSTODERECEPCAO_UK01] UNIQUE ([IdTabela], [Umidade])
GO
ALTER TABLE [FaturaPadrao] ADD CONSTRAINT [FATURAPADRAO_UK01] UNIQUE ([Nome])
GO
ALTER TABLE [FiltroDeFluxoDeCaixa] ADD CONSTRAINT [FILTRODEFLUXODECAIXA_UK01] UNIQUE ([Nome])
GO
ALTER TABLE [FixacaoDePreco] ADD CONSTRAINT [FIXACAODEPRECO_UQ01] UNIQUE ([IdContrato], [NumeroDoContratoDeFixacao])
GO
ALTER TABLE [Granja] ADD CONSTRAINT [GRANJA_UK01] UNIQUE ([Nome])
GO
ALTER TABLE [Imposto] ADD CONSTRAINT [IMPOSTO_UK01] UNIQUE ([IdEmpresa], [Nome])
GO
ALTER TABLE [ModeloDeDocumento] ADD CONSTRAINT [MODELODEDOCUMENTO_UK01] UNIQUE ([TipoDeDocumento], [Nome])
GO
ALTER TABLE [NotaFiscalDeFornecedor] ADD CONSTRAINT [NOTAFISCALDEFORNECEDOR_UK01] UNIQUE ([IdFornecedor], [NumeroNotaFiscal], [SerieNotaFiscal])
GO
ALTER TABLE [Obrigacao] ADD CONSTRAINT [OBRIGACAO_UK01] UNIQUE ([Nome])
GO
ALTER TABLE [PermissaoDeAcessoABalanca] ADD CONSTRAINT [PERMISSAODEACESSOABALANCA_UK] UNIQUE ([IdBalanca], [IdUsuario])
GO
ALTER TABLE [RegimeTributacaoMunicipal] ADD CONSTRAINT [REGIMETRIBUTACAOMUNICIPAL_UK01] UNIQUE ([Descricao])
GO
ALTER TABLE [RequisitosParaFaturamento] ADD CONSTRAINT [REQUISITOSPARAFATURAMENTO_UK01] UNIQUE ([IdCliente])
GO
ALTER TABLE [Servico] ADD CONSTRAINT [SERVICO_UK01] UNIQUE ([Nome])
GO
ALTER TABLE [TipoDeDocumento] ADD CONSTRAINT [TIPODEDOCUMENTO_UK01] UNIQUE ([Tipo])
GO
ALTER TABLE [ValorDeTag] ADD CONSTRAINT [VALORDETAG_UK01] UNIQUE ([IdTag], [Valor])
GO
ALTER TABLE [Tag] ADD CONSTRAINT [TAG_UK01] UNIQUE ([Nome])
GO
ALTER TABLE [Pluviometro] ADD CONSTRAINT [PLUVIOMETRO_UK01] UNIQUE ([IdFazenda], [Nome])
GO
ALTER TABLE [Chuva] ADD CONSTRAINT [CHUVA_UK01] UNIQUE ([IdPluviometro], [Data])
GO
ALTER TABLE [RacaAnimal] ADD CONSTRAINT [RACAANIMAL_UK01] UNIQUE ([Nome])
GO
ALTER TABLE [MovimentoDeRebanhoNotaFiscalDeFornecedor] ADD CONSTRAINT [MOVIMENTODEREBANHONOTAFISCALDEFORNECEDOR_UK01] UNIQUE ([IdMovimento], [IdNota])
GO
ALTER TABLE [MovimentoDeRebanhoNotaFiscalDeSaida] ADD CONSTRAINT [MOVIMENTODEREBANHONOTAFISCALDESAIDA_UK01] UNIQUE ([IdMovimento], [IdNota])
GO
ALTER TABLE [CategoriaDeClienteFornecedor] ADD CONSTRAINT [CATEGORIADECLIENTEFORNECEDOR_UK01] UNIQUE ([Nome])
GO
ALTER TABLE [ContratoDeMutuo] ADD CONSTRAINT [CONTRATODEMUTUO_UK01] UNIQUE ([IdCedente], [IdFavorecido])
GO
ALTER TABLE [TabelaDeCustosDeRecepcao] ADD CONSTRAINT [TABELADECUSTOSDERECEPCAO_UK01] UNIQUE ([Nome])
GO
ALTER TABLE [Fazenda] ADD CONSTRAINT [FAZENDA_UK01] UNIQUE ([IdEmpresa], [Nome])
GO
INSERT INTO [ParametroDeSistema] ([Nome], [Valor]) VALUES
('ASSUNTO_DE_EMAIL_DE_ORDEM_DE_COMPRA', ''),
('COEFICIENTE_DE_AJUSTE', '0'),
('COLUNAS_FLUXO_DE_CAIXA_DIARIO', '0'),
('COLUNAS_FLUXO_DE_CAIXA_MENSAL', '0'),
('COLUNAS_FLUXO_DE_CAIXA_QUINZENAL', '0'),
('COLUNAS_FLUXO_DE_CAIXA_SEMANAL', '0'),
('CONSIDERAR_ADIANTAMENTOS_A_FORNECEDORES_NO_FLUXO', 'N'),
('CONTAS_CONTABEIS_SERVICO_DA_DIVIDA', ''),
('CONTA_CONTABIL_ADIANTAMENTOS_A_FORNECEDORES', ''),
('CONTA_CONTABIL_ADIANTAMENTOS_A_FUNCIONARIOS', ''),
('CONTA_CONTABIL_ADIANTAMENTOS_DE_CLIENTES', ''),
('CONTA_CONTABIL_ADIANTAMENTOS_DE_CLIENTES_PGTO_DESPESAS', ''),
('CONTA_CONTABIL_EXPORTACAO_LIVRO_CAIXA', ''),
('CONTA_CONTABIL_RATEIO_CUSTOS_RACOES', ''),
('CONTA_CONTABIL_RETENCOES_COFINS', ''),
('CONTA_CONTABIL_RETENCOES_CSLL', ''),
('CONTA_CONTABIL_RETENCOES_INSS', ''),
('CONTA_CONTABIL_RETENCOES_IR', ''),
('CONTA_CONTABIL_RETENCOES_ISS', ''),
('CONTA_CONTABIL_RETENCOES_PIS', ''),
('CONTA_CONTABIL_TRANSFERENCIAS', ''),
('CONTROLAR_ACESSO_POR_EMPRESA', 'N'),
('DATA_FECHAMENTO_IRPF', ''),
('DATA_LIMITE_LANCAMENTOS_CONTABEIS', ''),
('DIA_VENCIMENTO_COFINS_RETIDA', '0'),
('DIA_VENCIMENTO_CSLL_RETIDA', '0'),
('DIA_VENCIMENTO_INSS_RETIDO', '0'),
('DIA_VENCIMENTO_IR_RETIDO', '0'),
('DIA_VENCIMENTO_ISS_RETIDO', '0'),
('DIA_VENCIMENTO_PIS_RETIDO', '0'),
('DISPENSAR_CONF_FOLHA', 'N'),
('DORNEVO_CUSTOMIZACAO_COMPRAS', 'N'),
('DORNEVO_EMAILS_A_NOTIFICAR', ''),
('DORNEVO_ID_CONTA_DE_EMAIL', ''),
('DORNEVO_ID_ITEM_DE_ESTOQUE_PECAS', ''),
('DORNEVO_ID_ITEM_DE_ESTOQUE_SERVICOS', ''),
('DORNEVO_INTERVALO_ENTRE_LEITURAS', '0'),
('DORNEVO_INTERVALO_ENTRE_RETORNOS_CLIENTES', '0'),
('DORNEVO_INTERVALO_ENTRE_RETORNOS_FORNECEDORES', '0'),
('DORNEVO_LEITURA_ATIVA', 'N'),
('DORNEVO_NOTIFICACAO_ATIVA', 'N'),
('DORNEVO_RETORNO_CLIENTES_ATIVO', 'N'),
('DORNEVO_RETORNO_FORNECEDORES_ATIVO', 'N'),
('EMAIL_TEXT', ''),
('ESTOQUE_NEGATIVO', 'N'),
('ID_ANO_AGRICOLA_ATUAL', ''),
('ID_CONTA_EMAIL_ORDENS_DE_COMPRA', ''),
('ID_FORNECEDOR_PROVISAO_COFINS_RETIDA', ''),
('ID_FORNECEDOR_PROVISAO_CSLL_RETIDA', ''),
('ID_FORNECEDOR_PROVISAO_INSS_RETIDO', ''),
('ID_FORNECEDOR_PROVISAO_IR_RETIDO', ''),
('ID_FORNECEDOR_PROVISAO_ISS_RETIDO', ''),
('ID_FORNECEDOR_PROVISAO_PIS_RETIDO', ''),
('INCLUIR_ADIANTAMENTOS_NO_RESULTADO_REGIME_DE_CAIXA', 'N'),
('IRPF_ATIVADO', 'N'),
('MES_INICIAL_DO_ANO_AGRICOLA', '0'),
('PERIODO_BUSCA_CONTAS_FREQUENTES', '180'),
('PERMITIR_VINCULACAO_DE_OC_PELA_RAIZ_DO_CNPJ', 'N'),
('RACOES_ID_GRUPO_DE_ESTOQUE_MILHO_UMIDO', ''),
('RACOES_ID_ITEM_DE_ESTOQUE_MILHO_SECO', ''),
('RACOES_ID_ITEM_DE_ESTOQUE_MILHO_UMIDO', ''),
('RACOES_ID_LOCAL_DE_ARMAZENAGEM', ''),
('RACOES_ID_UNIDADE_DE_NEGOCIO_FABRICA', ''),
('RATEIO_EM_REGIME_DE_CAIXA', 'N'),
('UNIDADE_DE_AREA', ''),
('UNIDADE_DE_PRODUCAO', ''),
('VALIDADE_REQUISICAO_DE_COMPRA', '0'),
('VERTICAL', '')
GO
-- Views of purchases: supplier invoices and their files, justifications and integrations, purchase requisitions and orders.
CREATE VIEW [view_NotaFiscalDeMDFe] AS
SELECT IdMDFe AS [IdMDFe], IdNotaFiscalDeSaida AS [IdNotaFiscalDeSaida], IdNotaFiscalDeEntrada AS [IdNotaFiscalDeEntrada]
FROM NotaFiscalDeMDFe
GO
CREATE VIEW [view_arquivoVinculado] AS
SELECT Id AS [Id], Nome AS [Nome], Extensao AS [Extensao], IdTipoDeDocumento AS [IdTipo], Tamanho AS [Tamanho], IdUsuario AS [IdUsuario],
    ArquivadoEm AS [ArquivadoEm], Origem AS [Origem], IdOrigem AS [IdOrigem]
FROM Arquivo
WHERE Origem IS NOT NULL AND IdOrigem IS NOT NULL
GO
CREATE VIEW [view_RSEDeNFDeFornecedor] AS
SELECT a.IdOrigem AS [IdNota], a.Id AS [IdArquivo]
FROM Arquivo a
JOIN TipoDeDocumento t ON t.Id = a.IdTipoDeDocumento
WHERE a.Origem = 'Nota Fiscal de Fornecedor' AND a.IdOrigem IS NOT NULL AND t.Tipo = 'RSE'
GO
CREATE VIEW [view_PDFDeNFDeFornecedor] AS
SELECT a.IdOrigem AS [IdNota], a.Id AS [IdArquivo]
FROM Arquivo a
WHERE a.Origem = 'Nota Fiscal de Fornecedor' AND a.IdOrigem IS NOT NULL AND LOWER(REPLACE(a.Extensao, '.', '')) = 'pdf'
    AND NOT EXISTS (SELECT 1 FROM view_RSEDeNFDeFornecedor r WHERE r.IdArquivo = a.Id)
GO
CREATE VIEW [view_XMLDeNFDeFornecedor] AS
SELECT a.IdOrigem AS [IdNota], a.Id AS [IdArquivo]
FROM Arquivo a
WHERE a.Origem = 'Nota Fiscal de Fornecedor' AND a.IdOrigem IS NOT NULL AND LOWER(REPLACE(a.Extensao, '.', '')) = 'xml'
GO
CREATE VIEW [view_contagemDeJustificativasPorNFDeFornecedor] AS
SELECT IdObjeto AS [IdNota],
    SUM(CASE WHEN IdMotivo = 1 THEN 1 ELSE 0 END) AS [NfPdf],
    SUM(CASE WHEN IdMotivo = 2 THEN 1 ELSE 0 END) AS [NfXml],
    SUM(CASE WHEN IdMotivo = 3 THEN 1 ELSE 0 END) AS [Rse],
    0 AS [AutorizacaoDeServico]
FROM Anotacao
WHERE IdMotivo IN (1, 2, 3)
GROUP BY IdObjeto
GO
CREATE VIEW [view_integracaoDeContaAPagar] AS
SELECT c.Id AS [IdContaAPagar], ISNULL(SUM(i.Valor), 0) AS [ValorIntegrado]
FROM ContaAPagar c
LEFT JOIN IntegracaoDeNotaFiscalDeFornecedor i ON i.IdObjeto = c.Id AND i.TipoDeIntegracao = 'CONTA A PAGAR'
GROUP BY c.Id
GO
CREATE VIEW [view_integracaoDeNotaFiscalDeFornecedor] AS
SELECT i.Id AS [Id], i.IdNotaFiscal AS [IdNotaFiscal], i.TipoDeIntegracao AS [TipoDeIntegracao], i.Data AS [Data], i.IdObjeto AS [IdObjeto],
    i.Valor AS [Valor], i.DataVencimento AS [DataVencimento], i.ValorDoObjeto AS [ValorDoObjeto],
    ISNULL((SELECT SUM(p.ValorPago) FROM PagamentoDeTitulo p WHERE p.IdContaAPagar = i.IdObjeto AND i.TipoDeIntegracao = 'CONTA A PAGAR'), 0) AS [ValorPago]
FROM IntegracaoDeNotaFiscalDeFornecedor i
GO
CREATE VIEW [view_despesaAReembolsar] AS
SELECT * FROM (SELECT CAST('NOTA DE DEBITO' AS NVARCHAR(MAX)) AS [Tipo], i.DataDoDocumento AS [DataDoDocumento], i.Descricao AS [Descricao], i.Id AS [Id],
    n.IdCliente AS [IdCliente], n.IdEmpresa AS [IdEmpresa],
    (SELECT MAX(f.IdFatura) FROM ItemDeFatura f WHERE f.TipoDeOrigem LIKE 'NOTA DE D_BITO' AND f.IdOrigem = n.Id) AS [IdFatura],
    i.IdFornecedor AS [IdFornecedor], n.Id AS [IdNotaDeDebito], i.IdOrigem AS [IdOrigem], i.NomeDoFornecedor AS [NomeDoFornecedor],
    i.NumeroDoDocumento AS [NumeroDoDocumento], i.Origem AS [Origem], i.Valor AS [ValorDebito], CAST(0 AS DECIMAL(29,10)) AS [ValorCredito]
FROM ItemDeNotaDeDebito i
JOIN NotaDeDebito n ON n.Id = i.IdNota
UNION ALL
SELECT CAST('FATURA' AS NVARCHAR(MAX)), f.DataDeEmissao, f.Observacoes, i.Id, f.IdCliente, f.IdEmpresa, f.Id, NULL, i.IdOrigem, f.Id, NULL,
    CAST(f.Id AS NVARCHAR(MAX)), CAST('FATURA' AS NVARCHAR(MAX)), CAST(0 AS DECIMAL(29,10)), i.ValorLiquido
FROM ItemDeFatura i
JOIN Fatura f ON f.Id = i.IdFatura
WHERE i.TipoDeOrigem LIKE 'NOTA DE D_BITO') [d]
GO
CREATE VIEW [view_VinculoOrdemDeServicoRequisicaoDeMaterial] AS
SELECT DISTINCT IdOrdemDeServico AS [IdOrdem], IdRequisicaoDeMaterial AS [IdRequisicao]
FROM OrdemDeServicoDeRequisicaoDeMaterial
GO
CREATE VIEW [view_saldoDeOrdemDeCompra] AS
SELECT o.Id AS [IdOrdem], ISNULL(o.DataDeElaboracao, CAST('1900-01-01' AS DATETIME)) AS [DataDeElaboracao], o.IdEmpresa AS [IdEmpresa],
    o.IdFornecedor AS [IdFornecedor], CAST(NULL AS NVARCHAR(MAX)) AS [NumeroDoPedido], o.IdMoeda AS [IdMoeda], i.Id AS [IdItemDeOrdem],
    i.IdItemDeEstoque AS [IdItemDeEstoque], ISNULL(i.IdUnidadeDeMedida, 0) AS [IdUnidadeDeMedida], e.Nome AS [Nome],
    u.Abreviatura AS [AbreviaturaDaUnidade], i.PrecoUnitario AS [PrecoUnitario], CAST(i.PrecoUnitario AS FLOAT) AS [ValorUnitarioMedio],
    i.Quantidade AS [QuantidadeOrdem], ISNULL(r.Quantidade, 0) AS [QuantidadeRecebida], ISNULL(r.Valor, 0) AS [ValorRecebido]
FROM OrdemDeCompra o
JOIN ItemDeOrdemDeCompra i ON i.IdOrdem = o.Id
LEFT JOIN ItemDeEstoque e ON e.Id = i.IdItemDeEstoque
LEFT JOIN UnidadeDeMedida u ON u.Id = i.IdUnidadeDeMedida
LEFT JOIN (SELECT IdItemDeOrdemDeCompra, SUM(Quantidade) AS Quantidade, SUM(Quantidade * PrecoUnitario) AS Valor
    FROM EntregaDeCompra GROUP BY IdItemDeOrdemDeCompra) r ON r.IdItemDeOrdemDeCompra = i.Id
GO
CREATE VIEW [view_valorDeOrdemDeCompra] AS
SELECT IdOrdem AS [IdOrdem], ISNULL(SUM(QuantidadeOrdem * PrecoUnitario), 0) AS [ValorTotal],
    ISNULL(SUM(CASE WHEN QuantidadeOrdem > QuantidadeRecebida THEN (QuantidadeOrdem - QuantidadeRecebida) * PrecoUnitario ELSE 0 END), 0) AS [ValorAReceber]
FROM view_saldoDeOrdemDeCompra
GROUP BY IdOrdem
GO
CREATE VIEW [view_itemDeOrdemDeCompra] AS
SELECT o.Id AS [IdOrdem], i.Id AS [IdItemDeOrdem], ISNULL(o.DataDeElaboracao, CAST('1900-01-01' AS DATETIME)) AS [DataDeElaboracao],
    CAST(NULL AS NVARCHAR(MAX)) AS [Titulo], o.IdEmpresa AS [IdEmpresa], 1 AS [Situacao], emp.Nome AS [NomeDaEmpresa],
    o.IdFornecedor AS [IdFornecedor], f.Nome AS [NomeDoFornecedor], f.NomeFantasia AS [NomeFantasiaDoFornecedor], m.Nome AS [NomeDaMoeda],
    CAST(NULL AS NVARCHAR(MAX)) AS [EnderecoDeEntrega], CAST(NULL AS NVARCHAR(MAX)) AS [PrazoDeEntrega], CAST(NULL AS NVARCHAR(MAX)) AS [NumeroDoPedido],
    CAST(NULL AS NVARCHAR(MAX)) AS [NomeDoAnoAgricola], c.Nome AS [NomeDaCultura], CAST(NULL AS NVARCHAR(MAX)) AS [NomeDaUnidadeDeNegocio],
    g.Nome AS [NomeDoGrupo], i.IdItemDeEstoque AS [IdItemDeEstoque], e.Nome AS [NomeDoItem], ISNULL(i.IdUnidadeDeMedida, 0) AS [IdUnidadeDeMedida],
    req.Prioridade AS [Prioridade], req.Aplicacao AS [Aplicacao], req.Destino AS [Destino], b.CodigoDeFrota AS [CodigoDeFrota],
    b.UnidadeDeTrabalho AS [UnidadeDeTrabalho], b.Descricao AS [DescricaoDoBem], u.Abreviatura AS [AbreviaturaDaUnidadeDeMedida],
    ISNULL(NULLIF(u.Multiplo, 0), 1) AS [Multiplo], ISNULL(i.Quantidade, 0) AS [QuantidadePedida], ISNULL(i.PrecoUnitario, 0) AS [PrecoUnitario],
    ISNULL(i.Quantidade * i.PrecoUnitario, 0) AS [ValorBruto], CAST(0 AS DECIMAL(29,10)) AS [ValorDoDesconto],
    ISNULL(i.Quantidade * i.PrecoUnitario, 0) AS [ValorLiquido], CAST(i.PrecoUnitario AS FLOAT) AS [ValorUnitarioMedio], o.IdMoeda AS [IdMoeda],
    req.IdItemDeImobilizado AS [IdItemDeImobilizado], ISNULL(r.Valor, 0) AS [ValorDaMercadoriaRecebida], ISNULL(r.Quantidade, 0) AS [QuantidadeRecebida]
FROM OrdemDeCompra o
LEFT JOIN ItemDeOrdemDeCompra i ON i.IdOrdem = o.Id
LEFT JOIN Empresa emp ON emp.Id = o.IdEmpresa
LEFT JOIN ClienteFornecedor f ON f.Id = o.IdFornecedor
LEFT JOIN Moeda m ON m.Id = o.IdMoeda
LEFT JOIN ItemDeEstoque e ON e.Id = i.IdItemDeEstoque
LEFT JOIN Cultura c ON c.Id = e.IdCultura
LEFT JOIN GrupoDeEstoque g ON g.Id = e.IdGrupo
LEFT JOIN UnidadeDeMedida u ON u.Id = i.IdUnidadeDeMedida
LEFT JOIN (SELECT IdItemDeOrdemDeCompra, SUM(Quantidade) AS Quantidade, SUM(Quantidade * PrecoUnitario) AS Valor
    FROM EntregaDeCompra GROUP BY IdItemDeOrdemDeCompra) r ON r.IdItemDeOrdemDeCompra = i.Id
OUTER APPLY (SELECT TOP 1 ir.Prioridade, ir.Aplicacao, ir.Destino, ir.IdItemDeImobilizado FROM OrigemDeItemDeOrdemDeCompra oi
    JOIN ItemDeRequisicaoDeCompra ir ON ir.Id = oi.IdItemDeRequisicao WHERE oi.IdItemDeOrdem = i.Id ORDER BY ir.Id) [req]
LEFT JOIN ItemDeImobilizado b ON b.Id = req.IdItemDeImobilizado
GO
CREATE VIEW [view_SumarioDeComprasPorEmpenho] AS
SELECT Id AS [IdEmpenho], CAST(0 AS DECIMAL(29,10)) AS [ValorOrdensPecas], CAST(0 AS DECIMAL(29,10)) AS [ValorOrdensServicos],
    CAST(0 AS DECIMAL(29,10)) AS [ValorNotasPecas], CAST(0 AS DECIMAL(29,10)) AS [ValorNotasServicos]
FROM Empenho
GO
CREATE VIEW [view_quantidadeCompradaPorItemDeRequisicao] AS
SELECT IdItemDeRequisicao AS [IdItemDeRequisicao], SUM(Quantidade) AS [QuantidadePedida], SUM(Quantidade) AS [QuantidadeAprovada]
FROM OrigemDeItemDeOrdemDeCompra
GROUP BY IdItemDeRequisicao
GO
CREATE VIEW [view_contagensPorRequisicaoDeCompra] AS
SELECT r.Id AS [IdRequisicao], COUNT(i.Id) AS [NumeroDeItens], SUM(CASE WHEN i.Prioridade = 'ALTA' THEN 1 ELSE 0 END) AS [NumeroDeItensComPrioridadeAlta]
FROM RequisicaoDeCompra r
LEFT JOIN ItemDeRequisicaoDeCompra i ON i.IdRequisicaoDeCompra = r.Id
GROUP BY r.Id
GO
CREATE VIEW [view_situacaoDeCompraPorRequisicao] AS
SELECT r.Id AS [IdRequisicao],
    SUM(CASE WHEN x.Id IS NOT NULL AND x.Pedida <= 0 THEN 1 ELSE 0 END) AS [NumeroDeItensNaoPedidos],
    SUM(CASE WHEN x.Pedida > 0 AND x.Pedida < x.Quantidade THEN 1 ELSE 0 END) AS [NumeroDeItensParcialmentePedidos],
    SUM(CASE WHEN x.Pedida > 0 AND x.Pedida >= x.Quantidade THEN 1 ELSE 0 END) AS [NumeroDeItensTotalmentePedidos],
    SUM(CASE WHEN x.Id IS NOT NULL AND x.Aprovada <= 0 THEN 1 ELSE 0 END) AS [NumeroDeItensNaoAprovados],
    SUM(CASE WHEN x.Aprovada > 0 AND x.Aprovada < x.Quantidade THEN 1 ELSE 0 END) AS [NumeroDeItensParcialmenteAprovados],
    SUM(CASE WHEN x.Aprovada > 0 AND x.Aprovada >= x.Quantidade THEN 1 ELSE 0 END) AS [NumeroDeItensTotalmenteAprovados],
    SUM(CASE WHEN x.Id IS NOT NULL AND x.Recebida <= 0 THEN 1 ELSE 0 END) AS [NumeroDeItensNaoRecebidos],
    SUM(CASE WHEN x.Recebida > 0 AND x.Recebida < x.Quantidade THEN 1 ELSE 0 END) AS [NumeroDeItensParcialmenteRecebidos],
    SUM(CASE WHEN x.Recebida > 0 AND x.Recebida >= x.Quantidade THEN 1 ELSE 0 END) AS [NumeroDeItensTotalmenteRecebidos]
FROM RequisicaoDeCompra r
LEFT JOIN (SELECT i.Id, i.IdRequisicaoDeCompra, i.Quantidade, ISNULL(q.QuantidadePedida, 0) AS Pedida, ISNULL(q.QuantidadeAprovada, 0) AS Aprovada,
        ISNULL((SELECT SUM(e.Quantidade) FROM OrigemDeItemDeOrdemDeCompra oi JOIN EntregaDeCompra e ON e.IdItemDeOrdemDeCompra = oi.IdItemDeOrdem
            WHERE oi.IdItemDeRequisicao = i.Id), 0) AS Recebida
    FROM ItemDeRequisicaoDeCompra i
    LEFT JOIN view_quantidadeCompradaPorItemDeRequisicao q ON q.IdItemDeRequisicao = i.Id) x ON x.IdRequisicaoDeCompra = r.Id
GROUP BY r.Id
GO
CREATE VIEW [view_ultimaOrdemDeCompraPorRequisicao] AS
SELECT ir.IdRequisicaoDeCompra AS [IdRequisicaoDeCompra], MAX(o.DataDeElaboracao) AS [DataDeElaboracao]
FROM ItemDeRequisicaoDeCompra ir
JOIN OrigemDeItemDeOrdemDeCompra oi ON oi.IdItemDeRequisicao = ir.Id
JOIN ItemDeOrdemDeCompra i ON i.Id = oi.IdItemDeOrdem
JOIN OrdemDeCompra o ON o.Id = i.IdOrdem
WHERE o.DataDeElaboracao IS NOT NULL
GROUP BY ir.IdRequisicaoDeCompra
GO
CREATE VIEW [view_ultimaEntregaDeCompraPorRequisicao] AS
SELECT ir.IdRequisicaoDeCompra AS [IdRequisicaoDeCompra], MAX(n.DataDeEntrada) AS [DataDeEntrega]
FROM ItemDeRequisicaoDeCompra ir
JOIN OrigemDeItemDeOrdemDeCompra oi ON oi.IdItemDeRequisicao = ir.Id
JOIN EntregaDeCompra e ON e.IdItemDeOrdemDeCompra = oi.IdItemDeOrdem
JOIN ItemDeNotaFiscalDeFornecedor inf ON inf.Id = e.IdItemDeNotaFiscalDeFornecedor
JOIN NotaFiscalDeFornecedor n ON n.Id = inf.IdNota
GROUP BY ir.IdRequisicaoDeCompra
GO
CREATE VIEW [view_itemDeNotaFiscalDeFornecedor] AS
SELECT n.Id AS [NotaId], n.TimeStamp AS [NotaTimeStamp], n.DataDeEntrada AS [NotaDataDeEntrada], n.DataDeEmissao AS [NotaDataDeEmissao],
    n.DataDeVencimento AS [NotaDataDeVencimento], n.NumeroNotaFiscal AS [NotaNumeroNotaFiscal], n.SerieNotaFiscal AS [NotaSerieNotaFiscal],
    n.IdFornecedor AS [NotaIdFornecedor], n.IdUnidadeDeNegocio AS [NotaIdUnidadeDeNegocio], n.ValorLiquido AS [NotaValorLiquido],
    n.Observacao AS [NotaObservacao], n.InformacoesComplementares AS [NotaInformacoesComplementares], n.IdEmpresa AS [NotaIdEmpresa],
    n.IdInscricaoEstadual AS [NotaIdInscricaoEstadual], n.VerificarOrdemDeCompra AS [NotaVerificarOrdemDeCompra],
    n.ValorTotalDosProdutos AS [NotaValorTotalDosProdutos], n.ChaveDeAcesso AS [NotaChaveDeAcesso], n.NaturezaDaOperacao AS [NotaNaturezaDaOperacao],
    n.SiglaDoEstadoDeOrigem AS [NotaSiglaDoEstadoDeOrigem], n.SiglaDoEstadoDeDestino AS [NotaSiglaDoEstadoDeDestino], n.TipoDeOperacao AS [NotaTipoDeOperacao],
    n.ValorDaBaseDeCalculoDasRetencoes AS [NotaValorDaBaseDeCalculoDasRetencoes], n.PercentagemTotalDasRetencoes AS [NotaPercentagemTotalDasRetencoes],
    n.ValorTotalDasRetencoes AS [NotaValorTotalDasRetencoes], n.IdPesagem AS [NotaIdPesagem], emp.Nome AS [NotaNomeDaEmpresa],
    f.Nome AS [NotaNomeDoFornecedor], f.NomeFantasia AS [NotaNomeFantasiaDoFornecedor], un.Nome AS [NotaNomeDaUnidadeDeNegocio],
    ISNULL((SELECT SUM(ig.Valor) FROM IntegracaoDeNotaFiscalDeFornecedor ig WHERE ig.IdNotaFiscal = n.Id), 0) AS [NotaValorIntegrado],
    lc.Id AS [NotaIdLancamentoContabil], nd.Id AS [NotaIdNotaDeDebito], nd.NomeDoCliente AS [NotaNomeDoClienteDaNotaDeDebito],
    lc.IdAnoAgricola AS [NotaIdAnoAgricola], f.Cnpj AS [NotaCnpjDoFornecedor], f.Cpf AS [NotaCpfDoFornecedor], ie.Numero AS [NotaNumeroDaInscricaoEstadual],
    n.ValorDoDesconto AS [NotaValorDoDesconto], n.Tag1 AS [NotaTag1], p.NumeroDoTicket AS [NotaNumeroDoTicketDePesagem],
    p.DataEHoraDaEmissaoDoTicket AS [NotaDataEHoraDaEmissaoDoTicket], CAST(p.PrimeiraPlaca AS NVARCHAR(MAX)) AS [NotaPrimeiraPlacaDaPesagem],
    p.PesoLiquido AS [NotaPesoLiquidoDaPesagem], n.CodigoDocumentoFiscalIcms AS [NotaCodigoDocumentoFiscalIcms],
    i.Id AS [ItemId], i.TimeStamp AS [ItemTimeStamp], i.IdItem AS [ItemIdItem], i.IdUnidade AS [ItemIdUnidade], i.NumeroDoLote AS [ItemNumeroDoLote],
    i.Quantidade AS [ItemQuantidade], i.QuantidadeDescontos AS [ItemQuantidadeDescontos], i.QuantidadeLiquida AS [ItemQuantidadeLiquida],
    i.Valor AS [ItemValor], i.ValorUnitario AS [ItemValorUnitario], CAST(NULL AS INT) AS [ItemIdClienteDaOS],
    i.IdItemDeOrdemDeCompra AS [ItemIdItemDeOrdemDeCompra], i.IdLocalDeArmazenagem AS [ItemIdLocalDeArmazenagem],
    i.IdLocalDeArmazenagemDeOrigem AS [ItemIdLocalDeArmazenagemDeOrigem], i.IdClassificacaoDeProduto AS [IdClassificacaoDeProduto],
    i.Especificacoes AS [ItemEspecificacoes], i.ValorDesconto AS [ItemValorDesconto], i.ValorLiquido AS [ItemValorLiquido], i.Destino AS [ItemDestino],
    i.ValorFinalLiquido AS [ItemValorFinalLiquido], i.ValorRateioFrete AS [ItemValorRateioFrete], i.IdItemDeImobilizado AS [ItemIdItemDeImobilizado],
    i.LeituraHorimetro AS [ItemLeituraHorimetro], i.Especialidade AS [ItemEspecialidade], i.ValorIcms AS [ItemValorIcms], i.ValorIcmsSt AS [ItemValorIcmsSt],
    i.ValorIpi AS [ItemValorIpi], i.ValorFrete AS [ItemValorFrete], i.ValorSeguro AS [ItemValorSeguro], i.ValorOutrasDespesas AS [ItemValorOutrasDespesas],
    i.ValorAcrescimosEDescontos AS [ItemValorAcrescimosEDescontos], i.CfopSaida AS [ItemCfopSaida], i.CfopEntrada AS [ItemCfopEntrada],
    CAST(CASE WHEN i.GeraCreditoIcms = 1 THEN 1 ELSE 0 END AS SMALLINT) AS [ItemGeraCreditoIcms],
    CAST(CASE WHEN i.GeraCreditoIcmsSt = 1 THEN 1 ELSE 0 END AS SMALLINT) AS [ItemGeraCreditoIcmsSt],
    CAST(CASE WHEN i.GeraCreditoIpi = 1 THEN 1 ELSE 0 END AS SMALLINT) AS [ItemGeraCreditoIpi],
    lo.Nome AS [ItemNomeDoLocalDeArmazenagemDeOrigem], l.Nome AS [ItemNomeDoLocalDeArmazenagem], io.IdOrdem AS [ItemIdOrdem],
    io.IdUnidadeDeMedida AS [ItemIdUnidadeDeMedidaDaOrdem], o.IdMoeda AS [ItemIdMoedaDaOrdem],
    CAST(ISNULL(io.PrecoUnitario, 0) AS FLOAT) AS [ItemValorUnitarioMedioDaOrdem], b.CodigoDeFrota AS [ItemCodigoDeFrota],
    b.UnidadeDeTrabalho AS [ItemUnidadeDeTrabalho], b.Descricao AS [ItemDescricaoDoItemDeImobilizado], CAST(NULL AS NVARCHAR(MAX)) AS [ItemNumeroDoPedido],
    n.IdTipoDeEntrada AS [IdTipoDeEntrada], i.ValorNaoReembolsavel AS [ValorNaoReembolsavel], CAST(NULL AS NVARCHAR(MAX)) AS [OrigemDaOrdemDeCompra],
    CAST(NULL AS INT) AS [IdOrigemDaOrdemDeCompra], n.IdRemetente AS [NotaIdRemetente], rem.Nome AS [NotaNomeRemetente], rem.Cnpj AS [NotaCnpjRemetente],
    rem.Cpf AS [NotaCpfRemetente], rem.InscricaoEstadual AS [NotaInscricaoEstadualRemetente], n.ModalidadeFrete AS [NotaModalidadeFrete],
    i.ValorPis AS [ItemValorPis], i.ValorPisSt AS [ItemValorPisSt], i.ValorCofins AS [ItemValorCofins], i.ValorCofinsSt AS [ItemValorCofinsSt],
    i.CstIcmsOrigem AS [ItemCstIcmsOrigem], i.CstIcmsDestino AS [ItemCstIcmsDestino], i.CstPis AS [ItemCstPis], i.CstCofins AS [ItemCstCofins],
    i.ValorBcIcms AS [ItemValorBcIcms], i.ValorBcIcmsSt AS [ItemValorBcIcmsSt], i.ValorBcPis AS [ItemValorBcPis], i.ValorBcPisSt AS [ItemValorBcPisSt],
    i.ValorBcCofins AS [ItemValorBcCofins], i.ValorBcCofinsSt AS [ItemValorBcCofinsSt], i.AliquotaIcms AS [ItemAliquotaIcms],
    i.AliquotaIcmsSt AS [ItemAliquotaIcmsSt], i.AliquotaPis AS [ItemAliquotaPis], i.AliquotaPisSt AS [ItemAliquotaPisSt],
    i.AliquotaCofins AS [ItemAliquotaCofins], i.AliquotaCofinsSt AS [ItemAliquotaCofinsSt]
FROM NotaFiscalDeFornecedor n
JOIN ItemDeNotaFiscalDeFornecedor i ON i.IdNota = n.Id
LEFT JOIN Empresa emp ON emp.Id = n.IdEmpresa
LEFT JOIN ClienteFornecedor f ON f.Id = n.IdFornecedor
LEFT JOIN ClienteFornecedor rem ON rem.Id = n.IdRemetente
LEFT JOIN UnidadeDeNegocio un ON un.Id = n.IdUnidadeDeNegocio
LEFT JOIN InscricaoEstadual ie ON ie.Id = n.IdInscricaoEstadual
LEFT JOIN Pesagem p ON p.Id = n.IdPesagem
LEFT JOIN LocalDeArmazenagem l ON l.Id = i.IdLocalDeArmazenagem
LEFT JOIN LocalDeArmazenagem lo ON lo.Id = i.IdLocalDeArmazenagemDeOrigem
LEFT JOIN ItemDeOrdemDeCompra io ON io.Id = i.IdItemDeOrdemDeCompra
LEFT JOIN OrdemDeCompra o ON o.Id = io.IdOrdem
LEFT JOIN ItemDeImobilizado b ON b.Id = i.IdItemDeImobilizado
OUTER APPLY (SELECT TOP 1 lcn.Id, lcn.IdAnoAgricola FROM LancamentoContabil lcn
    WHERE lcn.Origem = 'NotaFiscalDeFornecedor' AND lcn.IdOrigem = n.Id ORDER BY lcn.Id DESC) [lc]
OUTER APPLY (SELECT TOP 1 ndd.Id, cli.Nome AS NomeDoCliente FROM ItemDeNotaDeDebito ind JOIN NotaDeDebito ndd ON ndd.Id = ind.IdNota
    LEFT JOIN ClienteFornecedor cli ON cli.Id = ndd.IdCliente
    WHERE ind.Origem = 'Nota Fiscal de Fornecedor' AND ind.IdOrigem = n.Id ORDER BY ndd.Id DESC) [nd]
GO
-- Views of payables, receivables, payments, advances and collection, over the tables their save jobs write.
CREATE VIEW [MovimentoDeAdiantamentoView] AS
SELECT a.IdContaDeAdiantamento, a.Data,
       ISNULL(SUM(CASE WHEN a.Natureza = 'CREDITO' THEN a.Valor ELSE 0 END), 0) AS ValorCreditos,
       ISNULL(SUM(CASE WHEN a.Natureza = 'CREDITO' THEN 0 ELSE a.Valor END), 0) AS ValorDebitos,
       ISNULL(SUM(CASE WHEN a.Natureza = 'CREDITO' THEN a.Valor ELSE -a.Valor END), 0) AS ValorLiquido
FROM Adiantamento a
GROUP BY a.IdContaDeAdiantamento, a.Data
GO
CREATE VIEW [view_pagamentoDeTitulo] AS
SELECT p.IdContaAPagar, MAX(p.DataPagamento) AS DataDoUltimoPagamento,
       ISNULL(SUM(p.ValorPrincipal), 0) AS ValorPrincipal, ISNULL(SUM(p.ValorDosJuros), 0) AS ValorDosJuros,
       ISNULL(SUM(p.ValorDaMulta), 0) AS ValorDaMulta, ISNULL(SUM(p.ValorDeOutrosAcrescimos), 0) AS ValorDeOutrosAcrescimos,
       ISNULL(SUM(p.ValorDaVariacaoCambial), 0) AS ValorDaVariacaoCambial, ISNULL(SUM(p.ValorDosDescontos), 0) AS ValorDosDescontos,
       ISNULL(SUM(p.ValorPago), 0) AS ValorPago FROM PagamentoDeTitulo p
GROUP BY p.IdContaAPagar
GO
CREATE VIEW [view_recebimentoDeTitulo] AS
SELECT r.IdContaAReceber, MAX(r.DataRecebimento) AS DataDoUltimoRecebimento,
       ISNULL(SUM(r.ValorPrincipal), 0) AS ValorPrincipal, ISNULL(SUM(r.ValorDosJuros), 0) AS ValorDosJuros,
       ISNULL(SUM(r.ValorDaMulta), 0) AS ValorDaMulta, ISNULL(SUM(r.ValorDeOutrosAcrescimos), 0) AS ValorDeOutrosAcrescimos,
       ISNULL(SUM(r.ValorDaVariacaoCambial), 0) AS ValorDaVariacaoCambial, ISNULL(SUM(r.ValorDosDescontos), 0) AS ValorDosDescontos,
       ISNULL(SUM(r.ValorRecebido), 0) AS ValorRecebido
FROM RecebimentoDeTitulo r
GROUP BY r.IdContaAReceber
GO
CREATE VIEW [view_saldoDeAdiantamentosPorFornecedor] AS
SELECT c.Id AS IdContaDeAdiantamento, c.IdEmpresa, ISNULL(c.IdTitular, 0) AS IdTitular,
       NULLIF(LEFT(REPLACE(REPLACE(REPLACE(f.Cnpj, '.', ''), '/', ''), '-', ''), 8), '') AS RaizDoCnpj,
       ISNULL(SUM(CASE WHEN a.Natureza = 'CREDITO' THEN a.Valor ELSE -a.Valor END), 0) AS Valor
FROM ContaDeAdiantamento c
LEFT JOIN ClienteFornecedor f ON f.Id = c.IdTitular
LEFT JOIN Adiantamento a ON a.IdContaDeAdiantamento = c.Id
GROUP BY c.Id, c.IdEmpresa, c.IdTitular, f.Cnpj
GO
CREATE VIEW [view_saldoDeAdiantamentosPorCliente] AS
SELECT p.IdEmpresa, p.IdClienteFornecedor AS IdCliente,
       NULLIF(LEFT(REPLACE(REPLACE(REPLACE(f.Cnpj, '.', ''), '/', ''), '-', ''), 8), '') AS RaizDoCnpj,
       ISNULL(SUM(CASE WHEN p.Natureza = 'CREDITO' THEN p.Valor ELSE -p.Valor END), 0) AS Valor
FROM PartidaContabil p
JOIN ContaContabil cc ON cc.Id = p.IdContaContabil
JOIN ParametroDeSistema ps ON ps.Nome IN ('CONTA_CONTABIL_ADIANTAMENTOS_DE_CLIENTES', 'CONTA_CONTABIL_ADIANTAMENTOS_DE_CLIENTES_PGTO_DESPESAS')
     AND ps.Valor = CAST(cc.CodigoReduzido AS NVARCHAR(20))
LEFT JOIN ClienteFornecedor f ON f.Id = p.IdClienteFornecedor
WHERE p.IdClienteFornecedor > 0
GROUP BY p.IdEmpresa, p.IdClienteFornecedor, f.Cnpj
GO
CREATE VIEW [view_saldoPorFornecedor] AS
SELECT f.Id AS IdFornecedor, f.Nome AS NomeDoFornecedor, f.Cnpj AS CnpjDoFornecedor, f.Cpf AS CpfDoFornecedor,
       (SELECT MIN(k.Nome) FROM ClienteFornecedorCategoria fk JOIN CategoriaDeClienteFornecedor k ON k.Id = fk.IdCategoria
        WHERE fk.IdClienteFornecedor = f.Id) AS Categoria,
       ISNULL(SUM(s.Saldo), 0) AS SaldoAPagar,
       ISNULL(SUM(CASE WHEN DATEDIFF(DAY, s.DataVencimento, GETDATE()) > 0 THEN s.Saldo ELSE 0 END), 0) AS SaldoVencido,
       ISNULL(SUM(CASE WHEN DATEDIFF(DAY, s.DataVencimento, GETDATE()) > 0 THEN 0 ELSE s.Saldo END), 0) AS SaldoAVencer,
       (SELECT ISNULL(SUM(p.ValorPago), 0) FROM PagamentoDeTitulo p JOIN ContaAPagar c ON c.Id = p.IdContaAPagar
        WHERE c.IdFornecedor = f.Id AND DATEDIFF(DAY, p.DataPagamento, GETDATE()) BETWEEN 0 AND 15) AS ValorPago15Dias,
       (SELECT ISNULL(SUM(p.ValorPago), 0) FROM PagamentoDeTitulo p JOIN ContaAPagar c ON c.Id = p.IdContaAPagar
        WHERE c.IdFornecedor = f.Id AND DATEDIFF(DAY, p.DataPagamento, GETDATE()) BETWEEN 0 AND 30) AS ValorPago30Dias
FROM ClienteFornecedor f
JOIN (SELECT c.IdFornecedor, c.DataVencimento,
             c.ValorPrincipal - ISNULL((SELECT SUM(p.ValorPrincipal) FROM PagamentoDeTitulo p WHERE p.IdContaAPagar = c.Id), 0) AS Saldo
      FROM ContaAPagar c) s ON s.IdFornecedor = f.Id
GROUP BY f.Id, f.Nome, f.Cnpj, f.Cpf
GO
CREATE VIEW [view_pagamentoAFornecedor] AS
SELECT c.Id AS IdContaAPagar, c.IdFornecedor, f.Nome AS NomeDoFornecedor, p.DataPagamento AS Data, e.Nome AS NomeDaEmpresa,
       cc.Nome AS NomeDaContaCorrente, p.ValorPago AS Valor, c.DataVencimento, c.Origem, m.Situacao, c.NumeroDocumento AS NumeroDoDocumento
FROM PagamentoDeTitulo p
JOIN ContaAPagar c ON c.Id = p.IdContaAPagar
LEFT JOIN ClienteFornecedor f ON f.Id = c.IdFornecedor
LEFT JOIN Empresa e ON e.Id = c.IdEmpresa
LEFT JOIN ContaCorrente cc ON cc.Id = p.IdContaCorrente
LEFT JOIN MovimentacaoFinanceira m ON m.Id = p.IdMovimentacaoFinanceira
GO
CREATE VIEW [view_origemDeContaAPagar] AS
SELECT 'Nota fiscal' AS Origem, c.Id AS IdContaAPagar, c.DataVencimento, c.NumeroParcela, c.ValorPrincipal, i.Valor,
       CAST(n.NumeroNotaFiscal AS NVARCHAR(20)) AS NumeroDocumento, n.DataDeEntrada AS DataEntrada,
       CONCAT('NF ', n.NumeroNotaFiscal, ' - ', f.Nome) AS Descricao,
       CAST(NULL AS INT) AS NumeroDaOS, CAST(NULL AS INT) AS IdCliente, CAST(NULL AS NVARCHAR(100)) AS NomeDoDepartamento,
       CAST(NULL AS NVARCHAR(100)) AS NomeDaUnidade, CAST(NULL AS NVARCHAR(100)) AS NomeDoCentroDeCustos,
       CAST(NULL AS NVARCHAR(100)) AS PlacaOuIdentificacao, n.ValorLiquido AS ValorDaOrigem
FROM IntegracaoDeNotaFiscalDeFornecedor i
JOIN ContaAPagar c ON c.Id = i.IdObjeto
JOIN NotaFiscalDeFornecedor n ON n.Id = i.IdNotaFiscal
LEFT JOIN ClienteFornecedor f ON f.Id = n.IdFornecedor
WHERE i.TipoDeIntegracao = 'CONTA A PAGAR'
GO
CREATE VIEW [view_ContaAPagarVinculadaAFaturavel] AS
SELECT c.Id AS IdContaAPagar, c.IdEmpresa, e.Nome AS NomeDaEmpresa, v.IdCliente, k.Nome AS NomeDoCliente,
       f.Nome AS NomeDoFornecedor, f.Cnpj AS CnpjDoFornecedor, c.NumeroDocumento, c.NumeroDoPedido,
       ISNULL(c.DataEmissao, c.DataVencimento) AS DataEmissao, c.DataVencimento, c.NumeroParcela, c.ValorPrincipal,
       ISNULL(p.ValorPago, 0) AS ValorPago, p.DataDoUltimoPagamento,
       v.ValorRecebido, v.ValorFaturado, v.ValorFaturamentoAutorizado, v.ValorAguardandoAutorizacao,
       v.ValorAguardandoEncaminhamento, v.ValorRecebidoPorAdiantamento,
       (SELECT ISNULL(SUM(n.ValorTotalBruto), 0) FROM NotaFiscalDeServicos n WHERE n.DataDoCancelamento IS NULL AND n.Id IN
          (SELECT it.IdNota FROM ItemDeNotaFiscalDeServicos it JOIN Faturavel x ON x.IdItemDeNotaFiscal = it.Id
           WHERE x.Origem = 'Conta a pagar' AND x.IdOrigem = c.Id AND x.IdCliente = v.IdCliente)) AS ValorBrutoNotasFiscais,
       (SELECT ISNULL(SUM(n.ValorTotalLiquido), 0) FROM NotaFiscalDeServicos n WHERE n.DataDoCancelamento IS NULL AND n.Id IN
          (SELECT it.IdNota FROM ItemDeNotaFiscalDeServicos it JOIN Faturavel x ON x.IdItemDeNotaFiscal = it.Id
           WHERE x.Origem = 'Conta a pagar' AND x.IdOrigem = c.Id AND x.IdCliente = v.IdCliente)) AS ValorLiquidoNotasFiscais
FROM ContaAPagar c
JOIN (SELECT x.IdOrigem, x.IdCliente,
             ISNULL(SUM(CASE WHEN x.Situacao = 'Compensado' THEN x.ValorTotal ELSE 0 END), 0) AS ValorRecebido,
             ISNULL(SUM(CASE WHEN x.Situacao = 'Faturado' THEN x.ValorTotal ELSE 0 END), 0) AS ValorFaturado,
             ISNULL(SUM(CASE WHEN x.Situacao = 'Faturamento autorizado' THEN x.ValorTotal ELSE 0 END), 0) AS ValorFaturamentoAutorizado,
             ISNULL(SUM(CASE WHEN x.Situacao LIKE 'Aguardando autoriza__o' THEN x.ValorTotal ELSE 0 END), 0) AS ValorAguardandoAutorizacao,
             ISNULL(SUM(CASE WHEN x.Situacao = 'Aguardando encaminhamento' THEN x.ValorTotal ELSE 0 END), 0) AS ValorAguardandoEncaminhamento,
             ISNULL(SUM(CASE WHEN x.Situacao = 'Recebido por adiantamento' THEN x.ValorTotal ELSE 0 END), 0) AS ValorRecebidoPorAdiantamento
      FROM Faturavel x WHERE x.Origem = 'Conta a pagar'
      GROUP BY x.IdOrigem, x.IdCliente) v ON v.IdOrigem = c.Id
LEFT JOIN (SELECT IdContaAPagar, MAX(DataPagamento) AS DataDoUltimoPagamento, SUM(ValorPago) AS ValorPago FROM PagamentoDeTitulo
           GROUP BY IdContaAPagar) p ON p.IdContaAPagar = c.Id
LEFT JOIN Empresa e ON e.Id = c.IdEmpresa
LEFT JOIN ClienteFornecedor f ON f.Id = c.IdFornecedor
LEFT JOIN ClienteFornecedor k ON k.Id = v.IdCliente
GO
CREATE VIEW [view_contaAReceberPedidoDeVenda] AS
SELECT DISTINCT r.Id AS IdContaAReceber, p.NumeroDoPedido
FROM ContaAReceber r
JOIN NotaFiscalDeSaida n ON n.Id = r.IdNotaFiscal
     OR n.Id IN (SELECT i.IdOrigem FROM ItemDeFatura i WHERE i.IdFatura = r.IdFatura AND i.TipoDeOrigem LIKE 'NF DE SA_DA')
JOIN PedidoDeVenda p ON p.Id = n.IdPedido
GO
CREATE VIEW [view_DebitoDeContaAPagar] AS
SELECT c.Id AS IdContaAPagar, l.Id AS IdLancamento, p.Id AS IdPartida, p.IdContaContabil, p.IdClienteFornecedor,
       p.IdUnidadeDeNegocio, p.IdCentroDeCusto, p.IdImovelRural, CAST(i.Nome AS NVARCHAR(200)) AS NomeDoImovelRural,
       c.NumeroDocumento, l.Historico AS HistoricoDoLancamento, p.Historico, p.Valor
FROM ContaAPagar c
JOIN LancamentoContabil l ON l.Origem = 'ContasAPagar' AND l.IdOrigem = c.Id
JOIN PartidaContabil p ON p.IdLancamento = l.Id AND p.Natureza = 'DEBITO'
LEFT JOIN ImovelRural i ON i.Id = p.IdImovelRural
GO
CREATE VIEW [view_CreditoDeContaAReceber] AS
SELECT c.Id AS IdContaAReceber, l.Id AS IdLancamento, p.Id AS IdPartida, p.IdContaContabil, p.IdClienteFornecedor,
       p.IdUnidadeDeNegocio, p.IdCentroDeCusto, p.IdImovelRural, c.NumeroDocumento, p.Historico, p.Valor
FROM ContaAReceber c
JOIN LancamentoContabil l ON l.Origem = 'ContasAReceber' AND l.IdOrigem = c.Id
JOIN PartidaContabil p ON p.IdLancamento = l.Id AND p.Natureza = 'CREDITO'
GO
CREATE VIEW [view_baixaDeContaAPagarPorAdiantamento] AS
SELECT l.Id AS IdLancamento, p.Id AS IdPartida, p.IdEmpresa, l.IdAnoAgricola, g.DataPagamento AS DataReferencia, p.IdContaContabil,
       p.IdUnidadeDeNegocio, p.IdCentroDeCusto AS idCentroDeCusto, k.Classificacao, k.Nome AS NomeDaContaContabil, k.CodigoReduzido,
       CAST((CASE WHEN p.Natureza = 'CREDITO' THEN p.Valor ELSE -p.Valor END) * g.ValorPrincipal / c.ValorPrincipal AS DECIMAL(29,10)) AS Valor
FROM PagamentoDeTitulo g
JOIN ContaAPagar c ON c.Id = g.IdContaAPagar AND c.ValorPrincipal <> 0
JOIN LancamentoContabil l ON l.Origem = 'ContasAPagar' AND l.IdOrigem = c.Id AND l.IsPrevisao = 0
JOIN PartidaContabil p ON p.IdLancamento = l.Id
JOIN ContaContabil k ON k.Id = p.IdContaContabil
WHERE g.IdAdiantamento IS NOT NULL
GO
CREATE VIEW [view_baixaDeContaAReceberPorAdiantamento] AS
SELECT l.Id AS IdLancamento, p.Id AS IdPartida, p.IdEmpresa, l.IdAnoAgricola, r.DataRecebimento AS DataReferencia, p.IdContaContabil,
       p.IdUnidadeDeNegocio, p.IdCentroDeCusto AS idCentroDeCusto, k.Classificacao, k.Nome AS NomeDaContaContabil, k.CodigoReduzido,
       CAST((CASE WHEN p.Natureza = 'CREDITO' THEN p.Valor ELSE -p.Valor END) * r.ValorPrincipal / c.ValorPrincipal AS DECIMAL(29,10)) AS Valor
FROM RecebimentoDeTitulo r
JOIN ContaAReceber c ON c.Id = r.IdContaAReceber AND c.ValorPrincipal <> 0
JOIN LancamentoContabil l ON l.Origem = 'ContasAReceber' AND l.IdOrigem = c.Id AND l.IsPrevisao = 0
JOIN PartidaContabil p ON p.IdLancamento = l.Id
JOIN ContaContabil k ON k.Id = p.IdContaContabil
WHERE EXISTS (SELECT 1 FROM LancamentoContabil lr
              JOIN PartidaContabil pr ON pr.IdLancamento = lr.Id AND pr.Natureza = 'DEBITO'
              JOIN ContaContabil ka ON ka.Id = pr.IdContaContabil
              JOIN ParametroDeSistema ps ON ps.Nome = 'CONTA_CONTABIL_ADIANTAMENTOS_DE_CLIENTES' AND ps.Valor = CAST(ka.CodigoReduzido AS NVARCHAR(20))
              WHERE lr.Origem = 'RecebimentoDeTitulo' AND lr.IdOrigem = r.Id)
GO
CREATE VIEW [view_pagamentoDeServicos] AS
SELECT o.Id AS IdOrdemDeServico, o.Numero AS NumeroOrdemDeServico, o.Situacao AS SituacaoOrdemDeServico, o.DataExecucaoFinal AS DataRealizacao,
       k.Id AS IdContrato, k.NumeroContrato, k.IdEmpresa, e.Nome AS NomeEmpresa, o.IdCultura, u.Nome AS NomeCultura,
       k.IdCliente AS IdFornecedor, f.Nome AS NomeFornecedor, o.IdOperacaoAgricola AS IdOperacao, a.Nome AS NomeOperacao,
       ISNULL(o.ValorPorHa, 0) AS valorHA, o.AreaTotal AS Area, o.IdFazenda, z.Nome AS NomeDaFazenda, o.DataLiquidacao, o.IdAutorizacaoDePagamento
FROM OrdemDeServico o
JOIN ContratoDeServicos k ON k.Id = o.IdContratoDeServico
LEFT JOIN Empresa e ON e.Id = k.IdEmpresa
LEFT JOIN Cultura u ON u.Id = o.IdCultura
LEFT JOIN ClienteFornecedor f ON f.Id = k.IdCliente
LEFT JOIN OperacaoAgricola a ON a.Id = o.IdOperacaoAgricola
LEFT JOIN Fazenda z ON z.Id = o.IdFazenda
GO
CREATE VIEW [view_UltimoBoleto] AS
SELECT b.IdContaAReceber, b.Id AS IdBoleto, b.NossoNumero, b.IdContaCorrente
FROM BoletoBancario b
WHERE b.Id = (SELECT MAX(x.Id) FROM BoletoBancario x WHERE x.IdContaAReceber = b.IdContaAReceber)
GO
CREATE VIEW [view_ocorrenciaDeCobranca] AS
SELECT o.Id, o.IdArquivo, o.Codigo, o.DataDaOcorrencia, o.Descricao, o.IdTipo, o.IsPagamento, o.Mensagem, o.NossoNumero,
       a.DataDaGravacao, a.DataDaImportacao, a.IdContaCorrente, a.Nome AS NomeDoArquivo, a.Sequencia AS SequenciaDoArquivo,
       cc.Numero AS NumeroDaContaCorrente, b.IdContaAReceber, b.DataDeVencimento, b.Valor, r.IdOrigem,
       ISNULL(k.Nome, b.NomeDoSacado) AS NomeDoCliente, t.Significado AS SituacaoDeRegistro
FROM OcorrenciaDeCobranca o
JOIN ArquivoDeRetornoDeCobranca a ON a.Id = o.IdArquivo
LEFT JOIN ContaCorrente cc ON cc.Id = a.IdContaCorrente
LEFT JOIN BoletoBancario b ON b.Id = (SELECT MAX(x.Id) FROM BoletoBancario x WHERE x.NossoNumero = o.NossoNumero AND x.IdContaCorrente = a.IdContaCorrente)
LEFT JOIN ContaAReceber r ON r.Id = b.IdContaAReceber
LEFT JOIN ClienteFornecedor k ON k.Id = r.IdCliente
LEFT JOIN TipoDeOcorrenciaDeCobranca t ON t.Id = o.IdTipo
GO
-- Views of the cash book, accounting entries, ledgers, apportionments, budget, currencies and financing, over the tables the save jobs write.
CREATE VIEW [view_moeda] AS
SELECT m.Id, m.[TimeStamp], m.Nome, m.Simbolo,
    (SELECT MIN(v.Data) FROM ValorDeMoeda v WHERE v.IdMoeda = m.Id) AS DataDaPrimeiraCotacao,
    u.Data AS DataDaUltimaCotacao, u.ValorCompra AS ValorDaUltimaCotacaoCompra, u.ValorVenda AS ValorDaUltimaCotacaoVenda
FROM Moeda m
OUTER APPLY (SELECT TOP 1 v.Data, v.ValorCompra, v.ValorVenda FROM ValorDeMoeda v WHERE v.IdMoeda = m.Id ORDER BY v.Data DESC, v.Id DESC) AS [u]
GO
-- Every entry (partida) with its accounting entry (lancamento) and the names of what it points at.
CREATE VIEW [view_partidaContabil] AS
SELECT l.Id AS LancamentoId, l.[TimeStamp] AS LancamentoTimeStamp, l.DataReferencia AS LancamentoDataReferencia,
    l.IdAnoAgricola AS LancamentoIdAnoAgricola, l.IdEmpresa AS LancamentoIdEmpresa, l.Historico AS LancamentoHistorico,
    l.NumeroDocumento AS LancamentoNumeroDocumento, l.Origem AS LancamentoOrigem, l.IdOrigem AS LancamentoIdOrigem,
    CAST(l.IsPrevisao AS INT) AS LancamentoIsPrevisao, CAST(l.IsTransferenciaDeSaldo AS INT) AS LancamentoIsTransferenciaDeSaldo,
    l.Valor AS LancamentoValor, p.Id AS PartidaId, p.[TimeStamp] AS PartidaTimeStamp, p.IdContaContabil AS PartidaIdContaContabil,
    NULLIF(p.IdClienteFornecedor, 0) AS PartidaIdClienteFornecedor, p.IdVinculo AS PartidaIdVinculo,
    p.IdCentroDeCusto AS PartidaIdCentroDeCusto, p.IdUnidadeDeNegocio AS PartidaIdUnidadeDeNegocio,
    ISNULL(p.Quantidade, 0) AS PartidaQuantidade, p.TipoDeVinculo AS PartidaTipoDeVinculo, p.Natureza AS PartidaNatureza,
    p.Valor AS PartidaValor, p.Historico AS PartidaHistorico, p.IdImovelRural AS PartidaIdImovelRural,
    a.AnoFormatado AS AnoAgricolaAnoFormatado, e.Nome AS EmpresaNome, ISNULL(c.CodigoReduzido, 0) AS ContaCodigoReduzido,
    c.Nome AS ContaNome, c.GrupoDoDRE AS ContaGrupoDoDRE, c.GrupoDeOrcamentoAgricola AS ContaGrupoDeOrcamentoAgricola,
    cc.Nome AS CentroDeCustoNome, f.Nome AS CliforNome, u.Nome AS UnidadeDeNegocioNome,
    CAST(NULL AS NVARCHAR(MAX)) AS ContratoDeServicosNumero
FROM LancamentoContabil l
JOIN PartidaContabil p ON p.IdLancamento = l.Id
LEFT JOIN AnoAgricola a ON a.Id = l.IdAnoAgricola
LEFT JOIN Empresa e ON e.Id = l.IdEmpresa
LEFT JOIN ContaContabil c ON c.Id = p.IdContaContabil
LEFT JOIN CentroDeCusto cc ON cc.Id = p.IdCentroDeCusto
LEFT JOIN ClienteFornecedor f ON f.Id = p.IdClienteFornecedor
LEFT JOIN UnidadeDeNegocio u ON u.Id = p.IdUnidadeDeNegocio
GO
CREATE VIEW [view_razao] AS
SELECT p.Id AS IdPartida, l.Id AS IdLancamento, l.IdAnoAgricola, l.IdEmpresa, p.IdClienteFornecedor, p.IdContaContabil,
    ISNULL(c.CodigoReduzido, 0) AS CodigoReduzido, p.IdCentroDeCusto, p.IdUnidadeDeNegocio, l.DataReferencia,
    CAST(l.IsPrevisao AS INT) AS IsPrevisao, l.Origem, l.NumeroDocumento, ISNULL(p.Historico, l.Historico) AS Historico,
    p.Natureza, p.Valor, p.TipoDeVinculo, p.IdVinculo
FROM LancamentoContabil l
JOIN PartidaContabil p ON p.IdLancamento = l.Id
LEFT JOIN ContaContabil c ON c.Id = p.IdContaContabil
GO
-- The cash side of the entries: each entry of an accounting entry made for a cash movement (the movement itself, or the
-- advance or the receipt that made it) that is not the bank's own: credits of receipts (ENTRADA), debits of payments (SAIDA).
CREATE VIEW [view_partidaDeCaixa] AS
SELECT p.Id AS IdPartida, m.Id AS IdMovimentacao
FROM LancamentoContabil l
JOIN MovimentacaoFinanceira m ON m.Id = CASE l.Origem WHEN 'MovimentacaoFinanceira' THEN l.IdOrigem
    WHEN 'Adiantamento' THEN (SELECT a.IdMovimentacaoFinanceira FROM Adiantamento a WHERE a.Id = l.IdOrigem)
    WHEN 'RecebimentoDeTitulo' THEN (SELECT r.IdMovimentacaoFinanceira FROM RecebimentoDeTitulo r WHERE r.Id = l.IdOrigem) END
JOIN PartidaContabil p ON p.IdLancamento = l.Id AND p.Natureza = CASE m.Natureza WHEN 'ENTRADA' THEN 'CREDITO' ELSE 'DEBITO' END
GO
-- The cash book: the cash entries on the movement's due date, with the first entry of the other side as counterpart.
CREATE VIEW [view_LancamentoCaixa] AS
SELECT cc.IdEmpresa, m.IdContaCorrente, cc.TipoDeConta, m.DataVencimento AS DataReferencia, m.Id AS IdMovimentacao,
    l.Id AS IdLancamentoContabil, m.NomeFavorecido, m.Natureza, p.IdContaContabil, p.IdUnidadeDeNegocio,
    ISNULL(u.IdUnidadeMae, u.Id) AS IdUnidadeMae, p.IdCentroDeCusto, l.IdAnoAgricola, c.Classificacao,
    c.Nome AS NomeDaContaContabil, ISNULL(c.CodigoReduzido, 0) AS CodigoReduzido, ISNULL(o.Id, 0) AS IdContraPartida,
    o.Classificacao AS ClassificacaoContraPartida, o.Nome AS NomeDaContraPartida,
    ISNULL(o.CodigoReduzido, 0) AS CodigoReduzidoDaContraPartida, m.Origem, ISNULL(p.Historico, l.Historico) AS Historico,
    CASE WHEN m.Natureza = 'ENTRADA' THEN p.Valor END AS ValorEntrada,
    CASE WHEN m.Natureza = 'ENTRADA' THEN NULL ELSE p.Valor END AS ValorSaida
FROM view_partidaDeCaixa x
JOIN PartidaContabil p ON p.Id = x.IdPartida
JOIN LancamentoContabil l ON l.Id = p.IdLancamento
JOIN MovimentacaoFinanceira m ON m.Id = x.IdMovimentacao
JOIN ContaCorrente cc ON cc.Id = m.IdContaCorrente
LEFT JOIN ContaContabil c ON c.Id = p.IdContaContabil
LEFT JOIN UnidadeDeNegocio u ON u.Id = p.IdUnidadeDeNegocio
OUTER APPLY (SELECT TOP 1 k.Id, k.Classificacao, k.Nome, k.CodigoReduzido FROM PartidaContabil op
    JOIN ContaContabil k ON k.Id = op.IdContaContabil WHERE op.IdLancamento = l.Id AND op.Natureza <> p.Natureza ORDER BY op.Id) AS [o]
GO
-- The rural producer's cash book (LCDPR): the cash entries with bank, property, the entry's history and the supplier's or client's document.
CREATE VIEW [view_lancamentoLCDPR] AS
SELECT l.Id AS IdLancamento, p.Id AS IdPartida, m.Id AS IdMovimentacaoFinanceira, cc.IdEmpresa, e.Nome AS NomeDaEmpresa,
    m.DataVencimento AS DataReferencia, m.IdContaCorrente, cc.TipoDeConta AS TipoDeContaCorrente, b.Codigo AS CodigoDoBanco,
    b.Nome AS NomeDoBanco, cc.CodigoAgencia AS CodigoDaAgencia, cc.Numero AS NumeroDaContaCorrente,
    CASE WHEN m.Natureza = 'ENTRADA' THEN 1 ELSE 2 END AS TipoLanc, ISNULL(m.NumeroDoDocumento, l.NumeroDocumento) AS NumeroDocumento,
    p.IdImovelRural, i.Nirf AS NirfDoImovelRural, l.Origem, l.IdOrigem,
    CAST(ISNULL(m.CodigoDoTipoDeDocumento, 0) AS INT) AS CodigoDoTipoDeDocumento, l.Historico,
    f.Id AS IdClienteFornecedor,
    REPLACE(REPLACE(REPLACE(CASE WHEN f.Juridica <> 0 THEN f.Cnpj ELSE f.Cpf END, '.', ''), '/', ''), '-', '') AS CnpjCpfDoClienteFornecedor,
    f.Nome AS NomeDoClienteFornecedor,
    CASE WHEN m.Natureza = 'ENTRADA' THEN p.Valor END AS ValorEntrada,
    CASE WHEN m.Natureza = 'ENTRADA' THEN NULL ELSE p.Valor END AS ValorSaida
FROM view_partidaDeCaixa x
JOIN PartidaContabil p ON p.Id = x.IdPartida
JOIN LancamentoContabil l ON l.Id = p.IdLancamento
JOIN MovimentacaoFinanceira m ON m.Id = x.IdMovimentacao
JOIN ContaCorrente cc ON cc.Id = m.IdContaCorrente
LEFT JOIN Empresa e ON e.Id = cc.IdEmpresa
LEFT JOIN Banco b ON b.Id = cc.IdBanco
LEFT JOIN ImovelRural i ON i.Id = p.IdImovelRural
LEFT JOIN ClienteFornecedor f ON f.Id = ISNULL(NULLIF(p.IdClienteFornecedor, 0), m.IdClienteFornecedor)
GO
-- Cash generated per group of accounts (the mother of the entry's account).
CREATE VIEW [view_geracaoDeCaixa] AS
SELECT x.IdEmpresa, x.IdContaCorrente, x.IdMovimentacao AS IdMovimento, x.DataReferencia AS Data, x.Natureza,
    g.Id AS IdGrupoContabil, g.Nome AS NomeDoGrupoContabil, ISNULL(x.ValorEntrada, x.ValorSaida) AS Valor
FROM view_LancamentoCaixa x
JOIN ContaContabil c ON c.Id = x.IdContaContabil
JOIN ContaContabil g ON g.Id = ISNULL(c.IdContaMae, c.Id)
GO
CREATE VIEW [view_rateioLancamentoCaixa] AS
SELECT IdEmpresa, IdAnoAgricola, IdCentroDeCusto, IdContaContabil, DataReferencia,
    ISNULL(SUM(ValorSaida), 0) AS ValorDebitos, ISNULL(SUM(ValorEntrada), 0) AS ValorCreditos
FROM view_LancamentoCaixa
WHERE IdCentroDeCusto IS NOT NULL
GROUP BY IdEmpresa, IdAnoAgricola, IdCentroDeCusto, IdContaContabil, DataReferencia
GO
-- Actual (not forecast) debits and credits per cost centre, account and day; credits of apportionment entries (origin Rateio) apart.
CREATE VIEW [view_rateio] AS
SELECT l.IdEmpresa, l.IdAnoAgricola, p.IdCentroDeCusto, p.IdContaContabil, l.DataReferencia,
    SUM(CASE WHEN p.Natureza = 'DEBITO' THEN p.Valor ELSE 0 END) AS ValorDebitos,
    SUM(CASE WHEN p.Natureza = 'CREDITO' AND l.Origem = 'Rateio' THEN p.Valor ELSE 0 END) AS ValorCreditosDeRateio,
    SUM(CASE WHEN p.Natureza = 'CREDITO' AND ISNULL(l.Origem, '') <> 'Rateio' THEN p.Valor ELSE 0 END) AS ValorOutrosCreditos,
    e.Nome AS NomeDaEmpresa, c.CodigoReduzido AS CodigoReduzidoDaConta, c.Classificacao AS ClassificacaoDaConta, c.Nome AS NomeDaConta,
    cc.Nome AS NomeDoCentroDeCusto
FROM LancamentoContabil l
JOIN PartidaContabil p ON p.IdLancamento = l.Id
JOIN ContaContabil c ON c.Id = p.IdContaContabil
JOIN CentroDeCusto cc ON cc.Id = p.IdCentroDeCusto
LEFT JOIN Empresa e ON e.Id = l.IdEmpresa
WHERE l.IsPrevisao = 0
GROUP BY l.IdEmpresa, l.IdAnoAgricola, p.IdCentroDeCusto, p.IdContaContabil, l.DataReferencia, e.Nome, c.CodigoReduzido,
    c.Classificacao, c.Nome, cc.Nome
GO
-- The debits of the accounting entry of each conta a pagar (origin ContasAPagar): what the payable is spent on.
CREATE VIEW [view_provisaoContabilDeContaAPagar] AS
SELECT l.IdOrigem AS IdContaAPagar, l.Id AS IdLancamento, p.Id AS IdPartida, p.IdContaContabil,
    NULLIF(p.IdClienteFornecedor, 0) AS IdClienteFornecedor, p.IdUnidadeDeNegocio, p.IdCentroDeCusto,
    ISNULL(p.Historico, l.Historico) AS Historico, p.Valor
FROM LancamentoContabil l
JOIN PartidaContabil p ON p.IdLancamento = l.Id AND p.Natureza = 'DEBITO'
WHERE l.Origem = 'ContasAPagar'
GO
-- The entries of the accounting entry of each conta a receber (origin ContasAReceber).
CREATE VIEW [view_PartidaContabilDeContaAReceber] AS
SELECT l.IdOrigem AS IdContaAReceber, l.Id AS IdLancamento, p.Id AS IdPartida, p.IdContaContabil,
    NULLIF(p.IdClienteFornecedor, 0) AS IdClienteFornecedor, p.IdUnidadeDeNegocio, p.IdCentroDeCusto, p.IdImovelRural,
    p.Natureza, p.Valor
FROM LancamentoContabil l
JOIN PartidaContabil p ON p.IdLancamento = l.Id
WHERE l.Origem = 'ContasAReceber'
GO
-- Contas a pagar still to pay (principal less principal paid), per debit of their accounting entry.
CREATE VIEW [view_desembolsoProjetado] AS
SELECT c.DataFluxoDeCaixa, c.Id AS IdContaAPagar, c.IdEmpresa, c.IdFornecedor, c.IdUnidadeDeNegocio, v.IdContaContabil,
    ISNULL(k.IdContaMae, k.Id) AS IdContaMae, c.ValorPrincipal - g.Quitado AS SaldoAPagar, v.Valor AS ValorDaPartida,
    l.Valor AS ValorDoLancamento
FROM view_provisaoContabilDeContaAPagar v
JOIN ContaAPagar c ON c.Id = v.IdContaAPagar
JOIN LancamentoContabil l ON l.Id = v.IdLancamento
JOIN ContaContabil k ON k.Id = v.IdContaContabil
CROSS APPLY (SELECT ISNULL(SUM(t.ValorPrincipal), 0) AS Quitado FROM PagamentoDeTitulo t WHERE t.IdContaAPagar = c.Id) AS [g]
WHERE c.ValorPrincipal > g.Quitado
GO
-- Contas a receber still to receive (principal less principal received), per credit of their accounting entry.
CREATE VIEW [view_ingressoProjetado] AS
SELECT c.DataFluxoDeCaixa, c.IdEmpresa, c.IdCliente, c.IdUnidadeDeNegocio, v.IdContaContabil,
    ISNULL(k.IdContaMae, k.Id) AS IdContaMae, c.ValorPrincipal - g.Recebido AS SaldoAReceber, v.Valor AS ValorDaPartida,
    l.Valor AS ValorDoLancamento
FROM view_PartidaContabilDeContaAReceber v
JOIN ContaAReceber c ON c.Id = v.IdContaAReceber
JOIN LancamentoContabil l ON l.Id = v.IdLancamento
JOIN ContaContabil k ON k.Id = v.IdContaContabil
CROSS APPLY (SELECT ISNULL(SUM(t.ValorPrincipal), 0) AS Recebido FROM RecebimentoDeTitulo t WHERE t.IdContaAReceber = c.Id) AS [g]
WHERE v.Natureza = 'CREDITO' AND c.ValorPrincipal > g.Recebido
GO
-- The budget appropriations of the financial movements (origin "Movimentacao Financeira", matched with LIKE to keep this file ASCII).
CREATE VIEW [view_apropriacaoDoBudget] AS
SELECT a.Id AS IdApropriacao, cc.IdEmpresa, a.Origem, a.IdOrigem, a.IdContaDoBudget, b.Nome AS NomeDaConta, m.IdContaCorrente,
    cc.Nome AS NomeDaContaCorrente, m.Data, m.Natureza, m.NomeFavorecido AS NomeDoFavorecido, m.Descricao, a.Percentagem, a.Valor
FROM ApropriacaoDoBudget a
JOIN MovimentacaoFinanceira m ON m.Id = a.IdOrigem
JOIN ContaCorrente cc ON cc.Id = m.IdContaCorrente
LEFT JOIN ContaDoBudget b ON b.Id = a.IdContaDoBudget
WHERE a.Origem LIKE 'Movimenta__o Financeira'
GO
-- The last balance reconciliation of each bank account (latest date, then latest id).
CREATE VIEW [view_ultimaConciliacaoDeSaldoEmContaCorrente] AS
SELECT c.IdContaCorrente, c.Id AS IdConciliacao
FROM ConciliacaoDeSaldo c
WHERE c.Id = (SELECT TOP 1 u.Id FROM ConciliacaoDeSaldo u WHERE u.IdContaCorrente = c.IdContaCorrente ORDER BY u.Data DESC, u.Id DESC)
GO
-- The contas a pagar of each financing contract with what was paid of them.
CREATE VIEW [view_parcelaDeContratoDeFinanciamento] AS
SELECT c.IdContratoDeFinanciamento AS IdContrato, c.Id AS IdContaAPagar, c.DataVencimento, g.DataDoUltimoPagamento, c.ValorPrincipal,
    g.ValorPrincipalPago, g.ValorTotalPago,
    c.ValorDaMulta + c.ValorDosJurosPagos + c.ValorDeOutrosAcrescimos + c.ValorDaVariacaoCambial - c.ValorDosDescontos AS ValorAcrescimosEDescontos,
    c.ValorPrincipal + c.ValorDaMulta + c.ValorDosJurosPagos + c.ValorDeOutrosAcrescimos + c.ValorDaVariacaoCambial - c.ValorDosDescontos AS ValorTotal
FROM ContaAPagar c
CROSS APPLY (SELECT MAX(t.DataPagamento) AS DataDoUltimoPagamento, ISNULL(SUM(t.ValorPrincipal), 0) AS ValorPrincipalPago,
    ISNULL(SUM(t.ValorPago), 0) AS ValorTotalPago FROM PagamentoDeTitulo t WHERE t.IdContaAPagar = c.Id) AS [g]
WHERE c.IdContratoDeFinanciamento IS NOT NULL
GO
-- Views of sales, the billing queue, service contracts, grain sale contracts and weighings/tickets, over the tables the save jobs write.
CREATE VIEW [view_balancoDeFaturamentoAntecipado] AS
SELECT f.IdEmpresa AS IdEmpresa, f.IdCliente AS IdCliente, e.Nome AS NomeDaEmpresa, c.Nome AS NomeDoCliente, c.NomeFantasia AS NomeFantasiaDoCliente,
    CAST(SUM(CASE WHEN f.Situacao = 'Recebido por adiantamento' THEN f.ValorTotal ELSE 0 END) AS DECIMAL(29,10)) AS ValorCreditos,
    CAST(SUM(CASE WHEN f.Situacao = 'Compensado' THEN f.ValorTotal ELSE 0 END) AS DECIMAL(29,10)) AS ValorDebitos
FROM Faturavel f
JOIN Empresa e ON e.Id = f.IdEmpresa
JOIN ClienteFornecedor c ON c.Id = f.IdCliente
WHERE f.Situacao IN ('Recebido por adiantamento', 'Compensado')
GROUP BY f.IdEmpresa, f.IdCliente, e.Nome, c.Nome, c.NomeFantasia
GO
CREATE VIEW [view_Faturavel] AS
SELECT f.Id AS Id, f.[TimeStamp] AS [TimeStamp], f.IdEmpresa AS IdEmpresa, f.IdCliente AS IdCliente, f.Origem AS Origem, f.IdOrigem AS IdOrigem,
    CASE WHEN f.Origem = N'Ordem de serviço' THEN f.IdOrigem END AS NumeroDaOS, os.Medicao AS Medicao, os.NumeroDoOrcamento AS NumeroDoOrcamento,
    CAST(NULL AS INT) AS NumeroDaNotaFiscalDeEntrada, f.Descricao AS Descricao, f.Quantidade AS Quantidade, f.UnidadeDeMedida AS UnidadeDeMedida,
    f.ValorUnitario AS ValorUnitario, f.ValorTotal AS ValorTotal, f.DataDeVencimento AS DataDeVencimento, f.IdItemDeNotaFiscal AS IdItemDeNotaFiscal,
    f.IdItemDeRecibo AS IdItemDeRecibo, e.Nome AS NomeDaEmpresa, c.Nome AS NomeDoCliente, CAST(NULL AS NVARCHAR(20)) AS CnpjDoFornecedor,
    CAST(NULL AS NVARCHAR(100)) AS NomeDoFornecedor, f.IdSacado AS IdSacado, s.Nome AS NomeDoSacado, ic.IdContrato AS IdContrato,
    ISNULL(ic.IdServico, 0) AS IdServico, ISNULL(ct.IdUnidadeDeNegocio, 0) AS IdUnidadeDeNegocio, un.Nome AS NomeDaUnidadeDeNegocio,
    ISNULL(ic.IdContaDeReceita, 0) AS IdContaDeReceita, ISNULL(cr.CodigoReduzido, 0) AS CodigoReduzidoDaContaDeReceita, cr.Nome AS NomeDaContaDeReceita,
    ct.NumeroContrato AS NumeroDoContrato, CAST(nfs.NumeroDaNota AS NVARCHAR(20)) AS NumeroDaNotaFiscal, ir.IdRecibo AS NumeroDoRecibo, f.Situacao AS Situacao,
    CAST(ISNULL(b.ValorCreditos - b.ValorDebitos, 0) AS DECIMAL(29,10)) AS SaldoFaturamentoAntecipado, f.ValorMateriais AS ValorMateriais,
    f.ValorServicos AS ValorServicos, f.NumeroDaNotaDeEmpenho AS NumeroDaNotaDeEmpenho, f.NumeroDaDotacao AS NumeroDaDotacao,
    f.NomeDoDepartamento AS NomeDoDepartamento, f.NomeDaUnidade AS NomeDaUnidade, f.NomeDoCentroDeCustos AS NomeDoCentroDeCustos,
    f.PlacaOuIdentificacao AS PlacaOuIdentificacao, f.DataDeCriacao AS DataDeCriacao, f.NumerosNFsCanceladas AS NumerosNFsCanceladas,
    f.Observacoes AS Observacoes, f.ValorAjuste AS ValorAjuste
FROM Faturavel f
LEFT JOIN Empresa e ON e.Id = f.IdEmpresa
LEFT JOIN ClienteFornecedor c ON c.Id = f.IdCliente
LEFT JOIN ClienteFornecedor s ON s.Id = f.IdSacado
LEFT JOIN ItemDeContratoDeServicos ic ON f.Origem = N'Item de contrato de serviços' AND ic.Id = f.IdOrigem
LEFT JOIN ContratoDeServicos ct ON ct.Id = ic.IdContrato
LEFT JOIN UnidadeDeNegocio un ON un.Id = ct.IdUnidadeDeNegocio
LEFT JOIN ContaContabil cr ON cr.Id = ic.IdContaDeReceita
LEFT JOIN ItemDeNotaFiscalDeServicos inf ON inf.Id = f.IdItemDeNotaFiscal
LEFT JOIN NotaFiscalDeServicos nfs ON nfs.Id = inf.IdNota
LEFT JOIN ItemDeReciboDeServicos ir ON ir.Id = f.IdItemDeRecibo
LEFT JOIN view_balancoDeFaturamentoAntecipado b ON b.IdEmpresa = f.IdEmpresa AND b.IdCliente = f.IdCliente
OUTER APPLY (SELECT TOP 1 o.Medicao, o.NumeroDoOrcamento FROM OrdemDeServicoDORNEVO o
             WHERE f.Origem = N'Ordem de serviço' AND o.IdCliente = f.IdCliente AND o.NumeroDaOS = f.IdOrigem ORDER BY o.Id DESC) AS [os]
GO
CREATE VIEW [view_faturamentoServicosPorContratoEData] AS
SELECT i.IdContrato AS IdContrato, n.DataDeEmissao AS DataDeFaturamento, CAST(SUM(i.Valor) AS DECIMAL(29,10)) AS ValorFaturado
FROM ItemDeNotaFiscalDeServicos i
JOIN NotaFiscalDeServicos n ON n.Id = i.IdNota
WHERE i.IdContrato IS NOT NULL AND n.DataDoCancelamento IS NULL
GROUP BY i.IdContrato, n.DataDeEmissao
GO
CREATE VIEW [view_servicoAFaturar] AS
SELECT N'NOTA FISCAL DE SERVIÇOS' AS Origem, n.Id AS IdOrigem, n.IdEmpresa AS IdEmpresa, n.IdCliente AS IdCliente, n.DataDeEmissao AS DataDeEmissao,
    ISNULL(n.DataDeVencimento, n.DataDeEmissao) AS DataDeVencimento, n.NumeroDaNota AS NumeroDoDocumento, e.Nome AS NomeDaEmpresa, c.Nome AS NomeDoCliente,
    CAST(n.ValorTotalLiquido AS DECIMAL(29,10)) AS ValorAFaturar
FROM NotaFiscalDeServicos n
JOIN Empresa e ON e.Id = n.IdEmpresa
LEFT JOIN ClienteFornecedor c ON c.Id = n.IdCliente
WHERE n.DataDoCancelamento IS NULL
    AND NOT EXISTS (SELECT 1 FROM ItemDeFatura i WHERE i.TipoDeOrigem = N'NOTA FISCAL DE SERVIÇOS' AND i.IdOrigem = n.Id)
UNION ALL
SELECT N'RECIBO DE SERVIÇOS', r.Id, r.IdEmpresa, r.IdCliente, r.DataDeEmissao, r.DataDeVencimento, r.Id, e.Nome, c.Nome,
    CAST(ISNULL((SELECT SUM(i.Valor) FROM ItemDeReciboDeServicos i WHERE i.IdRecibo = r.Id), 0) - r.ValorDoDesconto AS DECIMAL(29,10))
FROM ReciboDeServicos r
JOIN Empresa e ON e.Id = r.IdEmpresa
LEFT JOIN ClienteFornecedor c ON c.Id = r.IdCliente
WHERE NOT EXISTS (SELECT 1 FROM ItemDeFatura i WHERE i.TipoDeOrigem = N'RECIBO DE SERVIÇOS' AND i.IdOrigem = r.Id)
UNION ALL
SELECT N'NOTA DE DÉBITO', d.Id, d.IdEmpresa, d.IdCliente, d.DataDeEmissao, d.DataDeEmissao, d.Id, e.Nome, c.Nome,
    CAST(ISNULL((SELECT SUM(i.Valor) FROM ItemDeNotaDeDebito i WHERE i.IdNota = d.Id), 0) - d.ValorDoDesconto AS DECIMAL(29,10))
FROM NotaDeDebito d
JOIN Empresa e ON e.Id = d.IdEmpresa
LEFT JOIN ClienteFornecedor c ON c.Id = d.IdCliente
WHERE NOT EXISTS (SELECT 1 FROM ItemDeFatura i WHERE i.TipoDeOrigem = N'NOTA DE DÉBITO' AND i.IdOrigem = d.Id)
GO
CREATE VIEW [view_cargaDeContratoExpedida] AS
SELECT i.IdContratoDeVendaDeGraos AS IdContrato, N'NF DE SAÍDA' AS TipoDeDocumento, i.IdNota AS IdDocumento, CAST(SUM(i.Quantidade) AS DECIMAL(29,10)) AS Quantidade
FROM ItemDeNotaFiscalDeSaida i
WHERE i.IdContratoDeVendaDeGraos IS NOT NULL
GROUP BY i.IdContratoDeVendaDeGraos, i.IdNota
GO
CREATE VIEW [view_cargaDeContratoConfirmada] AS
SELECT x.IdContrato AS IdContrato, N'NF DE SAÍDA' AS TipoDeDocumento, ce.IdNota AS IdDocumento, CAST(SUM(x.Quantidade) AS DECIMAL(29,10)) AS Quantidade
FROM (SELECT a.IdItemDeConfirmacaoDeEntrega AS IdItem, a.IdContrato AS IdContrato, a.Quantidade AS Quantidade FROM ApropriacaoDeEntregaAContratoDeVenda a
      UNION ALL
      SELECT ic.Id, i.IdContratoDeVendaDeGraos, ISNULL(ic.Quantidade, 0) FROM ItemDeConfirmacaoDeEntrega ic
      JOIN ItemDeNotaFiscalDeSaida i ON i.Id = ic.IdItemDeNota
      WHERE i.IdContratoDeVendaDeGraos IS NOT NULL
          AND NOT EXISTS (SELECT 1 FROM ApropriacaoDeEntregaAContratoDeVenda a WHERE a.IdItemDeConfirmacaoDeEntrega = ic.Id)) x
JOIN ItemDeConfirmacaoDeEntrega ic ON ic.Id = x.IdItem
JOIN ConfirmacaoDeEntrega ce ON ce.Id = ic.IdConfirmacao
GROUP BY x.IdContrato, ce.IdNota
GO
CREATE VIEW [view_EntregaRealizadaDeContrato] AS
SELECT i.IdContratoDeVendaDeGraos AS IdContrato, n.DataDeSaida AS Data, N'Nota Fiscal de Saída' AS Origem, n.Id AS IdOrigem, fat.IdFatura AS IdFatura,
    n.NumeroNotaFiscal AS NumeroDoDocumento, CAST(SUM(i.Quantidade) AS INT) AS QuantidadeNota, CAST(ISNULL(SUM(conf.Quantidade), 0) AS INT) AS QuantidadeConfirmada,
    CAST(SUM(i.ValorTotal) AS DECIMAL(29,10)) AS ValorNota, CAST(ISNULL(SUM(conf.ValorTotal), 0) AS DECIMAL(29,10)) AS ValorConfirmado,
    CAST(fat.ValorLiquido AS DECIMAL(29,10)) AS ValorFatura
FROM ItemDeNotaFiscalDeSaida i
JOIN NotaFiscalDeSaida n ON n.Id = i.IdNota
OUTER APPLY (SELECT SUM(ic.Quantidade) AS Quantidade, SUM(ic.ValorTotal) AS ValorTotal FROM ItemDeConfirmacaoDeEntrega ic WHERE ic.IdItemDeNota = i.Id) AS [conf]
OUTER APPLY (SELECT TOP 1 fi.IdFatura, fi.ValorLiquido FROM ItemDeFatura fi WHERE fi.TipoDeOrigem = N'NF DE SAÍDA' AND fi.IdOrigem = n.Id ORDER BY fi.Id) AS [fat]
WHERE i.IdContratoDeVendaDeGraos IS NOT NULL
GROUP BY i.IdContratoDeVendaDeGraos, n.DataDeSaida, n.Id, fat.IdFatura, n.NumeroNotaFiscal, fat.ValorLiquido
GO
CREATE VIEW [view_RecebimentoDeContratoDeVenda] AS
SELECT d.IdContrato AS IdContrato, r.DataRecebimento AS Data, d.Origem AS Origem, cc.Nome AS NomeDaContaCorrente, CAST(r.ValorRecebido AS DECIMAL(29,10)) AS Valor
FROM RecebimentoDeTitulo r
JOIN ContaAReceber t ON t.Id = r.IdContaAReceber
JOIN (SELECT DISTINCT N'Fatura' AS Origem, fi.IdFatura AS IdDocumento, fi.IdContrato AS IdContrato FROM ItemDeFatura fi WHERE fi.IdContrato IS NOT NULL
      UNION
      SELECT DISTINCT N'Nota Fiscal de Saída', i.IdNota, i.IdContratoDeVendaDeGraos FROM ItemDeNotaFiscalDeSaida i WHERE i.IdContratoDeVendaDeGraos IS NOT NULL) d
    ON (d.Origem = N'Fatura' AND d.IdDocumento = t.IdFatura) OR (d.Origem <> N'Fatura' AND t.IdFatura IS NULL AND d.IdDocumento = t.IdNotaFiscal)
LEFT JOIN ContaCorrente cc ON cc.Id = ISNULL(r.IdContaCorrente, t.IdContaCorrente)
GO
CREATE VIEW [view_saldoAEntregarVendaDeGraos] AS
SELECT cu.Id AS IdCultura, cu.Nome AS NomeDaCultura, ct.IdUnidadeDeNegocio AS IdUnidadeDeNegocio, un.Nome AS NomeDaUnidadeDeNegocio, ct.IdEmpresa AS IdEmpresa,
    e.Nome AS NomeDaEmpresa, CAST(SUM(ct.VolumeNegociado) AS INT) AS VolumeNegociado, CAST(ISNULL(SUM(ent.Quantidade), 0) AS INT) AS VolumeEntregue,
    CAST(ISNULL(SUM(tr.Quantidade), 0) AS INT) AS VolumeEmTransito
FROM ContratoDeVendaDeGraos ct
JOIN ItemDeEstoque ie ON ie.Id = ct.IdItemDeEstoque
JOIN Cultura cu ON cu.Id = ie.IdCultura
JOIN Empresa e ON e.Id = ct.IdEmpresa
LEFT JOIN UnidadeDeNegocio un ON un.Id = ct.IdUnidadeDeNegocio
OUTER APPLY (SELECT SUM(c.Quantidade) AS Quantidade FROM view_cargaDeContratoConfirmada c WHERE c.IdContrato = ct.Id) AS [ent]
OUTER APPLY (SELECT SUM(x.Quantidade) AS Quantidade FROM view_cargaDeContratoExpedida x
             WHERE x.IdContrato = ct.Id AND NOT EXISTS (SELECT 1 FROM ConfirmacaoDeEntrega ce WHERE ce.IdNota = x.IdDocumento)) AS [tr]
WHERE ISNULL(ct.Situacao, '') <> 'Encerrado'
GROUP BY cu.Id, cu.Nome, ct.IdUnidadeDeNegocio, un.Nome, ct.IdEmpresa, e.Nome
GO
CREATE VIEW [view_opcoesDeVendaAExercer] AS
SELECT cu.Id AS IdCultura, cu.Nome AS NomeDaCultura, o.IdUnidadeDeNegocio AS IdUnidadeDeNegocio, un.Nome AS NomeDaUnidadeDeNegocio, o.IdVendedor AS IdEmpresa,
    e.Nome AS NomeDaEmpresa, CAST(SUM(o.Quantidade) AS INT) AS Quantidade
FROM OpcaoDeVenda o
JOIN ItemDeEstoque ie ON ie.Id = o.IdProduto
JOIN Cultura cu ON cu.Id = ie.IdCultura
JOIN Empresa e ON e.Id = o.IdVendedor
LEFT JOIN UnidadeDeNegocio un ON un.Id = o.IdUnidadeDeNegocio
WHERE o.DataDoExercicio IS NULL AND o.DataDoCancelamento IS NULL
GROUP BY cu.Id, cu.Nome, o.IdUnidadeDeNegocio, un.Nome, o.IdVendedor, e.Nome
GO
CREATE VIEW [view_vendaAFaturar] AS
SELECT N'NF DE SAÍDA' AS TipoDeOrigem, n.Id AS IdOrigem, ISNULL(n.IdAnoAgricola, ISNULL(ct.IdAnoAgricola, 0)) AS IdAnoAgricola, i.IdItem AS IdItemDeEstoque,
    n.IdCliente AS IdCliente, i.IdContratoDeVendaDeGraos AS IdContrato, n.IdEmpresa AS IdEmpresa, a.AnoFormatado AS NomeDoAnoAgricola, ie.Nome AS NomeDoItemDeEstoque,
    n.DataDeSaida AS DataDaOperacao, N'NF' AS TipoDeDocumento, n.NumeroNotaFiscal AS NumeroDoDocumento, e.Nome AS NomeDaEmpresa, c.Nome AS NomeDoCliente,
    ct.Numero AS NumeroDoContrato, ct.NumeroDoContratoDoCliente AS NumeroDoContratoDoCliente, i.IdLocalDeArmazenagem AS IdLocalOrigem, lo.Nome AS LocalDeOrigem,
    ct.LocalDeEntrega AS LocalDeDestino, i.Quantidade AS Quantidade, um.Abreviatura AS UnidadeDeMedida, i.ValorUnitario AS PrecoUnitario, i.ValorTotal AS ValorTotal
FROM ItemDeNotaFiscalDeSaida i
JOIN NotaFiscalDeSaida n ON n.Id = i.IdNota
JOIN Empresa e ON e.Id = n.IdEmpresa
LEFT JOIN ClienteFornecedor c ON c.Id = n.IdCliente
LEFT JOIN ContratoDeVendaDeGraos ct ON ct.Id = i.IdContratoDeVendaDeGraos
LEFT JOIN AnoAgricola a ON a.Id = ISNULL(n.IdAnoAgricola, ct.IdAnoAgricola)
LEFT JOIN ItemDeEstoque ie ON ie.Id = i.IdItem
LEFT JOIN LocalDeArmazenagem lo ON lo.Id = i.IdLocalDeArmazenagem
LEFT JOIN UnidadeDeMedida um ON um.Id = i.IdUnidadeDeMedida
WHERE ISNULL(ct.DispensaFatura, 0) = 0
    AND NOT EXISTS (SELECT 1 FROM ItemDeFatura fi WHERE fi.TipoDeOrigem = N'NF DE SAÍDA' AND fi.IdOrigem = n.Id)
GO
CREATE VIEW [view_vendaFaturada] AS
SELECT n.DataDeEmissao AS DataDeEmissao, nat.Nome AS NaturezaDaOperacao, n.NumeroNotaFiscal AS NumeroDaNotaFiscalDeSaida, p.NumeroDoPedido AS NumeroDoPedido,
    ce.NumeroNFEntrada AS NumeroDaNotaFiscalDeEntrada, CAST(i.IdRomaneio AS NVARCHAR(20)) AS NumeroDoRomaneioDeSaida, ce.NumeroRomaneioEntrada AS NumeroDoRomaneioDeEntrada,
    fat.IdFatura AS IdFatura, ISNULL(venc.DataVencimento, n.DataDeEmissao) AS DataDeVencimento, n.IdEmpresa AS IdEmpresa, e.Nome AS NomeDaEmpresa,
    n.IdCliente AS IdCliente, c.Nome AS NomeDoCliente, c.Cnpj AS CnpjDoCliente, c.Cpf AS CpfDoCliente, i.IdContratoDeVendaDeGraos AS IdContrato,
    ct.Numero AS NumeroDoContrato, i.IdUnidadeDeNegocio AS IdUnidadeDeNegocio, un.Nome AS NomeDaUnidadeDeNegocio, ie.Nome AS Discriminacao,
    i.IdUnidadeDeMedida AS IdUnidadeDeMedida, um.Abreviatura AS AbreviaturaDaUnidadeDeMedida, CAST(i.Quantidade AS DECIMAL(29,10)) AS QuantidadeSaida,
    CAST(conf.Quantidade AS DECIMAL(29,10)) AS QuantidadeConfirmada, CAST(NULL AS INT) AS NumeroDeVolumesSaida, CAST(NULL AS INT) AS NumeroDeVolumesConfirmados,
    CAST(NULL AS DECIMAL(29,10)) AS PesoLiquidoSaida, CAST(conf.PesoLiquido AS DECIMAL(29,10)) AS PesoLiquidoConfirmado,
    CAST(i.ValorTotal AS DECIMAL(29,10)) AS ValorTotalSaida, CAST(conf.ValorTotal AS DECIMAL(29,10)) AS ValorTotalConfirmado,
    CAST(i.ValorDesconto AS DECIMAL(29,10)) AS ValorDescontoNota, CAST(i.ValorAcrescimosEDescontos AS DECIMAL(29,10)) AS ValorAcrescimosSaida,
    CAST(NULL AS DECIMAL(29,10)) AS ValorDescontoFatura, CAST(NULL AS DECIMAL(29,10)) AS ValorRetencoes, CAST(i.ValorFrete AS DECIMAL(29,10)) AS ValorDoFrete,
    CAST(NULL AS DECIMAL(29,10)) AS ValorRecebido
FROM ItemDeNotaFiscalDeSaida i
JOIN NotaFiscalDeSaida n ON n.Id = i.IdNota
LEFT JOIN Empresa e ON e.Id = n.IdEmpresa
LEFT JOIN ClienteFornecedor c ON c.Id = n.IdCliente
LEFT JOIN NaturezaDeOperacao nat ON nat.Id = n.IdNaturezaDeOperacao
LEFT JOIN PedidoDeVenda p ON p.Id = n.IdPedido
LEFT JOIN ContratoDeVendaDeGraos ct ON ct.Id = i.IdContratoDeVendaDeGraos
LEFT JOIN UnidadeDeNegocio un ON un.Id = i.IdUnidadeDeNegocio
LEFT JOIN ItemDeEstoque ie ON ie.Id = i.IdItem
LEFT JOIN UnidadeDeMedida um ON um.Id = i.IdUnidadeDeMedida
OUTER APPLY (SELECT TOP 1 ce.NumeroNFEntrada, ce.NumeroRomaneioEntrada FROM ConfirmacaoDeEntrega ce WHERE ce.IdNota = n.Id ORDER BY ce.Id) AS [ce]
OUTER APPLY (SELECT SUM(ic.Quantidade) AS Quantidade, SUM(ic.PesoLiquido) AS PesoLiquido, SUM(ic.ValorTotal) AS ValorTotal
             FROM ItemDeConfirmacaoDeEntrega ic WHERE ic.IdItemDeNota = i.Id) AS [conf]
OUTER APPLY (SELECT TOP 1 fi.IdFatura FROM ItemDeFatura fi WHERE fi.TipoDeOrigem = N'NF DE SAÍDA' AND fi.IdOrigem = n.Id ORDER BY fi.Id) AS [fat]
OUTER APPLY (SELECT TOP 1 t.DataVencimento FROM ContaAReceber t
             WHERE (fat.IdFatura IS NOT NULL AND t.IdFatura = fat.IdFatura) OR (fat.IdFatura IS NULL AND t.IdNotaFiscal = n.Id) ORDER BY t.DataVencimento) AS [venc]
GO
CREATE VIEW [view_romaneio] AS
SELECT r.Id AS Id, r.IdAnoAgricola AS IdAnoAgricola, l.Safra AS Safra, r.IdItemDeEstoque AS IdItemDeEstoque, CAST(NULL AS NVARCHAR(50)) AS NumeroDoLote,
    r.IdProdutor AS IdProdutor, r.IdFazenda AS IdLocalOrigem, r.IdLocalDestino AS IdLocalDestino, l.IdTalhao AS IdTalhao, ISNULL(l.IdCultura, ie.IdCultura) AS IdCultura,
    l.IdVariedade AS IdVariedade, v.IdContrato AS IdContrato, v.IdCliente AS IdCliente, CAST(NULL AS INT) AS NumeroRomaneioOrigem,
    CAST(NULL AS INT) AS NumeroRomaneioDestino, ct.Numero AS NumeroDoContrato, ct.NumeroDoContratoDoCliente AS NumeroDoContratoDoCliente,
    r.DataDaEntrada AS DataDaEntrada, ISNULL(v.DataDeSaida, r.DataDaEntrada) AS DataDaSaida, r.Finalidade AS Finalidade,
    NULLIF(r.IdAutorizacaoDePagamentoDoFrete, 0) AS IdAutorizacaoDePagamentoDoFrete, v.IdFatura AS IdFatura, CAST(NULL AS INT) AS IdDeterminacaoDeUmidade,
    cl.Nome AS NomeDoCliente, ISNULL(ld.Nome, r.NomeDoLocalDeDestino) AS NomeDoLocalDeDestino, p.Nome AS NomeDoProdutor,
    v.NumeroNotaFiscal AS NumeroNotaFiscalOrigem, CAST(NULL AS NVARCHAR(20)) AS NumeroNotaFiscalDestino,
    CAST(r.PesoLiquidoFinalDestino + ISNULL(d.PesoDesconto, 0) AS INT) AS PesoLiquidoOrigem, CAST(r.PesoLiquidoFinalDestino + ISNULL(d.PesoDesconto, 0) AS INT) AS PesoLiquidoDestino,
    r.PesoLiquidoFinalDestino AS PesoLiquidoFinalOrigem, r.PesoLiquidoFinalDestino AS PesoLiquidoFinalDestino, r.PlacaDoVeiculo1 AS PlacaDoVeiculo1,
    r.TipoDeOrigem AS TipoDeOrigem, fz.Nome AS NomeDoLocalDeOrigem, t.Codigo AS CodigoDoTalhao, t.Nome AS NomeDoTalhao, cu.Nome AS NomeDaCultura,
    va.Nome AS NomeDaVariedade, CAST(0 AS SMALLINT) AS DeclarouSojaIntacta, CAST(NULL AS NVARCHAR(50)) AS NumeroTesteSojaIntacta,
    CAST(0 AS SMALLINT) AS TesteSojaIntactaPositivo, CAST(NULL AS INT) AS NumeroDoTicket
FROM Romaneio r
LEFT JOIN Lavoura l ON l.Id = r.IdLavoura
LEFT JOIN ItemDeEstoque ie ON ie.Id = r.IdItemDeEstoque
LEFT JOIN Cultura cu ON cu.Id = ISNULL(l.IdCultura, ie.IdCultura)
LEFT JOIN Variedade va ON va.Id = l.IdVariedade
LEFT JOIN Talhao t ON t.Id = l.IdTalhao
LEFT JOIN Fazenda fz ON fz.Id = r.IdFazenda
LEFT JOIN LocalDeArmazenagem ld ON ld.Id = r.IdLocalDestino
LEFT JOIN Empresa p ON p.Id = r.IdProdutor
OUTER APPLY (SELECT TOP 1 i.IdContratoDeVendaDeGraos AS IdContrato, n.IdCliente, n.DataDeSaida, n.NumeroNotaFiscal,
                 (SELECT MIN(fi.IdFatura) FROM ItemDeFatura fi WHERE fi.TipoDeOrigem = N'NF DE SAÍDA' AND fi.IdOrigem = n.Id) AS IdFatura
             FROM ItemDeNotaFiscalDeSaida i JOIN NotaFiscalDeSaida n ON n.Id = i.IdNota WHERE i.IdRomaneio = r.Id ORDER BY n.Id) AS [v]
LEFT JOIN ContratoDeVendaDeGraos ct ON ct.Id = v.IdContrato
LEFT JOIN ClienteFornecedor cl ON cl.Id = v.IdCliente
OUTER APPLY (SELECT SUM(dr.PesoDesconto) AS PesoDesconto FROM DescontoEmRomaneio dr WHERE dr.IdRomaneio = r.Id AND dr.Tipo = 'DESTINO') AS [d]
GO
CREATE VIEW [view_descontoPorCarga] AS
SELECT r.Id AS IdRomaneio, CAST(r.Id AS NVARCHAR(20)) AS NumeroDoRomaneio, r.DataDaEntrada AS DataDaSaida, ISNULL(fz.IdEmpresa, ld.IdEmpresa) AS IdEmpresa,
    r.IdAnoAgricola AS IdAnoAgricola, ISNULL(l.IdCultura, ISNULL(ie.IdCultura, 0)) AS IdCultura,
    CAST(r.PesoLiquidoFinalDestino + ISNULL(d.PesoDesconto, 0) AS DECIMAL(29,10)) AS PesoLiquido, CAST(ISNULL(d.PesoDesconto, 0) AS DECIMAL(29,10)) AS PesoDosDescontos
FROM Romaneio r
LEFT JOIN Lavoura l ON l.Id = r.IdLavoura
LEFT JOIN ItemDeEstoque ie ON ie.Id = r.IdItemDeEstoque
LEFT JOIN Fazenda fz ON fz.Id = r.IdFazenda
LEFT JOIN LocalDeArmazenagem ld ON ld.Id = r.IdLocalDestino
OUTER APPLY (SELECT SUM(dr.PesoDesconto) AS PesoDesconto FROM DescontoEmRomaneio dr WHERE dr.IdRomaneio = r.Id AND dr.Tipo = 'DESTINO') AS [d]
GO
CREATE VIEW [view_VinculoDePesagem] AS
SELECT n.IdPesagem AS IdPesagem, N'NF DE ENTRADA' AS TipoDeDocumento, n.Id AS IdDocumento, CAST(n.NumeroNotaFiscal AS NVARCHAR(20)) AS NumeroDoDocumento,
    n.DataDeEntrada AS DataDeReferencia, CAST(ISNULL(SUM(i.Quantidade), 0) AS DECIMAL(29,10)) AS PesoVinculado
FROM NotaFiscalDeFornecedor n
LEFT JOIN ItemDeNotaFiscalDeFornecedor i ON i.IdNota = n.Id
WHERE n.IdPesagem IS NOT NULL
GROUP BY n.IdPesagem, n.Id, n.NumeroNotaFiscal, n.DataDeEntrada
UNION ALL
SELECT n.IdPesagem, N'NF DE SAÍDA', n.Id, n.NumeroNotaFiscal, n.DataDeSaida, CAST(ISNULL(SUM(i.Quantidade), 0) AS DECIMAL(29,10))
FROM NotaFiscalDeSaida n
LEFT JOIN ItemDeNotaFiscalDeSaida i ON i.IdNota = n.Id
WHERE n.IdPesagem IS NOT NULL
GROUP BY n.IdPesagem, n.Id, n.NumeroNotaFiscal, n.DataDeSaida
GO
CREATE VIEW [view_documentoVinculadoAClassificacaoDeProduto] AS
SELECT DISTINCT i.IdClassificacaoDeProduto AS IdClassificacao, N'NF DE ENTRADA' AS Tipo, CAST(n.NumeroNotaFiscal AS NVARCHAR(20)) AS Numero
FROM ItemDeNotaFiscalDeFornecedor i
JOIN NotaFiscalDeFornecedor n ON n.Id = i.IdNota
WHERE i.IdClassificacaoDeProduto IS NOT NULL
UNION
SELECT c.Id, N'NF DE SAÍDA', n.NumeroNotaFiscal
FROM ClassificacaoDeProduto c
JOIN NotaFiscalDeSaida n ON n.IdPesagem = c.IdPesagem
WHERE c.IdPesagem IS NOT NULL
GO
-- Views of the crops (input applications and withdrawals, labour, operations, input demand, harvest, agricultural stock), over the tables the save jobs write.
-- The labour records of an order with their workers' count, hours, production and pay.
CREATE VIEW [view_apontamentoDeMaoDeObra] AS
SELECT a.Id, a.IdOrdemDeServico, a.DataDeReferencia, COUNT(DISTINCT i.IdFuncionario) AS NumeroDeFuncionarios,
    ISNULL(SUM(i.HorasTrabalhadas), 0) AS HorasTrabalhadas, a.Meta, a.RemuneracaoPorUnidade, a.RemuneracaoPorUnidadeAcimaDaMeta,
    ISNULL(SUM(i.Producao), 0) AS ProducaoTotal, ISNULL(SUM(i.Remuneracao), 0) AS RemuneracaoTotal
FROM ApontamentoDeMaoDeObra a
LEFT JOIN ItemDeApontamentoDeMaoDeObra i ON i.IdApontamento = a.Id
GROUP BY a.Id, a.IdOrdemDeServico, a.DataDeReferencia, a.Meta, a.RemuneracaoPorUnidade, a.RemuneracaoPorUnidadeAcimaDaMeta
GO
-- What the requisitions linked to an order took from stock (SAIDA) and gave back (ENTRADA) of each of the order's inputs; a
-- requisition shared by several orders is split among those that list the input, by their planned quantity (evenly when none).
CREATE VIEW [view_retiradaDeInsumo] AS
SELECT r.IdOrdemDeServico, r.IdItemDeEstoque,
    CAST(SUM(CASE WHEN m.Natureza = 'SAIDA' THEN m.Quantidade ELSE 0 END * r.Parte) AS DECIMAL(29,10)) AS QuantidadeRetirada,
    CAST(SUM(CASE WHEN m.Natureza = 'ENTRADA' THEN m.Quantidade ELSE 0 END * r.Parte) AS DECIMAL(29,10)) AS QuantidadeDevolvida,
    CAST(SUM(CASE WHEN m.Natureza = 'SAIDA' THEN m.Valor ELSE 0 END * r.Parte) AS DECIMAL(29,10)) AS ValorRetirado,
    CAST(SUM(CASE WHEN m.Natureza = 'ENTRADA' THEN m.Valor ELSE 0 END * r.Parte) AS DECIMAL(29,10)) AS ValorDevolvido
FROM (SELECT o.IdOrdemDeServico, o.IdRequisicaoDeMaterial, i.IdItemDeEstoque,
        CASE WHEN t.Total > 0 THEN i.QuantidadeTotal / t.Total ELSE 1.0 / t.Numero END AS Parte
    FROM OrdemDeServicoDeRequisicaoDeMaterial o
    JOIN InsumoDeOrdemDeServico i ON i.IdOrdemDeServico = o.IdOrdemDeServico
    CROSS APPLY (SELECT SUM(i2.QuantidadeTotal) AS Total, COUNT(*) AS Numero FROM OrdemDeServicoDeRequisicaoDeMaterial o2
        JOIN InsumoDeOrdemDeServico i2 ON i2.IdOrdemDeServico = o2.IdOrdemDeServico
        WHERE o2.IdRequisicaoDeMaterial = o.IdRequisicaoDeMaterial AND i2.IdItemDeEstoque = i.IdItemDeEstoque) t) r
JOIN MovimentoDeEstoque m ON m.Origem = 'RequisicaoDeMateriais' AND m.IdOrigem = r.IdRequisicaoDeMaterial AND m.IdItem = r.IdItemDeEstoque
GROUP BY r.IdOrdemDeServico, r.IdItemDeEstoque
GO
-- The inputs applied on each crop field: what was withdrawn for an order (net of returns) shared among its fields by area; what a
-- requisition withdrew of items none of its orders lists, shared among the fields of its orders by area; the application sheets'
-- lines, valued by their stock movements.
CREATE VIEW [view_aplicacaoDeInsumos] AS
SELECT N'Ordem de serviço' AS Origem, o.Id AS IdOrigem, lo.IdLavoura, l.IdUnidadeDeNegocio, o.DataExecucaoFinal AS Data,
    r.IdItemDeEstoque, lo.Area, CAST((r.QuantidadeRetirada - r.QuantidadeDevolvida) / a.Total AS DECIMAL(29,10)) AS Dose,
    CAST((r.QuantidadeRetirada - r.QuantidadeDevolvida) * lo.Area / a.Total AS DECIMAL(29,10)) AS Quantidade,
    CAST((r.ValorRetirado - r.ValorDevolvido) * lo.Area / a.Total AS DECIMAL(29,10)) AS Valor
FROM view_retiradaDeInsumo r
JOIN OrdemDeServico o ON o.Id = r.IdOrdemDeServico
JOIN LavouraDeOrdemDeServico lo ON lo.IdOrdemDeServico = o.Id
JOIN Lavoura l ON l.Id = lo.IdLavoura
CROSS APPLY (SELECT SUM(x.Area) AS Total FROM LavouraDeOrdemDeServico x WHERE x.IdOrdemDeServico = o.Id) a
WHERE a.Total > 0
UNION ALL
SELECT N'Requisição', m.IdOrigem, lo.IdLavoura, l.IdUnidadeDeNegocio, MAX(ISNULL(m.DataReferencia, m.DataEHora)), m.IdItem, lo.Area,
    CAST(SUM(CASE WHEN m.Natureza = 'SAIDA' THEN m.Quantidade ELSE -m.Quantidade END) / a.Total AS DECIMAL(29,10)),
    CAST(SUM(CASE WHEN m.Natureza = 'SAIDA' THEN m.Quantidade ELSE -m.Quantidade END) * lo.Area / a.Total AS DECIMAL(29,10)),
    CAST(SUM(CASE WHEN m.Natureza = 'SAIDA' THEN m.Valor ELSE -m.Valor END) * lo.Area / a.Total AS DECIMAL(29,10))
FROM MovimentoDeEstoque m
JOIN OrdemDeServicoDeRequisicaoDeMaterial o ON o.IdRequisicaoDeMaterial = m.IdOrigem
JOIN LavouraDeOrdemDeServico lo ON lo.IdOrdemDeServico = o.IdOrdemDeServico
JOIN Lavoura l ON l.Id = lo.IdLavoura
CROSS APPLY (SELECT SUM(x.Area) AS Total FROM OrdemDeServicoDeRequisicaoDeMaterial y
    JOIN LavouraDeOrdemDeServico x ON x.IdOrdemDeServico = y.IdOrdemDeServico WHERE y.IdRequisicaoDeMaterial = m.IdOrigem) a
WHERE m.Origem = 'RequisicaoDeMateriais' AND a.Total > 0 AND NOT EXISTS (SELECT 1 FROM OrdemDeServicoDeRequisicaoDeMaterial y
    JOIN InsumoDeOrdemDeServico i ON i.IdOrdemDeServico = y.IdOrdemDeServico WHERE y.IdRequisicaoDeMaterial = m.IdOrigem AND i.IdItemDeEstoque = m.IdItem)
GROUP BY m.IdOrigem, m.IdItem, lo.Id, lo.IdLavoura, l.IdUnidadeDeNegocio, lo.Area, a.Total
UNION ALL
SELECT N'Ficha de aplicação', f.Id, ap.IdLavoura, l.IdUnidadeDeNegocio, f.DataDaAplicacao, ap.IdItemDeEstoque, ap.Area, ap.Dose, ap.QuantidadeTotal,
    ISNULL((SELECT SUM(m.Valor) FROM MovimentoDeEstoque m WHERE m.Origem = 'AplicacaoDeInsumos' AND m.IdOrigem = ap.Id), 0)
FROM AplicacaoDeInsumo ap
JOIN FichaDeAplicacaoDeInsumos f ON f.Id = ap.IdFicha
JOIN Lavoura l ON l.Id = ap.IdLavoura
GO
-- Per crop field and input: what the latest budget version of its year and season plans, and what was applied on it.
CREATE VIEW [view_insumoUtilizadoPorLavoura] AS
SELECT x.IdLavoura, x.IdItemDeEstoque, l.IdAnoAgricola, l.Safra, l.IdFazenda, f.Nome AS NomeDaFazenda, t.Codigo AS CodigoDoTalhao,
    i.Nome AS NomeDoItemDeEstoque, l.Area,
    CAST(SUM(x.QuantidadePlanejada) AS DECIMAL(29,10)) AS QuantidadePlanejada, CAST(SUM(x.ValorPlanejado) AS DECIMAL(29,10)) AS ValorPlanejado,
    CAST(SUM(x.QuantidadeUtilizada) AS DECIMAL(29,10)) AS QuantidadeUtilizada, CAST(SUM(x.ValorUtilizado) AS DECIMAL(29,10)) AS ValorUtilizado
FROM (SELECT c.IdLavoura, c.IdItemDeEstoque, c.CoeficienteDeUso * p.Area AS QuantidadePlanejada, c.CustoVariavelTotal AS ValorPlanejado,
        0 AS QuantidadeUtilizada, 0 AS ValorUtilizado
    FROM CustoVariavelDeLavoura c
    JOIN Lavoura p ON p.Id = c.IdLavoura
    WHERE c.IdItemDeEstoque IS NOT NULL
        AND c.IdVersao = (SELECT MAX(v.Id) FROM VersaoDeOrcamentoAgricola v WHERE v.IdAnoAgricola = p.IdAnoAgricola AND v.Safra = p.Safra)
    UNION ALL
    SELECT a.IdLavoura, a.IdItemDeEstoque, 0, 0, a.Quantidade, a.Valor FROM view_aplicacaoDeInsumos a) x
JOIN Lavoura l ON l.Id = x.IdLavoura
JOIN ItemDeEstoque i ON i.Id = x.IdItemDeEstoque
LEFT JOIN Fazenda f ON f.Id = l.IdFazenda
LEFT JOIN Talhao t ON t.Id = l.IdTalhao
GROUP BY x.IdLavoura, x.IdItemDeEstoque, l.IdAnoAgricola, l.Safra, l.IdFazenda, f.Nome, t.Codigo, i.Nome, l.Area
GO
-- The input demand of each budget version: per crop field and input, the field's area, the quantity (use coefficient x area) and cost.
CREATE VIEW [view_demandaDeInsumo] AS
SELECT v.IdAnoAgricola, c.IdVersao AS IdVersaoDeOrcamento, f.IdEmpresa, l.IdFazenda, l.Safra, l.IdCultura, l.Area, c.IdItemDeEstoque,
    CAST(SUM(c.CoeficienteDeUso) * l.Area AS DECIMAL(29,10)) AS Quantidade, SUM(c.CustoVariavelTotal) AS CustoTotal
FROM CustoVariavelDeLavoura c
JOIN VersaoDeOrcamentoAgricola v ON v.Id = c.IdVersao
JOIN Lavoura l ON l.Id = c.IdLavoura
JOIN Fazenda f ON f.Id = l.IdFazenda
WHERE c.IdItemDeEstoque IS NOT NULL
GROUP BY v.IdAnoAgricola, c.IdVersao, f.IdEmpresa, l.Id, l.IdFazenda, l.Safra, l.IdCultura, l.Area, c.IdItemDeEstoque
GO
-- The crop fields with their crop, variety and plot (the lines of the variable costs sheet).
CREATE VIEW [BasePlanilhaDeCustosVariaveis] AS
SELECT l.Id AS IdLavoura, c.Nome AS NomeDaCultura, l.IdCultura, v.Nome AS NomeDaVariedade, t.Codigo AS CodigoDoTalhao,
    l.Area AS AreaDaLavoura, l.IdAnoAgricola, l.IdFazenda, l.Safra
FROM Lavoura l
LEFT JOIN Cultura c ON c.Id = l.IdCultura
LEFT JOIN Variedade v ON v.Id = l.IdVariedade
LEFT JOIN Talhao t ON t.Id = l.IdTalhao
GO
-- The production harvested on each crop field: the final net weight of its loads (romaneios).
CREATE VIEW [view_sumarioDeProducaoPorLavoura] AS
SELECT r.IdLavoura, SUM(r.PesoLiquidoFinalDestino) AS Producao
FROM Romaneio r
WHERE r.IdLavoura IS NOT NULL
GROUP BY r.IdLavoura
GO
-- The harvest still to come per year, season, crop, business unit and company: area x expected yield of the part not harvested yet.
CREATE VIEW [view_colheitaProjetada] AS
SELECT l.IdAnoAgricola, l.Safra, l.IdCultura, c.Nome AS NomeDaCultura, l.IdUnidadeDeNegocio, u.Nome AS NomeDaUnidadeDeNegocio,
    f.IdEmpresa, e.Nome AS NomeDaEmpresa, CAST(SUM(l.Area * l.Produtividade * (100 - l.PercentagemColhida) / 100) AS INT) AS Quantidade
FROM Lavoura l
JOIN Fazenda f ON f.Id = l.IdFazenda
LEFT JOIN Empresa e ON e.Id = f.IdEmpresa
LEFT JOIN Cultura c ON c.Id = l.IdCultura
LEFT JOIN UnidadeDeNegocio u ON u.Id = l.IdUnidadeDeNegocio
GROUP BY l.IdAnoAgricola, l.Safra, l.IdCultura, c.Nome, l.IdUnidadeDeNegocio, u.Nome, f.IdEmpresa, e.Nome
GO
-- The stock of the crops' products (items with a crop) per crop, business unit and company of the storage place.
CREATE VIEW [view_estoqueAgricola] AS
SELECT i.IdCultura, c.Nome AS NomeDaCultura, ISNULL(l.IdUnidadeDeNegocio, 0) AS IdUnidadeDeNegocio, u.Nome AS NomeDaUnidadeDeNegocio,
    l.IdEmpresa, e.Nome AS NomeDaEmpresa, CAST(SUM(CASE WHEN m.Natureza = 'ENTRADA' THEN m.Quantidade ELSE -m.Quantidade END) AS INT) AS Quantidade
FROM MovimentoDeEstoque m
JOIN ItemDeEstoque i ON i.Id = m.IdItem
JOIN LocalDeArmazenagem l ON l.Id = m.IdLocal
LEFT JOIN Cultura c ON c.Id = i.IdCultura
LEFT JOIN UnidadeDeNegocio u ON u.Id = l.IdUnidadeDeNegocio
LEFT JOIN Empresa e ON e.Id = l.IdEmpresa
WHERE i.IdCultura IS NOT NULL
GROUP BY i.IdCultura, c.Nome, l.IdUnidadeDeNegocio, u.Nome, l.IdEmpresa, e.Nome
HAVING SUM(CASE WHEN m.Natureza = 'ENTRADA' THEN m.Quantidade ELSE -m.Quantidade END) <> 0
GO
-- The stock of the crops' products per storage place and item with its cost. No table of this database holds price scenarios:
-- the scenario is 0 and the prices, discounts and revenues are 0.
CREATE VIEW [view_projecaoDeValorDeEstoque] AS
SELECT 0 AS IdCenario, CAST(NULL AS NVARCHAR(MAX)) AS NomeDoCenario, m.IdLocal, l.Nome AS NomeDoLocal, l.IdEmpresa, l.IdUnidadeDeNegocio,
    m.IdItem, i.Nome AS NomeDoItem,
    CAST(SUM(CASE WHEN m.Natureza = 'ENTRADA' THEN m.Quantidade ELSE -m.Quantidade END) AS DECIMAL(29,10)) AS QuantidadeAtual,
    CAST(SUM(CASE WHEN m.Natureza = 'ENTRADA' THEN m.Valor ELSE -m.Valor END) AS DECIMAL(29,10)) AS Custo,
    CAST(0 AS DECIMAL(29,10)) AS PrecoBruto, CAST(0 AS DECIMAL(29,10)) AS PercentagemDeDesconto, CAST(0 AS DECIMAL(29,10)) AS DescontoPorSaca,
    CAST(0 AS DECIMAL(29,10)) AS ReceitaBruta, CAST(0 AS DECIMAL(29,10)) AS DescontosDaReceitaBruta
FROM MovimentoDeEstoque m
JOIN ItemDeEstoque i ON i.Id = m.IdItem
JOIN LocalDeArmazenagem l ON l.Id = m.IdLocal
WHERE i.IdCultura IS NOT NULL
GROUP BY m.IdLocal, l.Nome, l.IdEmpresa, l.IdUnidadeDeNegocio, m.IdItem, i.Nome
HAVING SUM(CASE WHEN m.Natureza = 'ENTRADA' THEN m.Quantidade ELSE -m.Quantidade END) <> 0
GO
-- The specialities named on the requisitions' and the supplier invoices' items.
CREATE VIEW [view_especialidade] AS
SELECT Especialidade FROM ItemDeRequisicaoDeMaterial WHERE Especialidade <> ''
UNION
SELECT Especialidade FROM ItemDeNotaFiscalDeFornecedor WHERE Especialidade <> ''
GO
-- Per year, season, crop, farm and operation: the area planted, the area ordered (orders not cancelled), realized and the hours worked.
CREATE VIEW [view_operacaoAgricola] AS
SELECT o.IdAnoAgricola, o.Safra, o.IdCultura, o.IdFazenda, o.IdOperacaoAgricola, a.AnoFormatado AS NomeDoAnoAgricola, c.Nome AS NomeDaCultura,
    f.Nome AS NomeDaFazenda, op.Nome AS NomeDaOperacao,
    ISNULL((SELECT SUM(l.Area) FROM Lavoura l WHERE l.IdAnoAgricola = o.IdAnoAgricola AND l.Safra = o.Safra AND l.IdCultura = o.IdCultura
        AND l.IdFazenda = o.IdFazenda), 0) AS AreaDePlantio,
    SUM(o.AreaTotal) AS AreaOrdenada, ISNULL(SUM(x.AreaRealizada), 0) AS AreaRealizada, ISNULL(SUM(x.HorasTrabalhadas), 0) AS HorasTrabalhadas
FROM OrdemDeServico o
JOIN Fazenda f ON f.Id = o.IdFazenda
LEFT JOIN AnoAgricola a ON a.Id = o.IdAnoAgricola
LEFT JOIN Cultura c ON c.Id = o.IdCultura
LEFT JOIN OperacaoAgricola op ON op.Id = o.IdOperacaoAgricola
OUTER APPLY (SELECT SUM(ap.AreaRealizada) AS AreaRealizada, SUM(ap.HorasTrabalhadas) AS HorasTrabalhadas
    FROM ApontamentoDeOrdemDeServico ap WHERE ap.IdOrdemDeServico = o.Id) AS [x]
WHERE ISNULL(o.Situacao, '') <> 'Cancelada'
GROUP BY o.IdAnoAgricola, o.Safra, o.IdCultura, o.IdFazenda, o.IdOperacaoAgricola, a.AnoFormatado, c.Nome, f.Nome, op.Nome
GO
-- Every record (apontamento) of each order, with its operator, machine, implements and crop field; an order without records once.
CREATE VIEW [view_operacaoPorLavoura] AS
SELECT f.IdEmpresa, o.IdAnoAgricola, o.Safra, o.IdCultura, o.IdFazenda, o.Id AS IdOrdem, o.[TimeStamp] AS TimeStampDaOrdem, o.Situacao,
    ap.DataEHoraTermino AS DataDaRealizacao, o.IdOperacaoAgricola, a.AnoFormatado AS NomeDoAnoAgricola, c.Nome AS NomeDaCultura,
    f.Nome AS NomeDaFazenda, op.Nome AS NomeDaOperacao, s.IdFornecedor, fo.Nome AS NomeDoFornecedor, ap.IdOperador, ap.IdMaquina,
    ap.IdImplemento1, ap.IdImplemento2, od.Nome AS NomeDoOperador, m.CodigoDeFrota AS CodigoDeFrotaDaMaquina, m.Descricao AS DescricaoDaMaquina,
    i1.Descricao AS DescricaoDoImplemento1, i2.Descricao AS DescricaoDoImplemento2, ISNULL(ap.AreaRealizada, 0) AS AreaRealizada,
    ISNULL(ap.HorasTrabalhadas, 0) AS HorasTrabalhadas, ap.HorimetroInicial, ap.HorimetroFinal, l.IdTalhao, ap.IdLavoura,
    l.Area AS AreaDePlantio, t.Codigo AS CodigoDoTalhao, l.IdVariedade, v.Nome AS NomeDaVariedade
FROM OrdemDeServico o
JOIN Fazenda f ON f.Id = o.IdFazenda
LEFT JOIN AnoAgricola a ON a.Id = o.IdAnoAgricola
LEFT JOIN Cultura c ON c.Id = o.IdCultura
LEFT JOIN OperacaoAgricola op ON op.Id = o.IdOperacaoAgricola
LEFT JOIN AutorizacaoDePagamentoDeServicos s ON s.Id = o.IdAutorizacaoDePagamento
LEFT JOIN ClienteFornecedor fo ON fo.Id = s.IdFornecedor
LEFT JOIN ApontamentoDeOrdemDeServico ap ON ap.IdOrdemDeServico = o.Id
LEFT JOIN Operador od ON od.Id = ap.IdOperador
LEFT JOIN ItemDeImobilizado m ON m.Id = ap.IdMaquina
LEFT JOIN ItemDeImobilizado i1 ON i1.Id = ap.IdImplemento1
LEFT JOIN ItemDeImobilizado i2 ON i2.Id = ap.IdImplemento2
LEFT JOIN Lavoura l ON l.Id = ap.IdLavoura
LEFT JOIN Talhao t ON t.Id = l.IdTalhao
LEFT JOIN Variedade v ON v.Id = l.IdVariedade
GO
-- Views of the fleet service orders and their integration (DORNEVO), hour-meter/odometer readings, fixed-asset maintenance and drivers, over the tables the save jobs write.
-- Each reading of the fleet system with the number of exceptions it raised.
CREATE VIEW [view_LeituraDORNEVO] AS
SELECT l.Id, l.DataEHora, l.IdCliente, l.NumeroDeOrdensDeServico, l.NumeroDeOrcamentos, l.NumeroDeTaxasDeManutencao,
    (SELECT COUNT(*) FROM ExcecaoDORNEVO e WHERE e.IdLeitura = l.Id) AS NumeroDeExcecoes
FROM LeituraDORNEVO l
GO
-- The fleet service orders, one row each: the supplier of its first budget, the entry type of its client's integration origin and
-- the client's billing requirements. No table holds the purchase order made from an order, nor its invoices or their attachments.
CREATE VIEW [view_ordemDeServicoFrotas] AS
SELECT o.Id AS IdOrdemDeServico, o.Uid AS UIdOrdemDeServico, o.NumeroDaOS, o.Medicao, o.NumeroDoOrcamento, o.DataDeFaturamento AS DataDaEntrada,
    o.IdCliente, g.IdTipoDeEntrada, b.IdFornecedor, o.SituacaoOS, o.PlacaOuIdentificacao, 0 AS IdOrdemDeCompra,
    CAST(NULL AS INT) AS IdItemDeOrdemDeCompraPecas, CAST(NULL AS INT) AS IdItemDeOrdemDeCompraServicos,
    o.ValorDasPecas AS ValorBrutoOSPecas, o.ValorDosServicos AS ValorBrutoOSServicos, o.ValorTotal AS ValorBrutoOS,
    o.ValorDescontoContratualPecas AS ValorBrutoOSPrejuizoPecas, o.ValorDescontoContratualServicos AS ValorBrutoOSPrejuizoServicos,
    o.ValorDasPecas - o.ValorDescontoContratualPecas AS ValorLiquidoOSPecas, o.ValorDosServicos - o.ValorDescontoContratualServicos AS ValorLiquidoOSServicos,
    CAST(NULL AS DECIMAL(29,10)) AS ValorDescontoPrejuizoPecas, CAST(NULL AS DECIMAL(29,10)) AS ValorDescontoPrejuizoServicos,
    CAST(NULL AS DECIMAL(29,10)) AS ValorBrutoNotasPecas, CAST(NULL AS DECIMAL(29,10)) AS ValorBrutoNotasServicos,
    CAST(NULL AS DECIMAL(29,10)) AS ValorLiquidoNotasPecas, CAST(NULL AS DECIMAL(29,10)) AS ValorLiquidoNotasServicos,
    CAST(NULL AS DECIMAL(29,10)) AS ValorIntegrado, r.NotaFiscalEmPdf AS ExigePdf, r.NotaFiscalEmXml AS ExigeXml,
    r.RequisicaoDeServicoExterno AS ExigeRse, r.AutorizacaoDeServico AS ExigeAutorizacaoDeServico,
    CAST(NULL AS DATETIME) AS DataEHoraDaNotificacao, CAST(NULL AS DATETIME) AS DataEHoraDaAnexacao,
    o.NomeOrgao AS NomeDoOrgaoDoEmpenho, o.NomeDepartamento AS NomeDoDepartamento
FROM OrdemDeServicoDORNEVO o
OUTER APPLY (SELECT TOP 1 x.IdFornecedor FROM OrcamentoDORNEVO x WHERE x.IdOrdem = o.Id ORDER BY x.Sequencia, x.Id) AS [b]
OUTER APPLY (SELECT TOP 1 x.IdTipoDeEntrada FROM OrigemDeIntegracao x WHERE x.IdCliente = o.IdCliente ORDER BY x.Id) AS [g]
OUTER APPLY (SELECT TOP 1 x.NotaFiscalEmPdf, x.NotaFiscalEmXml, x.RequisicaoDeServicoExterno, x.AutorizacaoDeServico
             FROM RequisitosParaFaturamento x WHERE x.IdCliente = o.IdCliente ORDER BY x.Id) AS [r]
GO
-- What keeps a fleet service order waiting: each of its budgets whose supplier (by CNPJ) is not registered.
CREATE VIEW [view_pendenciaDeOrdemDeServicoDORNEVO] AS
SELECT b.IdOrdem, N'Orçamento ' + CAST(b.NumeroDoOrcamento AS NVARCHAR(20)) + N': fornecedor ' + ISNULL(b.CnpjDoFornecedor, N'') + N' não cadastrado' AS Descricao
FROM OrcamentoDORNEVO b
WHERE NOT EXISTS (SELECT 1 FROM ClienteFornecedor f WHERE f.Id = b.IdFornecedor)
GO
CREATE VIEW [view_contagemDePendenciasDeOrdemDeServicoDORNEVO] AS
SELECT o.Id AS IdOrdem, (SELECT COUNT(*) FROM view_pendenciaDeOrdemDeServicoDORNEVO p WHERE p.IdOrdem = o.Id) AS NumeroDePendencias
FROM OrdemDeServicoDORNEVO o
GO
-- Each fleet service order with what its client's billables (origin "Ordem de serviço", the order's number) hold, by situation, and
-- what was received on the sales invoices that billed them; its contractual discount is unconditional. No table ties the order to the
-- supplier's bills: those columns are null.
CREATE VIEW [view_balancoDeOrdemDeServicoFrotas] AS
SELECT o.IdCliente, c.NomeFantasia AS NomeFantasiaDoCliente, o.NomeDepartamento, o.NumeroDaOS, o.Medicao, o.NumeroDoOrcamento,
    o.DataDeFaturamento AS DataDeEntrada, ISNULL(b.IdFornecedor, 0) AS IdFornecedor, fo.Nome AS NomeDoFornecedor,
    o.ValorDasPecas, o.ValorDosServicos, o.ValorTotal, CAST(NULL AS DECIMAL(29,10)) AS ValorContasAPagar,
    CAST(NULL AS DATETIME) AS DataEmissaoContaAPagar, CAST(NULL AS DATETIME) AS VencimentoContaAPagar, CAST(NULL AS DECIMAL(29,10)) AS ValorPrincipal,
    CAST(NULL AS DECIMAL(29,10)) AS ValorPago, CAST(NULL AS DATETIME) AS DataPagamento, rec.ValorRecebido, rec.DataRecebimento,
    nf.NumeroDaNota, nf.DataDeEmissao, fat.DataDeVencimento, fat.ValorRecebidoPorAdiantamento, fat.ValorFaturado,
    fat.ValorFaturamentoAutorizado, fat.ValorAguardandoAutorizacao, fat.ValorAguardandoEncaminhamento, fat.ValorCancelado, fat.ValorAjuste,
    CAST(NULL AS DECIMAL(29,10)) AS ValorImpostosRetidos, CAST(NULL AS DECIMAL(29,10)) AS ValorDescontoCondicionado,
    o.ValorDescontoContratualPecas + o.ValorDescontoContratualServicos AS ValorDescontoIncondicionado
FROM OrdemDeServicoDORNEVO o
LEFT JOIN ClienteFornecedor c ON c.Id = o.IdCliente
OUTER APPLY (SELECT TOP 1 x.IdFornecedor FROM OrcamentoDORNEVO x WHERE x.IdOrdem = o.Id ORDER BY x.Sequencia, x.Id) AS [b]
LEFT JOIN ClienteFornecedor fo ON fo.Id = b.IdFornecedor
OUTER APPLY (SELECT SUM(CASE WHEN f.Situacao = N'Faturado' THEN f.ValorTotal END) AS ValorFaturado,
                    SUM(CASE WHEN f.Situacao = N'Recebido por adiantamento' THEN f.ValorTotal END) AS ValorRecebidoPorAdiantamento,
                    SUM(CASE WHEN f.Situacao = N'Faturamento autorizado' THEN f.ValorTotal END) AS ValorFaturamentoAutorizado,
                    SUM(CASE WHEN f.Situacao = N'Aguardando autorização' THEN f.ValorTotal END) AS ValorAguardandoAutorizacao,
                    SUM(CASE WHEN f.Situacao = N'Aguardando encaminhamento' THEN f.ValorTotal END) AS ValorAguardandoEncaminhamento,
                    SUM(CASE WHEN f.Situacao = N'Cancelado' THEN f.ValorTotal END) AS ValorCancelado,
                    SUM(f.ValorAjuste) AS ValorAjuste, MAX(f.DataDeVencimento) AS DataDeVencimento
             FROM Faturavel f WHERE f.Origem = N'Ordem de serviço' AND f.IdCliente = o.IdCliente AND f.IdOrigem = o.NumeroDaOS) AS [fat]
OUTER APPLY (SELECT TOP 1 TRY_CONVERT(INT, n.NumeroNotaFiscal) AS NumeroDaNota, n.DataDeEmissao
             FROM Faturavel f JOIN ItemDeNotaFiscalDeSaida i ON i.Id = f.IdItemDeNotaFiscal JOIN NotaFiscalDeSaida n ON n.Id = i.IdNota
             WHERE f.Origem = N'Ordem de serviço' AND f.IdCliente = o.IdCliente AND f.IdOrigem = o.NumeroDaOS ORDER BY n.DataDeEmissao DESC, n.Id DESC) AS [nf]
OUTER APPLY (SELECT SUM(r.ValorPrincipal) AS ValorRecebido, MAX(r.DataRecebimento) AS DataRecebimento
             FROM ContaAReceber t JOIN RecebimentoDeTitulo r ON r.IdContaAReceber = t.Id
             WHERE t.IdNotaFiscal IN (SELECT i.IdNota FROM Faturavel f JOIN ItemDeNotaFiscalDeSaida i ON i.Id = f.IdItemDeNotaFiscal
                                      WHERE f.Origem = N'Ordem de serviço' AND f.IdCliente = o.IdCliente AND f.IdOrigem = o.NumeroDaOS)) AS [rec]
GO
-- Every hour-meter/odometer reading of a fixed asset: fuelings, maintenances, work-order records (final reading), material requisitions
-- and supplier invoice items charged to it, and the zeroings (value 0).
CREATE VIEW [view_leiturasDeHorimetroOdometro] AS
SELECT a.IdItemDeImobilizado, a.DataReferencia AS DataDeReferencia, N'Abastecimento' AS Origem, a.Id AS IdOrigem, e.Nome AS Detalhes,
    CAST(a.HorimetroOdometro AS DECIMAL(29,10)) AS Valor
FROM AbastecimentoDeCombustivel a LEFT JOIN ItemDeEstoque e ON e.Id = a.IdItemDeEstoque
WHERE a.IdItemDeImobilizado IS NOT NULL AND a.HorimetroOdometro > 0
UNION ALL
SELECT m.IdItemDeImobilizado, m.DataReferencia, N'Manutenção', m.Id, m.Tipo, CAST(m.HorimetroOdometro AS DECIMAL(29,10))
FROM ManutencaoAtivoFixo m
WHERE m.HorimetroOdometro IS NOT NULL
UNION ALL
SELECT p.IdMaquina, p.DataEHoraTermino, N'Apontamento de OS', p.Id, o.Numero, p.HorimetroFinal
FROM ApontamentoDeOrdemDeServico p LEFT JOIN OrdemDeServico o ON o.Id = p.IdOrdemDeServico
WHERE p.IdMaquina IS NOT NULL AND p.DataEHoraTermino IS NOT NULL AND p.HorimetroFinal IS NOT NULL
UNION ALL
SELECT i.IdItemDeImobilizado, r.DataDeEmissao, N'Requisição de material', r.Id, e.Nome, i.LeituraHorimetro
FROM ItemDeRequisicaoDeMaterial i JOIN RequisicaoDeMaterial r ON r.Id = i.IdRequisicaoDeMaterial LEFT JOIN ItemDeEstoque e ON e.Id = i.IdItemDeEstoque
WHERE i.IdItemDeImobilizado IS NOT NULL AND i.LeituraHorimetro > 0
UNION ALL
SELECT i.IdItemDeImobilizado, n.DataDeEntrada, N'Nota fiscal de fornecedor', n.Id, ISNULL(i.Especificacoes, e.Nome), i.LeituraHorimetro
FROM ItemDeNotaFiscalDeFornecedor i JOIN NotaFiscalDeFornecedor n ON n.Id = i.IdNota LEFT JOIN ItemDeEstoque e ON e.Id = i.IdItem
WHERE i.IdItemDeImobilizado IS NOT NULL AND i.LeituraHorimetro > 0
UNION ALL
SELECT z.IdItemDeImobilizado, z.DataDeReferencia, N'Zeramento', z.Id, CAST(NULL AS NVARCHAR(MAX)), CAST(0 AS DECIMAL(29,10))
FROM ZeramentoDeHorimetroOdometro z
GO
-- The last reading of each fixed asset (the greatest value on its latest date).
CREATE VIEW [view_ultimaLeituraDeHorimetroOdometro] AS
SELECT l.IdItemDeImobilizado, l.DataDeReferencia, MAX(l.Valor) AS Valor
FROM view_leiturasDeHorimetroOdometro l
WHERE l.DataDeReferencia = (SELECT MAX(x.DataDeReferencia) FROM view_leiturasDeHorimetroOdometro x WHERE x.IdItemDeImobilizado = l.IdItemDeImobilizado)
GROUP BY l.IdItemDeImobilizado, l.DataDeReferencia
GO
-- What the maintenance of each fixed asset cost: the items of its maintenances, and the supplier invoice items charged to it (but the
-- one it was bought with), in the agricultural year of the invoice's entry date.
CREATE VIEW [view_ManutencaoDeAtivoFixo] AS
SELECT m.IdItemDeImobilizado, b.IdCategoria, k.Nome AS Categoria, b.Descricao, b.CodigoDeFrota, b.AnoDeFabricacao, m.IdAnoAgricola,
    a.AnoFormatado, b.IdUnidadeDeNegocio, u.Nome AS UnidadeDeNegocio, b.IdFazenda, fz.Nome AS Fazenda, m.DataReferencia AS Data,
    N'Manutenção' AS Documento, m.Id AS NumeroDoDocumento, m.IdFornecedor, fo.Nome AS NomeDoFornecedor, m.Tipo AS TipoDeManutencao,
    CAST(NULL AS NVARCHAR(MAX)) AS Especialidade, CAST(m.HorimetroOdometro AS DECIMAL(29,10)) AS LeituraHorimetro, i.Descricao AS Especificacoes,
    i.Unidade AS AbreviaturaDaUnidadeDeMedida, i.Quantidade, i.Valor AS ValorLiquido
FROM ManutencaoAtivoFixo m
JOIN ItemDeImobilizado b ON b.Id = m.IdItemDeImobilizado
LEFT JOIN ItemDeManutencaoAtivoFixo i ON i.IdManutencao = m.Id
LEFT JOIN CategoriaDeImobilizado k ON k.Id = b.IdCategoria
LEFT JOIN AnoAgricola a ON a.Id = m.IdAnoAgricola
LEFT JOIN UnidadeDeNegocio u ON u.Id = b.IdUnidadeDeNegocio
LEFT JOIN Fazenda fz ON fz.Id = b.IdFazenda
LEFT JOIN ClienteFornecedor fo ON fo.Id = m.IdFornecedor
UNION ALL
SELECT i.IdItemDeImobilizado, b.IdCategoria, k.Nome, b.Descricao, b.CodigoDeFrota, b.AnoDeFabricacao, ISNULL(a.Id, 0), a.AnoFormatado,
    b.IdUnidadeDeNegocio, u.Nome, b.IdFazenda, fz.Nome, n.DataDeEntrada, N'Nota fiscal', n.NumeroNotaFiscal, n.IdFornecedor, fo.Nome,
    CAST(NULL AS NVARCHAR(MAX)), i.Especialidade, i.LeituraHorimetro, ISNULL(i.Especificacoes, e.Nome), un.Abreviatura, i.Quantidade, i.ValorLiquido
FROM ItemDeNotaFiscalDeFornecedor i
JOIN NotaFiscalDeFornecedor n ON n.Id = i.IdNota
JOIN ItemDeImobilizado b ON b.Id = i.IdItemDeImobilizado
LEFT JOIN CategoriaDeImobilizado k ON k.Id = b.IdCategoria
OUTER APPLY (SELECT TOP 1 x.Id, x.AnoFormatado FROM AnoAgricola x WHERE n.DataDeEntrada BETWEEN x.DataInicial AND x.DataFinal ORDER BY x.Id) AS [a]
LEFT JOIN UnidadeDeNegocio u ON u.Id = b.IdUnidadeDeNegocio
LEFT JOIN Fazenda fz ON fz.Id = b.IdFazenda
LEFT JOIN ClienteFornecedor fo ON fo.Id = n.IdFornecedor
LEFT JOIN ItemDeEstoque e ON e.Id = i.IdItem
LEFT JOIN UnidadeDeMedida un ON un.Id = i.IdUnidade
WHERE b.IdItemDeNotaFiscalDeFornecedor IS NULL OR b.IdItemDeNotaFiscalDeFornecedor <> i.Id
GO
-- The drivers named in the freight bills (CT-e), with the vehicle's plates and the bill's date.
CREATE VIEW [view_motorista] AS
SELECT UPPER(LTRIM(RTRIM(c.NomeDoMotorista))) AS Nome, c.PlacaDoVeiculo1 AS Placa1, c.PlacaDoVeiculo2 AS Placa2, c.DataDeEmissao AS DataDeReferencia
FROM ConhecimentoDeTransporte c
WHERE LTRIM(RTRIM(ISNULL(c.NomeDoMotorista, N''))) <> N''
GO
-- Views over payroll, animal-feed batches, orders and loadings, and herd movements, with the fixed kinds of herd movement they read.
CREATE VIEW [view_FolhaDePagamento] AS
SELECT f.[Id], f.[TimeStamp], f.[IdEmpresa], f.[IdCentroDeCusto], c.[IdUnidade] AS [IdUnidadeDeNegocio], f.[IdAnoAgricola], f.[Categoria],
       f.[DataDeReferencia], f.[DataDeLancamento], f.[Historico], e.[Nome] AS [NomeDaEmpresa], a.[AnoFormatado] AS [NomeDoAnoAgricola],
       c.[Nome] AS [NomeDoCentroDeCusto], f.[ContemProventos], f.[ValorTotalLiquido], f.[MatriculaCEI], f.[IdFuncionario], f.[IdImovelRural],
       fu.[Nome] AS [NomeDoFuncionario], CAST(i.[Nome] AS NVARCHAR(MAX)) AS [DescricaoDoImovel], f.[IsConferida],
       (SELECT SUM(p.[ValorPago]) FROM [PagamentoDeTitulo] p
        WHERE p.[IdContaAPagar] IN (SELECT k.[IdContaAPagar] FROM [CompromissoDeFolhaDePagamento] k WHERE k.[IdFolha] = f.[Id])) AS [ValorPago]
FROM [FolhaDePagamento] f
LEFT JOIN [Empresa] e ON e.[Id] = f.[IdEmpresa]
LEFT JOIN [CentroDeCusto] c ON c.[Id] = f.[IdCentroDeCusto]
LEFT JOIN [AnoAgricola] a ON a.[Id] = f.[IdAnoAgricola]
LEFT JOIN [ClienteFornecedor] fu ON fu.[Id] = f.[IdFuncionario]
LEFT JOIN [ImovelRural] i ON i.[Id] = f.[IdImovelRural]
GO
CREATE VIEW [View_ProventoEmFolhaDePagamento] AS
SELECT p.[Id], p.[TimeStamp], p.[IdFolha], p.[IdEvento], p.[Valor], e.[Codigo], e.[Nome], e.[Categoria],
       ISNULL(c.[Id], 0) AS [IdContaContabil], ISNULL(c.[CodigoReduzido], 0) AS [CodigoReduzidoDaContaContabil], c.[Nome] AS [NomeDaContaContabil]
FROM [ProventoEmFolhaDePagamento] p
JOIN [FolhaDePagamento] f ON f.[Id] = p.[IdFolha]
LEFT JOIN [EventoDeFolhaDePagamento] e ON e.[Id] = p.[IdEvento]
LEFT JOIN [ContaContabil] c ON c.[Id] = CASE f.[Categoria]
    WHEN 'DecimoTerceiro' THEN e.[IdContaDebitoDecimoTerceiro] WHEN 'ProLabore' THEN e.[IdContaDebitoProLabore]
    WHEN 'AdtoSalario' THEN e.[IdContaDebitoAdtoSalario] WHEN 'AdtoDecimoTerceiro' THEN e.[IdContaDebitoAdtoDecimoTerceiro]
    WHEN 'Ferias' THEN e.[IdContaDebitoFerias] WHEN 'Rescisao' THEN e.[IdContaDebitoRescisao]
    WHEN 'Autonomos' THEN e.[IdContaDebitoAutonomos] ELSE e.[IdContaDebitoSalarioMensal] END
GO
CREATE VIEW [View_DescontoEmFolhaDePagamento] AS
SELECT d.[Id], d.[TimeStamp], d.[IdFolha], d.[IdEvento], d.[Valor], e.[Codigo], e.[Nome], e.[Categoria],
       ISNULL(c.[Id], 0) AS [IdContaContabil], ISNULL(c.[CodigoReduzido], 0) AS [CodigoReduzidoDaContaContabil], c.[Nome] AS [NomeDaContaContabil]
FROM [DescontoEmFolhaDePagamento] d
JOIN [FolhaDePagamento] f ON f.[Id] = d.[IdFolha]
LEFT JOIN [EventoDeFolhaDePagamento] e ON e.[Id] = d.[IdEvento]
LEFT JOIN [ContaContabil] c ON c.[Id] = CASE f.[Categoria]
    WHEN 'DecimoTerceiro' THEN e.[IdContaCreditoDecimoTerceiro] WHEN 'ProLabore' THEN e.[IdContaCreditoProLabore]
    WHEN 'AdtoSalario' THEN e.[IdContaCreditoAdtoSalario] WHEN 'AdtoDecimoTerceiro' THEN e.[IdContaCreditoAdtoDecimoTerceiro]
    WHEN 'Ferias' THEN e.[IdContaCreditoFerias] WHEN 'Rescisao' THEN e.[IdContaCreditoRescisao]
    WHEN 'Autonomos' THEN e.[IdContaCreditoAutonomos] ELSE e.[IdContaCreditoSalarioMensal] END
GO
CREATE VIEW [View_TributoEmFolhaDePagamento] AS
SELECT t.[Id], t.[TimeStamp], t.[IdFolha], t.[IdEvento], t.[Valor], e.[Codigo], e.[Nome], e.[Categoria],
       ISNULL(cd.[Id], 0) AS [IdContaDebito], ISNULL(cd.[CodigoReduzido], 0) AS [CodigoReduzidoDaContaDebito], cd.[Nome] AS [NomeDaContaDebito],
       ISNULL(cc.[Id], 0) AS [IdContaCredito], ISNULL(cc.[CodigoReduzido], 0) AS [CodigoReduzidoDaContaCredito], cc.[Nome] AS [NomeDaContaCredito]
FROM [TributoEmFolhaDePagamento] t
LEFT JOIN [EventoDeFolhaDePagamento] e ON e.[Id] = t.[IdEvento]
LEFT JOIN [ContaContabil] cd ON cd.[Id] = e.[IdContaDebitoTributo]
LEFT JOIN [ContaContabil] cc ON cc.[Id] = e.[IdContaCreditoTributo]
GO
CREATE VIEW [view_ItemDeFolhaDePagamento] AS
SELECT i.[Id], i.[TimeStamp], i.[IdFolha], i.[IdContaContabil], i.[Natureza], i.[Valor],
       ISNULL(c.[CodigoReduzido], 0) AS [CodigoReduzido], c.[Nome] AS [NomeDaContaContabil]
FROM [ItemDeFolhaDePagamento] i
LEFT JOIN [ContaContabil] c ON c.[Id] = i.[IdContaContabil]
GO
CREATE VIEW [View_CompromissoDeFolhaDePagamento] AS
SELECT k.[Id], k.[TimeStamp], k.[IdFolha], k.[IdContaContabil], k.[IdFornecedor], k.[IdContaAPagar], k.[Vencimento], k.[Valor],
       ISNULL(c.[CodigoReduzido], 0) AS [CodigoReduzido], c.[Nome] AS [NomeDaContaContabil]
FROM [CompromissoDeFolhaDePagamento] k
LEFT JOIN [ContaContabil] c ON c.[Id] = k.[IdContaContabil]
GO
CREATE VIEW [view_ingredienteDeBatelada] AS
SELECT b.[DataDeProducao], b.[DataDeProducao] AS [DataAtualizacao], b.[NumeroDaBatelada], b.[IdItemDeEstoque] AS [IdProduto],
       pr.[Nome] AS [NomeDoProduto], ISNULL(pr.[IdUnidade], 0) AS [IdUnidadeDoProduto], up.[Abreviatura] AS [AbreviaturaDaUnidadeDoProduto],
       pe.[Id] AS [NumeroDoPedido], pe.[DataDoPedido] AS [DataDeEmissaoDoPedido], pe.[IdGranja], g.[Nome] AS [NomeDaGranja],
       ib.[IdProduto] AS [IdIngrediente], ig.[Nome] AS [NomeDoIngrediente], CAST(ig.[IdUnidade] AS NVARCHAR(20)) AS [IdUnidadeDoIngrediente],
       ui.[Abreviatura] AS [AbreviaturaDaUnidadeDoIngrediente], CAST(b.[QuantidadeProduzida] AS INT) AS [QuantidadeProduzida],
       CAST(d.[Quantidade] AS INT) AS [QuantidadeDestinada], CAST(ip.[Quantidade] AS INT) AS [QuantidadePedida],
       CAST(ISNULL(ib.[Quantidade] * d.[Quantidade] / NULLIF(b.[QuantidadeProduzida], 0), 0) AS DECIMAL(29,10)) AS [QuantidadeDeIngredienteUtilizada]
FROM [BateladaDeRacao] b
JOIN [DestinoDeBatelada] d ON d.[IdBatelada] = b.[Id]
JOIN [ItemDePedidoDeRacao] ip ON ip.[Id] = d.[IdItemDePedido]
JOIN [PedidoDeRacao] pe ON pe.[Id] = ip.[IdPedidoDeRacao]
JOIN [IngredienteDeBatelada] ib ON ib.[IdBatelada] = b.[Id]
LEFT JOIN [Granja] g ON g.[Id] = pe.[IdGranja]
LEFT JOIN [ItemDeEstoque] pr ON pr.[Id] = b.[IdItemDeEstoque]
LEFT JOIN [UnidadeDeMedida] up ON up.[Id] = pr.[IdUnidade]
LEFT JOIN [ItemDeEstoque] ig ON ig.[Id] = ib.[IdProduto]
LEFT JOIN [UnidadeDeMedida] ui ON ui.[Id] = ig.[IdUnidade]
GO
CREATE VIEW [view_ingredienteDePedido] AS
SELECT ip.[IdPedidoDeRacao] AS [IdPedido], fi.[IdProduto] AS [IdIngrediente], CAST(pe.[Id] AS NVARCHAR(20)) AS [NumeroDoPedido],
       pe.[DataDoPedido] AS [DataDeEmissaoDoPedido], ig.[Nome] AS [NomeDoIngrediente],
       CAST(ISNULL(SUM(ip.[Quantidade] * fi.[Quantidade] / NULLIF(t.[Total], 0)), 0) AS DECIMAL(29,10)) AS [Quantidade]
FROM [ItemDePedidoDeRacao] ip
JOIN [PedidoDeRacao] pe ON pe.[Id] = ip.[IdPedidoDeRacao]
CROSS APPLY (SELECT TOP 1 f.[Id] FROM [FormulaDeRacao] f
             WHERE f.[IdProduto] = ip.[IdItemDeEstoque] AND f.[DataDaAtivacao] <= pe.[DataDoPedido]
               AND (f.[DataDaInativacao] IS NULL OR f.[DataDaInativacao] > pe.[DataDoPedido]) ORDER BY f.[Id]) fv
CROSS APPLY (SELECT SUM(x.[Quantidade]) AS [Total] FROM [ItemDeFormulaDeRacao] x WHERE x.[IdFormulaDeRacao] = fv.[Id]) t
JOIN [ItemDeFormulaDeRacao] fi ON fi.[IdFormulaDeRacao] = fv.[Id]
LEFT JOIN [ItemDeEstoque] ig ON ig.[Id] = fi.[IdProduto]
WHERE pe.[DataDeCancelamento] IS NULL
GROUP BY ip.[IdPedidoDeRacao], fi.[IdProduto], pe.[Id], pe.[DataDoPedido], ig.[Nome]
GO
CREATE VIEW [view_itemDePedidoDeRacao] AS
SELECT ip.[IdPedidoDeRacao] AS [IdPedido], pe.[IdGranja], g.[Nome] AS [NomeDaGranja], ip.[Id] AS [IdItemDePedido],
       (SELECT COUNT(*) FROM [ItemDePedidoDeRacao] x WHERE x.[IdPedidoDeRacao] = ip.[IdPedidoDeRacao] AND x.[Id] <= ip.[Id]) AS [NumeroDoItem],
       ip.[IdItemDeEstoque], ie.[Nome] AS [NomeDoItemDeEstoque], ISNULL(ie.[IdGrupo], 0) AS [IdGrupoDeEstoque], ip.[Quantidade] AS [QuantidadePedida],
       ISNULL((SELECT SUM(d.[Quantidade]) FROM [DestinoDeBatelada] d WHERE d.[IdItemDePedido] = ip.[Id]), 0) AS [QuantidadeProgramada],
       ISNULL((SELECT SUM(d.[Quantidade]) FROM [DestinoDeBatelada] d JOIN [BateladaDeRacao] b ON b.[Id] = d.[IdBatelada]
               WHERE d.[IdItemDePedido] = ip.[Id] AND b.[QuantidadeProduzida] > 0), 0) AS [QuantidadeProduzida],
       ISNULL((SELECT SUM(c.[Quantidade]) FROM [ItemDeOrdemDeCarregamentoDeRacao] c WHERE c.[IdItemDePedido] = ip.[Id]), 0) AS [QuantidadeComOrdemDeCarregamento],
       ISNULL((SELECT SUM(c.[Quantidade]) FROM [ItemDeOrdemDeCarregamentoDeRacao] c JOIN [OrdemDeCarregamentoDeRacao] o ON o.[Id] = c.[IdOrdem]
               WHERE c.[IdItemDePedido] = ip.[Id] AND o.[DataDeEmbarque] IS NOT NULL), 0) AS [QuantidadeEmbarcada],
       ISNULL((SELECT SUM(c.[Quantidade]) FROM [ItemDeOrdemDeCarregamentoDeRacao] c JOIN [OrdemDeCarregamentoDeRacao] o ON o.[Id] = c.[IdOrdem]
               WHERE c.[IdItemDePedido] = ip.[Id] AND o.[DataDeEntrega] IS NOT NULL), 0) AS [QuantidadeEntregue]
FROM [ItemDePedidoDeRacao] ip
JOIN [PedidoDeRacao] pe ON pe.[Id] = ip.[IdPedidoDeRacao]
LEFT JOIN [Granja] g ON g.[Id] = pe.[IdGranja]
LEFT JOIN [ItemDeEstoque] ie ON ie.[Id] = ip.[IdItemDeEstoque]
GO
CREATE VIEW [view_ordemDeCarregamentoDeRacao] AS
SELECT c.[IdOrdem], ISNULL(SUM(c.[Quantidade]), 0) AS [Quantidade]
FROM [ItemDeOrdemDeCarregamentoDeRacao] c
GROUP BY c.[IdOrdem]
GO
SET IDENTITY_INSERT [TipoDeMovimentoDeRebanho] ON
INSERT INTO [TipoDeMovimentoDeRebanho] ([Id], [Nome], [Natureza]) VALUES
    (1, N'Nascimento', N'Entrada'), (2, N'Compra', N'Entrada'), (3, CONCAT(N'Transfer', NCHAR(234), N'ncia de entrada'), N'Entrada'),
    (4, N'Outras entradas', N'Entrada'), (5, N'Venda', CONCAT(N'Sa', NCHAR(237), N'da')), (6, N'Morte', CONCAT(N'Sa', NCHAR(237), N'da')),
    (7, CONCAT(N'Transfer', NCHAR(234), N'ncia de sa', NCHAR(237), N'da'), CONCAT(N'Sa', NCHAR(237), N'da')),
    (8, CONCAT(N'Outras sa', NCHAR(237), N'das'), CONCAT(N'Sa', NCHAR(237), N'da')), (9, N'Pesagem', N'Pesagem')
SET IDENTITY_INSERT [TipoDeMovimentoDeRebanho] OFF
GO
CREATE VIEW [view_movimentoDeAnimal] AS
SELECT ma.[Id] AS [IdMovimentoDeAnimal], m.[Id] AS [IdMovimentoDeRebanho],
       (SELECT MIN(x.[Id]) FROM [TransferenciaDeAnimais] x WHERE x.[IdMovimentoDeOrigem] = m.[Id] OR x.[IdMovimentoDeDestino] = m.[Id]) AS [IdTransferencia],
       m.[IdPesagemVacinacao], m.[Data], m.[IdLocal], l.[Nome] AS [NomeDoLocal], ISNULL(l.[IdEmpresa], 0) AS [IdEmpresa], m.[IdTipoDeMovimento],
       t.[Natureza], m.[NumeroDaGTA], m.[IdEmpresaGTA], eg.[Nome] AS [NomeDaEmpresaGTA], m.[NumeroDocumento], t.[Nome] AS [Historico],
       CASE WHEN t.[Natureza] = 'Entrada' THEN 1 ELSE 0 END AS [NumeroDeAnimaisEntrada],
       CASE WHEN t.[Natureza] LIKE 'Sa%' THEN 1 ELSE 0 END AS [NumeroDeAnimaisSaida],
       CASE WHEN t.[Natureza] = 'Entrada' THEN ma.[Peso] ELSE 0 END AS [PesoEntrada],
       CASE WHEN t.[Natureza] LIKE 'Sa%' THEN ma.[Peso] ELSE 0 END AS [PesoSaida],
       CASE WHEN t.[Natureza] = 'Entrada' THEN ma.[Valor] ELSE 0 END AS [ValorEntrada],
       CASE WHEN t.[Natureza] LIKE 'Sa%' THEN ma.[Valor] ELSE 0 END AS [ValorSaida]
FROM [MovimentoDeAnimal] ma
JOIN [MovimentoDeRebanho] m ON m.[Id] = ma.[IdMovimento]
LEFT JOIN [TipoDeMovimentoDeRebanho] t ON t.[Id] = m.[IdTipoDeMovimento]
LEFT JOIN [LocalDePecuaria] l ON l.[Id] = m.[IdLocal]
LEFT JOIN [Empresa] eg ON eg.[Id] = m.[IdEmpresaGTA]
GO
CREATE VIEW [view_movimentoConsolidadoDeAnimal] AS
SELECT m.[IdLocal], ma.[IdAnimal],
       ISNULL((SELECT MIN(cc.[Id]) FROM [CentroDeCusto] cc WHERE cc.[Origem] LIKE 'Local de pecu_ria' AND cc.[IdOrigem] = m.[IdLocal]), 0) AS [IdCentroDeCusto],
       l.[Nome] AS [NomeDoLocal], ISNULL(l.[IdEmpresa], 0) AS [IdEmpresa], e.[Nome] AS [NomeDaEmpresa],
       a.[Codigo] AS [CodigoDoAnimal], a.[Codigo2] AS [Codigo2DoAnimal], a.[Codigo3] AS [Codigo3DoAnimal], a.[CodigoAntigo],
       a.[Categoria] AS [CategoriaDoAnimal], a.[IdRaca], r.[Nome] AS [NomeDaRaca], a.[Procedencia],
       m.[Data] AS [DataDaEntrada], ma.[Peso] AS [PesoDeEntrada], ma.[Valor] AS [ValorDeEntrada],
       s.[Data] AS [DataDaSaida], s.[Nome] AS [TipoDeSaida], s.[Peso] AS [PesoDeSaida], s.[Valor] AS [ValorDeSaida],
       p.[Data] AS [DataDaUltimaPesagem], p.[Peso] AS [UltimoPeso]
FROM [MovimentoDeAnimal] ma
JOIN [MovimentoDeRebanho] m ON m.[Id] = ma.[IdMovimento]
JOIN [TipoDeMovimentoDeRebanho] t ON t.[Id] = m.[IdTipoDeMovimento] AND t.[Natureza] = 'Entrada'
JOIN [Animal] a ON a.[Id] = ma.[IdAnimal]
LEFT JOIN [RacaAnimal] r ON r.[Id] = a.[IdRaca]
LEFT JOIN [LocalDePecuaria] l ON l.[Id] = m.[IdLocal]
LEFT JOIN [Empresa] e ON e.[Id] = l.[IdEmpresa]
OUTER APPLY (SELECT TOP 1 ms.[Data], ts.[Nome], xs.[Peso], xs.[Valor] FROM [MovimentoDeAnimal] xs
             JOIN [MovimentoDeRebanho] ms ON ms.[Id] = xs.[IdMovimento]
             JOIN [TipoDeMovimentoDeRebanho] ts ON ts.[Id] = ms.[IdTipoDeMovimento]
             WHERE xs.[IdAnimal] = ma.[IdAnimal] AND ts.[Natureza] LIKE 'Sa%' AND (ms.[Data] > m.[Data] OR (ms.[Data] = m.[Data] AND ms.[Id] > m.[Id]))
             ORDER BY ms.[Data], ms.[Id]) AS [s]
OUTER APPLY (SELECT TOP 1 mp.[Data], xp.[Peso] FROM [MovimentoDeAnimal] xp
             JOIN [MovimentoDeRebanho] mp ON mp.[Id] = xp.[IdMovimento]
             WHERE xp.[IdAnimal] = ma.[IdAnimal] AND (mp.[Data] > m.[Data] OR (mp.[Data] = m.[Data] AND mp.[Id] >= m.[Id]))
               AND (s.[Data] IS NULL OR mp.[Data] <= s.[Data])
             ORDER BY mp.[Data] DESC, mp.[Id]) AS [p]
GO
INSERT INTO [PARAMETRODESISTEMA] ([NOME], [VALOR]) VALUES ('CONTROLE_DE_VERSAO', NULL)
GO
INSERT INTO [Perfil] ([Nome]) VALUES ('Administrador')
GO
INSERT INTO [Usuario] ([Nome], [Senha], [Email], [Ativo], [IdPerfil]) VALUES ('admin', '21232f297a57a5a743894a0e4a801fc3', 'admin@localhost', 1, 1)
GO
INSERT INTO [VersaoDePermissaoPorFuncionalidade] ([DataEHora], [IdUsuario]) VALUES (GETDATE(), 1)
GO
