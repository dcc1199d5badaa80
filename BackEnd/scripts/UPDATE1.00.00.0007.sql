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
