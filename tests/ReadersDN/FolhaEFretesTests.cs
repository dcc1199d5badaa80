using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DTO;
using Xunit;

namespace Tests.ReadersDN
{
    /// <summary>Readers D to N over billing and transport: payroll sheets and the freight of sales.</summary>
    [Collection("Database")]
    public class FolhaEFretesTests
    {
        private readonly DatabaseFixture fixture;
        public FolhaEFretesTests(DatabaseFixture fixture) { this.fixture = fixture; }

        [Fact]
        public void FolhaDePagamentoComTotaisDosProventosDescontosEItens()
        {
            using (var w = new Work(fixture))
            {
                w.Db.ExecuteCommand("INSERT INTO view_FolhaDePagamento (Id, Categoria, ContemProventos, DataDeLancamento, DataDeReferencia, Historico, IdAnoAgricola, IdCentroDeCusto, IdEmpresa, ValorTotalLiquido) VALUES (987501, 'Mensal', 1, '2031-01-31', '2031-01-01', 'jan', 1, 1, 1, 2300)");
                void evento(string view, int id, decimal valor) => w.Db.ExecuteCommand("INSERT INTO " + view + " (Id, IdFolha, IdEvento, Codigo, Nome, Valor, CodigoReduzidoDaContaContabil, IdContaContabil, NomeDaContaContabil) VALUES ({0}, 987501, 1, 'E', 'E', {1}, 1, 1, 'C')", id, valor);
                evento("View_ProventoEmFolhaDePagamento", 1, 2000m);
                evento("View_ProventoEmFolhaDePagamento", 2, 500m);
                evento("View_DescontoEmFolhaDePagamento", 3, 200m);
                void item(int id, string natureza, decimal valor) => w.Db.ExecuteCommand("INSERT INTO view_ItemDeFolhaDePagamento (Id, IdFolha, IdContaContabil, CodigoReduzido, NomeDaContaContabil, Natureza, Valor) VALUES ({0}, 987501, 1, 1, 'C', {1}, {2})", id, natureza, valor);
                item(1, "DEBITO", 2500m);
                item(2, "CREDITO", 2300m);
                item(3, "CREDITO", 200m);

                var folha = new FolhaDePagamentoReader().Consulta(987501);
                Assert.Equal(2500m, folha.TotalDosProventos);
                Assert.Equal(200m, folha.TotalDosDescontos);
                Assert.Equal(2500m, folha.TotalDosDebitos);
                Assert.Equal(2500m, folha.TotalDosCreditos);
                Assert.Equal(0m, folha.TotalDosCompromissos);
                Assert.Null(new FolhaDePagamentoReader().Consulta(987502));
            }
        }

        [Fact]
        public void FretesDeVendasALiquidarComLocalEContaDoDebitoMaior()
        {
            using (var w = new Work(fixture))
            {
                var empresa = w.Seed(new EmpresaEntity { Nome = "DN Frete", RazaoSocial = "DN Frete" });
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "DN Cli Frete", IsCliente = true, Ativo = true });
                var nota = w.Seed(new NotaFiscalDeSaidaEntity { IdEmpresa = empresa.Id, IdCliente = cliente.Id, NumeroNotaFiscal = "77", SerieNotaFiscal = "1", DataDeEmissao = new DateTime(2031, 2, 1), DataDeSaida = new DateTime(2031, 2, 1) });
                var local = w.Seed(new LocalDeArmazenagemEntity { IdEmpresa = empresa.Id, Nome = "Silo DN" });
                w.Seed(new ItemDeNotaFiscalDeSaidaEntity { IdNota = nota.Id, IdLocalDeArmazenagem = local.Id });
                ConhecimentoDeTransporteEntity cte(DateTime? fechamento) => w.Seed(new ConhecimentoDeTransporteEntity { IdEmpresa = empresa.Id, DataDeEmissao = new DateTime(2031, 2, 2), DataDeEntrada = new DateTime(2031, 2, 2), Origem = "Nota Fiscal de Saída", IdOrigem = nota.Id, ValorTotalLiquido = 900m, DataDeFechamento = fechamento, Observacoes = "", NomeDoMotorista = "", PlacaDoVeiculo1 = "", PlacaDoVeiculo2 = "", Serie = "" });
                var aberto = cte(null);
                var fechado = cte(new DateTime(2031, 2, 5));
                var frota = w.Seed(new Domain.entity.CentroDeCusto { Nome = "Frota", Ativo = true });
                Domain.ContabilidadeGerencial.LancamentoContabilBO.Partida debito(int codigo, string nome, decimal valor) { var p = Lancamentos.Debito(w.ContaContabil(codigo, nome), valor); p.IdCentroDeCustos = frota.Id; return p; }
                w.Lanca(new Domain.ContabilidadeGerencial.LancamentoContabilBO { IdEmpresa = empresa.Id, IdAnoAgricola = 1, DataReferencia = new DateTime(2031, 2, 2), Origem = "FreteDeVenda", IdOrigem = aberto.Id },
                    debito(41, "Fretes", 600m), debito(42, "Pedágios", 300m), Lancamentos.Credito(w.ContaContabil(43, "Fornecedores"), 900m));

                DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);
                var itens = new FretesDeVendasReader().ListaFretes(true, false).Itens.Where(i => i.IdEmpresa == empresa.Id).ToList();
                Assert.Equal(1, itens.Count);
                var item = itens[0];
                Assert.Equal(aberto.Id, item.Id);
                Assert.Equal("Silo DN", item.NomesDosLocaisDeArmazenagem);
                Assert.Equal("41 - Fretes", item.NomeDaContaContabil);
                Assert.Equal(frota.Id + " - Frota", item.NomeDoCentroDeCustos);
                var porId = new FretesDeVendasReader().ListaFretes(new[] { fechado.Id }).Itens;
                Assert.Equal(new[] { fechado.Id }, porId.Select(i => i.Id));
            }
        }
    }
}
