-- Views of sales, the billing queue, service contracts, grain sale contracts and weighings/tickets (issues 16 and 17), over the tables the save jobs write.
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
LEFT JOIN ClienteFornecedor p ON p.Id = r.IdProdutor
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
