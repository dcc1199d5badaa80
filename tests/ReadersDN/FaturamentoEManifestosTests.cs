/*
 * Integration tests that seed rows through a Work built on the shared DatabaseFixture, run one
 * reader, and assert on the shape it returns. Each w.Seed call stores an entity and hands it back
 * with its generated Id, so later rows are linked through those ids. The three tests follow three
 * chains: invoices with their installments and delivered products, billable items picked by client
 * and work-order number, and MDF-e manifests with their notes, drivers and vehicles. Most reader
 * calls are wrapped in AtivosELavourasTests.SemCaches after seeding, so the readers see the rows
 * just written.
 */
using System;
using System.Linq;
using Constants.VO;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DTO;
using Domain.Compras;
using Domain.entity;
using Xunit;

namespace Tests.ReadersDN
{
    /// <summary>Readers D to N over billing and transport: invoices of a month, billable items of a work order, MDF-e manifests.</summary>
    [Collection("Database")]
    public class FaturamentoEManifestosTests
    {
        /// <summary>
        /// Injected by xUnit because the class belongs to the "Database" collection. Every class in
        /// that collection shares the one fixture and runs one after another, not in parallel.
        /// </summary>
        private readonly DatabaseFixture fixture;

        public FaturamentoEManifestosTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void FaturasDoMesComVencimentosOrdenadosEProdutosSomados()
        {
            using (var w = new Work(fixture))
            {
                var empresa = AtivosELavourasTests.Empresa(w);
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "DN Comprador", IsCliente = true, Ativo = true });
                // Every invoice gets the same company, client and year (2033), so only the
                // emission month and day decide whether a row falls into the month being listed.
                FaturaEntity fatura(int mes, int dia) => w.Seed(new FaturaEntity { IdEmpresa = empresa, IdCliente = cliente.Id, DataDeEmissao = new DateTime(2033, mes, dia), ValorTotalBruto = 100m, ValorTotalLiquido = 90m, Observacoes = "", TipoDeFatura = "Venda" });
                var marco = fatura(3, 10);
                var outra = fatura(3, 20);
                // The April invoice is the negative case: ListaFaturas(2033, 3) must leave it out.
                fatura(4, 1);
                // Adds an installment tied to the invoice through IdFatura and due on the 1st of
                // the given month.
                void parcela(FaturaEntity f, int mes) => w.Seed(new ContaAReceber { IdCliente = cliente.Id, IdEmpresa = empresa, IdMoeda = 1, Origem = "Fatura", Tipo = "Titulo", IdFatura = f.Id, DataEmissao = f.DataDeEmissao, DataVencimento = new DateTime(2033, mes, 1), DataFluxoDeCaixa = f.DataDeEmissao, NumeroDocumento = "F", ValorPrincipal = 45m });
                parcela(marco, 6);
                parcela(marco, 5);
                var saco = w.Seed(new UnidadeDeMedidaEntity { Abreviatura = "sc", Multiplo = 1 });
                ItemDeEstoqueEntity produto(string nome) => w.Seed(new ItemDeEstoqueEntity { Nome = nome, Ativo = true, IdGrupo = 1, IdUnidade = saco.Id, IdTipo = TipoDeEstoqueVO.ProdutoAgricola.Id });
                var soja = produto("DN Soja");
                var milho = produto("DN Milho");
                // Builds the chain the reader follows from an invoice to a product: an exit note,
                // its item, an invoice item pointing to the note through TipoDeOrigem "NF DE
                // SAÍDA", a delivery confirmation, and a confirmation item pointing to the note
                // item.
                void venda(FaturaEntity f, ItemDeEstoqueEntity item, decimal quantidade)
                {
                    var nota = w.Seed(new NotaFiscalDeSaidaEntity { IdEmpresa = empresa, IdCliente = cliente.Id, NumeroNotaFiscal = "DN", DataDeEmissao = f.DataDeEmissao, DataDeSaida = f.DataDeEmissao });
                    var itemDaNota = w.Seed(new ItemDeNotaFiscalDeSaidaEntity { IdNota = nota.Id, IdItem = item.Id, IdUnidadeDeMedida = saco.Id, Quantidade = quantidade + 1 });
                    w.Seed(new ItemDeFaturaEntity { IdFatura = f.Id, TipoDeOrigem = "NF DE SAÍDA", IdOrigem = nota.Id });
                    var confirmacao = w.Seed(new ConfirmacaoDeEntregaEntity { IdNota = nota.Id, DataDaEntrega = f.DataDeEmissao });
                    w.Seed(new ItemDeConfirmacaoDeEntregaEntity { IdConfirmacao = confirmacao.Id, IdItemDeNota = itemDaNota.Id, Quantidade = quantidade });
                }
                venda(marco, soja, 10m);
                venda(marco, soja, 5m);
                venda(outra, milho, 7m);

