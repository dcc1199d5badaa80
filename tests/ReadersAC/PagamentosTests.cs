/*
 * Tests the payment readers. They cover one payment authorization with its items, the
 * year-month-day tree of authorizations, and the supplier reconciliation at a cut-off date. They
 * also cover the report of payables tied to receivables over a due-date window, and a supplier
 * advance with the classification of its accounting entry. Payables come from the Conta helper or,
 * in the report test, from a local function that also adds payments and billable rows. The
 * expected values are worked out from the seeded amounts, so changing an amount means changing the
 * matching assertion.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using Domain.entity;
using Xunit;

namespace Tests.ReadersAC
{
    /// <summary>Readers A to C of payments to suppliers: authorizations, their tree by date, and the supplier reconciliation.</summary>
    [Collection("Database")]
    public class PagamentosTests
    {
        private readonly DatabaseFixture fixture;

        public PagamentosTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Builds a payable for company 1 and crop year 1 with fixed emission, due and cash-flow
        /// dates. The document number is "NF" followed by the amount, e.g. "NF300", and Valor
        /// equals ValorPrincipal. The type defaults to "Titulo"; the reconciliation test also
        /// passes "Previsao".
        /// </summary>
        private static ContaAPagar Conta(Work w, int idFornecedor, decimal valor, string tipo = "Titulo") => w.Seed(new ContaAPagar
        {
            IdEmpresa = 1, IdFornecedor = idFornecedor, IdMoeda = 1, IdAnoAgricola = 1, Tipo = tipo, NumeroDocumento = "NF" + valor,
            DataEmissao = new DateTime(2024, 1, 10), DataVencimento = new DateTime(2024, 2, 10), DataFluxoDeCaixa = new DateTime(2024, 2, 10),
            Valor = valor, ValorPrincipal = valor
        });

        [Fact]
        public void AutorizacaoComItensEAContaMaisRecenteDoFavorecido()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Empresa", 1, "AnoAgricola", 1);
                var empresa = w.Seed(new EmpresaEntity { Nome = "Fazenda", Ativa = true });
                var cc = w.Seed(new ContaCorrenteEntity { IdEmpresa = empresa.Id, Nome = "BB 123", IdBanco = 1, Numero = "123", TipoDeConta = "Corrente", Situacao = "Ativa" });
                var zeca = w.Seed(new ClienteFornecedorEntity { Nome = "Zeca", IsFornecedor = true, Ativo = true });
                var ana = w.Seed(new ClienteFornecedorEntity { Nome = "Ana", IsFornecedor = true, Ativo = true });
                // The first supplier gets two bank accounts, and the reader is expected to return
                // the one seeded last ("nova"); the second supplier has none.
                w.Seed(new ContaCorrenteDeClienteFornecedorEntity { IdClienteFornecedor = zeca.Id, IdBanco = 1, Numero = "velha" });
                w.Seed(new ContaCorrenteDeClienteFornecedorEntity { IdClienteFornecedor = zeca.Id, IdBanco = 1, Numero = "nova" });
                var aut = w.Seed(new AutorizacaoDePagamentoEntity { IdContaCorrente = cc.Id, DataDeReferencia = new DateTime(2024, 2, 10), PagamentoAutorizado = true });
                w.Seed(new ItemDeAutorizacaoDePagamentoEntity { IdAutorizacao = aut.Id, IdContaAPagar = Conta(w, zeca.Id, 300).Id, ValorAutorizado = 300 });
                // Only 100 of this 120 payable is authorized, and the expected total 300 + 100 =
                // 400 shows the reader sums authorized values, not payable values.
                w.Seed(new ItemDeAutorizacaoDePagamentoEntity { IdAutorizacao = aut.Id, IdContaAPagar = Conta(w, ana.Id, 120).Id, ValorAutorizado = 100 });

                var dto = new AutorizacoesDePagamentoReader().Consulta(aut.Id);
                // The account description joins the company name and the account name with " - ".
                Assert.Equal("Fazenda - BB 123", dto.DescricaoDaContaCorrente);
                // Items come back sorted by supplier name, the reverse of seeding. Item 0 is the
                // supplier without a bank account and gets null; item 1 gets the newer account.
                Assert.Equal(new[] { "Ana", "Zeca" }, dto.Itens.Select(i => i.NomeDoFornecedor));
                Assert.Equal(400, dto.Itens.Sum(i => i.ValorAutorizado));
                Assert.Null(dto.Itens[0].ContaFavorecida);
                Assert.Equal("nova", dto.Itens[1].ContaFavorecida.Numero);
                // An id that doesn't exist gives null.
                Assert.Null(new AutorizacoesDePagamentoReader().Consulta(-1));
            }
        }

        [Fact]
        public void ArvoreDasAutorizacoesPorAnoMesEDia()
        {
            using (var w = new Work(fixture))
            {
                // Two authorizations share a day, so the tree must list each day once: months 3
                // and 4 under the year, days 5 and 9 under March.
                foreach (var d in new[] { new DateTime(1991, 3, 5), new DateTime(1991, 3, 5), new DateTime(1991, 3, 9), new DateTime(1991, 4, 1) })
                    w.Seed(new AutorizacaoDePagamentoEntity { IdContaCorrente = 1, DataDeReferencia = d });
                // Other authorizations may exist, so only the 1991 node is taken.
                var ano = new ArvoreDeAutorizacoesDePagamentoReader().Consulta().RootNode.Nodes.Single(n => n.Id == 1991);
                Assert.Equal(new[] { 3, 4 }, ano.Nodes.Select(m => m.Id));
                Assert.Equal(new[] { 5, 9 }, ano.Nodes[0].Nodes.Select(d => d.Id));
            }
        }

        [Fact]
        public void ConciliacaoDosFornecedoresComMovimento()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("AnoAgricola", 1, "Empresa", 1);
                // Ledger account with reduced code 900001, the IdContaContabil that every entry
                // below posts to.
                w.Seed(new ContaContabilEntity { CodigoReduzido = 900001, Classificacao = "9", SequenciaClassificacao = "9", Nome = "Fornecedores", Grau = 1, Natureza = "C", Ativa = true });
                var com = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Com movimento", IsFornecedor = true, Ativo = true });
                var sem = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Sem movimento", IsFornecedor = true, Ativo = true });
                var titulo = Conta(w, com.Id, 500);
                // A payable of type "Previsao" is expected not to count, so ContasAPagar stays
                // 500.
                Conta(w, com.Id, 70, "Previsao");
                // The two payments fall on either side of the cut-off, and only the earlier one
                // counts: Pagamentos is 200 and the later 300 is ignored.
                w.Seed(new PagamentoDeTitulo { IdContaAPagar = titulo.Id, DataPagamento = new DateTime(2024, 2, 1), ValorPrincipal = 200, ValorPago = 200 });
                w.Seed(new PagamentoDeTitulo { IdContaAPagar = titulo.Id, DataPagamento = new DateTime(2024, 5, 1), ValorPrincipal = 300, ValorPago = 300 });
                var lancamento = w.Seed(new LancamentoContabilEntity { IdEmpresa = 1, IdAnoAgricola = 1, DataReferencia = new DateTime(2024, 1, 10), DataEHoraAtualizacao = new DateTime(2024, 1, 10) });
                Action<string, decimal, DateTime> partida = (natureza, valor, data) => w.Seed(new PartidaContabil
                {
                    IdClienteFornecedor = com.Id, IdContaContabil = 900001, IdEmpresa = 1, IdLancamento = lancamento.Id, Natureza = natureza, Valor = valor, DataReferencia = data
                });
                // The ledger side follows the same rule. The credit of 500 before the cut-off
                // gives Provisoes 500, and of the two debits only the 200 before it gives Baixas
                // 200.
                partida("CREDITO", 500, new DateTime(2024, 1, 10)); partida("DEBITO", 200, new DateTime(2024, 2, 1)); partida("DEBITO", 300, new DateTime(2024, 5, 1));

                DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);
                var lista = new ConciliacoesDeFornecedoresReader().ListaConciliacoes(new DateTime(2024, 3, 1));
                DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);
                // A supplier without payables or entries is expected to be absent from the list,
                // not listed with zeros.
                Assert.DoesNotContain(lista, c => c.IdFornecedor == sem.Id);
                var c1 = lista.Single(c => c.IdFornecedor == com.Id);
                Assert.Equal(500, c1.Provisoes);
                Assert.Equal(200, c1.Baixas);
                Assert.Equal(500, c1.ContasAPagar);
                Assert.Equal(200, c1.Pagamentos);
            }
        }

        [Fact]
        public void ContasAPagarVinculadasEmAbertoNoPeriodoDeVencimento()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "ZZ Vinculos", Ativa = true });
                var fornecedor = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Oficina", IsFornecedor = true, Ativo = true });
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Prefeitura", IsCliente = true, Ativo = true });
                var ano = w.Seed(new AnoAgricolaEntity { AnoInicial = 2023, AnoFinal = 2024, AnoFormatado = "ZZ 23/24", Ativo = true, DataInicial = new DateTime(2023, 7, 1), DataFinal = new DateTime(2024, 6, 30) });
                // Seeds a payable with the given due date and principal, plus an optional payment
                // of pago. It also seeds one billable row per (situation, value) pair, linked back
                // through Origem "Conta a pagar" and IdOrigem.
                ContaAPagar conta(string documento, DateTime vencimento, decimal principal, decimal pago, params (string Situacao, decimal Valor)[] faturaveis)
                {
                    var c = w.Seed(new ContaAPagar
                    {
                        IdEmpresa = empresa.Id, IdFornecedor = fornecedor.Id, IdMoeda = 1, IdAnoAgricola = ano.Id, Tipo = "Titulo", Origem = "Manual", NumeroDocumento = documento,
                        DataEmissao = new DateTime(2024, 1, 1), DataVencimento = vencimento, DataFluxoDeCaixa = vencimento, Valor = principal, ValorPrincipal = principal
                    });
                    if (pago > 0) w.Seed(new PagamentoDeTitulo { IdContaAPagar = c.Id, DataPagamento = new DateTime(2024, 1, 20), ValorPrincipal = pago, ValorPago = pago });
                    foreach (var f in faturaveis)
                        w.Seed(new FaturavelEntity { IdEmpresa = empresa.Id, IdCliente = cliente.Id, IdSacado = cliente.Id, Origem = "Conta a pagar", IdOrigem = c.Id, Descricao = documento, Situacao = f.Situacao, ValorTotal = f.Valor, DataDeVencimento = vencimento });
                    return c;
                }
                // The window is February. "aberta" is due inside it with 100 − 40 = 60 open, and
                // has billables of 60 "Faturado" and 40 "Aguardando autorização".
                conta("aberta", new DateTime(2024, 2, 10), 100, 40, ("Faturado", 60), ("Aguardando autorização", 40));
                // Fully paid, so it drops out although it is inside the window and linked.
                conta("paga", new DateTime(2024, 2, 15), 100, 100, ("Faturado", 100));
                // Due in April, outside the window.
                conta("fora", new DateTime(2024, 4, 1), 100, 0, ("Faturado", 100));
                // Open for its whole 50, linked through one billable awaiting forwarding.
                conta("outra", new DateTime(2024, 2, 20), 50, 0, ("Aguardando encaminhamento", 50));
                // No billable row, so nothing ties it to a receivable and it is left out.
                conta("sem vinculo", new DateTime(2024, 2, 20), 70, 0);
                var filtro = new DataTransfer.DTO.FiltroDeContasAPagarVinculadasAContasAReceberDTO
                {
                    IdsEmpresas = new System.Collections.Generic.List<int> { empresa.Id }, IdsClientes = new System.Collections.Generic.List<int> { cliente.Id },
                    PeriodoDeVencimento = new DataTransfer.DTO.PeriodoDTO(new DateTime(2024, 2, 1), new DateTime(2024, 2, 28))
                };
                var itens = new ContasAPagarVinculadasAContasAReceberReader().EmiteRelatorio(filtro).Itens;
                Assert.Equal(new[] { "aberta", "outra" }, itens.Select(i => i.NumeroDocumento).OrderBy(d => d));
                // Open balance over the two kept payables: 60 + 50 = 110.
                Assert.Equal(110, itens.Sum(i => i.ValorPrincipal - i.ValorPago));
                var aberta = itens.Single(i => i.NumeroDocumento == "aberta");
                // Billable values are split by situation for each payable: 60 "Faturado", 40
                // "Aguardando autorização", and none awaiting forwarding.
                Assert.Equal(("ZZ Prefeitura", "ZZ Oficina", 60m, 40m, 0m), (aberta.NomeDoCliente, aberta.NomeDoFornecedor, aberta.ValorFaturado, aberta.ValorAguardandoAutorizacao, aberta.ValorAguardandoEncaminhamento));
            }
        }

        [Fact]
        public void AdiantamentoAFornecedorComAClassificacaoDoLancamento()
        {
            using (var w = new Work(fixture))
            {
                var conta = w.Seed(new ContaDeAdiantamentoEntity { IdEmpresa = 900001, Nome = "Adto Zeca", IdContaContabil = 1, Ativa = true });
                // A "Baixa" is seeded with nature DEBITO, and any other type with CREDITO.
                Func<string, decimal, Adiantamento> adiantamento = (tipo, valor) => w.Seed(new Adiantamento
                {
                    IdContaDeAdiantamento = conta.Id, Data = new DateTime(2024, 3, 1), DataEHora = new DateTime(2024, 3, 1), Historico = tipo, Tipo = tipo,
                    Natureza = tipo == "Baixa" ? "DEBITO" : "CREDITO", Valor = valor, IdUsuario = 1
                });
                var sem = adiantamento("Adiantamento", 500); var baixa = adiantamento("Baixa", 200);
                // Only the baixa gets an accounting entry, with origin "Adiantamento" and its id,
                // debiting 900011 and crediting 900012 by 200.
                w.Lanca(new Domain.ContabilidadeGerencial.LancamentoContabilBO { IdEmpresa = 900001, IdAnoAgricola = 1, DataReferencia = new DateTime(2024, 3, 1), Origem = "Adiantamento", IdOrigem = baixa.Id },
                    Lancamentos.Debito(900011, 200), Lancamentos.Credito(900012, 200));

                // The advance without an entry still gets a classification, carrying company
                // 900001 from its advance account.
                var dto = new AdiantamentoAFornecedorReader().Consulta(sem.Id);
                Assert.Equal("Adto Zeca", dto.NomeDaContaDeAdiantamento);
                Assert.Equal(900001, dto.ClassificacaoContabil.IdEmpresa);
                // Single shows that only one item comes back for the baixa: the debit to 900011,
                // not the credit to 900012.
                var item = new AdiantamentoAFornecedorReader().Consulta(baixa.Id).ClassificacaoContabil.Itens.Single();
                Assert.Equal(900011, item.IdContaContabil);
                Assert.Equal(200, item.Valor);
            }
        }
    }
}
