/*
 * Holds two database tests. In the first, a payroll sheet is saved through
 * `FolhaDePagamentoRepository` and read back by `FolhaDePagamentoReader`, and the test checks its
 * totals and the accounts chosen for earnings and deductions. In the second,
 * `FretesDeVendasReader` lists the freight of a sales note. Each row is checked for its storage
 * location, and for the account and cost center of the largest debit in the linked accounting
 * entry. Both tests seed through `Work` and run inside its `using` scope.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using DataAccess.Repository;
using Domain.Financeiro;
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
                // Seeds degree-1 accounts with fixed reduced codes in the 9875x range and "DN."
                // classifications. Each test builds its own accounts with the same shape.
                ContaContabilEntity conta(string nome, int codigo) => w.Seed(new ContaContabilEntity { CodigoReduzido = codigo, Classificacao = "DN." + nome, SequenciaClassificacao = "DN." + nome, Nome = nome, Grau = 1, Natureza = "D", Ativa = true });
                var salarios = conta("Salarios", 98751); var ferias = conta("Ferias", 98752); var inss = conta("INSS", 98753);
                // The earning event points at one debit account for the monthly salary and another
                // for vacation pay. The deduction event sets only a vacation credit account, which
                // is INSS.
                var evento = w.Seed(new EventoDeFolhaDePagamentoEntity { Codigo = "DN1", Nome = "Salario", IsAtivo = true, IdContaDebitoSalarioMensal = salarios.Id, IdContaDebitoFerias = ferias.Id });
                var desconto = w.Seed(new EventoDeFolhaDePagamentoEntity { Codigo = "DN2", Nome = "INSS", IsAtivo = true, IdContaCreditoFerias = inss.Id });
                var centro = w.Seed(new Domain.entity.CentroDeCusto { Nome = "DN Folha", Ativo = true });
                // The sheet's category is "Ferias". The readback below shows the earnings taking
                // the event's vacation account rather than its monthly-salary account.
                var bo = new FolhaDePagamentoBO { IdEmpresa = 1, IdAnoAgricola = 1, IdCentroDeCusto = centro.Id, Categoria = "Ferias", DataDeReferencia = new DateTime(2031, 1, 1), DataDeLancamento = new DateTime(2031, 1, 31), Historico = "jan", ContemProventos = true, ValorTotalLiquido = 2300 };
                bo.Proventos.Add(new FolhaDePagamentoBO.Provento { IdEvento = evento.Id, Valor = 2000m });
                bo.Proventos.Add(new FolhaDePagamentoBO.Provento { IdEvento = evento.Id, Valor = 500m });
                bo.Descontos.Add(new FolhaDePagamentoBO.Desconto { IdEvento = desconto.Id, Valor = 200m });
                // Every item goes to the salarios account. Only the natureza and value change from
                // one item to the next.
                void item(string natureza, decimal valor) => bo.Itens.Add(new FolhaDePagamentoBO.Item { IdContaContabil = salarios.Id, Natureza = natureza, Valor = valor });
                item("DEBITO", 2500m);
                item("CREDITO", 2300m);
                item("CREDITO", 200m);
                // The repository saves the sheet, and `SubmitChanges` is called afterwards.
                // `bo.Id` is read after these two steps, for the query.
                new FolhaDePagamentoRepository().SalvaFolha(bo);
                w.Db.SubmitChanges();

                var folha = new FolhaDePagamentoReader().Consulta(bo.Id);
                // Earnings are 2000 + 500 = 2500, and deductions are 200. Debits equal the single
                // 2500 item, and credits are 2300 + 200 = 2500. No commitments were added, so that
                // total is 0.
                Assert.Equal(2500m, folha.TotalDosProventos);
                Assert.Equal(200m, folha.TotalDosDescontos);
                Assert.Equal(2500m, folha.TotalDosDebitos);
                Assert.Equal(2500m, folha.TotalDosCreditos);
                Assert.Equal(0m, folha.TotalDosCompromissos);
                // Both earnings carry the name of `IdContaDebitoFerias` ("Ferias"), not
                // "Salarios", because the category is "Ferias".
                Assert.Equal(new[] { "Ferias", "Ferias" }, folha.Proventos.Select(p => p.NomeDaContaContabil));
                // The deduction resolves to the INSS account through `IdContaCreditoFerias`, so
                // its reduced code is 98753.
                Assert.Equal(98753, folha.Descontos.Single().CodigoReduzidoDaContaContabil);
                // The test expects `Consulta` to return null for an id that has no sheet.
                Assert.Null(new FolhaDePagamentoReader().Consulta(bo.Id + 1));
            }
        }

        [Fact]
        public void FretesDeVendasALiquidarComLocalEContaDoDebitoMaior()
        {
            using (var w = new Work(fixture))
            {
                // The note item links the outgoing note to the "Silo DN" location, and that
                // location's name is expected on the freight row.
                var empresa = w.Seed(new EmpresaEntity { Nome = "DN Frete", RazaoSocial = "DN Frete" });
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "DN Cli Frete", IsCliente = true, Ativo = true });
                var nota = w.Seed(new NotaFiscalDeSaidaEntity { IdEmpresa = empresa.Id, IdCliente = cliente.Id, NumeroNotaFiscal = "77", SerieNotaFiscal = "1", DataDeEmissao = new DateTime(2031, 2, 1), DataDeSaida = new DateTime(2031, 2, 1) });
                var local = w.Seed(new LocalDeArmazenagemEntity { IdEmpresa = empresa.Id, Nome = "Silo DN" });
                w.Seed(new ItemDeNotaFiscalDeSaidaEntity { IdNota = nota.Id, IdLocalDeArmazenagem = local.Id });
                // Seeds a transport document that originates from the outgoing note, with a net
                // value of 900. A null closing date leaves it open.
                ConhecimentoDeTransporteEntity cte(DateTime? fechamento) => w.Seed(new ConhecimentoDeTransporteEntity { IdEmpresa = empresa.Id, DataDeEmissao = new DateTime(2031, 2, 2), DataDeEntrada = new DateTime(2031, 2, 2), Origem = "Nota Fiscal de Saída", IdOrigem = nota.Id, ValorTotalLiquido = 900m, DataDeFechamento = fechamento, Observacoes = "", NomeDoMotorista = "", PlacaDoVeiculo1 = "", PlacaDoVeiculo2 = "", Serie = "" });
                var aberto = cte(null);
                // The closed document must not appear in the first listing. It is fetched only
                // through the by-id overload.
                var fechado = cte(new DateTime(2031, 2, 5));
                var frota = w.Seed(new Domain.entity.CentroDeCusto { Nome = "Frota", Ativo = true });
                // Every debit built here is tagged with the Frota cost center. The credit built on
                // the next line is not.
                Domain.ContabilidadeGerencial.LancamentoContabilBO.Partida debito(int codigo, string nome, decimal valor) { var p = Lancamentos.Debito(w.ContaContabil(codigo, nome), valor); p.IdCentroDeCustos = frota.Id; return p; }
                // Posts an entry with origin "FreteDeVenda" on the open document: debits of 600
                // and 300 against a 900 credit.
                w.Lanca(new Domain.ContabilidadeGerencial.LancamentoContabilBO { IdEmpresa = empresa.Id, IdAnoAgricola = 1, DataReferencia = new DateTime(2031, 2, 2), Origem = "FreteDeVenda", IdOrigem = aberto.Id },
                    debito(41, "Fretes", 600m), debito(42, "Pedágios", 300m), Lancamentos.Credito(w.ContaContabil(43, "Fornecedores"), 900m));

                // Drops the cache after seeding, before the reader runs.
                DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);
                // `ListaFretes(true, false)`, filtered to this company, returns only the open
                // document.
                var itens = new FretesDeVendasReader().ListaFretes(true, false).Itens.Where(i => i.IdEmpresa == empresa.Id).ToList();
                Assert.Equal(1, itens.Count);
                var item = itens[0];
                Assert.Equal(aberto.Id, item.Id);
                Assert.Equal("Silo DN", item.NomesDosLocaisDeArmazenagem);
                // The row takes the account with the larger debit: Fretes at 600 beats Pedágios at
                // 300. It is formatted as "code - name".
                Assert.Equal("41 - Fretes", item.NomeDaContaContabil);
                // The cost center is formatted as "id - name", taken from the debit that supplied
                // the account.
                Assert.Equal(frota.Id + " - Frota", item.NomeDoCentroDeCustos);
                // Asking by id returns the closed document, which the flag-based listing left out.
                var porId = new FretesDeVendasReader().ListaFretes(new[] { fechado.Id }).Itens;
                Assert.Equal(new[] { fechado.Id }, porId.Select(i => i.Id));
            }
        }
    }
}
