-- GerenteRural base schema: every table and view that the mappings name (views as tables holding their columns),
-- the schema version row, the initial user (admin, password admin) and the first (empty) version of the permissions by function. Batches are separated by GO lines.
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
INSERT INTO [PARAMETRODESISTEMA] ([NOME], [VALOR]) VALUES ('CONTROLE_DE_VERSAO', NULL)
GO
INSERT INTO [Perfil] ([Nome]) VALUES ('Administrador')
GO
INSERT INTO [Usuario] ([Nome], [Senha], [Email], [Ativo], [IdPerfil]) VALUES ('admin', '21232f297a57a5a743894a0e4a801fc3', 'admin@localhost', 1, 1)
GO
INSERT INTO [VersaoDePermissaoPorFuncionalidade] ([DataEHora], [IdUsuario]) VALUES (GETDATE(), 1)
GO
