/*
 * Checks the stock projection for one agricultural year and season. Per crop, it is stock plus
 * harvest to come, less what sale contracts still owe, less open sale options. Crops that come to
 * zero are left out, and negative results are kept. The test seeds crops with Grao, plantings with
 * a local helper, a stock entry, contracts with Contrato and options with Opcao. It then clears
 * the cache and reads only its own company's rows.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using Domain.entity;
using Xunit;

namespace Tests.ReadersOZ
{
    /// <summary>ProjecoesDeEstoquesAgricolasReader: stock + harvest to come - sale contracts - sale options, per crop, unit and company.</summary>
    [Collection("Database")]
    public class ProjecoesDeEstoquesAgricolasTests
    {
        private readonly DatabaseFixture fixture;

        public ProjecoesDeEstoquesAgricolasTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void ProjecaoSomaEstoqueEColheitaMenosVendasEExcluiAsZeradas()
        {
            using (var w = new Work(fixture))
            {
                var e = w.Seed(new EmpresaEntity { Nome = "OZ Proj", Ativa = true }).Id;
                var sede = w.Seed(new UnidadeDeNegocioEntity { Nome = "OZ Sede", Ativa = true }).Id;
                var soja = Grao(w, "OZ Soja");
                var milho = Grao(w, "OZ Milho");
                var trigo = Grao(w, "OZ Trigo");
                var fazenda = w.Seed(new Domain.entity.Fazenda { Nome = "OZ Proj", IdEmpresa = e, Ativa = 1 }).Id;
                var centro = w.Seed(new Domain.entity.CentroDeCusto { Nome = "OZ Proj", Ativo = true }).Id;
                // The harvest to come is area × the yield of 10, counted only for plantings of
                // year 98700 and the read season. Soy "Verao" gives 50 × 10 = 500, the soy
                // "Inverno" planting of 999 drops out by season, and maize gives 30 × 10 = 300.
                void lavoura(ItemDeEstoqueEntity grao, string safra, decimal area) => w.Seed(new Domain.entity.Lavoura { IdAnoAgricola = 98700, Safra = safra, IdCultura = grao.IdCultura.Value, IdFazenda = fazenda, IdCentroDeCusto = centro, IdUnidadeDeNegocio = sede, Area = area, Produtividade = 10 });
                lavoura(soja, "Verao", 50); lavoura(soja, "Inverno", 999); lavoura(milho, "Verao", 30);
                // The 1000 entered here is the soy stock the expected projection starts from.
                Estoques.Movimento(w, "Romaneio", 1, Estoques.Local(w, e, sede), soja.Id, "ENTRADA", 1000, 0);
                // The soy contract of 800 has 100 delivered and 50 on its way, so 800 − 100 − 50 =
                // 650 is still owed. Soy then ends at 1000 stock + 500 harvest − 650 − 200 option
                // = 650.
                Contrato(w, e, sede, soja, 800, entregue: 100, emTransito: 50);
                Opcao(w, e, sede, soja, 200);
                // Maize: 300 harvest − a 300 contract with nothing invoiced = 0, so maize is
                // absent from the expected names. Wheat has only a 100 option, giving 0 − 100 =
                // −100, and that row is still listed.
                Contrato(w, e, sede, milho, 300);
                Opcao(w, e, sede, trigo, 100);
                DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);

                // Filtering by company keeps out projections of other rows in the shared database.
                var projecoes = new ProjecoesDeEstoquesAgricolasReader().MontaProjecao(98700, "Verao").Where(p => p.IdEmpresa == e).ToList();

                Assert.Equal(new[] { "OZ Soja", "OZ Trigo" }, projecoes.Select(p => p.NomeDaCultura));
                Assert.Equal(500, projecoes[0].QuantidadeAColher);
                Assert.Equal(650, projecoes[0].QuantidadeEmContratosDeVenda);
                Assert.Equal(650, projecoes[0].QuantidadeFinalProjetada);
                Assert.Equal(-100, projecoes[1].QuantidadeFinalProjetada);
            }
        }

        /// <summary>A grain (stock item) of a crop of its own.</summary>
        internal static ItemDeEstoqueEntity Grao(Work w, string cultura) =>
            w.Seed(new ItemDeEstoqueEntity { Nome = cultura, Ativo = true, IdGrupo = 1, IdUnidade = 1, IdTipo = 1, IdCultura = w.Seed(new CulturaEntity { Nome = cultura, Ativo = true }).Id });

        /// <summary>A sale option of the grain not yet exercised nor cancelled, with its year, buyer and currency.</summary>
        internal static void Opcao(Work w, int empresa, int unidade, ItemDeEstoqueEntity grao, decimal quantidade) => w.Seed(new OpcaoDeVendaEntity
        {
            IdVendedor = empresa, IdUnidadeDeNegocio = unidade, IdProduto = grao.Id, Quantidade = quantidade, DataDaOpcao = new DateTime(2024, 1, 1), IdAnoAgricola = Ano(w),
            IdComprador = w.Seed(new ClienteFornecedorEntity { Nome = "OZ Comprador", IsCliente = true, Ativo = true }).Id, IdMoeda = w.Seed(new MoedaEntity { Nome = "Real" }).Id
        });

        /// <summary>A sale contract of the grain, with an invoice of what was delivered (confirmed by the buyer) and one of what is on its way.</summary>
        internal static void Contrato(Work w, int empresa, int unidade, ItemDeEstoqueEntity grao, int volume, decimal entregue = 0, decimal emTransito = 0)
        {
            var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "OZ Comprador", IsCliente = true, Ativo = true }).Id;
            var contrato = w.Seed(new ContratoDeVendaDeGraosEntity
                { IdEmpresa = empresa, IdUnidadeDeNegocio = unidade, IdItemDeEstoque = grao.Id, IdCliente = cliente, IdAnoAgricola = Ano(w), VolumeNegociado = volume, DataDoContrato = new DateTime(2024, 1, 1), Situacao = "Entregando" });
            // Pairs each quantity with whether it is confirmed and skips zero quantities, so a
            // contract left at the default amounts gets no invoice. Each remaining quantity gets
            // an outgoing invoice and an invoice item tied to the contract. Only the delivered
            // quantity also gets a delivery confirmation covering its item.
            foreach (var (quantidade, confirmada) in new[] { (entregue, true), (emTransito, false) }.Where(c => c.Item1 > 0))
            {
                var nota = w.Seed(new NotaFiscalDeSaidaEntity { IdEmpresa = empresa, IdCliente = cliente, NumeroNotaFiscal = "OZ", DataDeEmissao = new DateTime(2024, 2, 1), DataDeSaida = new DateTime(2024, 2, 1) });
                var item = w.Seed(new ItemDeNotaFiscalDeSaidaEntity { IdNota = nota.Id, IdItem = grao.Id, IdContratoDeVendaDeGraos = contrato.Id, Quantidade = quantidade });
                if (confirmada)
                    w.Seed(new ItemDeConfirmacaoDeEntregaEntity { IdConfirmacao = w.Seed(new ConfirmacaoDeEntregaEntity { IdNota = nota.Id, DataDaEntrega = new DateTime(2024, 2, 3) }).Id, IdItemDeNota = item.Id, Quantidade = quantidade });
            }
        }

        /// <summary>
        /// Seeds a new agricultural year row on every call, so each contract and option gets a year
        /// of its own rather than 98700. The expected totals still count them.
        /// </summary>
        static int Ano(Work w) => w.Seed(new AnoAgricolaEntity { AnoInicial = 2024, AnoFinal = 2025, AnoFormatado = "OZ 24/25", Ativo = true, DataInicial = new DateTime(2024, 7, 1), DataFinal = new DateTime(2025, 6, 30) }).Id;
    }
}
