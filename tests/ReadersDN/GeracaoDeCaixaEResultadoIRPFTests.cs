/*
 * Holds two database tests. Each seeds a company and a fresh account degree through `novoGrau`,
 * builds a two-level chart, posts entries and drops the cache before and after reading. The
 * cash-generation test spreads one month of bank movements over business-unit columns and checks
 * receipts, payments and generation. The IRPF test spreads a year of entries over monthly columns,
 * using each account's nature to sign them, and checks that other years and year-end closing
 * entries are left out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DataAccess.Entity;
using DataAccess.Reader;
using DataTransfer.DTO;
using Domain.entity;
using Xunit;

namespace Tests.ReadersDN
{
    /// <summary>Readers D to N that spread a year or a period over accounts: cash generation by business unit, IRPF income statement by month.</summary>
    [Collection("Database")]
    public class GeracaoDeCaixaEResultadoIRPFTests
    {
        private readonly DatabaseFixture fixture;

        public GeracaoDeCaixaEResultadoIRPFTests(DatabaseFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>A new analytic degree above the existing ones; gives the seeded company's id in empresa.</summary>
        private static int novoGrau(Work w, out int empresa)
        {
            empresa = w.Seed(new EmpresaEntity { Nome = "DN Resultado", RazaoSocial = "DN Resultado", CnpjCpf = "98700000000200", Ativa = true }).Id;
            // The degree is the highest existing one plus 2, or 2 on an empty table. This leaves
            // `grau - 1` free for parent accounts above every existing degree.
            var grau = (w.Db.GetTable<GrauDeContaContabil>().Select(g => (int?)g.Grau).Max() ?? 0) + 2;
            w.Seed(new GrauDeContaContabil { Grau = grau, Digitos = 2 });
            return grau;
        }

        [Fact]
        public void GeracaoDeCaixaSeparaRecebimentosEPagamentosPorUnidadeDeNegocio()
        {
            using (var w = new Work(fixture))
            {
                try
                {
                    var grau = novoGrau(w, out var idEmpresa);
                    ContaContabilEntity conta(string nome, int g, int? mae) => w.Seed(new ContaContabilEntity { Nome = nome, Classificacao = "GC." + nome, CodigoReduzido = 0, Grau = g, Natureza = "D", Ativa = true, IdContaMae = mae });
                    var vendas = conta("Vendas GC", grau, conta("Receitas GC", grau - 1, null).Id);
                    var adubo = conta("Adubo GC", grau, conta("Despesas GC", grau - 1, null).Id);
                    var sede = w.Seed(new UnidadeDeNegocioEntity { Nome = "Sede GC", Ativa = true });
                    var banco = w.Seed(new ContaCorrenteEntity { IdEmpresa = idEmpresa, Nome = "Banco GC", IdBanco = 1, TipoDeConta = "Banco", Situacao = "Ativa" });
                    // The natureza is ENTRADA when `entrada` is positive and SAIDA otherwise. The
                    // partida puts `entrada + saida` as a debit on the account, with an optional
                    // business unit.
                    void movimento(decimal entrada, decimal saida, DateTime data, int idConta, int? idUnidade) => w.Movimenta(banco, entrada > 0 ? "ENTRADA" : "SAIDA", data,
                        new Domain.ContabilidadeGerencial.LancamentoContabilBO.Partida { IdContaContabil = idConta, ValorDebito = entrada + saida, IdUnidadeDeNegocios = idUnidade });
                    movimento(1000m, 0m, new DateTime(2024, 3, 2), vendas.Id, sede.Id);
                    // This receipt has no business unit, so it lands in the "NÃO ESPECIFICADA"
                    // column.
                    movimento(200m, 0m, new DateTime(2024, 3, 5), vendas.Id, null);
                    movimento(0m, 300m, new DateTime(2024, 3, 20), adubo.Id, sede.Id);
                    // This movement falls in April, outside the March period, so its 999 must not
                    // appear.
                    movimento(999m, 0m, new DateTime(2024, 4, 10), vendas.Id, sede.Id);
                    DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);

                    // Only the period is set on the filter. Its other fields are left as the DTO
                    // constructs them.
                    var filtro = new FiltroDaGeracaoDeCaixaDTO();
                    filtro.Periodo.DataInicial = new DateTime(2024, 3, 1);
                    filtro.Periodo.DataFinal = new DateTime(2024, 3, 31);
                    var geracao = new GeracaoDeCaixaReader().Consulta(filtro, new PreferenciasDaGeracaoDeCaixaDTO { Grau = "Analítico", Ordem = "Valor" });

                    // The unspecified column comes first, then "Sede GC".
                    Assert.Equal(new[] { "NÃO ESPECIFICADA", "Sede GC" }, geracao.UnidadesDeNegocios.Select(u => u.Nome));
                    var linhas = geracao.Itens.ToLookup(i => i.NomeConta.Trim());
                    // Receipts per column are 200 with no unit and 1000 for Sede.
                    Assert.Equal(new[] { 200m, 1000m }, linhas["RECEBIMENTOS"].Single().Valores);
                    Assert.Equal(new[] { 0m, 300m }, linhas["PAGAMENTOS"].Single().Valores);
                    Assert.Equal(300m, linhas["Adubo GC (0)"].Single().ValorTotal);
                    var geracaoDeCaixa = linhas["GERAÇÃO DE CAIXA"].Single();
                    // Generation per column is receipts less payments: 200 - 0 = 200 and 1000 -
                    // 300 = 700. The total is 900.
                    Assert.Equal(new[] { 200m, 700m }, geracaoDeCaixa.Valores);
                    Assert.Equal(900m, geracaoDeCaixa.ValorTotal);
                }
                finally { DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database); }
            }
        }

        [Fact]
        public void DemonstrativoIRPFSomaAsPartidasDoAnoPelaNaturezaDaConta()
        {
            using (var w = new Work(fixture))
            {
                try
                {
                    var grau = novoGrau(w, out var idEmpresa);
                    // Seeds an IRPF account with a DRE group and a nature. Revenue accounts are
                    // CREDORA and expense accounts are DEVEDORA.
                    ContaIRPFEntity conta(string nome, int g, string grupo, string natureza, int? mae) => w.Seed(new ContaIRPFEntity { Nome = nome, Classificacao = "IR." + nome, CodigoReduzido = 0, Grau = g, GrupoDoDRE = grupo, Natureza = natureza, Ativa = true, IdContaMae = mae });
                    var vendas = conta("Vendas IR", grau, "RECEITAS", "CREDORA", conta("Receitas IR", grau - 1, "RECEITAS", "CREDORA", null).Id);
                    var adubo = conta("Adubo IR", grau, "DESPESAS", "DEVEDORA", conta("Despesas IR", grau - 1, "DESPESAS", "DEVEDORA", null).Id);
                    // Each call seeds one entry with a single partida of the same value on the
                    // given account.
                    void partida(DateTime data, int idConta, string natureza, decimal valor, bool encerramento = false)
                    {
                        var l = w.Seed(new LancamentoIRPFEntity { IdEmpresa = idEmpresa, DataReferencia = data, Historico = "IR", Valor = valor, IsEncerramentoDeExercicio = encerramento, DataEHoraAtualizacao = data });
                        w.Seed(new PartidaIRPFEntity { IdLancamento = l.Id, IdContaIRPF = idConta, Natureza = natureza, Valor = valor });
                    }
                    partida(new DateTime(2023, 3, 10), vendas.Id, "CREDITO", 100m);
                    partida(new DateTime(2023, 3, 20), vendas.Id, "CREDITO", 50m);
                    // In March the credit-nature account nets 100 + 50 - 10 = 140.
                    partida(new DateTime(2023, 3, 25), vendas.Id, "DEBITO", 10m);
                    partida(new DateTime(2023, 5, 5), adubo.Id, "DEBITO", 30m);
                    // This entry belongs to the previous year and must not reach the 2023
                    // statement.
                    partida(new DateTime(2022, 3, 1), vendas.Id, "CREDITO", 999m);
                    // This is a closing entry. The 110 total below shows its 140 debit is not
                    // counted.
                    partida(new DateTime(2023, 12, 31), vendas.Id, "DEBITO", 140m, encerramento: true);
                    DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database);

                    var demonstrativo = new DemonstrativoDeResultadoIRPFReader().MontaDemonstrativo(new FiltroDoDemonstrativoDeResultadoIRPFDTO
                    { Ano = 2023, DataFinal = new DateTime(2023, 12, 31), IdsEmpresas = new List<int> { idEmpresa }, Grau = "Analítico" });

                    var linhas = demonstrativo.Detalhes.ToLookup(d => d.NomeConta.Trim());
                    // `Valor03` holds the March net of 140 for Vendas, and `Valor05` holds May's
                    // 30 for Adubo.
                    Assert.Equal(140m, linhas["Vendas IR (0)"].Single().Valor03);
                    Assert.Equal(30m, linhas["Adubo IR (0)"].Single().Valor05);
                    var resultado = linhas["RESULTADO"].Single();
                    // RESULTADO adds revenue and subtracts expense: March is +140, May is -30, and
                    // the year totals 140 - 30 = 110.
                    Assert.Equal(new[] { 140m, -30m, 110m }, new[] { resultado.Valor03, resultado.Valor05, resultado.ValorTotal });
                }
                finally { DataAccess.Cache.CacheProvider.RemoveCache(w.Db.Connection.Database); }
            }
        }
    }
}
