/*
 * Checks five readers over sales, orders and customer accounts against rows seeded through a Work
 * on the shared DatabaseFixture. Each test seeds rows that must appear and rows that a filter must
 * drop: another customer, another year, another account, dates outside the period, invoiced sales
 * and forecast entries. It then compares the reader's ordered output and derived values with
 * numbers traced from the seeds. Readers that need freshly loaded caches run inside SemCaches; the
 * two order readers are called directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Cache;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DTO;
using Domain.entity;
using Xunit;

namespace Tests.ReadersOZ
{
    /// <summary>Readers O to Z over sales and customer accounts: sales to invoice, sales by order, sales orders, customer advance
    /// balance and the customer/supplier ledger.</summary>
    [Collection("Database")]
    public class VendasEAdiantamentosTests
    {
        /// <summary>
        /// Shared fixture of the "Database" collection, handed to every Work these tests open.
        /// </summary>
        private readonly DatabaseFixture fixture;

        public VendasEAdiantamentosTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>Runs the reader with the caches of companies, accounts, parameters, customers/suppliers, bank accounts and stock items reloaded (they hold what was seeded) and drops them after the rollback's rows.</summary>
        internal static T SemCaches<T>(Work w, Func<T> leitura)
        {
            // The cache set is looked up by the name of the Work's database, so it is the one the
            // readers of this connection use.
            var caches = CacheProvider.RecuperaCache(w.Db.Connection.Database);
            // A single local routine nulls the same six cache properties, so the clearing before
            // the read and the clearing after it cannot differ.
            void limpa() { caches.Empresas = null; caches.ContasContabeis = null; caches.ParametrosDeSistema = null; caches.ClientesFornecedores = null; caches.ContasCorrentes = null; caches.ItensDeEstoque = null; }
            limpa();
            // The finally block clears the caches again after the result is produced, and also
            // when the reader throws.
            try { return leitura(); } finally { limpa(); }
        }

        [Fact]
        public void VendasAFaturarDoClienteNoAnoPorDataComValorCalculado()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "OZ Faturar" });
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = " Cliente OZ ", IsCliente = true, Ativo = true });
                var outro = w.Seed(new ClienteFornecedorEntity { Nome = "OZ Outro", IsCliente = true, Ativo = true });
                // Seeds one outgoing invoice with a single item for the given customer,
                // agricultural year and day of May 2024. It returns the invoice id, which the
                // reader reports as IdOrigem.
                int venda(ClienteFornecedorEntity c, int ano, int dia, decimal quantidade, decimal preco, decimal valor)
                {
                    var nota = w.Seed(new NotaFiscalDeSaidaEntity { IdEmpresa = empresa.Id, IdCliente = c.Id, IdAnoAgricola = ano, NumeroNotaFiscal = "OZ", DataDeEmissao = new DateTime(2024, 5, dia), DataDeSaida = new DateTime(2024, 5, dia) });
                    w.Seed(new ItemDeNotaFiscalDeSaidaEntity { IdNota = nota.Id, Quantidade = quantidade, ValorUnitario = preco, ValorTotal = valor });
                    return nota.Id;
                }
                // The stored total is 0 with 10 × 2.5. The expected ValorTotal of 25 shows that
                // the reader computes quantity × unit price when the stored total is zero.
                var terceira = venda(cliente, 987802, 20, 10m, 2.5m, 0m);
                // The stored total of 7 differs from 5 × 1 and is expected unchanged, so a
                // non-zero stored total is kept.
                var quarta = venda(cliente, 987802, 10, 5m, 1m, 7m);
                // This sale belongs to another customer, and the next one to another year; neither
                // may be listed.
                venda(outro, 987802, 11, 5m, 1m, 5m);
                venda(cliente, 987899, 12, 5m, 1m, 5m);
                var fatura = w.Seed(new FaturaEntity { IdEmpresa = empresa.Id, IdCliente = cliente.Id, DataDeEmissao = new DateTime(2024, 5, 30) });
                // The day-9 sale is tied to an invoice by an item of origin type "NF DE SAÍDA".
                // Sorted by date it would come first, so its absence shows that invoiced sales are
                // dropped.
                w.Seed(new ItemDeFaturaEntity { IdFatura = fatura.Id, TipoDeOrigem = "NF DE SAÍDA", IdOrigem = venda(cliente, 987802, 9, 5m, 1m, 5m) });

                var itens = SemCaches(w, () => new VendasAFaturarReader().Lista(987802, cliente.Id)).Itens;
                // Day 10 comes before day 20, the reverse of the seeding order, so results are
                // sorted by date.
                Assert.Equal(new[] { quarta, terceira }, itens.Select(i => i.IdOrigem));
                Assert.Equal(new[] { 7m, 25m }, itens.Select(i => i.ValorTotal));
                // The name was seeded with spaces on both sides; the reader returns it trimmed.
                Assert.Equal("Cliente OZ", itens[0].NomeDoCliente);
            }
        }

        [Fact]
        public void PedidosEVendasPorPedidoNoPeriodoComTotaisEPrecoMedio()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "OZ Pedidos" });
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "OZ Comprador", IsCliente = true, Ativo = true });
                var soja = w.Seed(new ItemDeEstoqueEntity { Nome = "OZ Soja", Ativo = true });
                var milho = w.Seed(new ItemDeEstoqueEntity { Nome = "OZ Milho", Ativo = true });
                // Seeds one March 2031 sales order with its items. PrecoUnitario is always 1 here,
                // so any price the readers report must be derived from value and quantity.
                void pedido(string numero, int dia, params (ItemDeEstoqueEntity item, decimal quantidade, decimal valor)[] itens)
                {
                    var p = w.Seed(new PedidoDeVendaEntity { IdEmpresa = empresa.Id, IdCliente = cliente.Id, DataDeEmissao = new DateTime(2031, 3, dia), NumeroDoPedido = numero });
                    foreach (var i in itens)
                        w.Seed(new ItemDePedidoDeVendaEntity { IdPedido = p.Id, IdItemDeEstoque = i.item.Id, Quantidade = i.quantidade, PrecoUnitario = 1m, Valor = i.valor });
                }
                pedido("PV-2", 9, (soja, 100m, 15000m), (milho, 50m, 3000m));
                pedido("PV-1", 4, (soja, 30m, 4000m));
                // Day 28 falls after the period ending on the 15th, so both readers leave PV-3
                // out.
                pedido("PV-3", 28, (soja, 1m, 1m));
                var periodo = new PeriodoDTO(new DateTime(2031, 3, 1), new DateTime(2031, 3, 15));
                var empresas = new List<int> { empresa.Id };

                // The flag accepts any customer while the customer list stays empty.
                var pedidos = new PedidosDeVendaReader().ListaPedidosDeVenda(new FiltroDePedidosDeVendaDTO { Periodo = periodo, IdsEmpresas = empresas, IsIncluirQualquerCliente = true, IdsClientes = new List<int>() }).Pedidos;
                // PV-1 (day 4) comes before PV-2 (day 9).
                Assert.Equal(new[] { "PV-1", "PV-2" }, pedidos.Select(p => p.NumeroDoPedido));
                // PV-2 sums both of its items: 100 + 50 = 150 units and 15000 + 3000 = 18000. The
                // average price is 18000 / 150 = 120.
                Assert.Equal((150m, 18000m, 120m), (pedidos[1].Quantidade, pedidos[1].Valor, pedidos[1].PrecoMedio));

                // Only soja items count here, so the 50 units of milho in PV-2 are excluded.
                var vendas = new VendasPorPedidoReader().ListaVendasPorPedido(new FiltroDeVendasPorPedidoDTO { Periodo = periodo, IdsEmpresas = empresas, IdsClientes = new List<int> { cliente.Id }, IdsItensDeEstoque = new List<int> { soja.Id } });
                Assert.Equal(new[] { "PV-1", "PV-2" }, vendas.Pedidos.Select(p => p.NumeroDoPedido));
                // The totals are 30 + 100 = 130 and 4000 + 15000 = 19000. PV-2's unit price, 15000
                // / 100 = 150, comes from value over quantity, not from the seeded 1.
                Assert.Equal((130m, 19000m, 150m), (vendas.QuantidadeTotal, vendas.ValorTotal, vendas.Pedidos[1].PrecoUnitario));
            }
        }

        [Fact]
        public void SaldoDeAdiantamentoDoClienteAteADataNaContaParametrizada()
        {
            using (var w = new Work(fixture))
            {
                var conta = w.Seed(new ContaContabilEntity { CodigoReduzido = 987821, Classificacao = "OZ.ADT", SequenciaClassificacao = "OZ.ADT", Nome = "OZ Adiantamentos", Grau = 1, Natureza = "C", Ativa = true });
                // The parameter names the account by its reduced code, which matches the
                // CodigoReduzido seeded above.
                w.Parametro("CONTA_CONTABIL_ADIANTAMENTOS_DE_CLIENTES_PGTO_DESPESAS", "987821");
                var lancamento = w.Seed(new LancamentoContabilEntity { IdEmpresa = 1, DataReferencia = new DateTime(2024, 6, 1), DataEHoraAtualizacao = new DateTime(2024, 6, 1) });
                // Every partida belongs to customer 987822 in company 1 under one lancamento; only
                // the account, day, nature and value vary.
                void partida(int idConta, int dia, string natureza, decimal valor) => w.Seed(new PartidaContabil { IdLancamento = lancamento.Id, IdEmpresa = 1, IdClienteFornecedor = 987822, IdContaContabil = idConta, DataReferencia = new DateTime(2024, 6, dia), Natureza = natureza, Valor = valor });
                partida(conta.Id, 1, "CREDITO", 100m);
                partida(conta.Id, 5, "DEBITO", 30m);
                // Day 25 is after the 10 June cut-off, so it must not count.
                partida(conta.Id, 25, "CREDITO", 1000m);
                // Same customer on another account, left out because only the parameterised
                // account is read.
                partida(987823, 2, "CREDITO", 500m);

                // A credit of 100 minus a debit of 30 gives 70, so credits raise the advance
                // balance and debits lower it.
                Assert.Equal(70m, SemCaches(w, () => new SaldoDeAdiantamentoPorClienteReader().ConsultaSaldo(1, 987822, new DateTime(2024, 6, 10))));
            }
        }

        [Fact]
        public void RazaoDoClienteComSaldoInicialSaldosCorridosESinalInvertido()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "OZ Razão" });
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "OZ Cliente Razão", IsCliente = true, Ativo = true });
                // The Historico of this lancamento is what the ledger shows as Descricao.
                var lancamento = w.Seed(new LancamentoContabilEntity { IdEmpresa = empresa.Id, Origem = "OZ", DataReferencia = new DateTime(2024, 7, 1), DataEHoraAtualizacao = DateTime.Now, Valor = 1m, Historico = "Venda OZ" });
                void partida(int dia, string natureza, decimal valor, bool previsao = false) => w.Seed(new PartidaContabil { IdLancamento = lancamento.Id, IdEmpresa = empresa.Id, IdClienteFornecedor = cliente.Id, IdContaContabil = 1, DataReferencia = new DateTime(2024, 7, dia), Natureza = natureza, Valor = valor, IsPrevisao = previsao });
                // Day 1 is before the period starting 5 July, so it only feeds the opening
                // balance.
                partida(1, "DEBITO", 300m);
                partida(12, "CREDITO", 100m);
                partida(10, "DEBITO", 50m);
                // This forecast entry falls inside the period; IsPrevisao keeps it out of the
                // ledger.
                partida(11, "DEBITO", 999m, true);
                // Day 28 is after the period end of 20 July.
                partida(28, "DEBITO", 999m);

                var filtro = new FiltroDoRazaoDeClienteFornecedorDTO { IsCliente = true, IsFiltrarPeriodo = true, Periodo = new PeriodoDTO(new DateTime(2024, 7, 5), new DateTime(2024, 7, 20)), IdsClientesFornecedores = new List<int> { cliente.Id }, IdsEmpresas = new List<int>(), IdsContasContabeis = new List<int>() };
                var itens = SemCaches(w, () => new RazaoDeClienteFornecedorReader().Consulta(filtro)).Itens;
                // The opening balance is 300; the day-10 debit of 50 gives 350, then the day-12
                // credit of 100 gives 250. The credit was seeded first, so rows are ordered by
                // date, with debits adding and credits subtracting.
                Assert.Equal(new decimal?[] { 300m, 350m, 250m }, itens.Select(i => i.ValorSaldo));
                // The opening-balance row and the credit row carry a null debit, not 0.
                Assert.Equal(new decimal?[] { null, 50m, null }, itens.Select(i => i.ValorDebito));
                Assert.Equal("Venda OZ", itens[1].Descricao);
            }
        }
    }
}
