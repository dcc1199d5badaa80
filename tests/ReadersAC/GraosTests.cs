/*
 * Tests grain readers whose queries see the whole database. Every test tags its rows, by names
 * starting with "ZZ", by crop-year ids 900001 and 900002 or by a company seeded for it, and
 * asserts only on those. Tests that seed a company call Empresa and clear the cache again in a
 * finally block, so the clearing also happens when an assertion fails. Several expectations fix an
 * order that reverses the seeding order, which checks the reader's sorting rather than insertion
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Cache;
using DataAccess.Entity;
using DataAccess.Reader;
using Xunit;

namespace Tests.ReadersAC
{
    /// <summary>Readers A to C of the grain side, seen through the companies the user may see: crop years, sale contracts, corn samples, classifications, projected harvest.</summary>
    [Collection("Database")]
    public class GraosTests
    {
        private readonly DatabaseFixture fixture;

        public GraosTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>A company seeded and the companies' cache dropped, so that the repositories see it (dropped again when the test ends).</summary>
        private static EmpresaEntity Empresa(Work w)
        {
            var empresa = w.Seed(new EmpresaEntity { Nome = "ZZ Graos", Ativa = true });
            CacheProvider.RemoveCache(w.Db.Connection.Database);
            return empresa;
        }

        [Fact]
        public void AnosAgricolasAtivosParaOMobile()
        {
            using (var w = new Work(fixture))
            {
                // All seeded years share the same 1990 to 1991 dates and differ only in name and
                // Ativo, so the result turns on the active flag alone.
                Action<string, bool> ano = (nome, ativo) => w.Seed(new AnoAgricolaEntity { AnoInicial = 1990, AnoFinal = 1991, AnoFormatado = nome, DataInicial = new DateTime(1990, 7, 1), DataFinal = new DateTime(1991, 6, 30), Ativo = ativo });
                ano("ZZ 90/91", true); ano("ZZ 91/92", true); ano("ZZ 89/90", false);
                // Other active years may exist in the database, so the names are narrowed to "ZZ"
                // and sorted before comparing; the reader's own order isn't checked here.
                var nomes = new AnosAgricolasMDTOReader().ListaAnosAtivos().AnosAgricolas.Select(a => a.Nome).Where(n => n.StartsWith("ZZ")).OrderBy(n => n);
                Assert.Equal(new[] { "ZZ 90/91", "ZZ 91/92" }, nomes);
            }
        }

        [Fact]
        public void ContratosDeVendaDoAnoDasEmpresasPermitidas()
        {
            using (var w = new Work(fixture))
            {
                try
                {
                    var empresa = Empresa(w);
                    // The client and the stock item exist to satisfy the contract's references and
                    // to give the client name checked below.
                    var cliente = w.Seed(new ClienteFornecedorEntity { Nome = "Trading", IsCliente = true, Ativo = true });
                    var soja = w.Seed(new ItemDeEstoqueEntity { Nome = "Soja", Ativo = true, IdGrupo = 1, IdUnidade = 1, IdTipo = 1 });
                    Action<string, int, DateTime> contrato = (numero, ano, data) => w.Seed(new ContratoDeVendaDeGraosEntity
                    {
                        Numero = numero, IdAnoAgricola = ano, DataDoContrato = data, IdEmpresa = empresa.Id, IdCliente = cliente.Id, IdItemDeEstoque = soja.Id,
                        IdUnidadeDeNegocio = 1, VolumeNegociado = 1000, PrecoDeVenda = 120, Situacao = "Aberto"
                    });
                    // C2 is seeded before C1 but dated later, and the expected C1, C2 matches both
                    // contract date and number, not insertion order. C3 belongs to crop year
                    // 900002 and must be left out.
                    contrato("C2", 900001, new DateTime(2024, 3, 1)); contrato("C1", 900001, new DateTime(2024, 2, 1)); contrato("C3", 900002, new DateTime(2024, 1, 1));
                    var lista = new ContratosDeVendaDeGraosReader().ListaContratosDoAno(900001).Contratos;
                    Assert.Equal(new[] { "C1", "C2" }, lista.Select(c => c.Numero));
                    // Every contract is expected to carry the client's name, joined through
                    // IdCliente.
                    Assert.All(lista, c => Assert.Equal("Trading", c.NomeDoCliente));
                }
                finally { CacheProvider.RemoveCache(w.Db.Connection.Database); }
            }
        }

        [Fact]
        public void AnalisesDeMilhoDoPeriodoComAsMedias()
        {
            using (var w = new Work(fixture))
            {
                try
                {
                    var empresa = Empresa(w);
                    Action<string, DateTime, decimal, decimal> analise = (amostra, data, umidade, impurezas) => w.Seed(new AnaliseDeMilhoEntity { IdEmpresa = empresa.Id, NumeroDaAmostra = amostra, DataEHora = data, PercentualUmidade = umidade, PercentualImpurezas = impurezas });
                    // The filter spans the 1st and 2nd of March. A1 and A2 fall inside, including
                    // A2 at 15:00 on the end day, so the end date covers the whole day; A3 in
                    // April is outside. Averages: humidity (12 + 14) / 2 = 13, impurities (1 + 2)
                    // / 2 = 1.5.
                    analise("A2", new DateTime(2024, 3, 2, 15, 0, 0), 14, 2); analise("A1", new DateTime(2024, 3, 1), 12, 1); analise("A3", new DateTime(2024, 4, 1), 30, 9);
                    var filtro = new DataTransfer.DTO.FiltroDeAnalisesDeMilhoDTO { Periodo = new DataTransfer.DTO.PeriodoDTO(new DateTime(2024, 3, 1), new DateTime(2024, 3, 2)) };
                    var dto = new AnalisesDeMilhoReader().ListaAnalises(filtro);
                    Assert.Equal(new[] { "A1", "A2" }, dto.Itens.Select(i => i.NumeroDaAmostra));
                    Assert.Equal(13, dto.MediaUmidade);
                    Assert.Equal(1.5m, dto.MediaImpurezas);
                }
                finally { CacheProvider.RemoveCache(w.Db.Connection.Database); }
            }
        }

        [Fact]
        public void ClassificacoesDoPeriodoESemDocumentoVinculado()
        {
            using (var w = new Work(fixture))
            {
                var cultura = w.Seed(new CulturaEntity { Nome = "ZZ Milho", Ativo = true });
                var tabela = w.Seed(new TabelaDeClassificacaoDeGraosEntity { IdCultura = cultura.Id, Nome = "ZZ Tabela", Ativa = true });
                var variavel = w.Seed(new VariavelDeClassificacaoDeGraosEntity { IdTabela = tabela.Id, Sequencia = 1, Nome = "Umidade" });
                // Classifications a and b are of type ENTRADA and c of type SAIDA, all on one crop
                // and table with a base quantity of 10000.
                Func<string, DateTime, ClassificacaoDeProdutoEntity> classificacao = (tipo, data) => w.Seed(new ClassificacaoDeProdutoEntity { IdCultura = cultura.Id, IdTabela = tabela.Id, DataEHora = data, Tipo = tipo, QuantidadeBase = 10000 });
                var a = classificacao("ENTRADA", new DateTime(2024, 3, 1)); var b = classificacao("ENTRADA", new DateTime(2024, 3, 2)); var c = classificacao("SAIDA", new DateTime(2024, 3, 3));
                // Two discount items on a, 300 + 200 = 500, so its net quantity is 10000 − 500 =
                // 9500.
                w.Seed(new ItemDeClassificacaoDeProdutoEntity { IdClassificacao = a.Id, IdVariavel = variavel.Id, QuantidadeBase = 10000, QuantidadeDesconto = 300 });
                w.Seed(new ItemDeClassificacaoDeProdutoEntity { IdClassificacao = a.Id, IdVariavel = variavel.Id, QuantidadeBase = 10000, QuantidadeDesconto = 200 });
                var fornecedor = w.Seed(new ClienteFornecedorEntity { Nome = "ZZ Produtor", IsFornecedor = true, Ativo = true });
                var nota = w.Seed(new NotaFiscalDeFornecedorEntity { IdFornecedor = fornecedor.Id, NumeroNotaFiscal = 1, SerieNotaFiscal = "1", DataDeEmissao = new DateTime(2024, 3, 2), DataDeEntrada = new DateTime(2024, 3, 2) });
                // An invoice item points at b, which ties b to a supplier document; a and c stay
                // unlinked.
                w.Seed(new ItemDeNotaFiscalDeFornecedorEntity { IdNota = nota.Id, IdClassificacaoDeProduto = b.Id, Quantidade = 10000 });
                var filtro = new DataTransfer.DTO.FiltroDeClassificacoesDeProdutosDTO { IdsCulturas = new List<int> { cultura.Id } };
                var itens = new ClassificacoesDeProdutosReader().ListaClassificacoes(filtro).Itens;
                // Filtering by the seeded crop keeps exactly the three classifications, expected
                // in seeding order, which is also date order.
                Assert.Equal(new[] { a.Id, b.Id, c.Id }, itens.Select(i => i.Id));
                Assert.Equal(9500, itens[0].QuantidadeLiquida);
                // The unlinked list for receiving keeps only a, since b is linked and c is a
                // SAIDA; the shipping list keeps only c.
                Assert.Equal(new[] { a.Id }, new ClassificacoesDeProdutosReader().ListaClassificacoesSemVinculo(cultura.Id).Itens.Select(i => i.Id));
                Assert.Equal(new[] { c.Id }, new ClassificacoesDeProdutosReader().ListaClassificacoesDeExpedicaoSemVinculo(cultura.Id).Itens.Select(i => i.Id));
            }
        }

        [Fact]
        public void ColheitaProjetadaDoAnoESafra()
        {
            using (var w = new Work(fixture))
            {
                try
                {
                    var empresa = Empresa(w);
                    // Fazenda stores Ativa as a number, unlike the boolean flags of the other
                    // entities seeded here.
                    var fazenda = w.Seed(new Domain.entity.Fazenda { Nome = "ZZ Graos", IdEmpresa = empresa.Id, Ativa = 1 }).Id;
                    var soja = w.Seed(new CulturaEntity { Nome = "Soja", Ativo = true }).Id;
                    var milho = w.Seed(new CulturaEntity { Nome = "Milho", Ativo = true }).Id;
                    var centro = w.Seed(new Domain.entity.CentroDeCusto { Nome = "ZZ Graos", Ativo = true }).Id;
                    // area x expected yield of the part not harvested yet
                    Action<string, int, decimal, decimal> lavoura = (safra, cultura, area, colhida) => w.Seed(new Domain.entity.Lavoura
                        { IdAnoAgricola = 900001, Safra = safra, IdCultura = cultura, IdFazenda = fazenda, IdCentroDeCusto = centro, Area = area, Produtividade = 50, PercentagemColhida = colhida });
                    // For VERÃO: soja gives 60 × 50 × 100% = 3000, the half-harvested milho 200 ×
                    // 50 × 50% = 5000, and the fully harvested milho adds 0. SAFRINHA is left out
                    // by the season filter. The total is 8000, with one row per crop sorted by
                    // crop name.
                    lavoura("VERÃO", soja, 60, 0); lavoura("VERÃO", milho, 200, 50); lavoura("VERÃO", milho, 40, 100); lavoura("SAFRINHA", milho, 40, 0);
                    var lista = new ColheitaProjetadaReader().Lista(900001, "VERÃO");
                    Assert.Equal(new[] { "Milho", "Soja" }, lista.Select(c => c.NomeDaCultura));
                    Assert.Equal(8000, lista.Sum(c => c.Quantidade));
                }
                finally { CacheProvider.RemoveCache(w.Db.Connection.Database); }
            }
        }
    }
}
