/*
 * Holds three database tests. `FretesDeComprasReader` lists liquidated purchase freight with the
 * supplier, the storage locations and the largest-debit account. `LavourasProxyReader` lists the
 * crop fields of one year and culture, and separately the fields offered for weighing.
 * `ImovelRuralReader` lists the properties enabled for entries across this company and another
 * company, and throws for a company id that does not exist. Each reader call goes through
 * `AtivosELavourasTests.SemCaches`, and every seeded row hangs off a company taken from
 * `AtivosELavourasTests.Empresa` or seeded in place.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DTO;
using Domain.entity;
using Xunit;

namespace Tests.ReadersDN
{
    /// <summary>Readers D to N over purchase freight, crop-field proxies and rural properties.</summary>
    [Collection("Database")]
    public class FretesDeComprasEImoveisTests
    {
        private readonly DatabaseFixture fixture;

        public FretesDeComprasEImoveisTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void FretesDeComprasLiquidadosComLocalEContaDoMaiorDebito()
        {
            using (var w = new Work(fixture))
            {
                var empresa = AtivosELavourasTests.Empresa(w);
                var fornecedor = w.Seed(new ClienteFornecedorEntity { Nome = "DN Cerealista", IsFornecedor = true, Ativo = true });
                var nota = w.Seed(new NotaFiscalDeFornecedorEntity { IdFornecedor = fornecedor.Id, IdEmpresa = empresa, NumeroNotaFiscal = 4321, SerieNotaFiscal = "1", DataDeEmissao = new DateTime(2031, 3, 1), DataDeEntrada = new DateTime(2031, 3, 1), ValorLiquido = 100m });
                // One supplier note carries items in two locations. The reader joins their names
                // with ", ".
                foreach (var nome in new[] { "DN Silo", "DN Barracao" })
                    w.Seed(new ItemDeNotaFiscalDeFornecedorEntity { IdNota = nota.Id, IdLocalDeArmazenagem = w.Seed(new LocalDeArmazenagemEntity { IdEmpresa = empresa, Nome = nome }).Id });
                // A document on day `d` gets a weight of 1000·d and a value of 90·d. A null
                // closing date leaves it open.
                ConhecimentoDeTransporteEntity cte(int dia, DateTime? fechamento) => w.Seed(new ConhecimentoDeTransporteEntity { IdEmpresa = empresa, DataDeEmissao = new DateTime(2031, 3, dia), DataDeEntrada = new DateTime(2031, 3, dia), Origem = "Nota Fiscal de Fornecedor", IdOrigem = nota.Id, PesoLiquido = 1000 * dia, ValorTotalLiquido = 90m * dia, DataDeFechamento = fechamento, Observacoes = "", NomeDoMotorista = "", PlacaDoVeiculo1 = "", PlacaDoVeiculo2 = "", Serie = "" });
                var tarde = cte(9, new DateTime(2031, 3, 20));
                var cedo = cte(2, new DateTime(2031, 3, 20));
                // This open document must not appear in the liquidated listing.
                cte(5, null);
                // Only `cedo` gets an entry: debits of 50 and 130 against a 900 credit, with no
                // cost center on any line.
                w.Lanca(new Domain.ContabilidadeGerencial.LancamentoContabilBO { IdEmpresa = empresa, IdAnoAgricola = 1, DataReferencia = new DateTime(2031, 3, 2), Origem = "FreteDeCompra", IdOrigem = cedo.Id },
                    Lancamentos.Debito(w.ContaContabil(51, "Seguro"), 50m), Lancamentos.Debito(w.ContaContabil(52, "Fretes sobre compras"), 130m), Lancamentos.Credito(w.ContaContabil(53, "Transportadoras"), 900m));

                var itens = AtivosELavourasTests.SemCaches(w, () => new FretesDeComprasReader().ListaFretes(false, true)).Itens.Where(i => i.IdEmpresa == empresa).ToList();
                // Only the two closed documents come back. `cedo`, with the earlier dates, comes
                // first even though it was seeded after `tarde`.
                Assert.Equal(new[] { cedo.Id, tarde.Id }, itens.Select(i => i.Id));
                Assert.Equal(4321, itens[0].NumeroDaNota);
                Assert.Equal("DN Cerealista", itens[0].NomeDoFornecedor);
                // The location names are split and sorted, so the assert does not depend on the
                // order of the join.
                Assert.Equal(new[] { "DN Barracao", "DN Silo" }, itens[0].NomesDosLocaisDeArmazenagem.Split(new[] { ", " }, StringSplitOptions.None).OrderBy(n => n));
                // The 130 debit beats the 50 debit, so the row shows account 52.
                Assert.Equal("52 - Fretes sobre compras", itens[0].NomeDaContaContabil);
                // None of the entry's lines has a cost center, so the name is null.
                Assert.Null(itens[0].NomeDoCentroDeCustos);
                // `tarde` has no accounting entry, so it has no account name.
                Assert.Null(itens[1].NomeDaContaContabil);
            }
        }

        [Fact]
        public void LavourasProxyDaCulturaDoAnoNasFazendasDaEmpresaEParaPesagem()
        {
            using (var w = new Work(fixture))
            {
                var empresa = AtivosELavourasTests.Empresa(w);
                var fazenda = w.Seed(new Fazenda { Nome = "DN Proxy", Ativa = 1, IdEmpresa = empresa });
                var soja = w.Seed(new CulturaEntity { Nome = "DN Soja", Ativo = true });
                var ativo = w.Seed(new CentroDeCusto { Nome = "DN CC ativo", Ativo = true });
                var inativo = w.Seed(new CentroDeCusto { Nome = "DN CC inativo", Ativo = false });
                // Each field gets its own plot code, an area of 10 and the "VERAO" season on the
                // same farm and culture. The year, cost center and harvested percentage vary.
                Lavoura lavoura(int idAno, string talhao, CentroDeCusto centro, decimal colhida) => w.Seed(new Lavoura { IdAnoAgricola = idAno, IdFazenda = fazenda.Id, IdCultura = soja.Id, IdCentroDeCusto = centro.Id, Safra = "VERAO", Area = 10m, PercentagemColhida = colhida, Situacao = true, IdTalhao = w.Seed(new Talhao { Codigo = talhao, IdFazenda = fazenda.Id }).Id });
                var t2 = lavoura(987401, "DN2", ativo, 0m);
                // This field is fully harvested.
                var t1 = lavoura(987401, "DN1", ativo, 100m);
                // This field is 10% harvested and sits on the inactive cost center.
                var t3 = lavoura(987401, "DN3", inativo, 10m);
                // This field belongs to a different agricultural year.
                var t4 = lavoura(987402, "DN4", ativo, 0m);

                var doAno = AtivosELavourasTests.SemCaches(w, () => new LavourasProxyReader().ListaLavouras(987401, soja.Id));
                // The year-and-culture listing returns DN1, DN2 and DN3 in that order, unlike the
                // seeding order. It includes the harvested field and the one on the inactive cost
                // center, and leaves out the other year.
                Assert.Equal(new[] { t1.Id, t2.Id, t3.Id }, doAno.Select(l => l.Id));
                Assert.Equal(new[] { "DN Proxy" }, doAno.Select(l => l.NomeDaFazenda).Distinct());
                var paraPesagem = new LavourasProxyReader().ListaLavourasParaPesagem().Where(l => l.IdFazenda == fazenda.Id);
                // The weighing list spans years, returning `t2` and `t4`. It leaves out `t1`,
                // which is fully harvested, and `t3`, which is on the inactive cost center.
                Assert.Equal(new[] { t2.Id, t4.Id }, paraPesagem.Select(l => l.Id));
            }
        }

        [Fact]
        public void ImoveisHabilitadosDasEmpresasDoMesmoCnpjEEmpresaInexistenteRecusada()
        {
            using (var w = new Work(fixture))
            {
                var empresa = AtivosELavourasTests.Empresa(w);
                var filial = w.Seed(new EmpresaEntity { Nome = "DN Filial", RazaoSocial = "DN Filial", CnpjCpf = "98700000000100" }).Id;
                var outra = w.Seed(new EmpresaEntity { Nome = "DN Outra", RazaoSocial = "DN Outra", CnpjCpf = "98700000000299" }).Id;
                // Seeds an enabled or disabled property with empty text fields, plus an
                // exploration that ties it fully to the given company.
                ImovelRuralEntity imovel(string nome, bool habilitado, int idEmpresa) {
                    var i = w.Seed(new ImovelRuralEntity { Nome = nome, IsHabilitadoParaLancamentos = habilitado, IdMunicipio = 987001, Matricula = "", Nirf = "", Caepf = "", Endereco = "", Numero = "", Complemento = "", Bairro = "", Cep = "" });
                    w.Seed(new ExploracaoDeImovelRuralEntity { IdImovel = i.Id, IdEmpresa = idEmpresa, DataInicial = new DateTime(2020, 1, 1), CodigoDoTipoDeExploracao = 1, PercentagemDeParticipacao = 100m });
                    return i;
                }
                var daFilial = imovel("DN Sitio", true, filial);
                var proprio = imovel("DN Fazenda", true, empresa);
                imovel("DN Desabilitado", false, empresa);
                imovel("DN Alheio", true, outra);

                var imoveis = AtivosELavourasTests.SemCaches(w, () => new ImovelRuralReader().ListaImoveisHabilitadosParaLancamentos(empresa)).Itens;
                // The listing returns the company's own enabled property first and then the
                // branch's. It leaves out the disabled property and the one belonging to `outra`.
                Assert.Equal(new[] { proprio.Id, daFilial.Id }, imoveis.Select(i => i.Id));
                // A company id 1000 past `outra` is expected to make the reader throw a plain
                // `Exception`.
                Assert.Throws<Exception>(() => AtivosELavourasTests.SemCaches(w, () => new ImovelRuralReader().ListaImoveisHabilitadosParaLancamentos(outra + 1000)));
            }
        }
    }
}
