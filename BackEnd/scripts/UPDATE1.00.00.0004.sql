-- Views of payables, receivables, payments, advances and collection (issues 16 and 17), over the tables their save jobs write.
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
