/*
 * Checks OrcamentoReader.ConsultaOrcamento against a budget seeded with two companies, four
 * accounts in three DRE groups and three monthly allocations. The work is seeded first, the cache
 * for the test database is dropped, and then the reader runs once. The asserts cover the company
 * name summary, one column per month of the budget period, summed group rows, a per-account total,
 * and null for an unknown id.
 */
using System;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using Xunit;

namespace Tests.ReadersOZ
{
    /// <summary>OrcamentoReader: a budget by cost centre, its companies, the DRE groups it plans and each group's monthly sums.</summary>
    [Collection("Database")]
    public class OrcamentoTests
    {
        private readonly DatabaseFixture fixture;

        public OrcamentoTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void ConsultaOrcamentoSomaAsVerbasDosGrupos()
        {
            using (var w = new Work(fixture))
            {
                // The period from 1 Nov 2024 to 31 Jan 2025 spans three months, so the expected
                // headers are 11/2024, 12/2024 and 01/2025.
                var orcamento = w.Seed(new OrcamentoEntity { Numero = 98750, Versao = 1, Titulo = "OZ Orcamento", Abrangencia = "Por centro de custos", DataInicial = new DateTime(2024, 11, 1), DataFinal = new DateTime(2025, 1, 31) });
                foreach (var nome in new[] { "OZ Alfa", "OZ Beta" })
                {
                    var empresa = w.Seed(new EmpresaEntity { Nome = nome, RazaoSocial = nome + " SA", Ativa = true });
                    w.Seed(new RelacaoOrcamentoEmpresaEntity { IdOrcamento = orcamento.Id, IdEmpresa = empresa.Id });
                }
                // Each account uses its code as CodigoReduzido and as "OZ." plus the code for both
                // classification fields, and carries the given DRE group name.
                Func<string, string, int, ContaContabilEntity> conta = (nome, grupo, codigo) => w.Seed(new ContaContabilEntity { CodigoReduzido = codigo, Classificacao = "OZ." + codigo, SequenciaClassificacao = "OZ." + codigo, Nome = nome, Grau = 99, Natureza = "D", Ativa = true, GrupoDoDRE = grupo });
                var salarios = conta("Salarios", "DESPESAS", 1); var energia = conta("Energia", "DESPESAS", 2);
                // Vendas falls in RECEITA BRUTA and gets no allocation; the reader is expected to
                // leave that group out.
                var insumos = conta("Insumos", "CUSTOS", 3); conta("Vendas", "RECEITA BRUTA", 4);
                // Worked sums for DESPESAS, from salarios plus energia: month 1 is 100+30=130,
                // month 2 is 100+0=100, month 3 is 120+10=130.
                w.Seed(new VerbaDeOrcamentoEntity { IdOrcamento = orcamento.Id, IdConta = salarios.Id, Valor01 = 100, Valor02 = 100, Valor03 = 120 });
                w.Seed(new VerbaDeOrcamentoEntity { IdOrcamento = orcamento.Id, IdConta = energia.Id, Valor01 = 30, Valor03 = 10 });
                // CUSTOS has only insumos, so its total is 500.
                w.Seed(new VerbaDeOrcamentoEntity { IdOrcamento = orcamento.Id, IdConta = insumos.Id, Valor02 = 500 });
                // The cache kept under this database's name is dropped after all seeding and
                // before the reader is called.
                DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);

                var dto = new OrcamentoReader().ConsultaOrcamento(orcamento.Id);

                // The expected text is the first company's RazaoSocial plus a count of the
                // remaining companies: two companies give "+ 1".
                Assert.Equal("OZ Alfa SA + 1", dto.NomesDasEmpresas);
                Assert.Equal(new[] { "11/2024", "12/2024", "01/2025" }, dto.Colunas.Select(c => c.Cabecalho));
                Assert.DoesNotContain(dto.Verbas, v => v.Grupo == "RECEITA BRUTA" || v.DescricaoDaConta == "RECEITA BRUTA");
                // Group rows are told apart from account rows by IdConta 0, with the group name in
                // DescricaoDaConta.
                var despesas = dto.Verbas.Single(v => v.IdConta == 0 && v.DescricaoDaConta == "DESPESAS");
                Assert.Equal(new[] { 130M, 100M, 130M }, new[] { despesas.Valor01, despesas.Valor02, despesas.Valor03 });
                Assert.Equal(500M, dto.Verbas.Single(v => v.IdConta == 0 && v.DescricaoDaConta == "CUSTOS").ValorTotal);
                // The energia account row totals its months: 30+10=40.
                Assert.Equal(40M, dto.Verbas.Single(v => v.IdConta == energia.Id).ValorTotal);
                // An id that matches no budget returns null.
                Assert.Null(new OrcamentoReader().ConsultaOrcamento(-1));
            }
        }
    }
}
