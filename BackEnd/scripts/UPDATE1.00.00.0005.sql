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
