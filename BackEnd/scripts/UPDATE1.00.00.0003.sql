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
