/*
 * Exercises six readers over purchases, fuel, cash and sales by seeding small sets of rows and
 * checking the figures each reader derives from them. These are order totals and destinations, and
 * fuel consumption merged from internal fuelings, supplier invoices and service-order entries.
 * They also cover a reconciliation summary and balance projection for one account, invoiced sales
 * in a period, and open balances per supplier. Orders and notes are created through the Compras
 * helpers, and the rest is seeded directly. Dates relative to DateTime.Today put due, overdue and
 * recent-payment rows in the same buckets on any run day.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using Domain.entity;
using Xunit;

namespace Tests.ReadersOZ
{
    /// <summary>Readers O to Z over purchases, fuel, cash and sales: purchase orders, fuel consumption, reconciliation summary,
    /// balance projection, invoiced sales and balances by supplier.</summary>
    [Collection("Database")]
    public class ComprasFinanceiroEVendasTests
    {
        private readonly DatabaseFixture fixture;

        public ComprasFinanceiroEVendasTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void OrdensDeComprasComValorDestinosERequisicoes()
        {
            using (var w = new Work(fixture))
            {
                ItemDeImobilizadoEntity bem(string frota) => w.Seed(new ItemDeImobilizadoEntity { Codigo = frota, CodigoDeFrota = frota, DataDeAquisicao = new DateTime(2020, 1, 1) });
                var requisicao = w.Seed(new RequisicaoDeCompraEntity { Data = new DateTime(2024, 10, 1), Titulo = "OZ" }).Id;
                // When a destination asset is given, a requisition item pointing at that asset is
                // seeded under the shared requisition and linked to the order item; otherwise the
                // order item has no requisition link.
                void item(int ordem, decimal valor, ItemDeImobilizadoEntity destino) => Compras.ItemDeOrdem(w, ordem, 1, 1m, valor, itemDeRequisicao: destino == null ? (int?)null
                    : w.Seed(new ItemDeRequisicaoDeCompraEntity { IdRequisicaoDeCompra = requisicao, Quantidade = 1m, IdItemDeImobilizado = destino.Id }).Id);
                var primeira = Compras.Ordem(w, 1, 1, new DateTime(2024, 10, 2));
                var segunda = Compras.Ordem(w, 1, 1, new DateTime(2024, 10, 4));
                var t1 = bem("T1");
                // segunda gets 100 + 50 + 25 = 175, with two lines on T1 and one on C2. primeira
                // gets a single 10 with no destination, and a third order dated 30 Oct lies
                // outside the 1–10 Oct window.
                item(segunda, 100m, t1);
                item(segunda, 50m, t1);
                item(segunda, 25m, bem("C2"));
                item(primeira, 10m, null);
                item(Compras.Ordem(w, 1, 1, new DateTime(2024, 10, 30)), 999m, bem("X9"));

                var ordens = new OrdensDeComprasReader().ListaOrdens(new DateTime(2024, 10, 1), new DateTime(2024, 10, 10)).Ordens.Where(o => o.Id == primeira || o.Id == segunda).ToList();
                Assert.Equal(new[] { primeira, segunda }, ordens.Select(o => o.Id));
                Assert.Equal(175m, ordens[1].ValorLiquido);
                // The repeated T1 appears once, and destinations keep the order in which they were
                // first added.
                Assert.Equal("T1, C2", ordens[1].Destinacao);
                Assert.Equal(requisicao.ToString(), ordens[1].NumerosDasRequisicoesVinculadas);
                // An order with no linked requisition item gives an empty string, not null.
                Assert.Equal("", ordens[0].Destinacao);
            }
        }

        [Fact]
        public void ConsumoDeCombustivelDeAbastecimentosInternosExternosEDeOrdens()
        {
            using (var w = new Work(fixture))
            {
                w.Pais("Usuario", 0, "ItemDeEstoque", 0, "LocalDeArmazenagem", 0);
                var fazenda = w.Seed(new Fazenda { Nome = "OZ Fazenda", Ativa = 1 });
                var ordem = w.Seed(new OrdemDeServicoEntity { IdFazenda = fazenda.Id, DataDeEmissao = new DateTime(2024, 11, 7), DataExecucaoInicial = new DateTime(2024, 11, 7), DataExecucaoFinal = new DateTime(2024, 11, 7) });
                ItemDeImobilizadoEntity bem(string codigo, bool consome) => w.Seed(new ItemDeImobilizadoEntity { Codigo = codigo, Descricao = codigo, ConsomeCombustivel = consome, DataDeAquisicao = new DateTime(2020, 1, 1) });
                var trator = bem("OZ1", true);
                var colheitadeira = bem("OZ2", true);
                // OZ3 consumes fuel but has no fueling of any kind, so it is absent from the
                // report.
                bem("OZ3", true);
                // Internal fuelings carry litres and a meter reading but no value; the value sits
                // on the stock movement linked by the origin name and the fueling id.
                void interno(int horimetro, decimal litros, decimal valor)
                {
                    var a = w.Seed(new AbastecimentoDeCombustivelEntity { IdItemDeImobilizado = trator.Id, DataReferencia = new DateTime(2024, 11, 5), Quantidade = litros, HorimetroOdometro = horimetro, DataEHora = DateTime.Now });
                    w.Seed(new MovimentoDeEstoque { Origem = "AbastecimentoDeCombustivel", IdOrigem = a.Id, Valor = valor, DataEHora = DateTime.Now });
                }
                // OZ1 gets 100 + 50 litres internally and 30 from the fuel-station invoice, giving
                // 180 litres and 500 + 250 + 180 = 930 in value. Its readings are 1000, 1010 and
                // 990, so the invoice's 990 becomes the initial reading and 1010 the final.
                interno(1000, 100m, 500m);
                interno(1010, 50m, 250m);
                var posto = w.Seed(new ClienteFornecedorEntity { Nome = "OZ Posto", IsFornecedor = true, Ativo = true });
                var nota = Compras.Nota(w, posto.Id, 1, new DateTime(2024, 11, 6));
                w.Seed(new ItemDeNotaFiscalDeFornecedorEntity { IdNota = nota.Id, IdItemDeImobilizado = trator.Id, Destino = "Bem", LeituraHorimetro = 990, QuantidadeLiquida = 30, ValorLiquido = 180 });
                // The harvester's fuel comes only from a service-order entry. It is valued through
                // a stock movement with origin "Apontamento de OS", which gives OZ2 its 200.
                var apontamento = w.Seed(new ApontamentoDeOrdemDeServicoEntity { IdOrdemDeServico = ordem.Id, IdMaquina = colheitadeira.Id, DataEHoraTermino = new DateTime(2024, 11, 7, 18, 0, 0), QuantidadeDeCombustivel = 40m, HorimetroFinal = 500m });
                w.Seed(new MovimentoDeEstoque { Origem = "Apontamento de OS", IdOrigem = apontamento.Id, Valor = 200m, DataEHora = DateTime.Now });

                var relatorio = new RelatorioDeConsumoDeCombustivelReader().ConsultaRelatorio(new DateTime(2024, 11, 1), new DateTime(2024, 11, 30)).Where(c => c.Codigo.StartsWith("OZ")).ToList();
                Assert.Equal(new[] { "OZ1", "OZ2" }, relatorio.Select(c => c.Codigo));
                Assert.Equal(180m, relatorio[0].Consumo);
                Assert.Equal(930m, relatorio[0].ValorTotalConsumo);
                Assert.Equal((990, 1010), (relatorio[0].HorimetroOdometroInicial, relatorio[0].HorimetroOdometroFinal));
                Assert.Equal(200m, relatorio[1].ValorTotalConsumo);
            }
        }

        [Fact]
        public void ConsumoDeCombustivelSoDePostoTrazAsLeiturasDoHorimetro()
        {
            using (var w = new Work(fixture))
            {
                var caminhao = w.Seed(new ItemDeImobilizadoEntity { Codigo = "OZ4", Descricao = "OZ4", ConsomeCombustivel = true, DataDeAquisicao = new DateTime(2020, 1, 1) });
                var nota = Compras.Nota(w, w.Seed(new ClienteFornecedorEntity { Nome = "OZ Posto", IsFornecedor = true, Ativo = true }).Id, 2, new DateTime(2024, 11, 6));
                // With only invoice lines, the initial and final readings come from those two
                // lines, 700 and 750.
                foreach (var leitura in new[] { 700, 750 })
                    w.Seed(new ItemDeNotaFiscalDeFornecedorEntity { IdNota = nota.Id, IdItemDeImobilizado = caminhao.Id, Destino = "Bem", LeituraHorimetro = leitura, QuantidadeLiquida = 30, ValorLiquido = 180 });

                var consumo = Assert.Single(new RelatorioDeConsumoDeCombustivelReader().ConsultaRelatorio(new DateTime(2024, 11, 1), new DateTime(2024, 11, 30)).Where(c => c.Codigo == "OZ4"));
                Assert.Equal((700, 750), (consumo.HorimetroOdometroInicial, consumo.HorimetroOdometroFinal));
            }
        }

        [Fact]
        public void ResumoParaConciliacaoEProjecaoDeSaldo()
        {
            using (var w = new Work(fixture))
            {
                const int conta = 987911;
                // Of the two reconciliations, the one on 29 Feb is the later, and its 1200 is the
                // expected initial balance.
                w.Seed(new ConciliacaoDeSaldoEntity { IdContaCorrente = conta, Data = new DateTime(2024, 1, 31), Saldo = 1000m });
                w.Seed(new ConciliacaoDeSaldoEntity { IdContaCorrente = conta, Data = new DateTime(2024, 2, 29), Saldo = 1200m });
                void mov(DateTime vencimento, string natureza, decimal valor, string situacao) => w.Seed(new MovimentacaoFinanceiraEntity { IdContaCorrente = conta, Data = vencimento, DataVencimento = vencimento, Natureza = natureza, Valor = valor, Situacao = situacao });
                // The summary counts the two movements marked "C": one entry of 300 and one exit
                // of 100, net 200. The "N" exit of 40 and the "N" entry of 70 leave both counts at
                // one.
                mov(DateTime.Today.AddDays(-3), "ENTRADA", 300m, "C");
                mov(DateTime.Today.AddDays(-2), "SAIDA", 100m, "C");
                mov(DateTime.Today.AddDays(-1), "SAIDA", 40m, "N");
                mov(DateTime.Today.AddDays(5), "ENTRADA", 70m, "N");
                mov(DateTime.Today.AddDays(90), "SAIDA", 999m, "N");
                var autorizacao = w.Seed(new AutorizacaoDePagamentoEntity { IdContaCorrente = conta, DataDeReferencia = DateTime.Today.AddDays(10) });
                var titulo = w.Seed(new ContaAPagar
                {
                    IdEmpresa = w.Seed(new EmpresaEntity { Nome = "OZ Conciliada", Ativa = true }).Id, IdFornecedor = w.Seed(new ClienteFornecedorEntity { Nome = "OZ Fornecedor", IsFornecedor = true, Ativo = true }).Id,
                    IdAnoAgricola = w.Seed(new AnoAgricolaEntity { AnoInicial = 2099, AnoFinal = 2100, AnoFormatado = "OZ 99/00", DataInicial = new DateTime(2099, 7, 1), DataFinal = new DateTime(2100, 6, 30), Ativo = true }).Id,
                    IdMoeda = 1, Origem = "Manual", Tipo = "Titulo", Valor = 25m, ValorPrincipal = 25m, DataVencimento = DateTime.Today.AddDays(10), DataFluxoDeCaixa = DateTime.Today.AddDays(10)
                });
                w.Seed(new ItemDeAutorizacaoDePagamentoEntity { IdAutorizacao = autorizacao.Id, IdContaAPagar = titulo.Id, ValorAutorizado = 25m });

                var resumo = new ResumoParaConciliacaoDeSaldosReader().ConsultaResumo(conta);
                Assert.Equal(1200m, resumo.SaldoInicial);
                Assert.Equal((1, 1), (resumo.NumeroDeEntradas, resumo.NumeroDeSaidas));
                Assert.Equal(200m, resumo.ValorDasEntradas - resumo.ValorDasSaidas);
                // The current balance nets every movement dated before today, 300 − 100 − 40 =
                // 160. The future flow up to today + 10 is the 70 entry less the 25 authorized
                // payment, which gives 45. The 999 exit at day 90 lies past that date.
                var projecao = new ProjecaoDeSaldoEmContaCorrenteReader().ConsultaProjecao(DateTime.Today.AddDays(10), conta);
                Assert.Equal(160m, projecao.ValorDoSaldoAtual);
                Assert.Equal(45m, projecao.ValorDaMovimentacaoFutura);
                // An account with no rows yields zeros, not null.
                var vazia = new ProjecaoDeSaldoEmContaCorrenteReader().ConsultaProjecao(DateTime.Today, -1);
                Assert.Equal((0m, 0m), (vazia.ValorDoSaldoAtual, vazia.ValorDaMovimentacaoFutura));
            }
        }

        [Fact]
        public void VendasFaturadasDoPeriodoESaldosPorFornecedor()
        {
            using (var w = new Work(fixture))
            {
                // The padded client name is expected back trimmed.
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = " OZ Cliente ", IsCliente = true, Ativo = true });
                void venda(int dia, string nota, decimal valor)
                {
                    var id = w.Seed(new NotaFiscalDeSaidaEntity { IdCliente = cliente.Id, NumeroNotaFiscal = nota, DataDeEmissao = new DateTime(1999, 12, dia), DataDeSaida = new DateTime(1999, 12, dia) }).Id;
                    w.Seed(new ItemDeNotaFiscalDeSaidaEntity { IdNota = id, Quantidade = 1, ValorTotal = valor });
                }
                // Within 1–2 Dec the notes come back by date and then by number: OZ-9 on the 1st,
                // then OZ-1 and OZ-2 on the 2nd. The zero-value OZ-1 is still listed, and OZ-5 on
                // the 31st is left out, so the total is 300.
                venda(2, "OZ-2", 200m);
                venda(1, "OZ-9", 100m);
                venda(2, "OZ-1", 0m);
                venda(31, "OZ-5", 999m);

                var vendas = new RelatorioDeVendasReader().Consulta(new DateTime(1999, 12, 1), new DateTime(1999, 12, 2)).Itens;
                Assert.Equal(new[] { "OZ-9", "OZ-1", "OZ-2" }, vendas.Select(v => v.NumeroDaNotaFiscalDeSaida));
                Assert.Equal(300m, vendas.Sum(v => v.ValorTotalSaida));
                Assert.Equal("OZ Cliente", vendas[0].NomeDoCliente);

                var empresa = w.Seed(new EmpresaEntity { Nome = "OZ Empresa", Ativa = true });
                var ano = w.Seed(new AnoAgricolaEntity { AnoInicial = 2099, AnoFinal = 2100, AnoFormatado = "OZ 99/00", DataInicial = new DateTime(2099, 7, 1), DataFinal = new DateTime(2100, 6, 30), Ativo = true });
                ContaAPagar conta(ClienteFornecedorEntity f, int dias, decimal valor) => w.Seed(new ContaAPagar
                {
                    IdEmpresa = empresa.Id, IdFornecedor = f.Id, IdAnoAgricola = ano.Id, IdMoeda = 1, Origem = "Manual", Tipo = "Titulo", Valor = valor, ValorPrincipal = valor,
                    DataVencimento = DateTime.Today.AddDays(dias), DataFluxoDeCaixa = DateTime.Today.AddDays(dias)
                });
                void paga(ContaAPagar c, int dias, decimal valor) => w.Seed(new PagamentoDeTitulo { IdContaAPagar = c.Id, DataPagamento = DateTime.Today.AddDays(-dias), ValorPrincipal = valor, ValorPago = valor });
                // b is seeded before a, yet a comes first in the result, so the list follows
                // supplier name.
                var b = w.Seed(new ClienteFornecedorEntity { Nome = "OZ b", Cnpj = "11.111.111/0001-11", IsFornecedor = true, Ativo = true });
                var a = w.Seed(new ClienteFornecedorEntity { Nome = "OZ a", IsFornecedor = true, Ativo = true });
                // For b, the overdue 50 with 20 paid three days ago leaves 30 overdue, and the 30
                // due in ten days is still to come. The 40 due forty days ago was fully paid
                // twenty days ago, so the open balance is 30 + 30 = 60. Payments in the last 15
                // days total 20, and in the last 30 days 20 + 40 = 60.
                var vencida = conta(b, -5, 50m);
                conta(b, 10, 30m);
                paga(vencida, 3, 20m);
                paga(conta(b, -40, 40m), 20, 40m);
                conta(a, 1, 10m);
                var saldos = new SaldosPorFornecedorReader().ListaSaldosPorFornecedor().Itens.Where(i => i.NomeDoFornecedor.StartsWith("OZ ")).ToList();
                Assert.Equal(new[] { 10m, 60m }, saldos.Select(i => i.SaldoAPagar));
                // The CNPJ is returned with its punctuation stripped.
                Assert.Equal((30m, 30m, 20m, 60m, "11111111000111"), (saldos[1].SaldoVencido, saldos[1].SaldoAVencer, saldos[1].ValorPago15Dias, saldos[1].ValorPago30Dias, saldos[1].CnpjDoFornecedor));
            }
        }
    }
}
