-- Views of the fleet service orders and their integration (DORNEVO), hour-meter/odometer readings, fixed-asset maintenance and drivers (issues 16 and 17), over the tables the save jobs write.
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
