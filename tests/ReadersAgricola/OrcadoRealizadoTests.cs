/*
 * Checks the budget-versus-actual report of one cost-centre budget over three months. It seeds a
 * budget with its company, one linked centre, three accounts, budget lines and accrual entries,
 * then reads it under the "Competência" criterion. The seed also holds a forecast, an entry on a
 * centre outside the budget and an account with neither budget nor movement, so the asserts show
 * which rows the reader leaves out. The same Work then checks that an unknown id throws and that
 * budgets of different scopes cannot be consolidated.
 */
using System;
using System.Linq;
using DataAccess.Cache;
using DataAccess.Entity;
using DataAccess.Reader;
using Domain.entity;
using Xunit;

namespace Tests.ReadersAgricola
{
    /// <summary>OrcadoRealizadoReader: a cost-centre budget against the accrual movement of its centres, month by month.</summary>
    [Collection("Database")]
    public class OrcadoRealizadoTests
    {
        /// <summary>
        /// Injected by xUnit for the Database collection; the test wraps its seeding and reading in
        /// its own Work over it.
        /// </summary>
        private readonly DatabaseFixture fixture;

        public OrcadoRealizadoTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void OrcadoERealizadoPorMesDosCentrosSemAsContasZeradas()
        {
            using (var w = new Work(fixture))
            {
                // The period runs from November to January, which gives the three month columns
                // 11, 12 and 1 asserted below, in that order across the change of year.
                var orcamento = w.Seed(new OrcamentoEntity { Numero = 98760, Versao = 1, Titulo = "H8 Orçamento", Abrangencia = "Por centro de custos", DataInicial = new DateTime(2024, 11, 1), DataFinal = new DateTime(2025, 1, 31) });
                var empresa = w.Seed(new EmpresaEntity { Nome = "H8 Empresa", RazaoSocial = "H8 Empresa SA", Ativa = true });
                w.Seed(new RelacaoOrcamentoEmpresaEntity { IdOrcamento = orcamento.Id, IdEmpresa = empresa.Id });
                CentroDeCusto centro(string nome) => w.Seed(new CentroDeCusto { Nome = nome, Ativo = true, Origem = "LAVOURA" });
                // Only cc is linked to the budget; the 777 posted on outro must stay out of the
                // actuals.
                var cc = centro("H8 CC"); var outro = centro("H8 Outro");
                w.Seed(new RelacaoOrcamentoCentroDeCustoEntity { IdOrcamento = orcamento.Id, IdCentro = cc.Id });
                ContaContabilEntity conta(string nome, string grupo, int codigo) => w.Seed(new ContaContabilEntity { CodigoReduzido = codigo, Classificacao = "H8." + codigo, SequenciaClassificacao = "H8." + codigo, Nome = nome, Grau = 99, Natureza = "DEVEDORA", Ativa = true, GrupoDoDRE = grupo });
                // H8 Energia gets no budget line and no entry, and is expected to be missing from
                // Verbas.
                var salarios = conta("H8 Salarios", "DESPESAS", 1); var insumos = conta("H8 Insumos", "CUSTOS", 2); conta("H8 Energia", "DESPESAS", 3);
                w.Seed(new VerbaDeOrcamentoEntity { IdOrcamento = orcamento.Id, IdConta = salarios.Id, Valor01 = 100, Valor02 = 100 });
                w.Seed(new VerbaDeOrcamentoEntity { IdOrcamento = orcamento.Id, IdConta = insumos.Id, Valor02 = 500 });
                var lancamento = w.Seed(new LancamentoContabilEntity { IdEmpresa = empresa.Id, DataReferencia = new DateTime(2024, 11, 10), DataEHoraAtualizacao = new DateTime(2024, 11, 10) });
                void partida(ContaContabilEntity c, CentroDeCusto centroDeCusto, DateTime data, string natureza, decimal valor, bool previsao = false) => w.Seed(new PartidaContabil { IdLancamento = lancamento.Id, IdEmpresa = empresa.Id, IdContaContabil = c.Id, IdCentroDeCusto = centroDeCusto.Id, DataReferencia = data, Natureza = natureza, Valor = valor, IsPrevisao = previsao });
                // Salaries realize 120 in November and, in December, a 90 debit less a 10 credit,
                // that is 80: these are ValorRealizado01 and 02.
                partida(salarios, cc, new DateTime(2024, 11, 10), "DEBITO", 120); partida(salarios, cc, new DateTime(2024, 12, 5), "DEBITO", 90); partida(salarios, cc, new DateTime(2024, 12, 6), "CREDITO", 10);
                // Of these three, only the January 300 counts for Insumos: the 999 is a forecast
                // and the 777 sits on a centre outside the budget.
                partida(insumos, cc, new DateTime(2025, 1, 15), "DEBITO", 300); partida(insumos, cc, new DateTime(2024, 11, 15), "DEBITO", 999, true); partida(insumos, outro, new DateTime(2024, 11, 15), "DEBITO", 777);
                // Drops the cache kept under this database name, so the reader loads the rows just
                // seeded.
                CacheProvider.RemoveCache(w.Db.Connection.Database);

                var r = new OrcadoRealizadoReader().ConsultaOrcadoRealizado(new[] { orcamento.Id }, "Competência");

                // The header joins number, version and title as "98760.1 - H8 Orçamento" and names
                // the company and the linked centre.
                Assert.Equal(("98760.1 - H8 Orçamento", "H8 Empresa", "H8 CC"), (r.NumeroVersaoETitulo, r.NomesDasEmpresas, r.NomesDosCentrosDeCustos));
                Assert.Equal(new[] { 11, 12, 1 }, r.Colunas.Select(c => c.Mes));
                // Rows are grouped by DRE group, CUSTOS before DESPESAS, each group line followed
                // by its accounts, indented and with the reduced code in parentheses.
                Assert.Equal(new[] { "CUSTOS", "        H8 Insumos (2)", "DESPESAS", "        H8 Salarios (1)" }, r.Verbas.Select(v => v.DescricaoDaConta));
                var s = r.Verbas[3];
                // Salarios, row 3: budget 100, 100, 0 against realized 120, 80, 0.
                Assert.Equal(new[] { 100m, 100m, 0m, 120m, 80m, 0m }, new[] { s.ValorOrcado01, s.ValorOrcado02, s.ValorOrcado03, s.ValorRealizado01, s.ValorRealizado02, s.ValorRealizado03 });
                // Insumos: a budget total of 500 from month two alone, and a realized 300 that
                // falls wholly in month three.
                Assert.Equal(new[] { 500m, 300m, 300m }, new[] { r.Verbas[0].ValorOrcadoTotal, r.Verbas[0].ValorRealizado03, r.Verbas[0].ValorRealizadoTotal });
                // An id with no budget is expected to raise a plain Exception.
                Assert.Throws<Exception>(() => new OrcadoRealizadoReader().ConsultaOrcadoRealizado(new[] { -1 }, "Competência"));
                var porUnidade = w.Seed(new OrcamentoEntity { Numero = 98761, Versao = 1, Titulo = "H8 Por unidade", Abrangencia = "Por unidade de negócio", DataInicial = new DateTime(2024, 11, 1), DataFinal = new DateTime(2025, 1, 31) });
                // The second budget is "Por unidade de negócio" while the first is "Por centro de
                // custos", so reading both together must fail with this message.
                Assert.Equal("Não é possível consolidar orçamentos de abrangências diferentes!", Assert.Throws<Exception>(() => new OrcadoRealizadoReader().ConsultaOrcadoRealizado(new[] { orcamento.Id, porUnidade.Id }, "Competência")).Message);
            }
        }
    }
}