                var faturas = AtivosELavourasTests.SemCaches(w, () => new FaturasReader().ListaFaturas(2033, 3));
                // The ids are sorted in the test, so this checks which invoices come back, not
                // their order.
                Assert.Equal(new[] { marco.Id, outra.Id }, faturas.Faturas.Select(f => f.Id).OrderBy(i => i));
                var primeira = faturas.Faturas.Single(f => f.Id == marco.Id);
                Assert.Equal(new[] { new DateTime(2033, 5, 1), new DateTime(2033, 6, 1) }, primeira.Vencimentos);
                Assert.Equal(15m, primeira.Produtos.Single().Quantidade);
                // Clients are returned apart from the invoices, as a lookup keyed by client id.
                Assert.Equal("DN Comprador", faturas.Clientes[cliente.Id].Nome);
                // Year 0 matches no invoice and yields an empty list.
                Assert.Empty(new FaturasReader().ListaFaturas(0, 3).Faturas);
            }
        }

        [Fact]
        public void FaturaveisDaOrdemDeServicoDoCliente()
        {
            using (var w = new Work(fixture))
            {
                var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "DN Frota", IsCliente = true, Ativo = true });
                var outro = w.Seed(new ClienteFornecedorEntity { Nome = "DN Outro", IsCliente = true, Ativo = true });
                // All billable rows use company 1 and make the client its own sacado. The origin
                // text, the origin id (the work-order number) and the client are the values varied
                // below.
                FaturavelEntity faturavel(ClienteFornecedorEntity c, string origem, int os, decimal valor) => w.Seed(new FaturavelEntity
                    { IdEmpresa = 1, IdCliente = c.Id, IdSacado = c.Id, Origem = origem, IdOrigem = os, Descricao = "DN", Quantidade = 1, ValorTotal = valor, DataDeVencimento = new DateTime(2024, 1, 1) });
                var primeiro = faturavel(cliente, "Ordem de serviço", 55, 20m);
                var segundo = faturavel(cliente, "Ordem de serviço", 55, 30m);
                // Each of these three rows differs from the target in exactly one respect (OS 56,
                // origin "Contrato", another client), so each must be filtered out on its own.
                faturavel(cliente, "Ordem de serviço", 56, 40m);
                faturavel(cliente, "Contrato", 55, 50m);
                faturavel(outro, "Ordem de serviço", 55, 60m);

                var faturaveis = new FaturavelReader().ListaFaturaveis(new OrdemDeServicoFrotasBO { IdCliente = cliente.Id, NumeroDaOS = 55 });
                // Only the two matching rows remain, in the order they were seeded.
                Assert.Equal(new[] { primeiro.Id, segundo.Id }, faturaveis.Select(f => f.Id));
                // For these rows the contract field is expected to hold the billable row's own Id
                // as text.
                Assert.Equal(primeiro.Id.ToString(), faturaveis[0].NumeroOuIdDoContrato);
            }
        }

        [Fact]
        public void MDFesDoPeriodoComCargaCondutoresEVeiculosDeTracao()
        {
            using (var w = new Work(fixture))
            {
                var empresa = AtivosELavourasTests.Empresa(w);
                // Each manifest is issued at 15:00 on the given August 2033 day.
                MDFeEntity mdfe(int dia, string numero) => w.Seed(new MDFeEntity { IdEmpresa = empresa, IdInscricaoEstadual = 1, SituacaoMDFe = "Autorizado", SerieDoManifesto = "1", NumeroDoManifesto = numero, DataDeEmissao = new DateTime(2033, 8, dia, 15, 0, 0), SiglaDaUFInicio = "MT", SiglaDaUFFim = "PR" });
                // Manifests are seeded out of date order: the day-20 one gets the lower id.
                var segundo = mdfe(20, "2");
                var primeiro = mdfe(3, "1");
                // Day 31 lies after the period's end and must be excluded.
                mdfe(31, "3");
                void nota(MDFeEntity m, string numero, decimal quantidade, decimal valor) => w.Seed(new NotaFiscalDeMDFeEntity { IdMDFe = m.Id, ChaveDeAcesso = "", NumeroNotaFiscal = numero, SerieNotaFiscal = "1", DataDeEmissao = m.DataDeEmissao, Quantidade = quantidade, Valor = valor });
                nota(primeiro, "10", 1000m, 2000m);
                nota(primeiro, "11", 500m, 900m);
                nota(segundo, "12", 300m, 600m);
                w.Seed(new CondutorDeMDFeEntity { IdMDFe = primeiro.Id, IdCondutor = w.Seed(new CondutorEntity { Nome = "Zeca", Cpf = "1", IsAtivo = true }).Id });
                w.Seed(new CondutorDeMDFeEntity { IdMDFe = primeiro.Id, IdCondutor = w.Seed(new CondutorEntity { Nome = "Ana", Cpf = "2", IsAtivo = true }).Id });
                void veiculo(string placa, bool tracao) => w.Seed(new VeiculoDeMDFeEntity { IdMDFe = primeiro.Id, IdVeiculo = w.Seed(new VeiculoEntity { Placa = placa, IsVeiculoDeTracao = tracao, IsAtivo = true, IdUnidadeDaFederacao = 1, Renavam = "", TipoDeRodado = "", TipoDeCarroceria = "" }).Id });
                veiculo("DNA1234", true);
                veiculo("DNR5678", false);

                // The period ends on 20 August, yet the day-20 manifest issued at 15:00 is
                // expected in the result, so the end date has to cover that whole day.
                var filtro = new FiltroDeMDFesDTO { IsIncluirQualquerEmpresa = true, IsIncluirQualquerInscricao = true, Periodo = new PeriodoDTO(new DateTime(2033, 8, 1), new DateTime(2033, 8, 20)) };
                var relatorio = AtivosELavourasTests.SemCaches(w, () => new MDFesReader().ListaMDFes(filtro));
                // Ordering is by emission date (day 3 before day 20), even though the first
                // manifest has the higher id.
                Assert.Equal(new[] { primeiro.Id, segundo.Id }, relatorio.MDFes.Select(m => m.IdMDFe));
                // The load is the sum of the manifest's note quantities: 1000 + 500 = 1500.
                Assert.Equal(1500m, relatorio.MDFes[0].QuantidadeDaCarga);
                // Each note appears as number-series, and the entries are joined with ", ".
                Assert.Equal("10-1, 11-1", relatorio.MDFes[0].NumerosDasNotasFiscais);
                // Zeca is seeded before Ana, but the names come back sorted alphabetically.
                Assert.Equal("Ana, Zeca", relatorio.MDFes[0].NomesDosCondutores);
                // DNR5678 is not a traction vehicle, so only DNA1234 is listed.
                Assert.Equal("DNA1234", relatorio.MDFes[0].PlacasDosVeiculosDeTracao);
                // The total adds the note values of every listed manifest: 2000 + 900 from the
                // first plus 600 from the second = 3500.
                Assert.Equal(3500m, relatorio.ValorTotal);
            }
        }
    }
}
