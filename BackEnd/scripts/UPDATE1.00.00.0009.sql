-- Views over payroll, animal-feed batches, orders and loadings, and herd movements (issues 16 and 17), with the fixed kinds of herd movement they read.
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
