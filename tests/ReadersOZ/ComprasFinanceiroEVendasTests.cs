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
                void item(int ordem, decimal valor, ItemDeImobilizadoEntity destino) => Compras.ItemDeOrdem(w, ordem, 1, 1m, valor, itemDeRequisicao: destino == null ? (int?)null
                    : w.Seed(new ItemDeRequisicaoDeCompraEntity { IdRequisicaoDeCompra = 555, Quantidade = 1m, IdItemDeImobilizado = destino.Id }).Id);
                var primeira = Compras.Ordem(w, 1, 1, new DateTime(2024, 10, 2));
                var segunda = Compras.Ordem(w, 1, 1, new DateTime(2024, 10, 4));
                var t1 = bem("T1");
                item(segunda, 100m, t1);
                item(segunda, 50m, t1);
                item(segunda, 25m, bem("C2"));
                item(primeira, 10m, null);
                item(Compras.Ordem(w, 1, 1, new DateTime(2024, 10, 30)), 999m, bem("X9"));

                var ordens = new OrdensDeComprasReader().ListaOrdens(new DateTime(2024, 10, 1), new DateTime(2024, 10, 10)).Ordens.Where(o => o.Id == primeira || o.Id == segunda).ToList();
                Assert.Equal(new[] { primeira, segunda }, ordens.Select(o => o.Id));
                Assert.Equal(175m, ordens[1].ValorLiquido);
                Assert.Equal("T1, C2", ordens[1].Destinacao);
                Assert.Equal("555", ordens[1].NumerosDasRequisicoesVinculadas);
                Assert.Equal("", ordens[0].Destinacao);
            }
        }

        [Fact]
        public void ConsumoDeCombustivelDeAbastecimentosInternosExternosEDeOrdens()
        {
            using (var w = new Work(fixture))
            {
                ItemDeImobilizadoEntity bem(string codigo, bool consome) => w.Seed(new ItemDeImobilizadoEntity { Codigo = codigo, Descricao = codigo, ConsomeCombustivel = consome, DataDeAquisicao = new DateTime(2020, 1, 1) });
                var trator = bem("OZ1", true);
                var colheitadeira = bem("OZ2", true);
                bem("OZ3", true);
                void interno(int horimetro, decimal litros, decimal valor)
                {
                    var a = w.Seed(new AbastecimentoDeCombustivelEntity { IdItemDeImobilizado = trator.Id, DataReferencia = new DateTime(2024, 11, 5), Quantidade = litros, HorimetroOdometro = horimetro, DataEHora = DateTime.Now });
                    w.Seed(new MovimentoDeEstoque { Origem = "AbastecimentoDeCombustivel", IdOrigem = a.Id, Valor = valor, DataEHora = DateTime.Now });
                }
                interno(1000, 100m, 500m);
                interno(1010, 50m, 250m);
                var posto = w.Seed(new ClienteFornecedorEntity { Nome = "OZ Posto", IsFornecedor = true, Ativo = true });
                var nota = Compras.Nota(w, posto.Id, 1, new DateTime(2024, 11, 6));
                w.Seed(new ItemDeNotaFiscalDeFornecedorEntity { IdNota = nota.Id, IdItemDeImobilizado = trator.Id, Destino = "Bem", LeituraHorimetro = 990, QuantidadeLiquida = 30, ValorLiquido = 180 });
                var apontamento = w.Seed(new ApontamentoDeOrdemDeServicoEntity { IdMaquina = colheitadeira.Id, DataEHoraTermino = new DateTime(2024, 11, 7, 18, 0, 0), QuantidadeDeCombustivel = 40m, HorimetroFinal = 500m });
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
        public void ResumoParaConciliacaoEProjecaoDeSaldo()
        {
            using (var w = new Work(fixture))
            {
                const int conta = 987911;
                w.Seed(new ConciliacaoDeSaldoEntity { IdContaCorrente = conta, Data = new DateTime(2024, 1, 31), Saldo = 1000m });
                w.Seed(new ConciliacaoDeSaldoEntity { IdContaCorrente = conta, Data = new DateTime(2024, 2, 29), Saldo = 1200m });
                void mov(DateTime vencimento, string natureza, decimal valor, string situacao) => w.Seed(new MovimentacaoFinanceiraEntity { IdContaCorrente = conta, Data = vencimento, DataVencimento = vencimento, Natureza = natureza, Valor = valor, Situacao = situacao });
                mov(DateTime.Today.AddDays(-3), "ENTRADA", 300m, "C");
                mov(DateTime.Today.AddDays(-2), "SAIDA", 100m, "C");
                mov(DateTime.Today.AddDays(-1), "SAIDA", 40m, "N");
                mov(DateTime.Today.AddDays(5), "ENTRADA", 70m, "N");
                mov(DateTime.Today.AddDays(90), "SAIDA", 999m, "N");
                var autorizacao = w.Seed(new AutorizacaoDePagamentoEntity { IdContaCorrente = conta, DataDeReferencia = DateTime.Today.AddDays(10) });
                w.Seed(new ItemDeAutorizacaoDePagamentoEntity { IdAutorizacao = autorizacao.Id, ValorAutorizado = 25m });

                var resumo = new ResumoParaConciliacaoDeSaldosReader().ConsultaResumo(conta);
                Assert.Equal(1200m, resumo.SaldoInicial);
                Assert.Equal((1, 1), (resumo.NumeroDeEntradas, resumo.NumeroDeSaidas));
                Assert.Equal(200m, resumo.ValorDasEntradas - resumo.ValorDasSaidas);
                var projecao = new ProjecaoDeSaldoEmContaCorrenteReader().ConsultaProjecao(DateTime.Today.AddDays(10), conta);
                Assert.Equal(160m, projecao.ValorDoSaldoAtual);
                Assert.Equal(-95m, projecao.ValorDaMovimentacaoFutura);
                var vazia = new ProjecaoDeSaldoEmContaCorrenteReader().ConsultaProjecao(DateTime.Today, -1);
                Assert.Equal((0m, 0m), (vazia.ValorDoSaldoAtual, vazia.ValorDaMovimentacaoFutura));
            }
        }

        [Fact]
        public void VendasFaturadasDoPeriodoESaldosPorFornecedor()
        {
            using (var w = new Work(fixture))
            {
                void venda(int dia, string nota, decimal? valor) => w.Db.ExecuteCommand("INSERT INTO view_vendaFaturada (DataDeEmissao, DataDeVencimento, NumeroDaNotaFiscalDeSaida, NomeDoCliente, ValorTotalSaida) VALUES ({0}, {0}, {1}, ' OZ Cliente ', {2})", new DateTime(1999, 12, dia), nota, valor ?? 0m);
                venda(2, "OZ-2", 200m);
                venda(1, "OZ-9", 100m);
                venda(2, "OZ-1", 50m);
                venda(31, "OZ-5", 999m);
                w.Db.ExecuteCommand("UPDATE view_vendaFaturada SET ValorTotalSaida = NULL WHERE NumeroDaNotaFiscalDeSaida = 'OZ-1'");

                var vendas = new RelatorioDeVendasReader().Consulta(new DateTime(1999, 12, 1), new DateTime(1999, 12, 2)).Itens;
                Assert.Equal(new[] { "OZ-9", "OZ-1", "OZ-2" }, vendas.Select(v => v.NumeroDaNotaFiscalDeSaida));
                Assert.Equal(300m, vendas.Sum(v => v.ValorTotalSaida));
                Assert.Equal("OZ Cliente", vendas[0].NomeDoCliente);

                foreach (var (nome, saldo) in new[] { ("OZ b", 20m), ("OZ a", 10m) })
                    w.Db.ExecuteCommand("INSERT INTO view_saldoPorFornecedor (IdFornecedor, NomeDoFornecedor, SaldoAPagar) VALUES (1, {0}, {1})", nome, saldo);
                Assert.Equal(new[] { 10m, 20m }, new SaldosPorFornecedorReader().ListaSaldosPorFornecedor().Itens.Where(i => i.NomeDoFornecedor.StartsWith("OZ ")).Select(i => i.SaldoAPagar));
            }
        }
    }
}
